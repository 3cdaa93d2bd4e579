/*
 * A WPF user control that shows the state of a four-part download (loader, software, SC software
 * and data set) and reports what the user does back to its host. The host drives it by setting
 * dependency properties. Each property's change callback copies the new value into named elements
 * from the XAML, such as text blocks, pairs of cross and tick icons, progress bars and enable
 * flags. Clicks on the selection buttons and the download button, and changes to the
 * forced-full-download check box, are turned into bubbling routed events that ancestors can
 * handle. Message calls are forwarded to an embedded news ticker.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DorveLia
{
    /// <summary>
    /// Interaction logic for DIWAHybridDataSetDownloadVisual.xaml
    /// </summary>
    public partial class DIWAHybridDataSetDownloadVisual : UserControl
    {
        #region Routed EventHandler
        /// <summary>
        /// Each event is registered once per type with the Bubble strategy. It travels from this
        /// control up through its ancestors, so a window or panel can handle it without holding a
        /// reference to the control. The name string must stay unique for this owner type, because
        /// registering the same name twice for one owner throws during type initialization.
        /// </summary>
        public static readonly RoutedEvent DownloadEvent = EventManager.RegisterRoutedEvent("Download", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWAHybridDataSetDownloadVisual));
        /// <summary>
        /// The add and remove accessors store handlers in the element's routed-event handler store,
        /// not in a delegate field. Handlers added here and handlers attached by event name from
        /// XAML therefore end up in the same list.
        /// </summary>
        public event RoutedEventHandler Download { add { AddHandler(DownloadEvent, value); } remove { RemoveHandler(DownloadEvent, value); } }

        /// <summary>
        /// Raised after a click on the loader selection button. The control does nothing else on
        /// that click, so whatever follows the request is left to the handler of this event.
        /// </summary>
        public static readonly RoutedEvent LoaderSelectionEvent = EventManager.RegisterRoutedEvent("LoaderSelection", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWAHybridDataSetDownloadVisual));
        public event RoutedEventHandler LoaderSelection { add { AddHandler(LoaderSelectionEvent, value); } remove { RemoveHandler(LoaderSelectionEvent, value); } }

        /// <summary>
        /// Same pattern as LoaderSelection, for the software selection button.
        /// </summary>
        public static readonly RoutedEvent SoftwareSelectionEvent = EventManager.RegisterRoutedEvent("SoftwareSelection", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWAHybridDataSetDownloadVisual));
        public event RoutedEventHandler SoftwareSelection { add { AddHandler(SoftwareSelectionEvent, value); } remove { RemoveHandler(SoftwareSelectionEvent, value); } }

        /// <summary>
        /// Same pattern for the SC software selection button. The data set has no selection button
        /// or event of its own.
        /// </summary>
        public static readonly RoutedEvent SCSoftwareSelectionEvent = EventManager.RegisterRoutedEvent("SCSoftwareSelection", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWAHybridDataSetDownloadVisual));
        public event RoutedEventHandler SCSoftwareSelection { add { AddHandler(SCSoftwareSelectionEvent, value); } remove { RemoveHandler(SCSoftwareSelectionEvent, value); } }

        /// <summary>
        /// Checked and unchecked are separate events instead of one event carrying a flag, so a
        /// handler learns the new state of the box from which event fired.
        /// </summary>
        public static readonly RoutedEvent FullForcedDownloadCheckedEvent = EventManager.RegisterRoutedEvent("FullForcedDownloadChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWAHybridDataSetDownloadVisual));
        public event RoutedEventHandler FullForcedDownloadChecked { add { AddHandler(FullForcedDownloadCheckedEvent, value); } remove { RemoveHandler(FullForcedDownloadCheckedEvent, value); } }

        public static readonly RoutedEvent FullForcedDownloadUnCheckedEvent = EventManager.RegisterRoutedEvent("FullForcedDownloadUnChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWAHybridDataSetDownloadVisual));
        public event RoutedEventHandler FullForcedDownloadUnChecked { add { AddHandler(FullForcedDownloadUnCheckedEvent, value); } remove { RemoveHandler(FullForcedDownloadUnCheckedEvent, value); } }
        #endregion

        #region Setter function for the RoutedEventHandler 

        /// <summary>
        /// raise Download Button released event
        /// </summary>
        private void RaiseDownloadEvent()
        {
            // The args carry only the routed event. RaiseEvent sets their Source to this control,
            // so handlers up the tree see the user control as the source rather than the inner
            // button that was clicked.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DownloadEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// raise Select Loader Button released event
        /// </summary>
        private void RaiseLoaderSelectionEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(LoaderSelectionEvent);
            RaiseEvent(newEventArgs);
        }
        /// <summary>
        /// raise Select Software Button released event
        /// </summary>
        private void RaiseSoftwareSelectionEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SoftwareSelectionEvent);
            RaiseEvent(newEventArgs);
        }
        /// <summary>
        /// raise Select SCSoftware Button released event
        /// </summary>
        private void RaiseSCSoftwareSelectionEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SCSoftwareSelectionEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// raise Full forced download CheckBox checked event
        /// </summary>
        private void RaiseFullForcedDownloadCheckedEvent()
        {
            // Fires for user clicks and also when code sets the box's IsChecked to true, because
            // WPF raises Checked for programmatic changes as well.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(FullForcedDownloadCheckedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// raise Full forced download CheckBox unchecked event
        /// </summary>
        private void RaiseFullForcedDownloadUnCheckedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(FullForcedDownloadUnCheckedEvent);
            RaiseEvent(newEventArgs);
        }
        #endregion

        #region variables

        /// <summary>
        /// Tooltip text applied to the validity icons when a part is marked valid. It starts with
        /// this built-in text and is replaced whenever ToolTipHexFileAvailable changes. It is read
        /// only at the moment a validity property changes, so icons keep whatever text was current
        /// then.
        /// </summary>
        private string TXTfileIsAvailable = "File is ready to flash!";
        /// <summary>
        /// Counterpart text applied to the validity icons when a part is marked not valid. It is
        /// replaced through ToolTipHexFileNotAvailable under the same timing rule.
        /// </summary>
        private string TXTfileIsNotAvailable = "File is not available or checksum error!";
        #endregion

        #region properties
        /// <summary>
        /// This wrapper, like every wrapper below, only forwards to GetValue and SetValue. XAML
        /// bindings, styles and animations set the dependency property directly without calling the
        /// setter, so any reaction to a new value belongs in the registered change callback, not in
        /// the setter.
        /// </summary>
        public string ToolTipHexFileAvailable
        {
            get { return (string)GetValue(ToolTipHexFileAvailableProperty); }
            set { SetValue(ToolTipHexFileAvailableProperty, value); }
        }

        public string ToolTipHexFileNotAvailable
        {
            get { return (string)GetValue(ToolTipHexFileNotAvailableProperty); }
            set { SetValue(ToolTipHexFileNotAvailableProperty, value); }
        }

        /// <summary>
        /// Selects which of the four connection line and brush pairs is visible. OnStateChanged
        /// holds the mapping from state to indicator.
        /// </summary>
        public CommunicationVisualStates CommunicationVisualState
        {
            get { return (CommunicationVisualStates)GetValue(CommunicationVisualStateProperty); }
            set { SetValue(CommunicationVisualStateProperty, value); }
        }

        /// <summary>
        /// Each of the four name properties is copied verbatim into its own load-list text block by
        /// its change callback. No check, trimming or shortening is applied.
        /// </summary>
        public string LoaderName
        {
            get { return (string)GetValue(LoaderNameProperty); }
            set { SetValue(LoaderNameProperty, value); }
        }

        public string SoftwareName
        {
            get { return (string)GetValue(SoftwareNameProperty); }
            set { SetValue(SoftwareNameProperty, value); }
        }

        public string SCSoftwareName
        {
            get { return (string)GetValue(SCSoftwareNameProperty); }
            set { SetValue(SCSoftwareNameProperty, value); }
        }


        public string DataSetName
        {
            get { return (string)GetValue(DataSetNameProperty); }
            set { SetValue(DataSetNameProperty, value); }
        }


        /// <summary>
        /// The four in-ECU flags each drive one cross and tick pair. True shows the tick and hides
        /// the cross, and false does the reverse.
        /// </summary>
        public bool LoaderIsInECU
        {
            get { return (bool)GetValue(LoaderIsInECUProperty); }
            set { SetValue(LoaderIsInECUProperty, value); }
        }


        public bool SoftwareIsInECU
        {
            get { return (bool)GetValue(SoftwareIsInECUProperty); }
            set { SetValue(SoftwareIsInECUProperty, value); }
        }


        public bool SCSoftwareIsInECU
        {
            get { return (bool)GetValue(SCSoftwareIsInECUProperty); }
            set { SetValue(SCSoftwareIsInECUProperty, value); }
        }

        public bool DataSetIsInECU
        {
            get { return (bool)GetValue(DataSetIsInECUProperty); }
            set { SetValue(DataSetIsInECUProperty, value); }
        }


        /// <summary>
        /// The four validity flags work like the in-ECU flags and also set both icons' tooltips
        /// from the two TXTfile fields.
        /// </summary>
        public bool LoaderIsValid
        {
            get { return (bool)GetValue(LoaderIsValidProperty); }
            set { SetValue(LoaderIsValidProperty, value); }
        }


        public bool SoftwareIsValid
        {
            get { return (bool)GetValue(SoftwareIsValidProperty); }
            set { SetValue(SoftwareIsValidProperty, value); }
        }


        public bool SCSoftwareIsValid
        {
            get { return (bool)GetValue(SCSoftwareIsValidProperty); }
            set { SetValue(SCSoftwareIsValidProperty, value); }
        }

        public bool DataSetIsValid
        {
            get { return (bool)GetValue(DataSetIsValidProperty); }
            set { SetValue(DataSetIsValidProperty, value); }
        }


        /// <summary>
        /// Only loader, software and SC software have a selection-enable property. Each one toggles
        /// IsEnabled on its button, so a disabled button cannot raise its selection event by a
        /// click.
        /// </summary>
        public bool LoaderSelectionIsEnable
        {
            get { return (bool)GetValue(LoaderSelectionIsEnableProperty); }
            set { SetValue(LoaderSelectionIsEnableProperty, value); }
        }

        public bool SoftwareSelectionIsEnable
        {
            get { return (bool)GetValue(SoftwareSelectionIsEnableProperty); }
            set { SetValue(SoftwareSelectionIsEnableProperty, value); }
        }


        public bool SCSoftwareSelectionIsEnable
        {
            get { return (bool)GetValue(SCSoftwareSelectionIsEnableProperty); }
            set { SetValue(SCSoftwareSelectionIsEnableProperty, value); }
        }


        /// <summary>
        /// The four progress-enable flags are forwarded unchanged to ProgressBarIsON on the
        /// matching progress child control.
        /// </summary>
        public bool ProgressBarLoaderIsEnable
        {
            get { return (bool)GetValue(ProgressBarLoaderIsEnableProperty); }
            set { SetValue(ProgressBarLoaderIsEnableProperty, value); }
        }

        public bool ProgressBarSoftwareIsEnable
        {
            get { return (bool)GetValue(ProgressBarSoftwareIsEnableProperty); }
            set { SetValue(ProgressBarSoftwareIsEnableProperty, value); }
        }


        public bool ProgressBarSCSoftwareIsEnable
        {
            get { return (bool)GetValue(ProgressBarSCSoftwareIsEnableProperty); }
            set { SetValue(ProgressBarSCSoftwareIsEnableProperty, value); }
        }

        public bool ProgressBarDataSetIsEnable
        {
            get { return (bool)GetValue(ProgressBarDataSetIsEnableProperty); }
            set { SetValue(ProgressBarDataSetIsEnableProperty, value); }
        }



        /// <summary>
        /// The four progress values are passed unchanged to ProgressBarValue on the matching child
        /// control. This control applies no range check or scaling to them.
        /// </summary>
        public int ProgressBarLoaderValue
        {
            get { return (int)GetValue(ProgressBarLoaderValueProperty); }
            set { SetValue(ProgressBarLoaderValueProperty, value); }
        }

        public int ProgressBarSoftwareValue
        {
            get { return (int)GetValue(ProgressBarSoftwareValueProperty); }
            set { SetValue(ProgressBarSoftwareValueProperty, value); }
        }
        public int ProgressBarSCSoftwareValue
        {
            get { return (int)GetValue(ProgressBarSCSoftwareValueProperty); }
            set { SetValue(ProgressBarSCSoftwareValueProperty, value); }
        }

        public int ProgressBarDataSetValue
        {
            get { return (int)GetValue(ProgressBarDataSetValueProperty); }
            set { SetValue(ProgressBarDataSetValueProperty, value); }
        }

        /// <summary>
        /// Toggles DownloadButton.IsEnabled. While it is false, no click can raise the Download
        /// event.
        /// </summary>
        public bool EnableDownload
        {
            get { return (bool)GetValue(EnableDownloadProperty); }
            set { SetValue(EnableDownloadProperty, value); }
        }

        /// <summary>
        /// Toggles whether the user can change the forced-full-download check box. It does not
        /// change the box's checked state.
        /// </summary>
        public bool EnableFullDownloadCB
        {
            get { return (bool)GetValue(EnableFullDownloadCBProperty); }
            set { SetValue(EnableFullDownloadCBProperty, value); }
        }

        /// <summary>
        /// One-way into the check box: the change callback writes IsChecked, but no code here
        /// writes a user's click back into this property. After user input this value can differ
        /// from the box, and hosts learn of clicks through the FullForcedDownloadChecked and
        /// FullForcedDownloadUnChecked events.
        /// </summary>
        public bool FullDownloadForced
        {
            get { return (bool)GetValue(FullDownloadForcedProperty); }
            set { SetValue(FullDownloadForcedProperty, value); }
        }
        #endregion

        #region dependency properties

        #region CommunicationVisual operations

        /// <summary>
        /// Registered without a default value, so the property starts as null. Its callback first
        /// runs when a host assigns non-null text, and until then the field keeps its built-in
        /// text.
        /// </summary>
        public static readonly DependencyProperty ToolTipHexFileAvailableProperty =
            DependencyProperty.Register("ToolTipHexFileAvailable",
            typeof(string),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnToolTipHexFileAvailablePropertyChanged));

        /// <summary>
        /// WPF calls this only when the effective value actually changes. Storing the text in the
        /// field affects only later validity changes. Tooltips already placed on the icons are not
        /// refreshed, so set this before setting the validity properties.
        /// </summary>
        public static void OnToolTipHexFileAvailablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast of d cannot fail here: the callback is attached only to a property owned by
            // this class, so d is always an instance of this class or a subclass.
            string str = (string)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable = str;
        }

        public static readonly DependencyProperty ToolTipHexFileNotAvailableProperty =
            DependencyProperty.Register("ToolTipHexFileNotAvailable",
            typeof(string),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnToolTipHexFileNotAvailablePropertyChanged));
        /// <summary>
        /// Same timing rule as the available text: already shown "not valid" tooltips keep their
        /// old text until a validity property changes again.
        /// </summary>
        public static void OnToolTipHexFileNotAvailablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string str = (string)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable = str;
        }

        /// <summary>
        /// The property starts at the enum's default value, and assigning that same value does not
        /// invoke OnStateChanged. This is why the constructor hides all four lines directly before
        /// assigning Idle.
        /// </summary>
        public static readonly DependencyProperty CommunicationVisualStateProperty =
            DependencyProperty.Register("CommunicationVisualState",
            typeof(CommunicationVisualStates),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnStateChanged));

        /// <summary>
        /// Each handled state sets its own line thickness and brush opacity to 1 and the other
        /// three pairs to 0. Idle sets all four pairs to 0. Any value not listed in the switch
        /// matches no case, so the previous drawing stays unchanged.
        /// </summary>
        public static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch ((CommunicationVisualStates)e.NewValue)
            {
                // Search shows only the search indicator. For example, switching from Download to
                // CommunicationSearch turns ConnectionDownloadLine to 0 and ConnectionSearchLine
                // to 1 in the same call.
                case CommunicationVisualStates.CommunicationSearch:
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchLine.Thickness = 1;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchBrush.Opacity = 1;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadBrush.Opacity = 0;
                    break;
                // Error hides the other three pairs, so an error never shows together with a run
                // or download indicator.
                case CommunicationVisualStates.Error:
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorLine.Thickness = 1;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorBrush.Opacity = 1;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadBrush.Opacity = 0;
                    break;
                // All eight values become 0, which is the same look the constructor sets directly.
                case CommunicationVisualStates.Idle:
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadBrush.Opacity = 0;
                    break;
                // The Upload state lights the pair named ConnectionRun, not a separately named
                // upload pair.
                case CommunicationVisualStates.Upload:
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunLine.Thickness = 1;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunBrush.Opacity = 1;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadBrush.Opacity = 0;
                    break;
                // Download lights only the download pair.
                case CommunicationVisualStates.Download:
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionSearchBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionErrorBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunLine.Thickness = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionRunBrush.Opacity = 0;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadLine.Thickness = 1;
                    ((DIWAHybridDataSetDownloadVisual)(d)).ConnectionDownloadBrush.Opacity = 1;
                    break;
            }
        }
        #endregion

        #region HexFile check operations

        /// <summary>
        /// The four name properties are registered without a default value, so they start as null.
        /// The text blocks keep their XAML content until a host assigns a name.
        /// </summary>
        public static readonly DependencyProperty LoaderNameProperty =
            DependencyProperty.Register("LoaderName",
            typeof(string),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnLoaderNamePropertyChanged));

        public static void OnLoaderNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Assigning the same string again does not rerun this callback, because WPF skips
            // callbacks when the value is unchanged.
            string str = (string)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).TBLoadListLoader.Text = str;
        }

        public static readonly DependencyProperty SoftwareNameProperty =
            DependencyProperty.Register("SoftwareName",
            typeof(string),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnSoftwareNamePropertyChanged));

        public static void OnSoftwareNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string str = (string)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).TBLoadListSoftware.Text = str;
        }

        public static readonly DependencyProperty SCSoftwareNameProperty =
            DependencyProperty.Register("SCSoftwareName",
            typeof(string),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnSCSoftwareNamePropertyChanged));

        public static void OnSCSoftwareNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string str = (string)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).TBLoadListSCSoftware.Text = str;
        }

        public static readonly DependencyProperty DataSetNameProperty =
            DependencyProperty.Register("DataSetName",
            typeof(string),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnDataSetNamePropertyChanged));

        public static void OnDataSetNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string str = (string)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).TBLoadListDataSet.Text = str;
        }


        /// <summary>
        /// For a bool property with no default given, WPF uses false. Assigning false in the
        /// constructor therefore does not reach this callback, and the constructor sets the icon
        /// opacities by hand.
        /// </summary>
        public static readonly DependencyProperty LoaderIsInECUProperty =
            DependencyProperty.Register("LoaderIsInECU",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnLoaderIsInECUPropertyChanged));

        /// <summary>
        /// Opacity is used instead of visibility, so both icons keep their layout space and only
        /// one is seen. For example, true gives LoaderIsInECUBigX opacity 0 and LoaderIsInECUok
        /// opacity 1.
        /// </summary>
        public static void OnLoaderIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            if (newValue == true)
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsInECUBigX.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsInECUok.Opacity = 1;
            }
            else
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsInECUBigX.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsInECUok.Opacity = 0;
            }

        }

        public static readonly DependencyProperty SoftwareIsInECUProperty =
            DependencyProperty.Register("SoftwareIsInECU",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnSoftwareIsInECUPropertyChanged));

        /// <summary>
        /// Same cross and tick swap for the software row.
        /// </summary>
        public static void OnSoftwareIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            if (newValue == true)
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsInECUBigX.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsInECUok.Opacity = 1;
            }
            else
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsInECUBigX.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsInECUok.Opacity = 0;
            }

        }


        public static readonly DependencyProperty SCSoftwareIsInECUProperty =
            DependencyProperty.Register("SCSoftwareIsInECU",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnSCSoftwareIsInECUPropertyChanged));

        /// <summary>
        /// Same swap for the SC software row.
        /// </summary>
        public static void OnSCSoftwareIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            if (newValue == true)
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsInECUBigX.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsInECUok.Opacity = 1;
            }
            else
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsInECUBigX.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsInECUok.Opacity = 0;
            }

        }

        public static readonly DependencyProperty DataSetIsInECUProperty =
            DependencyProperty.Register("DataSetIsInECU",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnDataSetIsInECUPropertyChanged));

        /// <summary>
        /// Same swap for the data set row.
        /// </summary>
        public static void OnDataSetIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            if (newValue == true)
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsInECUBigX.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsInECUok.Opacity = 1;
            }
            else
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsInECUBigX.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsInECUok.Opacity = 0;
            }
        }


        /// <summary>
        /// Default false, like the in-ECU flags. The first callback runs only when a host sets
        /// true, or sets false after an earlier true.
        /// </summary>
        public static readonly DependencyProperty LoaderIsValidProperty =
            DependencyProperty.Register("LoaderIsValid",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnLoaderIsValidPropertyChanged));

        /// <summary>
        /// Both icons get the same tooltip, so the visible one always carries the message for the
        /// new state. For example, going false makes the cross opaque, the tick transparent, and
        /// sets both tooltips to TXTfileIsNotAvailable. Unless a host replaced that field, it is
        /// "File is not available or checksum error!".
        /// </summary>
        public static void OnLoaderIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            if (newValue == true)
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsValidBigX.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsValidok.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsValidBigX.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable;
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsValidok.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable;
            }
            else
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsValidBigX.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsValidok.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsValidBigX.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable;
                ((DIWAHybridDataSetDownloadVisual)(d)).LoaderIsValidok.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable;
            }

        }


        public static readonly DependencyProperty SoftwareIsValidProperty =
            DependencyProperty.Register("SoftwareIsValid",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnSoftwareIsValidPropertyChanged));

        /// <summary>
        /// Same logic as the loader validity callback, applied to the software icons.
        /// </summary>
        public static void OnSoftwareIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            if (newValue == true)
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsValidBigX.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsValidok.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsValidBigX.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable;
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsValidok.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable;
            }
            else
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsValidBigX.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsValidok.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsValidBigX.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable;
                ((DIWAHybridDataSetDownloadVisual)(d)).SoftwareIsValidok.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable;
            }
        }


        public static readonly DependencyProperty SCSoftwareIsValidProperty =
            DependencyProperty.Register("SCSoftwareIsValid",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnSCSoftwareIsValidPropertyChanged));

        /// <summary>
        /// Same logic applied to the SC software icons.
        /// </summary>
        public static void OnSCSoftwareIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            if (newValue == true)
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsValidBigX.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsValidok.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsValidBigX.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable;
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsValidok.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable;
            }
            else
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsValidBigX.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsValidok.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsValidBigX.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable;
                ((DIWAHybridDataSetDownloadVisual)(d)).SCSoftwareIsValidok.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable;
            }
        }

        public static readonly DependencyProperty DataSetIsValidProperty =
            DependencyProperty.Register("DataSetIsValid",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnDataSetIsValidPropertyChanged));

        /// <summary>
        /// The tooltips are assigned tick first and cross second, the reverse of the other validity
        /// callbacks. The result is the same, because both icons get the same text.
        /// </summary>
        public static void OnDataSetIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            if (newValue == true)
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsValidBigX.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsValidok.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsValidok.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable;
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsValidBigX.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsAvailable;
            }
            else
            {
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsValidBigX.Opacity = 1;
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsValidok.Opacity = 0;
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsValidok.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable;
                ((DIWAHybridDataSetDownloadVisual)(d)).DataSetIsValidBigX.ToolTip = ((DIWAHybridDataSetDownloadVisual)(d)).TXTfileIsNotAvailable;
            }
        }

        /// <summary>
        /// Default false, so assigning false in the constructor skips this callback, and the
        /// constructor disables SelectLoader directly.
        /// </summary>
        public static readonly DependencyProperty LoaderSelectionIsEnableProperty =
            DependencyProperty.Register("LoaderSelectionIsEnable",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnLoaderSelectionIsEnablePropertyChanged));

        /// <summary>
        /// Writes IsEnabled directly. If a binding or style also sets IsEnabled on that button, the
        /// value written last wins.
        /// </summary>
        public static void OnLoaderSelectionIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).SelectLoader.IsEnabled = newValue;
        }

        public static readonly DependencyProperty SoftwareSelectionIsEnableProperty =
            DependencyProperty.Register("SoftwareSelectionIsEnable",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnSoftwareSelectionIsEnablePropertyChanged));

        public static void OnSoftwareSelectionIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).SelectSoftware.IsEnabled = newValue;
        }

        public static readonly DependencyProperty SCSoftwareSelectionIsEnableProperty =
            DependencyProperty.Register("SCSoftwareSelectionIsEnable",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnSCSoftwareSelectionIsEnablePropertyChanged));

        public static void OnSCSoftwareSelectionIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).SelectSCSoftware.IsEnabled = newValue;
        }


        /// <summary>
        /// Default false. The child's ProgressBarIsON is touched only after a host changes this
        /// value away from false.
        /// </summary>
        public static readonly DependencyProperty ProgressBarSCSoftwareIsEnableProperty =
            DependencyProperty.Register("ProgressBarSCSoftwareIsEnable",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnProgressBarSCSoftwareIsEnablePropertyChanged));

        /// <summary>
        /// Only the on/off flag is forwarded. The bar's value is set separately through
        /// ProgressBarSCSoftwareValue.
        /// </summary>
        public static void OnProgressBarSCSoftwareIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ProgressSCSoftware.ProgressBarIsON = newValue;
        }


        public static readonly DependencyProperty ProgressBarSoftwareIsEnableProperty =
            DependencyProperty.Register("ProgressBarSoftwareIsEnable",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnProgressBarSoftwareIsEnablePropertyChanged));

        public static void OnProgressBarSoftwareIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ProgressSoftware.ProgressBarIsON = newValue;

        }
        public static readonly DependencyProperty ProgressBarDataSetIsEnableProperty =
            DependencyProperty.Register("ProgressBarDataSetIsEnable",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnProgressBarDataSetIsEnablePropertyChanged));

        public static void OnProgressBarDataSetIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ProgressDataSet.ProgressBarIsON = newValue;

        }




        /// <summary>
        /// Registered like the other progress-enable properties, with a default of false.
        /// </summary>
        public static readonly DependencyProperty ProgressBarLoaderIsEnableProperty =
           DependencyProperty.Register("ProgressBarLoaderIsEnable",
           typeof(bool),
           typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnProgressBarLoaderIsEnablePropertyChanged));

        public static void OnProgressBarLoaderIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ProgressLoader.ProgressBarIsON = newValue;
        }



        /// <summary>
        /// Registered with the int default 0. The constructor's assignment of 0 does not fire the
        /// callback, so the child bar starts with its own initial value.
        /// </summary>
        public static readonly DependencyProperty ProgressBarLoaderValueProperty =
            DependencyProperty.Register("ProgressBarLoaderValue",
            typeof(int),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnProgressBarLoaderValuePropertyChanged));

        /// <summary>
        /// A new value reaches the child only when it differs from the previous one. Setting 40
        /// twice, for example, forwards 40 once.
        /// </summary>
        public static void OnProgressBarLoaderValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            int newValue = (int)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ProgressLoader.ProgressBarValue = newValue;
        }

        public static readonly DependencyProperty ProgressBarSoftwareValueProperty =
            DependencyProperty.Register("ProgressBarSoftwareValue",
            typeof(int),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnProgressBarSoftwareValuePropertyChanged));

        public static void OnProgressBarSoftwareValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            int newValue = (int)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ProgressSoftware.ProgressBarValue = newValue;
        }
        public static readonly DependencyProperty ProgressBarSCSoftwareValueProperty =
            DependencyProperty.Register("ProgressBarSCSoftwareValue",
            typeof(int),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnProgressBarSCSoftwareValuePropertyChanged));

        public static void OnProgressBarSCSoftwareValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            int newValue = (int)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ProgressSCSoftware.ProgressBarValue = newValue;
        }

        public static readonly DependencyProperty ProgressBarDataSetValueProperty =
            DependencyProperty.Register("ProgressBarDataSetValue",
            typeof(int),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnProgressBarDataSetValuePropertyChanged));

        /// <summary>
        /// Same forwarding for the data set progress bar.
        /// </summary>
        public static void OnProgressBarDataSetValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            int newValue = (int)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ProgressDataSet.ProgressBarValue = newValue;
        }
        /// <summary>
        /// Default false, so the constructor also disables DownloadButton directly.
        /// </summary>
        public static readonly DependencyProperty EnableDownloadProperty =
            DependencyProperty.Register("EnableDownload",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnEnableDownloadPropertyChanged));

        public static void OnEnableDownloadPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).DownloadButton.IsEnabled = newValue;
        }

        /// <summary>
        /// Default false. The constructor's assignment of true is a real change, so this callback
        /// runs during construction and enables the check box.
        /// </summary>
        public static readonly DependencyProperty EnableFullDownloadCBProperty =
            DependencyProperty.Register("EnableFullDownloadCB",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnEnableFullDownloadCBChanged));

        public static void OnEnableFullDownloadCBChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ForcedFullDownloadCheckBox.IsEnabled = newValue;
        }

        /// <summary>
        /// Default false, so the constructor's assignment of false leaves the box at its XAML
        /// checked state.
        /// </summary>
        public static readonly DependencyProperty FullDownloadForcedProperty =
            DependencyProperty.Register("FullDownloadForced",
            typeof(bool),
            typeof(DIWAHybridDataSetDownloadVisual), new PropertyMetadata(OnFullDownloadForcedPropertyChanged));

        /// <summary>
        /// Setting IsChecked from code raises the box's Checked or Unchecked event just as a click
        /// does. Any handler on those events also runs for host-driven changes, and a host that
        /// both sets this property and handles the FullForcedDownload events sees its own change
        /// echoed back.
        /// </summary>
        public static void OnFullDownloadForcedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            ((DIWAHybridDataSetDownloadVisual)(d)).ForcedFullDownloadCheckBox.IsChecked = newValue;
        }
        #endregion

        #endregion

        public DIWAHybridDataSetDownloadVisual()
        {
            // Must run first. It loads the XAML and assigns the named element fields that every
            // line below and every change callback use, so touching them earlier throws a
            // NullReferenceException.
            InitializeComponent();
            // The indicators are hidden directly because assigning Idle below reaches
            // OnStateChanged only if Idle differs from the property's current value.
            ConnectionSearchLine.Thickness = 0;
            ConnectionSearchBrush.Opacity = 0;
            ConnectionErrorLine.Thickness = 0;
            ConnectionErrorBrush.Opacity = 0;
            ConnectionRunLine.Thickness = 0;
            ConnectionRunBrush.Opacity = 0;
            ConnectionDownloadLine.Thickness = 0;
            ConnectionDownloadBrush.Opacity = 0;

            CommunicationVisualState = CommunicationVisualStates.Idle;

            // These match the bool default false, so their callbacks do not run. The opacity lines
            // that follow set the cross-visible, tick-hidden look by hand.
            LoaderIsInECU = false;
            SoftwareIsInECU = false;
            SCSoftwareIsInECU = false;
            DataSetIsInECU = false;

            // Cross opaque and tick transparent is the same result the in-ECU callbacks give for
            // false.
            DataSetIsInECUBigX.Opacity = 1;
            DataSetIsInECUok.Opacity = 0;
            SoftwareIsInECUBigX.Opacity = 1;
            SoftwareIsInECUok.Opacity = 0;
            SCSoftwareIsInECUBigX.Opacity = 1;
            SCSoftwareIsInECUok.Opacity = 0;
            LoaderIsInECUBigX.Opacity = 1;
            LoaderIsInECUok.Opacity = 0;

            // Also no-ops for the callbacks, so the validity icons' tooltips keep their XAML
            // values until a validity property first becomes true.
            SoftwareIsValid = false;
            SCSoftwareIsValid = false;
            DataSetIsValid = false;
            LoaderIsValid = false;

            // The validity opacities are set directly for the same reason, because the callbacks
            // above did not run.
            SoftwareIsValidBigX.Opacity = 1;
            SoftwareIsValidok.Opacity = 0;
            SoftwareIsValidBigX.Opacity = 1;
            SCSoftwareIsValidBigX.Opacity = 1;
            SCSoftwareIsValidok.Opacity = 0;
            SCSoftwareIsValidBigX.Opacity = 1;
            DataSetIsValidok.Opacity = 0;
            LoaderIsValidBigX.Opacity = 1;
            LoaderIsValidok.Opacity = 0;

            // The assignments keep the properties in step, and the direct IsEnabled writes do the
            // actual disabling, because the callbacks skip equal values.
            LoaderSelectionIsEnable = false;
            SoftwareSelectionIsEnable = false;
            SCSoftwareSelectionIsEnable = false;
            SelectLoader.IsEnabled = false;
            SelectSoftware.IsEnabled = false;
            SelectSCSoftware.IsEnabled = false;

            // Equal to the default false, so the progress child controls keep their own initial
            // on/off state here.
            ProgressBarDataSetIsEnable = false;
            ProgressBarLoaderIsEnable = false;
            ProgressBarSoftwareIsEnable = false;
            ProgressBarSCSoftwareIsEnable = false;

            // Equal to the int default 0, so no value is forwarded to the child bars by these
            // lines.
            ProgressBarSoftwareValue = 0;
            ProgressBarSCSoftwareValue = 0;

            ProgressBarLoaderValue = 0;
            ProgressBarDataSetValue = 0;
            // The button is disabled directly for the same reason. After construction, only
            // EnableDownload changes it.
            EnableDownload = false;
            DownloadButton.IsEnabled = false;

            // The first assignment keeps its default and the second is a real change. Together
            // they leave the check box enabled and not forced by this control.
            FullDownloadForced = false;
            EnableFullDownloadCB = true;

            // Starts the control with an empty news ticker. It runs last, once InitializeComponent
            // has assigned TheNewsTicker.
            Clear();
        }

        #region MultiFunction Clicks
        /// <summary>
        /// Each click handler only raises the matching routed event. The inner click's sender and
        /// args are not passed on, so handlers get fresh args whose Source is this control.
        /// </summary>
        private void SelectSCSoftware_Click(object sender, RoutedEventArgs e)
        {
            RaiseSCSoftwareSelectionEvent();
        }

        private void SelectLoader_Click(object sender, RoutedEventArgs e)
        {
            RaiseLoaderSelectionEvent();
        }

        private void SelectSoftware_Click(object sender, RoutedEventArgs e)
        {
            RaiseSoftwareSelectionEvent();
        }

        /// <summary>
        /// Reachable only while DownloadButton is enabled, which depends on EnableDownload and the
        /// constructor's initial disable.
        /// </summary>
        private void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseDownloadEvent();
        }

        /// <summary>
        /// Also runs when FullDownloadForced sets IsChecked to true from code, if this method
        /// handles the box's Checked event.
        /// </summary>
        private void ForcedFullDownloadCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            RaiseFullForcedDownloadCheckedEvent();
        }

        /// <summary>
        /// Counterpart for an unchecked box, whether the change came from the user or from
        /// FullDownloadForced becoming false.
        /// </summary>
        private void ForcedFullDownloadCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            RaiseFullForcedDownloadUnCheckedEvent();
        }

        #endregion

        #region NewsTacker API

        

        /// <summary>
        /// Clear the news ticker
        /// </summary>
        public void Clear()
        {
            // Forwards to the embedded ticker. The constructor calls it once, and hosts may call
            // it again to empty the ticker.
            this.TheNewsTicker.Clear();
        }

        /// <summary>
        /// Put a new Message in the news ticker
        /// </summary>
        /// <param name="Message"></param>
        public void NewMessage(string Message)
        {
            // Forwards the text unchanged to the ticker, which decides how a new message is shown.
            this.TheNewsTicker.NewMessage(Message);
        }

        /// <summary>
        /// Put a new Message in the news ticker
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Icon"></param>
        public void NewMessage(string Message, StateIcons Icon)
        {
            // Same as the one-argument overload, with the icon passed through as given.
            this.TheNewsTicker.NewMessage(Message, Icon);
        }

        /// <summary>
        /// Update the current Message in the news ticker
        /// </summary>
        /// <param name="Message"></param>
        public void UpdateMessage(string Message)
        {
            // Forwards to the ticker's update of its current message, instead of adding a new one.
            this.TheNewsTicker.UpdateMessage(Message);
        }

        /// <summary>
        /// Update the current Message in the news ticker
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="Icon"></param>
        public void UpdateMessage(string Message, StateIcons Icon)
        {
            // Replaces both text and icon of the ticker's current message in one call.
            this.TheNewsTicker.UpdateMessage(Message, Icon);
        }
        /// <summary>
        /// Update the Icon of current message übn the news ticker
        /// </summary>
        /// <param name="Icon"></param>
        public void UpdateMessage(StateIcons Icon)
        {
            // Changes only the icon of the current message and leaves its text as it was.
            this.TheNewsTicker.UpdateMessage(Icon);
        }


        #endregion

    }
}
