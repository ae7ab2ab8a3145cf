using System.Collections.Generic;
using System.Globalization;

namespace Client.Data
{
    /// <summary>
    /// The game's texts, read once from Data/text. Numeric and named keys share one column; an
    /// unknown key comes back as the text itself.
    /// </summary>
    public static class MultiLanguageMgr
    {
        private static Dictionary<string, string> s_dicText;

        public static string GetText(int id)
        {
            return GetText(id.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetText(string key)
        {
            if (s_dicText == null)
            {
                s_dicText = new Dictionary<string, string>();
                foreach (global::Game.DataText row in global::Game.DataTable.Load<global::Game.DataText>("Data/text"))
                {
                    s_dicText[row.Id] = row.Text;
                }
            }

            string text = null;
            if (key != null && s_dicText.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }
    }
}
