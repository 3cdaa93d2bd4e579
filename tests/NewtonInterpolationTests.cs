/*
 * Samples a cubic at four points; four distinct nodes fix a cubic, so the interpolant must match
 * it at, between and beyond the nodes. The second test feeds each kind of input the constructor
 * rejects.
 */
using VALLAREX.BasicApplicationLayer.Maths;
using Xunit;

namespace VALLAREX.Tests
{
    public class NewtonInterpolationTests
    {
        private static double Cubic(double x)
        {
            return 2 * x * x * x - 3 * x * x + x - 5;
        }

        [Fact]
        public void PassesThroughItsPointsAndGivesThePolynomialBetweenAndBeyondThem()
        {
            // Uneven spacing exercises divided differences beyond equal steps.
            double[] x = { -1, 0.5, 2, 3 };
            double[] y = new double[x.Length];
            for (int i = 0; i < x.Length; i++) y[i] = Cubic(x[i]);

            NewtonInterpolation interpolation = new NewtonInterpolation(x, y);

            Assert.True(interpolation.Ready);
            // Comparing to nine decimal places allows for rounding in the divided differences.
            for (int i = 0; i < x.Length; i++) Assert.Equal(y[i], interpolation.GetFx(x[i]), 9);
            foreach (double between in new[] { -0.25, 1.0, 2.5 }) Assert.Equal(Cubic(between), interpolation.GetFx(between), 9);
            foreach (double beyond in new[] { -4.0, 7.5 }) Assert.Equal(Cubic(beyond), interpolation.GetFx(beyond), 9);
        }

        [Fact]
        public void IsNotReadyOnInputsItCannotBuildFrom()
        {
            Assert.False(new NewtonInterpolation(null, new double[] { 1 }).Ready);
            Assert.False(new NewtonInterpolation(new double[] { 1 }, null).Ready);
            Assert.False(new NewtonInterpolation(new double[] { 1, 2 }, new double[] { 1 }).Ready);
            Assert.False(new NewtonInterpolation(new double[0], new double[0]).Ready);
            // The repeated 0 is found at level 2, where dx = x[2] - x[0] = 0.
            Assert.False(new NewtonInterpolation(new double[] { 0, 1, 0 }, new double[] { 1, 2, 3 }).Ready);
        }
    }
}
