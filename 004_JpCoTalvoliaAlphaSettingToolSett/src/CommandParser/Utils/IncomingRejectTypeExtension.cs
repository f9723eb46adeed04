using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 着信拒否／再呼音種別に関する拡張子を保持します
    /// </summary>
    public static class IncomingRejectTypeExtension
    {
        /// <summary>
        /// 着信拒否／再呼音種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="soundType">着信拒否／再呼音種別</param>
        public static string ToDecString(this Constant.IncomingRejectType soundType, int digit = int.MinValue) =>
            ((uint)soundType).ToDec(digit);

        /// <summary>
        /// 着信拒否／再呼音種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="soundType">着信拒否／再呼音種別</param>
        public static string ToHexString(this Constant.IncomingRejectType soundType, int digit = int.MinValue) =>
            ((uint)soundType).ToHex(digit);

        /// <summary>
        /// uint値を着信拒否／再呼音種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.IncomingRejectType ToIncomingRejectType(this uint value) =>
            (Constant.IncomingRejectType)Enum.ToObject(typeof(Constant.IncomingRejectType), value);
    }
}
