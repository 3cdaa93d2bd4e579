namespace VALLAREX.BasicApplicationLayer.Maths
{
    /// <summary>
    /// A point of two-dimensional data.
    /// </summary>
    public class DataPoint2D
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}
