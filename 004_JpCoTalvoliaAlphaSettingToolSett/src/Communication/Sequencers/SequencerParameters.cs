/*
 * Supplies the names used to look up values in results and arguments, plus two generic wrappers
 * that expose one stored value under several names. BaseIn and BaseOut choose what each property
 * returns by testing the runtime shape of Value, so one wrapper type serves several payload kinds.
 */
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication.Sequencers
{
    /// <summary>
    ///     シーケンサーが処理結果・引数から値を取り出すキーです。
    /// </summary>
    internal static class ParameterKey
    {
        /// <summary>
        /// Lookups use these string values, which for some keys differ from the constant names:
        /// EXTENSIONNAME_KEY is "TerminalName" and TIMEUNIT_KEY is "addValue".
        /// </summary>
        public const string VALIDATION_ERROR_KEY = "ValidationError";
        public const string BUSINESSERROR_KEY = "BusinessError";
        public const string EXTENSIONNUMBERS_KEY = "ExtensionNumbers";
        public const string NEWEXTENSIONNUMBERS_KEY = "NewExtensionNumbers";
        public const string EXTENSIONNAME_KEY = "TerminalName";
        public const string HAS_VALID_LINE_KEY_TYPES_KEY = "HasValidLineKeyTypes";
        public const string REGIST_COUNT_KIND_KEY = "RegistCountKind";
        public const string TIMEUNIT_KEY = "addValue";
        public const string VALUETYPE_KEY = "data";
    }

    /// <summary>
    ///     シーケンスの指令番号の既定値です。
    /// </summary>
    internal static class DefaultIndex
    {
        public const int COMMAND_INDEX_FIRST = 1;
    }

    /// <summary>
    ///     シーケンサーがパーサーへ渡す引数です。パーサーが読む名前で値を公開します。
    /// </summary>
    internal class BaseIn<T>
    {
        public BaseIn(T value)
        {
            Value = value;
        }

        /// <summary>
        /// The properties below read Value by its shape. ("100","200") gives ExtensionNumber "100"
        /// and NewExtensionNumber "200", while a plain "100" gives "100" and null. An int such as 3
        /// gives 3 for both RegistCountKind and Number, and any non-int gives 0.
        /// </summary>
        public T Value { get; }

        /// <summary>内線番号（変更前）。</summary>
        public string ExtensionNumber => Value is ValueTuple<string, string> pair ? pair.Item1 : Value as string;

        /// <summary>変更後の内線番号。</summary>
        public string NewExtensionNumber => Value is ValueTuple<string, string> pair ? pair.Item2 : null;

        /// <summary>登録数区分。</summary>
        public int RegistCountKind => Value is int kind ? kind : 0;

        /// <summary>番号。</summary>
        public int Number => Value is int number ? number : 0;
    }

    /// <summary>
    ///     シーケンサーの処理結果です。画面が読む名前で値を公開します。
    /// </summary>
    internal class BaseOut<T>
    {
        public BaseOut(T value)
        {
            Value = value;
        }

        /// <summary>
        /// Tuple tests match exact element types. A (List&lt;string&gt;, List&lt;string&gt;) yields
        /// BusinessErrors and ExtensionNames, a lone List&lt;string&gt; yields BusinessErrors only,
        /// and a string yields ValidationError. ValueTypes and TimeUnit are set only for the
        /// list-and-float tuple; otherwise TimeUnit is null.
        /// </summary>
        public T Value { get; }

        /// <summary>エラーメッセージ。</summary>
        public string ValidationError => Value as string;

        /// <summary>内線ごとの業務エラー。</summary>
        public List<string> BusinessErrors => Value is ValueTuple<List<string>, List<string>> pair ? pair.Item1 : Value as List<string>;

        /// <summary>内線ごとの名称。</summary>
        public List<string> ExtensionNames => Value is ValueTuple<List<string>, List<string>> pair ? pair.Item2 : null;

        /// <summary>国際通話料金テーブル（3022 書き込み時の引数名と同じ）。</summary>
        public List<(string, int, int, int, int, int, int, int, int)> ValueTypes => Value is ValueTuple<List<(string, int, int, int, int, int, int, int, int)>, float> table ? table.Item1 : null;

        /// <summary>国際通話料金テーブルの時間単位（3022 書き込み時の引数名と同じ）。</summary>
        public float? TimeUnit => Value is ValueTuple<List<(string, int, int, int, int, int, int, int, int)>, float> table ? table.Item2 : (float?)null;
    }
}
