using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 日モードフレームに関する拡張子を保持します
    /// </summary>
    public static class DayModeKindExtension
    {
        /// <summary>
        /// 日モードフレームを文字列(10進数)に変換する
        /// </summary>
        /// <param name="kind">日モードフレーム</param>
        public static string ToDecString(this Constant.DayModeKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToDec(digit);

        /// <summary>
        /// 日モードフレームを文字列(16進数)に変換する
        /// </summary>
        /// <param name="kind">日モードフレーム</param>
        public static string ToHexString(this Constant.DayModeKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToHex(digit);

        /// <summary>
        /// uint値を日モードフレームに変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.DayModeKind ToDayModeKind(this byte value) =>
            (Constant.DayModeKind)Enum.ToObject(typeof(Constant.DayModeKind), value);
    }
}
