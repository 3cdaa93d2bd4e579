/*
 * A lookless WPF valve control that only stores values for its template: the static constructor
 * points the default style lookup at this type, Label is trimmed and cut to three characters by
 * its change callback, and State, Mirrow and IsActivated are stored with no callback. The
 * OnApplyTemplate, OnPropertyChanged and OnRender overrides just call their base versions, so any
 * visible reaction to these values has to come from the template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DorveLia.Measurement
{
    public class SolenoidValve : System.Windows.Controls.Control
    {
        /// <summary>
        /// Values keep their declared order, off, on and pulse, which map to 0, 1 and 2; State
        /// starts at off.
        /// </summary>
        public enum SolenoidState
	    {
	        off,
            on,
            pulse,
	    }

        /// <summary>
        /// WPF does not run change callbacks for default values, so the default "Name" keeps all
        /// four letters until Label is set.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(SolenoidValve), new UIPropertyMetadata("Name", OnValidateLabel));
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(SolenoidState), typeof(SolenoidValve), new UIPropertyMetadata(SolenoidState.off));
        public static readonly DependencyProperty MirrowProperty = DependencyProperty.Register("Mirrow", typeof(bool), typeof(SolenoidValve), new UIPropertyMetadata(false));
        public static readonly DependencyProperty IsActivatedProperty = DependencyProperty.Register("IsActivated", typeof(bool), typeof(SolenoidValve), new UIPropertyMetadata(false));
        
        static SolenoidValve()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SolenoidValve), new FrameworkPropertyMetadata(typeof(SolenoidValve)));
        }

        public SolenoidValve()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Runs whenever Label changes. It trims Label and keeps at most three characters, so
        /// "Valve" becomes "Val". A null Label would throw.
        /// </summary>
        private static void OnValidateLabel(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SolenoidValve tControl = d as SolenoidValve;
            if (tControl == null)
            {
                return;
            }
            // Assigning Label re-enters this callback: " Valve " becomes "Valve", the nested pass
            // cuts it to "Val", and the outer check then sees three characters and stops.
            tControl.Label = tControl.Label.Trim();
            if (tControl.Label.Length > 3)
                tControl.Label = tControl.Label.Substring(0, 3);
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public SolenoidState State
        {
            get { return (SolenoidState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public bool Mirrow
        {
            get { return (bool)GetValue(MirrowProperty); }
            set { SetValue(MirrowProperty, value); }
        }

        public bool IsActivated
        {
            get { return (bool)GetValue(IsActivatedProperty); }
            set { SetValue(IsActivatedProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }
    }
}
