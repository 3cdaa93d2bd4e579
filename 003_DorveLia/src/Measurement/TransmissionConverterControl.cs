/*
 * A WPF templated control that shows an integer filling level as the position of a hard edge
 * between two gradient stops in its template. Any new FillingLevel value is first coerced into the
 * 10..100 range, and then the change callback turns it into offsets and moves both stops.
 * OnApplyTemplate finds the stops and draws the current level, so a level set before the template
 * exists still shows. TimeLabel only stores a string, with the default "n.a.".
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace DorveLia.Measurement
{
    [TemplatePart(Name = "PART_STOP1", Type = typeof(GradientStop))]
    [TemplatePart(Name = "PART_STOP2", Type = typeof(GradientStop))]
    public class TransmissionConverterControl : Control
    {
        public static readonly DependencyProperty FillingLevelProperty;
        public static readonly DependencyProperty TimeLabelProperty;
        static TransmissionConverterControl()
        {
            // The default of 90 already lies inside the 10..100 range.
            FillingLevelProperty = DependencyProperty.Register("FillingLevel",  typeof(int), typeof(TransmissionConverterControl), new UIPropertyMetadata(90, new PropertyChangedCallback(OnFillingLevelChanged), new CoerceValueCallback(OnCoerceFillingLevel)));
            TimeLabelProperty = DependencyProperty.Register("TimeLabel", typeof(string), typeof(TransmissionConverterControl), new UIPropertyMetadata("n.a."));
            // Makes WPF look up the default style keyed by this type, which must supply the
            // template that holds the PART_STOP1 and PART_STOP2 stops.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TransmissionConverterControl), new FrameworkPropertyMetadata(typeof(TransmissionConverterControl))); 
        }

        private GradientStop mPART_STOP1 = null;
        private GradientStop mPART_STOP2 = null;

        private int MinValue = 10;
        private int MaxValue = 100;
        
        public TransmissionConverterControl()
        {}

        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();
                // A missing part gives null, and RenderME then draws nothing. A part of another
                // type makes the cast throw, and the surrounding catch takes the exception.
                mPART_STOP1 = (GradientStop)this.GetTemplateChild("PART_STOP1");
                mPART_STOP2 = (GradientStop)this.GetTemplateChild("PART_STOP2");
                RenderFillingLevel();
            }
            catch
            {}
        }

        private void RenderME(double stop1, double stop2)
        {
            // Before the template is applied there is nothing to draw; OnApplyTemplate draws the level then.
            if (mPART_STOP1 == null || mPART_STOP2 == null)
                return;
            mPART_STOP1.Offset = stop1;
            // The second stop sits just past the first, so the colour changes sharply instead of
            // blending.
            mPART_STOP2.Offset = stop2;
        }


        /// <summary>
        /// Clamps to 10..100 however the level is set: through this property, a binding, a style or
        /// SetValue on FillingLevelProperty.
        /// </summary>
        private static object OnCoerceFillingLevel(DependencyObject d, object baseValue)
        {
            TransmissionConverterControl control = (TransmissionConverterControl)d;
            // The cast holds because the property is registered as int.
            int value = (int)baseValue;
            if (value < control.MinValue)
                return control.MinValue;
            else if (value > control.MaxValue)
                return control.MaxValue;
            else
                return value;
        }

        /// <summary>
        /// WPF runs this only when the coerced value actually differs from the old one.
        /// </summary>
        private static void OnFillingLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TransmissionConverterControl)d).RenderFillingLevel();
        }

        private void RenderFillingLevel()
        {
            // Example: level 100 gives (200-100)/200 = 0.5, and level 10 gives 190/200 = 0.95.
            // Offsets therefore stay between 0.5 and 0.95, and a higher level moves the edge
            // toward 0.5.
            double newFillingLevel = 200 - FillingLevel;
            newFillingLevel = newFillingLevel / 200;
            RenderME(newFillingLevel, newFillingLevel + 0.01);
        }

        public int FillingLevel
        {
            get { return (int)GetValue(FillingLevelProperty); }
            set { SetValue(FillingLevelProperty, value); }
        }

        public string TimeLabel
        {
            get { return (string)GetValue(TimeLabelProperty); }
            set { SetValue(TimeLabelProperty, value); }
        }

    }
}
