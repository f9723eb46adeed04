using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 日曜日フレームに関する拡張子を保持します
    /// </summary>
    public static class DayKindExtension
    {
        /// <summary>
        /// 日曜日フレームを文字列(10進数)に変換する
        /// </summary>
        /// <param name="kind">日曜日フレーム</param>
        public static string ToDecString(this Constant.DayKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToDec(digit);

        /// <summary>
        /// 日曜日フレームを文字列(16進数)に変換する
        /// </summary>
        /// <param name="kind">日曜日フレーム</param>
        public static string ToHexString(this Constant.DayKind kind, int digit = int.MinValue) =>
            ((byte)kind).ToHex(digit);

        /// <summary>
        /// uint値を日曜日フレームに変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.DayKind ToDayKind(this byte value) =>
            (Constant.DayKind)Enum.ToObject(typeof(Constant.DayKind), value);
    }
}
