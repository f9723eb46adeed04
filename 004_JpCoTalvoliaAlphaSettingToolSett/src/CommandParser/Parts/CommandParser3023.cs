/*
 * Builds device command strings that read and write a per-dial rate table, and turns the replies
 * into action results. Reading runs as keyed steps. Odd steps request a block of sixteen dial list
 * slots with an SDR class 14 command, and even steps request details for the dials listed by the
 * odd step before them. Step 11 collects dial tuples from every command's arguments, keeps those
 * whose band equals BAND_NUMBER, and sends three SDR reads per kept dial. The kept dials are
 * stored in _targetDialList, and the step 11 reply parser depends on that list and on replies
 * arriving in request order. Writing sends three SDW commands per dial, one per time band.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 移動機他社料金表設定情報
    /// </summary>
    internal class CommandParser3023 : BaseCommandParser
    {
        /// <summary>
        /// 昼時間帯
        /// </summary>
        private const int NOON = 1;

        /// <summary>
        /// 夜時間帯
        /// </summary>
        private const int NIGHT = 2;

        /// <summary>
        /// 深夜時間帯
        /// </summary>
        private const int MIDNIGHT = 3;

        /// <summary>
        /// 読み取りコマンドの種別値
        /// </summary>
        private static readonly int CMD_CLASS_NUM = 5;

        /// <summary>
        /// 料金キー（鍵）の先頭の値
        /// </summary>
        private static readonly int KEY_BEGIN = 1;

        /// <summary>
        /// 料金キー（鍵）の最後の値
        /// </summary>
        private static readonly int KEY_END = 3;

        /// <summary>
        /// 固定キー値
        /// </summary>
        private static readonly string FIXED_KEY = "1-2";

        /// <summary>
        /// 他社移動体の帯域番号
        /// </summary>
        private static readonly byte BAND_NUMBER = 10;

        /// <summary>
        /// 対象暗記番号情報リスト
        /// </summary>
        private List<(string DialNumber, byte BandNum, ushort ID)> _targetDialList = new List<(string DialNumber, byte BandNum, ushort ID)>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser3023()
        {
            // Odd read steps cover dial list slots in blocks of sixteen, from 1-16 through 65-80.
            // Each even step reads details for the list returned by the step just below it, so
            // step "4" looks up the arguments stored under "3". Step "11" gathers dial tuples from
            // the other steps' arguments.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                ["1"] = (args, cArgs) => RequestReadDialList(1, 16),
                ["2"] = (args, cArgs) => RequestReadDialDetail("1", cArgs),
                ["3"] = (args, cArgs) => RequestReadDialList(17, 32),
                ["4"] = (args, cArgs) => RequestReadDialDetail("3", cArgs),
                ["5"] = (args, cArgs) => RequestReadDialList(33, 48),
                ["6"] = (args, cArgs) => RequestReadDialDetail("5", cArgs),
                ["7"] = (args, cArgs) => RequestReadDialList(49, 64),
                ["8"] = (args, cArgs) => RequestReadDialDetail("7", cArgs),
                ["9"] = (args, cArgs) => RequestReadDialList(65, 80),
                ["10"] = (args, cArgs) => RequestReadDialDetail("9", cArgs),
                ["11"] = MakeReadMobileOtherPriceTableSettingInfCommand
            };

            // Result parsers are keyed like the command builders, so each step's replies go to the
            // parser for its request: the list parser for odd steps and the detail parser for even
            // steps.
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                ["1"] = ParseResultReadDialList,
                ["2"] = ParseResultReadDialDetail,
                ["3"] = ParseResultReadDialList,
                ["4"] = ParseResultReadDialDetail,
                ["5"] = ParseResultReadDialList,
                ["6"] = ParseResultReadDialDetail,
                ["7"] = ParseResultReadDialList,
                ["8"] = ParseResultReadDialDetail,
                ["9"] = ParseResultReadDialList,
                ["10"] = ParseResultReadDialDetail,
                ["11"] = AnalyzeReadMobileOtherPriceTableSettingInfResponse
            };

            // Writing is a single step, and its replies are checked by the parser stored under the
            // same key below.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                ["1"] = MakeWriteMobileOtherPriceTableSettingInfCommand
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                ["1"] = AnalyzeWriteMobileOtherPriceTableSettingInfResponse
            };
        }

        /// <summary>
        /// 暗記番号リスト表示読み取りリクエスト生成
        /// </summary>
        /// <param name="begin">取得開始位置</param>
        /// <param name="end">取得終了位置</param>
        /// <returns></returns>
        private List<CommandRequestBox> RequestReadDialList(int begin, int end)
        {
            var requests = BuilderExtension.Container<string>();

            // For begin 17 and end 32 the fields are 14, 17-32, 1 and 1, chained with "," and
            // wrapped as an SDR command. The whole block fits in one command, so one reply is
            // expected.
            requests.Add(MakeSDRCommandClass14(begin, end));

            return new List<CommandRequestBox>
            {
                new CommandRequestBox{
                    // All requests of a step go out in a single box.
                    Commands = requests
                }
            };
        }

        /// <summary>
        /// SDRコマンドの生成(class 14)
        /// </summary>
        /// <param name="begin">取得開始位置</param>
        /// <param name="end">取得終了位置</param>
        /// <returns></returns>
        private string MakeSDRCommandClass14(int begin, int end) => $"{(14, (begin, end).Chain("-"), 1, 1).Chain(",").WrapWith(Mnemonic.SDR)}";

        /// <summary>
        /// 暗記番号詳細表示読み取りリクエスト生成
        /// </summary>
        /// <param name="seqNum">暗記番号リストを取得したコマンドの番号</param>
        /// <param name="cArgs">コマンド情報</param>
        /// <returns></returns>
        private List<CommandRequestBox> RequestReadDialDetail(string seqNum, IDictionary<string, CommandArgs> cArgs)
        {
            var requests = BuilderExtension.Container<string>();

            // The odd step's arguments must hold a "DialList" entry. One class 13 command is
            // queued per entry in list order, so the detail replies follow the order of the list
            // slots.
            cArgs[seqNum].GetValue<List<string>>("DialList").ForEach(dialExHex => requests.Add(MakeSDRCommandClass13(dialExHex)));

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    Commands = requests
                }
            };
        }

        /// <summary>
        /// SDRコマンドの生成(class 13)
        /// </summary>
        /// <param name="dialExHex">16進数暗記番号</param>
        /// <returns></returns>
        private string MakeSDRCommandClass13(string dialExHex) => $"{string.Join(",", new string[] { "13", dialExHex, (1, 5).Chain("-"), "1" }).WrapWith(Mnemonic.SDR)}";

        /// <summary>
        /// 移動機他社料金表設定情報の読み取りリクエスト
        /// </summary>
        /// <param name="actionArgs">アクション情報</param>
        /// <param name="commandArgs">コマンド情報</param>
        /// <returns>リクエスト情報</returns>
        private IEnumerable<CommandRequestBox> MakeReadMobileOtherPriceTableSettingInfCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            // 対象暗記番号をフィルタ(2016/05/16対応)
            _targetDialList = commandArgs.Values.Select(c => c.GetValue("DialInfoList"))
                                                .OfType<List<(string DialNumber, byte BandNum, ushort ID)>>()
                                                .SelectMany(c => c)
                                                .Where(dialInfo => dialInfo.BandNum == BAND_NUMBER)
                                                .ToList();

            var commands = BuilderExtension.Container<string>();

            // _targetDialList is replaced on every call, so the reply parser only sees the targets
            // of the latest request. Tuple element names are not part of the runtime type, so
            // OfType matches any List<(string, byte, ushort)>. Its third element, named ID here,
            // goes out as the fourth SDR field.
            foreach (var target in _targetDialList)
            {
                // There are three keys per dial, 1 to 3, matching NOON, NIGHT and MIDNIGHT. With
                // two kept dials, six commands go out, ordered dial by dial and key by key, and
                // the reply parser depends on that order.
                for (int key = KEY_BEGIN; key <= KEY_END; key++)
                {
                    //　SDRコマンド作成
                    commands.Add($"{(CMD_CLASS_NUM, key, FIXED_KEY, target.ID).Chain(",").WrapWith(Mnemonic.SDR)}");
                }
            }

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    Commands = commands
                }
            };
        }

        /// <summary>
        /// 移動機他社料金表設定情報の書き込みリクエスト
        /// </summary>
        /// <param name="actionArgs">アクション情報</param>
        /// <param name="commandArgs">コマンド情報</param>
        /// <returns>リクエスト情報</returns>
        private IEnumerable<CommandRequestBox> MakeWriteMobileOtherPriceTableSettingInfCommand(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            // Each tuple describes one dial. Its DialNumber is never sent; only IntervalTime and
            // the per-band rate and limit go into the commands.
            var targets = actionArgs.GetValue<List<(string DialNumber, int IntervalTime, double NoonRate, int NoonMPNLimit, double NightRate, int NightMPNLimit, double MidnightRate, int MidnightMPNLimit)>>("ValueTypes");

            // When IsAllDay is true, the night and midnight keys reuse the noon rate and limit, so
            // all three bands get the same values.
            var isAllDay = actionArgs.GetValue<bool>("IsAllDay");
            
            var commands = BuilderExtension.Container<string>();

            foreach (var target in targets)
            {
                // IntervalTime fills the fourth field, the same slot where the read command puts
                // the dial's ID.
                var time = target.IntervalTime;

                // This uses the same key range as reading, so each dial gets three SDW commands in
                // noon, night, midnight order.
                for (int key = KEY_BEGIN; key <= KEY_END; key++)
                {
                    double rate = 0;
                    int mpnLimit = 0;

                    switch (key)
                    {
                        case NOON:
                            rate = target.NoonRate;
                            mpnLimit = target.NoonMPNLimit;
                            break;
                        case NIGHT:
                            rate = isAllDay ? target.NoonRate : target.NightRate;
                            mpnLimit = isAllDay ? target.NoonMPNLimit : target.NightMPNLimit;
                            break;
                        case MIDNIGHT:
                            rate = isAllDay ? target.NoonRate : target.MidnightRate;
                            mpnLimit = isAllDay ? target.NoonMPNLimit : target.MidnightMPNLimit;
                            break;
                        default:
                            continue;
                    }

                    // The rate is sent in half units and truncated. A rate of 10.5 becomes 21,
                    // while 10.25 becomes 20 and reads back as 10.0.
                    var rateStr = ((int)(rate * 2)).ToHex(4, true);
                    // The limit is sent in tenths, so 30 becomes 300, written with width 8. The
                    // read parser multiplies by 0.1 to undo it.
                    var encMpnLimit = (mpnLimit * 10).ToHex(8, true);

                    // Rate comes first and limit second, joined with "/", the separator the read
                    // parser splits on.
                    var value = $"{(rateStr, encMpnLimit).Chain("/")}";

                    // For key 2 and an IntervalTime of 60, the fields are 5, 2, 1-2, 60 and the
                    // value, chained with "," and wrapped as SDW.
                    commands.Add($"{(CMD_CLASS_NUM, key, FIXED_KEY, time, value).Chain(",").WrapWith(Mnemonic.SDW)}");
                }
            }

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    Commands = commands
                }
            };
        }

        /// <summary>
        /// 暗記番号リスト表示読み取りレスポンス解析
        /// </summary>
        /// <param name="responses">コマンド応答</param>
        /// <returns>レスポンス</returns>
        private ActionResult ParseResultReadDialList(IEnumerable<string> responses)
        {
            // With no replies the step fails before FirstOrDefault is reached, since
            // FirstOrDefault would otherwise give null.
            if(responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            bool result = true;

            // Only the first reply is read, because the list request sends a single command.
            var (IsSuccess, mnemonic, body) = responses.FirstOrDefault().Unwrap();

            if (!IsSuccess)
            {
                return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            if (mnemonic != Mnemonic.SDR)
            {
                return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            // Only the first comma-separated field of the body is used. It is split on "/" into
            // one entry per slot, so a sixteen-slot request yields one entry for each slot
            // returned.
            var dataList = body.Unchain<string>(",").ToList()[0].Unchain<string>("/").ToList();
            var dialList = BuilderExtension.Container<string>();

            dataList.ForEach(dial =>
            {
                // Non-empty entries are decoded and re-encoded, so each hex dial comes out in
                // ToDialExHex's form. Empty slots stay empty strings, which keeps every entry at
                // its slot position.
                var convDial = !string.IsNullOrEmpty(dial) ? dial.FromDialExHex() : string.Empty;
                convDial = !string.IsNullOrEmpty(convDial) ? convDial.ToDialExHex() : string.Empty;
                dialList.Add(convDial);
            });

            if (!result)
            {
                return new ActionResult(result) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            return new ActionResult(result)
            {
                Contents = new Success<List<string>>(dialList)
            };
        }


        /// <summary>
        /// 暗記番号詳細表示読み取りレスポンス解析
        /// </summary>
        /// <param name="responses">コマンド応答</param>
        /// <returns>レスポンス</returns>
        private ActionResult ParseResultReadDialDetail(IEnumerable<string> responses)
        {
            // An empty reply set counts as a failure, as in the other parsers.
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            bool result = true;

            // The third element is named Rate here, while the step 11 builder reads the same
            // position as ID. Tuple names do not affect that matching.
            var details = BuilderExtension.Container<(string DialNumber, byte AreaCode, ushort Rate)>();

            foreach (var response in responses)
            {
                // Any failed or non-SDR reply fails the whole step, and details gathered from
                // earlier replies are dropped.
                var (IsSuccess, mnemonic, body) = response.Unwrap();

                if (!IsSuccess)
                {
                     return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
                }

                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
                }

                // Fields are taken by position after the first comma field is split on "/": field
                // 0 is the dial, field 1 a big-endian byte, field 3 a little-endian ushort, and
                // field 2 is not read. With fewer than four fields, the list indexer throws.
                var dataList = body.Unchain<string>(",").ToList()[0].Unchain<string>("/").ToList();

                // An empty dial field becomes 32 '0' characters, so every detail still carries a
                // dial string.
                details.Add((!string.IsNullOrEmpty(dataList[0]) ? dataList[0].FromDialExHex() : new string('0', 32),
                             dataList[1].ParseHex<byte>(Endian.Big),
                             dataList[3].ParseHex<ushort>(Endian.Little)
                 ));

            }

            if (!result)
            {
                return new ActionResult(result) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            return new ActionResult(result)
            {
                Contents = new DialInfo<List<(string, byte, ushort)>>(details)
            };
        }

        /// <summary>
        /// 移動機他社料金表設定情報の読み取りレスポンス解析
        /// </summary>
        /// <param name="responses">コマンド応答</param>
        /// <returns>レスポンス</returns>
        private ActionResult AnalyzeReadMobileOtherPriceTableSettingInfResponse(IEnumerable<string> responses)
        {
            if(responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            // Holds one entry per distinct dial number, with its interval time and the three band
            // pairs of rate and limit.
            var destDialList = new List<(string DialNumber, int IntervalTime, double NoonRate, int NoonMpnLimit, double NightRate, int NightMpnLimit, double MidnightRate, int MidnightMpnLimit)>();
            bool result = true;
            // index points into _targetDialList and advances once every three replies, while count
            // cycles through 0, 1 and 2 to pick the band.
            int index = 0;
            int count = 0;

            foreach(var response in responses)
            {
                var (IsSuccess, mnemonic, body) = response.Unwrap();

                if (!IsSuccess)
                {
                    return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
                }

                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
                }

                // 応答内容はLittleエンディアンのため前後入替
                var replyValues = body.Unchain<string>(",").ToList()[0].Unchain<string>("/").ToList();

                // The rate arrives in half units, so 21 reads as 10.5. The limit arrives in tenths
                // and is truncated, so 300 reads as 30.
                var rate = replyValues[0].ParseHex<int>(Endian.Little) * 0.5;
                var mpnLimit = (int)(replyValues[1].ParseHex<int>(Endian.Little) * 0.1);

                // 「応答を返したセキュパット番号の順番に並んでいるリスト」から、
                // リクエストに指定した「自セキュパット番号昇順に並んでいるリスト」に。
                var target = _targetDialList[index];
                // Replies are matched to targets only by position, so they must arrive in the
                // order the step 11 commands were built. More than three replies per kept dial
                // runs index past the list and throws.
                var dialNumber = target.DialNumber;
                // The target's ID, sent as the fourth field of the read command, is returned as
                // the interval time, which matches the slot the write builder fills with
                // IntervalTime.
                var intervalTime = (int)target.ID;

                // The first reply for a dial creates its entry with zero rates and limits, and
                // later replies fill in the other bands. If two kept targets share a dial number,
                // the second writes into the first one's entry and keeps that entry's interval
                // time.
                if (!destDialList.Any(dd => dd.DialNumber == dialNumber))
                {
                    destDialList.Add((dialNumber, (int)intervalTime, 0, 0, 0, 0, 0, 0));
                }

                var foundIndex = destDialList.FindIndex(dd => dd.DialNumber == dialNumber);
                // Tuples are value types, so this is a copy. The assignment after the switch
                // writes the change back, and without it the update would be lost.
                var foundDestDialItem = destDialList[foundIndex];

                // count + 1 is 1, 2 or 3, so the first reply of each group fills noon, the second
                // night and the third midnight.
                switch (count + 1)
                {
                    case NOON:
                        foundDestDialItem.NoonRate = rate;
                        foundDestDialItem.NoonMpnLimit = mpnLimit;
                        break;
                    case NIGHT:
                        foundDestDialItem.NightRate = rate;
                        foundDestDialItem.NightMpnLimit = mpnLimit;
                        break;
                    case MIDNIGHT:
                        foundDestDialItem.MidnightRate = rate;
                        foundDestDialItem.MidnightMpnLimit = mpnLimit;
                        break;
                    default:
                        continue;
                }

                destDialList[foundIndex] = foundDestDialItem;

                // With KEY_END at 3, count goes 1, 2, 0. It is back at 0 once keys 1 to 3 of the
                // current target have been handled.
                count = (count + 1) % KEY_END;
                if (count == 0)
                {
                    // 1料金キーにつき3回のレスポンスの最後の処理が終わったら、Indexをインクリメント
                    index++;
                }
            }

            if (!result)
            {
                return new ActionResult(result) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            // If the number of replies is not a multiple of three, the last dial keeps zeros for
            // the bands that got no reply.
            return new ActionResult(result)
            {
                Contents = new Value<List<(string, int, double, int, double, int, double, int)>>(destDialList)
            };
        }

        /// <summary>
        /// 移動機他社料金表設定情報の書き込みレスポンス解析
        /// </summary>
        /// <param name="responses">コマンド応答</param>
        /// <returns>レスポンス</returns>
        private ActionResult AnalyzeWriteMobileOtherPriceTableSettingInfResponse(IEnumerable<string> responses)
        {
            if (responses.Count() == 0)
            {
                return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            bool result = true;

            foreach (var response in responses)
            {
                // Write replies carry no data to parse. Only success and the SDW mnemonic are
                // checked, and the first bad reply fails the step.
                var (IsSuccess, mnemonic, _) = response.Unwrap();

                if (!IsSuccess)
                {
                    return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
                }

                if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false) { Contents = new Message<string>(Resources.ReadWriteFail) };
                }

            }

            if (!result)
            {
                return new ActionResult(result) { Contents = new Message<string>(Resources.ReadWriteFail) };
            }

            // A successful write returns no content.
            return new ActionResult(result)
            {
                Contents = new None()
            };
        }
    }
}
