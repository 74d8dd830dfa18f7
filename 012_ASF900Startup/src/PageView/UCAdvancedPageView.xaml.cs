/*
 * A WPF user control for an advanced settings page whose Next button raises the bubbling
 * AdSettingToNext routed event, so that a containing element can handle it and switch to the next
 * screen. The event is registered once as a static field and exposed through a CLR event wrapper
 * that adds and removes handlers on this control.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Management;
using System.Windows.Controls.Primitives;

namespace ASF900Startup.PageView
{
    /// <summary>
    /// Interaction logic for UCAdvancedPageView.xaml
    /// </summary>
    public partial class UCAdvancedPageView : UserControl
    {
        /// <summary>
        /// Bubble routing sends the event from this control up through its ancestors in the element
        /// tree, so a parent window can subscribe without holding a reference to this control.
        /// </summary>
        public static readonly RoutedEvent AdSettingToNextEvent = EventManager.RegisterRoutedEvent("AdSettingToNext", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCAdvancedPageView));

        /// <summary>
        /// Handlers attached here are stored by the routed-event system through AddHandler, so they
        /// run when btnNext_Click raises the event.
        /// </summary>
        public event RoutedEventHandler AdSettingToNext {
            add { AddHandler(AdSettingToNextEvent, value); }
            remove { RemoveHandler(AdSettingToNextEvent, value); }
        }

        private string strBrIpAddress = string.Empty;
        private string oldEncKey = string.Empty;
        private string oldKeyBRK = string.Empty;
        private string oldKeyOMM = string.Empty;
        private string oldKeyBRKBak = string.Empty;
        private string oldKeyOMMBak = string.Empty;

        public UCAdvancedPageView()
        {
            InitializeComponent();
        }

        public void SslModeCheck()
        {
        }

        private string HttpdLineCheck(string filePath, string srhString, int idx)
        {
            return string.Empty;
        }

        #region " Encryption Button Click "
        private void btnEcnryptKeyReg_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Returns its input unchanged.
        /// </summary>
        private string byteCheck(string input)
        {
            return input;
        }
        #endregion

        #region " Regenration Key Text Event "
        private void lblEcnryptKeyReg_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void lblEncKey_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        #endregion

        #region [Method]

        public void AdvancedPageView()
        {
        }
        #endregion

        /// <summary>
        /// 다음화면으로 넘어가는 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // The args carry the registered event identity, and RaiseEvent routes it upward
            // starting from this control.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UCAdvancedPageView.AdSettingToNextEvent);
            this.RaiseEvent(newEventArgs);
        }

    }



}
