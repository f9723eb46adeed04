using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 日モードパターンフレームに関する拡張子を保持します
    /// </summary>
    public static class DayModePatternKindExtension
    {
        /// <summary>
        /// 日モードパターンフレームを文字列(10進数)に変換する
        /// </summary>
        /// <param name="kind">日モードパターンフレーム</param>
        public static string ToDecString(this Constant.DayModePatternKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToDec(digit);

        /// <summary>
        /// 日モードパターンフレームを文字列(16進数)に変換する
        /// </summary>
        /// <param name="kind">日モードパターンフレーム</param>
        public static string ToHexString(this Constant.DayModePatternKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToHex(digit);

        /// <summary>
        /// uint値を日モードパターンフレームに変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.DayModePatternKind ToDayModePatternKind(this byte value) =>
            (Constant.DayModePatternKind)Enum.ToObject(typeof(Constant.DayModePatternKind), value);

        /// <summary>
        /// uint値を日モードパターンフレームに変換する (オフセット指定適用値)
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.DayModePatternKind ToDayModePatternKind(this int value, int offset) =>
            (Constant.DayModePatternKind)Enum.ToObject(typeof(Constant.DayModePatternKind), value + offset);
    }
}
