using System;
using System.Windows;
using System.Windows.Interop;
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
        #region Fields

        /// <summary>
        /// Sent when the system's move or size loop of the window begins.
        /// </summary>
        private const int WM_ENTERSIZEMOVE = 0x0231;

        /// <summary>
        /// The window list is shared by all managers, so one instance serves every window.
        /// </summary>
        private static readonly VALLAREXFloatingWindowManager objWindowManager = new VALLAREXFloatingWindowManager();

        /// <summary>
        /// Runs from the start of a move until its release, then is null again.
        /// </summary>
        private MouseHookHandler objMouseHook = null;

        private object objToolTipBuffer = null;

        private object objSpecialMemory = null;

        private object objContentTyp = null;

        #endregion

        #region Events

        public event FloatingWindowMouseUpEvent event_MouseUpEvent;

        public event FloatingWindowToTabRequest event_FloatingWindowToTabReuqest;

        #endregion

        public VALLAREXFloatingWindow()
        {
            InitializeComponent();
            objWindowManager.RegisterWindow(this);
            this.Closed += new EventHandler(VALLAREXFloatingWindow_Closed);
            this.SourceInitialized += new EventHandler(VALLAREXFloatingWindow_SourceInitialized);
        }

        #region Properties

        /// <summary>
        /// The tooltip text of the tab, which is the file name of its content.
        /// </summary>
        public object ToolTipBuffer
        {
            get { return objToolTipBuffer; }
            set { objToolTipBuffer = value; }
        }

        public object SpecialMemory
        {
            get { return objSpecialMemory; }
            set { objSpecialMemory = value; }
        }

        public object ContentTyp
        {
            get { return objContentTyp; }
            set { objContentTyp = value; }
        }

        #endregion

        #region Methods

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

            StartMouseHook();

            // DragMove runs until the button is released, so it starts after the caller has finished.
            Dispatcher.BeginInvoke(new Action(StartDragMove));
        }

        /// <summary>
        /// DragMove refuses when the button is already up.
        /// </summary>
        private void StartDragMove()
        {
            try
            {
                this.DragMove();
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void StartMouseHook()
        {
            objMouseHook = new MouseHookHandler();
            objMouseHook.MouseUp += new MouseUpEvent(objMouseHook_MouseUp);
            objMouseHook.StartHooking();
        }

        private void StopMouseHook()
        {
            if (objMouseHook != null)
            {
                objMouseHook.StopHooking();
                objMouseHook = null;
            }
        }

        #endregion

        #region Handlers

        private void VALLAREXFloatingWindow_SourceInitialized(object sender, EventArgs e)
        {
            HwndSource objSource = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            objSource.AddHook(new HwndSourceHook(WindowProc));
        }

        /// <summary>
        /// Every move of the window, by the tear-out or later by its title bar, starts the hook, so
        /// the release that ends the move is reported.
        /// </summary>
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_ENTERSIZEMOVE && objMouseHook == null)
            {
                StartMouseHook();
            }
            return IntPtr.Zero;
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

        private void VALLAREXFloatingWindow_Closed(object sender, EventArgs e)
        {
            StopMouseHook();
            objWindowManager.UnregisterWindow(this);
        }

        #endregion
    }
}
