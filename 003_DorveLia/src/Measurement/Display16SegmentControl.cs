using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DorveLia.Measurement
{
    /// <summary>
    /// One character cell of a 16-segment display with a decimal point. Lit segments are drawn in
    /// Foreground, the others faintly; a character without a pattern shows blank.
    /// </summary>
    public class Display16SegmentControl : Control
    {
        #region Segment patterns

        /// <summary>
        /// Segment ends in a cell of width 1 and height 2: a1/a2 top, b/c right, d1/d2 bottom,
        /// e/f left, g1/g2 middle, h/j upper and k/m lower diagonals, i/l centre verticals.
        /// </summary>
        private static readonly Dictionary<string, Point[]> Segments = new Dictionary<string, Point[]>
        {
            { "a1", new[] { new Point(0, 0), new Point(0.5, 0) } },   { "a2", new[] { new Point(0.5, 0), new Point(1, 0) } },
            { "b", new[] { new Point(1, 0), new Point(1, 1) } },      { "c", new[] { new Point(1, 1), new Point(1, 2) } },
            { "d1", new[] { new Point(0, 2), new Point(0.5, 2) } },   { "d2", new[] { new Point(0.5, 2), new Point(1, 2) } },
            { "e", new[] { new Point(0, 1), new Point(0, 2) } },      { "f", new[] { new Point(0, 0), new Point(0, 1) } },
            { "g1", new[] { new Point(0, 1), new Point(0.5, 1) } },   { "g2", new[] { new Point(0.5, 1), new Point(1, 1) } },
            { "h", new[] { new Point(0, 0), new Point(0.5, 1) } },    { "i", new[] { new Point(0.5, 0), new Point(0.5, 1) } },
            { "j", new[] { new Point(1, 0), new Point(0.5, 1) } },    { "k", new[] { new Point(0, 2), new Point(0.5, 1) } },
            { "l", new[] { new Point(0.5, 2), new Point(0.5, 1) } },  { "m", new[] { new Point(1, 2), new Point(0.5, 1) } }
        };

        /// <summary>
        /// The eight outer segments, shared by '0', '8', 'O' and 'Q'. Every name in a pattern must
        /// be a key of Segments; any other name lights nothing.
        /// </summary>
        private const string Outline = "a1 a2 b c d1 d2 e f";

        /// <summary>
        /// Space-separated segment names per character. The space maps to "", and splitting ""
        /// gives one empty name, which matches no segment, so all segments stay dim.
        /// </summary>
        private static readonly Dictionary<char, string> Patterns = new Dictionary<char, string>
        {
            { '0', Outline + " j k" }, { '1', "b c j" }, { '2', "a1 a2 b g1 g2 e d1 d2" }, { '3', "a1 a2 b g2 c d1 d2" },
            { '4', "f g1 g2 b c" }, { '5', "a1 a2 f g1 g2 c d1 d2" }, { '6', "a1 a2 f e d1 d2 c g1 g2" }, { '7', "a1 a2 b c" },
            { '8', Outline + " g1 g2" }, { '9', "a1 a2 b c d1 d2 f g1 g2" },
            { 'A', "a1 a2 b c e f g1 g2" }, { 'B', "a1 a2 b c d1 d2 i l g2" }, { 'C', "a1 a2 f e d1 d2" }, { 'D', "a1 a2 b c d1 d2 i l" },
            { 'E', "a1 a2 f e d1 d2 g1" }, { 'F', "a1 a2 f e g1" }, { 'G', "a1 a2 f e d1 d2 c g2" }, { 'H', "f e b c g1 g2" },
            { 'I', "a1 a2 i l d1 d2" }, { 'J', "b c d1 d2 e" }, { 'K', "f e g1 j m" }, { 'L', "f e d1 d2" },
            { 'M', "f e h j b c" }, { 'N', "f e h m b c" }, { 'O', Outline }, { 'P', "a1 a2 b f e g1 g2" },
            { 'Q', Outline + " m" }, { 'R', "a1 a2 b f e g1 g2 m" }, { 'S', "a1 a2 f g1 g2 c d1 d2" }, { 'T', "a1 a2 i l" },
            { 'U', "f e d1 d2 c b" }, { 'V', "f e k j" }, { 'W', "f e k m c b" }, { 'X', "h j k m" },
            { 'Y', "h j l" }, { 'Z', "a1 a2 j k d1 d2" },
            { '-', "g1 g2" }, { '+', "g1 g2 i l" }, { ',', "k" }, { '/', "j k" }, { '*', "g1 g2 h i j k l m" },
            { '_', "d1 d2" }, { '=', "g1 g2 d1 d2" }, { ' ', "" }
        };

        #endregion

        #region Properties

        /// <summary>
        /// AffectsRender makes a new character redraw the cell.
        /// </summary>
        public static readonly DependencyProperty CharacterProperty = DependencyProperty.Register("Character", typeof(char), typeof(Display16SegmentControl),
            new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty Segment_dp_ONProperty = DependencyProperty.Register("Segment_dp_ON", typeof(bool), typeof(Display16SegmentControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        static Display16SegmentControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Display16SegmentControl), new FrameworkPropertyMetadata(typeof(Display16SegmentControl)));
        }

        /// <summary>
        /// The character shown; lower-case letters show as capitals.
        /// </summary>
        public char Character
        {
            get { return (char)GetValue(CharacterProperty); }
            set { SetValue(CharacterProperty, value); }
        }

        /// <summary>
        /// Lights the decimal point right of the character.
        /// </summary>
        public bool Segment_dp_ON
        {
            get { return (bool)GetValue(Segment_dp_ONProperty); }
            set { SetValue(Segment_dp_ONProperty, value); }
        }

        #endregion

        #region Rendering

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // The character takes the left four fifths of the cell, the point the rest.
            double thickness = ActualWidth / 8;
            double width = ActualWidth * 0.8 - 2 * thickness;
            double height = (ActualHeight - 2 * thickness) / 2;
            // Width is positive whenever ActualWidth is, so this returns before layout or when
            // ActualHeight is at most ActualWidth / 4. The decimal point is then not drawn either.
            if (width <= 0 || height <= 0) return;

            string pattern;
            // Upper-casing first lets lower-case letters use the capital patterns; unmapped
            // characters fall back to blank.
            if (!Patterns.TryGetValue(char.ToUpperInvariant(Character), out pattern)) pattern = "";
            List<string> lit = new List<string>(pattern.Split(' '));
            // Round caps close the gaps where neighbouring segments meet.
            Pen pen = new Pen(Foreground, thickness) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
            // The offset of one thickness keeps the round caps at coordinate 0 inside the cell.
            drawingContext.PushTransform(new TranslateTransform(thickness, thickness));
            foreach (KeyValuePair<string, Point[]> segment in Segments)
            {
                // Each pushed opacity must be popped inside the loop, or the 0.08 factors would
                // multiply across segments.
                drawingContext.PushOpacity(lit.Contains(segment.Key) ? 1.0 : 0.08);
                drawingContext.DrawLine(pen,
                    new Point(segment.Value[0].X * width, segment.Value[0].Y * height), new Point(segment.Value[1].X * width, segment.Value[1].Y * height));
                drawingContext.Pop();
            }
            // Pops the offset, so the point below uses untranslated cell coordinates: in a 40 x 80
            // cell it is centred at (36, 75) with radius 3.5.
            drawingContext.Pop();
            if (Segment_dp_ON)
                drawingContext.DrawEllipse(Foreground, null, new Point(ActualWidth * 0.9, ActualHeight - thickness), thickness * 0.7, thickness * 0.7);
        }

        #endregion
    }
}
