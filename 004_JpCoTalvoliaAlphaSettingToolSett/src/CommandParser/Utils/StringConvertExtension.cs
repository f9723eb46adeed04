/*
 * Converts between text and the forms carried in command packets: numeric text in hex or decimal,
 * Shift_JIS byte codes, three dial-digit encodings, and the framed packet itself. WrapWith builds
 * a packet from "IW", a four-digit hex packet size, a four-digit hex command size, the opcode, a
 * space and the data. Unwrap and UnwrapBy split a received packet on the opcode text and read the
 * command size back from the same header offsets. Numeric parsing runs through ParseSomething, and
 * the dial encoders share ParseDial for width handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 文字列変換の拡張メソッド群
    /// </summary>
    public static class StringConvertExtension
    {
        // コマンド共通用
        private static readonly string COMMON_COMMAND_PREFIX = "IW";
        /// <summary>
        /// WrapWith puts this prefix and a space before the opcode of commands that
        /// IsAlphaIxCommand accepts, unless the name already starts with it and an underscore.
        /// </summary>
        private static readonly string ALPHA_IX_COMMAND_PREFIX = "IXC";
        /// <summary>
        /// WrapWith adds this fixed count to an IX command's size field, ahead of the space and the
        /// data bytes.
        /// </summary>
        private static readonly int LENGTH_COMMAND = 3;
        private static readonly int LENGTH_SPACE = 1;
        /// <summary>
        /// Both size fields are written as four uppercase hex digits.
        /// </summary>
        private static readonly int LENGTH_COMMAND_SIZE_AREA = 4;
        private static readonly int LENGTH_PACKET_SIZE_AREA = 4;
        /// <summary>
        /// Once "IW" is removed, the packet size occupies characters 0 to 3 and the command size
        /// starts at this index.
        /// </summary>
        private static readonly int INDEX_OF_COMMAND = LENGTH_PACKET_SIZE_AREA;
        /// <summary>
        /// Unwrap takes this many trailing bytes of an IX response as its control area and returns
        /// the bytes before them as data.
        /// </summary>
        private static readonly int LENGTH_IXC_CONTROL_CHARACTER_AREA = 7;
        private static readonly string ACK = "ACK";
        private static readonly string NAK = "NAK";
        private static readonly string ERR = "ERR";
        private static readonly Encoding ENCODING_SJIS = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// String型の数値表現の文字列から16進文字列への変換する
        /// </summary>
        /// <typeparam name="T">数値表現にしたい値の型</typeparam>
        /// <param name="before">変換対象</param>
        /// <param name="digit">変換対象から指定したい有効桁数(1～)</param>
        /// <returns>16進文字列</returns>
        public static string ToHex<T>(this string before, int digit = int.MinValue) where T : struct
        {
            before.RequireValidHexString(); // 入力値チェック

            if (digit == int.MinValue)
            {
                // 桁数指定なしの場合はデータ取得サイズを算出し最大サイズを有効桁数とする
                digit = Marshal.SizeOf(typeof(T)) * 2;
            }

            // Unlike the struct ToHex, this width only pads and never cuts, so "ff" as ushort
            // gives "00FF"; a value too large for T fails in ParseHex instead.
            return string.Format($"{{0:X{digit}}}", before.ParseHex<T>());
        }

        /// <summary>
        /// 任意の型、指定した数値表現の文字列から10進文字列への変換する
        /// </summary>
        /// <typeparam name="T">数値表現にしたい値の型</typeparam>
        /// <param name="before">変換対象</param>
        /// <returns>10進文字列</returns>
        public static string ToDec<T>(this string before) where T : struct
        {
            before.RequireNonNullOrEmpty(); // 入力値チェック

            // The text is parsed as T and printed in the default format, so leading zeros drop:
            // "0010" as int gives "10".
            return $"{before.ParseDec<T>()}";
        }

        /// <summary>
        /// 文字列をシフトJISコードの16進文字列に変換する
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <returns>シフトJISコードの16進文字列</returns>
        public static string ToSJISCodes(this string before)
        {
            before.RequireNonNullOrEmpty(); // 入力値チェック

            // BitConverter writes bytes as "41-42"; with the dashes removed, each byte is two
            // uppercase hex characters, so "AB" gives "4142". FromSJISCodes reverses this.
            return System.BitConverter.ToString(ENCODING_SJIS.GetBytes(before))
                .Replace("-", string.Empty).Trim().ToUpper();
        }

        /// <summary>
        /// 文字列から元々のデータに変換する
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <returns>文字列</returns>
        public static string ToSJISDirect(this string before)
        {
            before.RequireNonNullOrEmpty(); // 入力値チェック

            // A round trip through Shift_JIS bytes, so characters the encoding cannot represent
            // come back as its replacement character.
            return ENCODING_SJIS.GetString(ENCODING_SJIS.GetBytes(before));
        }

        // ダイアル共通用
        private static readonly IDictionary<char, string> DIAL_SYMBOL_MAP = new Dictionary<char, string>
        {
            { '0', "A" }, { '*', "B" }, { '#', "C" }, { 'X', "F" }, { 'F', "F" }
        };
        /// <summary>
        /// The input characters that the hex and BCD dial encoders accept; the extended form also
        /// accepts X and F.
        /// </summary>
        private static readonly string RAW_DIAL_HEX_OR_BCD_CHARS = "0123456789*#";
        private static readonly string RAW_DIAL_EX_HEX_CHARS = $"{RAW_DIAL_HEX_OR_BCD_CHARS}XF";
        /// <summary>
        /// Encoded characters: 1 to 9 stand for themselves, and A, B and C stand for 0, * and #.
        /// The extended form adds F for X.
        /// </summary>
        private static readonly string ENCODED_DIAL_HEX_OR_BCD_CHARS = "123456789ABC";
        private static readonly string ENCODED_DIAL_EX_HEX_CHARS = $"{ENCODED_DIAL_HEX_OR_BCD_CHARS}F";

        /// <summary>
        /// 文字列から16進ダイアルに変換する
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <param name="digit">有効桁数(1～)</param>
        /// <returns>文字列</returns>
        public static string ToDialHex(this string before, int digit = int.MinValue)
        {
            before.RequireValidDialHexChars(RAW_DIAL_HEX_OR_BCD_CHARS); // 入力値チェック

            // Each character becomes a two-character byte: 1 to 9 as "0n", and 0, * and # as "0A",
            // "0B" and "0C". So "10#" gives "010A0C".
            Func<char, string> converter = (n) => // 特有文字変換
                DIAL_SYMBOL_MAP.ContainsKey(n) && n != 'X' && n != 'F'
                    ? $"0{DIAL_SYMBOL_MAP[n]}"
                    : ('1' <= n && n <= '9') ? $"0{n}" : "";

            // ParseDial then cuts or right-pads with '0' to digit, so "010A0C" with digit 8
            // becomes "010A0C00".
            return before.ParseDial(converter, digit);
        }

        /// <summary>
        /// 文字列からBCDダイアルに変換する
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <param name="digit">有効桁数(1～)</param>
        /// <returns>文字列</returns>
        public static string ToDialBcd(this string before, int digit = int.MinValue)
        {
            before.RequireValidDialBcdChars(RAW_DIAL_HEX_OR_BCD_CHARS); // 入力値チェック

            // BCD uses one character per dial digit, so "10#" gives "1AC".
            Func<char, string> converter = (n) => // 特有文字変換
                DIAL_SYMBOL_MAP.ContainsKey(n) && n != 'X' && n != 'F'
                    ? $"{DIAL_SYMBOL_MAP[n]}"
                    : ('1' <= n && n <= '9') ? $"{n}" : "";

            return before.ParseDial(converter, digit);
        }

        /// <summary>
        /// 文字列から16進拡張ダイアルに変換する
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <param name="digit">有効桁数(1～)</param>
        /// <returns>文字列</returns>
        public static string ToDialExHex(this string before, int digit = int.MinValue)
        {
            before.RequireValidDialExHexChars(RAW_DIAL_EX_HEX_CHARS); // 入力値チェック

            // Works like the hex form except that X becomes "FF", so "1X" gives "01FF".
            Func<char, string> converter = (n) => // 特有文字変換
                DIAL_SYMBOL_MAP.ContainsKey(n) && n != 'F'
                    ? n == 'X' ? $"{DIAL_SYMBOL_MAP[n]}{DIAL_SYMBOL_MAP[n]}" : $"0{DIAL_SYMBOL_MAP[n]}"
                    : ('1' <= n && n <= '9') ? $"0{n}" : "";

            return before.ParseDial(converter, digit);
        }

        /// <summary>
        /// 文字列から任意の型へ変換する
        /// </summary>
        /// <typeparam name="T">数値の型</typeparam>
        /// <param name="before">変換対象</param>
        /// <param name="endian">エンディアン指定</param>
        public static T ParseHex<T>(this string before, Endian endian = Endian.Big) where T : struct
        {
            // The "0x" prefix added before ParseSomething is what makes the type converter read
            // the digits as hex, so "FF" as byte gives 255.
            before.RequireValidHexString(); // 入力値チェック

            string parsed = string.Empty;

            // Big endian uses the digits as written. Little endian groups the characters by
            // index/2 into pairs and chains the pairs in reverse with no separator, so "3412" is
            // read as 0x1234.
            if (endian == Endian.Big)
            {
                // ビッグエンディアン
                parsed = before;
            }
            else
            {
                // リトルエンディアン
                parsed = (from g in (before.ToList<char>()
                             .Select<char, (char c, int idx)>((c, idx) => (c, idx))).ToList()
                             .GroupBy(t => t.idx / 2).Select(g => $"{g.ElementAt(0).c}{g.ElementAt(1).c}").Reverse().ToList()
                         select g).Chain("");
            }

            // 先頭に16進数の識別子
            return $"0x{parsed}".ParseSomething<T>();
        }

        /// <summary>
        /// 文字列から任意の型へ変換する
        /// <typeparam name="T">数値の型</typeparam>
        /// <param name="before">変換対象</param>
        /// </summary>
        public static T ParseDec<T>(this string before) where T : struct
        {
            before.RequireNonNullOrEmpty(); // 入力値チェック

            // No prefix is added, so the converter reads the text as decimal. A failure surfaces
            // as the converter's inner exception when it has one.
            return ($"{before}").ParseSomething<T>();
        }

        /// <summary>
        /// 文字列から任意の型へ変換する
        /// <typeparam name="T">数値の型</typeparam>
        /// <param name="before">変換対象</param>
        /// </summary>
        public static T ParseReal<T>(this string before) where T : struct
        {
            before.RequireNonNullOrEmpty(); // 入力値チェック

            // Takes the same path as ParseDec. Which notations are accepted depends on the
            // TypeDescriptor converter for T.
            return ($"{before}").ParseSomething<T>();
        }

        /// <summary>
        /// 文字列から元々のデータに変換する
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <returns>文字列</returns>
        public static string FromSJISCodes(this string before)
        {
            before.RequireValidEncodedSJISCodes(); // 入力値チェック

            // Any failure inside, including one from ParseHex, is rethrown as its inner exception
            // when it has one.
            try
            {
                var binary = new List<byte>();
                for (int i = 0; i < before.Length; i += 2)
                {
                    byte upperBin = before[i].ToString().ParseHex<byte>();
                    byte lowerBin = before[i + 1].ToString().ParseHex<byte>();
                    // Each pair of characters forms one byte, high nibble first, so "4142" gives
                    // 0x41 and 0x42, which decode as "AB".
                    binary.Add((byte)((byte)(upperBin << 4) | lowerBin));
                }
                return ENCODING_SJIS.GetString(binary.ToArray());
            }
            catch (Exception e)
            {
                // 内包している例外はラップする
                throw e.InnerException ?? e;
            }
        }

        /// <summary>
        /// 文字列から元々のデータに変換する
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <returns>文字列</returns>
        public static IEnumerable<byte> FromBytes(this string before)
        {
            before.RequireValidEncodedSJISCodes(); // 入力値チェック

            try
            {
                var binary = new List<byte>();
                for (int i = 0; i < before.Length; i += 2)
                {
                    byte upperBin = before[i].ToString().ParseHex<byte>();
                    byte lowerBin = before[i + 1].ToString().ParseHex<byte>();
                    binary.Add((byte)((byte)(upperBin << 4) | lowerBin));
                }
                // Decodes the same way as FromSJISCodes but returns the raw bytes instead of
                // Shift_JIS text.
                return binary.ToArray();
            }
            catch (Exception e)
            {
                // 内包している例外はラップする
                throw e.InnerException ?? e;
            }
        }

        /// <summary>
        /// 16進ダイアル文字列から文字列に戻す
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <returns>文字列</returns>
        public static string FromDialHex(this string before)
        {
            before.RequireValidEncodedDialHex(ENCODED_DIAL_HEX_OR_BCD_CHARS); // 入力値チェック
            // All zeros are removed before A turns back into 0; in the opposite order the restored
            // zeros would be deleted too. "010A0C00" becomes "1AC" and then "10#", and ParseDial's
            // '0' padding disappears along the way.
            return before.ToUpper().Replace("0", string.Empty)
                .Replace("A", "0").Replace("B", "*").Replace("C", "#");
        }

        /// <summary>
        /// BCDダイアル文字列から文字列に戻す
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <returns>文字列</returns>
        public static string FromDialBcd(this string before)
        {
            before.RequireValidEncodedDialBcd(ENCODED_DIAL_HEX_OR_BCD_CHARS); // 入力値チェック
            // Unlike the hex forms, no zeros are removed here: "1AC" gives "10#".
            return before.ToUpper().Replace("A", "0").Replace("B", "*").Replace("C", "#");
        }

        /// <summary>
        /// 16進拡張ダイアル文字列から文字列に戻す
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <returns>文字列</returns>
        public static string FromDialExHex(this string before)
        {
            before.RequireValidEncodedDialExHex(ENCODED_DIAL_EX_HEX_CHARS); // 入力値チェック
            // Zeros are removed first, then A, B and C are restored, and "FF" becomes X last, so
            // "01FF" gives "1FF" and then "1X".
            return before.ToUpper().Replace("0", string.Empty)
                .Replace("A", "0").Replace("B", "*").Replace("C", "#").Replace("FF", "X");
        }

        /// <summary>
        /// 文字列を任意の区切り文字で階層表現し、指定箇所に対して置換する
        /// </summary>
        /// <remarks>
        /// 区切り文字が複数の場合は
        /// (数値)-1_+(数値)-2のようになる
        /// </remarks>
        /// <param name="before">指定文字列</param>
        /// <param name="newChara">新しくつくる文字列</param>
        /// <param name="index">先頭(0)から数えたうえで置換したいdelimiterまでの数</param>
        /// <param name="delimiter">指定文字列に対する区切り文字</param>
        /// <returns>置換された文字列</returns>
        public static string ReplaceWithDelimiters(this string before, string newChara, int index, params string[] delimiter)
        {
            // With one delimiter, index picks an element of the split text. With two delimiters,
            // only the element at position 1 of the first split is split again; index 0 picks the
            // first outer element and index k of 1 or more picks nested element k-1. For "a-b_c-d"
            // split on "-" and "_", indexes 0, 1 and 2 replace "a", "b" and "c". "d" cannot be
            // reached, and an index past the end replaces nothing.
            before.RequireNonNullOrEmpty(); // 入力値チェック
            if (delimiter is null) throw new ArgumentNullException($"{nameof(delimiter)}はnullです。");
            if (delimiter.Length == 0) throw new ArgumentException("区切り文字が指定されていません。");
            if (delimiter.Length > 2) throw new ArgumentException("区切り文字は2種類までです。");

            // Sized for at most two levels, which the checks above enforce.
            string[][] divide = new string[2][];
            for (int i = 0; i < delimiter.Length; i++)
            {
                if (i == 0)
                {
                    divide[i] = before.Split(new[] { delimiter[i] }, StringSplitOptions.None);
                }
                else
                {
                    // Only divide[0][1] is split again, so with two delimiters the text must
                    // contain the first delimiter at least once or this index is out of range.
                    divide[i] = divide[i - 1][i].Split(new[] { delimiter[i] }, StringSplitOptions.None);
                }
            }

            // indexが置換対象のindexの中にあるか確認
            int until = 0; // 配列を何まで進めたか
            int before_until = 0; // 配列を進める前の値
            for (int i = 0; i < delimiter.Length; i++)
            {
                // before_until counts the single outer element that comes before the nested part.
                if (i == 0 && delimiter.Length == 2)
                {
                    // 区切り文字が2つあるの場合はbefore_untilに入れ子の前にある要素の数を格納する
                    before_until = i + 1;
                    // An index before the nested segment replaces an element of the first split.
                    if (index >= before_until)
                    {
                        continue;
                    }
                }

                // まだ階層があるか
                until = before_until + divide[i].Length; // 現階層の配列要素の和を求める
                // At the outer level, index maps straight onto divide[0], and a negative index
                // throws IndexOutOfRangeException.
                if (i == 0 && index < until)
                {
                    // 先頭配列の場合、既にある文字列を消すことが無く含まれてしまうためerase処理を行わない
                    divide[i][index] = newChara;
                    break;
                }
                if (index < until)
                {
                    // At the nested level, index is offset by the one outer element before it, so
                    // index 2 writes divide[1][1].
                    divide[i][index - 1] = newChara;
                    break;
                }
            }

            // 多次元配列をもとの文字列に復元(逆順に処理する)
            string replaced = string.Empty;
            // The rebuild runs innermost first: the nested parts are joined with the second
            // delimiter, the result goes back into the outer array, and the outer parts are joined
            // with the first delimiter. Replacing "c" with X gives "a-b_X-d".
            for (int i = delimiter.Length - 1; i >= 0; i--)
            {
                // 前区切りの挿入を試みる
                if (i == delimiter.Length - 1)
                {
                    replaced = string.Join(delimiter[i], divide[i]);
                }
                else
                {
                    // The rebuilt inner string is joined back on as the element after
                    // divide[i][i]; the segments after it are kept.
                    divide[i][i + 1] = replaced;
                    replaced = string.Join(delimiter[i], divide[i]);
                }
            }

            return replaced;
        }

        /// <summary>
        /// パケットでラップして任意のオペコードで挟み起動文字列を生成する
        /// </summary>
        /// <param name="before">パケット</param>
        /// <param name="mnemonic">オペコード</param>
        /// <param name="number">データ長</param>
        /// <returns></returns>
        public static string WrapWith(this string before, Mnemonic mnemonic = Mnemonic.Undefined, ushort number = ushort.MinValue)
        {
            // A number of 0 counts as absent, so "0," is never written; any other number goes
            // ahead of the data in decimal, followed by a comma. IX opcodes get the IXC prefix, or
            // have their underscores turned into spaces when the name already starts with IXC_.
            // Other opcodes are the upper-cased name as it stands.
            mnemonic.RequireAssignedCommandMnemonic(); // 入力値チェック

            // オペコードの接頭語を挿入する
            var opcode = mnemonic.ToString().ToUpper() switch
            {
                { } op when (mnemonic.IsAlphaIxCommand()) =>
                    op.StartsWith(ALPHA_IX_COMMAND_PREFIX + "_")
                    ? op.Replace("_", " ")
                    : ALPHA_IX_COMMAND_PREFIX + " " + op,
                _ => mnemonic.ToString().ToUpper()
            };

            // シフトJISに変換して文字列のバイト数を求める
            var processed = (number != ushort.MinValue ? $"{number:D}," : string.Empty) + before;
            var encoding = Encoding.GetEncoding("Shift-JIS");
            // concatCount is the data's Shift_JIS byte count. The command size field holds it
            // directly for other commands. For IX commands it is 3, plus 1 for the space and the
            // data bytes when there is data, so data "1,2" gives "0003" for a non-IX command or
            // "0007" for an IX command.
            var concatCount = encoding.GetByteCount(processed);

            // カンマ区切りの回数のみの本数がデータ長となり、その後に空白区切りがされたうえで先頭にオペコードが付与される
            string command = $"{string.Format($"{{0:X{LENGTH_COMMAND_SIZE_AREA}}}",
                    mnemonic.IsAlphaIxCommand() ? LENGTH_COMMAND + (concatCount > 0 ? LENGTH_SPACE + concatCount : concatCount) : concatCount)
                }{opcode} {processed}".Trim();
            // Trim drops the trailing space when there is no data, so strCount matches the command
            // as built.
            var strCount = encoding.GetByteCount(command);

            // 共通ヘッダ部にはパケットサイズが必要のため、常に共通ヘッダの文字数とコマンド長の想定サイズを足したものがヘッダ部となる
            string head = $"{string.Format($"{{0:X{LENGTH_PACKET_SIZE_AREA}}}",
                COMMON_COMMAND_PREFIX.Length + LENGTH_PACKET_SIZE_AREA + strCount)}";

            // The packet size covers the two prefix bytes, its own four digits and the command. A
            // non-IX three-letter opcode with data "1,2" makes an 11-byte command, so the packet
            // starts "IW0011".
            return $"{COMMON_COMMAND_PREFIX}{head}{command}";
        }

        /// <summary>
        /// パケットでラップされた起動文字列からオペコードとデータを取り出す
        /// </summary>
        /// <param name="before">パケット</param>
        /// <returns></returns>
        public static (bool isParsable, Mnemonic mnemonic, string dataInfo) Unwrap(this string before)
        {
            // Every Mnemonic name except Undefined is tried, plus "ERR", in declaration order.
            // Each name is upper-cased, has underscores turned into spaces and gets a trailing
            // space, and the first one that splits the packet wins. If none matches, the result is
            // (false, Undefined, before).
            bool isSucceeded = false;
            // Replace removes the prefix wherever it occurs, which leaves the size header at the
            // start of the remaining text.
            string pack = before.Replace(COMMON_COMMAND_PREFIX, string.Empty);

            // 全オペコードが列挙される値から呼び出される可能性のあるオペコード値を取得しておく
            var mnemonics = Enum.GetNames(typeof(Mnemonic)).Where(m => m != Mnemonic.Undefined.ToString()).ToList();
            mnemonics.Add(ERR); // ERR付近の内容

            // 少なくとも対象オペコードが特定できてないと困る
            Mnemonic mnemonic = Mnemonic.Undefined;

            // 最後に返却する値のため編集する前のパケットを残しておく
            string processed = before;

            // shift-jisマルチバイト(文字数≒バイト数)に対応するため
            var encoding = Encoding.GetEncoding("Shift-JIS");

            // 列挙してオペコードを調べる
            foreach (string val in mnemonics)
            {
                // オペコード文字列と丸の長さで分けると  データ長 と オペコード , データ
                string[] divided = pack.Split(new[] { $"{val.ToUpper().Replace("_", " ")} " }, StringSplitOptions.RemoveEmptyEntries);

                // 分割された結果があれば処理する
                if ((divided is not null) && divided.Length > 1)
                {
                    // ヘッダ部からIKDサイズを取得してデータ部を分ける
                    int size = divided[0].Substring(INDEX_OF_COMMAND, LENGTH_COMMAND_SIZE_AREA).ParseHex<int>();

                    // オペコード
                    mnemonic = (Mnemonic)Enum.Parse(typeof(Mnemonic), val);

                    // シフトJISで再計測し分割されたデータを取得(返却用)
                    var bytes = encoding.GetBytes(divided[1]);

                    // シフトJISでは2文字で1バイトでデータ長の要因になるため、取得したいデータ長以下の値を切り出し返却する
                    divided[1] = encoding.GetString(bytes.Take(size).ToArray());

                    // By this point divided[1] holds only the first size bytes of the data,
                    // counted in Shift_JIS bytes rather than characters, while bytes still holds
                    // everything after the opcode.
                    before.RequireValidPacketAndCommandLength(divided, ALPHA_IX_COMMAND_PREFIX, LENGTH_PACKET_SIZE_AREA, LENGTH_COMMAND_SIZE_AREA);

                    // オペコードが異なれば、以下のように成型されているので更に分ける
                    string result = string.Empty;
                    if (!mnemonic.IsAlphaIxCommand())
                    {
                        // 制御文字配列
                        if (size < bytes.Length)
                        {
                            // For other commands, the bytes past the command size, such as a
                            // trailing ACK or NAK, form the status text; when nothing lies past
                            // it, the whole data is searched instead.
                            result = encoding.GetString(bytes.ToList().GetRange(size, bytes.Length - size).ToArray()).Trim();
                        }
                        else
                        {
                            result = encoding.GetString(bytes.ToList().GetRange(0, bytes.Length).ToArray()).Trim();
                        }
                        // The returned data is the size-limited part, without the status bytes.
                        processed = divided[1]; // データ長が必要
                    }
                    else
                    {
                        // 制御文字配列(アレブのみ固定なため)
                        result = encoding.GetString(bytes.ToList().GetRange(
                            bytes.Length - LENGTH_IXC_CONTROL_CHARACTER_AREA,
                            LENGTH_IXC_CONTROL_CHARACTER_AREA).ToArray()).Trim();
                            // IX commands do not use the size for this split: the last seven bytes
                            // are the status and the rest is the data, so the response needs at
                            // least seven bytes after the opcode.
                            processed = encoding.GetString(bytes.ToList().GetRange(0, bytes.Length - LENGTH_IXC_CONTROL_CHARACTER_AREA).ToArray())
                            .Trim();
                    }

                    // 再送の有無の場合は追加でチェック
                    isSucceeded = !result.Contains(NAK) && !result.Contains(ERR);
                    // Success also requires the status text to contain neither NAK nor ERR, and
                    // only the first matching opcode is examined.
                    break;
                }
            }

            // 特定できているかで判断する(成功時true、失敗時false、オペコード、データ)
            return (isSucceeded && mnemonic != Mnemonic.Undefined, mnemonic, processed);
        }

        /// <summary>
        /// パケットでラップされた起動文字列を対象のオペコードから剥がして実行データのみにして返却する
        /// </summary>
        /// <param name="before">パケット</param>
        /// <param name="mnemonic">オペコード</param>
        /// <returns></returns>
        public static (bool, string) UnwrapBy(this string before, Mnemonic mnemonic = Mnemonic.Undefined)
        {
            // 正常判定用
            mnemonic.RequireAssignedCommandMnemonic(); // 入力値チェック
            // Unlike Unwrap, this method is given the opcode by the caller. NAK or ERR anywhere in
            // the packet, data included, marks the response as abnormal, but the data is still
            // returned.
            before.RequireHasTargetCommandMnemonic(mnemonic); // データ存在チェック

            // ACKでもデータ長が関わるので範囲外アクセスを防止する
            // ACKの有無判定自体は後続処理で大文字小文字のどちらもパケットから取得したい等の要件対応のためここでは行っていない
            bool isNormalResponse = !before.Contains(NAK) && !before.Contains(ERR);

            // オペコードで区切る
            var divided = before.Replace(COMMON_COMMAND_PREFIX, string.Empty).Split(
                new[] { $"{mnemonic.ToString().ToUpper().Replace("_", " ")} " }, StringSplitOptions.RemoveEmptyEntries);
            before.RequireValidCommandResponse(divided);

            // オペコードによって応答メッセージ(実データ)の作り方が異なる
            if (!mnemonic.IsAlphaIxCommand())
            {
                // Only non-IX data has ACK and NAK removed before the length check, so the
                // validator sees its bare data; IX data is checked as received.
                divided[1] = divided[1].Replace(ACK, string.Empty).Replace(NAK, string.Empty).Trim();
            }

            before.RequireValidPacketAndCommandLength(divided, ALPHA_IX_COMMAND_PREFIX, LENGTH_PACKET_SIZE_AREA, LENGTH_COMMAND_SIZE_AREA);

            // Removing them again here cleans IX data as well, and every ACK or NAK substring is
            // removed, not only a trailing one.
            return (isNormalResponse, divided[1].Replace(ACK, string.Empty).Replace(NAK, string.Empty).Trim());
        }


        /// <summary>
        /// 文字列の末尾にACKを付加する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="delimiter">デフォルト空文字</param>
        /// <param name="count">デフォルト１回</param>
        /// <returns></returns>
        public static string AppendAck(this string before, string delimiter = "", int count = 1)
            => before.AppendSomething<string>(ACK, delimiter, count);
        /// <summary>
        /// 文字列の末尾にNAKを付加する。
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="delimiter">デフォルト空文字</param>
        /// <param name="count">デフォルト１回</param>
        /// <returns></returns>
        public static string AppendNak(this string before, string delimiter = "", int count = 1)
            => before.AppendSomething<string>(NAK, delimiter, count);

        /// <summary>
        /// 文字列から任意の型へ変換する
        /// </summary>
        /// <typeparam name="T">数値の型</typeparam>
        /// <param name="before">変換対象</param>
        private static T ParseSomething<T>(this string before) where T : struct
        {
            // default(T) is returned only when no converter is obtained; a failed conversion
            // throws instead.
            T cvtd = default;
            // The converter wraps parse errors, so rethrowing the inner exception gives callers
            // the underlying error.
            try
            {
                // The numeric converters from TypeDescriptor accept a "0x" prefix as hex, which
                // lets ParseHex and ParseDec share this path.
                var cvtr = TypeDescriptor.GetConverter(typeof(T));
                if (cvtr is not null)
                {
                    // 数値表現文字列から任意の型に値を戻す
                    cvtd = (T)cvtr.ConvertFromString(before);
                }
            }
            catch (Exception e)
            {
                // 内包している例外はラップする
                throw e.InnerException ?? e;
            }

            return cvtd;
        }

        /// <summary>
        /// ダイアルを解析して目的フォーマットに変換する
        /// </summary>
        /// <param name="before">変換対象</param>
        /// <param name="converter">特有文字列に対して変換する方法</param>
        /// <param name="digit">有効桁数(1～)</param>
        /// <returns>文字列</returns>
        private static string ParseDial(this string before, Func<char, string> converter, int digit = int.MinValue)
        {
            var cvtd = new StringBuilder(); // ここに返却する文字を蓄積する
            for (int i = 0; i < before.Length; i++)
            {
                // Characters that the converter maps to an empty string are dropped.
                cvtd.Append(converter(before[i]));
            }

            // 必要文字数に指定があるならその桁だけ返却する
            if (digit < 0)
            {
                // Any negative digit, including the int.MinValue default, keeps the full result.
                return cvtd.ToString();
            }
            else
            {
                if (cvtd.Length > digit)
                {
                    // Keeps the leading characters and drops the trailing ones, and a digit of 0
                    // yields an empty string.
                    return cvtd.ToString().Substring(0, digit); // 先頭からdigitで指定された文字数分を返す
                }
                else if (cvtd.Length < digit)
                {
                    // A shorter result is right-padded, so "1AC" with digit 5 gives "1AC00".
                    return cvtd.ToString().PadRight(digit, '0'); // NULL文字の代わりに0文字で埋める
                }
                else
                {
                    return cvtd.ToString(); // 文字数が一致する場合は変換結果を返す
                }
            }
        }

        /// <summary>
        /// 文字列の末尾に任意の値を区切り文字付きで指定回数付加する
        /// </summary>
        /// <param name="before">対象文字列</param>
        /// <param name="something">付加する値</param>
        /// <param name="delimiter">区切り文字</param>
        /// <param name="count">付加する回数</param>
        /// <returns>付加した文字列</returns>
        private static string AppendSomething<T>(this string before, T something, string delimiter, int count)
        {
            StringBuilder sb = new StringBuilder(); // ここに返却する文字を蓄積する
            sb.Append(before);

            // A count of 0 or less appends nothing.
            for (int i = 0; i < count; i++)
            {
                // Each piece is the delimiter followed by the value, so "A" with "," and a count
                // of 2 gives "A,ACK,ACK".
                sb.Append($"{delimiter}{something}".TrimEnd());
            }

            // The final Trim also strips whitespace around before, so an empty before with a " "
            // delimiter gives "ACK".
            return sb.ToString().Trim();
        }
    }
}
