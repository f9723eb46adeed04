/*
 * Converts hexadecimal or binary digit strings into lists of bit flags and packs flag lists back
 * into digit text, and it also splits a hex string into byte values. With BitOrder.Asc the flag
 * list follows the written digit order, most significant first, and Desc reverses it. A string
 * turned into flags and back with the same order gives the same digits, upper-cased in the hex
 * case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 特別な形式の拡張メソッド群
    /// </summary>
    public static class SpecificPatternExtension
    {
        // ビット内部定数
        private static readonly byte BIT_OFF = 0;
        /// <summary>
        /// Also serves as the mask that picks the lowest bit.
        /// </summary>
        private static readonly byte BIT_ON = 1;
        /// <summary>
        /// Bits per hex digit, used to turn a digit count into a flag count and back.
        /// </summary>
        private static readonly byte NIBBLE_SIZE = 4;

        /// <summary>
        /// 16進数を真偽値配列に変換し、ビット有効フラグ一覧経由で有効としてみなすものを抽出する
        /// </summary>
        /// <param name="order">抽出方向</param>
        /// <returns>有効とみなすビット番号(0～)の列挙子</returns>
        public static IEnumerable<bool> ToChecksFromHex(this string before, BitOrder order = BitOrder.Asc)
        {
            before.RequireLimitLength(); // これ以上のサイズは未サポートのためチェックする
            before.RequireValidHexString(); // 入力値チェック

            // 真偽値配列に変換
            var hex = before.ParseHex<ulong>(); // まず全体を数値に変換する
            // Every character counts as four flags, leading zeros included, so "0A" yields eight
            // flags.
            var num = before.Count() * NIBBLE_SIZE; // ビット数を取得する

            var checks = new List<bool>();
            for (int i = 0; i < num; i++)
            {
                // Bits come out lowest first. For "A" they are 0, 1, 0, 1; the Insert(0) below
                // puts each one ahead of the earlier ones, giving true,false,true,false, which is
                // the written order.
                byte bit = (byte)(hex & BIT_ON); // 先頭ビットを取得

                // ビット(list原数)番号が格納対象になっているか確認する
                if (order == BitOrder.Asc)
                {
                    checks.Insert(0, bit == BIT_ON); // list番0が第0ビット
                }
                else
                {
                    // Add keeps extraction order, so element 0 here is the lowest bit.
                    checks.Add(bit == BIT_ON); // list番0が第31ビット
                }

                hex >>= 1; // 次ビット
            }

            return checks;
        }

        /// <summary>
        /// 2進数を真偽値配列に変換し、ビット有効フラグ一覧経由で有効としてみなすものを抽出する
        /// </summary>
        /// <param name="order">抽出方向</param>
        /// <returns>有効とみなすビット番号(0～)の列挙子</returns>
        public static IEnumerable<bool> ToChecksFromBin(this string before, BitOrder order = BitOrder.Asc)
        {
            before.RequireValidBinaryString(); // 入力値チェック

            // 真偽値配列に変換
            var num = before.Count(); // ビット数を取得する

            var checks = new List<bool>();
            for (int i = 0; i < num; i++)
            {
                // ビット(list原数)番号が格納対象になっているか確認する
                if (order == BitOrder.Asc)
                {
                    // Asc keeps the character order, and Desc inserts each character at the front,
                    // which reverses the string.
                    checks.Add(before[i] == '1'); // list番0が第0ビット
                }
                else
                {
                    checks.Insert(0, before[i] == '1'); // list番0が第31ビット
                }
            }

            return checks;
        }

        /// <summary>
        /// 真偽値配列を16進数文字配列で表現できるまで変換する
        /// </summary>
        /// <param name="order">抽出方向</param>
        /// <returns>16進数文字配列</returns>
        public static string ToHexFromChecks(this IEnumerable<bool> before, BitOrder order = BitOrder.Asc)
        {
            before.RequireNonNullOrEmpty(); // 入力値チェック

            // 16進数一桁分に変換
            var num = before.Count();
            // num/4 sets the output width. Eight Asc flags
            // true,false,true,false,false,false,false,true give 0xA1 and "A1". Fewer than four
            // flags give width 0 and unpadded text. A count not divisible by four rounds down, and
            // ToHex then keeps only the leading digits: six true flags give "3".
            ulong hex = 0UL;
            if (order == BitOrder.Asc)
            {
                for (int ndx = 0; ndx < num; ndx++)
                {
                    // Each shift moves earlier flags up, so element 0 ends up most significant,
                    // and only the last 64 flags shifted in remain in the ulong.
                    hex <<= 1;
                    hex |= before.ElementAt(ndx) ? BIT_ON : BIT_OFF;
                }
            }
            else
            {
                // Walking from the end makes the last element most significant and element 0 bit
                // 0, which matches ToChecksFromHex in Desc order.
                for (int ndx = num - 1; ndx >= 0; ndx--)
                {
                    hex <<= 1;
                    hex |= before.ElementAt(ndx) ? BIT_ON : BIT_OFF;
                }
            }

            // (先頭を空けて数値を成形し)16進数文字配列を返却する
            return hex.ToHex<ulong>(checked(num / NIBBLE_SIZE));
        }

        /// <summary>
        /// 真偽値配列を2進数文字配列で表現できるまで変換する
        /// </summary>
        /// <param name="order">抽出方向</param>
        /// <returns>2進数文字配列</returns>
        public static string ToBinFromChecks(this IEnumerable<bool> before, BitOrder order = BitOrder.Asc)
        {
            before.RequireNonNullOrEmpty(); // 入力値チェック

            var num = before.Count();
            var sb = new StringBuilder();
            if (order == BitOrder.Asc)
            {
                // Appending the byte 1 or 0 writes the digit characters "1" and "0". Asc writes
                // element 0 first and Desc writes it last.
                for (int ndx = 0; ndx < num; ndx++)
                {
                    // 2進数一桁に変換
                    sb.Append(before.ElementAt(ndx) ? BIT_ON : BIT_OFF);
                }
            }
            else
            {
                for (int ndx = num - 1; ndx >= 0; ndx--)
                {
                    // 2進数一桁に変換
                    sb.Append(before.ElementAt(ndx) ? BIT_ON : BIT_OFF);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 16進文字配列(基本は2桁のみ)を10進文字配列相当を表現できるまで変換する
        /// </summary>
        /// <returns>10進数文字配列</returns>
        public static IEnumerable<int> ToDecFromLinedUpHex(this string before)
        {
            var dec = new List<int>();

            before.RequireValidEvenLength(); // 入力値チェック

            var decCount = before.Length / 2;
            for (int i = 0; i < decCount; i++)
            {
                string str = before.Substring(i * 2, 2);
                // Each two-character slice is read as base 16, so "0AFF" gives 10 and 255. Only
                // the length is checked first, so a non-hex pair throws FormatException here.
                dec.Add(Convert.ToInt32(str, 16));
            }

            return dec;
        }
    }
}
