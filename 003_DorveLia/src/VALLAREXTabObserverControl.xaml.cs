/*
 * Code-behind for a control that stacks item controls in ViewCollectorStack and forwards their two
 * file events. AddItem places an item and subscribes to its events. The handlers re-raise each
 * event with this control as sender and the item's file name, so outside listeners subscribe once
 * here instead of to every item. ClearItems empties the stack when it holds children.
 */
namespace DorveLia
{
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// VALLAREXTabObserverControl
    /// </summary>
    public partial class VALLAREXTabObserverControl : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// VALLAREXTabObserverControl
        /// </summary>
        public VALLAREXTabObserverControl() {
            this.InitializeComponent();
        }
        
        public event ECUFileToFleet event_ECUFileToFleet;

        public event ECUFileToDifferenz event_ECUFileToDifferenz;

        public void ClearItems()
        {
            if (ViewCollectorStack.Children == null)
            {
                return;
            }
            else
            {
                if (ViewCollectorStack.Children.Count == 0)
                {
                    return;
                }
                else
                {
                    ViewCollectorStack.Children.Clear();
                }
            }
        }

        public void AddItem(VALLAREXTabObserverControlItem item)
        {
            ViewCollectorStack.Children.Add(item);
            item.event_ECUFileToDifferenz += new ECUFileToDifferenz(item_event_ECUFileToDifferenz);
            item.event_ECUFileToFleet += new ECUFileToFleet(item_event_ECUFileToFleet);
        }

        /// <summary>
        /// The event is dropped when nobody has subscribed to this control's event. Listeners
        /// receive only the file name, with this control standing in for the item as sender.
        /// </summary>
        void item_event_ECUFileToFleet(object sender, string Filename)
        {
            if (event_ECUFileToFleet != null)
            {
                event_ECUFileToFleet(this, Filename);
            }
        }

        void item_event_ECUFileToDifferenz(object sender, string Filename)
        {
            if (event_ECUFileToDifferenz != null)
            {
                event_ECUFileToDifferenz(this, Filename);
            }
        }
    }
}
