using System;
using System.Collections.Generic;
using DorveLia.FloatingWindows;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace DorveLia
{
    /// <summary>
    /// A tab item with a custom header. It tracks the header size used for hit tests and the shared
    /// drag source used to reorder and tear off tabs.
    /// </summary>
    public class VALLAREXFloatingTabItem : TabItem
    {
        private int iWidth;
        private int iHeight;
        private System.Windows.Media.BrushConverter bc = new BrushConverter();
        /// <summary>
        /// Static, so one drag source is shared by every tab in every control; only one tab drag
        /// can be tracked at a time.
        /// </summary>
        private static VALLAREXFloatingTabItem _draggingItem = null;
        object objSpecialMemory = null;
        public VALLAREXFloatingTabItem()
        {
          DorveLia.FloatingWindows.VALLAREXFloatingTabItemHeader objEnhancedHeader = new VALLAREXFloatingTabItemHeader();
          objEnhancedHeader.label_TabTitle.SizeChanged += new SizeChangedEventHandler(label_TabTitle_SizeChanged);
          this.SizeChanged += new SizeChangedEventHandler(VALLAREXFloatingTabItem_SizeChanged);
          this.Header = objEnhancedHeader;
          // Setze weitere EventHandler für das Header
          objEnhancedHeader.MouseLeave += new MouseEventHandler(_enhancedHeader_MouseLeave);
          objEnhancedHeader.MouseMove += new MouseEventHandler(_enhancedHeader_MouseMove);
          objEnhancedHeader.MouseEnter += new MouseEventHandler(_enhancedHeader_MouseEnter);
          objEnhancedHeader.MouseLeftButtonUp += new MouseButtonEventHandler(_enhancedHeader_MouseLeftButtonUp);
        }

        /// <summary>
        /// Handles the MouseLeftButtonUp event of the _enhancedHeader control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        void _enhancedHeader_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Releasing the button over a header ends the drag without tearing the tab off.
            _draggingItem = null;
        }

        /// <summary>
        /// Handles the MouseEnter event of the _enhancedHeader control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void _enhancedHeader_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Dragging across another tab's header swaps positions at once; entering the source
            // tab's own header does nothing.
            if (_draggingItem != null && _draggingItem != this)
            {
                SortTheList();
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the _enhancedHeader control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void _enhancedHeader_MouseMove(object sender, MouseEventArgs e)
        {
            // A move with the button up clears any leftover drag source, for example after a
            // release outside the header.
            if(e.LeftButton != MouseButtonState.Pressed)
            {
                _draggingItem = null; 
            }
        }

        /// <summary>
        /// Handles the MouseLeave event of the _enhancedHeader control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        void _enhancedHeader_MouseLeave(object sender, MouseEventArgs e)
        {
            // A drag starts only when the pointer leaves a header with the button held, and the
            // first header left keeps the role until it is cleared.
            if (e.LeftButton == MouseButtonState.Pressed && _draggingItem == null)
            {
                _draggingItem = this; 
            }
        }

        public void Close()
        {
            try
            {
                ((VALLAREXFloatingTabControl)(this.Parent)).Items.Remove(this); 
            }
            catch { }
        }

        /// <summary>
        /// Handles the SizeChanged event of the label_TabTitle control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        void label_TabTitle_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            this.MeasureSize(); 
        }

        /// <summary>
        /// Handles the SizeChanged event of the EnhancedTabItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        void VALLAREXFloatingTabItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.MeasureSize(); 
        }

        /// <summary>
        /// Measures the size.
        /// </summary>
        private void MeasureSize()
        {
            // Truncated to int for the hit tests in the tab control. The catch covers a Header
            // that is not a VALLAREXFloatingTabItemHeader.
            try
            {
                this.HeaderHeight = (int)((VALLAREXFloatingTabItemHeader)this.Header).ActualHeight;
                this.HeaderWidth = (int)((VALLAREXFloatingTabItemHeader)this.Header).ActualWidth;
            }
            catch { }
        }

        /// <summary>
        /// Sortiert die Liste nach dem Entnehmen und wieder einfügen., 
        /// </summary>
        private void SortTheList()
        {
            try
            {
                // Hole den Index des gefloateten Tabs
                int iSource = ((TabControl)(this.Parent)).Items.IndexOf(_draggingItem);
                // Hole den Index des Tabs über dem gerade mit der Maus hingefahren wurde
                int iTarget = ((TabControl)(this.Parent)).Items.IndexOf(this);
                // Entferne das objDraggingItem
                ((TabControl)(this.Parent)).Items.RemoveAt(iSource);
                // Füge an das der Stelle des neuen die ein
                ((TabControl)(this.Parent)).Items.Insert(iTarget, _draggingItem);
                // Wichtig, um das Eventhnadling wieder neu anzustoßen
                _draggingItem.Focus();
            }catch{}
        }

        /// <summary>
        /// Gets or sets the special memory.
        /// </summary>
        /// <value>The special memory.</value>
        public Object SpecialMemory
        {
            get { return objSpecialMemory; }
            set { objSpecialMemory = value; }
        }

        object objContentTyp = null;
        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>The type of the content.</value>
        public object ContentTyp
        {
            get { return objContentTyp; }
            set { objContentTyp = value; }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                // The header must be a VALLAREXFloatingTabItemHeader; any other header throws an
                // invalid cast here.
                return ((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.Text;
            }
            set
            {
                ((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.Text = value;
            }
        }

        /// <summary>
        /// Resizes the title space.
        /// </summary>
        public void ResizeTitleSpace()
        {
            ((VALLAREXFloatingTabControl)(this.Parent)).TitleResize();
        }

        /// <summary>
        /// Liest oder schreibt das Titel Tool tip
        /// </summary>
        public string TitelToolTip
        {
            get
            {
                // A missing tooltip is reported as an empty string, never null.
                if (((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.ToolTip != null)
                    return ((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.ToolTip.ToString();
                else
                    return string.Empty;
            }
            set
            {
                ((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.ToolTip = value;
            }
        }

        /// <summary>
        /// Gets or sets the dragging item.
        /// </summary>
        /// <value>The dragging item.</value>
        public VALLAREXFloatingTabItem DraggingItem
        {
            // An instance property over the static field, so the tab control can read the drag
            // source through any tab.
            get
            {
                // Unsere Member-Variable _draggingItem in den Kopf mit raufgenommen, damit wir von außen auf 
                // den Wert zugreifen können
                return _draggingItem;
            }
            set
            {
                _draggingItem = value;
            }
        }
        #region ------------------------- SORIERUNG/FLOATING -------------------------

        /// <summary>
        /// Gets or sets the width of the header.
        /// </summary>
        /// <value>The width of the header.</value>
        public int HeaderWidth
        {
            get { return this.iWidth; }
            set { this.iWidth = value; }
        }

        /// <summary>
        /// Gets or sets the height of the header.
        /// </summary>
        /// <value>The height of the header.</value>
        public int HeaderHeight
        {
            get { return this.iHeight; }
            set { this.iHeight = value; }
        }
        #endregion

        // ------------------------ DARSTELLLUNG(Design) ------------------------
        #region ------------------------- DARSTELLLUNG(Design) -------------------------

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.TabItem.Selected"/> routed event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data. This event data must contain the identifier for the <see cref="E:System.Windows.Controls.TabItem.Selected"/> event.</param>
        protected override void OnSelected(RoutedEventArgs e)
        {
            ((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.Style = FindResource("TabHeaderTextStyleSelected") as System.Windows.Style;
            ((VALLAREXFloatingTabItemHeader)this.Header).IsSelected = true;
            base.OnSelected(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.TabItem.Unselected"/> routed event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data. This event data must contain the identifier for the <see cref="E:System.Windows.Controls.TabItem.Unselected"/> event.</param>
        protected override void OnUnselected(RoutedEventArgs e)
        {
            // A tab removed from the control is unselected after it has left it and no longer reaches
            // the style; it needs none.
            ((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.Style = TryFindResource("TabHeaderTextStyle") as System.Windows.Style;
            ((VALLAREXFloatingTabItemHeader)this.Header).IsSelected = false; 
            base.OnUnselected(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.UIElement.MouseEnter"/> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            ((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.Style = FindResource("TabHeaderTextStyleSelected") as System.Windows.Style;
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.UIElement.MouseLeave"/> event.
        /// </summary>
        /// <param name="e">The event data for the event.</param>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            // A selected tab keeps its highlighted style when the pointer leaves.
            if (this.IsSelected == false)
            {
                ((VALLAREXFloatingTabItemHeader)this.Header).label_TabTitle.Style = FindResource("TabHeaderTextStyle") as System.Windows.Style;
            }
            base.OnMouseLeave(e);
        }
        #endregion
    }
}
