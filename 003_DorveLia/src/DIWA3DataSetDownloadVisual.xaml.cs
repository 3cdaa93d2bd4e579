/*
 * Runs a WPF user control that shows a download panel. It has a connection line with four states,
 * text for the ECU number, software, data set and vehicle details, presence and validity icons,
 * two progress indicators, a download button, a forced-full-download check box and a message
 * ticker. Callers drive it by setting dependency properties, and each property's change callback
 * copies the new value into a named child element. User actions flow the other way: the click and
 * check handlers raise four bubbling routed events, which parents subscribe to through the CLR
 * event wrappers. The constructor puts every element into a neutral state, and the ticker methods
 * forward to the embedded ticker.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace DorveLia
{
    // Partial is needed else warning at compile-time
    public partial class DIWA3DataSetDownloadVisual : UserControl
    {
        /// <summary>
        /// Trigger the Download
        /// </summary>
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent DownloadEvent = EventManager.RegisterRoutedEvent(
            "Download", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWA3DataSetDownloadVisual));

        // Provide CLR accessors for the event
        public event RoutedEventHandler Download
        {
            // AddHandler files the delegate under DownloadEvent in this element's routed-event
            // store. So a handler attached through this wrapper is called exactly like one an
            // ancestor attaches with AddHandler(DownloadEvent, ...).
            add { AddHandler(DownloadEvent, value); }
            // Removal must pass the same delegate instance that was added, or the handler stays
            // attached.
            remove { RemoveHandler(DownloadEvent, value); }
        }

        /// <summary>
        /// Trigger the Software selection
        /// </summary>
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent SoftwareSelectionEvent = EventManager.RegisterRoutedEvent(
            "SoftwareSelection", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWA3DataSetDownloadVisual));

        // Provide CLR accessors for the event
        public event RoutedEventHandler SoftwareSelection
        {
            // Same storage pattern as Download. A parent can listen here or on any ancestor,
            // because the event bubbles.
            add { AddHandler(SoftwareSelectionEvent, value); }
            remove { RemoveHandler(SoftwareSelectionEvent, value); }
        }


        /// <summary>
        /// Trigger Forced Full Download checked 
        /// </summary>
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent FullForcedDownloadCheckedEvent = EventManager.RegisterRoutedEvent(
            "FullForcedDownloadChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWA3DataSetDownloadVisual));

        // Provide CLR accessors for the event
        public event RoutedEventHandler FullForcedDownloadChecked
        {
            // Raised from the check box's Checked handler. A parent needs both this event and the
            // unchecked one to follow the box's state.
            add { AddHandler(FullForcedDownloadCheckedEvent, value); }
            remove { RemoveHandler(FullForcedDownloadCheckedEvent, value); }
        }
        
        /// <summary>
        /// Trigger Forced Full Download unchecked 
        /// </summary>
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent FullForcedDownloadUnCheckedEvent = EventManager.RegisterRoutedEvent(
            "FullForcedDownloadUnChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DIWA3DataSetDownloadVisual));

        // Provide CLR accessors for the event
        public event RoutedEventHandler FullForcedDownloadUnChecked
        {
            // Counterpart of FullForcedDownloadChecked. At any moment the last of the two raised
            // reflects the check box's state.
            add { AddHandler(FullForcedDownloadUnCheckedEvent, value); }
            remove { RemoveHandler(FullForcedDownloadUnCheckedEvent, value); }
        }

        //----------------------------------------------------------------------
        // these are the functions that cause the events to be raised
        //----------------------------------------------------------------------
        private void RaiseDownloadEvent()
        {
            // Create an instance of RoutedEventArgs to initialize the RoutedEvent
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DIWA3DataSetDownloadVisual.DownloadEvent);

            // Raise the event, which will bubble up through the visual tree
            RaiseEvent(newEventArgs);
        }
        /// <summary>
        /// Same pattern as RaiseDownloadEvent. RaiseEvent sets the args' Source to this control, so
        /// a shared ancestor can tell which panel instance asked for a software selection.
        /// </summary>
        private void RaiseSoftwareSelectionEvent()
        {
            // Create an instance of RoutedEventArgs to initialize the RoutedEvent
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DIWA3DataSetDownloadVisual.SoftwareSelectionEvent);

            // Raise the event, which will bubble up through the visual tree
            RaiseEvent(newEventArgs);
        }
        /// <summary>
        /// Called only from ForcedFullDownloadCheckBox_Checked in this class.
        /// </summary>
        private void RaiseFullForcedDownloadCheckedEvent()
        {
            // Create an instance of RoutedEventArgs to initialize the RoutedEvent
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DIWA3DataSetDownloadVisual.FullForcedDownloadCheckedEvent);

            // Raise the event, which will bubble up through the visual tree
            RaiseEvent(newEventArgs);
        }
        /// <summary>
        /// Called only from ForcedFullDownloadCheckBox_Unchecked in this class.
        /// </summary>
        private void RaiseFullForcedDownloadUnCheckedEvent()
        {
            // Create an instance of RoutedEventArgs to initialize the RoutedEvent
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DIWA3DataSetDownloadVisual.FullForcedDownloadUnCheckedEvent);

            // Raise the event, which will bubble up through the visual tree
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Tooltip text shown on the software and data-set validity icons when a file is valid. Its
        /// callback only overwrites TXTfileIsAvailable. The icons pick up the new text the next
        /// time SoftwareIsValid or DataSetIsValid changes, not immediately, so set it before the
        /// validity flags.
        /// </summary>
        public static readonly DependencyProperty ToolTipHexFileAvailableProperty = DependencyProperty.Register("ToolTipHexFileAvailable", typeof(string),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnToolTipHexFileAvailablePropertyChanged)));
        public string ToolTipHexFileAvailable
        {
            get
            {
                return (string)GetValue(ToolTipHexFileAvailableProperty);
            }
            set
            {
                SetValue(ToolTipHexFileAvailableProperty, value);
            }
        }

        /// <summary>
        /// Text for the invalid case. It takes effect the same deferred way as
        /// ToolTipHexFileAvailable: only the next change of a validity flag copies it onto the
        /// icons.
        /// </summary>
        public static readonly DependencyProperty ToolTipHexFileNotAvailableProperty = DependencyProperty.Register("ToolTipHexFileNotAvailable", typeof(string),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnToolTipHexFileNotAvailablePropertyChanged)));
        public string ToolTipHexFileNotAvailable
        {
            get
            {
                return (string)GetValue(ToolTipHexFileNotAvailableProperty);
            }
            set
            {
                SetValue(ToolTipHexFileNotAvailableProperty, value);
            }
        }

        /// <summary>
        /// These texts apply until the tooltip properties are set. Setting either property to null
        /// copies null here, and the icons then get a null tooltip.
        /// </summary>
        private string TXTfileIsAvailable = "File is ready to flash!";
        /// <summary>
        /// Read by both validity callbacks whenever a flag turns false.
        /// </summary>
        private string TXTfileIsNotAvailable = "File is not available or checksum error!";

        /// <summary>
        /// The state shown by the communication line.
        /// </summary>
        public static readonly DependencyProperty CommunicationVisualStateProperty = DependencyProperty.Register("CommunicationVisualState",
            typeof(CommunicationVisualStates),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnStateChanged)));
        /// <summary>
        /// The registered default is the enum's zero value. Setting the property to that value on a
        /// fresh control therefore runs no callback, and the line visuals stay as the constructor
        /// left them.
        /// </summary>
        public CommunicationVisualStates CommunicationVisualState
        {
            get
            {
                return (CommunicationVisualStates)GetValue(CommunicationVisualStateProperty);
            }
            set
            {
                SetValue(CommunicationVisualStateProperty, value);
            }
        }

        /// <summary>
        /// Each string property from here to TransmissionInfo defaults to null. Each callback
        /// copies the new value, null included, into the Text of one named child, and no trimming
        /// or checks are done.
        /// </summary>
        public static readonly DependencyProperty ECUNumberProperty = DependencyProperty.Register("ECUNumber", typeof(string), typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnECUNumberPropertyChanged)));
        public string ECUNumber
        {
            get
            {
                return (string)GetValue(ECUNumberProperty);
            }
            set
            {
                SetValue(ECUNumberProperty, value);
            }
        }

        public static readonly DependencyProperty SoftwareNameProperty = DependencyProperty.Register("SoftwareName", typeof(string),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnSoftwareNamePropertyChanged)));
        public string SoftwareName
        {
            get
            {
                return (string)GetValue(SoftwareNameProperty);
            }
            set
            {
                SetValue(SoftwareNameProperty, value);
            }
        }

        public static readonly DependencyProperty DataSetNameProperty = DependencyProperty.Register("DataSetName", typeof(string), 
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnDataSetNamePropertyChanged)));
        public string DataSetName
        {
            get
            {
                return (string)GetValue(DataSetNameProperty);
            }
            set
            {
                SetValue(DataSetNameProperty, value);
            }
        }

        public static readonly DependencyProperty OEMInfoProperty = DependencyProperty.Register("OEMInfo", typeof(string), typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnOEMInfoPropertyChanged)));
        public string OEMInfo
        {
            get
            {
                return (string)GetValue(OEMInfoProperty);
            }
            set
            {
                SetValue(OEMInfoProperty, value);
            }
        }

        public static readonly DependencyProperty VehicleInfoProperty = DependencyProperty.Register("VehicleInfo", typeof(string), typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnVehicleInfoPropertyChanged)));
        public string VehicleInfo
        {
            get
            {
                return (string)GetValue(VehicleInfoProperty);
            }
            set
            {
                SetValue(VehicleInfoProperty, value);
            }
        }

        public static readonly DependencyProperty EngineInfoProperty = DependencyProperty.Register("EngineInfo", typeof(string), typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnEngineInfoPropertyChanged)));
        public string EngineInfo
        {
            get
            {
                return (string)GetValue(EngineInfoProperty);
            }
            set
            {
                SetValue(EngineInfoProperty, value);
            }
        }

        public static readonly DependencyProperty TransmissionInfoProperty = DependencyProperty.Register("TransmissionInfo", typeof(string),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnTransmissionInfoPropertyChanged)));
        public string TransmissionInfo
        {
            get
            {
                return (string)GetValue(TransmissionInfoProperty);
            }
            set
            {
                SetValue(TransmissionInfoProperty, value);
            }
        }

        /// <summary>
        /// Each presence and validity flag drives a pair of overlapping icons, a cross and a check
        /// mark, by opacity. The default false runs no callback, so the constructor sets the icon
        /// opacities by hand.
        /// </summary>
        public static readonly DependencyProperty SoftwareIsInECUProperty = DependencyProperty.Register("SoftwareIsInECU", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnSoftwareIsInECUPropertyChanged)));
        public bool SoftwareIsInECU
        {
            get
            {
                return (bool)GetValue(SoftwareIsInECUProperty);
            }
            set
            {
                SetValue(SoftwareIsInECUProperty, value);
            }
        }

        /// <summary>
        /// Same cross and check-mark behaviour as SoftwareIsInECU, applied to the data-set icon
        /// pair.
        /// </summary>
        public static readonly DependencyProperty DataSetIsInECUProperty = DependencyProperty.Register("DataSetIsInECU", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnDataSetIsInECUPropertyChanged)));
        public bool DataSetIsInECU
        {
            get
            {
                return (bool)GetValue(DataSetIsInECUProperty);
            }
            set
            {
                SetValue(DataSetIsInECUProperty, value);
            }
        }

        /// <summary>
        /// Besides swapping icons, its callback also assigns the current tooltip text to both
        /// icons, choosing the available or not-available text.
        /// </summary>
        public static readonly DependencyProperty SoftwareIsValidProperty = DependencyProperty.Register("SoftwareIsValid", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnSoftwareIsValidPropertyChanged)));
        public bool SoftwareIsValid
        {
            get
            {
                return (bool)GetValue(SoftwareIsValidProperty);
            }
            set
            {
                SetValue(SoftwareIsValidProperty, value);
            }
        }

        /// <summary>
        /// Mirrors SoftwareIsValid for the data-set icon pair, including the tooltip assignment.
        /// </summary>
        public static readonly DependencyProperty DataSetIsValidProperty = DependencyProperty.Register("DataSetIsValid", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnDataSetIsValidPropertyChanged)));
        public bool DataSetIsValid
        {
            get
            {
                return (bool)GetValue(DataSetIsValidProperty);
            }
            set
            {
                SetValue(DataSetIsValidProperty, value);
            }
        }

        /// <summary>
        /// Forwarded to SelectSoftware.IsEnabled. The default false runs no callback, which is why
        /// the constructor also sets the button directly.
        /// </summary>
        public static readonly DependencyProperty SoftwareSelectionIsEnableProperty = DependencyProperty.Register("SoftwareSelectionIsEnable", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnSoftwareSelectionIsEnablePropertyChanged)));
        public bool SoftwareSelectionIsEnable
        {
            get
            {
                return (bool)GetValue(SoftwareSelectionIsEnableProperty);
            }
            set
            {
                SetValue(SoftwareSelectionIsEnableProperty, value);
            }
        }

        /// <summary>
        /// Forwarded to the software progress element's ProgressBarIsON. What the child does with
        /// it is up to that element.
        /// </summary>
        public static readonly DependencyProperty ProgressBarSoftwareIsEnableProperty = DependencyProperty.Register("ProgressBarSoftwareIsEnable", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnProgressBarSoftwareIsEnablePropertyChanged)));
        public bool ProgressBarSoftwareIsEnable
        {
            get
            {
                return (bool)GetValue(ProgressBarSoftwareIsEnableProperty);
            }
            set
            {
                SetValue(ProgressBarSoftwareIsEnableProperty, value);
            }
        }

        public static readonly DependencyProperty ProgressBarDataSetIsEnableProperty = DependencyProperty.Register("ProgressBarDataSetIsEnable", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnProgressBarDataSetIsEnablePropertyChanged)));
        public bool ProgressBarDataSetIsEnable
        {
            get
            {
                return (bool)GetValue(ProgressBarDataSetIsEnableProperty);
            }
            set
            {
                SetValue(ProgressBarDataSetIsEnableProperty, value);
            }
        }

        /// <summary>
        /// The int is passed unchanged to the child's ProgressBarValue. No range check or clamping
        /// happens here, so e.g. 150 or -5 reach the child as is.
        /// </summary>
        public static readonly DependencyProperty ProgressBarSoftwareValueProperty = DependencyProperty.Register("ProgressBarSoftwareValue", typeof(int),
        typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnProgressBarSoftwareValuePropertyChanged)));
        public int ProgressBarSoftwareValue
        {
            get
            {
                return (int)GetValue(ProgressBarSoftwareValueProperty);
            }
            set
            {
                SetValue(ProgressBarSoftwareValueProperty, value);
            }
        }

        /// <summary>
        /// Same pass-through as ProgressBarSoftwareValue, for the data-set progress element.
        /// </summary>
        public static readonly DependencyProperty ProgressBarDataSetValueProperty = DependencyProperty.Register("ProgressBarDataSetValue", typeof(int),
        typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnProgressBarDataSetValuePropertyChanged)));
        public int ProgressBarDataSetValue
        {
            get
            {
                return (int)GetValue(ProgressBarDataSetValueProperty);
            }
            set
            {
                SetValue(ProgressBarDataSetValueProperty, value);
            }
        }

        /// <summary>
        /// Drives DownloadButton.IsEnabled. While false, the button cannot be clicked, so
        /// DownloadEvent cannot be raised from the UI.
        /// </summary>
        public static readonly DependencyProperty EnableDownloadProperty = DependencyProperty.Register("EnableDownload", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnEnableDownloadPropertyChanged)));
        public bool EnableDownload
        {
            get
            {
                return (bool)GetValue(EnableDownloadProperty);
            }
            set
            {
                SetValue(EnableDownloadProperty, value);
            }
        }

        /// <summary>
        /// One way only: its callback sets the check box. A user click changes the box and raises
        /// the routed events, but it does not write back into this property. The property can then
        /// hold a value the box no longer shows, and setting that same value again runs no
        /// callback.
        /// </summary>
        public static readonly DependencyProperty FullDownloadForcedProperty = DependencyProperty.Register("FullDownloadForced", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnFullDownloadForcedPropertyChanged)));
        public bool FullDownloadForced
        {
            get
            {
                return (bool)GetValue(FullDownloadForcedProperty);
            }
            set
            {
                SetValue(FullDownloadForcedProperty, value);
            }
        }

        /// <summary>
        /// Controls whether the user can toggle the forced-full-download box. The constructor sets
        /// it to true.
        /// </summary>
        public static readonly DependencyProperty EnableFullDownloadCBProperty = DependencyProperty.Register("EnableFullDownloadCB", typeof(bool),
            typeof(DIWA3DataSetDownloadVisual),
            new PropertyMetadata(new PropertyChangedCallback(OnEnableFullDownloadCBChanged)));
        public bool EnableFullDownloadCB
        {
            get
            {
                return (bool)GetValue(EnableFullDownloadCBProperty);
            }
            set
            {
                SetValue(EnableFullDownloadCBProperty, value);
            }
        }


        #region Callback functions
        /// <summary>
        /// The cast is sound because the property is registered with this class as owner, so d is
        /// always an instance of it. Only the field changes; the icon tooltips keep their old text
        /// until a validity flag changes.
        /// </summary>
        public static void OnToolTipHexFileAvailablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TXTfileIsAvailable = value;
        }

        /// <summary>
        /// Same deferred update as the available text: the stored string waits for the next
        /// validity change.
        /// </summary>
        public static void OnToolTipHexFileNotAvailablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TXTfileIsNotAvailable = value;
        }

        /// <summary>
        /// Shows exactly one connection line for the new state. Every case writes all four line and
        /// brush pairs, so nothing from the previous state stays visible.
        /// </summary>
        public static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Unboxes the new value. e.NewValue is always of the registered enum type.
            CommunicationVisualStates value = (CommunicationVisualStates)e.NewValue;
            // Example: switching from Error to Download sets the error pair to 0 and the download
            // pair to 1, leaving search and run at 0.
            switch (value)
            {
                // Only the search pair gets thickness 1 and opacity 1.
                case CommunicationVisualStates.CommunicationSearch:
                    //Communication searching visual state
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchLine.Thickness = 1;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchBrush.Opacity = 1;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadBrush.Opacity = 0;
                    break;
                // Only the error pair is made visible.
                case CommunicationVisualStates.Error:
                    //Communication Error visual state
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorLine.Thickness = 1;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorBrush.Opacity = 1;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadBrush.Opacity = 0;
                    break;
                // All four pairs are hidden, the same result the constructor produces before it
                // sets this state.
                case CommunicationVisualStates.Idle:
                    //Communication Idle visual state
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadBrush.Opacity = 0;
                    break;
                // The Upload value lights the run pair, not the download pair.
                case CommunicationVisualStates.Upload:
                    //Communication Running visual state
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunLine.Thickness = 1;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunBrush.Opacity = 1;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadBrush.Opacity = 0;
                    break;
                // Only the download pair is made visible.
                case CommunicationVisualStates.Download:
                    //Communication Download visual state
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionSearchBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionErrorBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunLine.Thickness = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionRunBrush.Opacity = 0;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadLine.Thickness = 1;
                    ((DIWA3DataSetDownloadVisual)d).ConnectionDownloadBrush.Opacity = 1;
                    break;
                // Any other enum value leaves the lines exactly as the previous state set them.
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies the ECU number, null included, straight into the text element.
        /// </summary>
        public static void OnECUNumberPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TBLoaListECUNumber.Text = value;
        }

        /// <summary>
        /// Same direct copy for the software name.
        /// </summary>
        public static void OnSoftwareNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TBLoadListSoftware.Text = value;
        }

        /// <summary>
        /// Same direct copy for the data-set name.
        /// </summary>
        public static void OnDataSetNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TBLoadListDataSet.Text = value;
        }

        /// <summary>
        /// Same direct copy for the OEM info text.
        /// </summary>
        public static void OnOEMInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TBLoadListOEMInfo.Text = value;
        }

        /// <summary>
        /// Same direct copy for the vehicle info text.
        /// </summary>
        public static void OnVehicleInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TBLoadListVehicleInfo.Text = value;
        }

        /// <summary>
        /// Same direct copy for the engine info text.
        /// </summary>
        public static void OnEngineInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TBLoadListEngineInfo.Text = value;
        }

        /// <summary>
        /// Same direct copy for the transmission info text.
        /// </summary>
        public static void OnTransmissionInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (string)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).TBLoadListTransmissionInfo.Text = value;
        }

        /// <summary>
        /// True hides the cross and shows the check mark, and false does the reverse. Exactly one
        /// icon of the pair is opaque after every change.
        /// </summary>
        public static void OnSoftwareIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            if (value)
            {
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsInECUBigX.Opacity = 0;
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsInECUok.Opacity = 1;
            }
            else
            {
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsInECUBigX.Opacity = 1;
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsInECUok.Opacity = 0;
            }
        }

        /// <summary>
        /// Same icon swap as the software presence flag, on the data-set pair.
        /// </summary>
        public static void OnDataSetIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            if (value)
            {
                ((DIWA3DataSetDownloadVisual)d).DataSetIsInECUBigX.Opacity = 0;
                ((DIWA3DataSetDownloadVisual)d).DataSetIsInECUok.Opacity = 1;
            }
            else
            {
                ((DIWA3DataSetDownloadVisual)d).DataSetIsInECUBigX.Opacity = 1;
                ((DIWA3DataSetDownloadVisual)d).DataSetIsInECUok.Opacity = 0;
            }
        }

        /// <summary>
        /// Both icons receive the same tooltip, so whichever one is visible shows the text. The
        /// text is read from the field at this moment, which is why the tooltip properties should
        /// be set before the flag changes.
        /// </summary>
        public static void OnSoftwareIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            if (value)
            {
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsValidBigX.Opacity = 0;
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsValidok.Opacity = 1;
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsValidBigX.ToolTip = ((DIWA3DataSetDownloadVisual)d).TXTfileIsAvailable;
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsValidok.ToolTip = ((DIWA3DataSetDownloadVisual)d).TXTfileIsAvailable;
            }
            else
            {
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsValidBigX.Opacity = 1;
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsValidok.Opacity = 0;
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsValidBigX.ToolTip = ((DIWA3DataSetDownloadVisual)d).TXTfileIsNotAvailable;
                ((DIWA3DataSetDownloadVisual)d).SoftwareIsValidok.ToolTip = ((DIWA3DataSetDownloadVisual)d).TXTfileIsNotAvailable;
            }
        }

        /// <summary>
        /// Same as the software validity callback, for the data-set icons.
        /// </summary>
        public static void OnDataSetIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            if (value)
            {
                ((DIWA3DataSetDownloadVisual)d).DataSetIsValidBigX.Opacity = 0;
                ((DIWA3DataSetDownloadVisual)d).DataSetIsValidok.Opacity = 1;
                ((DIWA3DataSetDownloadVisual)d).DataSetIsValidok.ToolTip = ((DIWA3DataSetDownloadVisual)d).TXTfileIsAvailable;
                ((DIWA3DataSetDownloadVisual)d).DataSetIsValidBigX.ToolTip = ((DIWA3DataSetDownloadVisual)d).TXTfileIsAvailable;
            }
            else
            {
                ((DIWA3DataSetDownloadVisual)d).DataSetIsValidBigX.Opacity = 1;
                ((DIWA3DataSetDownloadVisual)d).DataSetIsValidok.Opacity = 0;
                ((DIWA3DataSetDownloadVisual)d).DataSetIsValidok.ToolTip = ((DIWA3DataSetDownloadVisual)d).TXTfileIsNotAvailable;
                ((DIWA3DataSetDownloadVisual)d).DataSetIsValidBigX.ToolTip = ((DIWA3DataSetDownloadVisual)d).TXTfileIsNotAvailable;
            }
        }

        /// <summary>
        /// Enables or disables the button whose click raises SoftwareSelectionEvent.
        /// </summary>
        public static void OnSoftwareSelectionIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).SelectSoftware.IsEnabled = value;
        }

        /// <summary>
        /// Passes the flag through to the software progress element.
        /// </summary>
        public static void OnProgressBarSoftwareIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).ProgressSoftware.ProgressBarIsON = value;
        }

        /// <summary>
        /// Passes the flag through to the data-set progress element.
        /// </summary>
        public static void OnProgressBarDataSetIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).ProgressDataSet.ProgressBarIsON = value;
        }

        /// <summary>
        /// Runs only when the value actually differs. Setting 40 twice pushes 40 to the child once.
        /// </summary>
        public static void OnProgressBarSoftwareValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (int)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).ProgressSoftware.ProgressBarValue = value;
        }

        /// <summary>
        /// Same change-only pass-through for the data-set progress value.
        /// </summary>
        public static void OnProgressBarDataSetValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (int)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).ProgressDataSet.ProgressBarValue = value;
        }

        /// <summary>
        /// Enables or disables the button that raises DownloadEvent.
        /// </summary>
        public static void OnEnableDownloadPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).DownloadButton.IsEnabled = value;
        }

        /// <summary>
        /// Enables or disables the forced-full-download check box without changing its checked
        /// state.
        /// </summary>
        public static void OnEnableFullDownloadCBChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).ForcedFullDownloadCheckBox.IsEnabled = value;
        }

        /// <summary>
        /// Setting IsChecked raises the check box's Checked or Unchecked event just as a click
        /// would. Any listener on those events therefore also sees changes made through this
        /// property.
        /// </summary>
        public static void OnFullDownloadForcedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (bool)e.NewValue;
            ((DIWA3DataSetDownloadVisual)d).ForcedFullDownloadCheckBox.IsChecked = value;
        }
        #endregion

        /// <summary>
        /// Order matters here. Every setter below may run a callback that touches named child
        /// elements, and those exist only after InitializeComponent.
        /// </summary>
        public DIWA3DataSetDownloadVisual()
        {
            // Creates the named child elements used by all callbacks. Any property set before this
            // line whose callback runs would dereference a null element.
            InitializeComponent();

            // start with every connection line hidden
            ConnectionSearchLine.Thickness = 0;
            // Each line's brush is hidden along with its thickness, matching the pattern the state
            // callback uses.
            ConnectionSearchBrush.Opacity = 0;
            ConnectionErrorLine.Thickness = 0;
            ConnectionErrorBrush.Opacity = 0;
            ConnectionRunLine.Thickness = 0;
            ConnectionRunBrush.Opacity = 0;
            ConnectionDownloadLine.Thickness = 0;
            ConnectionDownloadBrush.Opacity = 0;
            // If Idle is the enum's zero value, no callback runs. The hidden lines set above give
            // the same result in both cases.
            CommunicationVisualState = CommunicationVisualStates.Idle;

            // nothing is in the ECU yet
            SoftwareIsInECU = false;
            // False equals the registered default, so neither presence callback runs. The four
            // lines below set the icon opacities directly instead.
            DataSetIsInECU = false;
            // Shows the cross and hides the check mark for the data set.
            DataSetIsInECUBigX.Opacity = 1;
            DataSetIsInECUok.Opacity = 0;
            // Same cross-visible state for the software presence icons.
            SoftwareIsInECUBigX.Opacity = 1;
            SoftwareIsInECUok.Opacity = 0;

            // no valid files yet
            SoftwareIsValid = false;
            // Again equal to the default, so the validity callbacks run neither here nor for the
            // line above. The icons' tooltips are therefore not assigned by this constructor.
            DataSetIsValid = false;
            // Shows the validity crosses by hand, since the callbacks were skipped.
            SoftwareIsValidBigX.Opacity = 1;
            SoftwareIsValidok.Opacity = 0;
            DataSetIsValidBigX.Opacity = 1;
            DataSetIsValidok.Opacity = 0;

            // The default value runs no callback, so the next line sets the button state directly.
            SoftwareSelectionIsEnable = false;
            SelectSoftware.IsEnabled = false;
            // No callback runs for these defaults, so the progress elements keep whatever state
            // they start with.
            ProgressBarDataSetIsEnable = false;
            ProgressBarSoftwareIsEnable = false;
            // Zero is the int default, so the child progress values are not pushed here either.
            ProgressBarSoftwareValue = 0;
            ProgressBarDataSetValue = 0;
            // Skipped callback again; the button is disabled directly on the next line.
            EnableDownload = false;
            DownloadButton.IsEnabled = false;
            // Equals the default, so the check box keeps the checked state it was created with.
            FullDownloadForced = false;
            // True differs from the default, so this callback does run and enables the check box.
            EnableFullDownloadCB = true;

            // Empties the message ticker so the panel starts with no messages.
            Clear();
        }

        /// <summary>
        /// Turns the button click into SoftwareSelectionEvent, which bubbles to ancestors of this
        /// control.
        /// </summary>
        private void SoftwareLoader_Click(object sender, RoutedEventArgs e)
        {
            RaiseSoftwareSelectionEvent();
        }

        /// <summary>
        /// Turns the download click into DownloadEvent. It is reachable only while EnableDownload
        /// keeps the button enabled.
        /// </summary>
        private void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseDownloadEvent();
        }

        /// <summary>
        /// Forwards the check box's Checked event as a routed event that bubbles out of this
        /// control.
        /// </summary>
        private void ForcedFullDownloadCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            RaiseFullForcedDownloadCheckedEvent();
        }

        /// <summary>
        /// Forwards the Unchecked event the same way, with the unchecked routed event.
        /// </summary>
        private void ForcedFullDownloadCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            RaiseFullForcedDownloadUnCheckedEvent();
        }

        #region News ticker
        /// <summary>
        /// Forwards to the embedded ticker. The constructor calls it as its last step.
        /// </summary>
        public void Clear()
        {
            TheNewsTicker.Clear();
        }

        /// <summary>
        /// Passes the message to the ticker unchanged, with no icon.
        /// </summary>
        public void NewMessage(string Message)
        {
            TheNewsTicker.NewMessage(Message);
        }

        /// <summary>
        /// Same as the one-argument overload, but also passes an icon.
        /// </summary>
        public void NewMessage(string Message, StateIcons Icon)
        {
            TheNewsTicker.NewMessage(Message, Icon);
        }

        /// <summary>
        /// Forwards an update of the message text alone.
        /// </summary>
        public void UpdateMessage(string Message)
        {
            TheNewsTicker.UpdateMessage(Message);
        }

        /// <summary>
        /// Forwards an update of both the text and the icon.
        /// </summary>
        public void UpdateMessage(string Message, StateIcons Icon)
        {
            TheNewsTicker.UpdateMessage(Message, Icon);
        }

        /// <summary>
        /// Forwards an update of the icon alone.
        /// </summary>
        public void UpdateMessage(StateIcons Icon)
        {
            TheNewsTicker.UpdateMessage(Icon);
        }
        #endregion
    }
}
