/*
 * Pairs a settable key string with a settable value string, both set by the constructor.
 */
namespace ASFCheckFv
{
    public class KeyValueStr
    {
        public string KeyStr { get; set; }
        public string ValStr { get; set; }

        public KeyValueStr(string key, string val)
        {
            KeyStr = key;
            ValStr = val;
        }
    }

}
