/*
 * Result holders for the line-key auto-capture steps. One carries a failure message, one carries
 * the terminal type read in an earlier step, and two carry per-key lists. Each stores its
 * arguments once and exposes them read-only.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 回線キー自動捕捉（1040）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    /// <typeparam name="T">メッセージの型</typeparam>
    internal class InformationContents<T>
    {
        public InformationContents(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// 回線キー自動捕捉（1040）の端末種別読込の処理結果です。
    /// 端末種別は回線キータイプ読込（手順5）が <c>TerminalTypeForCommand</c> で読み出します。
    /// </summary>
    /// <typeparam name="T1">端末種別名称の型</typeparam>
    /// <typeparam name="T2">端末種別の型</typeparam>
    internal class DoubleInformationContents<T1, T2>
    {
        /// <summary>
        /// TerminalTypeForCommand is the member the key-type read looks up by name, so renaming it
        /// breaks that lookup.
        /// </summary>
        public DoubleInformationContents(T1 terminalTypeName, T2 terminalTypeForCommand)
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
    /// 回線キー自動捕捉（1040）の回線キータイプ読込の処理結果です。
    /// </summary>
    /// <typeparam name="T">回線キー種別一覧の型</typeparam>
    internal class AlphaToneLineKeyIndexes<T>
    {
        /// <summary>
        /// The list is kept by reference, not copied.
        /// </summary>
        public AlphaToneLineKeyIndexes(T lineKeyNumberTypes)
        {
            LineKeyNumberTypes = lineKeyNumberTypes;
        }

        /// <summary>回線キーごとの種別。</summary>
        public T LineKeyNumberTypes { get; }
    }

    /// <summary>
    /// 回線キー自動捕捉（1040）の自動捕捉読込の処理結果です。書込みは同じ名前で引数から読み出します。
    /// </summary>
    /// <typeparam name="T">捕捉順一覧の型</typeparam>
    internal class AlphaToneAutoCaptureOrders<T>
    {
        /// <summary>
        /// Stored by reference, so any later change the caller makes to the list is visible through
        /// LineKeyCaptureOrders.
        /// </summary>
        public AlphaToneAutoCaptureOrders(T lineKeyCaptureOrders)
        {
            LineKeyCaptureOrders = lineKeyCaptureOrders;
        }

        /// <summary>回線キーごとの自動捕捉順。</summary>
        public T LineKeyCaptureOrders { get; }
    }
}
