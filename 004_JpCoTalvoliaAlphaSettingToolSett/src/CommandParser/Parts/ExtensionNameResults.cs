/*
 * Result holders for the extension-name steps. Failures carry ValidationError and per-extension
 * problems carry BusinessError. Three success shapes each expose one value (TEN, TerminalCode or
 * ExtensionName) for later steps to read by property name. WriteAteFailContents has no members, so
 * its type alone reports that outcome.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 内線名称（1010）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    /// <typeparam name="T">メッセージの型</typeparam>
    internal class ActionFailContents<T>
    {
        /// <summary>
        /// The message is kept apart from BusinessError, so a lookup by the name ValidationError
        /// never finds a per-extension error.
        /// </summary>
        public ActionFailContents(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// 内線名称（1010）の内線ごとの業務エラーを保持する処理結果です。
    /// </summary>
    /// <typeparam name="T">メッセージの型</typeparam>
    internal class ActionBusinessErrorContents<T>
    {
        public ActionBusinessErrorContents(T message)
        {
            BusinessError = message;
        }

        /// <summary>業務エラーのメッセージ。</summary>
        public T BusinessError { get; }
    }

    /// <summary>
    /// 内線名称（1010）の拡張番号取得の処理結果です。
    /// </summary>
    /// <typeparam name="T">回線番号の型</typeparam>
    internal class ActionSuccessContents<T>
    {
        /// <summary>
        /// TEN keeps the given value unchanged; no conversion to a number happens here.
        /// </summary>
        public ActionSuccessContents(T ten)
        {
            TEN = ten;
        }

        /// <summary>回線番号（10進文字列）。</summary>
        public T TEN { get; }
    }

    /// <summary>
    /// 内線名称（1010）のACT状態取得の処理結果です。
    /// </summary>
    /// <typeparam name="T">端末コードの型</typeparam>
    internal class TerminalTypeSuccessContents<T>
    {
        /// <summary>
        /// The same pattern applies here: the value is stored once and never changed.
        /// </summary>
        public TerminalTypeSuccessContents(T terminalCode)
        {
            TerminalCode = terminalCode;
        }

        /// <summary>端末コード（10進文字列）。</summary>
        public T TerminalCode { get; }
    }

    /// <summary>
    /// 内線名称（1010）の名称取得の処理結果です。
    /// </summary>
    /// <typeparam name="T">名称の型</typeparam>
    internal class TerminalNameSuccessContents<T>
    {
        public TerminalNameSuccessContents(T extensionName)
        {
            ExtensionName = extensionName;
        }

        /// <summary>内線名称。</summary>
        public T ExtensionName { get; }
    }

    /// <summary>
    /// 内線名称（1010）のATE名称設定が応答異常だったときの処理結果です。
    /// ATE名称設定はエラーを無視するため、メッセージは持ちません。
    /// </summary>
    internal class WriteAteFailContents
    {
    }
}
