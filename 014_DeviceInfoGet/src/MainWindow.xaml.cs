/*
 * Both buttons run the same steps: clear the list and message, build a new GpuInfo, fill it
 * through SetGpuInfo or SetDeviceInfo, and add each entry's name and driver version as one row in
 * lviewGpu. When no rows are added, a red message from resources explains why, so each click
 * replaces the previous results.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ASF900Startup.Utilities.SystemUnit;

namespace DeviceInfoGet
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Replaced on every query, so it only ever holds the latest query's results.
        /// </summary>
        private GpuInfo gpuInfo;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            GetGpuInfo();
        }

        /// <summary>
        /// GPU情報の取得
        /// </summary>
        private void GetGpuInfo()
        {
            lviewGpu.Items.Clear();
            tbkReason.Text = string.Empty;
            // A fresh instance per click keeps entries from earlier queries from piling up.
            gpuInfo = new GpuInfo();
            gpuInfo.SetGpuInfo();
            int count = 0;
           
            foreach (GpuInfoData device in gpuInfo.GpuDevice)
            {
                count++;

                // Column order matters: the name goes at index 0 and the driver version at index
                // 1.
                string[] contents = new string[] {
                    device.DeviceName,
                    device.DriverVersion,
                };

                lviewGpu.Items.Add(contents);
            }

            // The count stays 0 only when GpuDevice yields no entries at all.
            if (count == 0)
            {
                tbkReason.Foreground = new SolidColorBrush(Colors.Red);
                tbkReason.Text = Properties.Resources.msg_NO_GPU_BOARD;
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            GetDeviceInfo();
        }

        /// <summary>
        /// Device情報の取得
        /// </summary>
        private void GetDeviceInfo()
        {
            lviewGpu.Items.Clear();
            tbkReason.Text = string.Empty;
            gpuInfo = new GpuInfo();
            // Same steps as GetGpuInfo; only the fill call and the empty message differ.
            gpuInfo.SetDeviceInfo();
            int count = 0;

            foreach (GpuInfoData device in gpuInfo.GpuDevice)
            {
                count++;

                string[] contents = new string[] {
                    device.DeviceName,
                    device.DriverVersion,
                };

                lviewGpu.Items.Add(contents);
            }

            if (count == 0)
            {
                tbkReason.Foreground = new SolidColorBrush(Colors.Red);
                tbkReason.Text = Properties.Resources.msg_NO_DEVICE;
            }
        }

        private void lviewGpu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
