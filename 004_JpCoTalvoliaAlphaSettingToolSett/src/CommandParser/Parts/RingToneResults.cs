/*
 * Result holders for the line-key ring-tone flow: a failure message, the sound names, the terminal
 * type read early, and three per-key lists. ActionOkResult has one-, two- and three-parameter
 * forms, which C# treats as distinct types.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 回線キー着信音（1020）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    /// <typeparam name="T">メッセージの型</typeparam>
    internal class ActionErrorResult<T>
    {
        public ActionErrorResult(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// 回線キー着信音（1020）の音名称読出しの処理結果です。
    /// </summary>
    /// <typeparam name="T">音名称一覧の型</typeparam>
    internal class ActionOkResult<T>
    {
        /// <summary>
        /// The sound name list is stored by reference and is not checked.
        /// </summary>
        public ActionOkResult(T soundNames)
        {
            SoundNames = soundNames;
        }

        /// <summary>音名称の一覧。</summary>
        public T SoundNames { get; }
    }

    /// <summary>
    /// 回線キー着信音（1020）の端末種別読出しの処理結果です。
    /// 端末種別は回線キー読出し（手順6）と複製（手順3）が <c>TerminalTypeForCommand</c> で読み出します。
    /// </summary>
    /// <typeparam name="T1">端末種別名称の型</typeparam>
    /// <typeparam name="T2">端末種別の型</typeparam>
    internal class ActionOkResult<T1, T2>
    {
        /// <summary>
        /// TerminalTypeForCommand is found by this name in two later steps, so renaming it breaks
        /// both lookups.
        /// </summary>
        public ActionOkResult(T1 terminalTypeName, T2 terminalTypeForCommand)
        {
            TerminalTypeName = terminalTypeName;
            TerminalTypeForCommand = terminalTypeForCommand;
        }

        /// <summary>端末種別の名称。</summary>
        public T1 TerminalTypeName { get; }

        /// <summary>端末種別。</summary>
        public T2 TerminalTypeForCommand { get; }
    }

    /// <summary>
    /// 回線キー着信音（1020）の回線キー読出しの処理結果です。
    /// 書込みと複製は <c>SoundNumberOfLineKeys</c> と <c>ReceivedCommandParamsOfLineKeys</c> を引数で受け取ります。
    /// </summary>
    /// <typeparam name="T1">回線キー種別一覧の型</typeparam>
    /// <typeparam name="T2">着信音番号一覧の型</typeparam>
    /// <typeparam name="T3">受信した回線キー設定一覧の型</typeparam>
    internal class ActionOkResult<T1, T2, T3>
    {
        /// <summary>
        /// The three lists are indexed per line key by position. Their lengths are not compared,
        /// and each is kept by reference, so later changes by the caller show through.
        /// </summary>
        public ActionOkResult(T1 lineKeyNumberTypes, T2 soundNumberOfLineKeys, T3 receivedCommandParamsOfLineKeys)
        {
            LineKeyNumberTypes = lineKeyNumberTypes;
            SoundNumberOfLineKeys = soundNumberOfLineKeys;
            ReceivedCommandParamsOfLineKeys = receivedCommandParamsOfLineKeys;
        }

        /// <summary>回線キーごとの種別。</summary>
        public T1 LineKeyNumberTypes { get; }

        /// <summary>回線キーごとの着信音番号。</summary>
        public T2 SoundNumberOfLineKeys { get; }

        /// <summary>回線キーごとに受信したLKSの設定。</summary>
        public T3 ReceivedCommandParamsOfLineKeys { get; }
    }
}
