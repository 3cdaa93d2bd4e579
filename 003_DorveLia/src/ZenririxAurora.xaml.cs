/*
 * Fills DocumentRootMainScene with NrOfBeziers cubic Bezier curves, built once from the
 * constructor, each stroked in the same blue-grey with fading opacity. All four points of every
 * curve are animated up and down forever with auto-reverse, so the set keeps waving. End points
 * move on a 14-second leg and control points on a 7-second leg.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace DorveLia
{
    /// <summary>
    /// Interaction logic for ZenririxAurora.xaml
    /// </summary>
    public partial class ZenririxAurora : UserControl
    {
        /// <summary>
        /// Number of curves. Curve index i runs from 1 to this value and is also mirrored against
        /// it in the animations.
        /// </summary>
        private int NrOfBeziers = 15;
        
        public ZenririxAurora()
        {
            InitializeComponent();
            CreateBeziers();
            
        }
        private void CreateBeziers()
        {
            try
            {
                // Fixed drawing size in device-independent units. These locals hide the control's
                // own Height and Width, so the curves do not follow the control's actual size.
                double Height = 200;
                double Width = 1024;

                short animationDuration = 7;
                short bezierOffset = 5;
                short factor = 2;

                for (int i = 1; i <= NrOfBeziers; i++)
                {
                    PathFigure pth = new PathFigure();
                    // Start and end points begin at 0.25 * Height + 5i, so curve 1 sits at y 55
                    // and curve 15 at y 125.
                    pth.StartPoint = new Point(0, 0.25 * Height + bezierOffset * i);

                    BezierSegment bzsg = new BezierSegment();
                    // Control points at one third and two thirds of the width are pushed up and
                    // down by 10i, giving each curve an S shape that deepens with i.
                    bzsg.Point1 = new Point(0.3333333333333333 * Width, -factor * bezierOffset * i);
                    bzsg.Point2 = new Point(0.6666666666666666 * Width, Height + factor * bezierOffset * i);
                    bzsg.Point3 = new Point(Width, 0.25 * Height + bezierOffset * i);

                    pth.Segments.Add(bzsg);

                    PathGeometry pthgm = new PathGeometry();
                    PathFigureCollection col = new PathFigureCollection();
                    col.Add(pth);
                    pthgm.Figures = col;

                    System.Windows.Shapes.Path pathVisual = new System.Windows.Shapes.Path();
                    // Alpha drops by 10 per curve, from 230 for curve 1 to 90 for curve 15. It
                    // stays within byte range only while i is at most 24.
                    pathVisual.Stroke = new SolidColorBrush(Color.FromArgb((byte)(240 - i * 10), 183, 190, 223));
                    pathVisual.Data = pthgm;
                                                           
                    // End points use the doubled duration, so they move at half the pace of the
                    // control points.
                    Duration duration = new Duration(TimeSpan.FromSeconds(animationDuration));
                    Duration anotherDuration = new Duration(TimeSpan.FromSeconds(animationDuration*2));

                    // Using NrOfBeziers - i for the target mirrors the order of the curves. Curve
                    // 1 moves from y 55 to y 220 and curve 15 from y 125 to y 150, so the lines
                    // cross as they move.
                    PointAnimation pa0 = new PointAnimation(
                    new Point(pth.StartPoint.X, 0.25 * Height + (bezierOffset * i)),
                    new Point(pth.StartPoint.X, 0.75 * Height + (bezierOffset * (NrOfBeziers - i))),
                    anotherDuration);
                    pa0.RepeatBehavior = RepeatBehavior.Forever;
                    pa0.AutoReverse = true;
                    pth.BeginAnimation(PathFigure.StartPointProperty, pa0);

                    PointAnimation pa1 = new PointAnimation(
                    new Point(bzsg.Point1.X, 0),
                    new Point(bzsg.Point1.X, Height + factor * bezierOffset * i),
                    duration);
                    pa1.RepeatBehavior = RepeatBehavior.Forever;
                    pa1.AutoReverse = true;
                    bzsg.BeginAnimation(BezierSegment.Point1Property, pa1);

                    // Point2 moves opposite to Point1: Point1 goes from 0 to 200 + 10i, while
                    // Point2 goes from 200 + 10(15 - i) down to 0. This keeps the S shape flexing.
                    PointAnimation pa2 = new PointAnimation(
                    new Point(bzsg.Point2.X, Height + factor * bezierOffset * (NrOfBeziers - i)),
                    new Point(bzsg.Point2.X, 0),
                    duration);
                    pa2.RepeatBehavior = RepeatBehavior.Forever;
                    pa2.AutoReverse = true;
                    bzsg.BeginAnimation(BezierSegment.Point2Property, pa2);

                    // The end point goes from 50 + 5(15 - i) to 150 + 5i, the mirror image of the
                    // start point's range.
                    PointAnimation pa3 = new PointAnimation(
                    new Point(bzsg.Point3.X, 0.25 * Height + bezierOffset * (NrOfBeziers - i)),
                    new Point(bzsg.Point3.X, 0.75 * Height + bezierOffset * i),
                    anotherDuration);
                    pa3.RepeatBehavior = RepeatBehavior.Forever;
                    pa3.AutoReverse = true;
                    bzsg.BeginAnimation(BezierSegment.Point3Property, pa3);

                    // Later children are drawn on top, so the faintest curve, number 15, ends up
                    // topmost.
                    this.DocumentRootMainScene.Children.Add(pathVisual);
                }
            }
            catch
            {
                
            }
        }
    }
}
