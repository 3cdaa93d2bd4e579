namespace DorveLia
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Bird.xaml
    /// </summary>
    public partial class Bird : UserControl
    {
        public Bird()
        {
            // Must run first; it loads Bird.xaml and assigns the CloseMe field.
            this.InitializeComponent();
        }
    }
}
