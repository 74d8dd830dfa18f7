using System.Windows;
using System.Windows.Controls;

namespace ASF900Startup.PageView
{
    /// <summary>
    /// Server page: server type, PostgreSQL install, adapter, broker address and server function.
    /// </summary>
    public partial class UCStartPageView : UserControl
    {
        /// <summary>
        /// Raised by Next only; the radio buttons of the page raise Click too.
        /// </summary>
        public static readonly RoutedEvent StartToNextEvent =
            EventManager.RegisterRoutedEvent("StartToNext", RoutingStrategy.Bubble,
                                                typeof(RoutedEventHandler), typeof(UCStartPageView));
        public event RoutedEventHandler StartToNext
        {
            add { AddHandler(StartToNextEvent, value); }
            remove { RemoveHandler(StartToNextEvent, value); }
        }

        public UCStartPageView()
        {
            InitializeComponent();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(UCStartPageView.StartToNextEvent));
        }
    }
}
