/*
 * Lets the user pick master mode or face-match mode. The choice is stored in the shared static
 * MainWindow.bMasterMode and reported through the bubbling routed events MasterChecked and
 * MasterUnchecked. The constructor restores the radio buttons from the current flag, so a newly
 * created control shows the earlier choice. Each Checked handler writes the flag first and then
 * raises its event.
 */
using System.Windows;
using System.Windows.Controls;

namespace ASF900Startup.UserControls
{
    /// <summary>
    /// UCServerTypeSelect.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCServerTypeSelect : UserControl
    {
        //마스터 체크 이벤트.
        public event RoutedEventHandler MasterChecked
        {
            add { AddHandler(MasterCheckedEvent, value); }
            remove { RemoveHandler(MasterCheckedEvent, value); }
        }

        //마스터 언체크 이벤트.
        public event RoutedEventHandler MasterUnchecked
        {
            add { AddHandler(MasterUncheckedEvent, value); }
            remove { RemoveHandler(MasterUncheckedEvent, value); }
        }

        //이벤트 등록
        public static readonly RoutedEvent MasterCheckedEvent = EventManager.RegisterRoutedEvent("MasterChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCServerTypeSelect));
        /// <summary>
        /// Bubble routing lets a parent element subscribe to these events by name.
        /// </summary>
        public static readonly RoutedEvent MasterUncheckedEvent = EventManager.RegisterRoutedEvent("MasterUnchecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCServerTypeSelect));

        public UCServerTypeSelect()
        {
            InitializeComponent();

            // Setting IsChecked to true can fire the matching Checked handler, which writes back
            // the same mode and raises its event during construction.
            if (MainWindow.bMasterMode)
            {
                rbtnMaster.IsChecked = true;
                rbtnFaceMatch.IsChecked = false;
            }
            else
            {
                rbtnMaster.IsChecked = false;
                rbtnFaceMatch.IsChecked = true;
            }
        }

        private void rbtnMaster_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.bMasterMode = true;
            RoutedEventArgs eventArg = new RoutedEventArgs(UCServerTypeSelect.MasterCheckedEvent);
            this.RaiseEvent(eventArg);  //Master Server 체크 이벤트
        }

        private void rbtnFaceMatch_Checked(object sender, RoutedEventArgs e)
        {
            // Face match clears the flag before RaiseEvent, so listeners reading bMasterMode see
            // false.
            MainWindow.bMasterMode = false;
            RoutedEventArgs eventArg = new RoutedEventArgs(UCServerTypeSelect.MasterUncheckedEvent);
            this.RaiseEvent(eventArg); //Facematch Server 체크 언 이벤트
        }
    }
}
