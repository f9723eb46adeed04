using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
	/// 履歴及びランプ種別に関する拡張子を保持します
	/// </summary>
    public static class HistoryAndLampKindExtension
    {
        /// <summary>
        /// 履歴及びランプ種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="type">履歴及びランプ種別</param>
        public static string ToDecString(this Constant.HistoryAndLampKind type, int digit = int.MinValue) =>
            ((uint)type).ToDec(digit);

        /// <summary>
        /// 履歴及びランプ種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="type">履歴及びランプ種別</param>
        public static string ToHexString(this Constant.HistoryAndLampKind type, int digit = int.MinValue) =>
            ((uint)type).ToHex(digit);

        /// <summary>
        /// uint値を履歴及びランプ種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.HistoryAndLampKind ToHistoryAndLampKind(this uint value) =>
            (Constant.HistoryAndLampKind)Enum.ToObject(typeof(Constant.HistoryAndLampKind), value);
    }
}
