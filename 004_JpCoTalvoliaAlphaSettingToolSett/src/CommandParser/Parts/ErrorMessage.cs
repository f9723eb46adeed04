/*
 * A non-generic failure result whose only content is the string set once in the constructor and
 * exposed as ValidationError.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 失敗時のメッセージを保持する処理結果です（1070、1100、2070、2080、4050）。
    /// </summary>
    internal class ErrorMessage
    {
        public ErrorMessage(string message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public string ValidationError { get; }
    }
}
