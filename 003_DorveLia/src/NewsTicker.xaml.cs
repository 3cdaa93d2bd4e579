using System.Windows.Controls;

namespace DorveLia
{
    /// <summary>
    /// The message log: each entry shows its state (StateIcons, as text) and its message.
    /// </summary>
    public partial class NewsTicker : UserControl
    {
        public NewsTicker()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            Messages.Items.Clear();
        }

        public void NewMessage(string Message)
        {
            NewMessage(Message, StateIcons.Idle);
        }

        /// <summary>
        /// Appends an entry and scrolls it into view.
        /// </summary>
        public void NewMessage(string Message, StateIcons Icon)
        {
            StackPanel entry = new StackPanel { Orientation = Orientation.Horizontal };
            entry.Children.Add(new TextBlock { MinWidth = 60 });
            entry.Children.Add(new TextBlock());
            Messages.Items.Add(entry);
            Show(entry, Message, Icon);
            Messages.ScrollIntoView(entry);
        }

        /// <summary>
        /// Changes the text of the last entry and keeps its state; adds an entry when there is none.
        /// </summary>
        public void UpdateMessage(string Message)
        {
            StackPanel last = LastEntry();
            if (last == null) NewMessage(Message);
            else Show(last, Message, (StateIcons)((TextBlock)last.Children[0]).Tag);
        }

        /// <summary>
        /// Changes the text and the state of the last entry; adds an entry when there is none.
        /// </summary>
        public void UpdateMessage(string Message, StateIcons Icon)
        {
            StackPanel last = LastEntry();
            if (last == null) NewMessage(Message, Icon);
            else Show(last, Message, Icon);
        }

        /// <summary>
        /// Changes the state of the last entry and keeps its text; adds an entry when there is none.
        /// </summary>
        public void UpdateMessage(StateIcons Icon)
        {
            StackPanel last = LastEntry();
            if (last == null) NewMessage("", Icon);
            else Show(last, ((TextBlock)last.Children[1]).Text, Icon);
        }

        private StackPanel LastEntry()
        {
            return Messages.Items.Count == 0 ? null : (StackPanel)Messages.Items[Messages.Items.Count - 1];
        }

        private static void Show(StackPanel entry, string Message, StateIcons Icon)
        {
            TextBlock state = (TextBlock)entry.Children[0];
            state.Tag = Icon;
            state.Text = Icon == StateIcons.Idle ? "" : "[" + Icon + "]";
            ((TextBlock)entry.Children[1]).Text = Message;
        }
    }
}
