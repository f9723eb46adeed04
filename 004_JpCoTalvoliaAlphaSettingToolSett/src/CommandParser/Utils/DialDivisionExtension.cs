using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 特殊ダイアル種別に関する拡張子を保持します
    /// </summary>
    public static class DialDivisionExtension
    {
        /// <summary>
        /// 特殊ダイヤル種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="dialDivision">特殊ダイヤル種別</param>
        public static string ToDecString(this Constant.DialDivision dialDivision, int digit = int.MinValue) =>
            ((uint)dialDivision).ToDec(digit);

        /// <summary>
        /// 特殊ダイヤル種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="dialDivision">特殊ダイヤル種別</param>
        public static string ToHexString(this Constant.DialDivision dialDivision, int digit = int.MinValue) =>
            ((uint)dialDivision).ToHex(digit);

        /// <summary>
        /// uint値を特殊ダイヤル種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.DialDivision ToDialDivision(this uint value) =>
            (Constant.DialDivision)Enum.ToObject(typeof(Constant.DialDivision), value);

        /// <summary>
        /// 通常ダイヤル(DISA)を判定する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static bool IsBasicExtensionNumber(this uint value) =>
        ((Constant.DialDivision)Enum.ToObject(typeof(Constant.DialDivision), value)).Equals(Constant.DialDivision.BASIC_EXTENSION_NUMBER);

        /// <summary>
        /// 追加ダイヤル(TRK)を判定する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static bool IsAdditionalExtensionNumber(this uint value) =>
            ((Constant.DialDivision)Enum.ToObject(typeof(Constant.DialDivision), value)).Equals(Constant.DialDivision.ADDITIONAL_EXTENSION_NUMBER);

        /// <summary>
        /// ダイヤルサービス特殊ダイヤル(TONE)を判定する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static bool IsDialingServiceSpecialNumber(this uint value) =>
            ((Constant.DialDivision)Enum.ToObject(typeof(Constant.DialDivision), value)).Equals(Constant.DialDivision.DIALING_SERVICE_SPECIAL_NUMBER);

        /// <summary>
        /// 用途選択特殊ダイヤル(TONE)を判定する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static bool IsConfigSpecialNumber(this uint value) =>
            ((Constant.DialDivision)Enum.ToObject(typeof(Constant.DialDivision), value)).Equals(Constant.DialDivision.CONFIG_SPECIAL_NUMBER);
    }
}
