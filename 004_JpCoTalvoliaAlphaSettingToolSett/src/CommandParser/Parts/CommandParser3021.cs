/*
 * Reads and writes a three-band price table (noon, night and midnight) for the setting numbers 501
 * to 508, and turns the replies back into six lists of times and fees. A read sends one SDR
 * command per number and band, 24 in all, ordered number by number with bands 1 to 3 inside each
 * number. A write hex-encodes each band's time and fee and sends every value twice, once to the
 * number and once to the number plus 20. The read reply parser relies on the replies arriving in
 * the same order as the commands.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// Model3021 系 - 国内料金表機種用のコマンド解析器
    /// </summary>
    internal class CommandParser3021 : BaseCommandParser
    {
        /// <summary>
        /// 昼間
        /// </summary>
        private const int NOON = 1;

        /// <summary>
        /// 夜間
        /// </summary>
        private const int NIGHT = 2;

        /// <summary>
        /// 深夜
        /// </summary>
        private const int MIDNIGHT = 3;

        /// <summary>
        /// サービスコード
        /// </summary>
        private static readonly int CMD_CLASS_NUM = 5;

        /// <summary>
        /// 最初のキー
        /// </summary>
        private static readonly int KEY_BEGIN = 1;

        /// <summary>
        /// 最後のキー
        /// </summary>
        private static readonly int KEY_END = 3;

        /// <summary>
        /// 設定番号
        /// </summary>
        private static readonly List<int> NUMBERS = Enumerable.Range(501, 8).ToList();

        /// <summary>
        /// 固定キー
        /// </summary>
        private static readonly string FIXED_KEY = "1-2";

        /// <summary>
        /// 加算する数
        /// </summary>
        private static readonly int ADDITION_NUM = 20;

        /// <summary>
        /// 読み込みコマンドパーサー宣言
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadDomesticPriceTableSettingInfCommand = (actionArgs, commandArgs)
            =>
        {
            // All 24 read commands go into one container and a single CommandRequestBox.
            var commands = BuilderExtension.Container<string>();

            foreach (var number in NUMBERS)
            {
                // Keys 1 to 3 equal the NOON, NIGHT and MIDNIGHT constants, so the key also
                // selects the band.
                for (var key = KEY_BEGIN; key <= KEY_END; key++)
                {
                    // For number 501 and key 2, the text before wrapping is 5,2,1-2,501.
                    commands.Add(
                        (CMD_CLASS_NUM, key, FIXED_KEY, number)
                    .Chain(",")
                    .WrapWith(Mnemonic.SDR));
                }
            }

            return new List<CommandRequestBox> { new CommandRequestBox { Commands = commands } };
        };

        /// <summary>
        /// 書き込みコマンドパーサー宣言
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteDomesticPriceTableSettingInfCommand = (actionArgs, commandArgs)
            =>
        {
            // Each list is indexed by the position of the setting number within NUMBERS, so every
            // list needs at least eight entries, one for each number from 501 to 508.
            var noonTimes = actionArgs.GetValue<List<double>>(nameof(SettingInfo.NoonTimes));
            var noonFees = actionArgs.GetValue<List<int>>(nameof(SettingInfo.NoonFees));
            var nightToimes = actionArgs.GetValue<List<double>>(nameof(SettingInfo.NightTimes));
            var nightFees = actionArgs.GetValue<List<int>>(nameof(SettingInfo.NightFees));
            var midNightTimes = actionArgs.GetValue<List<double>>(nameof(SettingInfo.MidNightTimes));
            var midNightFees = actionArgs.GetValue<List<int>>(nameof(SettingInfo.MidNightFees));
            // When IsAllDay is true, the night and midnight bands also use the noon lists, so all
            // three bands are written with the same values.
            var isAllDay = actionArgs.GetValue<bool>(nameof(SettingInfo.IsAllDay));
            var requests = BuilderExtension.Container<string>();
            // This counter tracks the position of the current number within NUMBERS and picks the
            // matching entry from each list.
            var index = 0;

            foreach (var number in NUMBERS)
            {
                // These are the three band values for this number, kept so they can be written a
                // second time below.
                var values = new List<string>();

                for (var key = KEY_BEGIN; key <= KEY_END; key++)
                {
                    List<double> times = null;
                    List<int> fees = null;

                    switch (key)
                    {
                        case NOON:
                            times = noonTimes;
                            fees = noonFees;

                            break;

                        case NIGHT:

                            times = isAllDay ? noonTimes : nightToimes;
                            fees = isAllDay ? noonFees : nightFees;

                            break;

                        case MIDNIGHT:

                            times = isAllDay ? noonTimes : midNightTimes;
                            fees = isAllDay ? noonFees : midNightFees;

                            break;

                        // This branch is never reached, because key only takes the values 1 to 3.
                        default: continue;
                    }

                    // The time is stored in half units, so 1.5 becomes 3 and 1.75 is truncated to
                    // 3 before being hex-encoded to four digits. The fee is multiplied by 10, so
                    // 100 becomes 1000, which is encoded to eight digits. The read parser reverses
                    // both conversions with the factors 0.5 and 0.1.
                    var hexTime = ((int)(times[index] * 2)).ToHex(4, true);
                    var hexFee = (fees[index] * 10).ToHex(8, true);
                    var value = (hexTime, hexFee).Chain("/");

                    values.Add(value);

                    // Each band value is written at once under the original setting number.
                    requests.Add(
                        (CMD_CLASS_NUM, key, FIXED_KEY, number, value)
                    .Chain(",")
                    .WrapWith(Mnemonic.SDW));
                }

                // The second copy reuses keys 1 to 3 in band order but targets number + 20, so 501
                // becomes 521, which brings the total to 48 SDW commands.
                var secondKey = KEY_BEGIN;
                var secondNumber = number + ADDITION_NUM;

                values.ForEach(param =>
                {
                    requests.Add(
                        (CMD_CLASS_NUM, secondKey, FIXED_KEY, secondNumber, param)
                         .Chain(",")
                         .WrapWith(Mnemonic.SDW));
                    secondKey++;
                });

                // The counter moves on to the next entry in every list for the next setting
                // number.
                index++;
            }

            return new List<CommandRequestBox> { new CommandRequestBox { Commands = requests } };
        };

        /// <summary>
        /// 読み取りレスポンス解析器
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadDomesticPriceTableSettingInfResponse = responses =>
        {
            // An empty reply set is a failure.
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new Message<string>(Resources.ReadWriteFail)
                };
            }

            // 設定情報
            var noonTimes = new List<double>();
            var noonFees = new List<int>();
            var nightToimes = new List<double>();
            var nightFees = new List<int>();
            var midNightTimes = new List<double>();
            var midNightFees = new List<int>();            
            // This is the position within the current group of three replies. The values 0, 1 and
            // 2 map to NOON, NIGHT and MIDNIGHT through index + 1.
            var index = 0;

            foreach (var response in responses)
            {
                // Any unsuccessful or non-SDR reply aborts the whole read and discards the values
                // already gathered.
                var (res, mnemonic, value) = response.Unwrap();

                if (!res)
                {
                    return new ActionResult(false)
                    {
                        Contents = new Message<string>(Resources.ReadWriteFail)
                    };
                }

                if (mnemonic != Mnemonic.SDR)
                {
                    return new ActionResult(false)
                    {
                        Contents = new Message<string>(Resources.ReadWriteFail)
                    };
                }

                // 分解する
                var splitValue = value.Unchain<string>(",").ToList()[0].Unchain<string>("/").ToList();
                // 10進数に変換する
                var tempTime = (splitValue[0].ParseHex<int>(Endian.Little)) * 0.5;
                // The first comma-separated field of the payload holds time/fee as hex read
                // little-endian. The time is halved, and the fee is divided by ten and truncated,
                // so a raw time of 3 becomes 1.5 and a raw fee of 1000 becomes 100, which inverts
                // the write encoding.
                var tempFee = (int)(splitValue[1].ParseHex<int>(Endian.Little) * 0.1);

                // A read of 24 replies gives eight entries per list, in the order 501 to 508.
                switch (index + 1)
                {
                    case NOON:

                        noonTimes.Add(tempTime);
                        noonFees.Add(tempFee); 
                                          
                        break;

                    case NIGHT:

                        nightToimes.Add(tempTime);
                        nightFees.Add(tempFee);

                        break;

                    case MIDNIGHT:

                        midNightTimes.Add(tempTime);
                        midNightFees.Add(tempFee);

                        break;

                    // This branch is never reached, because index + 1 stays between 1 and 3.
                    default: continue;
                }

                // 初期化する
                if (++index % KEY_END == 0)
                {
                    // The counter resets after every third reply, so the next reply starts again
                    // at the noon band.
                    index = 0;
                }
            }

            // The six lists are returned in the order noon, night and midnight, each given as
            // times followed by fees.
            return new ActionResult(true)
            {
                Contents = new Message<List<double>, List<int>, List<double>, List<int>, List<double>, List<int>>(noonTimes, noonFees, nightToimes, nightFees, midNightTimes, midNightFees)
            };
        };

        /// <summary>
        /// 書き込みレスポンス解析器
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteDomesticPriceTableSettingInfResponse = responses =>
        {
            // An empty reply set is a failure.
            if (responses.Count() == 0)
            {
                return new ActionResult(false)
                {
                    Contents = new Message<string>(Resources.ReadWriteFail)
                };
            }

            // Every write reply must be successful and tagged SDW, and the first reply that is not
            // ends the check.
            foreach (var response in responses)
            {
                var (res, mnemonic, _) = response.Unwrap();

                if (!res)
                {
                    return new ActionResult(false)
                    {
                        Contents = new Message<string>(Resources.ReadWriteFail)
                    };
                }

                if (mnemonic != Mnemonic.SDW)
                {
                    return new ActionResult(false)
                    {
                        Contents = new Message<string>(Resources.ReadWriteFail)
                    };
                }
            }

            // Success returns an empty Message as its Contents.
            return new ActionResult(true)
            {
                Contents = new Message()
            };
        };

        /// <summary>
        /// 初期化
        /// </summary>
        public CommandParser3021()
        {
            // Each of the four dispatch tables holds one operation under key "1", and each builder
            // is paired with the reply parser for the same direction.
            this._readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", this.MakeReadDomesticPriceTableSettingInfCommand }
            };

            this._readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", this.AnalyzeReadDomesticPriceTableSettingInfResponse }
            };

            this._writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", this.MakeWriteDomesticPriceTableSettingInfCommand }
            };

            this._writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", this.AnalyzeWriteDomesticPriceTableSettingInfResponse }
            };
        }
    }
}
