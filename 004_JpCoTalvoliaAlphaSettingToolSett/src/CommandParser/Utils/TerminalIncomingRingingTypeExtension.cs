using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 端末内線着信鳴動タイプの拡張メソッド群
    /// </summary>
    public static class TerminalIncomingRingingTypeExtension
    {
        /// <summary>
        /// String型の10進文字列に変換する
        /// </summary>
        /// <param name="soundType">端末内線着信鳴動タイプ種別</param>
        /// <param name="digit">有効桁数(1～、デフォルトはuint0～4294967295)</param>
        /// <returns>10進文字列</returns>
        public static string ToDecString(this Constant.TerminalIncomingRingingType soundType, int digit = int.MinValue) => ((uint)soundType).ToDec<uint>(digit);
        /// <summary>
        /// String型の16進文字列に変換する
        /// </summary>
        /// <param name="soundType">端末内線着信鳴動タイプ種別</param>
        /// <param name="digit">有効桁数(1～、デフォルトはuint0～4294967295)</param>
        /// <returns>16進文字列</returns>
        public static string ToHexString(this Constant.TerminalIncomingRingingType soundType, int digit = int.MinValue) => ((uint)soundType).ToHex<uint>(digit);
        /// <summary>
        /// 値を端末内線着信鳴動タイプ種別に変換する
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>端末内線着信鳴動タイプ種別</returns>
        public static Constant.TerminalIncomingRingingType ToTerminalIncomingRingingType(this uint value) => (Constant.TerminalIncomingRingingType)System.Enum.ToObject(typeof(Constant.TerminalIncomingRingingType), value);
    }
}
