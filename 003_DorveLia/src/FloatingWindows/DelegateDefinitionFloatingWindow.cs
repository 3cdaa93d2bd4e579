using System;
using System.Windows;
using DorveLia.FloatingWindows.MouseHookWin32;

namespace DorveLia.FloatingWindows
{
    #region Windows To Tab

    /// <summary>
    /// Defines the delegate for a Windows to Tab request
    /// </summary>
    /// <param name="sender">Sender as object</param>
    /// <param name="e">Windows to Tab Event argument</param>
    public delegate void FloatingDirectWindowToTabRequest(object sender, WindowToTabRequestEventArgs e);
  
    /// <summary>
    /// Defines the delegate for a left Mouse up Event
    /// </summary>
    /// <param name="sender">Sender at object</param>
    /// <param name="e">MouseHookEventArgs parameter</param>
    public delegate void FloatingWindowLeftMouseUpEvent(object sender, MouseHookEventArgs e);


    /// <summary>
    /// Defines the delegate for a location changed event
    /// </summary>
    /// <param name="sender">Sender as object</param>
    /// <param name="e">Event args</param>
    public delegate void FloatingWindowLocationChangedEvent(object sender, System.EventArgs e);
  
    /// <summary>
    /// Defines the delegate for a Windows collection changed event
    /// </summary>
    /// <param name="sender">Sender as object</param>
    /// <param name="e">Event argument</param>
    public delegate void FloatingWindowsCollectionChanged(object sender, System.EventArgs e);
    #endregion
}
