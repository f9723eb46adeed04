/*
 * Builds and parses the device command strings that read and write an international call charge
 * table, where each table number n has a companion entry at n plus 50. The read request sends six
 * SDR commands, three keys for the requested number and three for its companion. The read parser
 * maps the six replies, in that order, into one nine-element tuple. The write request covers all
 * sixteen numbers from 1001 to 1016 and their companions, taking values from tuples of that same
 * shape. The read request must run before the read parser, because the parser uses the table
 * number that the request stores in _number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.BuilderExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;
#pragma warning disable CS8602
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 国際通話料金テーブル 設定情報取得。
    /// </summary>
    internal class CommandParser3022 : BaseCommandParser
    {
        /// <summary>
        /// 中継区分里の昼。
        /// </summary>
        private const int NOON = 1;
        /// <summary>
        /// 中継区分里の夜。
        /// </summary>
        private const int NIGHT = 2;
        /// <summary>
        /// 中継区分里の早朝深夜。
        /// </summary>
        private const int MIDNIGHT = 3;
        /// <summary>
        /// 中継先里の昼。
        /// </summary>
        private const int AFTER_NOON = 4;
        /// <summary>
        /// 中継先里の夜。
        /// </summary>
        private const int AFTER_NIGHT = 5;
        /// <summary>
        /// 中継先の里の早朝深夜。
        /// </summary>
        private const int AFTER_MIDNIGHT = 6;
        /// <summary>
        /// コマンドクラス番号。
        /// </summary>
        private static readonly int CMD_CLASS_NUM = 5;
        /// <summary>
        /// キー番号（最初）。
        /// </summary>
        private static readonly int KEY_BEGIN = 1;
        /// <summary>
        /// キー番号（最後）。
        /// </summary>
        private static readonly int KEY_END = 3;
        /// <summary>
        /// テーブル番号。
        /// </summary>
        private int _number;
        /// <summary>
        /// 番号一覧。
        /// </summary>
        private static readonly List<int> NUMBERS = Enumerable.Range(1001, 16).ToList();
        /// <summary>
        /// 番号加算値。
        /// </summary>
        private static readonly int ADDITION_NUM = 50;
        /// <summary>
        /// 固定値。
        /// </summary>
        private static readonly string FIXED_KEY = "1-2";
        /// <summary>
        /// 対応表。
        /// </summary>
        private static readonly IDictionary<int, string> DIVISIONS
            = new Dictionary<int, string>()
            {
                { 1001, "アメリカ１"},
                { 1002, "アメリカ２"},
                { 1003, "アメリカ３"},
                { 1004, "アメリカ４"},
                { 1005, "アフリカ１"},
                { 1006, "アフリカ２"},
                { 1007, "ヨーロッパ１"},
                { 1008, "ヨーロッパ２"},
                { 1009, "ヨーロッパ３"},
                { 1010, "オセアニア１"},
                { 1011, "オセアニア２"},
                { 1012, "アジア１"},
                { 1013, "アジア２"},
                { 1014, "アジア３"},
                { 1015, "アジア４"},
                { 1016, "アジア５"},

                { 1051, "アメリカ１"},
                { 1052, "アメリカ２"},
                { 1053, "アメリカ３"},
                { 1054, "アメリカ４"},
                { 1055, "アフリカ１"},
                { 1056, "アフリカ２"},
                { 1057, "ヨーロッパ１"},
                { 1058, "ヨーロッパ２"},
                { 1059, "ヨーロッパ３"},
                { 1060, "オセアニア１"},
                { 1061, "オセアニア２"},
                { 1062, "アジア１"},
                { 1063, "アジア２"},
                { 1064, "アジア３"},
                { 1065, "アジア４"},
                { 1066, "アジア５"}
            };

        /// <summary>
        /// 国際通話料金テーブル 設定情報取得のリクエストを作成する。
        /// </summary>
        /// <param name="actionArgs">アクション引数。</param>
        /// <param name="commandArgs">コマンド引数一覧。</param>
        /// <returns>送信するコマンド。</returns>
        IEnumerable<CommandRequestBox> MakeReadInternationalPriceTableSettingInfCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            // Stored on the instance so that AnalyzeReadInternationalPriceTableSettingInfResponse
            // can use the same number later. This is the only state the two read methods share.
            this._number = actionArgs.GetValue<int>("Number");

            // Every command goes into this single container, so the whole read is sent as one
            // CommandRequestBox.
            var commands = Container<string>();

            // 昼中継データ
            for (var i = KEY_BEGIN; i <= KEY_END; i++)
            {
                // Produces strings such as "5,1,1-2,1003" for keys 1 to 3. The order of these
                // three commands fixes which reply the parser treats as NOON, NIGHT and MIDNIGHT.
                commands.Add($"{CMD_CLASS_NUM},{i},{FIXED_KEY},{this._number}".WrapWith(Mnemonic.SDR));
            }

            // 夜中継データ
            var number = this._number + ADDITION_NUM;
            // Queries the same three keys for the companion entry. For example, Number 1003 is
            // followed by 1053, and these replies become the parser's fourth to sixth responses.
            for (var i = KEY_BEGIN; i <= KEY_END; i++)
            {
                commands.Add($"{CMD_CLASS_NUM},{i},{FIXED_KEY},{number}".WrapWith(Mnemonic.SDR));
            }

            // The result is always a single box, whatever the value of Number.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    Commands = commands
                }
            };
        }

        /// <summary>
        /// 国際通話料金テーブル 設定情報取得のレスポンスを解析する。
        /// </summary>
        /// <param name="responses">レスポンス一覧。</param>
        /// <returns>使用状態データ。</returns>
        private ActionResult AnalyzeReadInternationalPriceTableSettingInfResponse(IEnumerable<string> responses)
        {
            // An empty reply list counts as a read failure, not as an empty table.
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            // _number must be a key of DIVISIONS, which means 1001 to 1016 or 1051 to 1066. Any
            // other value makes the dictionary indexer throw KeyNotFoundException before any reply
            // is examined.
            var value = DIVISIONS[this._number];
            // The tuple has the same layout as each ValueTypes entry used by the write request:
            // name, number, companion number, three times for the number, then three times for the
            // companion in Item7, Rest.Item1 and Rest.Item2. All six times start at 0.
            var number = this._number + ADDITION_NUM;
            // BoxList登録用の値（第2キー）
            var data = (value, this._number,
                        number,
                        0, 0, 0, 0,
                        0, 0);
            // Every reply carries this field. Only the value from the last reply survives the
            // loop.
            var addValue = 0f;

            // The position idx decides the slot, so the replies must arrive in the order the read
            // request sent its commands.
            foreach (var (@out, idx) in responses.Select((item, idx) => (item, idx)))
            {
                // A reply that fails to unwrap, or one with any mnemonic other than SDR, stops the
                // loop and fails the whole read. Slots already filled are discarded.
                var (result, mnemonic, value2) = @out.Unwrap();
                if (result == false)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }

                // ニーモニックをチェックする。期待値以外の場合はエラー
                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }

                // Only the text before the first comma is used. It is split at "/" into a part
                // that encodes the time unit and a part that encodes the time.
                var out2 = value2.Unchain(",").ToList()[0].Unchain("/").ToList();
                // Each stored unit is half a time unit. For example, a decoded 3 gives 1.5, which
                // reverses the doubling done by the write request.
                addValue = out2[0].ParseHex<int>(Endian.Little) * 0.5f;
                // Reverses the write request's multiplication by 10, then truncates to int. For
                // example, a decoded 120 becomes 12.
                var time = (int)(out2[1].ParseHex<int>(Endian.Little) * 0.1);

                // Positions 1 to 3 fill the slots for the table number and positions 4 to 6 fill
                // the slots for the companion. Replies after the sixth are still checked and
                // parsed, but they set no slot.
                switch ((idx + 1))
                {
                    case NOON:
                        data.Item4 = time;
                        break;
                    case NIGHT:
                        data.Item5 = time;
                        break;
                    case MIDNIGHT:
                        data.Item6 = time;
                        break;
                    case AFTER_NOON:
                        data.Item7 = time;
                        break;
                    case AFTER_NIGHT:
                        data.Rest.Item1 = time;
                        break;
                    case AFTER_MIDNIGHT:
                        data.Rest.Item2 = time;
                        break;
                }
            }

            // The result returns the tuple together with the last decoded time unit.
            return new ActionResult(true)
            {
                Contents = new { data, addValue }
            };
        }

        /// <summary>
        /// 国際通話料金テーブル 設定情報設定のリクエストを作成する。
        /// </summary>
        ///<remarks>
        ///socketのResult内に格納されたテーブル番号のみ取得する。
        ///</remarks>
        /// <param name="actionArgs">アクション引数。</param>
        /// <param name="commandArgs">コマンド引数一覧。</param>
        /// <returns>送信するコマンド。</returns>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteInternationalPriceTableSettingInfCommand = (actionArgs, commandArgs) =>
        {
            // Each entry is matched to a table by Item2 (number) or Item3 (companion). A number
            // with no matching entry is written with time 0.
            var valueTypes = actionArgs.GetValue<List<(string, int, int, int, int, int, int, int, int)>>("ValueTypes");
            // One time unit is shared by all 96 commands.
            var timeUnit = actionArgs.GetValue<float>("TimeUnit");
            // When true, the first time value (Item4, or Item7 for the companion) is written to
            // all three keys.
            var isAllDay = actionArgs.GetValue<bool>("IsAllDay");
            var commands = Container<string>();

            // Tables 1001 to 1016 are always written, whether or not they appear in ValueTypes.
            // The result is 16 × 6 = 96 SDW commands in one box.
            foreach (var number in NUMBERS)
            {
                // 昼里中継データ
                for (var i = KEY_BEGIN; i <= KEY_END; i++)
                {
                    int time = 0;
                    if (valueTypes.Any(v => v.Item2 == number))
                    {
                        // SingleOrDefault throws InvalidOperationException if two entries share
                        // the same Item2, so each number may appear at most once.
                        var valueType = valueTypes.SingleOrDefault(v => v.Item2 == number);
                        switch (i)
                        {
                            // Keys 1 to 3 take Item4, Item5 and Item6, the same slots the read
                            // parser fills from the first three replies.
                            case 1:
                                time = valueType.Item4;
                                break;
                            case 2:
                                time = isAllDay == true ? valueType.Item4 : valueType.Item5;
                                break;
                            case 3:
                                time = isAllDay == true ? valueType.Item4 : valueType.Item6;
                                break;
                            default:
                                continue;
                        }
                    }
                    // The value is doubled before hex encoding, the inverse of the parser's
                    // multiplication by 0.5. For example, 1.5 becomes 3, while 1.3 is truncated to
                    // 2.
                    var hexTimeUnit = ((int)(timeUnit * 2)).ToHex(4, true);
                    // The time is multiplied by 10 before encoding. For example, 12 becomes 120,
                    // which the parser turns back into 12.
                    var hextime = (time * 10).ToHex(8, true);
                    var value = (hexTimeUnit, hextime).Chain("/");
                    // The command has the same shape as the read command, with the encoded
                    // "unit/time" pair appended as a fifth field.
                    commands.Add($"{CMD_CLASS_NUM},{i},{FIXED_KEY},{number},{value}".WrapWith(Mnemonic.SDW));
                }

                // 夜里中継データ
                for (var i = KEY_BEGIN; i <= KEY_END; i++)
                {
                    // The companion number is always number plus ADDITION_NUM, so the write covers
                    // 1051 to 1066.
                    var secondNumber = number + ADDITION_NUM;
                    int time = 0;
                    if (valueTypes.Any(v => v.Item3 == secondNumber))
                    {
                        // As in the first loop, more than one entry with the same Item3 makes
                        // SingleOrDefault throw.
                        var valueType = valueTypes.SingleOrDefault(v => v.Item3 == secondNumber);
                        switch (i)
                        {
                            // The companion keys use Item7, Rest.Item1 and Rest.Item2, matching
                            // the read parser's slots for replies 4 to 6.
                            case 1:
                                time = valueType.Item7;
                                break;
                            case 2:
                                time = isAllDay == true ? valueType.Item7 : valueType.Rest.Item1;
                                break;
                            case 3:
                                time = isAllDay == true ? valueType.Item7 : valueType.Rest.Item2;
                                break;
                            default:
                                continue;
                        }
                    }
                    // The encoding is the same as for the primary number, so both halves of a
                    // table share the time unit.
                    var hexTimeUnit = ((int)(timeUnit * 2)).ToHex(4, true);
                    var hexTime = (time * 10).ToHex(8, true);
                    var value = (hexTimeUnit, hexTime).Chain("/");
                    commands.Add($"{CMD_CLASS_NUM},{i},{FIXED_KEY},{secondNumber},{value}".WrapWith(Mnemonic.SDW));
                }
            }

            // All 96 commands are packed into a single box.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    Commands = commands
                }
            };
        };

        /// <summary>
        /// 国際通話料金テーブル 設定情報設定のレスポンスを解析する。
        /// </summary>
        /// <param name="responses">レスポンス一覧。</param>
        /// <returns>使用状態データ。</returns>
        readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteInternationalPriceTableSettingInfResponse = responses =>

        {
            // As on the read side, an empty reply list is treated as a failure.
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }
            // Each reply must unwrap and carry SDW, otherwise the write fails at the first bad
            // reply. Reply contents and count are not checked beyond that.
            foreach (var o in responses)
            {
                var (isWraped, mnemonic, value) = o.Unwrap();
                if (isWraped == false)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }

                // ニーモニックをチェックする。期待値以外の場合はエラー
                if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false) { Contents = new { ValidationError = Resources.ReadWriteFail } };
                }
            }

            // Success carries an empty SetResult rather than any data from the replies.
            return new ActionResult(true)
            {
                Contents = new SetResult()
            };
        };

        /// <summary>
        /// Registers each read and write builder and parser under key "1" in the four dictionaries
        /// used for dispatch.
        /// </summary>
        public CommandParser3022()
        {
            // The read builder is an instance method, so it can store _number for the read parser.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                ["1"] = MakeReadInternationalPriceTableSettingInfCommand
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                ["1"] = AnalyzeReadInternationalPriceTableSettingInfResponse
            };

            // The write builder and parser are lambdas held in readonly fields, so they use only
            // the static members above and no instance state.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                ["1"] = MakeWriteInternationalPriceTableSettingInfCommand
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                ["1"] = AnalyzeWriteInternationalPriceTableSettingInfResponse
            };
        }
    }
}
