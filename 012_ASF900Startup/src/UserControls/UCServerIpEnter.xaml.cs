using System.Windows.Controls;

namespace ASF900Startup.UserControls
{
    /// <summary>
    /// Entry of the broker's IP address (used on a face-match server).
    /// </summary>
    public partial class UCServerIpEnter : UserControl
    {
        public UCServerIpEnter()
        {
            InitializeComponent();
        }
    }
}
