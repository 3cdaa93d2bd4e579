/*
 * Shows an integer measurement as right-aligned text on seven 16-segment character cells that come
 * from the control template, and lights the decimal point of the cell before each separator. Value
 * is divided by DisplayScaling when that is non-zero, then formatted with Digits decimal places.
 * State chooses between that number, a fixed FAULTY text and N.A. OnApplyTemplate must find all
 * seven cells before RenderGauge writes anything. RenderGauge then runs again on every render and
 * on every property change of the control. RenderGauge does not read Label or Unit.
 */
#region Using directives

using VALLAREX.BasicApplicationLayer.IO.Logging;
using VALLAREX.DiagnosticLayer.Measurement;

using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

#endregion Using directives

namespace DorveLia.Measurement
{
    /// <summary>
    /// Each named part must be a Display16SegmentControl. DIGIT1 receives the first character of a
    /// text that fills all seven cells, and DIGIT7 receives the last.
    /// </summary>
    [TemplatePart(Name = "DIGIT1", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT2", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT3", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT4", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT5", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT6", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT7", Type = typeof(Display16SegmentControl))]
	public class DigitalMeterControl : Control
	{	

		#region Constructors
        /// <summary>
        /// Registers the dependency properties once for the type. It also points the default style
        /// key at this type, so WPF applies the theme style that supplies the DIGIT template parts.
        /// </summary>
        static DigitalMeterControl()
        {
            // Value is the raw integer reading. For example, Value 12345 with DisplayScaling 100
            // and Digits 2 is shown as 123.45.
            ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(DigitalMeterControl), new UIPropertyMetadata(0));
            // The default DisplayScaling of 0 means no division, so Value is shown as it is.
            DisplayScalingProperty = DependencyProperty.Register("DisplayScaling", typeof(int), typeof(DigitalMeterControl), new UIPropertyMetadata(0));
            LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(DigitalMeterControl), new UIPropertyMetadata("Label"));
            UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(DigitalMeterControl), new UIPropertyMetadata("Unit"));
            // Because State defaults to not available, a new control shows N.A. until a caller
            // sets State to OK.
            StateProperty = DependencyProperty.Register("State", typeof(MeasurementValueState), typeof(DigitalMeterControl), new UIPropertyMetadata(MeasurementValueState.MEASUREMENT_VALUE_STATE_NOT_AVAILABLE));
            // The registered default of 0 is replaced on every instance, because the instance
            // constructor sets 1 through the clamped setter.
            DigitsProperty = DependencyProperty.Register("Digits", typeof(int), typeof(DigitalMeterControl), new UIPropertyMetadata(0));

            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(DigitalMeterControl), new FrameworkPropertyMetadata(typeof(DigitalMeterControl)));
        }

        public DigitalMeterControl()
        {
            // This sets a local value of one decimal place, which takes precedence over the
            // metadata default of 0.
            Digits = 1;
        }
		#endregion


		#region Templating Related Members

        // Digit segment displays
        private Display16SegmentControl mDIGIT1 = null;
        private Display16SegmentControl mDIGIT2 = null;
        private Display16SegmentControl mDIGIT3 = null;
        private Display16SegmentControl mDIGIT4 = null;
        private Display16SegmentControl mDIGIT5 = null;
        private Display16SegmentControl mDIGIT6 = null;
        private Display16SegmentControl mDIGIT7 = null;

		/// <summary>
		/// Finds the seven cells by name after the template is applied. A missing part leaves its
		/// field null, which makes RenderGauge skip all drawing, and a part of another type makes
		/// the cast throw. Nothing is drawn here, so the cells get their text at the next OnRender
		/// or property change.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

            // OnApplyTemplate runs again whenever the template is replaced, and each run reassigns
            // all seven fields.
            mDIGIT1 = (Display16SegmentControl)this.GetTemplateChild("DIGIT1");
            mDIGIT2 = (Display16SegmentControl)this.GetTemplateChild("DIGIT2");
            mDIGIT3 = (Display16SegmentControl)this.GetTemplateChild("DIGIT3");
            mDIGIT4 = (Display16SegmentControl)this.GetTemplateChild("DIGIT4");
            mDIGIT5 = (Display16SegmentControl)this.GetTemplateChild("DIGIT5");
            mDIGIT6 = (Display16SegmentControl)this.GetTemplateChild("DIGIT6");
            mDIGIT7 = (Display16SegmentControl)this.GetTemplateChild("DIGIT7");

		}
		#endregion

        #region Properties

        public static DependencyProperty ValueProperty;
        public static DependencyProperty DisplayScalingProperty;
        public static DependencyProperty LabelProperty;
        public static DependencyProperty UnitProperty;
        public static readonly DependencyProperty StateProperty;
        public static DependencyProperty DigitsProperty;

        public int Value
        {
            get
            {
                return (int)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public int DisplayScaling
        {
            get
            {
                return (int)GetValue(DisplayScalingProperty);
            }
            set
            {
                SetValue(DisplayScalingProperty, value);
            }
        }

        /// <summary>
        /// RenderGauge does not read Label or Unit; they are only stored as dependency properties.
        /// </summary>
        public string Label
        {
            get
            {
                return (string)GetValue(LabelProperty);
            }
            set
            {
                SetValue(LabelProperty, value);
            }
        }

        public string Unit
        {
            get
            {
                return (string)GetValue(UnitProperty);
            }
            set
            {
                SetValue(UnitProperty, value);
            }
        }

        public MeasurementValueState State
        {
            get
            {
                return (MeasurementValueState)GetValue(StateProperty);
            }
            set
            {
                SetValue(StateProperty, value);
            }
        }

        public int Digits
        {
            get
            {
                return (int)GetValue(DigitsProperty);
            }
            set
            {
                // Only 0 to 3 decimal places are stored, which matches the four format strings in
                // RenderGauge. Any other value, such as 5 or -1, is stored as 1.
                if (value >= 0 && value <= 3)
                {
                    SetValue(DigitsProperty, value);
                }
                else
                {
                    SetValue(DigitsProperty, 1);
                }
            }
        }



        #endregion Properties


		#region Event Handlers

		/// <summary>
		/// The cell contents are rewritten before the base render, so each render pass starts from
		/// the current property values.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			RenderGauge();
			base.OnRender(drawingContext);
		}

		/// <summary>
		/// This runs for every dependency property change on this control, not only for the ones
		/// registered here. Before the template is applied, the null checks in RenderGauge make it
		/// do nothing.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			RenderGauge();
			base.OnPropertyChanged(e);
		}

		#endregion Event Handlers

		#region Render helper methods

		/// <summary>
		/// Works out the text for the current State and writes it cell by cell. It changes only the
		/// cells' Character and Segment_dp_ON and returns nothing.
		/// </summary>
		private void RenderGauge()
		{               

            // The whole rendering is wrapped in a try block, so an exception while formatting or
            // writing a cell does not leave OnRender or OnPropertyChanged.
            try
            {

				// All seven cells must exist; if any one is null, nothing is written.
				if ((mDIGIT1 != null) && (mDIGIT2 != null) && (mDIGIT3 != null) && (mDIGIT4 != null) && (mDIGIT5 != null) && (mDIGIT6 != null) && (mDIGIT7 != null))
				{
                    // Every cell is blanked and every point is switched off first. This way a
                    // shorter new text never leaves characters or points from the previous one.
                    mDIGIT1.Character = ' ';
                    mDIGIT2.Character = ' ';
                    mDIGIT3.Character = ' ';
                    mDIGIT4.Character = ' ';
                    mDIGIT5.Character = ' ';
                    mDIGIT6.Character = ' ';
                    mDIGIT7.Character = ' ';

                    mDIGIT1.Segment_dp_ON = false;
                    mDIGIT2.Segment_dp_ON = false;
                    mDIGIT3.Segment_dp_ON = false;
                    mDIGIT4.Segment_dp_ON = false;
                    mDIGIT5.Segment_dp_ON = false;
                    mDIGIT6.Segment_dp_ON = false;
                    mDIGIT7.Segment_dp_ON = false;

                    // Only the OK state shows a number. Digits 0 to 3 select the formats 0, 0.0,
                    // 0.00 and 0.000, and any other value falls back to the default ToString of
                    // the double.
                    if (this.State == MeasurementValueState.MEASUREMENT_VALUE_STATE_OK)
                    {
                        // Convert numeric value "Value" into a string representation with
                        // with of digits relative point
                        String Str_Value = this.Value.ToString();

                        // Get display value                    
                        double display_value = 0;
                        // A DisplayScaling of 0 is treated as no scaling, so there is never a
                        // division by zero.
                        if (this.DisplayScaling != 0)
                        {
                            // Value is converted to double, so the division keeps the fraction
                            // instead of truncating as integer division would.
                            display_value = (double)this.Value / this.DisplayScaling;
                        }
                        else
                            display_value = this.Value;

                        // Round display value
                        if (this.Digits == 0)
                            Str_Value = String.Format("{0:0}", display_value);
                        else if (this.Digits == 1)
                            Str_Value = String.Format("{0:0.0}", display_value);
                        else if (this.Digits == 2)
                            Str_Value = String.Format("{0:0.00}", display_value);
                        else if (this.Digits == 3)
                            Str_Value = String.Format("{0:0.000}", display_value);
                        else
                            Str_Value = display_value.ToString();
                        
                        // Count number of chars in string (ignore points)
                        int number_of_chars = 0;                        
                        // String.Format uses the current culture's decimal separator, so both '.'
                        // and ',' are counted as points, and neither takes a cell of its own.
                        int number_of_points = 0;                        
                        // The else further down belongs to the empty-string test only. An empty
                        // string fills every cell with dashes, while a null string leaves the
                        // cells blank.
                        if (Str_Value != null)
                        if (Str_Value != String.Empty)
                        {                            
                            // Any letters in the text are uppercased before they reach the cells.
                            String displayText = Str_Value.ToUpper();  
                            
                            // For example, 123.45 counts five characters and one point.
                            foreach(char ch in displayText)
                            {
                                if ((ch != '.') && (ch != ','))
                                    number_of_chars++;
                                else
                                    number_of_points++;
                            }
                            // Value 123456 with Digits 3 and no scaling gives 123456.000, which is
                            // nine characters and one point. Its whole part has six digits, so the
                            // first eight characters, 123456.0, are kept. Value 123456789 with
                            // Digits 1 has a nine-digit whole part, so it shows seven dashes
                            // instead.
                            if (number_of_chars > 7)
                            {
                                // Cut it  to max. of 7 chars (+ points)
                                number_of_chars = 7;
                                // The cut length includes the points, so they are not counted
                                // against the seven cells. A whole part wider than the seven cells
                                // would show a value many times smaller, so it is shown as dashes.
                                if (displayText.Split('.', ',')[0].Length > 7)
                                    displayText = new String('-', number_of_chars);
                                else
                                    displayText = displayText.Substring(0, number_of_chars+number_of_points);
                            }                            

                            // Align string right
                            int start_dis_digit = (7 - number_of_chars);                       
	                          
                            // start_dis_digit is the index of the next cell to fill, where 0 means
                            // DIGIT1. For 123.45 it starts at 7 - 5 = 2, so 1, 2 and 3 go to
                            // DIGIT3 to DIGIT5, and 4 and 5 go to DIGIT6 and DIGIT7.
                            if (displayText != null)
                            {
                                // Loop through string chars
                                foreach (char ch in displayText)
                                {                                 
                                    // A character fills the cell at the current index. A separator
                                    // instead lights the point of the cell at index minus one,
                                    // which is the cell just filled. In 123.45 the point comes at
                                    // index 5 and lights DIGIT5, which shows 3. A separator at
                                    // index 0 lights nothing.
                                    if ((ch != '.') && (ch != ','))
                                    {
                                        // Assign char to display segment
                                        if (start_dis_digit == 0)
                                            this.mDIGIT1.Character = ch;
                                        if (start_dis_digit == 1)
                                            this.mDIGIT2.Character = ch;
                                        if (start_dis_digit == 2)
                                            this.mDIGIT3.Character = ch;
                                        if (start_dis_digit == 3)
                                            this.mDIGIT4.Character = ch;
                                        if (start_dis_digit == 4)
                                            this.mDIGIT5.Character = ch;
                                        if (start_dis_digit == 5)
                                            this.mDIGIT6.Character = ch;
                                        if (start_dis_digit == 6)
                                            this.mDIGIT7.Character = ch;

                                        // Only characters advance the index, so a point never uses
                                        // up a cell.
                                        start_dis_digit++;
                                    }
                                    else
                                    {   
                                        // Set point segment on previous segment
                                        if (start_dis_digit == 1)
                                            this.mDIGIT1.Segment_dp_ON = true;
                                        if (start_dis_digit == 2)
                                            this.mDIGIT2.Segment_dp_ON = true;
                                        if (start_dis_digit == 3)
                                            this.mDIGIT3.Segment_dp_ON = true;
                                        if (start_dis_digit == 4)
                                            this.mDIGIT4.Segment_dp_ON = true;
                                        if (start_dis_digit == 5)
                                            this.mDIGIT5.Segment_dp_ON = true;
                                        if (start_dis_digit == 6)
                                            this.mDIGIT6.Segment_dp_ON = true;
                                        if (start_dis_digit == 7)
                                            this.mDIGIT7.Segment_dp_ON = true;
                                    }                               
                                } 
                            }
                        }
                        else
						{                          
							// Empty text shows dashes in all seven cells.
							this.mDIGIT1.Character = '-';
							this.mDIGIT2.Character = '-';
							this.mDIGIT3.Character = '-';
							this.mDIGIT4.Character = '-';
							this.mDIGIT5.Character = '-';
							this.mDIGIT6.Character = '-';
							this.mDIGIT7.Character = '-';
						}
                    }
                    else
                    {
						// Every state other than OK ends up here. FAULT spells FAULTY over DIGIT2
						// to DIGIT7, and any other state shows N and A on the last two cells with
						// their points lit. All points were cleared above, so no earlier point
						// stays lit.
						if (this.State == MeasurementValueState.MEASUREMENT_VALUE_STATE_FAULT)
						{
							mDIGIT1.Character = ' ';
							mDIGIT2.Character = 'F';
							mDIGIT3.Character = 'A';
							mDIGIT4.Character = 'U';
							mDIGIT5.Character = 'L';
							mDIGIT6.Character = 'T';
							mDIGIT7.Character = 'Y';
						}
						else
						{
							mDIGIT1.Character = ' ';
							mDIGIT2.Character = ' ';
							mDIGIT3.Character = ' ';
							mDIGIT4.Character = ' ';
							mDIGIT5.Character = ' ';
							mDIGIT6.Character = 'N';
							mDIGIT6.Segment_dp_ON = true;
							mDIGIT7.Character = 'A';
							mDIGIT7.Segment_dp_ON = true;
						}

                    }                    					
				}
            }
            catch (Exception ex)
            {                
                // A new Logger is created for each failure, and the exception is only logged, not
                // rethrown.
                new Logger().Log(ex);
            }

		}
		#endregion

	}  
}
