/*
 * Turns the two-digit lock field of a response into an int at construction.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// ヘッドセット施錠指定の読込結果です（1070）。
    /// </summary>
    internal class HeadSetUse
    {
        /// <param name="isUse">応答から取り出した2桁の施錠指定（例: "01"）</param>
        public HeadSetUse(string isUse)
        {
            // "01" becomes 1 and "00" becomes 0; null or non-digit text throws here, not on a
            // later read.
            IsUse = int.Parse(isUse);
        }

        /// <summary>ヘッドセット施錠指定。書込時に同じ名前で読み戻します。</summary>
        public int IsUse { get; }
    }
}
