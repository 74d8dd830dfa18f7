/*
 * Holds one camera's settings as WPF read-only dependency properties, so a view can bind to them
 * but only this class can write them. The constructor is the only code here that sets values. It
 * formats the number to at least three digits and stores the four strings unchanged, including
 * null. As a DependencyObject, an instance is tied to the thread that created it, and reading a
 * property from another thread throws.
 */
using System.Windows;

namespace ASF900Startup.MapView
{
	class MappingItemCamSetting : DependencyObject
	{
		#region 依存プロパティ
		/// <summary>
		/// 依存プロパティキー < CamNo >
		/// </summary>
		private static readonly DependencyPropertyKey	CamNoPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"CamNo", typeof(string), typeof(MappingItemCamSetting), new PropertyMetadata()
			);
		/// <summary>
		/// The public DependencyProperty is reached through the private key, and SetValue accepts
		/// only that key, so code outside the class cannot write CamNo.
		/// </summary>
		public string CamNo
		{
			get { return (string)GetValue(CamNoPropertyKey.DependencyProperty); }
			private set { SetValue(CamNoPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < CamIpa >
		/// </summary>
		private static readonly DependencyPropertyKey	CamIpaPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"CamIpa", typeof(string), typeof(MappingItemCamSetting), new PropertyMetadata()
			);
		public string CamIpa
		{
			get { return (string)GetValue(CamIpaPropertyKey.DependencyProperty); }
			private set { SetValue(CamIpaPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < CamMac >
		/// </summary>
		private static readonly DependencyPropertyKey	CamMacPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"CamMac", typeof(string), typeof(MappingItemCamSetting), new PropertyMetadata()
			);
		public string CamMac
		{
			get { return (string)GetValue(CamMacPropertyKey.DependencyProperty); }
			private set { SetValue(CamMacPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < CamGuid >
		/// </summary>
		private static readonly DependencyPropertyKey	CamGuidPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"CamGuid", typeof(string), typeof(MappingItemCamSetting), new PropertyMetadata()
			);
		public string CamGuid
		{
			get { return (string)GetValue(CamGuidPropertyKey.DependencyProperty); }
			private set { SetValue(CamGuidPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < CamStatus >
		/// </summary>
		private static readonly DependencyPropertyKey	CamStatusPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"CamStatus", typeof(string), typeof(MappingItemCamSetting), new PropertyMetadata()
			);
		public string CamStatus
		{
			get { return (string)GetValue(CamStatusPropertyKey.DependencyProperty); }
			private set { SetValue(CamStatusPropertyKey, value); }
		}
		#endregion

		public MappingItemCamSetting(short no, string ipa, string mac, string guid, string status)
		{
			// D3 pads to at least three digits and never truncates: 7 becomes "007", 123 stays
			// "123", 1234 stays "1234", and -5 becomes "-005".
			CamNo     = string.Format("{0:D3}", no);
			CamIpa    = ipa;
			CamMac    = mac;
			CamGuid   = guid;
			CamStatus = status;
		}
	}
}
