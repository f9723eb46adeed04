/*
 * Immutable pairing of a display string and an integer search-type value; both are set once by the
 * constructor and exposed read-only.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto
{
    /// <summary>
    /// 検索種別コンボボックスの項目です。
    /// </summary>
    public class SearchTypeComboBoxItem
    {
        public SearchTypeComboBoxItem(string text, int value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>表示文字列。</summary>
        public string Text { get; }

        /// <summary>検索種別の値。</summary>
        public int Value { get; }
    }
}
