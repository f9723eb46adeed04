/*
 * Formats struct values as hexadecimal, decimal or fixed-point text, and the enum kind extensions
 * and SpecificPatternExtension format through ToHex and ToDec. Without a width, both use twice the
 * marshalled size of T, e.g. 2 for byte, 8 for uint and 16 for ulong. ToReal formats with the
 * current culture.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// プリミティブ型の拡張メソッド群
    /// </summary>
    public static class PrimitiveTypeExtension
    {
        /// <summary>
        /// 16進文字列に変換する
        /// </summary>
        /// <typeparam name="T">変換対象のプリミティブ型</typeparam>
        /// <param name="value">値</param>
        /// <param name="digit">有効桁数(1～)</param>
        /// <param name="isLittle">リトルエンディアンを有効化する(デフォルトfalse)</param>
        /// <returns>16進文字列</returns>
        public static string ToHex<T>(this T value, int digit = int.MinValue, bool isLittle = false) where T : struct
        {
            // Only int.MinValue means the width is unset; any other width, including 0, is used as
            // given.
            if (digit == int.MinValue)
            {
                // 桁数指定なしの場合はデータ取得サイズを算出し最大サイズを有効桁数とする
                digit = Marshal.SizeOf(typeof(T)) * 2;
            }

            if (!isLittle)
            {
                if (digit != 0)
                {
                    // X{digit} pads short values with zeros but never shortens long ones, so
                    // Substring keeps the high digits: 0x1234 with digit 2 gives "12".
                    return string.Format($"{{0:X{digit}}}", value).Substring(0, digit);
                }
                else
                {
                    // A width of 0 neither pads nor cuts, so 0x0F gives "F".
                    return string.Format("{0:X}", value);
                }
            }
            else
            {
                // リトルエンディアンに変換してから文字列フォーマットを行いビッグエンディアンへ戻す
                var cvt = digit == 0
                    ? string.Format("{0:X}", value)
                    : string.Format($"{{0:X{digit}}}", value).Substring(0, digit);

                if (cvt.Length % 2 != 0)
                {
                    cvt = $"0{cvt}";
                }

                var sb = new StringBuilder();
                // Once an odd-length result has a leading zero added, the character pairs are
                // emitted from the end backwards, so "1234" becomes "3412".
                for (int i = cvt.Length - 1; i > 0; i -= 2)
                {
                    sb.Append(cvt[i - 1]).Append(cvt[i]);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// 10進文字列に変換する
        /// </summary>
        /// <typeparam name="T">変換対象のプリミティブ型</typeparam>
        /// <param name="value">値</param>
        /// <param name="digit">有効桁数(1～)</param>
        /// <returns>10進文字列</returns>
        public static string ToDec<T>(this T value, int digit = int.MinValue) where T : struct
        {
            var isDefaultDigit = digit == int.MinValue;
            if (isDefaultDigit)
            {
                // 桁数指定なしの場合はデータ取得サイズを算出し最大サイズを有効桁数とする
                digit = Marshal.SizeOf(typeof(T)) * 2;
            }

            var formatted = string.Format($"{{0:D{digit}}}", value);
            // Only an explicit width cuts the text. By default byte 5 gives "05" and 255 stays
            // "255", while digit 2 turns 255 into "25".
            return isDefaultDigit ? formatted : formatted.Substring(0, digit);
        }

        /// <summary>
        /// 実数文字列に変換する
        /// </summary>
        /// <typeparam name="T">変換対象のプリミティブ型</typeparam>
        /// <param name="value">値</param>
        /// <param name="digit">小数点以下の桁数(0～、デフォルト0)</param>
        /// <returns>実数文字列</returns>
        public static string ToReal<T>(this T value, int digit = 0) where T : struct => string.Format($"{{0:F{digit}}}", value);
    }
}
