/*
 * Computes a speed in km/h and mph for a WPF calculator view from Nnenn, Rdyn, the axle ratio, and
 * the Diff and Angle selections. DIWAVmaxCalculatorLogic keeps each typed input as a string
 * dependency property. That property's change callback parses the text, checks it against
 * exclusive limits, stores it in a private numeric field or falls back to a default, and then
 * calls Calculate to rewrite Resultkmh and Resultmph. Diff and Angle are enum selections that set
 * a multiplier and a divisor. The DIWAVmaxCalculator control feeds a chosen tyre into Rdyn of its
 * "CalculatorLogic" resource.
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
    /// Calculate reads only the private fields, and those change only through the callbacks.
    /// Despite the prefix, iIAxle and iRdyn are doubles while iNenn is an int.
    /// </summary>
    public class DIWAVmaxCalculatorLogic : UIElement
    {
        // Values for input fields

        public Dictionary<String, String> Tyres
        {
            // Maps each data source item's Value to its Info, filled once in the constructor;
            // replacing the dictionary causes no recalculation.
            get { return (Dictionary<String, String>)GetValue(TyresProperty); }
            set { SetValue(TyresProperty, value); }
        }

        /// <summary>
        /// Kept only when strictly between 3 and 9; anything else, including unparseable text,
        /// becomes 5.866 and is written back as text.
        /// </summary>
        public String Iaxle
        {
            get { return (String)GetValue(IaxleProperty); }
            set { SetValue(IaxleProperty, value); }
        }

        /// <summary>
        /// Kept only when strictly between 0.300 and 0.999, otherwise 0.466; tyre selections in the
        /// control arrive here too.
        /// </summary>
        public String Rdyn
        {
            get { return (String)GetValue(RdynProperty); }
            set { SetValue(RdynProperty, value); }
        }

        /// <summary>
        /// Parsed with Convert.ToInt32, so text such as "2500.5" throws and resets to 2000; whole
        /// numbers are kept only when strictly between 1000 and 4000.
        /// </summary>
        public String Nnenn
        {
            get { return (String)GetValue(NnennProperty); }
            set { SetValue(NnennProperty, value); }
        }

        //Actual results
        public String Resultmph
        {
            // Output only: Calculate writes at most one decimal here, and its change callback
            // ignores the change.
            get { return (String)GetValue(ResultmphProperty); }
            set { SetValue(ResultmphProperty, value); }
        }


        public String Resultkmh
        {
            get { return (String)GetValue(ResultkmhProperty); }
            set { SetValue(ResultkmhProperty, value); }
        }

        /// <summary>
        /// Sets the fDiff multiplier. The constructor never assigns it, so fDiff keeps its initial
        /// 1.43 until Diff first changes.
        /// </summary>
        public DIWADifferential Diff
        {
            get { return (DIWADifferential)GetValue(DiffProperty); }
            set { SetValue(DiffProperty, value); }
        }

        /// <summary>
        /// The constructor never assigns it, so fIAngle stays 1 until the first change.
        /// </summary>
        public DIWAWinkelTrieb Angle
        {
            get { return (DIWAWinkelTrieb)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// A registered callback fires only when the stored value actually changes, so re-entering
        /// identical text does nothing.
        /// </summary>
        public static readonly DependencyProperty RdynProperty = DependencyProperty.Register(
            "Rdyn", typeof(String), typeof(DIWAVmaxCalculatorLogic),
            new PropertyMetadata(OnRdynValuePropertyChanged));

        public static readonly DependencyProperty IaxleProperty = DependencyProperty.Register(
            "Iaxle", typeof(String), typeof(DIWAVmaxCalculatorLogic),
            new PropertyMetadata(OnIaxlePropertyChanged));

        public static readonly DependencyProperty NnennProperty = DependencyProperty.Register(
            "Nnenn", typeof(String), typeof(DIWAVmaxCalculatorLogic),
            new PropertyMetadata(OnNnennPropertyChanged));

        public static readonly DependencyProperty ResultkmhProperty = DependencyProperty.Register(
            "Resultkmh", typeof(String), typeof(DIWAVmaxCalculatorLogic),
            new PropertyMetadata(OnResultkmhPropertyChanged));

        public static readonly DependencyProperty ResultmphProperty = DependencyProperty.Register(
        "Resultmph", typeof(String), typeof(DIWAVmaxCalculatorLogic),
        new PropertyMetadata(OnResultmphPropertyChanged));

        public static readonly DependencyProperty DiffProperty = DependencyProperty.Register(
            "Diff", typeof(DIWADifferential), typeof(DIWAVmaxCalculatorLogic),
            new PropertyMetadata(OnDiffPropertyChanged));

        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle", typeof(DIWAWinkelTrieb), typeof(DIWAVmaxCalculatorLogic),
            new PropertyMetadata(OnAnglePropertyChanged));

        public static readonly DependencyProperty TyresProperty = DependencyProperty.Register(
            "Tyres", typeof(Dictionary<String, String>), typeof(DIWAVmaxCalculatorLogic),
            new PropertyMetadata(OnTyresPropertyChanged));

        // Minimum and Maximum values of input fields
        double iIAxleDefault = 5.866;
        /// <summary>
        /// Working values start at their defaults. Initializers run before the constructor body, so
        /// the limits are set when the constructor's assignments trigger validation.
        /// </summary>
        double iIAxle = 5.866;
        double iIAxleMin = 3;
        double iIAxleMax = 9;

        double iRdynDefault = 0.466;
        double iRdyn = 0.466;
        double iRdynMin = 0.300;
        double iRdynMax = 0.999;

        /// <summary>
        /// The int bounds and default for Nnenn, checked in OnNnennPropertyChanged.
        /// </summary>
        int iNennDefault = 2000;
        int iNenn = 2000;
        int iNennMin = 1000;
        int iNennMax = 4000;

        /// <summary>
        /// In Calculate, fIAngle divides the result and fDiff multiplies it. The initial 1.43
        /// equals the factor that gears_4_diff3 selects.
        /// </summary>
        double fIAngle = 1;
        double fDiff = 1.43;

        public static void OnTyresPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Nothing to do here
        }

        /// <summary>
        /// Each assignment runs its callback and then Calculate, so both results are filled after
        /// construction with the initial factors.
        /// </summary>
        public DIWAVmaxCalculatorLogic()
        {
            Rdyn = iRdyn.ToString();
            Iaxle = iIAxle.ToString();
            Nnenn = iNenn.ToString();

            // Tyres is assigned before the lookup, so a swallowed failure part way leaves a
            // partial or empty dictionary.
            try
            {
                Tyres = new Dictionary<String, String>();
                ServiceDataSourcesManager SDM = new VALLAREX.DiagnosticLayer.ServiceData.ServiceDataSourcesManager();
                ServiceDataSources SDS = SDM.GetSources();
                foreach (String s in SDS.TyresDict.Keys)
                {
                    foreach (DataSourceItem DSI in SDS.TyresDict[s])
                    {
                        // Values already present are skipped, so across all source groups the
                        // first Info for a value wins.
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
                // Parsing follows the current culture's decimal separator, matching the ToString
                // used for the default text.
                double iNewValue = Convert.ToDouble(newValue);
                // A rejected value writes the default back into Rdyn, which re-enters this
                // callback, passes the check and recalculates; the outer call then recalculates
                // once more.
                if ((((DIWAVmaxCalculatorLogic)d).iRdynMin < iNewValue) && (((DIWAVmaxCalculatorLogic)d).iRdynMax > iNewValue))
                {
                    ((DIWAVmaxCalculatorLogic)d).iRdyn = iNewValue;
                }
                else
                {
                    ((DIWAVmaxCalculatorLogic)d).iRdyn = ((DIWAVmaxCalculatorLogic)d).iRdynDefault;
                    ((DIWAVmaxCalculatorLogic)d).Rdyn = ((DIWAVmaxCalculatorLogic)d).iRdynDefault.ToString();
                }
            }
            catch
            {
                ((DIWAVmaxCalculatorLogic)d).iRdyn = ((DIWAVmaxCalculatorLogic)d).iRdynDefault;
                ((DIWAVmaxCalculatorLogic)d).Rdyn = ((DIWAVmaxCalculatorLogic)d).iRdynDefault.ToString();
            }
            ((DIWAVmaxCalculatorLogic)d).Calculate();
        }

        public static void OnIaxlePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string newValue = (string)e.NewValue;
            try
            {
                double iNewValue = Convert.ToDouble(newValue);
                // Exclusive bounds: 3 itself is rejected and becomes 5.866, while 3.01 is kept.
                if ((((DIWAVmaxCalculatorLogic)d).iIAxleMin < iNewValue) && (((DIWAVmaxCalculatorLogic)d).iIAxleMax > iNewValue))
                {
                    ((DIWAVmaxCalculatorLogic)d).iIAxle = iNewValue;
                }
                else
                {
                    ((DIWAVmaxCalculatorLogic)d).iIAxle = ((DIWAVmaxCalculatorLogic)d).iIAxleDefault;
                    ((DIWAVmaxCalculatorLogic)d).Iaxle = ((DIWAVmaxCalculatorLogic)d).iIAxleDefault.ToString();
                }
            }
            catch
            {
                ((DIWAVmaxCalculatorLogic)d).iIAxle = ((DIWAVmaxCalculatorLogic)d).iIAxleDefault;
                ((DIWAVmaxCalculatorLogic)d).Iaxle = ((DIWAVmaxCalculatorLogic)d).iIAxleDefault.ToString();
            }
            ((DIWAVmaxCalculatorLogic)d).Calculate();
        }

        public static void OnNnennPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string newValue = (string)e.NewValue;
            try
            {
                // Non-integer or out-of-range text throws here, and the catch resets both the
                // field and the text to 2000.
                int iNewValue = Convert.ToInt32(newValue);
                // For example, exactly 1000 or 4000 is replaced by 2000, while 1001 is kept.
                if ((((DIWAVmaxCalculatorLogic)d).iNennMin < iNewValue) && (((DIWAVmaxCalculatorLogic)d).iNennMax > iNewValue))
                {
                    ((DIWAVmaxCalculatorLogic)d).iNenn = iNewValue;
                }
                else
                {
                    ((DIWAVmaxCalculatorLogic)d).iNenn = ((DIWAVmaxCalculatorLogic)d).iNennDefault;
                    ((DIWAVmaxCalculatorLogic)d).Nnenn = ((DIWAVmaxCalculatorLogic)d).iNennDefault.ToString();
                }
            }
            catch
            {
                ((DIWAVmaxCalculatorLogic)d).iNenn = ((DIWAVmaxCalculatorLogic)d).iNennDefault;
                ((DIWAVmaxCalculatorLogic)d).Nnenn = ((DIWAVmaxCalculatorLogic)d).iNennDefault.ToString();
            }
            ((DIWAVmaxCalculatorLogic)d).Calculate();
        }



        /// <summary>
        /// Result properties are outputs only, so their callbacks ignore changes.
        /// </summary>
        public static void OnResultkmhPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Nothing to do here
        }

        public static void OnResultmphPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Nothing to do here
        }

        public static void OnDiffPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Exactly two members get their own factor. Every other member gets 1, which removes
            // the multiplier.
            if ((DIWADifferential)e.NewValue == DIWADifferential.gears_4_diff3) ((DIWAVmaxCalculatorLogic)d).fDiff = 1.43;
            else if ((DIWADifferential)e.NewValue == DIWADifferential.gears_4_diff4) ((DIWAVmaxCalculatorLogic)d).fDiff = 1.36;
            else ((DIWAVmaxCalculatorLogic)d).fDiff = 1;
            ((DIWAVmaxCalculatorLogic)d).Calculate();
        }

        /// <summary>
        /// Resets the factor to 1 first so an unlisted member clears an earlier correction; at most
        /// one comparison below can match.
        /// </summary>
        public static void OnAnglePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DIWAVmaxCalculatorLogic)d).fIAngle = 1;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W16) ((DIWAVmaxCalculatorLogic)d).fIAngle = 0.958;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W17) ((DIWAVmaxCalculatorLogic)d).fIAngle = 0.958;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W18) ((DIWAVmaxCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W19) ((DIWAVmaxCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W20) ((DIWAVmaxCalculatorLogic)d).fIAngle = 1.007;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W21) ((DIWAVmaxCalculatorLogic)d).fIAngle = 0.987;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W22) ((DIWAVmaxCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W50) ((DIWAVmaxCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W51) ((DIWAVmaxCalculatorLogic)d).fIAngle = 0.987;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W52) ((DIWAVmaxCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W53) ((DIWAVmaxCalculatorLogic)d).fIAngle = 0.952;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W54) ((DIWAVmaxCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W56) ((DIWAVmaxCalculatorLogic)d).fIAngle = 1.087;
            ((DIWAVmaxCalculatorLogic)d).Calculate();
        }
        private void Calculate()
        {
            // For example, 0.377·2000·1.43·0.466/(5.866·1) ≈ 85.65. A larger Nnenn, Rdyn or fDiff
            // raises the result, while a larger axle ratio or angle factor lowers it.
            double fValue = 0.377 * iNenn * fDiff * iRdyn / (iIAxle * fIAngle);
            // The custom format ".#" rounds to one decimal, uses the current culture's separator
            // and writes no leading zero: 85.65 gives "85.7", and 0.5 gives ".5".
            Resultkmh = fValue.ToString(".#");
            // Miles per hour come from the unrounded km/h value divided by 1.609344: 85.65 gives
            // 53.22, shown as "53.2".
            Resultmph = (fValue / 1.609344).ToString(".#");
        }
    }

    /// <summary>
    /// Interaction logic for DIWAVmaxCalculator.xaml
    /// </summary>
    public partial class DIWAVmaxCalculator : UserControl
    {
        public DIWAVmaxCalculator()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Sends the combo box's SelectedValue as text into Rdyn of the "CalculatorLogic" resource,
        /// so the selection is range-checked and triggers a recalculation.
        /// </summary>
        private void TyreSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // All failures are swallowed and leave Rdyn unchanged. These include a null
            // SelectedValue when nothing is selected, a missing resource, and a sender that isn't
            // a ComboBox.
            try
            {
                (this.FindResource("CalculatorLogic") as DIWAVmaxCalculatorLogic).Rdyn = (sender as ComboBox).SelectedValue.ToString();
            }
            catch
            {

            }
        }
    }
}
