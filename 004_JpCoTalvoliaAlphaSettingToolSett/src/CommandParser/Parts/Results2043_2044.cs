/*
 * Phonebook call-block results: SingleValue carries a failure message, ListPairValue carries the
 * shared phonebook's two per-group lists, and ListValue carries the individual phonebook's single
 * list.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 電話帳着信拒否（2043、2044）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    internal class SingleValue<T>
    {
        public SingleValue(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// 共通電話帳着信拒否（2043）の読込結果です。書込は同じ名前で値を受け取ります。
    /// </summary>
    internal class ListPairValue<T1, T2>
    {
        /// <summary>
        /// The two lists are paired per group by position, and their lengths are not compared here.
        /// </summary>
        public ListPairValue(T1 processTypes, T2 extensionNumbers)
        {
            ProcessTypes = processTypes;
            ExtensionNumbers = extensionNumbers;
        }

        /// <summary>グループごとの処理種別。</summary>
        public T1 ProcessTypes { get; }

        /// <summary>グループごとの転送先内線番号。</summary>
        public T2 ExtensionNumbers { get; }
    }

    /// <summary>
    /// 個別電話帳着信拒否（2044）の読込結果です。書込は同じ名前で値を受け取ります。
    /// </summary>
    internal class ListValue<T>
    {
        /// <summary>
        /// Kept by reference with no conversion; only ProcessTypes is exposed, with no paired
        /// extension numbers.
        /// </summary>
        public ListValue(T processTypes)
        {
            ProcessTypes = processTypes;
        }

        /// <summary>グループごとの着信拒否の有無。</summary>
        public T ProcessTypes { get; }
    }
}
