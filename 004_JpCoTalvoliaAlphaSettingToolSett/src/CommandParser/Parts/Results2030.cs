/*
 * Three result shapes for the hold-tone setting: ActionResult<T> for a failure, ActionResult<T1,
 * T2> for the two read values, and an empty class that marks a completed write.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 保留音（2030）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    internal class ActionResult<T>
    {
        public ActionResult(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// 保留音（2030）の読込結果です。書込は同じ名前で値を受け取ります。
    /// </summary>
    internal class ActionResult<T1, T2>
    {
        /// <summary>
        /// Both values are kept as given, in argument order, with no conversion.
        /// </summary>
        public ActionResult(T1 horyuSound, T2 soundSource)
        {
            HoryuSound = horyuSound;
            SoundSource = soundSource;
        }

        /// <summary>内蔵保留音（外部）。</summary>
        public T1 HoryuSound { get; }

        /// <summary>内蔵保留音（内部）。</summary>
        public T2 SoundSource { get; }
    }

    /// <summary>
    /// 保留音（2030）の書込成功時の、値を持たない処理結果です。
    /// </summary>
    internal class EmptyActionResult
    {
    }
}
