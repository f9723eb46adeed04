using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 課金種別に関する拡張子を保持します
    /// </summary>
    public static class BillingKindExtension
    {
        /// <summary>
        /// 課金種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="kind">課金種別</param>
        public static string ToDecString(this Constant.BillingKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToDec(digit);

        /// <summary>
        /// 課金種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="kind">課金種別</param>
        public static string ToHexString(this Constant.BillingKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToHex(digit);

        /// <summary>
        /// uint値を課金種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.BillingKind ToBillingKind(this uint value) =>
            (Constant.BillingKind)Enum.ToObject(typeof(Constant.BillingKind), value);
    }
}
