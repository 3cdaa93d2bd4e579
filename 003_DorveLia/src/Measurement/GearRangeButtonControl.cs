/*
 * A lookless WPF control that holds a one-letter label and a signal state for its template to
 * show; the static constructor points the default style lookup at this type, and no code here
 * reacts to State, so how each state looks is left to the template.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DorveLia.Measurement
{
    public class GearRangeButtonControl : Control
    {
        /// <summary>
        /// The default "Name" is never passed through OnValidateLabel, because WPF does not run
        /// change callbacks for default values, so an unset Label shows all four letters.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(GearRangeButtonControl), new UIPropertyMetadata("Name", OnValidateLabel));
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(VALLAREX.DiagnosticLayer.Measurement.SignalStates), typeof(GearRangeButtonControl), new UIPropertyMetadata(VALLAREX.DiagnosticLayer.Measurement.SignalStates.Deactivated));
        static GearRangeButtonControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GearRangeButtonControl), new FrameworkPropertyMetadata(typeof(GearRangeButtonControl)));
        }

        public GearRangeButtonControl()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Runs whenever Label changes. It trims Label and cuts it to its first character, so
        /// "  Drive" becomes "D". A null Label would throw here.
        /// </summary>
        private static void OnValidateLabel(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GearRangeButtonControl tControl = d as GearRangeButtonControl;
            if (tControl == null)
            {
                return;
            }
            // Assigning Label here re-enters this callback; the nested pass sees an already
            // trimmed value, and the recursion stops once a one-character value causes no further
            // change.
            tControl.Label = tControl.Label.Trim();
            if (tControl.Label.Length > 1)
                tControl.Label = tControl.Label.Substring(0, 1);
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public VALLAREX.DiagnosticLayer.Measurement.SignalStates State
        {
            get { return (VALLAREX.DiagnosticLayer.Measurement.SignalStates)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }
    }

}
