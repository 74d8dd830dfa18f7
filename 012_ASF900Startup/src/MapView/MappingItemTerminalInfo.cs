/*
 * Holds one terminal entry as read-only WPF dependency properties: a sequence number, MAC address
 * text and remarks. The constructor writes them once, and they are then exposed for binding.
 */
using System.Windows;

namespace ASF900Startup.MapView
{
	class MappingItemTerminalInfo : DependencyObject
	{
		#region 依存プロパティ
		/// <summary>
		/// 依存プロパティキー < Seq >
		/// </summary>
		private static readonly DependencyPropertyKey	SeqPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"seq", typeof(long), typeof(MappingItemTerminalInfo), new PropertyMetadata()
			);
		/// <summary>
		/// Registered names differ from the CLR names in this class: "seq" for Seq and "Mac" for
		/// MacAddress. The accessors always go through the keys, so reading and writing in code use
		/// the keys rather than those names.
		/// </summary>
		public long Seq
		{
			get { return (long)GetValue(SeqPropertyKey.DependencyProperty); }
			private set { SetValue(SeqPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < Mac >
		/// </summary>
		private static readonly DependencyPropertyKey	MacPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"Mac", typeof(string), typeof(MappingItemTerminalInfo), new PropertyMetadata()
			);
		public string MacAddress
		{
			get { return (string)GetValue(MacPropertyKey.DependencyProperty); }
			private set { SetValue(MacPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < Remarks >
		/// </summary>
		private static readonly DependencyPropertyKey	RemarksPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"Remarks", typeof(string), typeof(MappingItemTerminalInfo), new PropertyMetadata()
			);
		public string Remarks
		{
			get { return (string)GetValue(RemarksPropertyKey.DependencyProperty); }
			private set { SetValue(RemarksPropertyKey, value); }
		}
		#endregion

		/// <summary>
		/// Values are stored as given: mac is not checked for format, and remarks may be null.
		/// </summary>
		public MappingItemTerminalInfo(long seq, string mac, string remarks)
		{
			Seq        = seq;
			MacAddress = mac;
			Remarks    = remarks;
		}
	}
}
