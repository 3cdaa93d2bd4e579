using System;
using System.Windows;
using System.Windows.Controls;

namespace DorveLia
{
    /// <summary>
    /// How the words of a search are combined.
    /// </summary>
    public enum SearchModes
    {
        And,
        Or,
        Exact
    }

    /// <summary>
    /// The options popup of the SearchTextBox: one search mode among And, Or and Exact.
    /// </summary>
    public partial class SearchOptionsControl : UserControl
    {
        public event SearchOptionsChangedEventHandler OptionsChangedEvent;

        public SearchOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The chosen search mode; And until the user picks another.
        /// </summary>
        public SearchModes SearchMode { get; private set; }

        private void SearchMode_Checked(object sender, RoutedEventArgs e)
        {
            if (sender == SearchOr) SearchMode = SearchModes.Or;
            else if (sender == SearchExact) SearchMode = SearchModes.Exact;
            else SearchMode = SearchModes.And;
            if (OptionsChangedEvent != null) OptionsChangedEvent(this, EventArgs.Empty);
        }
    }
}
