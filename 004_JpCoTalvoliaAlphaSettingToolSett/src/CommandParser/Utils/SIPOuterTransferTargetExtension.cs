using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// SIP外線転送対象の拡張メソッド群
    /// </summary>
    public static class SIPOuterTransferTargetExtension
    {

        /// <summary>
        /// String型の10進文字列に変換する
        /// </summary>
        /// <param name="kind">SIP外線転送対象種別</param>
        /// <param name="digit">有効桁数(1～、デフォルトはbyte0～255)</param>
        /// <returns>10進文字列</returns>
        public static string ToDecString(this Constant.SIPOuterTransferTarget kind, int digit = int.MinValue) => ((byte)kind).ToDec<byte>(digit);
        /// <summary>
        /// String型の16進文字列に変換する
        /// </summary>
        /// <param name="kind">SIP外線転送対象種別</param>
        /// <param name="digit">有効桁数(1～、デフォルトはbyte0～255)</param>
        /// <returns>16進文字列</returns>
        public static string ToHexString(this Constant.SIPOuterTransferTarget kind, int digit = int.MinValue) => ((byte)kind).ToHex<byte>(digit);
        /// <summary>
        /// 値をSIP外線転送対象種別に変換する
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>SIP外線転送対象種別</returns>
        public static Constant.SIPOuterTransferTarget ToSIPOuterTransferTarget(this uint value) => (Constant.SIPOuterTransferTarget)System.Enum.ToObject(typeof(Constant.SIPOuterTransferTarget), value);
    }
}
