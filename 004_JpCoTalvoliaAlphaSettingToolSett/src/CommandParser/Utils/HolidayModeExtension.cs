/*
 * Translates off-duty mode patterns between hex codes and zero-based pattern numbers, and joins
 * ten change-time and mode pairs into one slash-separated pattern string. ToPatternNumber and
 * ToHexModeWeekday are inverses: codes 5–12 correspond to numbers 0–7, and anything outside those
 * ranges yields an empty string. Both parse their input as hex with Convert.ToInt32, so a string
 * that is not valid hex throws FormatException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 非番設定を扱います
    /// </summary>
    public static class HolidayModeExtension
    {
        /// <summary>
        /// 非番設定の変換
        /// </summary>
        public static string ToPatternNumber(this string pattern)
        {
            // Parsed as hex, then compared as decimal text: "0A" becomes "10" and returns "5",
            // "0C" returns "7", and "04" matches no case and returns an empty string.
            var patternInt = Convert.ToInt32(pattern, 16).ToString();
            var retStr = string.Empty;
            switch (patternInt)
            {
                case "5":
                    retStr = "0";
                    break;
                case "6":
                    retStr = "1";
                    break;
                case "7":
                    retStr = "2";
                    break;
                case "8":
                    retStr = "3";
                    break;
                case "9":
                    retStr = "4";
                    break;
                case "10":
                    retStr = "5";
                    break;
                case "11":
                    retStr = "6";
                    break;
                case "12":
                    retStr = "7";
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// 非番設定の16進数の文字列を取得します
        /// </summary>
        public static string ToHexModeWeekday(this string pattern)
        {
            // Input is also read as hex, so "7" becomes 12 passed to ToHex with two digits, while
            // "8" and above return an empty string.
            var patternInt = Convert.ToInt32(pattern, 16).ToString();
            var retStr = string.Empty;
            switch (patternInt)
            {
                case "0":
                    retStr = 5.ToHex(2);
                    break;
                case "1":
                    retStr = 6.ToHex(2);
                    break;
                case "2":
                    retStr = 7.ToHex(2);
                    break;
                case "3":
                    retStr = 8.ToHex(2);
                    break;
                case "4":
                    retStr = 9.ToHex(2);
                    break;
                case "5":
                    retStr = 10.ToHex(2);
                    break;
                case "6":
                    retStr = 11.ToHex(2);
                    break;
                case "7":
                    retStr = 12.ToHex(2);
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// 非番設定モード一時Dataの変換
        /// </summary>
        public static string GetModePatternStr(this List<string> changeTimes, List<string> systemModes)
        {
            // Both lists need at least ten entries or the indexing throws
            // ArgumentOutOfRangeException, and entries after the tenth are ignored. Each entry is
            // the change time, then the mode from ToHex<int>(2), then "00". The trailing slash is
            // trimmed once the tenth entry has been added.
            var modePatternStr = string.Empty;
            var sb = new StringBuilder();
            Enumerable.Range(0, 10).ToList().ForEach(i =>
            {
                sb.Append(changeTimes[i] + systemModes[i].ToHex<int>(2) + "00");
                sb.Append("/");

                if(i==9)
                {
                    modePatternStr = sb.ToString().TrimEnd('/');
                }
            });

            return modePatternStr;
        }
    }
}
