using System;

namespace DorveLia.FloatingWindows.MouseHookWin32
{
    /// <summary>
    /// Arguments of a mouse button event seen by the MouseHookHandler.
    /// </summary>
    public class MouseHookEventArgs : EventArgs
    {
    }
}
