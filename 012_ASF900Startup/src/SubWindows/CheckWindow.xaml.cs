/*
 * Shows the message passed to the constructor in lblMessage and closes the window when btnOK is
 * clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace ASF900Startup.SubWindows
{
    /// <summary>
    /// CheckWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CheckWindow : Window
    {
        public CheckWindow(string message)
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates lblMessage.
            lblMessage.Text = message;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
