using System.Windows;
using System.Windows.Controls;
using ASF900Startup.SubDao;
using ASF900Startup.SubFunction;
using ASF900Startup.SubUC;
using ASF900Startup.SubVariables;
using SubVariables;
using System.ServiceProcess;

namespace ASF900Startup.SubWindows
{
    public partial class ToolStart : Window
    {
        public ToolStart()
        {
            // Loads ToolStart.xaml; without this call the window's declared layout is never
            // applied.
            InitializeComponent();
        }

    }
}
