/*
 * Draws a round pointer gauge whose template supplies a tick grid, a needle with a rotate
 * transform and six 16-segment digit displays. RenderTicks rebuilds the whole scale into the grid,
 * rotating each tick line and label about (150,150) and joining one point per step into an open
 * arc. RenderGauge animates the needle to Value and, depending on State, writes Value, a failure
 * text or an N.A. text into the digits. Both use one angle formula, so the needle lines up with
 * the ticks. OnApplyTemplate must run first to fill the part fields; until then both methods
 * return early.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using System.Windows.Media.Animation;

using Path = System.Windows.Shapes.Path;
using Point = System.Windows.Point;
using System.Linq;



namespace DorveLia.Measurement
{
    /// <summary>
    /// These attributes only declare the expected parts; OnApplyTemplate fetches the parts by these
    /// names and casts them, so a part of another type throws there.
    /// </summary>
    [TemplatePart(Name = "PART_Ticks", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_Pointer", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_MaxPointer", Type = typeof(FrameworkElement))]

    [TemplatePart(Name = "PART_ValueRotation", Type = typeof(RotateTransform))]
    [TemplatePart(Name = "PART_MaxValueRotation", Type = typeof(RotateTransform))]
    [TemplatePart(Name = "DIGIT1", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT2", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT3", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT4", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT5", Type = typeof(Display16SegmentControl))]
    [TemplatePart(Name = "DIGIT6", Type = typeof(Display16SegmentControl))]
    public class PointerInstrumentControl : Control
    {
        /// <summary>
        /// Grid that RenderTicks clears and refills on each pass; while null, RenderTicks returns
        /// at once.
        /// </summary>
        private Grid mTicks;
        /// <summary>
        /// Needle element; RenderGauge shows it only in the Normal state.
        /// </summary>
        FrameworkElement mPointer = null;
        /// <summary>
        /// DIGIT1 is the leftmost place and DIGIT6 the units place: RenderGauge writes the value's
        /// reversed characters from DIGIT6 leftward.
        /// </summary>
        Display16SegmentControl mDIGIT1 = null;
        Display16SegmentControl mDIGIT2 = null;
        Display16SegmentControl mDIGIT3 = null;
        Display16SegmentControl mDIGIT4 = null;
        Display16SegmentControl mDIGIT5 = null;
        Display16SegmentControl mDIGIT6 = null;

        public int LowerCounter = 0;

        /// <summary>
        /// Transform the needle animation targets; RenderGauge does nothing at all while it is
        /// null.
        /// </summary>
        private RotateTransform mValueRotation;

        /// <summary>
        /// Tick values drawn red with a long, thick line. Ticks are ints compared as doubles, so a
        /// fraction like 12.5 never matches, and with a step of 5 a value such as 12 is never
        /// visited. The empty default array is shared by every instance.
        /// </summary>
        public static readonly DependencyProperty SpecialTicksProperty = DependencyProperty.Register("SpecialTicks", typeof(double[]), typeof(PointerInstrumentControl), new UIPropertyMetadata(new double[] {}));
        public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register("BackColor", typeof(Color), typeof(PointerInstrumentControl), new UIPropertyMetadata(Colors.Black, OnInvalidateTicks));
        public static readonly DependencyProperty ScalingColorProperty = DependencyProperty.Register("ScalingColor", typeof(Brush), typeof(PointerInstrumentControl), new UIPropertyMetadata(new SolidColorBrush(Colors.Black), OnInvalidateTicks));
        public static readonly DependencyProperty PointingColorProperty = DependencyProperty.Register("PointingColor", typeof(Brush), typeof(PointerInstrumentControl), new UIPropertyMetadata(new SolidColorBrush(Colors.Yellow), OnInvalidateTicks));
        public static readonly DependencyProperty MaxPointingColorProperty = DependencyProperty.Register("MaxPointingColor", typeof(Brush), typeof(PointerInstrumentControl), new UIPropertyMetadata(new SolidColorBrush(Colors.Yellow), OnInvalidateTicks));


        /// <summary>
        /// Upper bound of the scale; it also sets the tick step through the span and the label
        /// format, and a change re-clamps Value.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), typeof(PointerInstrumentControl), new UIPropertyMetadata(100, OnInvalidateTicks));

        /// <summary>
        /// The minimum value of the instrument
        /// </summary>
        /// <remarks>
        /// Default value: 0
        /// </remarks>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), typeof(PointerInstrumentControl), new UIPropertyMetadata(0, OnInvalidateTicks));
        /// <summary>
        /// Interval between labelled major ticks, in scale units. A value of 0 makes the modulus
        /// test in RenderTicks throw, which ends that drawing pass.
        /// </summary>
        public static readonly DependencyProperty ScalingProperty = DependencyProperty.Register("Scaling", typeof(int), typeof(PointerInstrumentControl), new UIPropertyMetadata(20, OnInvalidateTicks));
        public static readonly DependencyProperty UpperLabelProperty = DependencyProperty.Register("UpperLabel", typeof(string), typeof(PointerInstrumentControl), new UIPropertyMetadata("Upper Label"));
        public static readonly DependencyProperty LowerLabelProperty = DependencyProperty.Register("LowerLabel", typeof(string), typeof(PointerInstrumentControl), new UIPropertyMetadata("Lower Label", OnInvalidateTicks));
        /// <summary>
        /// Displayed reading; CoerceCurrentReading keeps its effective value between Minimum and
        /// Maximum.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(PointerInstrumentControl), new UIPropertyMetadata(0, OnCurrentReadingChanged, CoerceCurrentReading));
        /// <summary>
        /// Both angles are in degrees. OverallAngle is the sweep from Minimum to Maximum, centred
        /// on straight up and then rotated by -AngleOffset: with 270 and 0, Minimum sits at -135,
        /// the middle at 0 and Maximum at 135. The default sweep of 0 puts every tick at the same
        /// angle.
        /// </summary>
        public static readonly DependencyProperty AngleOffsetProperty = DependencyProperty.Register("AngleOffset", typeof(double), typeof(PointerInstrumentControl), new UIPropertyMetadata(0.0, OnInvalidateTicks));
        public static readonly DependencyProperty OverallAngleProperty = DependencyProperty.Register("OverallAngle", typeof(double), typeof(PointerInstrumentControl), new UIPropertyMetadata(0.0, OnInvalidateTicks));
        /// <summary>
        /// Normal shows the needle and the numeric reading; Failure hides the needle and shows a
        /// fixed text; any other state hides the needle and shows N.A. on the last two digits.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(VALLAREX.DiagnosticLayer.Measurement.MeasurementValueState), typeof(PointerInstrumentControl), new UIPropertyMetadata(VALLAREX.DiagnosticLayer.Measurement.MeasurementValueState.Normal));



        static PointerInstrumentControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PointerInstrumentControl), new FrameworkPropertyMetadata(typeof(PointerInstrumentControl)));


        }

        public PointerInstrumentControl()
        {
            

        }

        public override void OnApplyTemplate()
        {
            // The lookups run in order in one try block: if one throws, for example when
            // PART_Pointer is missing and DataContext is set on null, the later fields stay null
            // and the scale is not drawn.
            try
            {
                base.OnApplyTemplate();

                mPointer = (FrameworkElement)GetTemplateChild("PART_Pointer");
                // Giving the needle this control as DataContext lets source-less bindings inside
                // it read this control's properties; of the digits, only DIGIT1 gets the same.
                mPointer.DataContext = this;
                mTicks = (Grid)GetTemplateChild("PART_Ticks");
                mValueRotation = (RotateTransform)GetTemplateChild("PART_ValueRotation");
                mDIGIT1 = (Display16SegmentControl)GetTemplateChild("DIGIT1");
                mDIGIT1.DataContext = this;
                mDIGIT2 = (Display16SegmentControl)GetTemplateChild("DIGIT2");
                mDIGIT3 = (Display16SegmentControl)GetTemplateChild("DIGIT3");
                mDIGIT4 = (Display16SegmentControl)GetTemplateChild("DIGIT4");
                mDIGIT5 = (Display16SegmentControl)GetTemplateChild("DIGIT5");
                mDIGIT6 = (Display16SegmentControl)GetTemplateChild("DIGIT6");

                // Property callbacks that ran before the template was applied returned early
                // because mTicks was null, so this is the first full drawing of the scale.
                RenderTicks();
            }
            catch
            {

            }
        }

        public double[] SpecialTicks
        {
            get { return (double[])GetValue(SpecialTicksProperty); }
            set { SetValue(SpecialTicksProperty, value); }
        }

        public Color BackColor
        {
            get { return (Color)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        public Brush ScalingColor
        {
            get { return (Brush)GetValue(ScalingColorProperty); }
            set { SetValue(ScalingColorProperty, value); }
        }
        public Brush PointingColor
        {
            get { return (Brush)GetValue(PointingColorProperty); }
            set { SetValue(PointingColorProperty, value); }
        }
        public Brush MaxPointingColor
        {
            get { return (Brush)GetValue(MaxPointingColorProperty); }
            set { SetValue(MaxPointingColorProperty, value); }
        }
        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }
        public int Scaling
        {
            get { return (int)GetValue(ScalingProperty); }
            set { SetValue(ScalingProperty, value); }
        }

        public string UpperLabel
        {
            get { return (string)GetValue(UpperLabelProperty); }
            set { SetValue(UpperLabelProperty, value); }
        }

        public string LowerLabel
        {
            get { return (string)GetValue(LowerLabelProperty); }
            set { SetValue(LowerLabelProperty, value); }
        }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnCurrentReadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(MinimumProperty);
            d.CoerceValue(MaximumProperty);
        }

        /// <summary>
        /// Clamps the reading to the bounds, Maximum checked last: with 0..100, 130 becomes 100 and
        /// -5 becomes 0; with Minimum 50 above Maximum 10, 30 is raised to 50 and then lowered to
        /// 10.
        /// </summary>
        private static object CoerceCurrentReading(DependencyObject d, object value)
        {
            PointerInstrumentControl instrument = (PointerInstrumentControl)d;
            int reading = (int)value;

            if (reading < instrument.Minimum)
                reading = instrument.Minimum;

            if (reading > instrument.Maximum)
                reading = instrument.Maximum;

            return reading;
        }
        public double AngleOffset
        {
            get { return (double)GetValue(AngleOffsetProperty); }
            set { SetValue(AngleOffsetProperty, value); }
        }

        public VALLAREX.DiagnosticLayer.Measurement.MeasurementValueState State
        {
            get { return (VALLAREX.DiagnosticLayer.Measurement.MeasurementValueState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public double OverallAngle
        {
            get { return (double)GetValue(OverallAngleProperty); }
            set { SetValue(OverallAngleProperty, value); }
        }

        /// <summary>
        /// Target needle angle in degrees from the last Normal-state pass of RenderGauge.
        /// </summary>
        private double mAngle = 0;

        /// <summary>
        /// Shared callback for every property that changes the scale geometry or colours. It
        /// clamps Value again to the current bounds and rebuilds all tick elements.
        /// </summary>
        private static void OnInvalidateTicks(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PointerInstrumentControl instrument = d as PointerInstrumentControl;

            if (instrument == null)
                return;

            // WPF keeps the value that was set, so Value 90 shows 80 after Maximum drops to 80 and
            // returns to 90 when Maximum goes back to 100.
            instrument.CoerceValue(ValueProperty);
            instrument.RenderTicks();
        }

        /// <summary>
        /// Moves the needle and fills the digits from Value and State. It runs on every render and
        /// every property change, and each call replaces the running needle animation with a new
        /// one.
        /// </summary>
        void RenderGauge()
        {
            if (mValueRotation == null)
                return;

            try
            {
                if (State == VALLAREX.DiagnosticLayer.Measurement.MeasurementValueState.Normal)
                {

                    //the total angle of the instrument, which is from the minimum to maximum values
                    double overallValue = Maximum - Minimum;

                    // The throw lands in the catch at the end, so with equal bounds this pass also
                    // skips the needle visibility and the digits.
                    if (overallValue == 0)
                        throw new ArgumentOutOfRangeException("Maximum and Minimum must not be equal!");

                    //the percentage of the current value from the overall value
                    double valuePercentage = (Value - Minimum) / overallValue;

                    //the angle of current reading from the instrument
                    double valueAngle = OverallAngle * valuePercentage;

                    //the rotation we need
                    mAngle = valueAngle - (OverallAngle / 2 + AngleOffset);

                    DoubleAnimation animation = new DoubleAnimation(mAngle, new Duration(TimeSpan.FromMilliseconds(150)));

                    // A SpeedRatio of 0.4 stretches the 150 ms move to 375 ms, the first half
                    // speeding up and the second half slowing down.
                    animation.SpeedRatio = 0.4f;    
                    animation.AccelerationRatio = 0.5 ;
                    animation.DecelerationRatio = 0.5;

                    AnimationClock clock = animation.CreateClock();

                    // SnapshotAndReplace hands off from the needle's current animated angle, so rapid
                    // updates move smoothly instead of jumping, and replaces the earlier clock.
                    mValueRotation.ApplyAnimationClock(RotateTransform.AngleProperty, clock, HandoffBehavior.SnapshotAndReplace);
                }

                // Outside Normal the needle is hidden, and its rotation stays at the last Normal
                // angle.
                if (mPointer != null)
                {
                    if (State == VALLAREX.DiagnosticLayer.Measurement.MeasurementValueState.Normal)
                        mPointer.Visibility = Visibility.Visible;
                    else
                        mPointer.Visibility = Visibility.Collapsed;
                }

                // All six digit parts must exist; if any is missing, no digit is touched.
                if (mDIGIT1 != null)
                {
                    if (mDIGIT2 != null)
                    {
                        if (mDIGIT3 != null)
                        {
                            if (mDIGIT4 != null)
                            {
                                if (mDIGIT5 != null)
                                {
                                    if (mDIGIT6 != null)
                                    {
                                        // Every pass starts blank with the decimal points off, so
                                        // characters or points from the previous state do not
                                        // linger.
                                        mDIGIT1.Character = ' ';
                                        mDIGIT2.Character = ' ';
                                        mDIGIT3.Character = ' ';
                                        mDIGIT4.Character = ' ';
                                        mDIGIT5.Character = ' ';
                                        mDIGIT6.Character = ' ';

                                        mDIGIT5.Segment_dp_ON = false;
                                        mDIGIT6.Segment_dp_ON = false;
                                    
                                        if (State == VALLAREX.DiagnosticLayer.Measurement.MeasurementValueState.Normal)
                                        {
                                            // Value 1234 reverses to "4321": index 0 goes to
                                            // DIGIT6, so the number is right-aligned as two blanks
                                            // then 1234. A negative value keeps its sign, which
                                            // takes a digit: -42 fills DIGIT4 to DIGIT6.
                                            char[] myChar = Value.ToString().Trim().ToCharArray();

                                            Array.Reverse(myChar);
                                            // Seven or more characters, such as 1234567 or
                                            // -123456, do not fit and show six dashes instead.
                                            if (myChar.Length <= 6)
                                            {
                                                for (int i = 0; i < myChar.Length; i++)
                                                {
                                                    if (i == 5) mDIGIT1.Character = myChar[i];
                                                    if (i == 4) mDIGIT2.Character = myChar[i];
                                                    if (i == 3) mDIGIT3.Character = myChar[i];
                                                    if (i == 2) mDIGIT4.Character = myChar[i];
                                                    if (i == 1) mDIGIT5.Character = myChar[i];
                                                    if (i == 0) mDIGIT6.Character = myChar[i];
                                                }
                                            }
                                            else
                                            {
                                                mDIGIT1.Character = '-';
                                                mDIGIT2.Character = '-';
                                                mDIGIT3.Character = '-';
                                                mDIGIT4.Character = '-';
                                                mDIGIT5.Character = '-';
                                                mDIGIT6.Character = '-';
                                            }
                                        }
                                        else if (State == VALLAREX.DiagnosticLayer.Measurement.MeasurementValueState.Failure)
                                        {
                                            mDIGIT1.Character = 'F';
                                            mDIGIT2.Character = 'A';
                                            mDIGIT3.Character = 'U';
                                            mDIGIT4.Character = 'L';
                                            mDIGIT5.Character = 'T';
                                            mDIGIT6.Character = 'Y';
                                        }
                                        else
                                        {
                                            mDIGIT1.Character = ' ';
                                            mDIGIT2.Character = ' ';
                                            mDIGIT3.Character = ' ';
                                            mDIGIT4.Character = ' ';
                                            mDIGIT5.Character = 'N';
                                            mDIGIT5.Segment_dp_ON = true;
                                            mDIGIT6.Character = 'A';
                                            mDIGIT6.Segment_dp_ON = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch{

            }
        }

        /// <summary>
        /// RenderGauge runs on each render pass as well, before the base drawing.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            RenderGauge();
            base.OnRender(drawingContext);
        }

        /// <summary>
        /// Every dependency property change, including ones unrelated to the scale, rebuilds all
        /// ticks and restarts the needle animation. Both calls come before base.OnPropertyChanged,
        /// which is where the property's own callback such as OnInvalidateTicks runs, so a new
        /// Maximum is drawn before Value is re-clamped, then again by the callback.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            RenderTicks();
            RenderGauge();
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Rebuilds the scale from scratch on every call. Coordinates assume a 300 by 300 area
        /// centred on (150,150): each tick is a vertical line at x 150 rotated about that centre,
        /// its arc point lies 94 units out and its label centre 120 units out.
        /// </summary>
        private void RenderTicks()
        {
            try
            {
                if (mTicks == null)
                    return;

                mTicks.Children.Clear();


                Path ScaleArcPath = new Path();
                PathGeometry ScaleArcPathGeometry = new PathGeometry();
                PathFigure ScaleArcPathFigure = new PathFigure();
                ScaleArcPathFigure.IsClosed = false;


                // The step is added at the bottom of the loop. If Minimum is above Maximum the
                // body never runs and only an empty arc is added.
                for (int Tick = Minimum; Tick <= Maximum; )
                {
                    // Example with 0..100 and OverallAngle 270: tick 20 turns to 270 / 100 * 20 -
                    // 135 = -81 degrees.
                    double rotation = OverallAngle / (Maximum - Minimum) * (Tick - Minimum) - (OverallAngle / 2 + AngleOffset);

                    RotateTransform tTransform = new RotateTransform(rotation, 150, 150);

                    Brush tTickColor = ScalingColor;
                    TextBlock tTickText = new TextBlock();
                    tTickText.Text = String.Format("{0}", Tick);
                    // Label format depends only on Maximum and uses integer division: up to 1000
                    // the tick itself, 1001 to 10000 the tick divided by 100 (2550 shows 25),
                    // 10001 to 100000 divided by 1000, and above that divided by 1000 with a k
                    // suffix (250000 shows 250k).
                    if (Maximum <= 10000 && Maximum> 1000)
                    {
                        tTickText.Text = String.Format("{0}", Tick /100);
                    }
                    if (Maximum <=100000  && Maximum >10000)
                    {
                        tTickText.Text = String.Format("{0}", Tick / 1000);
                    }
                    if (Maximum > 100000)
                    {
                        tTickText.Text = String.Format("{0}", Tick / 1000+ "k");
                    }
                    tTickText.FontSize = 12;



                    Point TextCenter = tTransform.Transform(new Point(150, 30));
                    Point ARCCenter = tTransform.Transform(new Point(150, 56));
                    // The label is measured with this control's font at size 12 and shifted back
                    // by half its size from TextCenter, with a further fixed shift on Y.
                    Size TextSize = CalculateTextSize(tTickText.Text, tTickText.FontSize);
                    TranslateTransform textTransformTranslation = new TranslateTransform();
                    textTransformTranslation.X = TextCenter.X - (TextSize.Width / 2);
                    textTransformTranslation.Y = TextCenter.Y - (TextSize.Height / 2) - 142;
                    tTickText.RenderTransform = textTransformTranslation;
                    tTickText.Foreground = this.Foreground;
                    tTickText.FontWeight = this.FontWeight;
                    
  
                        //what is going to be drawn is a line.
                        Line myTickLine;





                    // The first tick starts the arc figure and each later step adds a straight
                    // segment, so the arc is a polygon with one corner per visited tick.
                    if (Tick == Minimum)
                    {
                        ScaleArcPathFigure.StartPoint = ARCCenter;
                    }
                    else
                    {
                        LineSegment ScalingArcSegment = new LineSegment();
                        ScalingArcSegment.Point = ARCCenter;
                        ScaleArcPathFigure.Segments.Add(ScalingArcSegment);
                    }

                    myTickLine = new Line();

                    // Major tick with a label: a multiple of Scaling more than half a Scaling
                    // below Maximum, or Maximum itself. With Scaling 20 and Maximum 90, 80 is only
                    // 10 below, so it gets no label, while 90 does.
                    if ((Tick % Scaling == 0 && (Maximum - Tick) > Scaling / 2)
                        || Tick == Maximum)
                    {
                        myTickLine.Y1 = 56;
                        myTickLine.Y2 = 46;
                        myTickLine.StrokeThickness = 3;
                        mTicks.Children.Add(tTickText);
                    }
                    else if (Tick % (Scaling / 2) == 0
                        && Scaling % 2 == 0)
                    {
                        myTickLine.Y1 = 56;
                        myTickLine.Y2 = 46;
                        myTickLine.StrokeThickness = 1;
                    }
                    else if (Scaling % 4 == 0
                        && Tick % (Scaling / 4) == 0)
                    {
                        myTickLine.Y1 = 56;
                        myTickLine.Y2 = 51;
                        myTickLine.StrokeThickness = 1;
                    }

                    // Special ticks override the size and colour chosen above but add no label
                    // unless they are also major.
                    if (SpecialTicks.Contains(Tick))
                    {
                        tTickColor = Brushes.Red;
                        myTickLine.Y1 = 56;
                        myTickLine.Y2 = 46;
                        myTickLine.StrokeThickness = 3;
                    }

                    // Colour is applied after all the checks, so the red of a special tick wins
                    // over ScalingColor.
                    myTickLine.Stroke = tTickColor;
                    myTickLine.X1 = 150;
                    myTickLine.X2 = 150;

                    myTickLine.RenderTransform = tTransform;

                    mTicks.Children.Add(myTickLine);


                    // Step size depends on the span: up to 300 steps by 1, up to 1000 by 5, from
                    // 1001 to 9999 by 10, and from 10000 up by 100. Ticks between steps are never
                    // visited, so the modulus tests above only see multiples of the step. A step
                    // past Maximum stops on Maximum, so the scale always ends there.
                    int tPreviousTick = Tick;
                    if (Maximum - Minimum <= 300)
                        Tick++;
                    else
                    {
                        if (Maximum - Minimum <= 1000)
                            Tick = Tick + 5;
                        else
                        {
                            if (Maximum - Minimum >= 10000)
                                Tick = Tick + 100;
                            else if (Maximum - Minimum >= 1000)
                                Tick = Tick + 10;
                        }
                    }
                    if (tPreviousTick < Maximum && Tick > Maximum)
                        Tick = Maximum;
                }
                // The arc is the last child, so it is drawn over the tick lines and labels.
                ScaleArcPathGeometry.Figures.Add(ScaleArcPathFigure);
                ScaleArcPath.Data = ScaleArcPathGeometry;
                ScaleArcPath.Stroke = ScalingColor;
                ScaleArcPath.StrokeThickness = 2;
                mTicks.Children.Add(ScaleArcPath);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Measures a string with this control's font family, style, weight and stretch at the
        /// given size and the current culture; RenderTicks uses the size to centre labels.
        /// </summary>
        private Size CalculateTextSize(string tString, double tFontSize)
        {
            Typeface typeFace = new Typeface(
                 this.FontFamily,
                this.FontStyle,
                this.FontWeight,
                this.FontStretch);

            // New up a FormattedText using the typeFace.
            FormattedText formattedText = new FormattedText(
                tString,
                System.Globalization.CultureInfo.CurrentCulture,
                System.Windows.FlowDirection.LeftToRight,
                typeFace,
                tFontSize,
                Foreground);

            return new Size(formattedText.Width, formattedText.Height);
        }
    }

}
