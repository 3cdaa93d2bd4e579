/*
 * Converts a count of wheel revolutions into a distance for a WPF calculator view.
 * DIWAMileageCalculatorLogic holds its inputs as string dependency properties. Each input's change
 * callback parses the text and range-checks it into a private numeric field, then calls Calculate,
 * which rewrites the Resultkm and Resultmi strings. When text is rejected, the callback writes the
 * default back into the property, and that write re-enters the same callback before the outer call
 * finishes. The constructor seeds the inputs and fills the Tyres lookup, and the
 * DIWAMileageCalculator control forwards a picked tyre into Rdyn of its "CalculatorLogic"
 * resource.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using VALLAREX.DiagnosticLayer;
using VALLAREX.DiagnosticLayer.ServiceData;


namespace DorveLia
{
    /// <summary>
    /// Derives from UIElement to get GetValue/SetValue for the dependency properties. The string
    /// properties hold the bound text, while Calculate reads only the private fields below, so the
    /// two stay in step only through the change callbacks.
    /// </summary>
    public class DIWAMileageCalculatorLogic : UIElement
    {
        // Values for input fields
        public Dictionary<String, String> Tyres
        {
            // Maps each data source item's Value to its Info, filled once in the constructor; its
            // change callback does nothing, so assigning a new dictionary causes no recalculation.
            get { return (Dictionary<String, String>)GetValue(TyresProperty); }
            set { SetValue(TyresProperty, value); }
        }

        /// <summary>
        /// Parsed as a whole number with no range limits, unlike the other inputs; text that fails
        /// to parse resets both the field and this property to "0".
        /// </summary>
        public String NumberOfRevolutions
        {
            get { return (String)GetValue(NumberOfRevolutionsProperty); }
            set { SetValue(NumberOfRevolutionsProperty, value); }
        }

        /// <summary>
        /// Kept only when strictly between 3 and 9; an exact 3 or 9, any other out-of-range value
        /// or unparseable text falls back to 5.866, and this text is rewritten to that default.
        /// </summary>
        public String Iaxle
        {
            get { return (String)GetValue(IaxleProperty); }
            set { SetValue(IaxleProperty, value); }
        }

        /// <summary>
        /// Kept only when strictly between 0.300 and 0.999, otherwise it falls back to 0.466; a
        /// tyre selection in the control also writes here and passes through the same check.
        /// </summary>
        public String Rdyn
        {
            get { return (String)GetValue(RdynProperty); }
            set { SetValue(RdynProperty, value); }
        }

        //Actual results
        public String Resultmi
        {
            // Output only: Calculate writes a whole number of miles here, and its change callback
            // ignores the change.
            get { return (String)GetValue(ResultmiProperty); }
            set { SetValue(ResultmiProperty, value); }
        }


        public String Resultkm
        {
            get { return (String)GetValue(ResultkmProperty); }
            set { SetValue(ResultkmProperty, value); }
        }

        /// <summary>
        /// Chooses the fIAngle divisor in OnAnglePropertyChanged; any member not listed there gives
        /// a factor of 1.
        /// </summary>
        public DIWAWinkelTrieb Angle
        {
            get { return (DIWAWinkelTrieb)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// A registered callback fires only when the stored value actually changes, so assigning
        /// the same text again neither revalidates nor recalculates.
        /// </summary>
        public static readonly DependencyProperty RdynProperty = DependencyProperty.Register(
            "Rdyn", typeof(String), typeof(DIWAMileageCalculatorLogic),
            new PropertyMetadata(OnRdynValuePropertyChanged));

        public static readonly DependencyProperty IaxleProperty = DependencyProperty.Register(
            "Iaxle", typeof(String), typeof(DIWAMileageCalculatorLogic),
            new PropertyMetadata(OnIaxlePropertyChanged));

        public static readonly DependencyProperty NumberOfRevolutionsProperty = DependencyProperty.Register(
            "NumberOfRevolutions", typeof(String), typeof(DIWAMileageCalculatorLogic),
            new PropertyMetadata(OnNumberOfRevolutionsPropertyChanged));

        public static readonly DependencyProperty ResultkmProperty = DependencyProperty.Register(
            "Resultkm", typeof(String), typeof(DIWAMileageCalculatorLogic),
            new PropertyMetadata(OnResultkmPropertyChanged));

        public static readonly DependencyProperty ResultmiProperty = DependencyProperty.Register(
        "Resultmi", typeof(String), typeof(DIWAMileageCalculatorLogic),
        new PropertyMetadata(OnResultmiPropertyChanged));

        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle", typeof(DIWAWinkelTrieb), typeof(DIWAMileageCalculatorLogic),
            new PropertyMetadata(OnAnglePropertyChanged));

        public static readonly DependencyProperty TyresProperty = DependencyProperty.Register(
        "Tyres", typeof(Dictionary<String, String>), typeof(DIWAMileageCalculatorLogic),
        new PropertyMetadata(OnTyresPropertyChanged));

        // Minimum and Maximum values of input fields
        double fIAxleDefault = 5.866;
        /// <summary>
        /// The working values start equal to their defaults. Field initializers run before the
        /// constructor body, so the limits are already set when the constructor's assignments
        /// trigger validation.
        /// </summary>
        double fIAxle = 5.866;
        double fIAxleMin = 3;
        double iIAxleMax = 9;

        double fRdynDefault = 0.466;
        double fRdyn = 0.466;
        double fRdynMin = 0.300;
        double fRdynMax = 0.999;

        /// <summary>
        /// Holds no bounds; any long that parses is used directly in Calculate.
        /// </summary>
        long iNumberOfRevolutions = 0;

        /// <summary>
        /// Divisor applied with the axle ratio in Calculate; 1 leaves the result unchanged.
        /// </summary>
        double fIAngle = 1;

        public static void OnTyresPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Nothing to do here
        }

        /// <summary>
        /// Each assignment below runs its change callback, which calls Calculate, so the results
        /// are filled before any user input.
        /// </summary>
        public DIWAMileageCalculatorLogic()
        {
            Rdyn = fRdyn.ToString();
            Iaxle = fIAxle.ToString();
            NumberOfRevolutions = "0";
            Angle = DIWAWinkelTrieb.no_angle_drive;

            // Tyres is assigned an empty dictionary before the sources are read, so a swallowed
            // failure part way leaves only the entries added so far, possibly none.
            try
            {
                Tyres = new Dictionary<String, String>();
                ServiceDataSourcesManager SDM = new VALLAREX.DiagnosticLayer.ServiceData.ServiceDataSourcesManager();
                ServiceDataSources SDS = SDM.GetSources();
                foreach (String s in SDS.TyresDict.Keys)
                {
                    foreach (DataSourceItem DSI in SDS.TyresDict[s])
                    {
                        // An item whose Value is already a key is skipped, so across all source
                        // groups the first Info seen for a value wins.
                        if (!Tyres.ContainsKey(DSI.Value)) Tyres.Add(DSI.Value, DSI.Info);
                    }
                }
            }
            catch
            {

            }
        }

        public static void OnRdynValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string newValue = (string)e.NewValue;
            try
            {
                double iNewValue = Convert.ToDouble(newValue);
                // Both bounds are exclusive. A rejected value writes the default text back into
                // Rdyn, which re-enters this callback, passes the check and recalculates; the
                // outer call then runs Calculate again with the same values.
                if ((((DIWAMileageCalculatorLogic)d).fRdynMin < iNewValue) && (((DIWAMileageCalculatorLogic)d).fRdynMax > iNewValue))
                {
                    ((DIWAMileageCalculatorLogic)d).fRdyn = iNewValue;
                }
                else
                {
                    ((DIWAMileageCalculatorLogic)d).fRdyn = ((DIWAMileageCalculatorLogic)d).fRdynDefault;
                    ((DIWAMileageCalculatorLogic)d).Rdyn = ((DIWAMileageCalculatorLogic)d).fRdynDefault.ToString();
                }
            }
            catch
            {
                ((DIWAMileageCalculatorLogic)d).fRdyn = ((DIWAMileageCalculatorLogic)d).fRdynDefault;
                ((DIWAMileageCalculatorLogic)d).Rdyn = ((DIWAMileageCalculatorLogic)d).fRdynDefault.ToString();
            }
            ((DIWAMileageCalculatorLogic)d).Calculate();
        }

        public static void OnNumberOfRevolutionsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string newValue = (string)e.NewValue;
            try
            {
                // Text with a decimal point, non-numeric text, or a value beyond the long range
                // throws, and the catch resets the count to 0.
                long iNewValue = Convert.ToInt64(newValue);
                ((DIWAMileageCalculatorLogic)d).iNumberOfRevolutions = iNewValue;
            }
            catch
            {
                ((DIWAMileageCalculatorLogic)d).iNumberOfRevolutions = 0;
                ((DIWAMileageCalculatorLogic)d).NumberOfRevolutions = "0";
            }
            ((DIWAMileageCalculatorLogic)d).Calculate();
        }

        public static void OnIaxlePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string newValue = (string)e.NewValue;
            try
            {
                double iNewValue = Convert.ToDouble(newValue);
                // With exclusive bounds, 8.99 is kept while 9 is replaced by 5.866.
                if ( (((DIWAMileageCalculatorLogic)d).fIAxleMin < iNewValue) && (((DIWAMileageCalculatorLogic)d).iIAxleMax > iNewValue))
                {
                    ((DIWAMileageCalculatorLogic)d).fIAxle = iNewValue;
                }
                else
                {
                    ((DIWAMileageCalculatorLogic)d).fIAxle = ((DIWAMileageCalculatorLogic)d).fIAxleDefault;
                    ((DIWAMileageCalculatorLogic)d).Iaxle = ((DIWAMileageCalculatorLogic)d).fIAxleDefault.ToString();
                }
            }
            catch
            {
                ((DIWAMileageCalculatorLogic)d).fIAxle = ((DIWAMileageCalculatorLogic)d).fIAxleDefault;
                ((DIWAMileageCalculatorLogic)d).Iaxle = ((DIWAMileageCalculatorLogic)d).fIAxleDefault.ToString();
            }
            ((DIWAMileageCalculatorLogic)d).Calculate();
        }

        /// <summary>
        /// Result properties are outputs only, so their callbacks ignore changes.
        /// </summary>
        public static void OnResultkmPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Nothing to do here
        }

        public static void OnResultmiPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Nothing to do here
        }

        /// <summary>
        /// Resets the factor to 1 first so that an unlisted member clears any earlier correction.
        /// Each test compares against a different member, so at most one of them matches.
        /// </summary>
        public static void OnAnglePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DIWAMileageCalculatorLogic)d).fIAngle = 1;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W16) ((DIWAMileageCalculatorLogic)d).fIAngle = 0.958;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W17) ((DIWAMileageCalculatorLogic)d).fIAngle = 0.958;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W18) ((DIWAMileageCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W19) ((DIWAMileageCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W20) ((DIWAMileageCalculatorLogic)d).fIAngle = 1.007;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W21) ((DIWAMileageCalculatorLogic)d).fIAngle = 0.987;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W22) ((DIWAMileageCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W50) ((DIWAMileageCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W51) ((DIWAMileageCalculatorLogic)d).fIAngle = 0.987;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W52) ((DIWAMileageCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W53) ((DIWAMileageCalculatorLogic)d).fIAngle = 0.952;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W54) ((DIWAMileageCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W56) ((DIWAMileageCalculatorLogic)d).fIAngle = 1.087;
            ((DIWAMileageCalculatorLogic)d).Calculate();
        }
        private void Calculate()
        {
            // Multiplies 2π·Rdyn by the revolutions, divides by the axle ratio times the angle
            // factor, then by 1000. For example, 1,000,000 revolutions with 0.466, 5.866 and
            // factor 1 give about 499.14.
            double fValue = 2 * Math.PI * iNumberOfRevolutions * fRdyn / (fIAxle * fIAngle) / 1000;
            // The cast truncates toward zero instead of rounding, so both 499.14 and 499.99 show
            // "499".
            Resultkm = ((Int64)fValue).ToString();
            // Miles come from the unrounded kilometre value divided by 1.609344 km per mile, then
            // truncated: 499.14 gives 310.15, shown as "310".
            Resultmi = ((Int64)(fValue / 1.609344)).ToString();
        }
    }


    /// <summary>
    /// Interaction logic for DIWAMileageCalculator.xaml
    /// </summary>
    public partial class DIWAMileageCalculator : UserControl
    {
        public DIWAMileageCalculator()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Passes the combo box's SelectedValue as text into Rdyn of the "CalculatorLogic"
        /// resource, so a selection gets the same range check as typed input and triggers a
        /// recalculation.
        /// </summary>
        private void TyreSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // All failures are swallowed and leave Rdyn unchanged. These include a null
            // SelectedValue when nothing is selected, a missing resource, and a sender that isn't
            // a ComboBox.
            try
            {
                (this.FindResource("CalculatorLogic") as DIWAMileageCalculatorLogic).Rdyn = (sender as ComboBox).SelectedValue.ToString();
            }
            catch
            {

            }
        }
    }
}
