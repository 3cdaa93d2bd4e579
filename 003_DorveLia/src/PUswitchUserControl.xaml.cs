/*
 * Shows a switch position as one of three visual states. Every change of the PUswitchPosition
 * dependency property goes through OnStateChanged, which fades the ON and OFF elements in or out
 * and writes "n.a." into a text block when neither applies. The constructor sets the starting
 * state after InitializeComponent, because the callback uses named XAML elements.
 */
using System.Windows;
using System.Windows.Controls;

using VALLAREX.DiagnosticLayer.Measurement.ISO9141;

namespace DorveLia
{
    /// <summary>
    /// Interaction logic for PUswitchUserControl.xaml
    /// </summary>
    public partial class PUswitchUserControl : System.Windows.Controls.UserControl
    {
        public PUswitchUserControl()
        {
            
            InitializeComponent();

            // WPF runs the change callback only when the value actually changes. The property is
            // therefore set to on first, so the next assignment is always a change and draws the
            // notAvailable state whatever the registered default is.
            PUswitchPosition = PUSwitchPositions.on;
            PUswitchPosition = PUSwitchPositions.notAvailable;
        }

        public static readonly DependencyProperty PUswitchPositionProperty = DependencyProperty.Register(
            "PUswitchPosition",
            typeof(PUSwitchPositions),
            typeof(PUswitchUserControl),
            new PropertyMetadata(new PropertyChangedCallback(OnStateChanged)));

        public PUSwitchPositions PUswitchPosition
        {
            get { return (PUSwitchPositions)GetValue(PUswitchPositionProperty); }
            set { SetValue(PUswitchPositionProperty, value); }
        }

        public static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch ((PUSwitchPositions)e.NewValue)
            {
                case PUSwitchPositions.on:
                    ((PUswitchUserControl)d).PUpositionON.Opacity = 1;
                    ((PUswitchUserControl)d).PUpositionOFF.Opacity = 0;
                    ((PUswitchUserControl)d).TXTNotAvailable.Text = "";
                    break;
                case PUSwitchPositions.off:
                    ((PUswitchUserControl)d).PUpositionON.Opacity = 0;
                    ((PUswitchUserControl)d).PUpositionOFF.Opacity = 1;
                    ((PUswitchUserControl)d).TXTNotAvailable.Text = "";
                    break;
                case PUSwitchPositions.notAvailable:
                    ((PUswitchUserControl)d).PUpositionON.Opacity = 0;
                    ((PUswitchUserControl)d).PUpositionOFF.Opacity = 0;
                    ((PUswitchUserControl)d).TXTNotAvailable.Text = "n.a.";
                    break;
                // Any other value, such as an integer cast to the enum, is drawn the same way as
                // notAvailable.
                default:
                    ((PUswitchUserControl)d).PUpositionON.Opacity = 0;
                    ((PUswitchUserControl)d).PUpositionOFF.Opacity = 0;
                    ((PUswitchUserControl)d).TXTNotAvailable.Text = "n.a.";
                    break;
            }
        }
    }
}
