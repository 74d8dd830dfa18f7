using System.Xml.Serialization;

namespace ViAlarmSender
{
    /// <summary>
    /// ビデオ入力デバイスの状態を通知する強化Webアラームのモデル
    /// </summary>
    [XmlRoot("Alarm")]
    public class VIAlarmModel
    {
        /// <summary>
        /// 「日時」たのキーの名前を保持します。
        /// </summary>
        public static class KeyNames
        {
            /// <summary>
            /// 「日時」たのキーの名前を保持します。
            /// </summary>
            public const string EventTime = "EventTime";
            /// <summary>
            /// 「カメラID」のキーの名前を保持します。
            /// </summary>
            public const string CameraID = "CameraID";
            /// <summary>
            /// 「状態通知」のキーの名前を保持します。
            /// </summary>
            public const string AlertName = "AlertName";
            /// <summary>
            /// 「イメージ映像ファイルのファイル名」のキーの名前を保持します。
            /// </summary>
            public const string Image1Name = "Image1Name";
            /// <summary>
            /// 「イメージ映像ファイルのパス」のキーの名前を保持します。
            /// </summary>
            public const string Image1URL = "Image1URL";
            /// <summary>
            /// 「イメージ映像ファイル情報base64エンコード値」のキーの名前を保持します。
            /// </summary>
            public const string Image1Data = "Image1Data";
            /// <summary>
            /// 「アラーム画像ファイルのファイル名」のキーの名前を保持します。
            /// </summary>
            public const string Image2Name = "Image2Name";
            /// <summary>
            /// 「アラームイメージファイルのURL」のキーの名前を保持します。
            /// </summary>
            public const string Image2URL = "Image2URL";
            /// <summary>
            /// 「アラームイメージ映像ファイル情報base64エンコードファイル情報base64エンコード値（想定ファイルサイズは60KByte程度）」のキーの名前を保持します。
            /// </summary>
            public const string Image2Data = "Image2Data";
            /// <summary>
            /// 「カテゴリー」のキーの名前を保持します。
            /// </summary>
            public const string Category = "Category";
            /// <summary>
            /// 「エリア」のキーの名前を保持します。
            /// </summary>
            public const string Area = "Area";
            /// <summary>
            /// 「補足１」のキーの名前を保持します。
            /// </summary>
            public const string Other1 = "Other1";
            /// <summary>
            /// 「補足２」のキーの名前を保持します。
            /// </summary>
            public const string Other2 = "Other2";
        }

        /// <summary>
        /// 日時
        /// </summary>
        [XmlElement(ElementName = VIAlarmModel.KeyNames.EventTime)]
        public string EventTime { get; set; }

        /// <summary>
        /// カメラID
        /// </summary>
        [XmlElement(ElementName = KeyNames.CameraID)]
        public int CameraID { get; set; }

        /// <summary>
        /// 状態通知
        /// </summary>
        [XmlElement(ElementName = KeyNames.AlertName)]
        public string AlertName { get; set; }

        /// <summary>
        /// イメージ映像ファイルのファイル名
        /// </summary>
        [XmlElement(ElementName = KeyNames.Image1Name)]
        public string Image1Name { get; set; }

        /// <summary>
        /// イメージ映像ファイルのファイルのパス
        /// </summary>
        [XmlElement(ElementName = KeyNames.Image1URL)]
        public string Image1URL { get; set; }

        /// <summary>
        /// イメージ映像ファイルのbase64エンコードデータ
        /// </summary>
        [XmlElement(ElementName = KeyNames.Image1Data)]
        public string Image1Data { get; set; }

        /// <summary>
        /// アラーム画像ファイルのファイル名
        /// </summary>
        [XmlElement(ElementName = KeyNames.Image2Name)]
        public string Image2Name { get; set; }

        /// <summary>
        /// アラーム画像ファイルのファイルのパス
        /// </summary>
        [XmlElement(ElementName = KeyNames.Image2URL)]
        public string Image2URL { get; set; }

        /// <summary>
        /// アラーム画像ファイルのbase64エンコードデータ
        /// </summary>
        [XmlElement(ElementName = KeyNames.Image2Data)]
        public string Image2Data { get; set; }

        /// <summary>
        /// カテゴリー
        /// </summary>
        [XmlElement(ElementName = KeyNames.Category)]
        public string Category { get; set; }

        /// <summary>
        /// エリア
        /// </summary>
        [XmlElement(ElementName = KeyNames.Area)]
        public string Area { get; set; }

        /// <summary>
        /// 補足１
        /// </summary>
        [XmlElement(ElementName = KeyNames.Other1)]
        public string Other1 { get; set; }

        /// <summary>
        /// 補足2
        /// </summary>
        [XmlElement(ElementName = KeyNames.Other2)]
        public string Other2 { get; set; }
    }
}
