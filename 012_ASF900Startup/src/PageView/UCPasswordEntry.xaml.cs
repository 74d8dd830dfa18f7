/*
 * Lists the GPUs in MainWindow.gpuInfo, checks the selected card's driver version against
 * GpuInfo.MUST_VERSION and validates a typed code. The Next button stores three values derived
 * from that code in MainWindow and raises the bubbling SelectToNext event. State lives in two
 * fields: selectOK holds the version result for the current list selection, and clickOK records
 * that OK accepted the current text. Selection changes, text edits and accepted OK clicks update
 * one of these and then call btnNextCheck to refresh the reason text and the Next button.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using log4net;

using ASF900Startup.Utilities;
using ASF900Startup.Utilities.SystemUnit;
using ASF900Startup.Utilities.FileUnit;
using ASF900Startup.Properties;
using A9EKM_SME_XT01;

namespace ASF900Startup.PageView
{
    public partial class UCPasswordEntry : UserControl
    {
        /// <summary>
        /// btnNext_Click raises this event, and it bubbles so that ancestor elements can handle it.
        /// </summary>
        public static readonly RoutedEvent SelectToNextEvent =
            EventManager.RegisterRoutedEvent("SelectToNext", RoutingStrategy.Bubble,
                                                typeof(RoutedEventHandler), typeof(UCPasswordEntry));
        public event RoutedEventHandler SelectToNext
        {
            add { AddHandler(SelectToNextEvent, value); }
            remove { RemoveHandler(SelectToNextEvent, value); }
        }

        /// <summary>
        /// These are the result codes held in selectOK. SELECT_NON is -1, which is also what
        /// ListBox.SelectedIndex reports when nothing is selected, so the same constant serves both
        /// tests.
        /// </summary>
        private const int SELECT_NON = -1;
        private const int SELECT_OK = 0;
        private const int SELECT_NG = 1;
        private const int SELECT_CANNOT = 2;

        /// <summary>
        /// ドライバステータス
        /// </summary>
        public int driverStatus = SELECT_NON;

        /// <summary>
        /// 「OK」ボタン押下判定
        /// </summary>
        private bool clickOK = false;

        /// <summary>
        /// ドライバ最低版数選択結果判定
        ///   -1：未判定   0：OK    1：NG    2:GPUデバイス無し
        /// </summary>
        private int selectOK = SELECT_NON;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UCPasswordEntry()
        {
            InitializeComponent();

            // GPUドライババージョンチェック
            if (!gpuDeviceCheck())
            {
                btnNext.Content = Properties.Resources.msg00027;
                btnNext.Visibility = Visibility.Visible;
            }
            else
            {
                btnNext.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// GPUドライババージョンチェック
        /// </summary>
        /// <returns> チェック結果：true：GPUあり    false：GPUなし </returns>
        private bool gpuDeviceCheck()
        {
            bool bRet = false;
            int cnt = 0;

            // GPUドライバ版数取得(複数枚差しを考慮)
            foreach (GpuInfoData gpu in MainWindow.gpuInfo.GpuDevice)
            {
                cnt++;
                lboxGpu.Items.Add(gpu.DeviceName);
            }

            // With no devices, the red msg00076 reason is shown and selectOK becomes
            // SELECT_CANNOT, which makes btnNextCheck keep Next visible whatever is typed.
            if (cnt == 0)
            {
                tbkReason.Foreground = new SolidColorBrush(Colors.Red);
                tbkReason.Text = Properties.Resources.msg00076;
                selectOK = SELECT_CANNOT;
            }
            else
            {
                bRet = true;

                // GPUが1つの場合は、正常・警告状態を確定させる
                if (cnt == 1)
                {
                    // Setting the index raises SelectionChanged, so a single card is
                    // version-checked at once. With two or more cards the user must pick one
                    // before selectOK leaves SELECT_NON.
                    lboxGpu.SelectedIndex = 0;
                }
            }

            return bRet;
        }

        /// <summary>
        /// [OK]ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // 入力チェック
            if (txtPosCode.Text == "" || txtPosCode.Text.Length < 7)
            {
                MessageBox.Show(Properties.Resources.dmsg4204);
            }
            else
            {
                // Code page 932 is Shift_JIS. Its byte count equals the string length only when
                // every character encodes to one byte, so full-width characters are rejected with
                // msg00073. For example, seven ASCII letters give 7 bytes and pass.
                Encoding encoding = Encoding.GetEncoding(932);
                int byteSize = encoding.GetByteCount(txtPosCode.Text);

                if (byteSize != txtPosCode.Text.Length)
                {
                    MessageBox.Show(Properties.Resources.msg00073);
                }
                else
                {
                    clickOK = true;

                    btnNextCheck();
                }
            }
        }

        /// <summary>
        /// [次へ]ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            try {
                int i_len = 2;
                String texti = txtPosCode.Text;
                String tmp1 = string.Empty;
                // Each chained assignment also clears the MainWindow copy, so if A9EK throws, the
                // three MainWindow values stay empty instead of keeping an earlier result.
                string p1 = MainWindow.p1 = string.Empty;
                string p2 = MainWindow.p2 = string.Empty;
                string p3 = MainWindow.p3 = string.Empty;
                Console.WriteLine("Next1");
                A9EK enc = new A9EK();
                enc.init();
                // The same text and length 2 are passed three times with different second
                // arguments. Each call fills one ref output that is copied to MainWindow below,
                // while tmp1 is reused and discarded.
                enc.mkpq(texti, "b", i_len, ref p1, ref tmp1);
                enc.mkpq(texti, "m", i_len, ref p2, ref tmp1);
                enc.mkpq(texti, "o", i_len, ref p3, ref tmp1);
                enc = null;
                MainWindow.p1 = p1;
                MainWindow.p2 = p2;
                MainWindow.p3 = p3;
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
            // This is raised whether or not the block above threw; an exception is only written to
            // the console.
            RoutedEventArgs e2 = new RoutedEventArgs( UCPasswordEntry.SelectToNextEvent );
            this.RaiseEvent( e2 );
        }

        /// <summary>
        /// 次へ処理状況
        /// </summary>
        private void btnNextCheck()
        {
            // A failed version check shows the red msg00075 reason and a visible Next captioned
            // msg00027. No GPU keeps Next visible. Otherwise Next gets the msg00005 caption and is
            // shown only when OK accepted the code and the selected card passed.
            if (selectOK == SELECT_NG)
            {
                tbkReason.Foreground = new SolidColorBrush(Colors.Red);
                tbkReason.Text = Properties.Resources.msg00075;
                btnNext.Content = Properties.Resources.msg00027;
                btnNext.Visibility = Visibility.Visible;
            }
            else if (selectOK == SELECT_CANNOT)
            {
                btnNext.Visibility = Visibility.Visible;
            }
            else
            {
                btnNext.Content = Properties.Resources.msg00005;

                if (clickOK && selectOK == SELECT_OK)
                {
                    int index = lboxGpu.SelectedIndex;
                    if (index > SELECT_NON)
                    {
                        MainWindow.gpuInfo.SelectGpu = index;

                        GpuInfoData gpu = MainWindow.gpuInfo.GpuDevice[index];
                        // A ProductStatus of 1 adds the msg00077 note in white; Next is shown
                        // either way.
                        if (gpu.ProductStatus == 1)
                        {
                            tbkReason.Foreground = new SolidColorBrush(Colors.White);
                            tbkReason.Text = Properties.Resources.msg00077;
                        }

                        btnNext.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    btnNext.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// パスワード入力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPosCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit withdraws an earlier OK. In the passing case btnNextCheck then hides Next
            // until the new text is confirmed again.
            clickOK = false;
            btnNextCheck();
        }

        /// <summary>
        /// GPUドライバ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lboxGpu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = lboxGpu.SelectedIndex;
            if (index == SELECT_NON)
            {
                return;
            }

            // インデックスの選択位置に対してバージョンを比較する
            if (MainWindow.gpuInfo.GpuDevice[index] == null)
            {
                return;
            }
            GpuInfoData gpu = MainWindow.gpuInfo.GpuDevice[index];
            int[] ver = gpu.Version;
            String thirdPart = ver[2].ToString();
            // The number is the last digit of part 2 followed by part 3 as written. For example,
            // parts 25 and 6889 give "5" + "6889", so 56889 is compared with GpuInfo.MUST_VERSION.
            String lastDigit = thirdPart.Substring(thirdPart.Length - 1, 1);
            String versionText = lastDigit + ver[3];
            int version = int.Parse(versionText);
            if (version >= GpuInfo.MUST_VERSION)
            {
                selectOK = SELECT_OK;
            }
            else
            {
                selectOK = SELECT_NG;
            }

            btnNextCheck();
        }
    }
}
