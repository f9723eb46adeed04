/*
 * Guard methods for strings, lists and command responses that return nothing when the input is
 * acceptable and throw ArgumentException with a Japanese message otherwise. Every other string
 * check begins with RequireNonNullOrEmpty, so null or empty input always fails with the
 * empty-string message before any other rule is tested. The character checks take their allowed
 * characters from the caller as targetMap rather than holding their own sets.
 * RequireValidPacketAndCommandLength reads hexadecimal size fields from the first comma-separated
 * field of a response and compares them with Shift-JIS byte counts of the whole response and of
 * its second field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// バリデータ拡張クラスです。
    /// </summary>
    public static class ValidatorExtension
    {
        #region 非定数

        /// <summary>
        /// [エラーメッセージ]文字列が空
        /// </summary>
        private static readonly string ERR_MSG_EMPTY_STRING = "文字列が空です。";

        /// <summary>
        /// [エラーメッセージ]文字列が文字コード列ではない
        /// </summary>
        private static readonly string ERR_MSG_INVALID_SJIS_CODES = "文字列が文字コード列ではありません。";

        /// <summary>
        /// [エラーメッセージ]文字列がダイヤル番号文字列(hex)ではない
        /// </summary>
        private static readonly string ERR_MSG_INVALID_DIAL_HEX = "文字列がダイヤル番号文字列(hex)ではありません。";

        /// <summary>
        /// [エラーメッセージ]文字列がダイヤル番号文字列(hex)として妥当ではない文字(0-9, A-F以外)を含んでいる
        /// </summary>
        private static readonly string ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_HEX = "文字列がダイヤル番号文字列(hex)として妥当ではない文字を含んでいます。";

        /// <summary>
        /// [エラーメッセージ]文字列がダイヤル番号文字列(BCD)として妥当ではない文字を含んでいる
        /// </summary>
        private static readonly string ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_BCD = "文字列がダイヤル番号文字列(BCD)として妥当ではない文字を含んでいます。";

        /// <summary>
        /// [エラーメッセージ]文字列がダイヤル番号文字列(EX-hex)ではない
        /// </summary>
        private static readonly string ERR_MSG_INVALID_DIAL_EX_HEX = "文字列がダイヤル番号文字列(EX-hex)ではありません。";

        /// <summary>
        /// [エラーメッセージ]文字列がダイヤル番号文字列(EX-hex)として妥当ではない文字(0-9, A-F以外)を含んでいる
        /// </summary>
        private static readonly string ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_EX_HEX = "文字列がダイヤル番号文字列(EX-hex)として妥当ではない文字を含んでいます。";

        /// <summary>
        /// [エラーメッセージ]未定義コマンドニーモニック
        /// </summary>
        private static readonly string ERR_MSG_UNDEFINED_COMMAND_MNEMONIC = "コマンドニーモニック指定が未定義です。";

        /// <summary>
        /// [エラーメッセージ]ターゲット指定のコマンドニーモニックがない
        /// </summary>
        private static readonly string ERR_MSG_NOT_EXISTS_TARGET_COMMAND_MNEMONIC = "コマンド応答内にターゲットのニーモニックがありません。";

        /// <summary>
        /// [エラーメッセージ]コマンド応答のフォーマットに問題がある
        /// </summary>
        private static readonly string ERR_MSG_INVALID_COMMAND_RESPONSE = "コマンド応答フォーマットに問題があります。";

        /// <summary>
        /// [エラーメッセージ]応答パケットの長さ値が実体と相違
        /// </summary>
        private static readonly string ERR_MSG_INVALID_PACKET_LENGTH = "コマンド応答内のパケット部サイズと実サイズに差異があります。";

        /// <summary>
        /// [エラーメッセージ]応答コマンド部の長さ値が実体と相違
        /// </summary>
        private static readonly string ERR_MSG_INVALID_COMMAND_LENGTH = "コマンド応答内のコマンド部サイズと実サイズに差異があります。";

        /// <summary>
        /// [エラーメッセージ]文字列の長さが取り扱える範囲を超えている
        /// </summary>
        private static readonly string ERR_MSG_TOO_LONG_STRING_LENGTH = "文字列の長さが取り扱える範囲を超えています。";

        /// <summary>
        /// [エラーメッセージ]文字列に16進数以外の文字が含まれている
        /// </summary>
        private static readonly string ERR_MSG_INVALID_HEX_STRING = "文字列に16進数表現以外の文字が含まれています。";

        /// <summary>
        /// [エラーメッセージ]文字列に2進数以外の文字が含まれている
        /// </summary>
        private static readonly string ERR_MSG_INVALID_BINARY_STRING = "文字列に2進数表現以外の文字が含まれています。";

        /// <summary>
        /// [エラーメッセージ]リストが空
        /// </summary>
        private static readonly string ERR_MSG_EMPTY_LIST = "リストが空です。";

        #endregion 非定数

        #region パブリックメソッド

        /// <summary>
        /// 指定文字列が空ではないことを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        public static void RequireNonNullOrEmpty(this string before)
        {
            // Only null and "" are rejected; a string of spaces passes.
            if (string.IsNullOrEmpty(before))
            {
                throw new ArgumentException(ERR_MSG_EMPTY_STRING);
            }
        }

        /// <summary>
        /// 指定文字列が文字コードの列であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        public static void RequireValidEncodedSJISCodes(this string before)
        {
            RequireNonNullOrEmpty(before);
            // Only the length is tested, not the characters: "ABCD" passes and "ABC" fails.
            if (0 != (before.Length % 2))
            {
                throw new ArgumentException(ERR_MSG_INVALID_SJIS_CODES);
            }
        }

        /// <summary>
        /// 指定文字列がダイヤル番号文字列(hex)の短縮備忘録文字列であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="targetMap">対象文字列に含まれうる文字集合</param>
        public static void RequireValidDialHexChars(this string before, string targetMap)
        {
            RequireNonNullOrEmpty(before);
            // Each character must appear somewhere in targetMap, compared case-sensitively one
            // character at a time; a null targetMap throws NullReferenceException once a character
            // is tested.
            if (!before.All(c => targetMap.Contains(c)))
            {
                throw new ArgumentException(ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_HEX);
            }
        }

        /// <summary>
        /// 指定文字列がダイヤル番号文字列(BCD)の短縮備忘録文字列であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="targetMap">対象文字列に含まれうる文字集合</param>
        public static void RequireValidDialBcdChars(this string before, string targetMap)
        {
            RequireNonNullOrEmpty(before);
            // Same test as RequireValidDialHexChars; only the message differs.
            if (!before.All(c => targetMap.Contains(c)))
            {
                throw new ArgumentException(ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_BCD);
            }
        }

        /// <summary>
        /// 指定文字列がダイヤル番号文字列(EX-hex)の短縮備忘録文字列であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="targetMap">対象文字列に含まれうる文字集合</param>
        public static void RequireValidDialExHexChars(this string before, string targetMap)
        {
            RequireNonNullOrEmpty(before);
            // Same test as RequireValidDialHexChars; only the message differs.
            if (!before.All(c => targetMap.Contains(c)))
            {
                throw new ArgumentException(ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_EX_HEX);
            }
        }

        /// <summary>
        /// 指定文字列がダイヤル番号文字列(hex)であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="targetMap">対象文字列に含まれうる文字集合</param>
        public static void RequireValidEncodedDialHex(this string before, string targetMap)
        {
            RequireNonNullOrEmpty(before);
            // The even-length test runs first, so "ABC" fails with the not-dial-hex message even
            // when all its characters are allowed.
            if (0 != (before.Length % 2))
            {
                throw new ArgumentException(ERR_MSG_INVALID_DIAL_HEX);
            }
            // Every '0' is skipped before the character test, so '0' is accepted even when
            // targetMap lacks it: with targetMap "AB", "0A00" passes but "1A" fails.
            if (!before.Where(c => c != '0').All(c => targetMap.Contains(c)))
            {
                throw new ArgumentException(ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_HEX);
            }
        }

        /// <summary>
        /// 指定文字列がダイヤル番号文字列(BCD)であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="targetMap">対象文字列に含まれうる文字集合</param>
        public static void RequireValidEncodedDialBcd(this string before, string targetMap)
        {
            RequireNonNullOrEmpty(before);
            // Unlike the hex variant, there is no even-length test and '0' is not exempt, so "0"
            // fails unless targetMap contains '0'.
            if (!before.All(c => targetMap.Contains(c)))
            {
                throw new ArgumentException(ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_BCD);
            }
        }

        /// <summary>
        /// 指定文字列がダイヤル番号文字列(EX-hex)であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="targetMap">対象文字列に含まれうる文字集合</param>
        public static void RequireValidEncodedDialExHex(this string before, string targetMap)
        {
            RequireNonNullOrEmpty(before);
            // Same order as RequireValidEncodedDialHex: even length is tested first, then every
            // character other than '0' must be in targetMap.
            if (0 != (before.Length % 2))
            {
                throw new ArgumentException(ERR_MSG_INVALID_DIAL_EX_HEX);
            }
            if (!before.Where(c => c != '0').All(c => targetMap.Contains(c)))
            {
                throw new ArgumentException(ERR_MSG_CONTAINS_INVALID_CHAR_OF_DIAL_EX_HEX);
            }
        }

        /// <summary>
        /// 指定列挙ニーモニックに割当て済みの値が存在することを検証する。
        /// </summary>
        /// <param name="mnemonic">対象列挙値</param>
        public static void RequireAssignedCommandMnemonic(this Mnemonic mnemonic)
        {
            if (mnemonic.IsUndefined())
            {
                throw new ArgumentException(ERR_MSG_UNDEFINED_COMMAND_MNEMONIC);
            }
        }

        /// <summary>
        /// 指定文字列にターゲットのニーモニックが含まれていることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="mnemonic">ターゲットに指定する列挙</param>
        public static void RequireHasTargetCommandMnemonic(this string before, Mnemonic mnemonic)
        {
            RequireNonNullOrEmpty(before);
            // The mnemonic name is upper-cased and searched for anywhere in the response,
            // case-sensitively, so a lower-case occurrence does not match while one inside a
            // longer word does.
            if (!before.Contains(mnemonic.ToString().ToUpper()))
            {
                throw new ArgumentException($"{ERR_MSG_NOT_EXISTS_TARGET_COMMAND_MNEMONIC} : target = {mnemonic.ToString().ToUpper()}, response = {before}");
            }
        }

        /// <summary>
        /// コマンド応答のフォーマットが妥当であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="fields">カンマ分割済みのコマンド応答</param>
        public static void RequireValidCommandResponse(this string before, string[] fields)
        {
            RequireNonNullOrEmpty(before);
            //【備忘録】応答末尾にカンマが付くのでフィールドなしの場合も要素数1になる
            if (fields == null || fields.Length <= 1)
            {
                throw new ArgumentException($"{ERR_MSG_INVALID_COMMAND_RESPONSE} : response = {before}");
            }
        }

        /// <summary>
        /// コマンド応答内のパケット部・コマンド部のサイズが実サイズと一致することを検証する。
        /// </summary>
        /// <param name="before">対象文字列(分割前の応答)</param>
        /// <param name="fields">カンマ分割済みのコマンド応答</param>
        /// <param name="prefix">プレフィックス</param>
        /// <param name="packetSizeAreaLength">パケットサイズを表す16進数文字列の長さ</param>
        /// <param name="commandSizeAreaLength">コマンドサイズを表す16進数文字列の長さ</param>
        public static void RequireValidPacketAndCommandLength(this string before, string[] fields, string prefix, int packetSizeAreaLength, int commandSizeAreaLength)
        {
            RequireNonNullOrEmpty(before);
            // Every occurrence of prefix is removed from fields[0]; the first packetSizeAreaLength
            // characters then hold the packet size and the next commandSizeAreaLength characters
            // the command size, both read by ParseHex with Endian.Big. With lengths 4 and 2,
            // "001A05" splits into "001A" and "05". fields needs at least two entries and
            // fields[0] enough characters, or the indexing or Substring throws.
            string packetAndCommandLengthArea = fields[0].Replace(prefix, string.Empty);
            int packetLengthValue = packetAndCommandLengthArea.Substring(0, packetSizeAreaLength).ParseHex<int>(Endian.Big);
            int commandLengthValue = packetAndCommandLengthArea.Substring(packetSizeAreaLength, commandSizeAreaLength).ParseHex<int>(Endian.Big);
            // On .NET Core and later, GetEncoding("Shift-JIS") throws unless a code-pages encoding
            // provider has been registered; on .NET Framework it is built in.
            Encoding sjisEncoding = Encoding.GetEncoding("Shift-JIS");
            // The packet size is compared with the byte count of the whole unsplit response,
            // prefix and size fields included, where a double-byte character counts as two bytes.
            int resultPacketLength = sjisEncoding.GetByteCount(before);
            if (packetLengthValue != resultPacketLength)
            {
                throw new ArgumentException($"{ERR_MSG_INVALID_PACKET_LENGTH} : expcted = {packetLengthValue}, actual = {before.Length}");
            }
            // Only fields[1] is measured; a declared command size of 0 turns the check off, and
            // any other value must equal this byte count.
            int resultCommandLength = sjisEncoding.GetByteCount(fields[1]);
            if (commandLengthValue != 0 && commandLengthValue != resultCommandLength)
            {
                throw new ArgumentException($"{ERR_MSG_INVALID_COMMAND_LENGTH} : expcted = {commandLengthValue}, actual = {fields[1].Length}");
            }
        }

        /// <summary>
        /// 指定文字列の長さが16文字以内であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        public static void RequireLimitLength(this string before)
        {
            RequireNonNullOrEmpty(before);
            // The limit counts characters, not bytes: 16 characters pass and 17 fail, whatever
            // their encoded width.
            if (before.Length > 16)
            {
                throw new ArgumentException($"{ERR_MSG_TOO_LONG_STRING_LENGTH} : length = {before.Length}");
            }
        }

        /// <summary>
        /// 指定文字列が16進数表現であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        public static void RequireValidHexString(this string before)
        {
            RequireNonNullOrEmpty(before);
            // int.TryParse with HexNumber accepts 0-9, A-F and a-f with optional leading or
            // trailing white space but no "0x" prefix, and fails when the value does not fit in 32
            // bits: "FFFFFFFF" passes, "123456789" fails.
            if (!int.TryParse(before, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var _))
            {
                throw new ArgumentException(ERR_MSG_INVALID_HEX_STRING);
            }
        }

        /// <summary>
        /// 指定文字列が2進数表現であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        public static void RequireValidBinaryString(this string before)
        {
            RequireNonNullOrEmpty(before);
            // Only '0' and '1' are allowed and there is no length limit, so "0101" passes and
            // "012" fails.
            if (!before.All(c => c == '0' || c == '1'))
            {
                throw new ArgumentException(ERR_MSG_INVALID_BINARY_STRING);
            }
        }

        /// <summary>
        /// 指定リストが空ではないことを検証する。
        /// </summary>
        /// <typeparam name="T">対象型</typeparam>
        /// <param name="before">対象リスト</param>
        public static void RequireNonNullOrEmpty<T>(this IEnumerable<T> before)
        {
            // Count() walks the whole sequence to test for emptiness, running a deferred query in
            // full.
            if (before == null || before.Count() == 0)
            {
                throw new ArgumentException(ERR_MSG_EMPTY_LIST);
            }
        }

        /// <summary>
        /// 文字列が偶数長であることを検証する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        public static void RequireValidEvenLength(this string before)
        {
            RequireNonNullOrEmpty(before);
            // An odd length fails with the same message as the dial-hex check: "AB" passes, "ABC"
            // fails.
            if (0 != (before.Length % 2))
            {
                throw new ArgumentException(ERR_MSG_INVALID_DIAL_HEX);
            }
        }

        #endregion パブリックメソッド
    }
}
