using System.Windows;
using System.Windows.Controls;

namespace DorveLia
{
    /// <summary>
    /// One entry of the tab overview: a tab (Reference2Tab) or a floating window (Reference2Window).
    /// </summary>
    public partial class VALLAREXTabObserverControlItem : UserControl
    {
        public event ECUFileToFleet event_ECUFileToFleet;

        public event ECUFileToDifferenz event_ECUFileToDifferenz;

        public VALLAREXTabObserverControlItem()
        {
            InitializeComponent();
        }

        public string TitleLable
        {
            get { return TitleText.Text; }
            set { TitleText.Text = value; }
        }

        public VALLAREXFloatingTabItem Reference2Tab { get; set; }

        public VALLAREXFloatingWindow Reference2Window { get; set; }

        /// <summary>
        /// The file name of the entry: the tooltip text of the tab or of the window.
        /// </summary>
        private string FileName
        {
            get
            {
                if (Reference2Tab != null) return Reference2Tab.TitelToolTip;
                if (Reference2Window != null && Reference2Window.ToolTipBuffer != null) return Reference2Window.ToolTipBuffer.ToString();
                return string.Empty;
            }
        }

        /// <summary>
        /// Selects the tab, or brings the window to the front.
        /// </summary>
        private void BringToFront_Click(object sender, RoutedEventArgs e)
        {
            if (Reference2Tab != null)
            {
                Reference2Tab.IsSelected = true;
            }
            else if (Reference2Window != null)
            {
                if (Reference2Window.WindowState == WindowState.Minimized) Reference2Window.WindowState = WindowState.Normal;
                Reference2Window.Activate();
            }
        }

        private void ToFleet_Click(object sender, RoutedEventArgs e)
        {
            if (event_ECUFileToFleet != null) event_ECUFileToFleet(this, FileName);
        }

        private void ToDifferenz_Click(object sender, RoutedEventArgs e)
        {
            if (event_ECUFileToDifferenz != null) event_ECUFileToDifferenz(this, FileName);
        }
    }
}
