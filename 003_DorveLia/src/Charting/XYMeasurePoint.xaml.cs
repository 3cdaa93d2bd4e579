/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace DorveLia.Charting
{
    public partial class XYMeasurePoint : UserControl
    {
        public XYMeasurePoint()   
        {
            InitializeComponent();
        }
    }
}
