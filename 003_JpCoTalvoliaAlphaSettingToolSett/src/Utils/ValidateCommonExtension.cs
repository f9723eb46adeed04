/*
 * String checks for screen input; both return false for null and require at least one character.
 */
using System.Text.RegularExpressions;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils
{
    /// <summary>
    /// 画面共通の入力チェックです。
    /// </summary>
    public static class ValidateCommonExtension
    {
        /// <summary>
        /// 内線番号として入力できる文字列（半角数字1～4桁）かを判定する
        /// </summary>
        /// <param name="extensionNumber">内線番号欄の入力値</param>
        /// <returns>入力可能な場合はtrue</returns>
        public static bool IsValidExtensionNumber(this string extensionNumber)
        {
            // Accepts one to four ASCII digits: "0123" passes, while "12345" and "" fail.
            return extensionNumber != null && Regex.IsMatch(extensionNumber, "^[0-9]{1,4}$");
        }

        /// <summary>
        /// 暗証番号として入力できる文字列（半角数字、*、#）かを判定する
        /// </summary>
        /// <param name="pin">暗証番号欄の入力値</param>
        /// <returns>入力可能な場合はtrue</returns>
        public static bool CheckPIN(this string pin)
        {
            // Accepts any length of digits, '*' and '#': "12*#" passes and "12a" fails.
            return pin != null && Regex.IsMatch(pin, "^[0-9*#]+$");
        }
    }
}
