using System.Windows.Controls;

namespace ASF900Startup.PageView
{
    /// <summary>
    /// Licence page: the key entry and the camera and ID licence totals.
    /// </summary>
    public partial class UCASF900EasyLicensePageView : UserControl
    {
        public UCASF900EasyLicensePageView()
        {
            InitializeComponent();
        }
    }
}
