/*
 * A TextBox that clears its text on Escape and moves keyboard focus to the next control on Return,
 * while every other key goes to the base TextBox handling.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

namespace DorveLia
{
    public class EnterTextBox : TextBox
    {
     
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.Text = "";
                }
                else if (e.Key == Key.Return)
                {
                    this.MoveFocus(
                        new TraversalRequest(FocusNavigationDirection.Next));
                }
                else
                {
                    base.OnKeyDown(e);
                }
            }
            catch
            {
                // If any step above throws, the key is still passed to the base handling.
                base.OnKeyDown(e);
            }
        }
    }
}
