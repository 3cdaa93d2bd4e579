using System.Windows;
using System.Windows.Controls;

namespace DorveLia
{
    /// <summary>
    /// A progress bar (0-100) that shows only while ProgressBarIsON is true. It starts off at 0.
    /// </summary>
    public partial class ToggelProgressBar : UserControl
    {
        /// <summary>
        /// Defaults to false, so a new bar starts hidden.
        /// </summary>
        public static readonly DependencyProperty ProgressBarIsONProperty =
            DependencyProperty.Register("ProgressBarIsON", typeof(bool), typeof(ToggelProgressBar), new PropertyMetadata(false));

        /// <summary>
        /// No coercion here; values outside 0 to 100 are stored as given.
        /// </summary>
        public static readonly DependencyProperty ProgressBarValueProperty =
            DependencyProperty.Register("ProgressBarValue", typeof(int), typeof(ToggelProgressBar), new PropertyMetadata(0));

        public bool ProgressBarIsON
        {
            get { return (bool)GetValue(ProgressBarIsONProperty); }
            set { SetValue(ProgressBarIsONProperty, value); }
        }

        public int ProgressBarValue
        {
            get { return (int)GetValue(ProgressBarValueProperty); }
            set { SetValue(ProgressBarValueProperty, value); }
        }

        public ToggelProgressBar()
        {
            InitializeComponent();
        }
    }
}
