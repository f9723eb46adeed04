using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 内線保留音種別に関する拡張子を保持します
    /// </summary>
    public static class InnerHoldingToneExtension
    {
        /// <summary>
        /// 内線保留音種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="kind">内線保留音種別</param>
        public static string ToDecString(this Constant.InnerHoldingTone kind, int digit = int.MinValue) =>
            ((byte)kind).ToDec(digit);

        /// <summary>
        /// 内線保留音種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="kind">内線保留音種別</param>
        public static string ToHexString(this Constant.InnerHoldingTone kind, int digit = int.MinValue) =>
            ((byte)kind).ToHex(digit);

        /// <summary>
        /// uint値を内線保留音種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.InnerHoldingTone ToInnerHoldingTone(this byte value) =>
            (Constant.InnerHoldingTone)Enum.ToObject(typeof(Constant.InnerHoldingTone), value);
    }
}
