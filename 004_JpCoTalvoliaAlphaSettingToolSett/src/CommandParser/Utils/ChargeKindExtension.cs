using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 課金種別に関する拡張子を保持します
    /// </summary>
    public static class ChargeKindExtension
    {
        /// <summary>
        /// 課金種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="kind">課金種別</param>
        public static string ToDecString(this Constant.ChargeKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToDec(digit);

        /// <summary>
        /// 課金種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="kind">課金種別</param>
        public static string ToHexString(this Constant.ChargeKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToHex(digit);

        /// <summary>
        /// uint値を課金種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.ChargeKind ToChargeKind(this uint value) =>
            (Constant.ChargeKind)Enum.ToObject(typeof(Constant.ChargeKind), value);
    }
}
