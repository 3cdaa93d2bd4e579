/*
 * Code-behind for the calculator view. When the tyre selector's selection changes, the text of the
 * selected value is written to the Rdyn property of the logic object stored under the resource key
 * "CalculatorLogic". That property's callback then validates the text and recomputes the result.
 */
namespace DorveLia
{
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// DIWAIaxleCalculator
    /// </summary>
    public partial class DIWAIaxleCalculator : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// DIWAIaxleCalculator
        /// </summary>
        public DIWAIaxleCalculator() {
            this.InitializeComponent();
        }
        
        private void TyreSelector_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Any failure, such as no selection (a null SelectedValue) or a missing resource, is
            // swallowed, and Rdyn keeps its previous value.
            try
            {
                ((DIWAIaxleCalculatorLogic)this.FindResource("CalculatorLogic")).Rdyn = (sender as ComboBox).SelectedValue.ToString();
            }
            catch
            {
            }
                
        }
    }
}
