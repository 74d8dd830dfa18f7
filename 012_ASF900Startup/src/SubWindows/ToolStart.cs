/*
 * A WPF window whose code only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.ServiceProcess;

namespace ASF900Startup.SubWindows
{
    public partial class ToolStart : Window
    {
        public ToolStart()
        {
            // Builds the XAML-declared controls, so it must run before any code uses them.
            InitializeComponent();
        }

    }
}
