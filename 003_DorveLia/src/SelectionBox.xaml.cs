/*
 * Pairs a header text and arbitrary content with a toggle button and a popup, and reports the
 * popup opening and closing through event_PopupOpen and event_PopupClose. MouseIn tracks whether
 * the pointer is over the button, so closing the popup unchecks the button only while the pointer
 * is elsewhere.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;


namespace DorveLia
{
    /// <summary>
    /// Interaction logic for SelectionBox.xaml
    /// </summary>
    public partial class SelectionBox : UserControl
    {
        private string _SelectionText = "";
        private object _TheContent = null;
        private bool MouseIn = false;
        
        public event SelectionBox_PopupClosedEvent event_PopupClose;
        public event SelectionBox_PopupOpendEvent event_PopupOpen;

        public SelectionBox()
        {
            InitializeComponent();

        }

        public string Header
        {
            get { return _SelectionText; }
            // The getter returns the stored field, not the text block's current text.
            set { _SelectionText = value; SelectionText.Text = _SelectionText; }

        }

        public object TheContent
        {
            get { return _TheContent; }
            set { _TheContent = value; ContentPres.Content = _TheContent; }
        }

        private void ThePopup_Closed(object sender, EventArgs e)
        {
            if(MouseIn == false)SelectButton.IsChecked = false;
            // Raised after the button state is updated, and only when something has subscribed.
            if (event_PopupClose != null) event_PopupClose(this, new EventArgs());
        }

        private void SelectButton_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseIn = true;
        }

        private void SelectButton_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseIn = false;
        }

        private void ThePopup_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking mouse-down as handled stops it from bubbling past the popup to its
            // ancestors.
            e.Handled = true;
        }

        private void ThePopup_Opened(object sender, EventArgs e)
        {
            if (event_PopupOpen != null) event_PopupOpen(this, new EventArgs());
        }
    }
}
