using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace DorveLia.FloatingWindows.MouseHookWin32
{
    /// <summary>
    /// Mouse position from user32, correct also while WPF sees no mouse input (a window being moved,
    /// a drag). Runs on Windows only.
    /// </summary>
    public static class MouseUtilities
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(ref Win32Point pt);

        /// <summary>
        /// The cursor position relative to the visual, which must be shown on screen.
        /// </summary>
        public static Point CorrectGetPosition(Visual relativeTo)
        {
            Win32Point w32Mouse = new Win32Point();
            GetCursorPos(ref w32Mouse);
            return relativeTo.PointFromScreen(new Point(w32Mouse.X, w32Mouse.Y));
        }
    }
}
