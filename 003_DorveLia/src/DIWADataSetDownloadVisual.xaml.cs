/*
 * A WPF user control that shows the state of three flashable items (loader, software, data set)
 * together with a connection indicator, progress bars and a message ticker. The host drives it by
 * setting dependency properties, and each property's static change callback copies the new value
 * into named elements of the markup: cross/check opacity pairs, text, enabled flags, checkbox
 * state or an inner progress control. User actions flow the other way: click and checkbox handlers
 * raise bubbling routed events that the host subscribes to, and these carry no payload. Two
 * private strings hold tooltip texts that the validity callbacks read. The constructor sets the
 * first visuals directly, because assigning a property its default value does not run that
 * property's callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace DorveLia
{
  public partial class DIWADataSetDownloadVisual : UserControl
  {
    /// <summary>
    /// Every event here is registered with the Bubble strategy. It is raised on this control and
    /// then travels up through each ancestor, so a containing window can handle it without holding
    /// a reference to this control. Each one carries a plain RoutedEventArgs with no data. A
    /// handler that needs state, such as whether the full download is forced, must read the
    /// control's properties.
    /// </summary>
    public static readonly RoutedEvent DownloadEvent = EventManager.RegisterRoutedEvent("Download", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (DIWADataSetDownloadVisual));
    public static readonly RoutedEvent LoaderSelectionEvent = EventManager.RegisterRoutedEvent("LoaderSelection", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (DIWADataSetDownloadVisual));
    public static readonly RoutedEvent SoftwareSelectionEvent = EventManager.RegisterRoutedEvent("SoftwareSelection", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (DIWADataSetDownloadVisual));
    /// <summary>
    /// Checked and unchecked are two separate events rather than one event with a flag, mirroring
    /// the checkbox's own Checked and Unchecked events that raise them.
    /// </summary>
    public static readonly RoutedEvent FullForcedDownloadCheckedEvent = EventManager.RegisterRoutedEvent("FullForcedDownloadChecked", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (DIWADataSetDownloadVisual));
    public static readonly RoutedEvent FullForcedDownloadUnCheckedEvent = EventManager.RegisterRoutedEvent("FullForcedDownloadUnChecked", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (DIWADataSetDownloadVisual));
    /// <summary>
    /// The tooltip texts are dependency properties so they can be bound from markup. Their
    /// callbacks only copy the new value into the private fields below. Nothing is copied until a
    /// value is first set, because no default value is given.
    /// </summary>
    public static readonly DependencyProperty ToolTipHexFileAvailableProperty = DependencyProperty.Register(nameof (ToolTipHexFileAvailable), typeof (string), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnToolTipHexFileAvailablePropertyChanged)));
    public static readonly DependencyProperty ToolTipHexFileNotAvailableProperty = DependencyProperty.Register(nameof (ToolTipHexFileNotAvailable), typeof (string), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnToolTipHexFileNotAvailablePropertyChanged)));
    /// <summary>
    /// These are fallback tooltip texts, used until ToolTipHexFileAvailable or
    /// ToolTipHexFileNotAvailable is set. They are read only inside the three validity callbacks,
    /// so a text changed later shows up on an item only at that item's next validity change.
    /// Existing tooltips are not refreshed.
    /// </summary>
    private string TXTfileIsAvailable = "File is ready to flash!";
    private string TXTfileIsNotAvailable = "File is not available or checksum error!";
    /// <summary>
    /// OnStateChanged maps this value onto the four connection line/brush pairs. The property name
    /// is given as a literal string, so it must stay equal to the CommunicationVisualState
    /// wrapper's name.
    /// </summary>
    public static readonly DependencyProperty CommunicationVisualStateProperty = DependencyProperty.Register("CommunicationVisualState", typeof (CommunicationVisualStates), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnStateChanged)));
    /// <summary>
    /// Each of the six text properties from here on copies its value straight into the Text of one
    /// element. A null from the host is passed through as it is.
    /// </summary>
    public static readonly DependencyProperty LoaderNameProperty = DependencyProperty.Register(nameof (LoaderName), typeof (string), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnLoaderNamePropertyChanged)));
    public static readonly DependencyProperty SoftwareNameProperty = DependencyProperty.Register(nameof (SoftwareName), typeof (string), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnSoftwareNamePropertyChanged)));
    public static readonly DependencyProperty DataSetNameProperty = DependencyProperty.Register(nameof (DataSetName), typeof (string), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnDataSetNamePropertyChanged)));
    public static readonly DependencyProperty DataSetInfoProperty = DependencyProperty.Register(nameof (DataSetInfo), typeof (string), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnDataSetInfoPropertyChanged)));
    public static readonly DependencyProperty DataSetEngineInfoProperty = DependencyProperty.Register(nameof (DataSetEngineInfo), typeof (string), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnDataSetEngineInfoPropertyChanged)));
    public static readonly DependencyProperty DataSetVehicleInfoProperty = DependencyProperty.Register(nameof (DataSetVehicleInfo), typeof (string), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnDataSetVehicleInfoPropertyChanged)));
    /// <summary>
    /// The three IsInECU flags each switch a cross/check pair. Exactly one of the pair is visible
    /// after a change.
    /// </summary>
    public static readonly DependencyProperty LoaderIsInECUProperty = DependencyProperty.Register(nameof (LoaderIsInECU), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnLoaderIsInECUPropertyChanged)));
    public static readonly DependencyProperty SoftwareIsInECUProperty = DependencyProperty.Register(nameof (SoftwareIsInECU), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnSoftwareIsInECUPropertyChanged)));
    public static readonly DependencyProperty DataSetIsInECUProperty = DependencyProperty.Register(nameof (DataSetIsInECU), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnDataSetIsInECUPropertyChanged)));
    /// <summary>
    /// The three IsValid flags switch a cross/check pair as the IsInECU flags do. They also set the
    /// tooltips from the private text fields.
    /// </summary>
    public static readonly DependencyProperty LoaderIsValidProperty = DependencyProperty.Register(nameof (LoaderIsValid), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnLoaderIsValidPropertyChanged)));
    public static readonly DependencyProperty SoftwareIsValidProperty = DependencyProperty.Register(nameof (SoftwareIsValid), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnSoftwareIsValidPropertyChanged)));
    public static readonly DependencyProperty DataSetIsValidProperty = DependencyProperty.Register(nameof (DataSetIsValid), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnDataSetIsValidPropertyChanged)));
    /// <summary>
    /// These two flags enable or disable the SelectLoader and SelectSoftware buttons. The user can
    /// only raise a selection event while the matching button is enabled.
    /// </summary>
    public static readonly DependencyProperty LoaderSelectionIsEnableProperty = DependencyProperty.Register(nameof (LoaderSelectionIsEnable), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnLoaderSelectionIsEnablePropertyChanged)));
    public static readonly DependencyProperty SoftwareSelectionIsEnableProperty = DependencyProperty.Register(nameof (SoftwareSelectionIsEnable), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnSoftwareSelectionIsEnablePropertyChanged)));
    /// <summary>
    /// The enable flags and int values of the progress bars are forwarded unchanged to the
    /// ProgressBarIsON and ProgressBarValue of three inner progress controls. No range check or
    /// clamping happens in this control.
    /// </summary>
    public static readonly DependencyProperty ProgressBarSoftwareIsEnableProperty = DependencyProperty.Register(nameof (ProgressBarSoftwareIsEnable), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnProgressBarSoftwareIsEnablePropertyChanged)));
    public static readonly DependencyProperty ProgressBarDataSetIsEnableProperty = DependencyProperty.Register(nameof (ProgressBarDataSetIsEnable), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnProgressBarDataSetIsEnablePropertyChanged)));
    public static readonly DependencyProperty ProgressBarLoaderIsEnableProperty = DependencyProperty.Register(nameof (ProgressBarLoaderIsEnable), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnProgressBarLoaderIsEnablePropertyChanged)));
    public static readonly DependencyProperty ProgressBarLoaderValueProperty = DependencyProperty.Register(nameof (ProgressBarLoaderValue), typeof (int), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnProgressBarLoaderValuePropertyChanged)));
    public static readonly DependencyProperty ProgressBarSoftwareValueProperty = DependencyProperty.Register(nameof (ProgressBarSoftwareValue), typeof (int), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnProgressBarSoftwareValuePropertyChanged)));
    public static readonly DependencyProperty ProgressBarDataSetValueProperty = DependencyProperty.Register(nameof (ProgressBarDataSetValue), typeof (int), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnProgressBarDataSetValuePropertyChanged)));
    /// <summary>
    /// EnableDownload gates DownloadButton, and therefore whether the Download event can be raised
    /// by a click.
    /// </summary>
    public static readonly DependencyProperty EnableDownloadProperty = DependencyProperty.Register(nameof (EnableDownload), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnEnableDownloadPropertyChanged)));
    /// <summary>
    /// FullDownloadForced sets the checkbox's IsChecked, and EnableFullDownloadCB sets its
    /// IsEnabled. A changed IsChecked fires the checkbox's own Checked or Unchecked handler, so a
    /// change from code also raises a routed event.
    /// </summary>
    public static readonly DependencyProperty FullDownloadForcedProperty = DependencyProperty.Register(nameof (FullDownloadForced), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnFullDownloadForcedPropertyChanged)));
    public static readonly DependencyProperty EnableFullDownloadCBProperty = DependencyProperty.Register(nameof (EnableFullDownloadCB), typeof (bool), typeof (DIWADataSetDownloadVisual), new PropertyMetadata(new PropertyChangedCallback(DIWADataSetDownloadVisual.OnEnableFullDownloadCBChanged)));

    /// <summary>
    /// Each CLR event wraps a routed event. Add and remove go through AddHandler and RemoveHandler,
    /// so handlers attached with += join the routed event system on this element and are invoked
    /// when the event is raised here.
    /// </summary>
    public event RoutedEventHandler Download
    {
      add
      {
        this.AddHandler(DIWADataSetDownloadVisual.DownloadEvent, value);
      }
      remove
      {
        this.RemoveHandler(DIWADataSetDownloadVisual.DownloadEvent, value);
      }
    }

    public event RoutedEventHandler LoaderSelection
    {
      add
      {
        this.AddHandler(DIWADataSetDownloadVisual.LoaderSelectionEvent, value);
      }
      remove
      {
        this.RemoveHandler(DIWADataSetDownloadVisual.LoaderSelectionEvent, value);
      }
    }

    public event RoutedEventHandler SoftwareSelection
    {
      add
      {
        this.AddHandler(DIWADataSetDownloadVisual.SoftwareSelectionEvent, value);
      }
      remove
      {
        this.RemoveHandler(DIWADataSetDownloadVisual.SoftwareSelectionEvent, value);
      }
    }

    public event RoutedEventHandler FullForcedDownloadChecked
    {
      add
      {
        this.AddHandler(DIWADataSetDownloadVisual.FullForcedDownloadCheckedEvent, value);
      }
      remove
      {
        this.RemoveHandler(DIWADataSetDownloadVisual.FullForcedDownloadCheckedEvent, value);
      }
    }

    public event RoutedEventHandler FullForcedDownloadUnChecked
    {
      add
      {
        this.AddHandler(DIWADataSetDownloadVisual.FullForcedDownloadUnCheckedEvent, value);
      }
      remove
      {
        this.RemoveHandler(DIWADataSetDownloadVisual.FullForcedDownloadUnCheckedEvent, value);
      }
    }

    /// <summary>
    /// Each Raise helper builds args tagged with its routed event and calls RaiseEvent. Dispatch is
    /// synchronous: handlers on this element and then on its ancestors run before the helper
    /// returns. A handler that sets Handled stops ordinary handlers further up from seeing the
    /// event.
    /// </summary>
    private void RaiseDownloadEvent()
    {
      RoutedEventArgs e = new RoutedEventArgs(DIWADataSetDownloadVisual.DownloadEvent);
      this.RaiseEvent(e);
    }

    private void RaiseLoaderSelectionEvent()
    {
      RoutedEventArgs e = new RoutedEventArgs(DIWADataSetDownloadVisual.LoaderSelectionEvent);
      this.RaiseEvent(e);
    }

    private void RaiseSoftwareSelectionEvent()
    {
      RoutedEventArgs e = new RoutedEventArgs(DIWADataSetDownloadVisual.SoftwareSelectionEvent);
      this.RaiseEvent(e);
    }

    private void RaiseFullForcedDownloadCheckedEvent()
    {
      RoutedEventArgs e = new RoutedEventArgs(DIWADataSetDownloadVisual.FullForcedDownloadCheckedEvent);
      this.RaiseEvent(e);
    }

    private void RaiseFullForcedDownloadUnCheckedEvent()
    {
      RoutedEventArgs e = new RoutedEventArgs(DIWADataSetDownloadVisual.FullForcedDownloadUnCheckedEvent);
      this.RaiseEvent(e);
    }

    /// <summary>
    /// This is the CLR wrapper over the dependency property. Bindings and styles write through the
    /// property system, not through this setter, so any logic belongs in
    /// OnToolTipHexFileAvailablePropertyChanged rather than here.
    /// </summary>
    public string ToolTipHexFileAvailable
    {
      get
      {
        return (string) this.GetValue(DIWADataSetDownloadVisual.ToolTipHexFileAvailableProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.ToolTipHexFileAvailableProperty, value);
      }
    }

    public string ToolTipHexFileNotAvailable
    {
      get
      {
        return (string) this.GetValue(DIWADataSetDownloadVisual.ToolTipHexFileNotAvailableProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.ToolTipHexFileNotAvailableProperty, value);
      }
    }

    /// <summary>
    /// The constructor sets every indicator to its "nothing yet" look: no connection line, crosses
    /// shown, buttons disabled, and progress bars off.
    /// </summary>
    public DIWADataSetDownloadVisual()
    {
      // InitializeComponent must come first, because it creates the named elements that every
      // following line touches.
      this.InitializeComponent();
      // All four connection pairs are hidden here directly. The idle look then holds even if
      // setting Idle below does not count as a change and so does not run OnStateChanged.
      this.ConnectionSearchLine.Thickness = 0.0;
      this.ConnectionSearchBrush.Opacity = 0.0;
      this.ConnectionErrorLine.Thickness = 0.0;
      this.ConnectionErrorBrush.Opacity = 0.0;
      this.ConnectionRunLine.Thickness = 0.0;
      this.ConnectionRunBrush.Opacity = 0.0;
      this.ConnectionDownloadLine.Thickness = 0.0;
      this.ConnectionDownloadBrush.Opacity = 0.0;
      // When Idle does trigger OnStateChanged, that case writes the same zeros again, so the two
      // paths give the same result.
      this.CommunicationVisualState = CommunicationVisualStates.Idle;
      // False is the default of these bool properties, so these assignments change nothing and
      // their callbacks do not run. That is why the cross/check opacities are written by hand just
      // below.
      this.LoaderIsInECU = false;
      this.SoftwareIsInECU = false;
      this.DataSetIsInECU = false;
      this.DataSetIsInECUBigX.Opacity = 1.0;
      this.DataSetIsInECUok.Opacity = 0.0;
      this.SoftwareIsInECUBigX.Opacity = 1.0;
      this.SoftwareIsInECUok.Opacity = 0.0;
      this.LoaderIsInECUBigX.Opacity = 1.0;
      this.LoaderIsInECUok.Opacity = 0.0;
      // The validity flags behave the same way: setting them false runs no callback. The opacities
      // are set directly below, but the tooltips keep whatever the markup gives until a validity
      // flag first changes.
      this.SoftwareIsValid = false;
      this.DataSetIsValid = false;
      this.LoaderIsValid = false;
      this.SoftwareIsValidBigX.Opacity = 1.0;
      this.SoftwareIsValidok.Opacity = 0.0;
      this.DataSetIsValidBigX.Opacity = 1.0;
      this.DataSetIsValidok.Opacity = 0.0;
      this.LoaderIsValidBigX.Opacity = 1.0;
      this.LoaderIsValidok.Opacity = 0.0;
      // Setting false again runs no callback, so the two selection buttons are disabled explicitly
      // on the next lines.
      this.LoaderSelectionIsEnable = false;
      this.SoftwareSelectionIsEnable = false;
      this.SelectLoader.IsEnabled = false;
      this.SelectSoftware.IsEnabled = false;
      // Setting false and 0 matches the defaults, so none of the progress callbacks runs. The
      // inner progress controls keep their own initial state.
      this.ProgressBarDataSetIsEnable = false;
      this.ProgressBarLoaderIsEnable = false;
      this.ProgressBarSoftwareIsEnable = false;
      this.ProgressBarSoftwareValue = 0;
      this.ProgressBarLoaderValue = 0;
      this.ProgressBarDataSetValue = 0;
      // Setting false runs no callback, so DownloadButton is disabled directly.
      this.EnableDownload = false;
      this.DownloadButton.IsEnabled = false;
      // Setting false runs no callback, so the checkbox keeps the IsChecked value its markup
      // declares.
      this.FullDownloadForced = false;
      // True differs from the default false, so this assignment does run
      // OnEnableFullDownloadCBChanged, which enables the checkbox.
      this.EnableFullDownloadCB = true;
      // The ticker is reset last, after all indicators are in place.
      this.Clear();
    }

    /// <summary>
    /// The property is typed string, so the cast cannot fail, and a null value is stored as null.
    /// Tooltips already shown keep their old text.
    /// </summary>
    public static void OnToolTipHexFileAvailablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      string newValue = (string) e.NewValue;
      ((DIWADataSetDownloadVisual) d).TXTfileIsAvailable = newValue;
    }

    /// <summary>
    /// This mirrors the callback above for the text shown when an item is not valid.
    /// </summary>
    public static void OnToolTipHexFileNotAvailablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      string newValue = (string) e.NewValue;
      ((DIWADataSetDownloadVisual) d).TXTfileIsNotAvailable = newValue;
    }

    public CommunicationVisualStates CommunicationVisualState
    {
      get
      {
        return (CommunicationVisualStates) this.GetValue(DIWADataSetDownloadVisual.CommunicationVisualStateProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.CommunicationVisualStateProperty, value);
      }
    }

    /// <summary>
    /// Every case writes all eight values, so the result does not depend on the previous state. For
    /// example, Download sets the Download line to thickness 1 and brush opacity 1 and zeroes the
    /// other three pairs. A value with no case here leaves the previous look in place.
    /// </summary>
    public static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      CommunicationVisualStates newValue = (CommunicationVisualStates) e.NewValue;
      switch (newValue)
      {
        // Only the Search pair is shown.
        case CommunicationVisualStates.CommunicationSearch:
          ((DIWADataSetDownloadVisual) d).ConnectionSearchLine.Thickness = 1.0;
          ((DIWADataSetDownloadVisual) d).ConnectionSearchBrush.Opacity = 1.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadBrush.Opacity = 0.0;
          break;
        // Only the Error pair is shown.
        case CommunicationVisualStates.Error:
          ((DIWADataSetDownloadVisual) d).ConnectionSearchLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionSearchBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorLine.Thickness = 1.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorBrush.Opacity = 1.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadBrush.Opacity = 0.0;
          break;
        // All four pairs are hidden; this is the same look the constructor sets.
        case CommunicationVisualStates.Idle:
          ((DIWADataSetDownloadVisual) d).ConnectionSearchLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionSearchBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadBrush.Opacity = 0.0;
          break;
        // Upload lights the Run pair; no pair named for Upload is touched.
        case CommunicationVisualStates.Upload:
          ((DIWADataSetDownloadVisual) d).ConnectionSearchLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionSearchBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunLine.Thickness = 1.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunBrush.Opacity = 1.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadBrush.Opacity = 0.0;
          break;
        // Only the Download pair is shown.
        case CommunicationVisualStates.Download:
          ((DIWADataSetDownloadVisual) d).ConnectionSearchLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionSearchBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionErrorBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunLine.Thickness = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionRunBrush.Opacity = 0.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadLine.Thickness = 1.0;
          ((DIWADataSetDownloadVisual) d).ConnectionDownloadBrush.Opacity = 1.0;
          break;
      }
    }

    public string LoaderName
    {
      get
      {
        return (string) this.GetValue(DIWADataSetDownloadVisual.LoaderNameProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.LoaderNameProperty, value);
      }
    }

    /// <summary>
    /// The text element shows exactly the last value set; this callback does no formatting.
    /// </summary>
    public static void OnLoaderNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      string newValue = (string) e.NewValue;
      ((DIWADataSetDownloadVisual) d).TBLoadListLoader.Text = newValue;
    }

    public string SoftwareName
    {
      get
      {
        return (string) this.GetValue(DIWADataSetDownloadVisual.SoftwareNameProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.SoftwareNameProperty, value);
      }
    }

    public static void OnSoftwareNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      string newValue = (string) e.NewValue;
      ((DIWADataSetDownloadVisual) d).TBLoadListSoftware.Text = newValue;
    }

    public string DataSetName
    {
      get
      {
        return (string) this.GetValue(DIWADataSetDownloadVisual.DataSetNameProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.DataSetNameProperty, value);
      }
    }

    public static void OnDataSetNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      string newValue = (string) e.NewValue;
      ((DIWADataSetDownloadVisual) d).TBLoadListDataSet.Text = newValue;
    }

    public string DataSetInfo
    {
      get
      {
        return (string) this.GetValue(DIWADataSetDownloadVisual.DataSetInfoProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.DataSetInfoProperty, value);
      }
    }

    public static void OnDataSetInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      string newValue = (string) e.NewValue;
      ((DIWADataSetDownloadVisual) d).TBLoadListDataSetInfo.Text = newValue;
    }

    public string DataSetEngineInfo
    {
      get
      {
        return (string) this.GetValue(DIWADataSetDownloadVisual.DataSetEngineInfoProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.DataSetEngineInfoProperty, value);
      }
    }

    public static void OnDataSetEngineInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      string newValue = (string) e.NewValue;
      ((DIWADataSetDownloadVisual) d).TBLoadListDataSetEngineInfo.Text = newValue;
    }

    public string DataSetVehicleInfo
    {
      get
      {
        return (string) this.GetValue(DIWADataSetDownloadVisual.DataSetVehicleInfoProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.DataSetVehicleInfoProperty, value);
      }
    }

    public static void OnDataSetVehicleInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      string newValue = (string) e.NewValue;
      ((DIWADataSetDownloadVisual) d).TBLoadListDataSetvehicleInfo.Text = newValue;
    }

    public bool LoaderIsInECU
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.LoaderIsInECUProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.LoaderIsInECUProperty, value);
      }
    }

    /// <summary>
    /// When true, the check is made visible and the cross hidden, and when false the reverse. The
    /// two elements are only faded by opacity, so both stay in the layout and keep their space.
    /// </summary>
    public static void OnLoaderIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      if (newValue)
      {
        ((DIWADataSetDownloadVisual) d).LoaderIsInECUBigX.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).LoaderIsInECUok.Opacity = 1.0;
      }
      else
      {
        ((DIWADataSetDownloadVisual) d).LoaderIsInECUBigX.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).LoaderIsInECUok.Opacity = 0.0;
      }
    }

    public bool SoftwareIsInECU
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.SoftwareIsInECUProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.SoftwareIsInECUProperty, value);
      }
    }

    /// <summary>
    /// This uses the same cross/check toggle as the loader, for the software row.
    /// </summary>
    public static void OnSoftwareIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      if (newValue)
      {
        ((DIWADataSetDownloadVisual) d).SoftwareIsInECUBigX.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).SoftwareIsInECUok.Opacity = 1.0;
      }
      else
      {
        ((DIWADataSetDownloadVisual) d).SoftwareIsInECUBigX.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).SoftwareIsInECUok.Opacity = 0.0;
      }
    }

    public bool DataSetIsInECU
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.DataSetIsInECUProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.DataSetIsInECUProperty, value);
      }
    }

    /// <summary>
    /// This uses the same cross/check toggle as the loader, for the data set row.
    /// </summary>
    public static void OnDataSetIsInECUPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      if (newValue)
      {
        ((DIWADataSetDownloadVisual) d).DataSetIsInECUBigX.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).DataSetIsInECUok.Opacity = 1.0;
      }
      else
      {
        ((DIWADataSetDownloadVisual) d).DataSetIsInECUBigX.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).DataSetIsInECUok.Opacity = 0.0;
      }
    }

    public bool LoaderIsValid
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.LoaderIsValidProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.LoaderIsValidProperty, value);
      }
    }

    /// <summary>
    /// Both elements of the pair get the same tooltip, so hovering gives a matching text whichever
    /// one is visible. The text is the value of the private field at this moment, so a later
    /// tooltip change is not reflected.
    /// </summary>
    public static void OnLoaderIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      if (newValue)
      {
        ((DIWADataSetDownloadVisual) d).LoaderIsValidBigX.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).LoaderIsValidok.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).LoaderIsValidBigX.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsAvailable;
        ((DIWADataSetDownloadVisual) d).LoaderIsValidok.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsAvailable;
      }
      else
      {
        ((DIWADataSetDownloadVisual) d).LoaderIsValidBigX.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).LoaderIsValidok.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).LoaderIsValidBigX.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsNotAvailable;
        ((DIWADataSetDownloadVisual) d).LoaderIsValidok.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsNotAvailable;
      }
    }

    public bool SoftwareIsValid
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.SoftwareIsValidProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.SoftwareIsValidProperty, value);
      }
    }

    /// <summary>
    /// This behaves like OnLoaderIsValidPropertyChanged, for the software row.
    /// </summary>
    public static void OnSoftwareIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      if (newValue)
      {
        ((DIWADataSetDownloadVisual) d).SoftwareIsValidBigX.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).SoftwareIsValidok.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).SoftwareIsValidBigX.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsAvailable;
        ((DIWADataSetDownloadVisual) d).SoftwareIsValidok.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsAvailable;
      }
      else
      {
        ((DIWADataSetDownloadVisual) d).SoftwareIsValidBigX.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).SoftwareIsValidok.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).SoftwareIsValidBigX.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsNotAvailable;
        ((DIWADataSetDownloadVisual) d).SoftwareIsValidok.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsNotAvailable;
      }
    }

    public bool DataSetIsValid
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.DataSetIsValidProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.DataSetIsValidProperty, value);
      }
    }

    /// <summary>
    /// This behaves like OnLoaderIsValidPropertyChanged, for the data set row. Setting the tooltips
    /// in the other order makes no visible difference.
    /// </summary>
    public static void OnDataSetIsValidPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      if (newValue)
      {
        ((DIWADataSetDownloadVisual) d).DataSetIsValidBigX.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).DataSetIsValidok.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).DataSetIsValidok.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsAvailable;
        ((DIWADataSetDownloadVisual) d).DataSetIsValidBigX.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsAvailable;
      }
      else
      {
        ((DIWADataSetDownloadVisual) d).DataSetIsValidBigX.Opacity = 1.0;
        ((DIWADataSetDownloadVisual) d).DataSetIsValidok.Opacity = 0.0;
        ((DIWADataSetDownloadVisual) d).DataSetIsValidok.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsNotAvailable;
        ((DIWADataSetDownloadVisual) d).DataSetIsValidBigX.ToolTip = ((DIWADataSetDownloadVisual) d).TXTfileIsNotAvailable;
      }
    }

    public bool LoaderSelectionIsEnable
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.LoaderSelectionIsEnableProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.LoaderSelectionIsEnableProperty, value);
      }
    }

    /// <summary>
    /// This is the only path that changes SelectLoader.IsEnabled after construction.
    /// </summary>
    public static void OnLoaderSelectionIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      ((DIWADataSetDownloadVisual) d).SelectLoader.IsEnabled = newValue;
    }

    public bool SoftwareSelectionIsEnable
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.SoftwareSelectionIsEnableProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.SoftwareSelectionIsEnableProperty, value);
      }
    }

    /// <summary>
    /// This is the only path that changes SelectSoftware.IsEnabled after construction.
    /// </summary>
    public static void OnSoftwareSelectionIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      ((DIWADataSetDownloadVisual) d).SelectSoftware.IsEnabled = newValue;
    }

    public bool ProgressBarLoaderIsEnable
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.ProgressBarLoaderIsEnableProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.ProgressBarLoaderIsEnableProperty, value);
      }
    }

    public bool ProgressBarSoftwareIsEnable
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.ProgressBarSoftwareIsEnableProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.ProgressBarSoftwareIsEnableProperty, value);
      }
    }

    /// <summary>
    /// The bool is forwarded as is; what "on" looks like is decided by the inner progress control.
    /// </summary>
    public static void OnProgressBarSoftwareIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      ((DIWADataSetDownloadVisual) d).ProgressSoftware.ProgressBarIsON = newValue;
    }

    public bool ProgressBarDataSetIsEnable
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.ProgressBarDataSetIsEnableProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.ProgressBarDataSetIsEnableProperty, value);
      }
    }

    public static void OnProgressBarDataSetIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      ((DIWADataSetDownloadVisual) d).ProgressDataSet.ProgressBarIsON = newValue;
    }

    /// <summary>
    /// This is registered at the ProgressBarLoaderIsEnable declaration, even though it sits after
    /// the data set callback in the file.
    /// </summary>
    public static void OnProgressBarLoaderIsEnablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      ((DIWADataSetDownloadVisual) d).ProgressLoader.ProgressBarIsON = newValue;
    }

    public int ProgressBarLoaderValue
    {
      get
      {
        return (int) this.GetValue(DIWADataSetDownloadVisual.ProgressBarLoaderValueProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.ProgressBarLoaderValueProperty, value);
      }
    }

    public int ProgressBarSoftwareValue
    {
      get
      {
        return (int) this.GetValue(DIWADataSetDownloadVisual.ProgressBarSoftwareValueProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.ProgressBarSoftwareValueProperty, value);
      }
    }

    public int ProgressBarDataSetValue
    {
      get
      {
        return (int) this.GetValue(DIWADataSetDownloadVisual.ProgressBarDataSetValueProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.ProgressBarDataSetValueProperty, value);
      }
    }

    /// <summary>
    /// The int is forwarded without clamping, so the inner control decides how out-of-range or
    /// negative values appear.
    /// </summary>
    public static void OnProgressBarLoaderValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      int newValue = (int) e.NewValue;
      ((DIWADataSetDownloadVisual) d).ProgressLoader.ProgressBarValue = newValue;
    }

    public static void OnProgressBarSoftwareValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      int newValue = (int) e.NewValue;
      ((DIWADataSetDownloadVisual) d).ProgressSoftware.ProgressBarValue = newValue;
    }

    public static void OnProgressBarDataSetValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      int newValue = (int) e.NewValue;
      ((DIWADataSetDownloadVisual) d).ProgressDataSet.ProgressBarValue = newValue;
    }

    public bool EnableDownload
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.EnableDownloadProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.EnableDownloadProperty, value);
      }
    }

    /// <summary>
    /// This is the only path that changes DownloadButton.IsEnabled after construction.
    /// </summary>
    public static void OnEnableDownloadPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      ((DIWADataSetDownloadVisual) d).DownloadButton.IsEnabled = newValue;
    }

    public bool EnableFullDownloadCB
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.EnableFullDownloadCBProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.EnableFullDownloadCBProperty, value);
      }
    }

    public bool FullDownloadForced
    {
      get
      {
        return (bool) this.GetValue(DIWADataSetDownloadVisual.FullDownloadForcedProperty);
      }
      set
      {
        this.SetValue(DIWADataSetDownloadVisual.FullDownloadForcedProperty, value);
      }
    }

    /// <summary>
    /// This callback controls only whether the user can toggle the checkbox; its checked state is
    /// left untouched.
    /// </summary>
    public static void OnEnableFullDownloadCBChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      ((DIWADataSetDownloadVisual) d).ForcedFullDownloadCheckBox.IsEnabled = newValue;
    }

    /// <summary>
    /// IsChecked is set to true or false, never null. When the value actually changes, the checkbox
    /// raises Checked or Unchecked, and the handlers below turn that into FullForcedDownloadChecked
    /// or FullForcedDownloadUnChecked. The host therefore hears about changes made from code as
    /// well as clicks.
    /// </summary>
    public static void OnFullDownloadForcedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      bool newValue = (bool) e.NewValue;
      ((DIWADataSetDownloadVisual) d).ForcedFullDownloadCheckBox.IsChecked = new bool?(newValue);
    }

    /// <summary>
    /// This translates a click on the loader-selection button into the bubbling LoaderSelection
    /// event. It can only fire while LoaderSelectionIsEnable keeps the button enabled.
    /// </summary>
    private void SelectLoader_Click(object sender, RoutedEventArgs e)
    {
      this.RaiseLoaderSelectionEvent();
    }

    /// <summary>
    /// Despite its name, this handler raises SoftwareSelection and serves the software-selection
    /// button.
    /// </summary>
    private void SoftwareLoader_Click(object sender, RoutedEventArgs e)
    {
      this.RaiseSoftwareSelectionEvent();
    }

    /// <summary>
    /// This can only fire while EnableDownload keeps DownloadButton enabled. The host has to read
    /// the other properties itself to decide what to download.
    /// </summary>
    private void DownloadButton_Click(object sender, RoutedEventArgs e)
    {
      this.RaiseDownloadEvent();
    }

    /// <summary>
    /// This runs for user clicks and also when FullDownloadForced switches the checkbox to checked.
    /// </summary>
    private void ForcedFullDownloadCheckBox_Checked(object sender, RoutedEventArgs e)
    {
      this.RaiseFullForcedDownloadCheckedEvent();
    }

    /// <summary>
    /// This runs for user clicks and also when FullDownloadForced switches the checkbox to
    /// unchecked.
    /// </summary>
    private void ForcedFullDownloadCheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      this.RaiseFullForcedDownloadUnCheckedEvent();
    }

    /// <summary>
    /// The message methods delegate straight to TheNewsTicker and add no state or checks here. The
    /// constructor calls Clear as its last step.
    /// </summary>
    public void Clear()
    {
      this.TheNewsTicker.Clear();
    }

    /// <summary>
    /// The message string is passed through unchanged, null included. The overload below adds a
    /// state icon.
    /// </summary>
    public void NewMessage(string Message)
    {
      this.TheNewsTicker.NewMessage(Message);
    }

    public void NewMessage(string Message, StateIcons Icon)
    {
      this.TheNewsTicker.NewMessage(Message, Icon);
    }

    /// <summary>
    /// The three UpdateMessage overloads forward text, text plus icon, or icon alone to the
    /// matching overloads of TheNewsTicker.UpdateMessage.
    /// </summary>
    public void UpdateMessage(string Message)
    {
      this.TheNewsTicker.UpdateMessage(Message);
    }

    public void UpdateMessage(string Message, StateIcons Icon)
    {
      this.TheNewsTicker.UpdateMessage(Message, Icon);
    }

    public void UpdateMessage(StateIcons Icon)
    {
      this.TheNewsTicker.UpdateMessage(Icon);
    }
  }
}
