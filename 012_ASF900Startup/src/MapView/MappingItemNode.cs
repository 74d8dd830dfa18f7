/*
 * Wraps one node's details as seven read-only WPF dependency properties, all strings, for display
 * through data binding. The constructor copies six of its arguments straight into the matching
 * properties without parsing or checking them. A port or number therefore arrives exactly as the
 * caller formatted it, and null stays null.
 */
using System.Windows;

namespace ASF900Startup.MapView
{
	class MappingItemNode : DependencyObject
	{
		#region 依存プロパティ
		/// <summary>
		/// 依存プロパティキー < NodeAliveId >
		/// </summary>
		private static readonly DependencyPropertyKey	NodeAliveIdPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NodeAliveId", typeof(string), typeof(MappingItemNode), new PropertyMetadata()
			);
		public string NodeAliveId
		{
			get { return (string)GetValue(NodeAliveIdPropertyKey.DependencyProperty); }
			// The private setter writes through the key. Calling SetValue with the public
			// DependencyProperty instead would throw, because the property is registered
			// read-only.
			private set { SetValue(NodeAliveIdPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < NodeIPA >
		/// </summary>
		private static readonly DependencyPropertyKey	NodeIPAPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NodeIPA", typeof(string), typeof(MappingItemNode), new PropertyMetadata()
			);
		public string NodeIPA
		{
			get { return (string)GetValue(NodeIPAPropertyKey.DependencyProperty); }
			private set { SetValue(NodeIPAPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < NodePort >
		/// </summary>
		private static readonly DependencyPropertyKey	NodePortPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NodePort", typeof(string), typeof(MappingItemNode), new PropertyMetadata()
			);
		public string NodePort
		{
			get { return (string)GetValue(NodePortPropertyKey.DependencyProperty); }
			private set { SetValue(NodePortPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < NodeType >
		/// </summary>
		private static readonly DependencyPropertyKey	NodeTypePropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NodeType", typeof(string), typeof(MappingItemNode), new PropertyMetadata()
			);
		public string NodeType
		{
			get { return (string)GetValue(NodeTypePropertyKey.DependencyProperty); }
			private set { SetValue(NodeTypePropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < NodeNo >
		/// </summary>
		private static readonly DependencyPropertyKey	NodeNoPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NodeNo", typeof(string), typeof(MappingItemNode), new PropertyMetadata()
			);
		public string NodeNo
		{
			get { return (string)GetValue(NodeNoPropertyKey.DependencyProperty); }
			private set { SetValue(NodeNoPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < NodeRedundancy >
		/// </summary>
		private static readonly DependencyPropertyKey	NodeRedunPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NodeRedundancy", typeof(string), typeof(MappingItemNode), new PropertyMetadata()
			);
		/// <summary>
		/// The key behind this property is named NodeRedunPropertyKey but registers the name
		/// NodeRedundancy. No constructor argument feeds it, so it reads as the registered default,
		/// null, until code inside this class calls the private setter.
		/// </summary>
		public string NodeRedundancy
		{
			get { return (string)GetValue(NodeRedunPropertyKey.DependencyProperty); }
			private set { SetValue(NodeRedunPropertyKey, value); }
		}

		/// <summary>
		/// 依存プロパティキー < NodeMac >
		/// </summary>
		private static readonly DependencyPropertyKey	NodeMacPropertyKey = 
			DependencyProperty.RegisterReadOnly(
				"NodeMac", typeof(string), typeof(MappingItemNode), new PropertyMetadata()
			);
		public string NodeMac
		{
			get { return (string)GetValue(NodeMacPropertyKey.DependencyProperty); }
			private set { SetValue(NodeMacPropertyKey, value); }
		}
		#endregion

		/// <summary>
		/// Arguments map one to one in order: aliveid, ipa, port, nodetype, nodeno and mac go to
		/// NodeAliveId, NodeIPA, NodePort, NodeType, NodeNo and NodeMac. Because all six are
		/// strings, swapping two of them at a call site still compiles but stores the values in the
		/// wrong properties.
		/// </summary>
		public MappingItemNode(string aliveid, string ipa, string port, string nodetype, string nodeno, string mac)
		{
			NodeAliveId    = aliveid;
			NodeIPA        = ipa;
			NodePort       = port;
			NodeType       = nodetype;
			NodeNo         = nodeno;
			NodeMac        = mac;
		}
	}
}
