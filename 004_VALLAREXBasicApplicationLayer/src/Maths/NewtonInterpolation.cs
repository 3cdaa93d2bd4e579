using System;

namespace VALLAREX.BasicApplicationLayer.Maths
{
    /// <summary>
    /// The Newton divided-difference polynomial through all given points.
    /// </summary>
    public class NewtonInterpolation
    {
        #region Fields

        private readonly double[] adNodes;

        private readonly double[] adCoefficients;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the polynomial. Ready stays false for null or unequal arrays, no points, or two
        /// equal x values.
        /// </summary>
        public NewtonInterpolation(double[] x, double[] y)
        {
            if (x == null || y == null || x.Length != y.Length || x.Length == 0) return;

            adNodes = (double[])x.Clone();
            adCoefficients = (double[])y.Clone();
            // Each level replaces the entries from 'level' on by the next divided difference; every
            // pair of nodes meets once, so two equal x values are always found.
            for (int level = 1; level < adNodes.Length; level++)
            {
                for (int i = adNodes.Length - 1; i >= level; i--)
                {
                    double dx = adNodes[i] - adNodes[i - level];
                    if (dx == 0) return;
                    adCoefficients[i] = (adCoefficients[i] - adCoefficients[i - 1]) / dx;
                }
            }
            Ready = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the polynomial could be built.
        /// </summary>
        public bool Ready { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Evaluates the polynomial at x, between the nodes and beyond them.
        /// </summary>
        public double GetFx(double x)
        {
            if (!Ready) throw new InvalidOperationException("The interpolation polynomial could not be built.");

            double result = adCoefficients[adCoefficients.Length - 1];
            for (int i = adCoefficients.Length - 2; i >= 0; i--)
            {
                result = result * (x - adNodes[i]) + adCoefficients[i];
            }
            return result;
        }

        #endregion
    }
}
