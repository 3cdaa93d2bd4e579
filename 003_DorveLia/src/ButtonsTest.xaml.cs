using System.Windows;

namespace DorveLia
{
    /// <summary>
    /// Lógica de interacción para ButtonsTest.xaml
    /// </summary>
    public partial class ButtonsTest : Window
    {
    }
}
