/*
 * Provides a single string helper behind a lazily created singleton.
 */
namespace ASF900UtilityTool.Utility
{
    /// <summary>
    /// 共通処理 (singleton).
    /// </summary>
    public class Utility
    {
        private static Utility instance = null;

        public static Utility Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Utility();
                }

                return (instance);
            }
        }

        //==================================================
        //処理概要: 引用符消去処理
        //引数    : buf      文字列
        //戻り値  : 引用符消去文字列
        //==================================================
        public string quoteDelBuf(string buf)
        {
            int bufsize;
            string tbuf = string.Empty;
            bufsize = buf.Length;

            // Drops the first and last characters whether or not they are quotes. For example,
            // "abc" in quotes (length 5) becomes Substring(1,3), which is abc. Input of length 2
            // or less returns empty, and a null buf throws at buf.Length.
            if (bufsize > 2)
            {
                tbuf = buf.Substring(1,bufsize -2);
            }

            return tbuf;
        }
    }
}
