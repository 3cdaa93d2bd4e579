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
        protected override void OnKeyUp(KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return || e.Key == Key.Return)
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
                    // Marked handled so the base ComboBox does not also move the selection for the
                    // same key.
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
