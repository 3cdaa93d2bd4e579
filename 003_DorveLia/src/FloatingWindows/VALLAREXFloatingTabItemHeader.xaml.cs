/*
 * A tab-header user control whose markup is loaded by InitializeComponent and which carries a
 * selection flag that starts false.
 */
using System.Windows.Controls;

namespace DorveLia.FloatingWindows
{
    /// <summary>
    /// Interaction logic for VALLAREXFloatingTabItemHeader.xaml
    /// </summary>
    public partial class VALLAREXFloatingTabItemHeader : UserControl
    {
        private bool _IsSelected;

        public VALLAREXFloatingTabItemHeader()
        {
            InitializeComponent();
            _IsSelected = false;
        }

        /// <summary>
        /// Plain field-backed property: setting it raises no change notification, so nothing bound
        /// to it updates.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                _IsSelected = value;
            }
            get
            {
                return _IsSelected;
            }
        }
    }
}
