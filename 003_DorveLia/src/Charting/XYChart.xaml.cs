/*
 * Draws one or more XY line graphs onto a canvas, with a frame, axes, tick markers, value labels
 * and unit texts, and its mouse handlers show the data coordinates under the cursor from a
 * left-button press until release. Every property change and every render pass rebuilds the whole
 * picture in RenderGraph. It clears the canvas, finds the value extremes over all graphs, sizes
 * the label margins, derives one pixels-per-unit scaling per axis, and then adds axes, markers,
 * labels and graph paths as new child elements. DataXToCanvasX and DataYToCanvasY hold the single
 * data-to-canvas mapping that all drawing uses. RenderGraph stores that mapping's parameters in
 * fields so the mouse code can invert it through CanvasPointToDataPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using VALLAREX.BasicApplicationLayer.Maths;


namespace DorveLia.Charting
{
    /// <summary>
    /// Interaction logic for XYChart.xaml
    /// </summary>
    public partial class XYChart : UserControl
    {
        #region Data

        /// <summary>
        /// Registered without metadata, so its default is null. RenderGraph runs only on property
        /// changes and render passes, so adding points or graphs to the list already assigned does
        /// not redraw by itself. Assigning the same list again does not redraw either, because a
        /// dependency property reports a change only when the new value differs from the old one,
        /// which for a list means a different reference.
        /// </summary>
        public static DependencyProperty ChartsProperty = DependencyProperty.Register("Charts", typeof(List<XYGraph>), typeof(XYChart));

        public static readonly DependencyProperty FrameBorderBrushProperty = DependencyProperty.Register("FrameBorderBrush", typeof(Brush), typeof(XYChart),
                                                                                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(102, 102, 102))));


        public static readonly DependencyProperty FrameBackgroundBrushProperty = DependencyProperty.Register("FrameBackgroundBrush", typeof(Brush), typeof(XYChart),
                                                                                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));


        public static readonly DependencyProperty FrameBorderThicknessProperty = DependencyProperty.Register("FrameBorderThickness", typeof(double), typeof(XYChart),
                                                                                new UIPropertyMetadata(1.0));


        public static readonly DependencyProperty XAxisBrushProperty = DependencyProperty.Register("XAxisBrush", typeof(Brush), typeof(XYChart),
                                                                                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(102, 102, 102))));



        public static readonly DependencyProperty XAxisThicknessProperty = DependencyProperty.Register("XAxisThickness", typeof(double), typeof(XYChart),
                                                                                new UIPropertyMetadata(1.0));

        public static readonly DependencyProperty YAxisBrushProperty = DependencyProperty.Register("YAxisBrush", typeof(Brush), typeof(XYChart),
                                                                                new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(102, 102, 102))));

        public static readonly DependencyProperty YAxisThicknessProperty = DependencyProperty.Register("YAxisThickness", typeof(double), typeof(XYChart),
                                                                                new UIPropertyMetadata(1.0));

        /// <summary>
        /// Tick lengths are in pixels. RenderGraph divides them by the axis scaling to turn them
        /// into data units, so a tick keeps its pixel length whatever the canvas size or value
        /// range.
        /// </summary>
        public static readonly DependencyProperty XAxisMarkersLengthProperty = DependencyProperty.Register("XAxisMarkersLength", typeof(double), typeof(XYChart), new UIPropertyMetadata(3.0));
        /// <summary>
        /// The step between ticks, in data units. It is used only when
        /// AxisMarkersXdistancePositionAutomatic is false. It must be positive, because the marker
        /// loops advance by this value until they leave the canvas.
        /// </summary>
        public static readonly DependencyProperty XAxisMarkersDistanceProperty = DependencyProperty.Register("XAxisMarkersDistance", typeof(double), typeof(XYChart), new UIPropertyMetadata(1.0));
        public static readonly DependencyProperty YAxisMarkersLengthProperty = DependencyProperty.Register("YAxisMarkersLength", typeof(double), typeof(XYChart), new UIPropertyMetadata(3.0));
        public static readonly DependencyProperty YAxisMarkersDistanceProperty = DependencyProperty.Register("YAxisMarkersDistance", typeof(double), typeof(XYChart), new UIPropertyMetadata(1.0));
        /// <summary>
        /// Turning this off drops the ticks and the tick labels together, since the labels are
        /// drawn inside the marker loops. The unit texts and the measured label margins still
        /// depend only on ShowIdentifiers.
        /// </summary>
        public static readonly DependencyProperty ShowAxisMarkersProperty = DependencyProperty.Register("ShowAxisMarkers", typeof(bool), typeof(XYChart), new UIPropertyMetadata(true));

        /// <summary>
        /// When true, the step becomes the smallest non-zero gap between consecutive points of any
        /// graph, so with these defaults the manual distances have no effect.
        /// </summary>
        public static readonly DependencyProperty AxisMarkersXdistancePositionAutomaticProperty = DependencyProperty.Register("AxisMarkersXdistancePositionAutomatic", typeof(bool), typeof(XYChart), new UIPropertyMetadata(true));
        public static readonly DependencyProperty AxisMarkersYdistancePositionAutomaticProperty = DependencyProperty.Register("AxisMarkersYdistancePositionAutomatic", typeof(bool), typeof(XYChart), new UIPropertyMetadata(true));

        /// <summary>
        /// This also changes the layout. With it off, the margins keep their fixed 60 pixels on the
        /// left and 30 pixels at the bottom, StepCount stays 1 and no labels or unit texts are
        /// added.
        /// </summary>
        public static readonly DependencyProperty ShowIdentifiersProperty = DependencyProperty.Register("ShowIdentifiers", typeof(bool), typeof(XYChart), new UIPropertyMetadata(true));


        public static readonly DependencyProperty IdentifiersFontSizeProperty = DependencyProperty.Register("IdentifiersFontSize", typeof(double), typeof(XYChart), new UIPropertyMetadata(10.0));

        public static readonly DependencyProperty IdentifiersForegroundProperty = DependencyProperty.Register("IdentifiersForeground", typeof(Brush), typeof(XYChart),
                                                                                  new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(102, 102, 102))));


        /// <summary>
        /// Sets a label spacing rather than an exact count. RenderGraph labels every StepCount-th
        /// tick, with StepCount = max(1, (int)(range / N / step)). For a range of 20, N = 4 and a
        /// step of 0.5, that is every 10th tick, which is every 5 units on each side of the axis
        /// crossing.
        /// </summary>
        public static readonly DependencyProperty NrOfIdentifiersXAxisProperty = DependencyProperty.Register("NrOfIdentifiersXAxis", typeof(int), typeof(XYChart), new UIPropertyMetadata(4));
        public static readonly DependencyProperty NrOfIdentifiersYAxisProperty = DependencyProperty.Register("NrOfIdentifiersYAxis", typeof(int), typeof(XYChart), new UIPropertyMetadata(4));

        /// <summary>
        /// The identifier font settings are used both to draw the labels and to measure them when
        /// the margins are sized, so changing them changes the layout as well as the text.
        /// </summary>
        public static readonly DependencyProperty IdentifiersFontFamilyProperty = DependencyProperty.Register("IdentifiersFontFamily", typeof(FontFamily), typeof(XYChart),
                                                                                  new UIPropertyMetadata(new FontFamily("Arial")));

        /// <summary>
        /// Each unit is shown once, as a separate text near one end of its axis. It is not added to
        /// the individual labels.
        /// </summary>
        public static readonly DependencyProperty IdentifiersUnitXAxisProperty = DependencyProperty.Register("IdentifiersUnitXAxis", typeof(string), typeof(XYChart), new UIPropertyMetadata("unit")); 
        public static readonly DependencyProperty IdentifiersUnitYAxisProperty = DependencyProperty.Register("IdentifiersUnitYAxis", typeof(string), typeof(XYChart), new UIPropertyMetadata("unit"));

        /// <summary>
        /// Contains all data needed to draw a graph
        /// </summary>
        public List<XYGraph> Charts 
        {
            // GetValue returns the stored list itself, so the caller and RenderGraph work on the
            // same instance.
            get { return (List<XYGraph>)GetValue(ChartsProperty); }
            set {  SetValue(ChartsProperty, value); }
        }

        /// <summary>
        /// Brush of the chart frame border
        /// </summary>
        public Brush FrameBorderBrush
        {
            get { return (Brush)GetValue(FrameBorderBrushProperty); }
            set { SetValue(FrameBorderBrushProperty, value); }
        }


        /// <summary>
        /// Background brush of the chart frame
        /// </summary>
        public Brush FrameBackgroundBrush
        {
            get { return (Brush)GetValue(FrameBackgroundBrushProperty); }
            set { SetValue(FrameBackgroundBrushProperty, value); }
        }

        /// <summary>
        /// Frame border thickness
        /// </summary>
        public double FrameBorderThickness
        {
            get { return (Double)GetValue(FrameBorderThicknessProperty); }
            set { SetValue(FrameBorderThicknessProperty, value); }
        }


        /// <summary>
        /// Brush for x axis
        /// </summary>
        public Brush XAxisBrush
        {
            get { return (Brush)GetValue(XAxisBrushProperty); }
            set { SetValue(XAxisBrushProperty, value); }
        }

        /// <summary>
        /// Thickness of the x axis
        /// </summary>
        public double XAxisThickness
        {
            get { return (double)GetValue(XAxisThicknessProperty); }
            set { SetValue(XAxisThicknessProperty, value); }
        }

        /// <summary>
        /// Brush for y axis
        /// </summary>
        public Brush YAxisBrush
        {
            get { return (Brush)GetValue(YAxisBrushProperty); }
            set { SetValue(YAxisBrushProperty, value); }
        }

        /// <summary>
        /// Thickness of the y axis
        /// </summary>
        public double YAxisThickness
        {
            get { return (double)GetValue(YAxisThicknessProperty); }
            set { SetValue(YAxisThicknessProperty, value); }
        }

        /// <summary>
        /// Show the axis markers
        /// </summary>
        public bool ShowAxisMarkers
        {
            get { return (bool)GetValue(ShowAxisMarkersProperty); }
            set { SetValue(ShowAxisMarkersProperty, value); }
        }

        /// <summary>
        /// x axis marker length in pixels
        /// </summary>
        public double XAxisMarkersLength
        {
            get { return (double)GetValue(XAxisMarkersLengthProperty); }
            set { SetValue(XAxisMarkersLengthProperty, value); }
        }

        /// <summary>
        /// Distance between the x axis markers
        /// </summary>
        public double XAxisMarkersDistance
        {
            get { return (double)GetValue(XAxisMarkersDistanceProperty); }
            set { SetValue(XAxisMarkersDistanceProperty, value); }
        }

        /// <summary>
        /// y axis marker length in pixels
        /// </summary>
        public double YAxisMarkersLength
        {
            get { return (double)GetValue(YAxisMarkersLengthProperty); }
            set { SetValue(YAxisMarkersLengthProperty, value); }
        }

        /// <summary>
        /// Distance between the y axis markers
        /// </summary>
        public double YAxisMarkersDistance
        {
            get { return (double)GetValue(YAxisMarkersDistanceProperty); }
            set { SetValue(YAxisMarkersDistanceProperty, value); }
        }

        /// <summary>
        /// Determines the distance between the x axis markers automatic (shortest value depending on the values of the chart graph)
        /// </summary>
        public bool AxisMarkersXdistancePositionAutomatic
        {
            get { return (bool)GetValue(AxisMarkersXdistancePositionAutomaticProperty); }
            set { SetValue(AxisMarkersXdistancePositionAutomaticProperty, value); }
        }

        /// <summary>
        /// Determines the distance between the y axis markers automatic (shortest value depending on the values of the chart graph)
        /// </summary>
        public bool AxisMarkersYdistancePositionAutomatic
        {
            get { return (bool)GetValue(AxisMarkersYdistancePositionAutomaticProperty); }
            set { SetValue(AxisMarkersYdistancePositionAutomaticProperty, value); }
        }


        /// <summary>
        /// Show the axis identifiers
        /// </summary>
        public bool ShowIdentifiers
        {
            get { return (bool)GetValue(ShowIdentifiersProperty); }
            set { SetValue(ShowIdentifiersProperty, value); }
        }

        /// <summary>
        /// Font size of the identifiers
        /// </summary>
        public double IdentifiersFontSize
        {
            get { return (double)GetValue(IdentifiersFontSizeProperty); }
            set { SetValue(IdentifiersFontSizeProperty, value); }
        }

        /// <summary>
        /// Brush of the identifiers
        /// </summary>
        public Brush IdentifiersForeground
        {
            get { return (Brush)GetValue(IdentifiersForegroundProperty); }
            set { SetValue(IdentifiersForegroundProperty, value); }
        }

        /// <summary>
        /// Number of identifiers on the x axis
        /// </summary>
        public int NrOfIdentifiersXAxis
        {
            get { return (int)GetValue(NrOfIdentifiersXAxisProperty); }
            set { SetValue(NrOfIdentifiersXAxisProperty, value); }
        }

        /// <summary>
        /// Number of identifiers on the y axis
        /// </summary>
        public int NrOfIdentifiersYAxis
        {
            get { return (int)GetValue(NrOfIdentifiersYAxisProperty); }
            set { SetValue(NrOfIdentifiersYAxisProperty, value); }
        }

        /// <summary>
        /// Font family of the identifier
        /// </summary>
        public FontFamily IdentifiersFontFamily
        {
            get { return (FontFamily)GetValue(IdentifiersFontFamilyProperty); }
            set { SetValue(IdentifiersFontFamilyProperty, value); }
        }

        /// <summary>
        /// String that shoud be added at the end of every x axis identifier
        /// </summary>
        public string IdentifiersUnitXAxis
        {
            get { return (string)GetValue(IdentifiersUnitXAxisProperty); }
            set { SetValue(IdentifiersUnitXAxisProperty, value); }
        }

        /// <summary>
        /// String that shoud be added at the end of every y axis identifier
        /// </summary>
        public string IdentifiersUnitYAxis
        {
            get { return (string)GetValue(IdentifiersUnitYAxisProperty); }
            set { SetValue(IdentifiersUnitYAxisProperty, value); }
        }

        #endregion

        // Properties of the TheCanvas_Actual... values needed by the mouse events
        // used to calculate the position of the XYMeasurePoint in the canvas
        private double TheCanvas_ActaulScalingX = 0;                            // Scaling of the x axis
        /// <summary>
        /// These fields copy the last drawn mapping. RenderGraph writes them and
        /// SetMouseMeasurePointText reads them. The no-canvas, no-graphs and exception branches all
        /// reset them to 0.
        /// </summary>
        private double TheCanvas_ActaulScalingY = 0;                            // Scaling of the y axis
        private double TheCanvas_ActaulEmpthyOffsetX = 0;                       // Empthy offset of the x axis
        private double TheCanvas_ActaulEmpthyOffsetY = 0;                       // Empthy offset of the y axis
        private double TheCanvas_ActaulGraphHeight = 0;                         // height of the graph
        private double TheCanvas_ActaulMinValueX = 0;                           // smallest value of the x axis over all charts
        private double TheCanvas_ActaulMinValueY = 0;                           // Smallest value of the y axis over all charts
        private double TheCanvas_ActaulLegendWidthY = 0;                        // Width of the identifiers on the y axis, used to determine the x shift
        private double TheCanvas_ActaulLegendHeightX = 0;                       // Height of the identifiers on the x axis, used to determine the y shift

        /// <summary>
        /// Created once and kept across redraws. RenderGraph clears all canvas children, so this
        /// same instance has to be added back after every drawing that has graphs.
        /// </summary>
        private XYMeasurePoint TheScatterMeasurePoint = null;                   // Measure point 'visualizer' for the mouse events


        /// <summary>
        /// Constructor of the XYChart class
        /// </summary>
        public XYChart()
        {
            InitializeComponent();
            Charts = null;

            // The single measure point is created here. Each RenderGraph call with graphs adds it
            // back as the last child.
            TheScatterMeasurePoint = new XYMeasurePoint();
            // It starts hidden. Only a left button press over the canvas makes it visible.
            HideMouseMeasurePoint();
            TheCanvas.Children.Add(TheScatterMeasurePoint);         // Add the measure point to the canvas

            TheCanvas_ActaulScalingX = 0;
            TheCanvas_ActaulScalingY = 0;
            TheCanvas_ActaulEmpthyOffsetX = 0;
            TheCanvas_ActaulEmpthyOffsetY = 0;
            TheCanvas_ActaulGraphHeight = 0;
            TheCanvas_ActaulMinValueX = 0;
            TheCanvas_ActaulMinValueY = 0;
            TheCanvas_ActaulLegendWidthY = 0;
            TheCanvas_ActaulLegendHeightX = 0;

            // Before the first layout pass the canvas has zero ActualWidth and ActualHeight, so
            // this call only takes the reset branch. The visible drawing comes from later OnRender
            // or property-change calls.
            RenderGraph();
        }

        /// <summary>
        /// Overwrite of the OnRender method - called if the control is rendered
        /// </summary>
        /// <param name="drawingContext">Current context</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Rebuilds the canvas children on each render pass of the control. The picture is made
            // of those child elements; nothing is drawn through drawingContext.
            RenderGraph();

            base.OnRender(drawingContext);
        }

        /// <summary>
        /// Function called if the properties change
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Called for a change of any dependency property of this control, not only the ones
            // registered above, and each such change triggers a full rebuild.
            RenderGraph();

            base.OnPropertyChanged(e);
        }


        /// <summary>
        /// Main graph rendering method 
        /// </summary>
        private void RenderGraph()
        {
            // Draw the graph only if the canvas is available
            try
            {
                // Nothing can be laid out before the canvas has a size. ActualWidth and
                // ActualHeight stay 0 until the first layout pass, which sends early calls to the
                // reset branch at the end.
                if (TheCanvas != null && TheCanvas.ActualHeight > 0 && TheCanvas.ActualWidth > 0)
                {
                    // Every call starts from an empty canvas. This also removes
                    // TheScatterMeasurePoint, and only the branch with graphs adds it back, so
                    // with no graphs the measure point is not on the canvas.
                    TheCanvas.Children.Clear();

                    // Draw the frame of the chart
                    Rectangle FameRect = new Rectangle();
                    // The frame covers the whole canvas and is added first, so every later child
                    // is drawn over it.
                    FameRect.Width = TheCanvas.ActualWidth;
                    FameRect.Height = TheCanvas.ActualHeight;
                    FameRect.Fill = FrameBackgroundBrush;
                    FameRect.Stroke = FrameBorderBrush;
                    FameRect.StrokeThickness = FrameBorderThickness;
                    TheCanvas.Children.Add(FameRect);


                    // With no graphs only the frame is drawn, and the stored mapping is reset to
                    // zeros.
                    if (Charts != null && Charts.Count > 0)   // Only draw if charts are available
                    {
                        double MaxHeight = TheCanvas.ActualHeight;                                      // Heigth of display area
                        double MaxWidth = TheCanvas.ActualWidth;                                        // Width of displya area
                        // This is the total empty margin per axis in pixels, and it is split
                        // evenly. The mapping adds half of it before the smallest value, and the
                        // scaling leaves the other half after the largest. So MaxXValue lands 10
                        // pixels from the right edge and MaxYValue 10 pixels from the top.
                        double RangeLegendX = 20;                                                       // Offset for empthy space at the x axis
                        double RangeLegendY = 20;                                                       // Offset for empthy space at the y axis
                        // Fallback label margins, kept when ShowIdentifiers is false. Otherwise
                        // the measured label sizes replace them below.
                        double LegendHeightX = 30;                                                      // Legend height for the x axis
                        double LegendWidthY = 60;                                                       // Legend width of the y axis

                        // The extremes start at 0 rather than at the first point, so both ranges
                        // always contain 0. Points with x from 5 to 9 give MinXValue 0 and
                        // MaxXValue 9. As a result the axes drawn below cross at the data origin.
                        double MaxXValue = 0;                                                           // Smalllest and biggest Data - values in the x axis
                        double MinXValue = 0;
                        double MaxYValue = 0;                                                           // Smallest and biggest Dta - values in the y axis
                        double MinYValue = 0;


                        // First check the maximum and minimum values of the X axis and the Y axis
                        foreach (XYGraph ChartData in Charts)
                        {
                            // Graphs without points add nothing to the extremes. They are still
                            // visited in the drawing loop, where a plain graph without points
                            // yields a path with no points.
                            if (ChartData.ChartDataPoints.Length == 0) continue;
                            // A plain graph contributes its raw points. An interpolated graph
                            // contributes the sampled curve, so a curve that overshoots between
                            // its points still fits inside the y range.
                            if (ChartData.NewtonInterpolating == false)
                            {
                                for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length; DataCount++)
                                {
                                    if (ChartData.ChartDataPoints[DataCount].X > MaxXValue)
                                        MaxXValue = ChartData.ChartDataPoints[DataCount].X;

                                    if (ChartData.ChartDataPoints[DataCount].X < MinXValue)
                                        MinXValue = ChartData.ChartDataPoints[DataCount].X;

                                    if (ChartData.ChartDataPoints[DataCount].Y > MaxYValue)
                                        MaxYValue = ChartData.ChartDataPoints[DataCount].Y;

                                    if (ChartData.ChartDataPoints[DataCount].Y < MinYValue)
                                        MinYValue = ChartData.ChartDataPoints[DataCount].Y;
                                }
                            }
                            else
                            {
                                // There is room for the n raw points plus InterpolationDepth
                                // samples in each of the n - 1 gaps. For 3 points and depth 2 that
                                // is 3 + 2 * 2 = 7 entries.
                                DataPoint2D[] InterpolatedDatapoints = new DataPoint2D[ChartData.ChartDataPoints.Length + (ChartData.ChartDataPoints.Length - 1) * ChartData.InterpolationDepth];
                                for (int DataCount = 0; DataCount < InterpolatedDatapoints.Length; DataCount++)
                                {
                                    InterpolatedDatapoints[DataCount] = new DataPoint2D();
                                }

                                // The interpolator takes the coordinates as two parallel arrays,
                                // in the graph's point order.
                                double[] xarrray = new double[ChartData.ChartDataPoints.Length];
                                double[] yarray = new double[ChartData.ChartDataPoints.Length];
                                for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length; DataCount++)
                                {
                                    xarrray[DataCount] = ChartData.ChartDataPoints[DataCount].X;
                                    yarray[DataCount] = ChartData.ChartDataPoints[DataCount].Y;
                                }

                                NewtonInterpolation TheInterpolator = new NewtonInterpolation(xarrray, yarray);
                                // When the interpolator is not Ready, this graph adds nothing to
                                // the extremes. The drawing loop below still draws its raw points.
                                if (TheInterpolator.Ready == true)
                                {
                                    for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length; DataCount++)
                                    {
                                        for (int InterpCount = 0; InterpCount <= ChartData.InterpolationDepth; InterpCount++)
                                        {
                                            if (InterpCount == 0)
                                            {
                                                // Slot i * (depth + 1) holds raw point i, and the
                                                // next depth slots hold samples toward point i + 1.
                                                // With depth 2 the raw points go to slots 0, 3 and
                                                // 6.
                                                InterpolatedDatapoints[DataCount * (ChartData.InterpolationDepth + 1) + InterpCount].X = ChartData.ChartDataPoints[DataCount].X;
                                                InterpolatedDatapoints[DataCount * (ChartData.InterpolationDepth + 1) + InterpCount].Y = ChartData.ChartDataPoints[DataCount].Y;
                                            }
                                            else
                                            {
                                                // The last raw point has no gap after it. Its sample
                                                // slots would start at index n + (n - 1) * depth,
                                                // one past the end of the array, so skipping them
                                                // keeps every index in range.
                                                if (DataCount < ChartData.ChartDataPoints.Length - 1)
                                                {
                                                    // The samples are evenly spaced in x between
                                                    // neighbours. From x = 0 to x = 3 with depth 2, the
                                                    // step is 3 / 3 = 1, giving samples at x = 1 and x =
                                                    // 2, whose y values come from GetFx.
                                                    double xdif = (ChartData.ChartDataPoints[DataCount + 1].X - ChartData.ChartDataPoints[DataCount].X) / (ChartData.InterpolationDepth + 1);
                                                    double xinterp = ChartData.ChartDataPoints[DataCount].X + InterpCount * xdif;
                                                    InterpolatedDatapoints[DataCount * (ChartData.InterpolationDepth + 1) + InterpCount].X = xinterp;
                                                    InterpolatedDatapoints[DataCount * (ChartData.InterpolationDepth + 1) + InterpCount].Y = TheInterpolator.GetFx(xinterp);
                                                }
                                            }
                                        }
                                    }

                                    // The extremes are taken over the raw points and the samples
                                    // together.
                                    for (int DataCount = 0; DataCount < InterpolatedDatapoints.Length; DataCount++)
                                    {
                                        if (InterpolatedDatapoints[DataCount].X > MaxXValue) 
                                            MaxXValue = InterpolatedDatapoints[DataCount].X;

                                        if (InterpolatedDatapoints[DataCount].X < MinXValue)
                                            MinXValue = InterpolatedDatapoints[DataCount].X;


                                        if (InterpolatedDatapoints[DataCount].Y > MaxYValue)
                                            MaxYValue = InterpolatedDatapoints[DataCount].Y;

                                        if (InterpolatedDatapoints[DataCount].Y < MinYValue)
                                            MinYValue = InterpolatedDatapoints[DataCount].Y;
                                    }
                                }
                            }
                        }



                        // Calculation of the LegendWidth of the y identifiers, if they should be shown
                        double IdentifierWidthY = 0;
                        double IdentifierHeightX = 0;
                        // The label sizes feed the margins, so they are measured before any
                        // scaling is fixed.
                        if (ShowIdentifiers)
                        {
                            // Label sizes are measured from the texts of the smallest and the largest
                            // y value. The wider one is the reserved width of the y labels; the
                            // height is used for the x labels.
                            Size MinYLabelSize = PrintedTXTsize(PrintedTXT(MinYValue, MinYValue, MaxYValue), IdentifiersFontFamily, IdentifiersFontSize);
                            // Only the texts of the two extreme values are measured.
                            // PrintedTXTsize wraps each text in two letters, so both sizes include
                            // a small extra allowance.
                            IdentifierWidthY = Math.Max(MinYLabelSize.Width, PrintedTXTsize(PrintedTXT(MaxYValue, MinYValue, MaxYValue), IdentifiersFontFamily, IdentifiersFontSize).Width);
                            IdentifierHeightX = MinYLabelSize.Height;

                            // Check if the legend height has to be increased to length of the identifiers
                            double RangeX = MaxXValue - MinXValue;
                            // This is a first guess of pixels per x unit, using the label width as
                            // the margin. It only decides how much of the label width the negative
                            // side of the axis already covers. With width 400, label width 40 and
                            // x from -4 to 10, it is (400 - 20 - 40) / 14 ≈ 24.3.
                            double EstimatedScalingX = (MaxWidth - RangeLegendX - IdentifierWidthY) / RangeX;

                            double RangeY = MaxYValue - MinYValue;
                            // Pixels per y unit, estimated the same way from the canvas height.
                            double EstimatedScalingY = (MaxHeight - RangeLegendY - IdentifierHeightX) / RangeY;

                            // For a positive scaling this condition holds whenever MinXValue is 0
                            // or negative. With MinXValue 0 the whole label width is reserved.
                            // With negative values, the stretch left of the y axis,
                            // |EstimatedScalingX * MinXValue| pixels, already holds the labels, so
                            // only the rest is reserved. In the example, 40 - 24.3 * 4 is negative
                            // and becomes 0 below.
                            if ((MinXValue >= 0) || ((MinXValue < 0) && ((EstimatedScalingX * MinXValue) < IdentifierWidthY)))
                            {
                                if (MinXValue >= 0)
                                {
                                    LegendWidthY = IdentifierWidthY;
                                }
                                else
                                {
                                    LegendWidthY = IdentifierWidthY - Math.Abs(EstimatedScalingX * MinXValue);
                                }
                            }

                            // A negative remainder means the negative x range is wider than the
                            // labels, so no extra left margin is needed.
                            if (LegendWidthY < 0) LegendWidthY = 0;



                            // The bottom margin follows the same reasoning, using the label height
                            // and the stretch below the x axis.
                            if ((MinYValue >= 0) || ((MinYValue < 0) && ((EstimatedScalingY * MinYValue) < IdentifierHeightX)))
                            {
                                if (MinYValue >= 0)
                                {
                                    LegendHeightX = IdentifierHeightX;
                                }
                                else
                                {
                                    LegendHeightX = IdentifierHeightX - Math.Abs(EstimatedScalingY * MinYValue);
                                }
                            }


                            if (LegendHeightX < 0) LegendHeightX = 0;
                        }

                        

                        // Calculate the scaling factor of the Canvas and the OffSet
                        double RangeXValues = MaxXValue - MinXValue;
                        double RangeYValues = MaxYValue - MinYValue;
                        // Pixels per data unit, after both margins are taken off. With width 400,
                        // LegendWidthY 60 and x from 0 to 10, it is (400 - 20 - 60) / 10 = 32, so
                        // x 0 maps to canvas x 70 and x 10 maps to 390.
                        double ScalingX = (MaxWidth - RangeLegendX - LegendWidthY) / RangeXValues;
                        // The same for y. Height 300, LegendHeightX 30 and y from 0 to 25 give
                        // (300 - 20 - 30) / 25 = 10, so y 0 maps to canvas y 260 and y 25 maps to
                        // 10.
                        double ScalingY = (MaxHeight - RangeLegendY - LegendHeightX) / RangeYValues;

                        
                        // Generate the pathes for the x axis and the y axis
                        Path XAxisPath = new Path();
                        XAxisPath.Stroke = XAxisBrush;
                        XAxisPath.StrokeThickness = XAxisThickness;

                        Path YAxisPath = new Path();
                        YAxisPath.Stroke = YAxisBrush;
                        YAxisPath.StrokeThickness = YAxisThickness;


                        // Start point for the x axis
                        double xAxisY = 0;
                        // The x axis is placed at y = 0, or at the nearer end of the y range if 0
                        // lay outside it. Because the extremes are seeded at 0, it stays at 0.
                        if (MinYValue > 0) xAxisY = MinYValue;
                        if (MaxYValue < 0) xAxisY = MaxYValue;

                        DataPoint2D XAxisP1 = new DataPoint2D();
                        // The x axis spans the full x range at that height.
                        XAxisP1.X = MinXValue; XAxisP1.Y = xAxisY;

                        DataPoint2D XAxisP2 = new DataPoint2D();
                        XAxisP2.X = MaxXValue; XAxisP2.Y = xAxisY;


                        // Each axis is a path with one figure, made of a single straight segment
                        // between the two mapped end points.
                        PathFigure pFigX = new PathFigure();
                        pFigX.StartPoint = DataPointToCanvasPoint(XAxisP1, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                        LineSegment pLineSegmentX = new LineSegment();
                        pLineSegmentX.Point = DataPointToCanvasPoint(XAxisP2, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                        PathSegmentCollection pSegmentColX = new PathSegmentCollection();
                        pSegmentColX.Add(pLineSegmentX);

                        pFigX.Segments = pSegmentColX;
                        PathFigureCollection pFigureColX = new PathFigureCollection();
                        pFigureColX.Add(pFigX);

                        PathGeometry pGeoX = new PathGeometry();
                        pGeoX.Figures = pFigureColX;
                        XAxisPath.Data = pGeoX;



                        // Start point for the y axis
                        double YAxisX = 0;
                        // Likewise, the y axis sits at x = 0, clamped into the x range, and spans
                        // MinYValue to MaxYValue.
                        if (MinXValue > 0) YAxisX = MinXValue;
                        if (MaxXValue < 0) YAxisX = MaxXValue;

                        DataPoint2D YAxisP1 = new DataPoint2D();
                        YAxisP1.X = YAxisX; YAxisP1.Y = MinYValue;

                        DataPoint2D YAxisP2 = new DataPoint2D();
                        YAxisP2.X = YAxisX; YAxisP2.Y = MaxYValue;



                        PathFigure pFigY = new PathFigure();
                        pFigY.StartPoint = DataPointToCanvasPoint(YAxisP1, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                        LineSegment pLineSegmentY = new LineSegment();
                        pLineSegmentY.Point = DataPointToCanvasPoint(YAxisP2, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                        PathSegmentCollection pSegmentColY = new PathSegmentCollection();
                        pSegmentColY.Add(pLineSegmentY);

                        pFigY.Segments = pSegmentColY;
                        PathFigureCollection pFigureColY = new PathFigureCollection();
                        pFigureColY.Add(pFigY);

                        PathGeometry pGeoY = new PathGeometry();
                        pGeoY.Figures = pFigureColY;
                        YAxisPath.Data = pGeoY;




                        // Add Line pathes to the canvas
                        TheCanvas.Children.Add(XAxisPath);
                        TheCanvas.Children.Add(YAxisPath);



                        // Axis markers
                        if (ShowAxisMarkers)
                        {
                            // Calculate the distance between the markers automatic
                            double XAxisStep = XAxisMarkersDistance;
                            // The manual distances are only the starting values; the automatic
                            // options below replace them.
                            double YAxisStep = YAxisMarkersDistance;

                            if (AxisMarkersXdistancePositionAutomatic)
                            {
                                // The step is seeded from the first two points of the first graph
                                // that has at least two points, or 1 when that gap is 0. It is
                                // then lowered to any smaller non-zero gap between consecutive
                                // points of any graph. For graphs with x 0, 2, 5 and x 0, 0.5 it
                                // starts at 2 and ends at 0.5. If no graph has two points, the
                                // manual distance stays.
                                bool ThFirst = true;
                                foreach (XYGraph ChartData in Charts)
                                {
                                    if (ChartData.ChartDataPoints.Length < 2) continue;

                                    if (ThFirst)
                                    {
                                        XAxisStep = Math.Abs(ChartData.ChartDataPoints[1].X - ChartData.ChartDataPoints[0].X);      // Set the initial distance to the first distance [1] - [0] between to markers (prevent value 0)   
                                        if (XAxisStep <= 0) XAxisStep = 1;
                                        ThFirst = false;
                                    }

                                    for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length - 1; DataCount++)
                                    {
                                        // Zero gaps from repeated x values are ignored, so the
                                        // automatic step never becomes 0 and the marker loops
                                        // always advance.
                                        if ((Math.Abs(ChartData.ChartDataPoints[DataCount + 1].X - ChartData.ChartDataPoints[DataCount].X) < XAxisStep) && (Math.Abs(ChartData.ChartDataPoints[DataCount + 1].X - ChartData.ChartDataPoints[DataCount].X) > 0))    // Prevent values unequal zero
                                        {
                                            XAxisStep = Math.Abs(ChartData.ChartDataPoints[DataCount + 1].X - ChartData.ChartDataPoints[DataCount].X);
                                        }
                                    }
                                }

                            }

                            if (AxisMarkersYdistancePositionAutomatic)
                            {
                                // The same search runs on y. It compares neighbours in point
                                // order, not sorted y values, so for y 0, 10, 1 the step becomes
                                // min(10, 9) = 9.
                                bool ThFirst = true;
                                foreach (XYGraph ChartData in Charts)
                                {
                                    if (ChartData.ChartDataPoints.Length < 2) continue;

                                    if (ThFirst)
                                    {
                                        YAxisStep = Math.Abs(ChartData.ChartDataPoints[1].Y - ChartData.ChartDataPoints[0].Y);      // Set the initial distance to the first distance [1] - [0] between to markers (prevent value 0)   
                                        if (YAxisStep <= 0) YAxisStep = 1;
                                        ThFirst = false;
                                    }

                                    for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length - 1; DataCount++)
                                    {
                                        if ((Math.Abs(ChartData.ChartDataPoints[DataCount + 1].Y - ChartData.ChartDataPoints[DataCount].Y) < YAxisStep) && (Math.Abs(ChartData.ChartDataPoints[DataCount + 1].Y - ChartData.ChartDataPoints[DataCount].Y) > 0))    // Prevent values unequal zero
                                        {
                                            YAxisStep = Math.Abs(ChartData.ChartDataPoints[DataCount + 1].Y - ChartData.ChartDataPoints[DataCount].Y);        
                                        }
                                    }
                                }
                            }


                            // Draw the axis markers   
                            double CurrentXValue = YAxisX;
                            // Markers start at the axis crossing and walk outward in both
                            // directions, so one tick always falls on the crossing.
                            double CurrentYValue = xAxisY;

                            int StepCount = 1;
                            int StepCounter = 0;
                            // StepCounter counts ticks since the last label. With StepCount 10 the
                            // crossing tick gets no label, and the ticks 10, 20 and so on away
                            // from it do.
                            if (ShowIdentifiers) StepCount = Math.Max(1, (int)(RangeXValues / NrOfIdentifiersXAxis / XAxisStep)); 

                            // side of the x axis
                            while (DataXToCanvasX(CurrentXValue, ScalingX, RangeLegendX, MinXValue, LegendWidthY) <= (TheCanvas.ActualWidth - RangeLegendX / 2))
                            {

                                // The right walk continues while a tick stays within the 10-pixel
                                // right margin, which is where MaxXValue maps. It therefore ends
                                // at the last tick inside the data range.
                                Path XAxisMarkPath = new Path();
                                XAxisMarkPath.Stroke = XAxisBrush;
                                XAxisMarkPath.StrokeThickness = XAxisThickness;

                                DataPoint2D XAxisMarkP1 = new DataPoint2D();
                                XAxisMarkP1.X = CurrentXValue; XAxisMarkP1.Y = CurrentYValue;

                                DataPoint2D XAxisMarkP2 = new DataPoint2D();
                                // The tick runs XAxisMarkersLength pixels downward. Dividing by
                                // ScalingY turns pixels into data units, and a smaller y maps
                                // lower on the canvas. A length of 3 at ScalingY 10 is 0.3 units.
                                XAxisMarkP2.X = CurrentXValue; XAxisMarkP2.Y = CurrentYValue - XAxisMarkersLength / ScalingY;


                                PathFigure pFigXM = new PathFigure();
                                pFigXM.StartPoint = DataPointToCanvasPoint(XAxisMarkP1, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                LineSegment pLineSegmentXM = new LineSegment();
                                pLineSegmentXM.Point = DataPointToCanvasPoint(XAxisMarkP2, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                PathSegmentCollection pSegmentColXM = new PathSegmentCollection();
                                pSegmentColXM.Add(pLineSegmentXM);

                                pFigXM.Segments = pSegmentColXM;
                                PathFigureCollection pFigureColXM = new PathFigureCollection();
                                pFigureColXM.Add(pFigXM);

                                PathGeometry pGeoXM = new PathGeometry();
                                pGeoXM.Figures = pFigureColXM;
                                XAxisMarkPath.Data = pGeoXM;


                                // Add Line pathes to the canvas
                                TheCanvas.Children.Add(XAxisMarkPath);

                                // Draw the identifiers
                                if (ShowIdentifiers)
                                {
                                    if (StepCounter == StepCount)
                                    {
                                        // The label is formatted with the x range, so all x labels
                                        // share one number format.
                                        string Ident = PrintedTXT(CurrentXValue, MinXValue, MaxXValue);

                                        // The label box has the width of the y labels and is
                                        // centered under the tick end, hanging below it.
                                        TextBlock Iden = GetTextBlock(Ident, IdentifierWidthY);
                                        Iden.TextAlignment = TextAlignment.Center;
                                        Point CanvasPoint = DataPointToCanvasPoint(XAxisMarkP2, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                        // A label is added only if its box fits horizontally
                                        // inside the canvas, so ticks near the edges may stay
                                        // unlabeled.
                                        if (((CanvasPoint.X - IdentifierWidthY / 2) >= 0) && ((CanvasPoint.X + IdentifierWidthY / 2) <= TheCanvas.ActualWidth))
                                        {
                                            TheCanvas.Children.Add(Iden);
                                            Canvas.SetLeft(Iden, CanvasPoint.X - IdentifierWidthY / 2);
                                            Canvas.SetTop(Iden, CanvasPoint.Y);
                                        }


                                        // Resetting here and incrementing below puts the next
                                        // label exactly StepCount ticks later.
                                        StepCounter = 0;
                                    }

                                    StepCounter++;
                                }


                                CurrentXValue += XAxisStep;
                            }


                            // other side of the x axis
                            CurrentXValue = YAxisX;
                            // The left walk starts at the crossing again with a fresh counter. The
                            // crossing tick is drawn a second time, and the labels on both sides
                            // stay at the same distances from it.
                            StepCounter = 0;

                            // The limit is 10 pixels from the canvas edge, not where MinXValue
                            // maps. When a left label margin is reserved, the ticks therefore
                            // continue into that strip.
                            while (DataXToCanvasX(CurrentXValue, ScalingX, RangeLegendX, MinXValue, LegendWidthY) >= (0 + RangeLegendX / 2))
                            {

                                Path XAxisMarkPath = new Path();
                                XAxisMarkPath.Stroke = XAxisBrush;
                                XAxisMarkPath.StrokeThickness = XAxisThickness;

                                DataPoint2D XAxisMarkP1 = new DataPoint2D();
                                XAxisMarkP1.X = CurrentXValue; XAxisMarkP1.Y = CurrentYValue;

                                DataPoint2D XAxisMarkP2 = new DataPoint2D();
                                XAxisMarkP2.X = CurrentXValue; XAxisMarkP2.Y = CurrentYValue - XAxisMarkersLength / ScalingY;


                                PathFigure pFigXM = new PathFigure();
                                pFigXM.StartPoint = DataPointToCanvasPoint(XAxisMarkP1, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                LineSegment pLineSegmentXM = new LineSegment();
                                pLineSegmentXM.Point = DataPointToCanvasPoint(XAxisMarkP2, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                PathSegmentCollection pSegmentColXM = new PathSegmentCollection();
                                pSegmentColXM.Add(pLineSegmentXM);

                                pFigXM.Segments = pSegmentColXM;
                                PathFigureCollection pFigureColXM = new PathFigureCollection();
                                pFigureColXM.Add(pFigXM);

                                PathGeometry pGeoXM = new PathGeometry();
                                pGeoXM.Figures = pFigureColXM;
                                XAxisMarkPath.Data = pGeoXM;


                                // Add Line pathes to the canvas
                                TheCanvas.Children.Add(XAxisMarkPath);


                                // Draw the identifiers
                                if (ShowIdentifiers)
                                {
                                    if (StepCounter == StepCount)
                                    {
                                        string Ident = PrintedTXT(CurrentXValue, MinXValue, MaxXValue);

                                        TextBlock Iden = GetTextBlock(Ident, IdentifierWidthY);
                                        Iden.TextAlignment = TextAlignment.Center;
                                        Point CanvasPoint = DataPointToCanvasPoint(XAxisMarkP2, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                        if (((CanvasPoint.X - IdentifierWidthY / 2) >= 0) && ((CanvasPoint.X + IdentifierWidthY / 2) <= TheCanvas.ActualWidth))
                                        {
                                            TheCanvas.Children.Add(Iden);
                                            Canvas.SetLeft(Iden, CanvasPoint.X - IdentifierWidthY / 2);
                                            Canvas.SetTop(Iden, CanvasPoint.Y);
                                        }

                                        StepCounter = 0;
                                    }

                                    StepCounter++;
                                }


                                CurrentXValue -= XAxisStep;
                            }




                            // Draw Markers for the Y axis
                            CurrentXValue = YAxisX;
                            CurrentYValue = xAxisY;
                            StepCount = 1;
                            StepCounter = 0;
                            // StepCount is recomputed from the y range, NrOfIdentifiersYAxis and
                            // the y step, so x and y labels have independent spacing.
                            if (ShowIdentifiers) StepCount = Math.Max(1, (int)(RangeYValues / NrOfIdentifiersYAxis / YAxisStep));

                            // Top part
                            while (DataYToCanvasY(CurrentYValue, ScalingY, RangeLegendY, MinYValue, MaxHeight, LegendHeightX) >= (0 + RangeLegendY / 2))
                            {
                                // The upward walk stops at the 10-pixel top margin, which is where
                                // MaxYValue maps.
                                Path YAxisMarkPath = new Path();
                                YAxisMarkPath.Stroke = YAxisBrush;
                                YAxisMarkPath.StrokeThickness = YAxisThickness;

                                DataPoint2D YAxisMarkP1 = new DataPoint2D();
                                YAxisMarkP1.X = CurrentXValue; YAxisMarkP1.Y = CurrentYValue;

                                DataPoint2D YAxisMarkP2 = new DataPoint2D();
                                // The tick runs YAxisMarkersLength pixels to the left of the axis,
                                // converted into data units through ScalingX.
                                YAxisMarkP2.X = CurrentXValue - YAxisMarkersLength / ScalingX;
                                YAxisMarkP2.Y = CurrentYValue;


                                PathFigure pFigYM = new PathFigure();
                                pFigYM.StartPoint = DataPointToCanvasPoint(YAxisMarkP1, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                LineSegment pLineSegmentYM = new LineSegment();
                                pLineSegmentYM.Point = DataPointToCanvasPoint(YAxisMarkP2, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                PathSegmentCollection pSegmentColYM = new PathSegmentCollection();
                                pSegmentColYM.Add(pLineSegmentYM);

                                pFigYM.Segments = pSegmentColYM;
                                PathFigureCollection pFigureColYM = new PathFigureCollection();
                                pFigureColYM.Add(pFigYM);

                                PathGeometry pGeoYM = new PathGeometry();
                                pGeoYM.Figures = pFigureColYM;
                                YAxisMarkPath.Data = pGeoYM;


                                // Add Line pathes to the canvas
                                TheCanvas.Children.Add(YAxisMarkPath);

                                // Draw the identifiers
                                if (ShowIdentifiers)
                                {
                                    if (StepCounter == StepCount)
                                    {
                                        string Ident = PrintedTXT(CurrentYValue, MinYValue, MaxYValue);

                                        // The y label box is as wide as the wider of the two
                                        // measured extreme labels, and its text is right-aligned
                                        // to the box's right edge.
                                        TextBlock Iden = GetTextBlock(Ident, IdentifierWidthY);
                                        TheCanvas.Children.Add(Iden);
                                        Point CanvasPoint = DataPointToCanvasPoint(YAxisMarkP1, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                        // ScalingX * (YAxisMarkersLength / ScalingX) is the tick
                                        // length in pixels, so the box's right edge meets the tick
                                        // tip. With the axis at canvas x 70, a label width of 40
                                        // and a length of 3, the left edge is at 27.
                                        Canvas.SetLeft(Iden, CanvasPoint.X - (IdentifierWidthY + ScalingX * (YAxisMarkersLength / ScalingX)));
                                        // Subtracting half the label height centers the text
                                        // vertically on the tick.
                                        Canvas.SetTop(Iden, CanvasPoint.Y - IdentifierHeightX / 2.0);


                                        StepCounter = 0;
                                    }

                                    StepCounter++;
                                }


                                CurrentYValue += YAxisStep;
                            }


                            // Draw Markers for the Y axis
                            CurrentYValue = xAxisY;
                            StepCounter = 0;

                            // The downward walk stops where MinYValue maps, 10 pixels plus
                            // LegendHeightX above the bottom edge, so these ticks stay out of the
                            // bottom label strip.
                            while (DataYToCanvasY(CurrentYValue, ScalingY, RangeLegendY, MinYValue, MaxHeight, LegendHeightX) <= (TheCanvas.ActualHeight - (RangeLegendY / 2.0 + LegendHeightX)))
                            {
                                Path YAxisMarkPath = new Path();
                                YAxisMarkPath.Stroke = YAxisBrush;
                                YAxisMarkPath.StrokeThickness = YAxisThickness;

                                DataPoint2D YAxisMarkP1 = new DataPoint2D();
                                YAxisMarkP1.X = CurrentXValue; YAxisMarkP1.Y = CurrentYValue;

                                DataPoint2D YAxisMarkP2 = new DataPoint2D();
                                YAxisMarkP2.X = CurrentXValue - YAxisMarkersLength / ScalingX;
                                YAxisMarkP2.Y = CurrentYValue;


                                PathFigure pFigYM = new PathFigure();
                                pFigYM.StartPoint = DataPointToCanvasPoint(YAxisMarkP1, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                LineSegment pLineSegmentYM = new LineSegment();
                                pLineSegmentYM.Point = DataPointToCanvasPoint(YAxisMarkP2, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                PathSegmentCollection pSegmentColYM = new PathSegmentCollection();
                                pSegmentColYM.Add(pLineSegmentYM);

                                pFigYM.Segments = pSegmentColYM;
                                PathFigureCollection pFigureColYM = new PathFigureCollection();
                                pFigureColYM.Add(pFigYM);

                                PathGeometry pGeoYM = new PathGeometry();
                                pGeoYM.Figures = pFigureColYM;
                                YAxisMarkPath.Data = pGeoYM;


                                // Add Line pathes to the canvas
                                TheCanvas.Children.Add(YAxisMarkPath);

                                // Draw the identifiers
                                if (ShowIdentifiers)
                                {
                                    if (StepCounter == StepCount)
                                    {
                                        string Ident = PrintedTXT(CurrentYValue, MinYValue, MaxYValue);

                                        TextBlock Iden = GetTextBlock(Ident, IdentifierWidthY);
                                        TheCanvas.Children.Add(Iden);
                                        Point CanvasPoint = DataPointToCanvasPoint(YAxisMarkP1, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                        Canvas.SetLeft(Iden, CanvasPoint.X - (IdentifierWidthY + ScalingX * (YAxisMarkersLength / ScalingX)));
                                        Canvas.SetTop(Iden, CanvasPoint.Y - IdentifierHeightX / 2.0);


                                        StepCounter = 0;
                                    }

                                    StepCounter++;
                                }


                                CurrentYValue -= YAxisStep;
                            }
                        }



                        // Units of the axis
                        if (ShowIdentifiers)
                        {
                            // Each unit text appears once near one end of its axis. The branches
                            // below pick the end on the side where the data lies.
                            TextBlock XUnits = new TextBlock();
                            XUnits.Text = IdentifiersUnitXAxis;
                            XUnits.FontSize = IdentifiersFontSize;
                            XUnits.Foreground = IdentifiersForeground;
                            XUnits.FontFamily = IdentifiersFontFamily;
                            XUnits.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            XUnits.HorizontalAlignment = HorizontalAlignment.Right;
                            XUnits.TextAlignment = TextAlignment.Right;
                            XUnits.Background = new SolidColorBrush(Colors.Transparent);
                            TheCanvas.Children.Add(XUnits);

                            // The size is measured with PrintedTXTsize, so it includes the two
                            // extra letters. The width is used to right-align the text at the axis
                            // end.
                            Size XTextSpace = PrintedTXTsize(IdentifiersUnitXAxis, IdentifiersFontFamily, IdentifiersFontSize);


                            TextBlock YUnits = new TextBlock();
                            YUnits.Text = IdentifiersUnitYAxis;
                            YUnits.FontSize = IdentifiersFontSize;
                            YUnits.Foreground = IdentifiersForeground;
                            YUnits.FontFamily = IdentifiersFontFamily;
                            YUnits.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            YUnits.HorizontalAlignment = HorizontalAlignment.Right;
                            YUnits.TextAlignment = TextAlignment.Right;
                            YUnits.Background = new SolidColorBrush(Colors.Transparent);
                            TheCanvas.Children.Add(YUnits);

                            Size YTextSpace = PrintedTXTsize(IdentifiersUnitYAxis, IdentifiersFontFamily, IdentifiersFontSize);

                            

                            // MaxXValue is never below 0 here, so the else branches cover graphs
                            // whose x values are all 0 or negative, with MaxXValue exactly 0.
                            if (MaxXValue > 0)
                            {
                                if (MaxYValue > 0)
                                {
                                    // X: right end of the X axis
                                    DataPoint2D XAxisLEnd = new DataPoint2D();
                                    XAxisLEnd.X = MaxXValue;
                                    XAxisLEnd.Y = xAxisY;

                                    Point XAxisLEndPoint = DataPointToCanvasPoint(XAxisLEnd, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    // The x unit is right-aligned at the right end of the x axis
                                    // and raised its own height plus 10 pixels above it.
                                    Canvas.SetLeft(XUnits, XAxisLEndPoint.X - XTextSpace.Width);
                                    Canvas.SetTop(XUnits, XAxisLEndPoint.Y - XTextSpace.Height - 10);



                                    // Y: upper end of the Y Axis
                                    DataPoint2D YAxisLEnd = new DataPoint2D();
                                    YAxisLEnd.X = YAxisX;
                                    YAxisLEnd.Y = MaxYValue;

                                    Point YAxisLEndPoint = DataPointToCanvasPoint(YAxisLEnd, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    // The y unit goes 10 pixels to the right of the top end of the
                                    // y axis.
                                    Canvas.SetLeft(YUnits, YAxisLEndPoint.X + 10);
                                    Canvas.SetTop(YUnits, YAxisLEndPoint.Y);
                                }
                                else
                                {
                                    // X: right end of the X axis
                                    DataPoint2D XAxisLEnd = new DataPoint2D();
                                    XAxisLEnd.X = MaxXValue;
                                    XAxisLEnd.Y = xAxisY;

                                    Point XAxisLEndPoint = DataPointToCanvasPoint(XAxisLEnd, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    Canvas.SetLeft(XUnits, XAxisLEndPoint.X - XTextSpace.Width);
                                    // With no positive y values there is nothing above the x axis.
                                    // So the x unit goes 10 pixels below the axis end, and the y
                                    // unit goes beside the lower end of the y axis.
                                    Canvas.SetTop(XUnits, XAxisLEndPoint.Y + 10);



                                    // Y: lower end of the Y Axis
                                    DataPoint2D YAxisLEnd = new DataPoint2D();
                                    YAxisLEnd.X = YAxisX;
                                    YAxisLEnd.Y = MinYValue;

                                    Point YAxisLEndPoint = DataPointToCanvasPoint(YAxisLEnd, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    Canvas.SetLeft(YUnits, YAxisLEndPoint.X + 10);
                                    Canvas.SetTop(YUnits, YAxisLEndPoint.Y - YTextSpace.Height - 10);
                                }
                            }
                            else
                            {
                                if (MaxYValue > 0)
                                {
                                    // X: left end of the X axis
                                    DataPoint2D XAxisLEnd = new DataPoint2D();
                                    XAxisLEnd.X = MinXValue;
                                    XAxisLEnd.Y = xAxisY;

                                    Point XAxisLEndPoint = DataPointToCanvasPoint(XAxisLEnd, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    // With no positive x values, the x unit starts at the left end
                                    // of the x axis, above it.
                                    Canvas.SetLeft(XUnits, XAxisLEndPoint.X);
                                    Canvas.SetTop(XUnits, XAxisLEndPoint.Y - YTextSpace.Height - 10);



                                    // Y: upper end of the Y Axis
                                    DataPoint2D YAxisLEnd = new DataPoint2D();
                                    YAxisLEnd.X = YAxisX;
                                    YAxisLEnd.Y = MaxYValue;

                                    Point YAxisLEndPoint = DataPointToCanvasPoint(YAxisLEnd, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    // The y unit goes to the left of the top end of the y axis, 10
                                    // pixels below it.
                                    Canvas.SetLeft(YUnits, YAxisLEndPoint.X - YTextSpace.Width - 10);
                                    Canvas.SetTop(YUnits, YAxisLEndPoint.Y + 10);
                                }
                                else
                                {
                                    // X: left end of the X axis
                                    DataPoint2D XAxisLEnd = new DataPoint2D();
                                    XAxisLEnd.X = MinXValue;
                                    XAxisLEnd.Y = xAxisY;

                                    Point XAxisLEndPoint = DataPointToCanvasPoint(XAxisLEnd, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    // With neither positive x nor positive y values, both units
                                    // sit at the lower-left ends of their axes: the x unit below,
                                    // the y unit to the left.
                                    Canvas.SetLeft(XUnits, XAxisLEndPoint.X + 10);
                                    Canvas.SetTop(XUnits, XAxisLEndPoint.Y + 10);



                                    // Y: lower end of the Y Axis
                                    DataPoint2D YAxisLEnd = new DataPoint2D();
                                    YAxisLEnd.X = YAxisX;
                                    YAxisLEnd.Y = MinYValue;

                                    Point YAxisLEndPoint = DataPointToCanvasPoint(YAxisLEnd, ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    Canvas.SetLeft(YUnits, YAxisLEndPoint.X - YTextSpace.Width - 10);
                                    Canvas.SetTop(YUnits, YAxisLEndPoint.Y - YTextSpace.Height - 10);
                                }
                            }
                        }


                        // Draw the charts 
                        foreach (XYGraph ChartData in Charts)
                        {
                            // Draw the chart
                            Path GraphPath = new Path();
                            // One path per graph, in the graph's color, with a fixed line width of
                            // 1.
                            GraphPath.Stroke = ChartData.GraphColor;
                            GraphPath.StrokeThickness = 1;

                            PathFigure pFigGraph = new PathFigure();
                            
                            // The line starts at the first raw point; a graph without points
                            // draws an empty line.
                            if (ChartData.ChartDataPoints.Length > 0) pFigGraph.StartPoint = DataPointToCanvasPoint(ChartData.ChartDataPoints[0], ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                            // These points feed one polyline segment. In the plain case the first
                            // point appears both as StartPoint and as the first polyline point.
                            PointCollection ThePoints = new PointCollection();
                            if (ChartData.NewtonInterpolating == false)
                            {
                                for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length; DataCount++)
                                {
                                    ThePoints.Add(DataPointToCanvasPoint(ChartData.ChartDataPoints[DataCount], ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY));
                                }
                            }
                            else
                            {
                                double[] xarrray = new double[ChartData.ChartDataPoints.Length];
                                double[] yarray = new double[ChartData.ChartDataPoints.Length];
                                for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length; DataCount++)
                                {
                                    xarrray[DataCount] = ChartData.ChartDataPoints[DataCount].X;
                                    yarray[DataCount] = ChartData.ChartDataPoints[DataCount].Y;
                                }

                                // The interpolator is rebuilt from the same arrays as in the
                                // extremes pass.
                                NewtonInterpolation TheInterpolator = new NewtonInterpolation(xarrray, yarray);
                                if (TheInterpolator.Ready == true)
                                {
                                    // Border points extend the curve across the x range of all
                                    // graphs: one at MinXValue if this graph starts later, and one
                                    // at MaxXValue if it ends earlier. Element [0] and the last
                                    // element are taken as the ends, which match the curve's x
                                    // ends only when the points are in ascending x order.
                                    int AddBorderPoints = 0;
                                    if (MinXValue < ChartData.ChartDataPoints[0].X) AddBorderPoints++;
                                    if (MaxXValue > ChartData.ChartDataPoints[ChartData.ChartDataPoints.Length - 1].X) AddBorderPoints++;

                                    // The array holds the n raw points plus 0, 1 or 2 border
                                    // points.
                                    DataPoint2D[] InterpolatedDPoints = new DataPoint2D[ChartData.ChartDataPoints.Length + AddBorderPoints];
                                    for (int DataCount = 0; DataCount < InterpolatedDPoints.Length; DataCount++)
                                    {
                                        InterpolatedDPoints[DataCount] = new DataPoint2D();
                                    }

                                    int DataStartValue = 0;
                                    if (MinXValue < ChartData.ChartDataPoints[0].X)
                                    {
                                        DataStartValue = 1;
                                        InterpolatedDPoints[0].X = MinXValue;
                                        // The y value at the border comes from the interpolator,
                                        // outside the graph's own points.
                                        InterpolatedDPoints[0].Y = TheInterpolator.GetFx(MinXValue);
                                    }

                                    for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length; DataCount++)
                                    {
                                        InterpolatedDPoints[DataCount + DataStartValue].X = ChartData.ChartDataPoints[DataCount].X;
                                        InterpolatedDPoints[DataCount + DataStartValue].Y = ChartData.ChartDataPoints[DataCount].Y;
                                    }

                                    if (MaxXValue > ChartData.ChartDataPoints[ChartData.ChartDataPoints.Length - 1].X)
                                    {
                                        InterpolatedDPoints[InterpolatedDPoints.Length - 1].X = MaxXValue;
                                        InterpolatedDPoints[InterpolatedDPoints.Length - 1].Y = TheInterpolator.GetFx(MaxXValue);
                                    }

                                    // The same densifying as in the extremes pass, now over the
                                    // points including the borders. With a border at x = -2 before
                                    // raw points 0 and 3 and depth 1, the array holds -2, -1, 0,
                                    // 1.5 and 3.
                                    DataPoint2D[] InterpolatedDatapoints = new DataPoint2D[InterpolatedDPoints.Length + (InterpolatedDPoints.Length - 1) * ChartData.InterpolationDepth];
                                    for (int DataCount = 0; DataCount < InterpolatedDatapoints.Length; DataCount++)
                                    {
                                        InterpolatedDatapoints[DataCount] = new DataPoint2D();
                                    }

                                    for (int DataCount = 0; DataCount < InterpolatedDPoints.Length; DataCount++)
                                    {
                                        for (int InterpCount = 0; InterpCount <= ChartData.InterpolationDepth; InterpCount++)
                                        {
                                            if (InterpCount == 0)
                                            {
                                                InterpolatedDatapoints[DataCount * (ChartData.InterpolationDepth + 1) + InterpCount].X = InterpolatedDPoints[DataCount].X;
                                                InterpolatedDatapoints[DataCount * (ChartData.InterpolationDepth + 1) + InterpCount].Y = InterpolatedDPoints[DataCount].Y;
                                            }
                                            else
                                            {
                                                if (DataCount < InterpolatedDPoints.Length - 1)
                                                {
                                                    double xdif = (InterpolatedDPoints[DataCount + 1].X - InterpolatedDPoints[DataCount].X) / (ChartData.InterpolationDepth + 1);
                                                    double xinterp = InterpolatedDPoints[DataCount].X + InterpCount * xdif;
                                                    InterpolatedDatapoints[DataCount * (ChartData.InterpolationDepth + 1) + InterpCount].X = xinterp;
                                                    InterpolatedDatapoints[DataCount * (ChartData.InterpolationDepth + 1) + InterpCount].Y = TheInterpolator.GetFx(xinterp);
                                                }
                                            }
                                        }
                                    }


                                    bool FirstPoint = true;
                                    for (int DataCount = 0; DataCount < InterpolatedDatapoints.Length; DataCount++)
                                    {
                                        // Samples outside the y range are left out. The extremes
                                        // pass sampled only between the graph's own points, so
                                        // values at the border extensions can fall outside that
                                        // range. Where samples are dropped, the polyline joins the
                                        // kept samples on either side directly.
                                        if ((InterpolatedDatapoints[DataCount].Y >= MinYValue) && (InterpolatedDatapoints[DataCount].Y <= MaxYValue))
                                        {
                                            ThePoints.Add(DataPointToCanvasPoint(InterpolatedDatapoints[DataCount], ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY));
                                            if (FirstPoint)
                                            {
                                                // StartPoint moves to the first kept sample,
                                                // replacing the raw first point set above.
                                                pFigGraph.StartPoint = DataPointToCanvasPoint(InterpolatedDatapoints[DataCount], ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);
                                                FirstPoint = false;
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // Without a ready interpolator, the raw points are drawn as a
                                    // plain polyline.
                                    for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length; DataCount++)
                                    {
                                        ThePoints.Add(DataPointToCanvasPoint(ChartData.ChartDataPoints[DataCount], ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY));
                                    }
                                }
                            }


                            PolyLineSegment pLineSegment = new PolyLineSegment();
                            // A single PolyLineSegment after StartPoint forms the whole graph
                            // line.
                            pLineSegment.Points = ThePoints;


                            PathSegmentCollection pSegmentColl = new PathSegmentCollection();
                            pSegmentColl.Add(pLineSegment);

                            pFigGraph.Segments = pSegmentColl;

                            PathFigureCollection pFigureCol = new PathFigureCollection();
                            pFigureCol.Add(pFigGraph);

                            PathGeometry pGeo = new PathGeometry();
                            pGeo.Figures = pFigureCol;
                            GraphPath.Data = pGeo;

                            // Add Line pathes to the canvas
                            TheCanvas.Children.Add(GraphPath);

                            // Draw the datapoints
                            if (ChartData.ShowDatapoints)
                            {
                                // Dots mark only the raw points, never the interpolated samples.
                                // Each is centered on its point and has a tooltip with its
                                // coordinates in the default number format.
                                for (int DataCount = 0; DataCount < ChartData.ChartDataPoints.Length; DataCount++)
                                {
                                    Ellipse TheEllispe = new Ellipse();
                                    TheEllispe.Width = ChartData.DataPointSize;
                                    TheEllispe.Height = ChartData.DataPointSize;
                                    TheEllispe.Fill = ChartData.DataPointBackground;
                                    TheEllispe.Stroke = ChartData.DataPointBorderBrush;
                                    TheEllispe.StrokeThickness = ChartData.DataPointBorderThickness;

                                    TheEllispe.ToolTip = "X: " + ChartData.ChartDataPoints[DataCount].X + "  /  Y: " + ChartData.ChartDataPoints[DataCount].Y;

                                    TheCanvas.Children.Add(TheEllispe);
                                    Point CanvasPoint = DataPointToCanvasPoint(ChartData.ChartDataPoints[DataCount], ScalingX, ScalingY, RangeLegendX, RangeLegendY, MaxHeight, MinXValue, MinYValue, LegendHeightX, LegendWidthY);

                                    Canvas.SetLeft(TheEllispe, CanvasPoint.X - TheEllispe.Width / 2);
                                    Canvas.SetTop(TheEllispe, CanvasPoint.Y - TheEllispe.Height / 2);
                                }
                            }

                            // Set the values for the Measure point method
                            TheCanvas_ActaulScalingX = ScalingX;
                            TheCanvas_ActaulScalingY = ScalingY;
                            TheCanvas_ActaulEmpthyOffsetX = RangeLegendX;
                            TheCanvas_ActaulEmpthyOffsetY = RangeLegendY;
                            TheCanvas_ActaulGraphHeight = MaxHeight;
                            TheCanvas_ActaulMinValueX = MinXValue;
                            TheCanvas_ActaulMinValueY = MinYValue;
                            TheCanvas_ActaulLegendWidthY = LegendWidthY;
                            TheCanvas_ActaulLegendHeightX = LegendHeightX;

                        }


                        // Add the Scatter measure point at the end otherwise it would be overwritten
                        TheCanvas.Children.Add(TheScatterMeasurePoint);

                    }
                    else
                    {
                        // reset the Values if the Chart is null
                        TheCanvas_ActaulScalingX = 0;
                        TheCanvas_ActaulScalingY = 0;
                        TheCanvas_ActaulEmpthyOffsetX = 0;
                        TheCanvas_ActaulEmpthyOffsetY = 0;
                        TheCanvas_ActaulGraphHeight = 0;
                        TheCanvas_ActaulMinValueX = 0;
                        TheCanvas_ActaulMinValueY = 0;
                        TheCanvas_ActaulLegendWidthY = 0;
                        TheCanvas_ActaulLegendHeightX = 0;
                    }
                }
                else
                {
                    // reset the Values if the canvas is not available
                    TheCanvas_ActaulScalingX = 0;
                    TheCanvas_ActaulScalingY = 0;
                    TheCanvas_ActaulEmpthyOffsetX = 0;
                    TheCanvas_ActaulEmpthyOffsetY = 0;
                    TheCanvas_ActaulGraphHeight = 0;
                    TheCanvas_ActaulMinValueX = 0;
                    TheCanvas_ActaulMinValueY = 0;
                    TheCanvas_ActaulLegendWidthY = 0;
                    TheCanvas_ActaulLegendHeightX = 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception during drawing ends the redraw here, for instance one from
                // PrintedTXTsize when a font family has no typefaces. Children added before the
                // failure stay on the canvas, and the stored mapping is reset.
                System.Diagnostics.Debug.WriteLine("Exception: " + ex.Message + " in: " + ex.Source);

                TheCanvas_ActaulScalingX = 0;
                TheCanvas_ActaulScalingY = 0;
                TheCanvas_ActaulEmpthyOffsetX = 0;
                TheCanvas_ActaulEmpthyOffsetY = 0;
                TheCanvas_ActaulGraphHeight = 0;
                TheCanvas_ActaulMinValueX = 0;
                TheCanvas_ActaulMinValueY = 0;
                TheCanvas_ActaulLegendWidthY = 0;
                TheCanvas_ActaulLegendHeightX = 0;
            }
        }



        /// <summary>
        /// Mouse enters the canvas (The control)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TheCanvas_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Mouse leaves the canvas (The control)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TheCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the canvas hides the point even while the button is still held.
            HideMouseMeasurePoint();
        }

        /// <summary>
        /// Mouse is moved within the canvas (the control), the visible mouse measurement point follows the mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TheCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves are followed only while the point is visible; SetMouseMeasurePointPosition
            // checks this itself.
            SetMouseMeasurePointPosition(e);
        }

        /// <summary>
        /// Left only mouse button is pressed, mouse measurement point will become visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TheCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The order matters: the point is made visible first, because
            // SetMouseMeasurePointPosition does nothing while it is hidden.
            ShowMouseMeasurePoint(e);
        }

        /// <summary>
        /// Left mouse button pressed is no more pressed, mouse measurement point will be hided
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TheCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HideMouseMeasurePoint();
        }

        /// <summary>
        /// Shows the mouse scatter measure point at the actual coordinates  
        /// </summary>
        private void ShowMouseMeasurePoint(MouseEventArgs e)
        {
            try
            {
                TheScatterMeasurePoint.Visibility = Visibility.Visible;
                SetMouseMeasurePointPosition(e);
            }
            catch 
            {
                
            }
        }

        /// <summary>
        /// Hids the mouse scatter measure point
        /// </summary>
        private void HideMouseMeasurePoint()
        {
            try
            {
                TheScatterMeasurePoint.Visibility = Visibility.Hidden;
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Sets the new position of the mouse scatter measure point to the actual mouse coordinates
        /// </summary>
        /// <param name="e"></param>
        private void SetMouseMeasurePointPosition(MouseEventArgs e)
        {
            try
            {
                // Only a visible point is moved; a hidden one keeps its last position until the
                // next press.
                if ((TheScatterMeasurePoint.Visibility == Visibility.Visible))
                {
                    // The position is relative to the canvas, in the same pixel space as the drawn
                    // elements and the stored mapping.
                    double x = e.GetPosition(TheCanvas).X;
                    double y = e.GetPosition(TheCanvas).Y;
                    // Strictly inside the canvas, the point follows the cursor. On or past an edge
                    // it is hidden, and it stays hidden until the next press, since later moves
                    // skip a hidden point.
                    if (x > 0 && x < TheCanvas.ActualWidth && y > 0 && y < TheCanvas.ActualHeight)
                    {
                        Canvas.SetLeft(TheScatterMeasurePoint, x - 12.5);
                        Canvas.SetTop(TheScatterMeasurePoint, y - 12.5);
                        SetMouseMeasurePointText(e);
                    }
                    else
                    {
                        HideMouseMeasurePoint();
                    }
                }
            }
            catch
            {

            }
           
        }

        /// <summary>
        /// Set the x and y positions of the mouse scatter measure point
        /// </summary>
        /// <param name="e"></param>
        private void SetMouseMeasurePointText(MouseEventArgs e)
        {
            try
            {
                double x = e.GetPosition(TheCanvas).X;
                double y = e.GetPosition(TheCanvas).Y;

                // Inverts the last drawing's mapping using the stored fields. With width 400, a
                // left margin of 60, ScalingX 32 and MinXValue 0, canvas x 390 gives (390 - 70) /
                // 32 + 0 = 10.
                Point canvasPoint = CanvasPointToDataPoint(x, y, TheCanvas_ActaulScalingX, TheCanvas_ActaulScalingY, TheCanvas_ActaulEmpthyOffsetX, TheCanvas_ActaulEmpthyOffsetY, TheCanvas_ActaulGraphHeight, TheCanvas_ActaulMinValueX, TheCanvas_ActaulMinValueY, TheCanvas_ActaulLegendHeightX, TheCanvas_ActaulLegendWidthY);
                // The "0.00" format uses the current culture's decimal separator, unlike the axis
                // labels from PrintedTXT.
                TheScatterMeasurePoint.MeasureText.Content = "X: " + canvasPoint.X.ToString("0.00") + "  Y: " + canvasPoint.Y.ToString("0.00");
            }
            catch
            {
                
            }
        }



        #region Draw support routines

        /// <summary>
        /// Calculates the size of a string with the font specified
        /// </summary>
        /// <param name="s">Sting to calculat the size for</param>
        /// <param name="font">Font of the string</param>
        /// <param name="fontSize">Size of the font</param>
        /// <returns>Size of the string as size structure</returns>
        private Size PrintedTXTsize(string s, FontFamily font, double fontSize)
        {
            // Wrapping the text in "A" and "B" keeps its leading and trailing spaces inside the
            // measured run, since FormattedText.Width leaves out trailing whitespace. The returned
            // size is therefore slightly larger than the text alone. First() takes the family's
            // first typeface and throws if there is none; the brush is only needed to build the
            // measured text.
            FormattedText t = new FormattedText("A" + s + "B", System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, font.GetTypefaces().First(), fontSize, System.Windows.Media.Brushes.Black);
            return new Size(t.Width, t.Height);
        }


        /// <summary>
        /// Pretty formats a string
        /// </summary>
        /// <param name="value">Value to be formatted</param>
        /// <param name="minval">Minimum value</param>
        /// <param name="maxval">Maximum value</param>
        /// <returns>Formatted space</returns>
        private string PrintedTXT(double value, double minval, double maxval)
        {
            try
            {
                // Values are formatted according to the range. With maxval of 10 or more and
                // minval at most 0, they are cut toward zero to whole numbers, so 7.9 prints " 7 "
                // and -2.5 prints " -2 ".
                if (maxval >= 10 && minval <= 0)
                {
                    // The surrounding spaces are part of the label text and therefore of the
                    // measured label width.
                    return " " + ((int)value).ToString() + " ";
                }
                else
                {
                    // With maxval from 1 to below 10, one decimal is shown, so 2.5 prints " 2.5 ".
                    // Smaller ranges, or a minval above 0, get two decimals, so 0.5 prints " 0.50
                    // ".
                    if (maxval >= 1 && minval <= 0)
                    {
                        // The "F" format takes its digits from NumberDecimalDigits, with an
                        // invariant-style decimal point.
                        System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                        numberFormat.NumberDecimalDigits = 1;
                        return " " + value.ToString("F", numberFormat) + " ";
                    }
                    else
                    {
                        System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                        numberFormat.NumberDecimalDigits = 2;
                        return " " + value.ToString("F", numberFormat) + " ";
                    }
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Transforms a DataPoint into the coordinates of the Canvas
        /// </summary>
        /// <param name="point">>DataPoint to be transformed</param>
        /// <param name="ScalingX">Scaling of the x-axis</param>
        /// <param name="ScalingY">Scaling of the Y-axis</param>
        /// <param name="OffsetRangeX">Empthy space for the x - axis [Pixel]</param>
        /// <param name="OffsetRangeY">Empty space for the y - axis [Pixel]</param>
        /// <param name="maxHeightY">Maximum height of the canvas</param>
        /// <param name="MinXValue">Smallest x-axis value over all charts</param>
        /// <param name="MinYValue">Smallest y-axis value over all charts</param>
        /// <returns>Transformed point</returns>
        private Point DataPointToCanvasPoint(DataPoint2D point, double ScalingX, double ScalingY, double OffsetRangeX, double OffsetRangeY, double maxHeightY, double MinXValue, double MinYValue, double legendHeightX, double LegendWidthY)
        {
            // The two axes map independently, so callers can also use DataXToCanvasX or
            // DataYToCanvasY alone with the same parameters, as the marker loops do.
            double CanvasX = DataXToCanvasX(point.X, ScalingX, OffsetRangeX, MinXValue, LegendWidthY);
            double CanvasY = DataYToCanvasY(point.Y, ScalingY, OffsetRangeY, MinYValue, maxHeightY, legendHeightX);

            return new Point(CanvasX, CanvasY);
        }

        /// <summary>
        /// Only transforms an x value into the x value of the canvas
        /// </summary>
        /// <param name="X">X - value to be transformed</param>
        /// <param name="ScalingX">X-axis scaling</param>
        /// <param name="OffsetRangeX">Empthy offset for the x - axis</param>
        /// <param name="MinXValue">Smallest x-axis value over all charts</param>
        /// <returns>Transformed x</returns>
        private double DataXToCanvasX(double X, double ScalingX, double OffsetRangeX, double MinXValue, double LegendWidthY)
        {
            // Canvas x = LegendWidthY + OffsetRangeX / 2 + (X - MinXValue) * ScalingX. MinXValue
            // lands just right of the left label strip and half the margin; with 60 and 20 that is
            // canvas x 70.
            double CanvasX = LegendWidthY + OffsetRangeX / 2.0;
            CanvasX += (X - MinXValue) * ScalingX;

            return CanvasX;
        }

        /// <summary>
        /// Only transforms an y value into the y value of the canvas
        /// </summary>
        /// <param name="Y">Y - value to be transformed</param>
        /// <param name="ScalingY"></param>
        /// <param name="OffsetRangeY"></param>
        /// <param name="MinYValue"></param>
        /// <param name="maxHeighY"></param>
        /// <returns></returns>
        private double DataYToCanvasY(double Y, double ScalingY, double OffsetRangeY, double MinYValue, double maxHeighY, double LegendHeigthX)
        {
            double CanvasY = LegendHeigthX + OffsetRangeY / 2.0;
            CanvasY += (Y - MinYValue) * ScalingY;
            // Canvas y grows downward, so the distance from the bottom is subtracted from the
            // height and larger values appear higher. With height 300, LegendHeigthX 30, margin 20
            // and ScalingY 10, y 0 gives 300 - 40 = 260.
            CanvasY = maxHeighY - CanvasY;

            return CanvasY;
        }


        /// <summary>
        /// Transforms a canvas point to a data point
        /// </summary>
        /// <param name="CanvasX">X - value of the canvas point to be transformed</param>
        /// <param name="CanvasY">Y - value of the canvas point to be transformed</param>
        /// <param name="ScalingX">X - scaling of the canvas</param>
        /// <param name="ScalingY">Y - scaling of the canvas</param>
        /// <param name="OffsetRangeX">Empth offset for the x-axis</param>
        /// <param name="OffsetRangeY">Empth offset for the y-axis</param>
        /// <returns>Transformed datapoint</returns>
        private Point CanvasPointToDataPoint(double CanvasX, double CanvasY, double ScalingX, double ScalingY, double OffsetRangeX, double OffsetRangeY, double MaxHeight, double MinXValue, double MinYValue, double legendHeightX, double LegendWidthY)
        {
            try
            {
                // The exact inverse of DataXToCanvasX: subtract the left offset, divide by the
                // scaling, then add the minimum.
                double DataX = CanvasX - (OffsetRangeX / 2.0 + LegendWidthY);
                DataX = (DataX / ScalingX) + MinXValue;

                // The inverse of DataYToCanvasY: the height minus canvas y gives the distance from
                // the bottom. With the example mapping, canvas y 10 gives (300 - 10 - 40) / 10 + 0
                // = 25.
                double DataY = -CanvasY + MaxHeight - (OffsetRangeY / 2.0 + legendHeightX);
                DataY = DataY / ScalingY;
                DataY = DataY + MinYValue;

                return new Point(DataX, DataY);
            }
            catch
            {
                return new Point(0, 0);
            }
        }

        /// <summary>
        /// Create a text block with all necessary properties as defined
        /// </summary>
        /// <param name="Text">Text that should be shown in the TextBlock</param>
        /// <param name="TheWidth">Width of the text box</param>
        /// <returns>The created textblock</returns>
        private TextBlock GetTextBlock(string Text, double TheWidth)
        {
            // Builds a label in the current identifier font, size and brush. Its right alignment
            // suits the y labels, and the x labels switch it to centered after the call.
            TextBlock TB = new TextBlock();
            TB.Text = Text;
            TB.FontSize = IdentifiersFontSize;
            TB.Foreground = IdentifiersForeground;
            TB.FontFamily = IdentifiersFontFamily;
            TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            TB.HorizontalAlignment = HorizontalAlignment.Right;
            TB.TextAlignment = TextAlignment.Right;
            // A fixed width lets the callers place labels by one edge or by their center without
            // measuring each text.
            TB.Width = TheWidth;
            TB.Background = new SolidColorBrush(Colors.Transparent);

            return TB;
        }

        #endregion






    }
}
