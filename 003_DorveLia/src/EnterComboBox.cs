using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

namespace DorveLia
{
    /// <summary>
    /// ComboBox where Enter moves focus on, Up and Down step the selection, and any other key opens
    /// the drop-down.
    /// </summary>
    public class EnterComboBox : ComboBox
    {
        /// <summary>
        /// On a closed drop-down the base ComboBox steps the selection on key down; Up and Down are
        /// stepped on key up instead, so they are marked handled here.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.Key == Key.Up || e.Key == Key.Down) && !this.IsDropDownOpen)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    TraversalRequest tr = new TraversalRequest
                                          (FocusNavigationDirection.Next);

                    // Focus is moved from whatever element holds keyboard focus, which may be the
                    // editable text part rather than this control.
                    UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
                    if (keyboardFocus != null)
                    {
                        keyboardFocus.MoveFocus(tr);
                    }
                }
                else if (e.Key == Key.Up ||
                         e.Key == Key.Down)
                {
                    if (e.Key == Key.Up) this.SelectedIndex -= 1;
                    if (e.Key == Key.Down) this.SelectedIndex += 1;
                    // Marked handled; OnKeyDown kept the base ComboBox from also moving the
                    // selection for the same key.
                    e.Handled = true;
                }
                else
                {
                    this.IsDropDownOpen = true;
                    base.OnKeyUp(e);
                }
            }
            catch
            {
                // If any step throws, the key falls back to the default ComboBox handling.
                base.OnKeyUp(e);
            }
        }

       
    }
}
