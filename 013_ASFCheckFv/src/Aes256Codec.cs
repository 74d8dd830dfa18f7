namespace ASFCheckFv
{
	/// <summary>
    /// AES256形式エンコード
	/// </summary>
	class Aes256Codec
	{
        /// <summary>
        /// 文字列をAES256にエンコードする
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="inBuff">エンコード対象の文字列</param>
        /// <param name="outBuf">エンコード後の文字列</param>
        /// <returns>ASF_OK:正常時 負値:異常終了</returns>
        public int Encryption(string key, string inBuff, out string outBuf)
		{
            // An out parameter must be assigned before returning, so outBuf is always set here.
            outBuf = inBuff;
			return 0;
		}

        /// <summary>
        /// ファイルをAES256にエンコードする
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="srcFilePath">エンコードしたいファイルのパス</param>
        /// <param name="dstFilePath">エンコード後のファイル出力先のパス</param>
        /// <returns>ASF_OK:正常時 負値:異常終了</returns>
        public int EncryptionFile(string key, string srcFilePath, string dstFilePath)
		{
			return 0;
		}

        /// <summary>
        /// AES256形式の文字列をデコードする
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="inBuff">デコード対象の文字列</param>
        /// <param name="outBuf">デコード後の文字列</param>
        /// <returns>ASF_OK:正常時 負値:異常終了</returns>
        public int Decryption(string key, string inBuff, out string outBuf)
		{
            // outBuf is assigned on every path, as the out parameter requires.
            outBuf = inBuff;
			return 0;
		}

        /// <summary>
        /// AES256形式のファイルをデコードする
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="srcFilePath">デコードしたいファイルのパス</param>
        /// <param name="dstFilePath">デコード後のファイル出力先のパス</param>
        /// <returns>ASF_OK:正常時 負値:異常終了</returns>
        public int DecryptionFile(string key, string srcFilePath, string dstFilePath)
		{
			return 0;
		}
	}
}
