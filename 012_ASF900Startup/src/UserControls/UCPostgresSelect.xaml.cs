/*
 * Keeps the shared static flag MainWindow.bPostgresInstall in step with the choice between
 * rBtnInstall and rBtnSetup. Each choice is also announced to ancestor elements through one of two
 * bubbling routed events. The constructor resets the flag to true. Each Checked handler then
 * overwrites the flag before it raises its event.
 */
using System.Windows;
using System.Windows.Controls;

namespace ASF900Startup.UserControls
{
    /// <summary>
    /// UCPostgresSelect.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCPostgresSelect : UserControl
    {
        //설치 체크 이벤트.
        public event RoutedEventHandler PinstallChecked
        {
            add { AddHandler(PinstallCheckedEvent, value); }
            remove { RemoveHandler(PinstallCheckedEvent, value); }
        }

        //설치 언체크 이벤트.
        public event RoutedEventHandler PinstallUnchecked
        {
            add { AddHandler(PinstallUncheckedEvent, value); }
            remove { RemoveHandler(PinstallUncheckedEvent, value); }
        }

        //이벤트 등록
        public static readonly RoutedEvent PinstallCheckedEvent = EventManager.RegisterRoutedEvent("PinstallChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCPostgresSelect));
        /// <summary>
        /// Both events bubble, so a hosting element can handle PinstallChecked or PinstallUnchecked
        /// by name without holding a reference to this control.
        /// </summary>
        public static readonly RoutedEvent PinstallUncheckedEvent = EventManager.RegisterRoutedEvent("PinstallUnchecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCPostgresSelect));

        public UCPostgresSelect()
        {
            InitializeComponent();
            // Install is the default each time this control is created, whatever the flag held
            // before.
            MainWindow.bPostgresInstall = true;
        }
        private void rBtnInstall_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.bPostgresInstall = true;
            RoutedEventArgs eventArg = new RoutedEventArgs(UCPostgresSelect.PinstallCheckedEvent);
            this.RaiseEvent(eventArg);  //설치 체크 이벤트
        }

        private void rBtnSetup_Checked(object sender, RoutedEventArgs e)
        {
            // The flag is updated before RaiseEvent, so bubbling handlers that read it see the new
            // choice.
            MainWindow.bPostgresInstall = false;
            RoutedEventArgs eventArg = new RoutedEventArgs(UCPostgresSelect.PinstallUncheckedEvent);
            this.RaiseEvent(eventArg); //설치 언체크 이벤트
        }
    }
}
