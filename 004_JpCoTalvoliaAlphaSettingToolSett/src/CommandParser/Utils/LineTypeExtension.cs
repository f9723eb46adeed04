/*
 * Converts line type enum values to decimal or hex strings through their uint value, converts back
 * from a uint with Enum.ToObject, and maps each value to a display name through a static
 * dictionary with six entries.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
	/// 回線種別に関する拡張子を保持します
	/// </summary>
    public static class LineTypeExtension
    {
        /// <summary>
        /// Throws KeyNotFoundException for any value without a dictionary entry, such as a uint
        /// passed through ToLineType that names no listed member, so extending LineType requires
        /// adding its name here.
        /// </summary>
        public static string ToName(this Constant.LineType lineType) => _lineTypeNames[lineType];

        /// <summary>
        /// 回線種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="lineType">回線種別</param>
        public static string ToDecString(this Constant.LineType lineType, int digit = int.MinValue) =>
            ((uint)lineType).ToDec(digit);

        /// <summary>
        /// 回線種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="lineType">回線種別</param>
        public static string ToHexString(this Constant.LineType lineType, int digit = int.MinValue) =>
            ((uint)lineType).ToHex(digit);

        /// <summary>
        /// uint値を回線種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.LineType ToLineType(this uint value) =>
            (Constant.LineType)Enum.ToObject(typeof(Constant.LineType), value);

        /// <summary>
        /// 回線種別名の辞書
        /// </summary>
        private static readonly IDictionary<Constant.LineType, string> _lineTypeNames =
            new Dictionary<Constant.LineType, string>
            {
                {Constant.LineType.Undefined, "未定義" },
                {Constant.LineType.ANALOG, "アナログ回線" },
                {Constant.LineType.DIAL_IN, "ダイヤルイン回線"},
                {Constant.LineType.NUMBER_DISPLAY, "ナンバーディスプレイ回線"},
                {Constant.LineType.INS64_TEL, "INS64回線（通話回線）"},
                {Constant.LineType.BROADBAND_TEL, "ひかり回線（通話回線）"}
            };
    }
}
