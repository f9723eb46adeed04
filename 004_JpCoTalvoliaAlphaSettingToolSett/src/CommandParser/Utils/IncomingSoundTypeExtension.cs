using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 着信音種別に関する拡張子を保持します
    /// </summary>
    public static class IncomingSoundTypeExtension
    {
        /// <summary>
        /// 着信音種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="soundType">着信音種別</param>
        public static string ToDecString(this Constant.IncomingSoundType soundType, int digit = int.MinValue) =>
            ((uint)soundType).ToDec(digit);

        /// <summary>
        /// 着信音種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="soundType">着信音種別</param>
        public static string ToHexString(this Constant.IncomingSoundType soundType, int digit = int.MinValue) =>
            ((uint)soundType).ToHex(digit);

        /// <summary>
        /// uint値を着信音種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.IncomingSoundType ToIncomingSoundType(this uint value) =>
            (Constant.IncomingSoundType)Enum.ToObject(typeof(Constant.IncomingSoundType), value);
    }
}
