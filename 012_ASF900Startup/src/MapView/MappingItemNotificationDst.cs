/*
 * Describes one notification destination as read-only WPF dependency properties for binding: a
 * numeric id plus string fields. Only the id, host and port come from the constructor. All values
 * are written through private keys, so nothing outside the class can change them after
 * construction.
 */
using System.Windows;

namespace ASF900Startup.MapView
{
	class MappingItemNotificationDst : DependencyObject
	{
		#region 依存プロパティ
		// < DestinationId >
		private static readonly DependencyPropertyKey DestinationIdPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"DestinationId", typeof(long), typeof(MappingItemNotificationDst), new PropertyMetadata()
			);
		/// <summary>
		/// Typed long, unlike the string properties beside it, so a binding receives a number and
		/// any formatting is left to the view.
		/// </summary>
		public long DestinationId
		{
			get { return (long)GetValue(DestinationIdPropertyKey.DependencyProperty); }
			private set { SetValue(DestinationIdPropertyKey, value); }
		}

		// < NoticeKind >
		private static readonly DependencyPropertyKey NoticeKindPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NoticeKind", typeof(string), typeof(MappingItemNotificationDst), new PropertyMetadata()
			);
		/// <summary>
		/// NoticeKind, MethodId and NoticeDest are not assigned by the constructor. Each reads as
		/// null, the default for a string property registered with empty metadata, unless set
		/// through its private setter inside this class.
		/// </summary>
		public string NoticeKind
		{
			get { return (string)GetValue(NoticeKindPropertyKey.DependencyProperty); }
			private set { SetValue(NoticeKindPropertyKey, value); }
		}

		// < MethodId >
		private static readonly DependencyPropertyKey MethodIdPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"MethodId", typeof(string), typeof(MappingItemNotificationDst), new PropertyMetadata()
			);
		public string MethodId
		{
			get { return (string)GetValue(MethodIdPropertyKey.DependencyProperty); }
			private set { SetValue(MethodIdPropertyKey, value); }
		}

		// < Host >
		private static readonly DependencyPropertyKey HostPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"Host", typeof(string), typeof(MappingItemNotificationDst), new PropertyMetadata()
			);
		public string Host
		{
			get { return (string)GetValue(HostPropertyKey.DependencyProperty); }
			private set { SetValue(HostPropertyKey, value); }
		}

		// < Port >
		private static readonly DependencyPropertyKey PortPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"Port", typeof(string), typeof(MappingItemNotificationDst), new PropertyMetadata()
			);
		public string Port
		{
			get { return (string)GetValue(PortPropertyKey.DependencyProperty); }
			private set { SetValue(PortPropertyKey, value); }
		}

		// < NoticeDest >
		private static readonly DependencyPropertyKey NoticeDestPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NoticeDest", typeof(string), typeof(MappingItemNotificationDst), new PropertyMetadata()
			);
		public string NoticeDest
		{
			get { return (string)GetValue(NoticeDestPropertyKey.DependencyProperty); }
			private set { SetValue(NoticeDestPropertyKey, value); }
		}
		#endregion

		/// <summary>
		/// host and port are stored as given, with no parsing or validation, so port stays text and
		/// may be null or empty.
		/// </summary>
		public MappingItemNotificationDst(long id, string host, string port)
		{
			DestinationId = id;
			Host          = host;
			Port          = port;
		}
	}
}
