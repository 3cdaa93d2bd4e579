using System;
using System.Windows;
using DorveLia.FloatingWindows;

using DorveLia.FloatingWindows.MouseHookWin32;

namespace DorveLia
{
    #region TabSelection

    /// <summary>
    /// Delegate used to fire an event when a Tab Item inside Tab Selectio is dropped
    /// </summary>
    /// <param name="sender">Source of the event as an object</param>
    /// <param name="e">Drag and Drop parameter</param>
    public delegate void TabDropEvent(object sender, DragEventArgs e);

    /// <summary>
    /// Delegate used to fire an event when a selected Tab Item was changed
    /// </summary>
    /// <param name="sender">Source of the event as an object</param>
    /// <param name="e">Event arguments</param>
    public delegate void TabSelectionSelectionChanged(object sender, EventArgs e);
    #endregion

    #region Window To Tab
    /// <summary>
    /// Event that this Window should be transformed into a Tab Page
    /// </summary>
    /// <param name="sender">Source of the event as an object</param>
    /// <param name="e">Windows to Tab Event argument</param>
    public delegate void FloatingWindowToTabRequest(object sender, WindowToTabRequestEventArgs e);

    #region Floating Window 
    /// <summary>
    /// Defines the delegate for a Mouse up Event
    /// </summary>
    /// <param name="sender">Source of the event as an object</param>
    /// <param name="e">MouseHookEventArgs parameter</param>
    public delegate void FloatingWindowMouseUpEvent(object sender, MouseHookEventArgs e);
    #endregion
    #endregion
    #region Selection Box

    /// <summary>
    /// Defines the delegate for a Selection Box poup closed event
    /// </summary>
    /// <param name="sender">Source of the event as an object</param>
    /// <param name="e">EventArgs event args</param>
    public delegate void SelectionBox_PopupClosedEvent(object sender, EventArgs e);

    /// <summary>
    /// Defines the delegate for a Selection Box poup opened event
    /// </summary>
    /// <param name="sender">Source of the event as an object</param>
    /// <param name="e">EventArgs event args</param>
    public delegate void SelectionBox_PopupOpendEvent(object sender, EventArgs e);

    #endregion

    /// <summary>
    /// Delgate for the Search options Changed event handler
    /// </summary>
    /// <param name="sender">Sender as an object</param>
    /// <param name="e">EventArgs parameter</param>
    public delegate void SearchOptionsChangedEventHandler(object sender, EventArgs e);

    #region ECUFile Changed Events

    /// <summary>
    /// Delgate for the ECU File to Fleet Event handler
    /// </summary>
    /// <param name="sender">Sender of the event as an object</param>
    /// <param name="Filename">filename and Path as a string</param>
    public delegate void ECUFileToFleet(object sender, string Filename);

    /// <summary>
    /// Delgate for the ECU File to Differenz Event handler
    /// </summary>
    /// <param name="sender">Sender of the event as an object</param>
    /// <param name="Filename">filename and Path as a string</param>
    public delegate void ECUFileToDifferenz(object sender, string Filename);
    #endregion
}
