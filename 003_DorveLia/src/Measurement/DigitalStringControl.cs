/*
 * Shows a text message right-aligned on fifteen 16-segment character cells taken from the control
 * template, and folds each '.' into the decimal point of the cell before it. State decides what is
 * shown: OK shows Message, FAULT shows FAULTY, and any other state shows N.A. OnApplyTemplate must
 * find all fifteen cells before RenderGauge writes anything. RenderGauge runs again on every
 * render and every property change. The rendering does not read Label.
 */
#region Using directives

using VALLAREX.DiagnosticLayer.Measurement;

using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

#endregion Using directives

namespace DorveLia.Measurement
{
    /// <summary>
    /// Each named part must be a Display16SegmentControl. A message that fills all cells starts at
    /// DIGIT1, and a shorter one is shifted so its last character lands on DIGIT15.
    /// </summary>
    [TemplatePart(Name = "DIGIT1", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT2", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT3", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT4", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT5", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT6", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT7", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT8", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT9", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT10", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT11", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT12", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT13", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT14", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT15", Type = typeof(Display16SegmentControl))]
	public class DigitalStringControl : Control
	{	

		#region Constructors
        /// <summary>
        /// Registers the three dependency properties and the default style key, so WPF applies the
        /// theme style that supplies the DIGIT template parts.
        /// </summary>
        static DigitalStringControl()
        {
            // When State is OK, the default message N.A. renders exactly like the not-available
            // state. N and A land on DIGIT14 and DIGIT15, and each point lights the cell before
            // it, so both points are lit.
            MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(DigitalStringControl), new UIPropertyMetadata("N.A."));
            LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(DigitalStringControl), new UIPropertyMetadata("Label"));
            // Because State defaults to not available, Message is not shown until State is set to
            // OK.
            StateProperty = DependencyProperty.Register("State", typeof(MeasurementValueState), typeof(DigitalStringControl), new UIPropertyMetadata(MeasurementValueState.MEASUREMENT_VALUE_STATE_NOT_AVAILABLE));

            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(DigitalStringControl), new FrameworkPropertyMetadata(typeof(DigitalStringControl)));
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
        private Display16SegmentControl mDIGIT8 = null;
        private Display16SegmentControl mDIGIT9 = null;
        private Display16SegmentControl mDIGIT10 = null;
        private Display16SegmentControl mDIGIT11 = null;
        private Display16SegmentControl mDIGIT12 = null;
        private Display16SegmentControl mDIGIT13 = null;
        private Display16SegmentControl mDIGIT14 = null;
        private Display16SegmentControl mDIGIT15 = null;

		/// <summary>
		/// Finds the fifteen cells by name. A missing one stays null and blocks all drawing in
		/// RenderGauge, and one of another type makes the cast throw. Nothing is drawn here, so the
		/// cells get their text at the next render or property change.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

            this.mDIGIT1 = (Display16SegmentControl)this.GetTemplateChild("DIGIT1");
            this.mDIGIT2 = (Display16SegmentControl)this.GetTemplateChild("DIGIT2");
            this.mDIGIT3 = (Display16SegmentControl)this.GetTemplateChild("DIGIT3");
            this.mDIGIT4 = (Display16SegmentControl)this.GetTemplateChild("DIGIT4");
            this.mDIGIT5 = (Display16SegmentControl)this.GetTemplateChild("DIGIT5");
            this.mDIGIT6 = (Display16SegmentControl)this.GetTemplateChild("DIGIT6");
            this.mDIGIT7 = (Display16SegmentControl)this.GetTemplateChild("DIGIT7");
            this.mDIGIT8 = (Display16SegmentControl)this.GetTemplateChild("DIGIT8");
            this.mDIGIT9 = (Display16SegmentControl)this.GetTemplateChild("DIGIT9");
            this.mDIGIT10 = (Display16SegmentControl)this.GetTemplateChild("DIGIT10");
            this.mDIGIT11 = (Display16SegmentControl)this.GetTemplateChild("DIGIT11");
            this.mDIGIT12 = (Display16SegmentControl)this.GetTemplateChild("DIGIT12");
            this.mDIGIT13 = (Display16SegmentControl)this.GetTemplateChild("DIGIT13");
            this.mDIGIT14 = (Display16SegmentControl)this.GetTemplateChild("DIGIT14");
            this.mDIGIT15 = (Display16SegmentControl)this.GetTemplateChild("DIGIT15");

        }
		#endregion

        #region Properties


        public static DependencyProperty MessageProperty;
        public static DependencyProperty LabelProperty;
        public static readonly DependencyProperty StateProperty;

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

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


        #endregion Properties


		#region Event Handlers

		/// <summary>
		/// The cells are rewritten before the base render, so each render pass uses the current
		/// Message and State.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			RenderGauge();
			base.OnRender(drawingContext);
		}

		/// <summary>
		/// This fires for every dependency property change on this control, including inherited and
		/// layout properties. RenderGauge therefore runs often and must tolerate being called
		/// before the template exists.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			RenderGauge();
			base.OnPropertyChanged(e);
		}

		#endregion Event Handlers

		#region Render helper methods

		/// <summary>
		/// Writes Character and Segment_dp_ON on the fifteen cells according to State and returns
		/// nothing.
		/// </summary>
		private void RenderGauge()
		{

            #region Render digit display States
            // Any exception raised while writing the cells is caught and discarded without
            // logging. Cells written before the exception keep their new contents.
            try
            {
				// All fifteen cells must be present; if any one is null, nothing is written.
				if ((this.mDIGIT1 != null) && (this.mDIGIT2 != null) && (this.mDIGIT3 != null) && (this.mDIGIT4 != null) && (this.mDIGIT5 != null) && (this.mDIGIT6 != null) && (this.mDIGIT7 != null) && (this.mDIGIT8 != null) && (this.mDIGIT9 != null) && (this.mDIGIT10 != null) && (this.mDIGIT11 != null) && (this.mDIGIT12 != null) && (this.mDIGIT13 != null) && (this.mDIGIT14 != null) && (this.mDIGIT15 != null))
				{ 
                    // In the OK state every cell is blanked and every point cleared first, so a
                    // shorter message never leaves earlier characters or points behind.
                    if (this.State == MeasurementValueState.MEASUREMENT_VALUE_STATE_OK)
                    {
	                    mDIGIT1.Segment_dp_ON = false;
	                    mDIGIT2.Segment_dp_ON = false;
	                    mDIGIT3.Segment_dp_ON = false;
	                    mDIGIT4.Segment_dp_ON = false;
	                    mDIGIT5.Segment_dp_ON = false;
	                    mDIGIT6.Segment_dp_ON = false;
	                    mDIGIT7.Segment_dp_ON = false;
	                    mDIGIT8.Segment_dp_ON = false;
	                    mDIGIT9.Segment_dp_ON = false;
	                    mDIGIT10.Segment_dp_ON = false;
	                    mDIGIT11.Segment_dp_ON = false;
	                    mDIGIT12.Segment_dp_ON = false;
	                    mDIGIT13.Segment_dp_ON = false;
	                    mDIGIT14.Segment_dp_ON = false;
	                    mDIGIT15.Segment_dp_ON = false;

	                    mDIGIT1.Character = ' ';
	                    mDIGIT2.Character = ' ';
	                    mDIGIT3.Character = ' ';
	                    mDIGIT4.Character = ' ';
	                    mDIGIT5.Character = ' ';
	                    mDIGIT6.Character = ' ';
	                    mDIGIT7.Character = ' ';
	                    mDIGIT8.Character = ' ';
	                    mDIGIT9.Character = ' ';
	                    mDIGIT10.Character = ' ';
	                    mDIGIT11.Character = ' ';
	                    mDIGIT12.Character = ' ';
	                    mDIGIT13.Character = ' ';
	                    mDIGIT14.Character = ' ';
	                    mDIGIT15.Character = ' ';
	                
	                    // Only '.' counts as a point here. A ',' is an ordinary character and
	                    // takes a cell.
	                    int number_of_chars = 0;
	                    int number_of_points = 0;
	                    // Count number of chars in string (ignore points)

	                    if (this.Message != null)
	                    if (this.Message != String.Empty)
	                    {
		                    // A null or empty Message leaves all cells blank. Letters are
		                    // uppercased before display, so abc is shown as ABC.
		                    String messageText = this.Message.ToUpper();  
		
		                    // For example, V1.2.3 counts four characters and two points.
		                    foreach(char ch in messageText)
		                    {
			                    if (ch != '.') 
				                    number_of_chars++;
			                    else
				                    number_of_points++;
		                    }
		                    // Only the leftmost fifteen characters are kept. For example, an
		                    // 18-letter message without points is cut to its first 15 letters,
		                    // which start at DIGIT1. The substring length adds the point count, so
		                    // points do not reduce the number of character cells.
		                    if (number_of_chars > 15)
		                    {
			                    // Cut it  to max. of 15 chars (+ points)
			                    number_of_chars = 15;
			                    messageText = messageText.Substring(0, number_of_chars + number_of_points);
		                    }
		
		                    // Align string right
		                    int start_dis_digit = (15 - number_of_chars);	


		                    // start_dis_digit is the index of the next cell, where 0 means DIGIT1.
		                    // For V1.2.3 it starts at 15 - 4 = 11, so V, 1, 2 and 3 land on
		                    // DIGIT12 to DIGIT15.
		                    if (messageText != null)
		                    {
			                    // Loop through string chars
			                    foreach (char ch in messageText)
			                    {
				                    // A character goes to the cell at the current index and
				                    // advances the index. A point lights the cell at index minus
				                    // one, which is the cell just filled. In V1.2.3 the first
				                    // point arrives at index 13 and lights DIGIT13, which shows 1;
				                    // the second arrives at 14 and lights DIGIT14, which shows 2.
				                    // A leading point, at index 0, lights nothing.
				                    if (ch != '.')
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
					                    if (start_dis_digit == 7)
						                    this.mDIGIT8.Character = ch;
					                    if (start_dis_digit == 8)
						                    this.mDIGIT9.Character = ch;
					                    if (start_dis_digit == 9)
						                    this.mDIGIT10.Character = ch;
					                    if (start_dis_digit == 10)
						                    this.mDIGIT11.Character = ch;
					                    if (start_dis_digit == 11)
						                    this.mDIGIT12.Character = ch;
					                    if (start_dis_digit == 12)
						                    this.mDIGIT13.Character = ch;
					                    if (start_dis_digit == 13)
						                    this.mDIGIT14.Character = ch;
					                    if (start_dis_digit == 14)
						                    this.mDIGIT15.Character = ch;

					                    // Points never advance the index, so they take no cell.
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
					                    if (start_dis_digit == 8)
						                    this.mDIGIT8.Segment_dp_ON = true;
					                    if (start_dis_digit == 9)
						                    this.mDIGIT9.Segment_dp_ON = true;
					                    if (start_dis_digit == 10)
						                    this.mDIGIT10.Segment_dp_ON = true;
					                    if (start_dis_digit == 11)
						                    this.mDIGIT11.Segment_dp_ON = true;
					                    if (start_dis_digit == 12)
						                    this.mDIGIT12.Segment_dp_ON = true;
					                    if (start_dis_digit == 13)
						                    this.mDIGIT13.Segment_dp_ON = true;
					                    if (start_dis_digit == 14)
						                    this.mDIGIT14.Segment_dp_ON = true;
					                    if (start_dis_digit == 15)
						                    this.mDIGIT15.Segment_dp_ON = true;
				                    }
			                    }
		                    }
	                    }
                    }
                    else
                    {
						// Every state other than OK ends up here. FAULT spells FAULTY over DIGIT10
						// to DIGIT15 with every point off. Any other state shows N.A. with the
						// points of DIGIT14 and DIGIT15 lit.
						if (this.State == MeasurementValueState.MEASUREMENT_VALUE_STATE_FAULT)
						{
							// Both characters and points are reset in this branch, because the
							// clearing at the start of the OK branch does not run for this state.
							mDIGIT1.Character = ' ';
							mDIGIT2.Character = ' ';
							mDIGIT3.Character = ' ';
							mDIGIT4.Character = ' ';
							mDIGIT5.Character = ' ';
							mDIGIT6.Character = ' ';
							mDIGIT7.Character = ' ';
							mDIGIT8.Character = ' ';
							mDIGIT9.Character = ' ';
							mDIGIT10.Character = 'F';
							mDIGIT11.Character = 'A';
							mDIGIT12.Character = 'U';
							mDIGIT13.Character = 'L';
							mDIGIT14.Character = 'T';
							mDIGIT15.Character = 'Y';

							mDIGIT1.Segment_dp_ON = false;
							mDIGIT2.Segment_dp_ON = false;
							mDIGIT3.Segment_dp_ON = false;
							mDIGIT4.Segment_dp_ON = false;
							mDIGIT5.Segment_dp_ON = false;
							mDIGIT6.Segment_dp_ON = false;
							mDIGIT7.Segment_dp_ON = false;
							mDIGIT8.Segment_dp_ON = false;
							mDIGIT9.Segment_dp_ON = false;
							mDIGIT10.Segment_dp_ON = false;
							mDIGIT11.Segment_dp_ON = false;
							mDIGIT12.Segment_dp_ON = false;
							mDIGIT13.Segment_dp_ON = false;
							mDIGIT14.Segment_dp_ON = false;
							mDIGIT15.Segment_dp_ON = false;

						}
						else
						{
							// The points of DIGIT1 to DIGIT13 are cleared here. DIGIT14 and
							// DIGIT15 have their points switched on just below.
							mDIGIT1.Segment_dp_ON = false;
							mDIGIT2.Segment_dp_ON = false;
							mDIGIT3.Segment_dp_ON = false;
							mDIGIT4.Segment_dp_ON = false;
							mDIGIT5.Segment_dp_ON = false;
							mDIGIT6.Segment_dp_ON = false;
							mDIGIT7.Segment_dp_ON = false;
							mDIGIT8.Segment_dp_ON = false;
							mDIGIT9.Segment_dp_ON = false;
							mDIGIT10.Segment_dp_ON = false;
							mDIGIT11.Segment_dp_ON = false;
							mDIGIT12.Segment_dp_ON = false;
							mDIGIT13.Segment_dp_ON = false;

							mDIGIT1.Character = ' ';
							mDIGIT2.Character = ' ';
							mDIGIT3.Character = ' ';
							mDIGIT4.Character = ' ';
							mDIGIT5.Character = ' ';
							mDIGIT6.Character = ' ';
							mDIGIT7.Character = ' ';
							mDIGIT8.Character = ' ';
							mDIGIT9.Character = ' ';
							mDIGIT10.Character = ' ';
							mDIGIT11.Character = ' ';
							mDIGIT12.Character = ' ';
							mDIGIT13.Character = ' ';
							// N and A fill the last two cells, and each one's point is lit to show
							// N.A.
							mDIGIT14.Character = 'N';
							mDIGIT14.Segment_dp_ON = true;
							mDIGIT15.Character = 'A';
							mDIGIT15.Segment_dp_ON = true;

						}

                    }                    
					
				}
            }
            catch
            {
            }
            #endregion
		}
		#endregion
	}
}
