/*
 * Holds the display state of one digital input/output signal as dependency properties for a
 * templated control. A static constructor registers eight properties and points the default style
 * lookup at this type, and the instance constructor then sets starting values. Three change
 * callbacks keep ShowPortName and ShowPlugDescription in step with State, PortName and
 * PlugDescription. Whichever of those is set last, each flag ends up true only when the signal is
 * not Disconnected and the matching text is non-empty. Label is kept trimmed and at most three
 * characters long.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALLAREX.DiagnosticLayer.Measurement;

namespace DorveLia.Measurement
{
    public class DigitalIOControl : Control
    {
        public static readonly DependencyProperty LabelProperty;
        public static readonly DependencyProperty PortNameProperty;
        public static readonly DependencyProperty ShowPortNameProperty;
        public static readonly DependencyProperty InvertedProperty;
        public static readonly DependencyProperty PlugDescriptionProperty;
        public static readonly DependencyProperty ShowPlugDescriptionProperty;
        public static readonly DependencyProperty HiSideProperty;
        public static readonly DependencyProperty StateProperty;

        static DigitalIOControl()
        {
            // Label defaults to "Name", and each later change of its value is passed through
            // OnValidateLabel.
            LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(DigitalIOControl),
                                             new UIPropertyMetadata("Name", new PropertyChangedCallback(OnValidateLabel)));
                                             
            PortNameProperty = DependencyProperty.Register("PortName", typeof(string), typeof(DigitalIOControl),
                                             new PropertyMetadata(new PropertyChangedCallback(OnPortNameChanged)));
            // ShowPortName has no callback of its own because OnPortNameChanged and OnStateChanged
            // write it. A value set directly is replaced at the next change of PortName or State.
            ShowPortNameProperty = DependencyProperty.Register("ShowPortName", typeof(bool), typeof(DigitalIOControl));
            InvertedProperty = DependencyProperty.Register("Inverted", typeof(bool), typeof(DigitalIOControl));
            PlugDescriptionProperty = DependencyProperty.Register("PlugDescription", typeof(string), typeof(DigitalIOControl),
                                             new PropertyMetadata(new PropertyChangedCallback(OnPlugDescriptionChanged)));

            ShowPlugDescriptionProperty = DependencyProperty.Register("ShowPlugDescription", typeof(bool), typeof(DigitalIOControl));

            // HiSide and Inverted are only stored here, and nothing in this class reads them.
            HiSideProperty = DependencyProperty.Register("HiSide", typeof(bool), typeof(DigitalIOControl));
            StateProperty = DependencyProperty.Register("State", typeof(SignalStates), typeof(DigitalIOControl),
                                                        new PropertyMetadata(new PropertyChangedCallback(OnStateChanged)));
            
            // Makes WPF look up the default style keyed by DigitalIOControl instead of the base
            // Control style, so the control's appearance comes from that style's template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DigitalIOControl), new FrameworkPropertyMetadata(typeof(DigitalIOControl)));
        }

        public DigitalIOControl()
        {
            HiSide = true;
            Inverted = false;
            // The empty strings differ from the null defaults, so the PortName and PlugDescription
            // callbacks run now and clear both Show flags. A fresh control therefore shows neither
            // text until a non-empty value is set.
            PortName = "";
            PlugDescription = "";
            ShowPlugDescription = false;
        }

        /// <summary>
        /// Only defers to the base class, and no named template parts are looked up.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Setting Label inside its own callback re-enters it, and the nesting stops once trimming
        /// and truncating no longer change the value. For example, "  ABCD " becomes "ABCD", then
        /// "ABC", and the nested call on "ABC" changes nothing.
        /// </summary>
        private static void OnValidateLabel(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DigitalIOControl c = d as DigitalIOControl;
            if (c == null) return;
            c.Label = c.Label.Trim();
            if (c.Label.Length > 3) c.Label = c.Label.Substring(0, 3);
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public string PortName
        {
            get { return (string)GetValue(PortNameProperty); }
            set { SetValue(PortNameProperty, value); }
        }

        public static void OnPortNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string NewPortName = (string)e.NewValue;

            // ShowPortName becomes true only for a name other than the empty string while State is
            // not Disconnected. In every other case it is set to false.
            if (NewPortName != "")
            {
                if (((DigitalIOControl)d).State != SignalStates.Disconnected)
                {
                    ((DigitalIOControl)d).ShowPortName = true;
                }
                else
                    ((DigitalIOControl)d).ShowPortName = false;
            }
            else
            {
                ((DigitalIOControl)d).ShowPortName = false;
            }
        }

        public bool ShowPortName
        {
            get { return (bool)GetValue(ShowPortNameProperty); }
            set { SetValue(ShowPortNameProperty, value); }
        }

        public bool Inverted
        {
            get { return (bool)GetValue(InvertedProperty); }
            set { SetValue(InvertedProperty, value); }
        }

        public string PlugDescription
        {
            get { return (string)GetValue(PlugDescriptionProperty); }
            set { SetValue(PlugDescriptionProperty, value); }
        }

        public static void OnPlugDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string NewPlugDescription = (string)e.NewValue;

            // Unlike OnPortNameChanged, this callback treats a null description like an empty one
            // and hides it.
            if (NewPlugDescription != null)
            {
                if (NewPlugDescription != "")
                {
                    if (((DigitalIOControl)d).State != SignalStates.Disconnected)
                    {
                        ((DigitalIOControl)d).ShowPlugDescription = true;
                    }
                    else
                        ((DigitalIOControl)d).ShowPlugDescription = false;
                }
                else
                {
                    ((DigitalIOControl)d).ShowPlugDescription = false;
                }
            }
            else
            {
                ((DigitalIOControl)d).ShowPlugDescription = false;
            }
        }

        public bool ShowPlugDescription
        {
            get { return (bool)GetValue(ShowPlugDescriptionProperty); }
            set { SetValue(ShowPlugDescriptionProperty, value); }
        }

        public bool HiSide
        {
            get { return (bool)GetValue(HiSideProperty); }
            set { SetValue(HiSideProperty, value); }
        }

        public SignalStates State
        {
            get { return (SignalStates)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SignalStates NewState = (SignalStates)e.NewValue;

            // Reads the current PortName and PlugDescription so both flags are recomputed whenever
            // the signal connects or disconnects. For example, with PortName "X1" and
            // PlugDescription "", leaving Disconnected sets ShowPortName true and
            // ShowPlugDescription false.
            if (NewState != SignalStates.Disconnected)
            {
                if (((DigitalIOControl)d).PlugDescription != "")
                {
                    ((DigitalIOControl)d).ShowPlugDescription = true;
                }
                else
                    ((DigitalIOControl)d).ShowPlugDescription = false;

                if (((DigitalIOControl)d).PortName != "")
                {
                    ((DigitalIOControl)d).ShowPortName = true;
                }
                else
                    ((DigitalIOControl)d).ShowPortName = false;
            }
            else
            {
                ((DigitalIOControl)d).ShowPlugDescription = false;
                ((DigitalIOControl)d).ShowPortName = false;
            }
        }
    }
}
