using System.Windows.Media;
using VALLAREX.BasicApplicationLayer.Maths;

namespace DorveLia.Charting
{
    /// <summary>
    /// The data of one graph in an XYChart: its points, how they are joined and how they are marked.
    /// </summary>
    public class XYGraph : ChartingDataPrimitive
    {
        /// <summary>
        /// The points, sorted by x.
        /// </summary>
        public DataPoint2D[] ChartDataPoints
        {
            get { return chartDataPoints; }
            set { chartDataPoints = value; RaisePropertyChangeEvent("ChartDataPoints"); }
        }

        /// <summary>
        /// Joins the points by the Newton polynomial through them instead of straight lines.
        /// </summary>
        public bool NewtonInterpolating
        {
            get { return newtonInterpolating; }
            set { newtonInterpolating = value; RaisePropertyChangeEvent("NewtonInterpolating"); }
        }

        /// <summary>
        /// Number of interpolated samples between two neighbouring points.
        /// </summary>
        public int InterpolationDepth
        {
            get { return interpolationDepth; }
            set { interpolationDepth = value; RaisePropertyChangeEvent("InterpolationDepth"); }
        }

        public Brush GraphColor
        {
            get { return graphColor; }
            set { graphColor = value; RaisePropertyChangeEvent("GraphColor"); }
        }

        /// <summary>
        /// Marks each point with a circle.
        /// </summary>
        public bool ShowDatapoints
        {
            get { return showDatapoints; }
            set { showDatapoints = value; RaisePropertyChangeEvent("ShowDatapoints"); }
        }

        public double DataPointSize
        {
            get { return dataPointSize; }
            set { dataPointSize = value; RaisePropertyChangeEvent("DataPointSize"); }
        }

        public Brush DataPointBackground
        {
            get { return dataPointBackground; }
            set { dataPointBackground = value; RaisePropertyChangeEvent("DataPointBackground"); }
        }

        public Brush DataPointBorderBrush
        {
            get { return dataPointBorderBrush; }
            set { dataPointBorderBrush = value; RaisePropertyChangeEvent("DataPointBorderBrush"); }
        }

        public double DataPointBorderThickness
        {
            get { return dataPointBorderThickness; }
            set { dataPointBorderThickness = value; RaisePropertyChangeEvent("DataPointBorderThickness"); }
        }

        private DataPoint2D[] chartDataPoints = new DataPoint2D[0];

        private bool newtonInterpolating = false;

        private int interpolationDepth = 10;

        private Brush graphColor = Brushes.Black;

        private bool showDatapoints = false;

        private double dataPointSize = 6.0;

        private Brush dataPointBackground = Brushes.White;

        private Brush dataPointBorderBrush = Brushes.Black;

        private double dataPointBorderThickness = 1.0;
    }
}
