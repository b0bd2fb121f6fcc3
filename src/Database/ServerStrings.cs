namespace Database
{
    /// <summary>
    /// 服务器字符串表: 服务器发来的键换成显示文字
    /// </summary>
    public class ServerStrings
    {
        public string key;

        public string text;

        private static readonly ConfigTable<string, ServerStrings> ms_table = new ConfigTable<string, ServerStrings>("ServerStrings", row => row.key);

        /// <summary>
        /// The text of the key, or the string itself when it is no key.
        /// </summary>
        public static string ParseNotice(string s)
        {
            ServerStrings row = s != null ? ms_table.Get(s) : null;
            return row != null ? row.text : s;
        }
    }
}
