/*
 * Shows three protocol buttons (UDS, KWP, ISO) as a user control, lets a host mark buttons bold
 * through bool dependency properties, and hides the whole control for one specific combination of
 * enable flags. Each of the three *IsActive callbacks sets only its own button's FontWeight. All
 * three *IsEnable callbacks go through CheckVisibility, which reads the three enable values afresh
 * each time. Button clicks are turned into bubbling routed events owned by this control, so
 * containers can handle UDSClick, KWPClick or ISOClick without touching the inner buttons.
 */
namespace DorveLia
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ComProtocollUserControl.xaml
    /// </summary>
    public partial class ComProtocollUserControl : UserControl
    {
        /// <summary>
        /// Defaults to false. While a *IsActive value is true, its own button's caption is bold.
        /// Changing any *IsActive value leaves visibility alone; only the three *IsEnable
        /// callbacks re-evaluate it.
        /// </summary>
        public static readonly DependencyProperty UDSIsActiveProperty = DependencyProperty.Register("UDSIsActive", typeof(bool), typeof(ComProtocollUserControl), new PropertyMetadata(OnPropertyUDSIsActiveChanged));

        public bool UDSIsActive
        {
            get
            {
                return (bool)this.GetValue(ComProtocollUserControl.UDSIsActiveProperty);
            }

            set
            {
                this.SetValue(ComProtocollUserControl.UDSIsActiveProperty, value);
            }
        }

        /// <summary>
        /// Casts d without checking, which holds because the property is registered with this type
        /// as owner; e.NewValue is the boxed bool just stored.
        /// </summary>
        public static void OnPropertyUDSIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ComProtocollUserControl)d).ComButtonUDS.FontWeight = (bool)e.NewValue ? FontWeights.Bold : FontWeights.Normal;
        }

        /// <summary>
        /// Same pattern as UDSIsActive: default false, and the callback fires only when the value
        /// actually changes.
        /// </summary>
        public static readonly DependencyProperty KWPIsActiveProperty = DependencyProperty.Register("KWPIsActive", typeof(bool), typeof(ComProtocollUserControl), new PropertyMetadata(OnPropertyKWPIsActiveChanged));

        public bool KWPIsActive
        {
            get
            {
                return (bool)this.GetValue(ComProtocollUserControl.KWPIsActiveProperty);
            }

            set
            {
                this.SetValue(ComProtocollUserControl.KWPIsActiveProperty, value);
            }
        }

        public static void OnPropertyKWPIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ComProtocollUserControl)d).ComButtonKWP.FontWeight = (bool)e.NewValue ? FontWeights.Bold : FontWeights.Normal;
        }

        public static readonly DependencyProperty ISOIsActiveProperty = DependencyProperty.Register("ISOIsActive", typeof(bool), typeof(ComProtocollUserControl), new PropertyMetadata(OnPropertyISOIsActiveChanged));

        public bool ISOIsActive
        {
            get
            {
                return (bool)this.GetValue(ComProtocollUserControl.ISOIsActiveProperty);
            }

            set
            {
                this.SetValue(ComProtocollUserControl.ISOIsActiveProperty, value);
            }
        }

        public static void OnPropertyISOIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ComProtocollUserControl)d).ComButtonISO.FontWeight = (bool)e.NewValue ? FontWeights.Bold : FontWeights.Normal;
        }

        /// <summary>
        /// Registered with no explicit default, so the value starts false. Because the callback
        /// fires only on a change, Visibility keeps its initial value until some *IsEnable is first
        /// set to a value different from false.
        /// </summary>
        public static readonly DependencyProperty UDSIsEnableProperty = DependencyProperty.Register("UDSIsEnable", typeof(bool), typeof(ComProtocollUserControl), new PropertyMetadata(OnPropertyUDSIsEnableChanged));

        public bool UDSIsEnable
        {
            get
            {
                return (bool)this.GetValue(ComProtocollUserControl.UDSIsEnableProperty);
            }

            set
            {
                this.SetValue(ComProtocollUserControl.UDSIsEnableProperty, value);
            }
        }

        public static void OnPropertyUDSIsEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckVisibility(d);
        }

        public static readonly DependencyProperty KWPIsEnableProperty = DependencyProperty.Register("KWPIsEnable", typeof(bool), typeof(ComProtocollUserControl), new PropertyMetadata(OnPropertyKWPIsEnableChanged));

        public bool KWPIsEnable
        {
            get
            {
                return (bool)this.GetValue(ComProtocollUserControl.KWPIsEnableProperty);
            }

            set
            {
                this.SetValue(ComProtocollUserControl.KWPIsEnableProperty, value);
            }
        }

        public static void OnPropertyKWPIsEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckVisibility(d);
        }

        public static readonly DependencyProperty ISOIsEnableProperty = DependencyProperty.Register("ISOIsEnable", typeof(bool), typeof(ComProtocollUserControl), new PropertyMetadata(OnPropertyISOIsEnableChanged));

        public bool ISOIsEnable
        {
            get
            {
                return (bool)this.GetValue(ComProtocollUserControl.ISOIsEnableProperty);
            }

            set
            {
                this.SetValue(ComProtocollUserControl.ISOIsEnableProperty, value);
            }
        }

        public static void OnPropertyISOIsEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckVisibility(d);
        }

        /// <summary>
        /// Collapses the control only when KWP is the sole enabled protocol; every other
        /// combination, including all three false, makes it Visible. Example: KWP=true, UDS=false,
        /// ISO=false gives Collapsed; setting UDS=true then re-runs this and gives Visible. Because
        /// each setter triggers its own run, setting KWP before UDS briefly collapses the control
        /// in between.
        /// </summary>
        private static void CheckVisibility(DependencyObject d)
        {
            if (((ComProtocollUserControl)d).KWPIsEnable && !((ComProtocollUserControl)d).UDSIsEnable && !((ComProtocollUserControl)d).ISOIsEnable)
            {
                ((ComProtocollUserControl)d).Visibility = Visibility.Collapsed;
            }
            else
            {
                ((ComProtocollUserControl)d).Visibility = Visibility.Visible;
            }
        }

        public ComProtocollUserControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Forwards the button click as UDSClick; the incoming RoutedEventArgs e is not passed on,
        /// so its Handled state does not carry over.
        /// </summary>
        private void ComButtonUDS_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseUDSClickEvent();
        }

        /// <summary>
        /// Bubble routing lets any ancestor subscribe, for example with a UDSClick attribute in
        /// XAML or AddHandler on a parent element.
        /// </summary>
        public static readonly RoutedEvent UDSClickEvent = EventManager.RegisterRoutedEvent("UDSClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComProtocollUserControl));

        /// <summary>
        /// The custom add and remove accessors store handlers in the element's routed-event handler
        /// store instead of a delegate field, which is what lets the event route to ancestors.
        /// </summary>
        public event RoutedEventHandler UDSClick
        {
            add
            {
                this.AddHandler(UDSClickEvent, value);
            }

            remove
            {
                this.RemoveHandler(UDSClickEvent, value);
            }
        }

        /// <summary>
        /// The args carry only the routed event; RaiseEvent fills in Source as this control, so
        /// handlers see the user control rather than the inner button.
        /// </summary>
        private void RaiseUDSClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ComProtocollUserControl.UDSClickEvent);
            this.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Same forwarding as for UDS, raising KWPClick.
        /// </summary>
        private void ComButtonKWP_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseKWPClickEvent();
        }

        public static readonly RoutedEvent KWPClickEvent = EventManager.RegisterRoutedEvent("KWPClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComProtocollUserControl));

        public event RoutedEventHandler KWPClick
        {
            add
            {
                this.AddHandler(KWPClickEvent, value);
            }
            remove
            {
                this.RemoveHandler(KWPClickEvent, value);
            }
        }

        private void RaiseKWPClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ComProtocollUserControl.KWPClickEvent);
            this.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Same forwarding, raising ISOClick; the three click events are independent, and nothing
        /// here marks a protocol active when its button is clicked.
        /// </summary>
        private void ComButtonISO_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseISOClickEvent();
        }

        public static readonly RoutedEvent ISOClickEvent = EventManager.RegisterRoutedEvent("ISOClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComProtocollUserControl));

        public event RoutedEventHandler ISOClick
        {
            add
            {
                this.AddHandler(ISOClickEvent, value);
            }
            remove
            {
                this.RemoveHandler(ISOClickEvent, value);
            }
        }

        private void RaiseISOClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ComProtocollUserControl.ISOClickEvent);
            this.RaiseEvent(newEventArgs);
        }
    }
}
