/*
 * Computes an axle ratio from three text inputs (Rdyn, Nnenn, and speed given in km/h or mph) and
 * two enum selections, all exposed as dependency properties for binding. Each text callback parses
 * the new value and keeps it only when it lies strictly inside its min/max range. Otherwise it
 * writes the default back into both the private field and the property, which re-enters the same
 * callback. The two enum callbacks map their selection to a factor. Every text and enum callback
 * ends by calling Calculate, which reads only the private fields and writes the formatted Result,
 * so the fields, not the texts, hold the values in use.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace DorveLia
{
    public class DIWAIaxleCalculatorLogic: UIElement
    {
        /// <summary>
        /// Speed in km/h that Calculate divides by. The Min and Max fields bound it exclusively, so
        /// 30 and 140 themselves are rejected and replaced by the default 85.
        /// </summary>
        private double iVmax = 85;

        private double iVmaxMin = 30;

        private double iVmaxMax = 140;

        private double iVmaxDefault = 85;

        /// <summary>
        /// Value used for Rdyn in Calculate. It is accepted only strictly between 0.300 and 0.999
        /// and is otherwise reset to 0.466.
        /// </summary>
        private double iRdynDefault = 0.466;

        private double iRdyn = 0.466;

        private double iRdynMin = 0.300;

        private double iRdynMax = 0.999;

        /// <summary>
        /// Integer input for Nnenn, accepted only strictly between 1000 and 4000. Text that is not
        /// a whole number, or that lies outside this range, falls back to 2000.
        /// </summary>
        private int iNennDefault = 2000;

        private int iNenn = 2000;

        private int iNennMin = 1000;

        private int iNennMax = 4000;

        /// <summary>
        /// Factor set from the Angle selection. It stays 1.0 for any value that
        /// OnAnglePropertyChanged does not list.
        /// </summary>
        private double fIAngle = 1.0;

        /// <summary>
        /// Factor set from the Diff selection. It starts at 1.43, the value for gears_4_diff3,
        /// until Diff is first set.
        /// </summary>
        private double fDiff = 1.43;

        
        /// <summary>
        /// Tyre choices filled by the constructor. Each key is a data source item's Value and each
        /// entry is that item's Info; the change callback does nothing.
        /// </summary>
        public Dictionary<string,string> Tyres
        {
            get { return (Dictionary<string,string>)GetValue(TyresProperty); }
            set { SetValue(TyresProperty, value); }
        }

        public string VmaxKmh
        {
            get { return (string)GetValue(VmaxKmhProperty); }
            set { SetValue(VmaxKmhProperty, value); }
        }

        public string VmaxMi
        {
            get { return (string)GetValue(VmaxMiProperty); }
            set { SetValue(VmaxMiProperty, value); }
        }

        public string Rdyn
        {
            get { return (string)GetValue(RdynProperty); }
            set { SetValue(RdynProperty, value); }
        }
        public string Nnenn
        {
            get { return (string)GetValue(NnennProperty); }
            set { SetValue(NnennProperty, value); }
        }
        /// <summary>
        /// Output only. Calculate writes it after every accepted or reset input, and its change
        /// callback does nothing.
        /// </summary>
        public string Result
        {
            get { return (string)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        public DIWADifferential Diff
        {
            get { return (DIWADifferential)GetValue(DiffProperty); }
            set { SetValue(DiffProperty, value); }
        }

        public DIWAWinkelTrieb Angle
        {
            get { return (DIWAWinkelTrieb)GetValue(AngleProperty); } 
            set { SetValue(AngleProperty, value); }
        }

        public static readonly DependencyProperty RdynProperty = 
                DependencyProperty.Register("Rdyn", typeof(string), typeof(DIWAIaxleCalculatorLogic),
                new PropertyMetadata(new PropertyChangedCallback(OnRdynValuePropertyChanged)));

        public static readonly DependencyProperty VmaxKmhProperty =
                DependencyProperty.Register("VmaxKmh", typeof(string), typeof(DIWAIaxleCalculatorLogic),
                new PropertyMetadata(new PropertyChangedCallback(OnVmaxKmhPropertyChanged)));

        public static readonly DependencyProperty VmaxMiProperty =
                DependencyProperty.Register("VmaxMi", typeof(string), typeof(DIWAIaxleCalculatorLogic),
                new PropertyMetadata(new PropertyChangedCallback(OnVmaxMiPropertyChanged)));

        public static readonly DependencyProperty NnennProperty =
                DependencyProperty.Register("Nnenn", typeof(string), typeof(DIWAIaxleCalculatorLogic),
                new PropertyMetadata(new PropertyChangedCallback(OnNnennPropertyChanged)));
       
        public static readonly DependencyProperty ResultProperty =
                DependencyProperty.Register("Result", typeof(string), typeof(DIWAIaxleCalculatorLogic),
                new PropertyMetadata(new PropertyChangedCallback(OnResultPropertyChanged)));

        public static readonly DependencyProperty DiffProperty =
                DependencyProperty.Register("Diff", typeof(DIWADifferential), typeof(DIWAIaxleCalculatorLogic),
                new PropertyMetadata(new PropertyChangedCallback(OnDiffPropertyChanged)));

        public static readonly DependencyProperty AngleProperty =
                DependencyProperty.Register("Angle", typeof(DIWAWinkelTrieb), typeof(DIWAIaxleCalculatorLogic),
                new PropertyMetadata(new PropertyChangedCallback(OnAnglePropertyChanged)));
        
        public static readonly DependencyProperty TyresProperty =
                DependencyProperty.Register("Tyres", typeof(Dictionary<string,string>), typeof(DIWAIaxleCalculatorLogic),
                new PropertyMetadata(new PropertyChangedCallback(OnTyresPropertyChanged)));

        public static void OnTyresPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static void OnRdynValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string sString = (string)e.NewValue;
            try
            {
                double nr = Convert.ToDouble(sString);
                // Bounds are exclusive, so "0.3" fails the test and is replaced by 0.466. Writing
                // the default into Rdyn re-enters this callback with a valid value, which runs
                // Calculate; Calculate then runs again below once the outer call resumes.
                if (((DIWAIaxleCalculatorLogic)d).iRdynMin < nr && ((DIWAIaxleCalculatorLogic)d).iRdynMax > nr)
                {
                    ((DIWAIaxleCalculatorLogic)d).iRdyn = nr;
                }
                else
                {
                    ((DIWAIaxleCalculatorLogic)d).iRdyn = ((DIWAIaxleCalculatorLogic)d).iRdynDefault;
                    ((DIWAIaxleCalculatorLogic)d).Rdyn = ((DIWAIaxleCalculatorLogic)d).iRdynDefault.ToString();
                }
            }
            catch
            {
                ((DIWAIaxleCalculatorLogic)d).iRdyn = ((DIWAIaxleCalculatorLogic)d).iRdynDefault;
                ((DIWAIaxleCalculatorLogic)d).Rdyn = ((DIWAIaxleCalculatorLogic)d).iRdynDefault.ToString();
            }
            ((DIWAIaxleCalculatorLogic)d).Calculate();
        }

        /// <summary>
        /// The km/h and mph properties update each other. The chain stops at the mph side when its
        /// text is the one the current km/h value gives, so a km/h entry is not rounded back.
        /// </summary>
        public static void OnVmaxKmhPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string sString = (string)e.NewValue;
            try
            {
                double nr = Convert.ToDouble(sString);
                if (((DIWAIaxleCalculatorLogic)d).iVmaxMin < nr && ((DIWAIaxleCalculatorLogic)d).iVmaxMax > nr)
                {
                    ((DIWAIaxleCalculatorLogic)d).iVmax = nr;
                    ((DIWAIaxleCalculatorLogic)d).VmaxMi = (nr / 1.609344).ToString(".#");
                }
                else
                {
                    ((DIWAIaxleCalculatorLogic)d).iVmax = ((DIWAIaxleCalculatorLogic)d).iVmaxDefault;
                    ((DIWAIaxleCalculatorLogic)d).VmaxKmh = ((DIWAIaxleCalculatorLogic)d).iVmaxDefault.ToString();
                    ((DIWAIaxleCalculatorLogic)d).VmaxMi = (((DIWAIaxleCalculatorLogic)d).iVmax / 1.609344).ToString(".#");
                }
            }
            catch
            {
                ((DIWAIaxleCalculatorLogic)d).iVmax = ((DIWAIaxleCalculatorLogic)d).iVmaxDefault;
                ((DIWAIaxleCalculatorLogic)d).VmaxKmh = ((DIWAIaxleCalculatorLogic)d).iVmaxDefault.ToString();
                ((DIWAIaxleCalculatorLogic)d).VmaxMi = (((DIWAIaxleCalculatorLogic)d).iVmax / 1.609344).ToString(".#");
            }
            ((DIWAIaxleCalculatorLogic)d).Calculate();
        }

        public static void OnVmaxMiPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string sString = (string)e.NewValue;
            try
            {
                // Worked trace, starting with iVmax 85 and an entry of "60": 60 mph gives 96.56
                // km/h. "52.8" differs from "60", so iVmax becomes 96.56 and VmaxKmh becomes
                // "96.6". That re-enters the km/h callback, which stores the rounded 96.6 and sets
                // VmaxMi to "60" (60.02 formatted). Since VmaxMi already holds "60", the chain
                // stops there with iVmax at 96.6.
                double nr = Convert.ToDouble(sString) * 1.609344;
                // The range check runs on the converted km/h value, so the accepted mile range is
                // roughly 18.65 to 86.99, exclusive.
                if (((DIWAIaxleCalculatorLogic)d).iVmaxMin < nr && ((DIWAIaxleCalculatorLogic)d).iVmaxMax > nr)
                {
                    // A mile text that the current km/h value already gives came from the km/h
                    // side, so the km/h text stays as it was entered.
                    if ((((DIWAIaxleCalculatorLogic)d).iVmax / 1.609344).ToString(".#") != sString)
                    {
                        ((DIWAIaxleCalculatorLogic)d).iVmax = nr;
                        ((DIWAIaxleCalculatorLogic)d).VmaxKmh = nr.ToString(".#");
                    }
                }
                else
                {
                    ((DIWAIaxleCalculatorLogic)d).iVmax = ((DIWAIaxleCalculatorLogic)d).iVmaxDefault;
                    ((DIWAIaxleCalculatorLogic)d).VmaxKmh = ((DIWAIaxleCalculatorLogic)d).iVmaxDefault.ToString();
                    ((DIWAIaxleCalculatorLogic)d).VmaxMi = (((DIWAIaxleCalculatorLogic)d).iVmax / 1.609344).ToString(".#");
                }
            }
            catch
            {
                ((DIWAIaxleCalculatorLogic)d).iVmax = ((DIWAIaxleCalculatorLogic)d).iVmaxDefault;
                ((DIWAIaxleCalculatorLogic)d).VmaxKmh = ((DIWAIaxleCalculatorLogic)d).iVmaxDefault.ToString();
                ((DIWAIaxleCalculatorLogic)d).VmaxMi = (((DIWAIaxleCalculatorLogic)d).iVmax / 1.609344).ToString(".#");
            }
            ((DIWAIaxleCalculatorLogic)d).Calculate();
        }

        public static void OnNnennPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string sString = (string)e.NewValue;
            try
            {
                // Convert.ToInt32 accepts whole numbers only. "2000.5" throws, and the catch
                // treats it as a reset to 2000.
                int nr = Convert.ToInt32(sString);
                if (((DIWAIaxleCalculatorLogic)d).iNennMin < nr && ((DIWAIaxleCalculatorLogic)d).iNennMax > nr)
                {
                    ((DIWAIaxleCalculatorLogic)d).iNenn = nr;
                }
                else
                {
                    ((DIWAIaxleCalculatorLogic)d).iNenn = ((DIWAIaxleCalculatorLogic)d).iNennDefault;
                    ((DIWAIaxleCalculatorLogic)d).Nnenn = ((DIWAIaxleCalculatorLogic)d).iNennDefault.ToString();
                }
            }
            catch
            {
                ((DIWAIaxleCalculatorLogic)d).iNenn = ((DIWAIaxleCalculatorLogic)d).iNennDefault;
                ((DIWAIaxleCalculatorLogic)d).Nnenn = ((DIWAIaxleCalculatorLogic)d).iNennDefault.ToString();
            }
            ((DIWAIaxleCalculatorLogic)d).Calculate();
        }

        public static void OnResultPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static void OnDiffPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only the two listed differentials change the factor. Any other value gives 1.0.
            if ((DIWADifferential)e.NewValue == DIWADifferential.gears_4_diff3) ((DIWAIaxleCalculatorLogic)d).fDiff = 1.43;
            else if ((DIWADifferential)e.NewValue == DIWADifferential.gears_4_diff4) ((DIWAIaxleCalculatorLogic)d).fDiff = 1.36;
            else ((DIWAIaxleCalculatorLogic)d).fDiff = 1.0;
            ((DIWAIaxleCalculatorLogic)d).Calculate();
        }

        public static void OnAnglePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.0;

            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W16) ((DIWAIaxleCalculatorLogic)d).fIAngle = 0.958;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W17) ((DIWAIaxleCalculatorLogic)d).fIAngle = 0.958;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W18) ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W19) ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W20) ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.007;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W21) ((DIWAIaxleCalculatorLogic)d).fIAngle = 0.987;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W22) ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W50) ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W51) ((DIWAIaxleCalculatorLogic)d).fIAngle = 0.987;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W52) ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.002;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W53) ((DIWAIaxleCalculatorLogic)d).fIAngle = 0.952;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W54) ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.087;
            if ((DIWAWinkelTrieb)e.NewValue == DIWAWinkelTrieb.W56) ((DIWAIaxleCalculatorLogic)d).fIAngle = 1.087;

            ((DIWAIaxleCalculatorLogic)d).Calculate();
        }

        public DIWAIaxleCalculatorLogic()
        {
            // The properties start as null, so each assignment fires its change callback and these
            // lines run Calculate several times. Result already holds the default ratio when the
            // constructor ends.
            Rdyn = iRdyn.ToString();
            VmaxKmh = iVmax.ToString();
            // VmaxKmh's callback has already set this same text, so this assignment changes
            // nothing and fires no callback.
            VmaxMi = (iVmax / 1.609344).ToString(".#");
            Nnenn = iNenn.ToString();
            // Tyres is assigned before the service lookup. A failure part way through leaves it
            // holding whatever entries were added so far, and the exception is swallowed.
            try
            {
                Tyres = new Dictionary<string, string>();
                VALLAREX.DiagnosticLayer.ServiceData.ServiceDataSourcesManager serviceDataSourcesManager = new VALLAREX.DiagnosticLayer.ServiceData.ServiceDataSourcesManager();
                VALLAREX.DiagnosticLayer.ServiceData.ServiceDataSources sources = serviceDataSourcesManager.GetSources();
                foreach (string tyreKey in sources.TyresDict.Keys)
                {
                    foreach (VALLAREX.DiagnosticLayer.ServiceData.DataSourceItem item in sources.TyresDict[tyreKey])
                    {
                        // When several sources or lists hold the same item value, the first Info
                        // seen is kept and later ones are skipped.
                        if ( !Tyres.ContainsKey(item.Value) ) Tyres.Add(item.Value, item.Info);
                    }
                }
            }
            catch { }
        }

        private void Calculate()
        {
            // Worked example with the defaults: 0.377 * 2000 * 1.43 * 0.466 / (85 * 1.0) = 502.44
            // / 85, shown as "5.911". The ".###" format drops trailing zeros and the leading zero,
            // so a result of 0.5 would show as ".5".
            double iVIaxle = 0.377 * iNenn * fDiff * iRdyn / (iVmax * fIAngle);
            Result = iVIaxle.ToString(".###");
        }

    }
}
