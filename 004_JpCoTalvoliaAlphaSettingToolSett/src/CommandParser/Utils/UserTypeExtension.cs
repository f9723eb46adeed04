/*
 * Extension methods that turn a Constant.UserType value into a decimal or hexadecimal string by
 * casting it to its integer value and passing it, with the caller's digit count, to the int
 * helpers ToDec and ToHex.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// ユーザー種別拡張クラスです。
    /// </summary>
    public static class UserTypeExtension
    {
        #region 拡張メソッド

        /// <summary>
        /// ユーザー種別(P-USER)から、本装置向けの10進数文字列に変換する。
        /// </summary>
        /// <param name="userType">ユーザー種別(P-USER)</param>
        /// <param name="digit">[数値を0埋めした結果の文字桁数](未指定時：利用しない)</param>
        /// <returns>10進数を表す文字列</returns>
        public static string ToDecString(this Constant.UserType userType, int digit = int.MinValue)
        {
            // digit defaults to int.MinValue, which the doc comment describes as meaning no zero
            // padding; it is forwarded to ToDec as is.
            return ((int)userType).ToDec(digit);
        }

        /// <summary>
        /// ユーザー種別(P-USER)から、本装置向けの16進数文字列に変換する。
        /// </summary>
        /// <param name="userType">ユーザー種別(P-USER)</param>
        /// <param name="digit">[数値を0埋めした結果の文字桁数](未指定時：利用しない)</param>
        /// <returns>16進数を表す文字列</returns>
        public static string ToHexString(this Constant.UserType userType, int digit = int.MinValue)
        {
            return ((int)userType).ToHex(digit, false);
        }

        #endregion 拡張メソッド
    }
}
