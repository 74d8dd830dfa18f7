/*
 * Declares plain value structs for installation details and registration key records. They only
 * hold data and perform no checks.
 */
using System;
namespace ASF900Startup.Utilities.KMSUnit
{
	public struct InstallationInfo
	{
		public string   EncryptedVersion;
		public string   ProductCategory;
		public string   ModelCode;
		public Int32    DestinationsCode;
	}

	/// <summary>
	/// Being structs, they are copied on assignment. A default instance has null strings, zero
	/// integers and DateTime.MinValue dates.
	/// </summary>
	public struct RegistKeyInfoMain
	{
		public string   RegistKey;
		public string   RegistrationNo;
		public string   ProductNo;
		public Int32    Category;
		// soft情報データベース管理している登録キーの場合はソフト種別をparamEに格納する
		// Swuの場合は「1」がparamEに格納される。通常のy007300の場合は「0」がparamEに格納される。
		public Int32    SoftCategory; 
		public Int32    Destinations;
		public DateTime RegistrationDate;
		public Int32    RegistrationExistence;
	}

	public struct RegistKeyInfoOption
	{
		public string   RegistKey;
		public string   RegistrationNo;
		public string   ProductNo;
		public Int32    Category;
		public Int32    Function;
		public DateTime RegistrationDate;
		public Int32    RegistrationExistence;
	}

	public struct RegistKeyListInfo
	{
		public string RegistKey;
		public string ProductNo;
		/// <summary>
		/// Category and State are strings here, while the other key structs keep Category as Int32,
		/// so converting between them needs a parse or a format step.
		/// </summary>
		public string Category;
		public string State;
		public int    RegistrationExistence;
		public DateTime RegistrationDate;
	}

}
