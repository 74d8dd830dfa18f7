using System.Windows.Controls;

namespace ASF900Startup.PageView
{
    /// <summary>
    /// Install page: progress, the install log and Next.
    /// </summary>
    public partial class UCMiddleInstallPageView : UserControl
    {
        public UCMiddleInstallPageView()
        {
            InitializeComponent();
        }
    }
}
