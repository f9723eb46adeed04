using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 電話帳HOT KEY ICONの拡張メソッド群
    /// </summary>
    public static class PhoneBookDialIconKindExtension
    {
        /// <summary>
        /// String型の10進文字列に変換する
        /// </summary>
        /// <param name="kind">電話帳HOT KEY ICON種別</param>
        /// <param name="digit">有効桁数(1～、デフォルトはuint0～4294967295)</param>
        /// <returns>10進文字列</returns>
        public static string ToDecString(this Constant.PhoneBookDialIconKind kind, int digit = int.MinValue) => ((uint)kind).ToDec<uint>(digit);
        /// <summary>
        /// String型の16進文字列に変換する
        /// </summary>
        /// <param name="kind">電話帳HOT KEY ICON種別</param>
        /// <param name="digit">有効桁数(1～、デフォルトはuint0～4294967295)</param>
        /// <returns>16進文字列</returns>
        public static string ToHexString(this Constant.PhoneBookDialIconKind kind, int digit = int.MinValue) => ((uint)kind).ToHex<uint>(digit);
        /// <summary>
        /// 値を電話帳HOT KEY ICON種別に変換する
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>電話帳HOT KEY ICON種別</returns>
        public static Constant.PhoneBookDialIconKind ToPhoneBookDialIconKind(this uint value) => (Constant.PhoneBookDialIconKind)System.Enum.ToObject(typeof(Constant.PhoneBookDialIconKind), value);
    }
}
