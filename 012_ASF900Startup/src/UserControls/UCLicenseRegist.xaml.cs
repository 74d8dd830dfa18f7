using System.Windows.Controls;

namespace ASF900Startup.UserControls
{
    /// <summary>
    /// Entry of a licence registration key.
    /// </summary>
    public partial class UCLicenseRegist : UserControl
    {
        public UCLicenseRegist()
        {
            InitializeComponent();
        }
    }
}
