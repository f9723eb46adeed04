using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 着信ランプ種別に関する拡張子を保持します
    /// </summary>
    public static class IncomingLampTypeExtension
    {
        /// <summary>
        /// 着信ランプ種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="soundType">着信ランプ種別</param>
        public static string ToDecString(this Constant.IncomingLampType soundType, int digit = int.MinValue) =>
            ((uint)soundType).ToDec(digit);

        /// <summary>
        /// 着信ランプ種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="soundType">着信ランプ種別</param>
        public static string ToHexString(this Constant.IncomingLampType soundType, int digit = int.MinValue) =>
            ((uint)soundType).ToHex(digit);

        /// <summary>
        /// uint値を着信ランプ種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.IncomingLampType ToIncomingLampType(this uint value) =>
            (Constant.IncomingLampType)Enum.ToObject(typeof(Constant.IncomingLampType), value);
    }
}
