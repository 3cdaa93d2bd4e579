using System; 
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Data;
using System.Windows.Input;
using VALLAREX.BasicApplicationLayer.Settings;

namespace DorveLia
{
    /// <summary>
    /// Floating-tab control.
    /// </summary>
    public class VALLAREXFloatingTabControl : TabControl
    {
        /// <summary>
        /// True while a floating window hovers inside the control's bounds over an empty tab strip;
        /// it is a dependency property so the template can show the first-tab dock hint.
        /// </summary>
        public static readonly DependencyProperty PrepareFirstTabDockProperty =
            DependencyProperty.Register("PrepareFirstTabDock", typeof(bool), typeof(VALLAREXFloatingTabControl));

        /// <summary>
        /// True while a floating window hovers over the tab header band, either over a tab (sort)
        /// or beside the tabs (append at the end).
        /// </summary>
        public static readonly DependencyProperty PrepareSortTabDockProperty =
            DependencyProperty.Register("PrepareSortTabDock", typeof(bool), typeof(VALLAREXFloatingTabControl));

        public bool PrepareFirstTabDock
        {
            get { return (bool)GetValue(PrepareFirstTabDockProperty); }
            set { SetValue(PrepareFirstTabDockProperty, value); }
        }

        public bool PrepareSortTabDock
        {
            get { return (bool)GetValue(PrepareSortTabDockProperty); }
            set { SetValue(PrepareSortTabDockProperty, value); }
        }

        /// <summary>
        /// Created first in the constructor so the constructor's catch block can log any later
        /// failure.
        /// </summary>
        private VALLAREX.BasicApplicationLayer.IO.Logging.Logger objLogger = null;
        private DorveLia.FloatingWindows.VALLAREXFloatingWindowManager objFloatingWindowManager = null;
        /// <summary>
        /// Default view over Items. Its CollectionChanged event keeps the observer list up to date
        /// when tabs are added, removed or reordered.
        /// </summary>
        private ICollectionView ItemsObserver = null;
        public event TabSelectionSelectionChanged event_TabSelectionSelectionChanged = null;
        public event TabDropEvent event_TabDropEvent = null;
        public event ECUFileToFleet event_ECUFileToFleet = null;
        public event ECUFileToDifferenz event_ECUFileToDifferenz = null;

        #region FloatingTabControlTo FloatingTab Communication

        /// <summary>
        /// Takes the default style with the observer and header panel template parts from
        /// Themes/Generic.xaml.
        /// </summary>
        static VALLAREXFloatingTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VALLAREXFloatingTabControl), new FrameworkPropertyMetadata(typeof(VALLAREXFloatingTabControl)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VALLAREXFloatingTabControl"/> class.
        /// </summary>
        public VALLAREXFloatingTabControl()
        {
            try
            {
                this.objLogger = new VALLAREX.BasicApplicationLayer.IO.Logging.Logger(); 
                this.objFloatingWindowManager = new DorveLia.FloatingWindows.VALLAREXFloatingWindowManager();
                // Opening or closing a floating window must refresh the observer list, just as a
                // tab change does.
                this.objFloatingWindowManager.event_WindowCollectionChanged += new FloatingWindows.FloatingWindowsCollectionChanged(objFloatingWindowManager_event_WindowCollectionChanged); 
                // A direct request from a window docks it as the first tab, at index 0.
                this.objFloatingWindowManager.event_FloatingDirectWindowToTabRequest += new FloatingWindows.FloatingDirectWindowToTabRequest(objFloatingWindowManager_event_FloatingDirectWindowToTabRequest); 

                // Must run after the window manager exists, because the reset also clears the
                // manager's DraggingWindow.
                this.ResetDraggingMemory();

                // The mouse-up and location handlers and the observer lookup are attached in
                // Loaded and detached in Unloaded. The template part only exists once the control
                // is loaded.
                this.Loaded += new RoutedEventHandler(VALLAREXFloatingTabControl_Loaded);
                this.Unloaded += new RoutedEventHandler(VALLAREXFloatingTabControl_Unloaded);
                this.SizeChanged += new SizeChangedEventHandler(VALLAREXFloatingTabControl_SizeChanged);
                this.MouseLeave += new System.Windows.Input.MouseEventHandler(VALLAREXFloatingTabControl_MouseLeave);
                this.MouseMove += new System.Windows.Input.MouseEventHandler(VALLAREXFloatingTabControl_MouseMove);
                this.SelectionChanged += new SelectionChangedEventHandler(VALLAREXFloatingTabControl_SelectionChanged);
                // Needed so external drag-and-drop data reaches the Drop handler, which forwards
                // it to the host.
                this.AllowDrop = true; 
                this.Drop += new DragEventHandler(VALLAREXFloatingTabControl_Drop);
                this.ItemsObserver = CollectionViewSource.GetDefaultView(this.Items); 
                ItemsObserver.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.View_CollectionChanged); 
            }
            catch (Exception excep)
            {
                Debug.WriteLine("FloatingTabControl: " + excep.Message);
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Handles the event_FloatingDirectWindowToTabRequest event of the objFloatingWindowManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DorveLia.FloatingWindows.WindowToTabRequestEventArgs"/> instance containing the event data.</param>
        void objFloatingWindowManager_event_FloatingDirectWindowToTabRequest(object sender, FloatingWindows.WindowToTabRequestEventArgs e)
        {
            try
            {
                // Index 0 makes a directly returned window the first tab, not the last.
                ReturnWindowToTab(e.TheWindow, 0); 
            }
            catch { }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the VALLAREXFloatingTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        void VALLAREXFloatingTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The host receives the control's own sender and args unchanged.
                if (this.event_TabSelectionSelectionChanged != null)
                    this.event_TabSelectionSelectionChanged(sender, e); 
            }
            catch { }
        }

        /// <summary>
        /// Handles the Unloaded event of the VALLAREXFloatingTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void VALLAREXFloatingTabControl_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // OnMouseLeftButtonUp Event abmelden
                this.objFloatingWindowManager.event_WindowLeftMouseUp -= new DorveLia.FloatingWindows.FloatingWindowLeftMouseUpEvent(objFloatingWindowManager_event_WindowLeftMouseUp);
                this.objFloatingWindowManager.event_WindowLocationChanged -= new DorveLia.FloatingWindows.FloatingWindowLocationChangedEvent(objFloatingWindowManager_event_WindowLocationChanged);
                this.theTabObserver.CloseTabs.Click -= new RoutedEventHandler(CloseTabs_Click);
                this.theTabObserver.event_ECUFileToDifferenz -= new ECUFileToDifferenz(theTabObserver_event_ECUFileToDifferenz);
                this.theTabObserver.event_ECUFileToFleet -= new ECUFileToFleet(theTabObserver_event_ECUFileToFleet); 
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Handles the Loaded event of the VALLAREXFloatingTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void VALLAREXFloatingTabControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // OnMouseLeftButtonUp Event initialisieren
                this.objFloatingWindowManager.event_WindowLeftMouseUp += new FloatingWindows.FloatingWindowLeftMouseUpEvent(objFloatingWindowManager_event_WindowLeftMouseUp);
                this.objFloatingWindowManager.event_WindowLocationChanged += new FloatingWindows.FloatingWindowLocationChangedEvent(objFloatingWindowManager_event_WindowLocationChanged);
                // The observer is looked up by the template name "TabObserver". Every other method
                // that touches theTabObserver depends on this lookup succeeding.
                this.theTabObserver = UIHelpers.FindChild<VALLAREXTabObserverControl>(this, "TabObserver");
                this.theTabObserver.CloseTabs.Click += new RoutedEventHandler(CloseTabs_Click);
                this.theTabObserver.event_ECUFileToDifferenz += new ECUFileToDifferenz(theTabObserver_event_ECUFileToDifferenz);
                this.theTabObserver.event_ECUFileToFleet += new ECUFileToFleet(theTabObserver_event_ECUFileToFleet); 
                // Tabs added before the control was loaded are listed now.
                this.CheckTabControlListingView();
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        #endregion

        #region FloatingTabControl Observer Functions

        /// <summary>
        /// Handles the event_HeightChanged event of the objTheHeaderPanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void objTheHeaderPanel_event_HeightChanged(object sender, System.EventArgs e)
        {
            this.CheckTabControlListingView(); 
        }

        /// <summary>
        /// Called for every add, remove, move and reset on the tab items.
        /// </summary>
        void View_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.CheckTabControlListingView(); 
        }

        /// <summary>
        /// Handles the event_WindowCollectionChanged event of the objFloatingWindowManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void objFloatingWindowManager_event_WindowCollectionChanged(object sender, EventArgs e)
        {
            this.CheckTabControlListingView(); 
        }

        /// <summary>
        /// Checks the tab control listing view.
        /// </summary>
        private void CheckTabControlListingView()
        {
            try
            {
                // Before Loaded there is no observer yet; Loaded lists the tabs added until then.
                if (this.theTabObserver == null) return;
                // Nach möglichen Fenstern oder Tabs abfragen
                List<VALLAREXFloatingWindow> objWindowList = this.objFloatingWindowManager.GetWindowList();
                int iFloats = objWindowList.Count;
                // Floating windows are no longer in Items, because CreateWindow removes their tab.
                // They must therefore be counted separately.
                int iTabs = this.Items.Count;
                int iAll = iTabs + iFloats;

                // Es sind noch Tabs oder Fenster vorhanden!
                if (iAll > 0)
                {
                    // A full clear and refill avoids mapping individual collection changes onto
                    // observer items.
                    this.theTabObserver.ClearItems();
                    
                    // Tabs anzeigen
                    foreach (VALLAREXFloatingTabItem objTabItem in this.Items)
                    {
                        VALLAREXTabObserverControlItem objTabObserverItem = new VALLAREXTabObserverControlItem();
                        objTabObserverItem.TitleLable = objTabItem.Title;
                        objTabObserverItem.Reference2Tab = objTabItem;
                        this.theTabObserver.AddItem(objTabObserverItem); 
                    }

                    // Floatingfenster
                    foreach (VALLAREXFloatingWindow objWindowItem in objWindowList)
                    {
                        VALLAREXTabObserverControlItem objTabObserverItem = new VALLAREXTabObserverControlItem();
                        objTabObserverItem.TitleLable = objWindowItem.Title;
                        objTabObserverItem.Reference2Window = objWindowItem;
                        this.theTabObserver.AddItem(objTabObserverItem); 
                    }

                    // Mache den Button sichtbar
                    this.theTabObserver.TabNavigationButton.Visibility = Visibility.Visible;

                    // Mach ihn größer
                    if (iTabs > 0)
                    {
                        // Größer wird er nur wenn Tabs drin sind!
                        this.theTabObserver.TabNavigationButton.Height = double.NaN;
                        this.theTabObserver.TabNavigationButton.VerticalAlignment = VerticalAlignment.Stretch;
                    }
                    else
                    {   // nur wenn FloatingWindows vorhanden sind.
                        // Windows only and no tabs: there is no band to fill, so the button is
                        // held at a fixed 48 x 48.
                        this.theTabObserver.TabNavigationButton.Height = 48;
                        this.theTabObserver.TabNavigationButton.VerticalAlignment = VerticalAlignment.Stretch;
                    }
                    this.theTabObserver.TabNavigationButton.Width = 48;
                }
                else
                {
                    // Button ausblenden und Popup schließen
                    if (this.theTabObserver != null)
                    {
                        this.theTabObserver.TabNavigationButton.Visibility = Visibility.Hidden;
                        // Zero size as well as Hidden, so the button takes up no layout space
                        // while nothing is open.
                        this.theTabObserver.TabNavigationButton.Height = 0;
                        this.theTabObserver.TabNavigationButton.Width = 0;
                        this.theTabObserver.ThePopupBox.IsOpen = false;
                    }
                }
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Handles the Click event of the CloseTabs control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void CloseTabs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Windows are destroyed first. Clearing Items then raises CollectionChanged, and
                // the rebuild then sees zero windows and zero tabs and hides the button.
                this.objFloatingWindowManager.DestroyAllWindows(); 
                this.Items.Clear();
                this.theTabObserver.ThePopupBox.IsOpen = false; 
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Handles the event_ECUFileToFleet event of the theTabObserver control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="Filename">The filename.</param>
        void theTabObserver_event_ECUFileToFleet(object sender, string Filename)
        {
            try
            {
                // Sender becomes this control, not the observer, so the host sees only the tab
                // control.
                if (this.event_ECUFileToFleet != null) this.event_ECUFileToFleet(this, Filename); 
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Handles the event_ECUFileToDifferenz event of the theTabObserver control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="Filename">The filename.</param>
        void theTabObserver_event_ECUFileToDifferenz(object sender, string Filename)
        {
            try
            {
                if (this.event_ECUFileToDifferenz != null) this.event_ECUFileToDifferenz(this, Filename); 
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        #endregion

        #region FloatingWindow Dragging Methods

        // letzter dragging-Zustand
        internal class DraggingMemory
        {
            public DraggingMemory()
            {
                this.objDragFunction = DraggingOptions.DoNothing;
                this.objWindowToCreate = null;
                this.iTabPostion = -1; 
            }

            DraggingOptions objDragFunction;
            public DraggingOptions DraggingFunction
            {
                get { return objDragFunction; }
                set { objDragFunction = value; }
            }

            VALLAREXFloatingWindow objWindowToCreate;
            public VALLAREXFloatingWindow TheWindow
            {
                get { return objWindowToCreate; }
                set { objWindowToCreate = value; }
            }

            int iTabPostion = -1; 
            public int SortPosition
            {
                get { return iTabPostion; }
                set { iTabPostion = value; }
            }
        }

        /// <summary>
        /// DoNothing means a mouse up leaves the window floating. CreateFirstTab applies only when
        /// there are no tabs. CreateEndTab appends to the strip. SortTabs inserts at SortPosition.
        /// </summary>
        internal enum DraggingOptions
        {
            DoNothing,
            CreateFirstTab,
            CreateEndTab,
            SortTabs
        }

        private DraggingMemory objDraggingMemory = null;

        // Wird benötigt, um zu sehen, ob das Mauserugnis im Bandbereich 
        // oder im ouverhalb des Control ist.
        private double TabControlWidth = 0;
        private double TabControlHeight = 0;

        // UberserverControl kann nicht über "Find Child" gefunden werden, daher hier zwischen speichern.
        VALLAREXTabObserverControl theTabObserver = null;

        /// <summary>
        /// Handles the MouseMove event of the VALLAREXFloatingTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void VALLAREXFloatingTabControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                // The drag source is a static field shared by all tab items, so reading it through
                // Items[0] gives the same value as any other tab.
                if (this.Items != null && this.Items.Count > 0)
                {
                    if (((VALLAREXFloatingTabItem)this.Items[0]).DraggingItem != null)
                    {
                        // While the pointer is still over any tab header, the drag stays inside
                        // the strip for reordering. Once it is over the content area, the tab is
                        // torn off into a window.
                        bool bIsMouseOver = false;
                        foreach (object objItem in this.Items)
                        {
                            if (((VALLAREXFloatingTabItem)objItem).IsMouseOver)
                            {
                                bIsMouseOver = true;
                                break;
                            }
                        }

                        if (bIsMouseOver)
                        {
                        }
                        else
                        {
                            CreateWindow(((VALLAREXFloatingTabItem)this.Items[0]).DraggingItem);
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Handles the MouseLeave event of the VALLAREXFloatingTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void VALLAREXFloatingTabControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (this.Items != null && this.Items.Count > 0)
                {
                    if (((VALLAREXFloatingTabItem)this.Items[0]).DraggingItem != null)
                    {
                        // Leaving the control with a tab still marked as dragged always tears it
                        // off, even when no tab header was reached.
                        CreateWindow(((VALLAREXFloatingTabItem)this.Items[0]).DraggingItem);
                    }
                }
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Handles the SizeChanged event of the VALLAREXFloatingTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        void VALLAREXFloatingTabControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                this.TabControlWidth = e.NewSize.Width;
                this.TabControlHeight = e.NewSize.Height;
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Handles the event_WindowLocationChanged event of the objFloatingWindowManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void objFloatingWindowManager_event_WindowLocationChanged(object sender, EventArgs e)
        {
            // Runs on every move of a floating window. It only records what a later mouse up
            // should do, so dropping outside the control leaves the window floating.
            try
            {
                // The pointer position in this control's coordinates. Window bounds are not used,
                // so only the pointer decides the dock target.
                System.Windows.Point objMousePosition = DorveLia.FloatingWindows.MouseHookWin32.MouseUtilities.CorrectGetPosition(this);
                if (this.Items != null && this.Items.Count > 0)
                {
                    int iCounter = 0;
                    bool bSortingOrOverTabHeader = false;
                    double iTabHeaderHeight = 0;
                    // Liegt die Mausposition innerhalb einer Tab, -> True
                    foreach (object objItem in this.Items)
                    {
                        // The header top-left relative to this control, so it can be compared with
                        // the pointer position. Example: a tab at (120,0) with a 100 x 30 header
                        // is hit for X in [120,220] and Y in [0,30].
                        GeneralTransform titleTrans = ((VALLAREXFloatingTabItem)objItem).TransformToAncestor(this);
                        System.Windows.Point titleTopLeft = titleTrans.Transform(new System.Windows.Point(0, 0));

                        // These come from the item's cached integer header size, which is
                        // refreshed on its SizeChanged and so is truncated toward zero.
                        int iWidth = ((VALLAREXFloatingTabItem)objItem).HeaderWidth;
                        int iHeight = ((VALLAREXFloatingTabItem)objItem).HeaderHeight;
                        iTabHeaderHeight = iHeight;
                        if (objMousePosition.X >= titleTopLeft.X && objMousePosition.X <= titleTopLeft.X + iWidth
                            && objMousePosition.Y >= titleTopLeft.Y && objMousePosition.Y <= titleTopLeft.Y + iHeight)
                        {
                            bSortingOrOverTabHeader = true;
                            break;
                        }
                        iCounter++;
                    }

                    // Wenn Fenster nicht über einem HeaderRectangle schwebt, überprüfe,ob das Fenster im Bereich der Tabs hängengelschiben wurde
                    try
                    {
                        // The header panel's height covers every wrapped row of tabs; on success
                        // it replaces the single-tab height taken in the loop.
                        VALLAREXFloatingTabControlHeaderPanel objTheHeaderPanel = UIHelpers.FindChild<VALLAREXFloatingTabControlHeaderPanel>(this, "HeaderPanel"); 
                        iTabHeaderHeight = objTheHeaderPanel.ActualHeight; 
                    }
                    catch { }


                    
                    if (!bSortingOrOverTabHeader)
                    {
                        // A pointer in the band but not on a tab, for example to the right of the
                        // last tab or in an empty row slot, appends at the end.
                        if (objMousePosition.Y > 0 && objMousePosition.Y <= iTabHeaderHeight && objMousePosition.X > 0 && objMousePosition.X <= this.TabControlWidth)
                        {
                            // Anhängen des Fensters an das letzte Tab
                            SetDraggingMemory(DraggingOptions.CreateEndTab, (VALLAREXFloatingWindow)sender, -1);
                        }
                        else
                        {
                            // Tapngen des Fensters
                            SetDraggingMemory(DraggingOptions.DoNothing, null, -1);
                        }
                    }
                    else
                    {
                        // Sortieren
                        SetDraggingMemory(DraggingOptions.SortTabs, (VALLAREXFloatingWindow)sender, iCounter);
                    }
                }
                else
                {
                    // Ist das Ereignis im Bereich des Rahmen des Tabcontrol und liegt der Mauspointer auch innerhlab des Tabcontrol?
                    // Dann erstelle das erste Tab!
                    if (objMousePosition.Y > 0 && objMousePosition.Y <= TabControlHeight && objMousePosition.X > 0 && objMousePosition.X <= TabControlWidth)
                    {
                        // Andocken des Fensters 
                        SetDraggingMemory(DraggingOptions.CreateFirstTab, (VALLAREXFloatingWindow)sender, -1);

                    }
                    else
                    {
                        // Tapngen des Fensters
                        SetDraggingMemory(DraggingOptions.DoNothing, null, -1);
                    }
                }
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            } 
        }

        /// <summary>
        /// Handles the event_WindowLeftMouseUp event of the objFloatingWindowManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DorveLia.FloatingWindows.MouseHookWin32.MouseHookEventArgs"/> instance containing the event data.</param>
        void objFloatingWindowManager_event_WindowLeftMouseUp(object sender, FloatingWindows.MouseHookWin32.MouseHookEventArgs e)
        {
            if (this.objDraggingMemory != null)
            {
                // Anhängen an das letzte Tab
                if (this.objDraggingMemory.DraggingFunction == DraggingOptions.CreateEndTab)
                {
                    // -1 tells ReturnWindowToTab to append rather than insert.
                    ReturnWindowToTab(this.objDraggingMemory.TheWindow, -1);
                } // anhängen als erstes Tab
                else if (this.objDraggingMemory.DraggingFunction == DraggingOptions.CreateFirstTab)
                {
                    ReturnWindowToTab(this.objDraggingMemory.TheWindow, 0);
                } // andocken an eine bestimte Position
                else if (this.objDraggingMemory.DraggingFunction == DraggingOptions.SortTabs)
                {
                    ReturnWindowToTab(this.objDraggingMemory.TheWindow, this.objDraggingMemory.SortPosition);
                }
            }
        }

        /// <summary>
        /// Creates the window.
        /// </summary>
        /// <param name="windowItem">The window item.</param>
        private void CreateWindow(VALLAREXFloatingTabItem windowItem)
        {
            try
            {
                // Stelle am Anfang sicher, dass das objDraggingMemory wieder im normalen Zustand ist.
                ResetDraggingMemory();

                if (windowItem.Content != null)
                {
                    // Erstelle das fensterio
                    VALLAREXFloatingWindow objWindow = new VALLAREXFloatingWindow();

                    // hole dir den Content des Tabs und lösche im selben Schritt sein FLeras
                    object objContent = windowItem.Content; 
                    // The content is detached from the tab before it is handed to the window; WPF
                    // does not allow one element to have two logical parents.
                    windowItem.Content = null;
                    objWindow.SetContent(objContent);
                    objWindow.Title = windowItem.Title;
                    if(windowItem.TitelToolTip != null) objWindow.ToolTipBuffer = windowItem.TitelToolTip;
                    if (windowItem.SpecialMemory != null) objWindow.SpecialMemory = windowItem.SpecialMemory;
                    if (windowItem.ContentTyp != null) objWindow.ContentTyp = windowItem.ContentTyp; 
                    objWindow.Width = 800;
                    objWindow.Height = 600;
                    if (VALLAREX.BasicApplicationLayer.Settings.Settings.Instance.AllSettings.ReportingSets.ReportFloatingWindowTopMost) objWindow.Topmost = true;
                    else objWindow.Topmost = false;
                    objWindow.Show();
                    objWindow.Focus();
                    // Lets the new window follow the pointer while the mouse button is still down
                    // from the tab drag.
                    objWindow.ActivateLeftMouseButtonClick();

                    // Lösche die Referenz des Tabs auf das Window
                    ((VALLAREXFloatingTabItem)this.Items[0]).DraggingItem = null;

                    // Jetzt noch das Tab selbst löschen (Damit ist das FloatingWindow mein Owner! Es verwaltet den Content)
                    this.Items.Remove(windowItem); 
                }
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Kehrt ein losgelöstes Fenster wieder an sein ursprüngliches Tab zurück.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="position">The position.</param>
        public void ReturnWindowToTab(VALLAREXFloatingWindow window, int position)
        {
            try
            {
                // Hole dir die Zeugs des Fensterd
                object objContent = window.GetContent();

                // Neues Tab anlegen
                VALLAREXFloatingTabItem objTabItem = new VALLAREXFloatingTabItem();
                objTabItem.Title = window.Title;
                objTabItem.Content = objContent;
                if (window.SpecialMemory != null) objTabItem.SpecialMemory = window.SpecialMemory;
                if (window.ContentTyp != null) objTabItem.ContentTyp = window.ContentTyp;
                // The tooltip is copied only when it is set and not empty, so a docked tab without
                // one keeps a null ToolTip.
                if (window.ToolTipBuffer != null && (string)window.ToolTipBuffer != string.Empty) objTabItem.TitelToolTip = (string)window.ToolTipBuffer; 

                // Erstelle dann das Tab bzw. ordne es an die richtige Position an.
                if (position == -1)
                {
                    this.Items.Add(objTabItem);
                }
                else
                {
                    this.Items.Insert(position, objTabItem);
                }

                // Mache das Fenster platt
                window.Close();
                
                // Hole den draggign memory wieder auf die Grundeinstellung
                ResetDraggingMemory();

                // Fokussiere dioe neu erstellten Tab
                objTabItem.Focus();
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Records the pending dock action and updates the two hint flags. At most one of the hint
        /// flags is true after this call.
        /// </summary>
        private void SetDraggingMemory(DraggingOptions draggingOption, VALLAREXFloatingWindow window, int sortPosition)
        {
            try
            {
                this.objDraggingMemory.DraggingFunction = draggingOption;
                this.objDraggingMemory.TheWindow = window;
                this.objDraggingMemory.SortPosition = sortPosition;
                // The window manager is told which window is being dragged; null is passed when it
                // is not over a dock zone.
                this.objFloatingWindowManager.DraggingWindow = window;

                // Anzeigen des Bandbereiches
                if (draggingOption == DraggingOptions.CreateFirstTab)
                {
                    this.PrepareFirstTabDock = true;
                }
                else
                {
                    if (draggingOption == DraggingOptions.CreateEndTab || draggingOption == DraggingOptions.SortTabs)
                    {
                        this.PrepareSortTabDock = true;
                    }
                    else this.PrepareSortTabDock = false;
                    this.PrepareFirstTabDock = false;
                }
            }
            catch (Exception excep)
            {
                this.objLogger.Log(excep);
            }
        }

        /// <summary>
        /// Replaces the memory with a fresh DoNothing state rather than editing it, so every field
        /// returns to its default.
        /// </summary>
        private void ResetDraggingMemory()
        {
            this.objDraggingMemory = new DraggingMemory();
            this.objFloatingWindowManager.DraggingWindow = null;
            this.PrepareFirstTabDock = false;
            this.PrepareSortTabDock = false;
        }
        #endregion

        /// <summary>
        /// Handles the Drop event of the VALLAREXFloatingTabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DragEventArgs"/> instance containing the event data.</param>
        void VALLAREXFloatingTabControl_Drop(object sender, DragEventArgs e)
        {
            try
            {
                // The control handles no drop itself; without a subscriber a drop does nothing.
                if(this.event_TabDropEvent != null) this.event_TabDropEvent(this, e); 
            }
            catch { }
        }

        /// <summary>
        /// Fragt die Fensterliste ab.
        /// </summary>
        /// <returns></returns>
        public List<VALLAREXFloatingWindow> GetWindowList()
        {
            try
            {
                // Returns null, not an empty list, if the manager throws.
                return objFloatingWindowManager.GetWindowList();
            }catch
            {
                return null;
            }
        }

        /// <summary>
        /// Titles the resize.
        /// </summary>
        public void TitleResize()
        {
            try
            {
                // Refresh makes the tab items be re-evaluated, which lets headers pick up changed
                // title widths.
                this.Items.Refresh(); 
            }
            catch { }
        }
    }
}
