/*
 * Result holders for the 1130 flow: a failure message, an empty marker for a step with nothing to
 * pass on, the extension number list, and the seven instant-message settings. ResponsesWrapper
 * exists in arities zero, one and seven, which C# treats as separate types.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 読込・書込失敗時のメッセージを保持する処理結果です（1130）。
    /// </summary>
    internal class ReadFail<T>
    {
        /// <summary>
        /// This has the same single-message shape as the other failure results, with the message
        /// type left open.
        /// </summary>
        public ReadFail(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// 後続の手順に渡す値を持たない処理結果です（1130 手順2）。
    /// </summary>
    internal class ResponsesWrapper
    {
    }

    /// <summary>
    /// 内線番号一覧（576件、空きは空文字列）を保持する処理結果です（1130 手順1）。
    /// </summary>
    internal class ResponsesWrapper<T>
    {
        /// <summary>
        /// Stores the list as given, so empty slots stay as empty strings and positions keep their
        /// meaning for later steps.
        /// </summary>
        public ResponsesWrapper(T extensionNumbers)
        {
            ExtensionNumbers = extensionNumbers;
        }

        /// <summary>内線番号一覧。手順3と書込が参照する。</summary>
        public T ExtensionNumbers { get; }
    }

    /// <summary>
    /// インスタントメッセージ設定の読込結果です（1130 手順4）。
    /// </summary>
    internal class ResponsesWrapper<T1, T2, T3, T4, T5, T6, T7>
    {
        /// <summary>
        /// Arguments map to properties strictly by position, and the compiler only catches a swap
        /// when the two type arguments differ.
        /// </summary>
        public ResponsesWrapper(T1 sendPossibleTerminal, T2 destinationTerminal, T3 sendPossibleTerminalGroup,
            T4 destinationTerminalGroup, T5 message, T6 isList, T7 ten)
        {
            SendPossibleTerminal = sendPossibleTerminal;
            DestinationTerminal = destinationTerminal;
            SendPossibleTerminalGroup = sendPossibleTerminalGroup;
            DestinationTerminalGroup = destinationTerminalGroup;
            Message = message;
            IsList = isList;
            TEN = ten;
        }

        /// <summary>送信可能端末（"内線番号 名称"）。</summary>
        public T1 SendPossibleTerminal { get; }

        /// <summary>送信先端末（"内線番号 名称"）。</summary>
        public T2 DestinationTerminal { get; }

        /// <summary>送信可能端末グループ（"1"～"64"）。</summary>
        public T3 SendPossibleTerminalGroup { get; }

        /// <summary>送信先端末グループ。</summary>
        public T4 DestinationTerminalGroup { get; }

        /// <summary>デフォルトメッセージ。</summary>
        public T5 Message { get; }

        /// <summary>即時送信（表示）フラグ。</summary>
        public T6 IsList { get; }

        /// <summary>対象内線のTEN。</summary>
        public T7 TEN { get; }
    }
}
