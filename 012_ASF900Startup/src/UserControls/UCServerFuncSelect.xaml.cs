/*
 * Maps the cmbFunc selection to the shared MainWindow.bUnregistMode flag: index 1 sets it true and
 * any other index sets it false. The radio buttons only move the combo box, and its
 * SelectionChanged handler then updates the flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace ASF900Startup.UserControls
{
    /// <summary>
    /// UCServerFuncSelect.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCServerFuncSelect : UserControl
    {
        private bool _init = false;

        public UCServerFuncSelect()
        {
            MainWindow.bUnregistMode = true;
            InitializeComponent();
            _init = true;
        }

        private void cmbFunc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // _init is still false during InitializeComponent, so selection changes made while the
            // control loads cannot override the true set in the constructor.
            if (!_init)
                return;

            if (cmbFunc.SelectedIndex == 1)
                MainWindow.bUnregistMode = true;
            else
                MainWindow.bUnregistMode = false;
        }

        private void rBtnUnregist_Checked(object sender, RoutedEventArgs e)
        {
            cmbFunc.SelectedIndex = 1;
        }

        private void rBtnRtAlarm_Checked(object sender, RoutedEventArgs e)
        {
            cmbFunc.SelectedIndex = 0;
        }
    }
}
