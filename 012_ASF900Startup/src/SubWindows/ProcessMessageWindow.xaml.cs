using System.Windows;

namespace ASF900Startup.SubWindows
{
    /// <summary>
    /// Modal "please wait" window with no buttons; the code that opened it closes it.
    /// </summary>
    public partial class ProcessMessageWindow : Window
    {
        public ProcessMessageWindow(string message, bool topmost, bool showInTaskbar)
        {
            InitializeComponent();
            tbkMessage.Text = message;
            Topmost = topmost;
            ShowInTaskbar = showInTaskbar;
        }
    }
}
