/*
 * Provides a text box with a search icon, an options popup and a progress bar, and a routed Search
 * event that carries the typed keyword. The template supplies the icon border and two grid
 * columns. OnApplyTemplate wires the icon's mouse handlers and the owner window's move and resize
 * events, and it captures the columns for SetProgress. The popup is created on the first render
 * size change, and its IsOpen follows a hidden ToggleButton, so ShowPopup and HidePopup only flip
 * that button's IsChecked. Typing, clicking, or releasing a press on the icon opens the popup, and
 * moving or resizing the window closes it. Enter raises Search and Escape clears the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;


namespace DorveLia
{
    /// <summary>
    /// Event data for Search: Keyword holds the box's text at the moment Enter was pressed.
    /// </summary>
    public class SearchEventArgs : RoutedEventArgs
    {
        public string Keyword
        {
            get
            {
                return m_keyword;
            }
            set
            {
                m_keyword = value;
            }
        }

        private string m_keyword = "";

        public SearchEventArgs()
            : base()
        {
        }

        public SearchEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }
    }

    public class SearchTextBox : TextBox
    {
        public static DependencyProperty LabelTextProperty;
        public static DependencyProperty LabelTextColorProperty;

        /// <summary>
        /// HasText and IsMouseLeftButtonDown are read-only dependency properties: only code holding
        /// these private keys can set them, so templates and outside code can read or bind them but
        /// not change them.
        /// </summary>
        private static DependencyPropertyKey HasTextPropertyKey;
        public static DependencyProperty HasTextProperty;

        private static DependencyPropertyKey IsMouseLeftButtonDownPropertyKey;
        public static DependencyProperty IsMouseLeftButtonDownProperty;

        public static readonly RoutedEvent SearchEvent =
            EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox));

        /// <summary>
        /// Stays null until the first OnRenderSizeChanged calls BuildPopup, and SearchOptions is
        /// set at the same time.
        /// </summary>
        private Popup OptionsPopup = null;
        public SearchOptionsControl SearchOptions;

        /// <summary>
        /// Hidden button whose IsChecked drives the popup's IsOpen through a one-way binding.
        /// </summary>
        private ToggleButton dummyPopupButton;

        static SearchTextBox()
        {
            SearchTextBox.LabelTextProperty = DependencyProperty.Register("LabelText", typeof(string), typeof(SearchTextBox));
            SearchTextBox.LabelTextColorProperty = DependencyProperty.Register("LabelTextColor", typeof(Brush), typeof(SearchTextBox));
            SearchTextBox.HasTextPropertyKey = DependencyProperty.RegisterReadOnly("HasText", typeof(bool), typeof(SearchTextBox), new PropertyMetadata());
            SearchTextBox.HasTextProperty = SearchTextBox.HasTextPropertyKey.DependencyProperty;
            SearchTextBox.IsMouseLeftButtonDownPropertyKey = DependencyProperty.RegisterReadOnly("IsMouseLeftButtonDown", typeof(bool), typeof(SearchTextBox), new PropertyMetadata());
            SearchTextBox.IsMouseLeftButtonDownProperty = SearchTextBox.IsMouseLeftButtonDownPropertyKey.DependencyProperty;

            // Makes the control look up the default style keyed by SearchTextBox instead of the
            // TextBox style, and that style supplies the template with the named parts used below.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchTextBox), new FrameworkPropertyMetadata(typeof(SearchTextBox)));

        }

        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();
                // ShowPopup and HidePopup do nothing until the template has been applied. The
                // button is made once, so the popup stays bound to it when the template is
                // applied again.
                if (dummyPopupButton == null) dummyPopupButton = new ToggleButton();
                Border iconBorder = this.GetTemplateChild("PART_SearchIconBorder") as Border;
                if (iconBorder != null)
                {

                    iconBorder.MouseLeftButtonDown += new MouseButtonEventHandler(IconBorder_MouseLeftButtonDown);
                    iconBorder.MouseLeftButtonUp += new MouseButtonEventHandler(IconBorder_MouseLeftButtonUp);
                    iconBorder.MouseLeave += new MouseEventHandler(IconBorder_MouseLeave);
                    Window owner = Window.GetWindow(this);
                    // Moving or resizing the owner window closes the popup, because a popup does
                    // not follow the window. A host without a Window, such as an interop host,
                    // has no owner. Handlers from an earlier template are removed first.
                    if (owner != null)
                    {
                        owner.LocationChanged -= new EventHandler(parentWindow_LocationChanged);
                        owner.LocationChanged += new EventHandler(parentWindow_LocationChanged);
                        owner.SizeChanged -= new SizeChangedEventHandler(parentWindow_SizeChanged);
                        owner.SizeChanged += new SizeChangedEventHandler(parentWindow_SizeChanged);
                    }
                }

                // Removing the handler before adding it keeps a single subscription when the
                // template is applied more than once.
                this.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(SearchTextBox_PreviewMouseLeftButtonUp);
                this.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SearchTextBox_PreviewMouseLeftButtonUp);


                this.TheProgressWidth = this.GetTemplateChild("ProgressWidth") as ColumnDefinition;
                this.TheProgressRest = this.GetTemplateChild("ProgressRest") as ColumnDefinition;

                SetProgress(0);
            }
            catch
            {
            }
        }

        private void SearchTextBox_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ShowPopup();
        }

        private void IconBorder_MouseLeftButtonDown(object obj, MouseButtonEventArgs e)
        {
            this.IsMouseLeftButtonDown = true;
        }

        /// <summary>
        /// Acts only on a release that follows a press on the icon, with no pointer exit in
        /// between. Clearing the text goes through OnTextChanged, which resets HasText and also
        /// shows the popup.
        /// </summary>
        private void IconBorder_MouseLeftButtonUp(object obj, MouseButtonEventArgs e)
        {
            if (!this.IsMouseLeftButtonDown) return;
            if (this.HasText)
            {
                this.Text = "";
            }

            this.IsMouseLeftButtonDown = false;
            ShowPopup();

        }

        /// <summary>
        /// Leaving the icon cancels a pending press, so dragging off the icon and releasing
        /// elsewhere neither clears the text nor opens the popup.
        /// </summary>
        private void IconBorder_MouseLeave(object obj, MouseEventArgs e)
        {
            this.IsMouseLeftButtonDown = false;
        }

        void parentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            HidePopup();
        }

        void parentWindow_LocationChanged(object sender, EventArgs e)
        {
            HidePopup();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape and Enter are handled here and never passed to base.OnKeyDown, while all
            // other keys keep the normal TextBox behaviour.
            if (e.Key == Key.Escape)
            {
                this.Text = "";
            }
            else if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                RaiseSearchEvent();
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            this.HasText = this.Text.Length != 0;
            ShowPopup();
        }

        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // Each resize recomputes the popup's offsets so it stays aligned with the box's
            // current width, but the popup itself is created only once.
            BuildPopup();
        }

        public bool IsMouseLeftButtonDown
        {
            get{ return (bool)GetValue(IsMouseLeftButtonDownProperty);}
            private set{ SetValue(IsMouseLeftButtonDownPropertyKey, value);}
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ShowPopup();
        }

        private void BuildPopup()
        {

            if (OptionsPopup == null)
            {
                OptionsPopup = new Popup();
                OptionsPopup.PopupAnimation = PopupAnimation.Fade;
                OptionsPopup.Placement = PlacementMode.Relative;
                OptionsPopup.PlacementTarget = this;

                // Width and MinWidth are both 420 because the horizontal offset below assumes that
                // width.
                OptionsPopup.Width = 420;
                OptionsPopup.MinWidth = 420;
                OptionsPopup.Height = 140;
                OptionsPopup.AllowsTransparency = true;
                SearchOptions = new SearchOptionsControl();
                OptionsPopup.Child = SearchOptions;

                // The popup opens only through dummyPopupButton.IsChecked. The binding is one-way,
                // so a popup that closes itself does not write back, and that is why
                // OptionsPopup_Closed resets the button.
                Binding PopupOpenBinding = new Binding();
                PopupOpenBinding.Source = dummyPopupButton;
                PopupOpenBinding.Mode = BindingMode.OneWay;
                PopupOpenBinding.Path = new PropertyPath(ToggleButton.IsCheckedProperty);
                OptionsPopup.SetBinding(Popup.IsOpenProperty, PopupOpenBinding);

                OptionsPopup.Closed += new EventHandler(OptionsPopup_Closed);
                SearchOptions.OptionsChangedEvent += new SearchOptionsChangedEventHandler(SearchOptions_OptionsChangedEvent);
                
            }

            // With StaysOpen false, a click outside the popup closes it. OnMouseEnter and
            // OnMouseLeave switch this while the pointer is over the box, so clicks in the box
            // keep the popup open.
            OptionsPopup.StaysOpen = false;


            // Offsets are measured from the box's top-left corner: the popup starts 35 units below
            // it, and the horizontal offset lines up its right edge with the box's right edge. For
            // a box 300 wide the offset is -120, so the 420-wide popup spans -120 to 300.
            OptionsPopup.VerticalOffset = 35;
            OptionsPopup.HorizontalOffset = -420+this.ActualWidth;
            
        }

        void SearchOptions_OptionsChangedEvent(object sender, EventArgs e)
        {
            // Returns keyboard focus to the text box when the options control reports a change.
            this.Focus();
        }

        void OptionsPopup_Closed(object sender, EventArgs e)
        {
            // The popup can close by itself, for example on an outside click, without changing the
            // button. Resetting IsChecked here makes the next ShowPopup a real change from false
            // to true, because setting true again would not reopen it.
            dummyPopupButton.IsChecked = false;
        }






        private void ShowPopup()
        {
            if (dummyPopupButton != null) dummyPopupButton.IsChecked = true;
        }
        public void HidePopup()
        {
            // Writes only when the button is checked, so hiding an already hidden popup changes
            // nothing.
            if (dummyPopupButton != null && dummyPopupButton.IsChecked.Value) dummyPopupButton.IsChecked = false;
        }


        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            OptionsPopup.StaysOpen = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            OptionsPopup.StaysOpen = false;
        }

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public Brush LabelTextColor
        {
            get { return (Brush)GetValue(LabelTextColorProperty); }
            set { SetValue(LabelTextColorProperty, value); }
        }


        public bool HasText
        {
            get { return (bool)GetValue(HasTextProperty); }
            private set { SetValue(HasTextPropertyKey, value); }
        }

        private void RaiseSearchEvent()
        {
            // An empty box raises no Search event, so handlers never receive an empty Keyword.
            if (this.Text == "") return;

            SearchEventArgs eventArgs = new SearchEventArgs(SearchEvent);
            eventArgs.Keyword = this.Text;

            this.RaiseEvent(eventArgs);
        }

        /// <summary>
        /// Subscribing here goes through the routed event system, so it is equivalent to calling
        /// AddHandler with SearchEvent on this box.
        /// </summary>
        public event RoutedEventHandler OnSearch
        {
            add { AddHandler(SearchEvent, value); }
            remove { RemoveHandler(SearchEvent, value); }
        }

        /// <summary>
        /// Star-width columns from the template that SetProgress splits into filled and empty
        /// parts. Both stay null until OnApplyTemplate finds them.
        /// </summary>
        private ColumnDefinition TheProgressWidth;
        private ColumnDefinition TheProgressRest;

        /// <summary>
        /// Clamps the value to 0..100 and splits the bar by star widths. For 30, the columns become
        /// 30* and 70*, so 30% is filled. Without the two template columns nothing is shown.
        /// </summary>
        public void SetProgress(int value)
        {
            if (this.TheProgressWidth == null || this.TheProgressRest == null) return;
            int ZielNumber = value;
            if (value < 0) ZielNumber = 0;
            if (ZielNumber > 100) ZielNumber = 100;

            int Restn = 100 - ZielNumber;
            this.TheProgressWidth.Width = new GridLength(ZielNumber, GridUnitType.Star);
            this.TheProgressRest.Width = new GridLength(Restn, GridUnitType.Star);
        }
    }
}
