/*
 * Translates call-rejection frame codes between the hex-digit strings used in commands and the
 * decimal digit strings used on screen. The common process frame maps four-character codes to
 * "1"–"3", and the individual process frame maps one eight-character code to "1". Each direction
 * matches whole strings exactly and sends anything unlisted to a fixed default, so the defaults
 * also round-trip: "0800" gives "0", and "0" gives back "0800".
 */
using System;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 着信拒否設定を保持します
    /// </summary>
    public static class CallRejectionExtension
    {
        /// <summary>
        /// 共通処理フレーム(16進数字列型)を共通処理フレーム(10進数)に変換する
        /// </summary>
        /// <param name="str">コマンド</param>
        public static string ToCommonProcessType(this string str)
        {
            // Fallback for any unlisted code, including null, which matches no case; for example
            // "0800" gives "0".
            var result = "0";
            switch(str)
            {
                case "0600":
                    result = "1";
                    break;
                case "0300":
                    result = "2";
                    break;
                case "0000":
                    result = "3";
                    break;
            }
            return result;

        }

        /// <summary>
        /// 共通処理フレーム(10進数)を共通処理フレーム(16進数字列型)に変換する
        /// </summary>
        /// <param name="str">UI</param>
        public static string ToCommonProcessTypeHex(this string str)
        {
            var result = "0800";
            switch (str)
            {
                case "1":
                    result = "0600";
                    break;
                case "2":
                    result = "0300";
                    break;
                case "3":
                    result = "0000";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 個別処理フレーム(16進数字列型)を個別処理フレーム(10進数)に変換する
        /// </summary>
        /// <param name="str">コマンド</param>
        public static string ToIndividualProcessType(this string str)
        {
            var result = "0";
            // Exact ordinal match; a null str throws NullReferenceException here, unlike the
            // switch-based converters above.
            if(str.Equals("06000000"))
            {
                result = "1";
            }
            return result;

        }

        /// <summary>
        /// 個別処理フレーム(10進数)を個別処理フレーム(16進数字列型)に変換する
        /// </summary>
        /// <param name="str">UI</param>
        public static string ToIndividualProcessTypeHex(this string str)
        {
            // Any value other than "1", such as "0", gives "08000000", which
            // ToIndividualProcessType maps back to "0".
            var result = "08000000";
            if (str.Equals("1"))
            {
                result = "06000000";
            }
            return result;
        }
    }
}
