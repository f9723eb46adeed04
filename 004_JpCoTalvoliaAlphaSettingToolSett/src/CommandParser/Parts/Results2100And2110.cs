/*
 * A failure message, plus one value holder shared by two screens whose two properties view the
 * same value as different list types.
 */
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 失敗時のメッセージを保持する処理結果です（2100、2110）。
    /// </summary>
    internal class StringResult
    {
        public StringResult(string message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public string ValidationError { get; }
    }

    /// <summary>
    /// 読出した値を保持する処理結果です（2100：ファームウェアのバージョン、2110：着信メロディ名称）。
    /// </summary>
    /// <typeparam name="T">値の型</typeparam>
    internal class GenericResult<T>
    {
        /// <summary>
        /// With a List&lt;ushort&gt;, FirmwareVersion returns it and MelodyName is null; with a
        /// List&lt;string&gt;, the reverse holds; any other value makes both null.
        /// </summary>
        private readonly T _value;

        public GenericResult(T value)
        {
            _value = value;
        }

        /// <summary>ファームウェアのバージョン（2100）。</summary>
        public List<ushort> FirmwareVersion => _value as List<ushort>;

        /// <summary>着信メロディ名称（2110）。</summary>
        public List<string> MelodyName => _value as List<string>;
    }
}
