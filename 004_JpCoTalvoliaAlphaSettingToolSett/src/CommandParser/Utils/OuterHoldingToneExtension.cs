using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 他内保留音の拡張メソッド群
    /// </summary>
    public static class OuterHoldingToneExtension
    {
        /// <summary>
        /// String型の10進文字列に変換する
        /// </summary>
        /// <param name="kind">他内保留音種別</param>
        /// <param name="digit">有効桁数(1～、デフォルトはbyte0～255)</param>
        /// <returns>10進文字列</returns>
        public static string ToDecString(this Constant.OuterHoldingTone kind, int digit = int.MinValue) => ((byte)kind).ToDec<byte>(digit);
        /// <summary>
        /// String型の16進文字列に変換する
        /// </summary>
        /// <param name="kind">他内保留音種別</param>
        /// <param name="digit">有効桁数(1～、デフォルトはbyte0～255)</param>
        /// <returns>16進文字列</returns>
        public static string ToHexString(this Constant.OuterHoldingTone kind, int digit = int.MinValue) => ((byte)kind).ToHex<byte>(digit);
        /// <summary>
        /// 値を他内保留音種別に変換する
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>他内保留音種別</returns>
        public static Constant.OuterHoldingTone ToOuterHoldingTone(this byte value) => (Constant.OuterHoldingTone)System.Enum.ToObject(typeof(Constant.OuterHoldingTone), value);
    }
}
