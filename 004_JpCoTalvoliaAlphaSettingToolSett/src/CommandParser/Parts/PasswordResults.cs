/*
 * A failure result for the password steps: the message passed to the constructor is exposed
 * unchanged as ValidationError.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// パスワード変更・確認（4010、4020、4030、4040）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    /// <typeparam name="T">メッセージの型</typeparam>
    internal class Optional<T>
    {
        public Optional(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }
}
