/*
 * Tracks floating windows and forwards their events, such as location changes, left mouse up,
 * move-to-tab requests and list changes, to the application. Windows are registered with a shared
 * DataHandler, which keeps the list and subscribes to each window's events. The handler re-raises
 * those events to every manager, and each manager re-raises them as its own public events. The
 * current dragging window is also sent through the handler. A manager only learns of a new value
 * when the handler's change event reaches it, and it then raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VALLAREX.BasicApplicationLayer.IO.Logging;
using DorveLia.FloatingWindows.MouseHookWin32;

namespace DorveLia.FloatingWindows {

    public class VALLAREXFloatingWindowManager : INotifyPropertyChanged {
        private Logger objLogger;

        /// <summary>
        /// objInternalData is static, so the first manager built creates it and every later manager
        /// uses the same one. Each manager adds its own handlers, so every manager relays the
        /// events of all registered windows.
        /// </summary>
        public VALLAREXFloatingWindowManager() {
            objLogger = new Logger();
            if (objInternalData == null) objInternalData = new DataHandler();
            objInternalData.event_WindowLeftMouseUp += new InternalWindowLeftMouseUpEvent(objInternalData_event_WindowLeftMouseUp);
            objInternalData.event_WindowLocationChanged += new InternalWindowLocationChangedEvent(objInternalData_event_WindowLocationChanged);
            objInternalData.event_DraggingWindowchanged += new InternalDraggingWindowChanged(objInternalData_event_DraggingWindowchanged);
            objInternalData.event_CollectionChanged += new InternalWindowCollectionChanged(objInternalData_event_CollectionChanged);
            objInternalData.event_InternalWindowToTabRequest += new InternalWindowToTabRequest(objInternalData_event_InternalWindowToTabRequest);
        }

        /// <summary>
        /// Any exception thrown by a subscriber is caught and ignored here, so a failing listener
        /// does not reach the DataHandler that raised the event.
        /// </summary>
        private void objInternalData_event_CollectionChanged(object sender, EventArgs e) {
            try {
                if (event_WindowCollectionChanged != null) event_WindowCollectionChanged(sender, e);
            } catch {
            }
        }

        /// <summary>
        /// This is the only place _draggingWindow is written. The getter therefore shows the last
        /// value the shared handler reported, not the last value given to this manager's setter.
        /// </summary>
        private void objInternalData_event_DraggingWindowchanged(object sender, DraggingWindowChangedEventArgs w) {
            _draggingWindow = w.DraggingWindow;
            OnPropertyChanged("DraggingWindow");
        }

        private void objInternalData_event_WindowLocationChanged(object sender, EventArgs e) {
            if (event_WindowLocationChanged != null) {
                event_WindowLocationChanged(sender, e);
            }
        }

        private void objInternalData_event_WindowLeftMouseUp(object sender, MouseHookEventArgs e) {
            if (event_WindowLeftMouseUp != null) {
                event_WindowLeftMouseUp(sender, e);
            }
        }

        private void objInternalData_event_InternalWindowToTabRequest(object sender, WindowToTabRequestEventArgs e) {
            if (event_FloatingDirectWindowToTabRequest != null) {
                event_FloatingDirectWindowToTabRequest(sender, e);
            }
        }

        private VALLAREXFloatingWindow _draggingWindow = null;

        public VALLAREXFloatingWindow DraggingWindow {
            get {
                return _draggingWindow;
            }
            // Does not store the value here. The handler raises its change event only when the
            // window differs, and that event updates _draggingWindow in every manager. Setting the
            // same window again raises no PropertyChanged.
            set {
                objInternalData.SetActualDraggingWindow(value);
            }
        }

        //*** oeffentl. Methoden ***

        public List<VALLAREXFloatingWindow> GetWindowList() {
            return objInternalData.GetWindowList();
        }

        public void DestroyAllWindows() {
            objInternalData.DeleteAllWindows();
        }

        /// <summary>
        /// Any exception that reaches this call is logged and not rethrown.
        /// </summary>
        public void RegisterWindow(VALLAREXFloatingWindow theWindow) {
            try {
                objInternalData.SetNewWindow(theWindow);
            } catch (Exception ex) {
                objLogger.Log(ex);
            }
        }

        public void UnregisterWindow(VALLAREXFloatingWindow theWindow) {
            objInternalData.DeleteWindow(theWindow);
        }

        //*** Events ***

        public event FloatingWindowLocationChangedEvent event_WindowLocationChanged;

        public event FloatingWindowLeftMouseUpEvent event_WindowLeftMouseUp;

        public event FloatingWindowsCollectionChanged event_WindowCollectionChanged;

        public event FloatingDirectWindowToTabRequest event_FloatingDirectWindowToTabRequest;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public delegate void InternalWindowLocationChangedEvent(object sender, EventArgs e);

        public delegate void InternalWindowLeftMouseUpEvent(object sender, MouseHookEventArgs e);

        public delegate void InternalWindowCollectionChanged(object sender, EventArgs e);

        public delegate void InternalDraggingWindowChanged(object sender, DraggingWindowChangedEventArgs w);

        public delegate void InternalWindowToTabRequest(object sender, WindowToTabRequestEventArgs e);

        /// <summary>
        /// Carries the new dragging window to the managers. A null DraggingWindow means no window
        /// is being dragged.
        /// </summary>
        public class DraggingWindowChangedEventArgs : EventArgs {
            public DraggingWindowChangedEventArgs() {
                objDraggingWindow = null;
            }

            public DraggingWindowChangedEventArgs(VALLAREXFloatingWindow _draggingWindow) {
                objDraggingWindow = _draggingWindow;
            }

            private VALLAREXFloatingWindow objDraggingWindow;

            public VALLAREXFloatingWindow DraggingWindow {
                get { return objDraggingWindow; }
                set { objDraggingWindow = value; }
            }
        }

        #region DataHandler

        /// <summary>
        /// Holds the shared list of registered windows. It subscribes to each window's mouse-up,
        /// location and to-tab events and re-raises them through its own events.
        /// </summary>
        internal class DataHandler {

            private List<VALLAREXFloatingWindow> objWindowList;

            public DataHandler() {
                objWindowList = new List<VALLAREXFloatingWindow>();
                objActualDraggingWindow = null;
            }

            public List<VALLAREXFloatingWindow> GetWindowList() {
                return objWindowList;
            }

            /// <summary>
            /// The window is added to the list before its events are hooked, and the collection
            /// event fires only after both succeed. Registering the same window twice adds it twice
            /// and hooks its handlers twice. Any exception, such as one from a null window, is
            /// swallowed, and then the collection event is skipped.
            /// </summary>
            public void SetNewWindow(VALLAREXFloatingWindow newWindow) {
                try {
                    objWindowList.Add(newWindow);
                    newWindow.event_MouseUpEvent += new FloatingWindowMouseUpEvent(newWindow_event_MouseUpEvent);
                    newWindow.LocationChanged += new EventHandler(newWindow_LocationChanged);
                    newWindow.event_FloatingWindowToTabReuqest += new FloatingWindowToTabRequest(newWindow_event_FloatingWindowToTabReuqest);
                    if (event_CollectionChanged != null) event_CollectionChanged(this, new EventArgs());
                } catch { }
            }

            /// <summary>
            /// Removing a handler with a new delegate still works, because delegate removal matches
            /// on target and method. Removing a window that is not in the list still raises the
            /// collection event.
            /// </summary>
            public void DeleteWindow(VALLAREXFloatingWindow delWindow) {
                try {
                    delWindow.event_MouseUpEvent -= new FloatingWindowMouseUpEvent(newWindow_event_MouseUpEvent);
                    delWindow.LocationChanged -= new EventHandler(newWindow_LocationChanged);
                    delWindow.event_FloatingWindowToTabReuqest -= new FloatingWindowToTabRequest(newWindow_event_FloatingWindowToTabReuqest);
                    objWindowList.Remove(delWindow);
                    if (event_CollectionChanged != null) event_CollectionChanged(this, new EventArgs());
                } catch {
                }
            }

            /// <summary>
            /// The loop always closes the first entry and checks Count again. It ends only if each
            /// Close removes its window from the list, for example by calling back into
            /// DeleteWindow. Mouse hooking is stopped after all windows are closed.
            /// </summary>
            public void DeleteAllWindows() {
                try {
                    if (objWindowList != null) {
                        while (objWindowList.Count > 0) {
                            objWindowList[0].Close();
                        }
                    }
                    new MouseHookHandler().StopHooking();
                    if (event_CollectionChanged != null) event_CollectionChanged(this, new EventArgs());
                } catch {
                }
            }

            public event InternalWindowLocationChangedEvent event_WindowLocationChanged;

            public event InternalWindowLeftMouseUpEvent event_WindowLeftMouseUp;

            public event InternalDraggingWindowChanged event_DraggingWindowchanged;

            public event InternalWindowCollectionChanged event_CollectionChanged;

            public event InternalWindowToTabRequest event_InternalWindowToTabRequest;

            private VALLAREXFloatingWindow objActualDraggingWindow;

            /// <summary>
            /// A change event is raised only when the new window differs from the stored one by !=.
            /// Passing the current window again, or null when none is set, changes nothing.
            /// </summary>
            public void SetActualDraggingWindow(VALLAREXFloatingWindow thewindow) {

                if (thewindow != objActualDraggingWindow) {
                    objActualDraggingWindow = thewindow;
                    try {
                        if (event_DraggingWindowchanged != null) event_DraggingWindowchanged(this, new DraggingWindowChangedEventArgs(objActualDraggingWindow));
                    } catch { }
                }
            }

            private void newWindow_LocationChanged(object sender, EventArgs e) {
                if (event_WindowLocationChanged != null) {
                    event_WindowLocationChanged(sender, e);
                }
            }

            private void newWindow_event_MouseUpEvent(object sender, MouseHookEventArgs e) {
                if (event_WindowLeftMouseUp != null) {
                    event_WindowLeftMouseUp(sender, e);
                }
            }

            /// <summary>
            /// Exceptions from subscribers are swallowed, so the window raising the request never
            /// sees them.
            /// </summary>
            private void newWindow_event_FloatingWindowToTabReuqest(object sender, WindowToTabRequestEventArgs e) {
                try {
                    if (event_InternalWindowToTabRequest != null) {
                        event_InternalWindowToTabRequest(sender, e);
                    }
                } catch {
                }
            }
        }

        #endregion DataHandler

        /// <summary>
        /// Static, so the window list and the dragging window are shared by every manager in the
        /// process.
        /// </summary>
        private static DataHandler objInternalData = null;
    }
}
