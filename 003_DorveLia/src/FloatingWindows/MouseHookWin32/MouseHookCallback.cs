/*
 * Declares delegate types for mouse-up and mouse-down notifications that carry MouseHookEventArgs.
 */
using System.Windows.Threading;

namespace DorveLia.FloatingWindows.MouseHookWin32
{
    #region Public Event Declaration

    public delegate void MouseUpEvent(object sender, MouseHookEventArgs e);
    public delegate void MouseDownEvent(object sender, MouseHookEventArgs e);

    #endregion
}
