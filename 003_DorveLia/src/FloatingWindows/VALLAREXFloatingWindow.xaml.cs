using System;
using System.Windows;
using DorveLia.FloatingWindows;
using DorveLia.FloatingWindows.MouseHookWin32;

namespace DorveLia
{
    /// <summary>
    /// A tab torn out of a VALLAREXFloatingTabControl. It is listed by the VALLAREXFloatingWindowManager
    /// from its creation until it is closed.
    /// </summary>
    public partial class VALLAREXFloatingWindow : Window
    {
        /// <summary>
        /// The window list is shared by all managers, so one instance serves every window.
        /// </summary>
        private static readonly VALLAREXFloatingWindowManager objWindowManager = new VALLAREXFloatingWindowManager();

        private MouseHookHandler objMouseHook = null;

        public event FloatingWindowMouseUpEvent event_MouseUpEvent;

        public event FloatingWindowToTabRequest event_FloatingWindowToTabReuqest;

        public VALLAREXFloatingWindow()
        {
            InitializeComponent();
            objWindowManager.RegisterWindow(this);
            this.Closed += new EventHandler(VALLAREXFloatingWindow_Closed);
        }

        /// <summary>
        /// The tooltip text of the tab, which is the file name of its content.
        /// </summary>
        public object ToolTipBuffer { get; set; }

        public object SpecialMemory { get; set; }

        public object ContentTyp { get; set; }

        public void SetContent(object content)
        {
            TheContent.Content = content;
        }

        /// <summary>
        /// Detaches the content and returns it, so a tab can take it.
        /// </summary>
        public object GetContent()
        {
            object objContent = TheContent.Content;
            TheContent.Content = null;
            return objContent;
        }

        /// <summary>
        /// Called right after Show while the left button is still held from the tab drag: places the
        /// window under the cursor, lets it follow the mouse, and watches for the release with the
        /// mouse hook, since the system's window move swallows it.
        /// </summary>
        public void ActivateLeftMouseButtonClick()
        {
            Point objMousePosition = MouseUtilities.CorrectGetPosition(this);
            this.Left += objMousePosition.X - 40;
            this.Top += objMousePosition.Y - 10;

            objMouseHook = new MouseHookHandler();
            objMouseHook.MouseUp += new MouseUpEvent(objMouseHook_MouseUp);
            objMouseHook.StartHooking();

            // DragMove runs until the button is released, so it starts after the caller has finished;
            // it refuses when the button is already up.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try { this.DragMove(); }
                catch (InvalidOperationException) { }
            }));
        }

        private void objMouseHook_MouseUp(object sender, MouseHookEventArgs e)
        {
            StopMouseHook();
            if (event_MouseUpEvent != null) event_MouseUpEvent(this, e);
        }

        private void BackToTab_Click(object sender, RoutedEventArgs e)
        {
            if (event_FloatingWindowToTabReuqest != null) event_FloatingWindowToTabReuqest(this, new WindowToTabRequestEventArgs { TheWindow = this });
        }

        private void StopMouseHook()
        {
            if (objMouseHook != null)
            {
                objMouseHook.StopHooking();
                objMouseHook = null;
            }
        }

        private void VALLAREXFloatingWindow_Closed(object sender, EventArgs e)
        {
            StopMouseHook();
            objWindowManager.UnregisterWindow(this);
        }
    }
}
