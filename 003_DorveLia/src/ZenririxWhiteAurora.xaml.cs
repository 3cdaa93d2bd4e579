/*
 * WPF user control code-behind; the constructor just loads the layout declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;


namespace DorveLia
{
    /// <summary>
    /// Interaction logic for ZenririxWhiteAurora.xaml
    /// </summary>
    public partial class ZenririxWhiteAurora : UserControl
    {
        public ZenririxWhiteAurora()
        {
            // Loads the compiled XAML; named elements stay null until this runs.
            InitializeComponent();

        }
    }
}
