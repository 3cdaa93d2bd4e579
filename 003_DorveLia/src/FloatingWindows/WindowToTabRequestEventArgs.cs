using System;

namespace DorveLia.FloatingWindows
{
    /// <summary>
    /// Arguments of a floating window's request to become a tab again.
    /// </summary>
    public class WindowToTabRequestEventArgs : EventArgs
    {
        /// <summary>
        /// The window that asks to be docked.
        /// </summary>
        public VALLAREXFloatingWindow TheWindow { get; set; }
    }
}
