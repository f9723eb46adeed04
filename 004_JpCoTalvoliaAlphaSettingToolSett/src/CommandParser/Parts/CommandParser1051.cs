/*
 * Builds the device command strings that read and write one destination's individual round-trip
 * phone book, and checks the responses that come back. The read builder sends four SDR commands in
 * a single box. Its analyzer expects four SDR responses in the same order and turns them into
 * names, lamp colors, ringtone display colors and an output order. The write builder takes its
 * lists under the same keys the read analyzer returns and sends three SDW commands, and its
 * analyzer only checks and counts the replies. The constructor registers these lambdas under key
 * "4" of the read, write and copy tables inherited from the base class, beside base-class builders
 * under keys "1" to "3".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// The lambdas in this class are readonly field initializers, which run before the constructor
    /// body, so they are already set when the constructor puts them into the tables.
    /// </summary>
    internal class CommandParser1051 : BaseCommandParser
    {
        /// <summary>
        /// 個別往復電話帳 読込コマンド。(宛先番号)
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadIndividualPhoneBookCommand =
            (actionArgs, commandArgs) =>
            {
                // The destination number comes from the "TEN" value of the argument under key "1"
                // and goes into three of the four commands; if key "1" is absent, the dictionary
                // indexer throws.
                string phoneBoxAdress = commandArgs["1"].GetValue<string>("TEN");

                // Code 913 carries the names. Here the destination number comes last in its
                // arguments, while 918 and 920 put it first: destination "5" gives "1,1-10" then
                // "5" for 913, but "5" then "1-10,1" for 918.
                string keyCode1 = ("1,1-10", phoneBoxAdress)
                    .Chain(",")
                    .WrapWith(Mnemonic.SDR, 913);
                string keyCode2 = (phoneBoxAdress, "1-10,1")
                    .Chain(",")
                    .WrapWith(Mnemonic.SDR, 918);
                // Code 145 does not use the destination number, and its response is received but
                // never parsed, because the read analyzer skips position 2.
                string keyCode3 = ("8,1-8", "1")
                    .Chain(",")
                    .WrapWith(Mnemonic.SDR, 145);
                // Code 920 holds the ringtone display colors and must stay fourth, because the
                // analyzer reads position 3 as those colors.
                string keyCode4 = (phoneBoxAdress, "1-10,1")
                    .Chain(",")
                    .WrapWith(Mnemonic.SDR, 920);

                List<CommandRequestBox> commandSetDatas = new List<CommandRequestBox>();
                // All four commands go into one box with IgnoreError false. The analyzer for key
                // "4" fails unless exactly four responses come back, so adding or removing a
                // command here means changing the count check there too.
                commandSetDatas.Add(new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = new[] { keyCode1, keyCode2, keyCode3, keyCode4 }.Container(),                  // keyCodeを4つ設定
                });
                return commandSetDatas;
            };

        /// <summary>
        /// 個別往復電話帳 書込みコマンド。(宛先番号)
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteIndividualPhoneBookCommand =
            (actionArgs, commandArgs) =>
            {
                List<string> names = new List<string>();               // 名称　ex)"名称１","名称２","名称８"
                List<int> lampColors = new List<int>();                 // ランプ点灯色　X'00 … 白, X'01 … 赤, X'02 … 緑, X'03 … 黄
                List<int> ringtoneColors = new List<int>();             // 任意ナンバーディスプレイ候補表示色 X'00 …白，X'11…白点滅(ナンバーディスプレイ着信時消灯)，X'02…赤，X'22…赤点滅(ナンバーディスプレイ着信時消灯)，X'03…黄，X'33…黄点滅(ナンバーディスプレイ着信時消灯)，X'04緑，X'44…緑点滅(ナンバーディスプレイ着信時消灯)
                string phoneBoxAdress = commandArgs["1"].GetValue<string>("TEN");

                // 送信電文生成
                names = actionArgs.GetValue<List<string>>("GroupNames");
                // GroupNames, LampColors and RingtoneColors are the same keys under which the read
                // analyzer returns its lists, so a read result has the shape this builder takes.
                lampColors = actionArgs.GetValue<List<int>>("LampColors");
                ringtoneColors = actionArgs.GetValue<List<int>>("RingtoneColors");

                // キーコードを作成
                string keyCode1Tmp = string.Empty;
                string keyCode2Tmp = string.Empty;
                string keyCode3Tmp = string.Empty;
                string keyCode4Tmp = string.Empty;

                // Builds the names payload for the 913 write command. Entries are separated by
                // "/", non-empty names pass through ToSJISCodes, and an empty name keeps its slot
                // empty. For example, ["A", "", "B"] gives the codes of A, then "//", then the
                // codes of B, and an empty list gives an empty payload.
                foreach (var namesTmp in names.Select((item, idx) => (item, idx)))
                {
                    // The index, not the content, decides the separator, so a list of n names
                    // always yields n-1 slashes and the reader that splits on "/" gets back the
                    // same slot positions.
                    var delimiter = namesTmp.Item2 == 0 ? "" : "/"; // 先頭の場合、区切り文字を付加しない
                    keyCode4Tmp += delimiter;
                    if (!namesTmp.Item1.Equals(""))
                    {
                        keyCode4Tmp += namesTmp.Item1.ToSJISCodes();
                    }
                }


                // アクションに従って、通信コマンドを生成
                keyCode1Tmp = ($"1,1-10,{phoneBoxAdress}", keyCode4Tmp)
                    .Chain(",")
                    .WrapWith(Mnemonic.SDW, 913);

                // Lamp colors are written in decimal and left-padded to two digits, so 3 becomes
                // "03" and 12 stays "12". PadLeft never truncates, so 123 stays three digits. The
                // read analyzer turns these back into numbers with int.Parse.
                keyCode2Tmp = ($"{phoneBoxAdress},1-10,1", lampColors.Select(x => x.ToString().PadLeft(2, '0')).Chain("/"))
                    .Chain(",")
                    .WrapWith(Mnemonic.SDW, 918);

                // Ringtone display colors go through ToHex with width 2 instead of decimal,
                // matching the X' values listed for ringtoneColors above. The read analyzer
                // reverses this with ParseHex.
                keyCode3Tmp = ($"{phoneBoxAdress},1-10,1", ringtoneColors.Select(x => x.ToHex(2, false)).Chain("/"))
                    .Chain(",")
                    .WrapWith(Mnemonic.SDW, 920);

                // Only three commands are sent, because code 145 from the read builder has no
                // write counterpart. The write analyzer expects exactly three SDW responses to
                // match.
                List<CommandRequestBox> commandSetDatas = new List<CommandRequestBox>();
                commandSetDatas.Add(new CommandRequestBox()
                {
                    IgnoreError = false,
                    Commands = new[] { keyCode1Tmp, keyCode2Tmp, keyCode3Tmp }.Container(),                 // keyCodeを3つ設定
                });

                return commandSetDatas;
            };

        /// <summary>
        /// 個別往復電話帳 読込解析ロジック。(宛先番号)
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadIndividualPhoneBookResponse =
            (responses) =>
            {
                // 応答データがない場合は、読込不可扱い
                if (responses.ToList().Count == 0)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail },
                    };
                }

                // 返却するデータ用の変数
                bool isSucceeded = false;
                List<string> names = new List<string>();                // 名称
                List<int> lampColors = new List<int>();                 // ランプ点灯色
                // lampOrders is not read from the device; below it is filled with each ringtone
                // color's position index.
                List<int> lampOrders = new List<int>();                 // ランプ出力順序
                List<int> ringtoneColors = new List<int>();             // 任意ナンバーディスプレイ候補表示色
                List<string> responseData = new List<string>();         // 応答データ

                // 各応答データを解析
                foreach (string response in responses)
                {
                    // Unwrap splits each raw response into a success flag, its mnemonic and its
                    // payload. The first response that fails either check below ends the whole
                    // read with ReadWriteFail, so partial data is never returned.
                    var (result, mnemonic, data) = response.Unwrap();

                    // 応答データ異常であれば終了
                    if (!result)
                    {
                        return new ActionResult(false, null)
                        {
                            Contents = new { ValidationError = Resources.ReadWriteFail },
                        };
                    }

                    // 応答データ誤りであれば終了
                    if (mnemonic != Mnemonic.SDR)
                    {
                        return new ActionResult(false, null)
                        {
                            Contents = new { ValidationError = Resources.ReadWriteFail },
                        };
                    }

                    // 応答データ抽出
                    responseData.Add(data);

                }

                // 応答データをセット
                if (responseData.Count() == 4)
                {
                    // 名称
                    foreach (var name in responseData[0].Split('/'))
                    {
                        // Splitting on "/" gives one entry per slot the writer produced, including
                        // empty ones. TrimEnd with a character array removes every trailing '\0',
                        // not only the last one.
                        names.Add(name.FromSJISCodes().TrimEnd("\0".ToCharArray()));    // 最後のヌル文字は削除
                    }
                    // ランプ点灯色
                    foreach (var lampColor in responseData[1].Split('/'))
                    {
                        // Lamp colors come back in the decimal form the write builder produces, so
                        // "03" parses to 3.
                        lampColors.Add(int.Parse(lampColor));
                    }

                    // 任意ナンバーディスプレイ候補表示色
                    foreach (var ringtoneColor in responseData[3].Split('/').Select((item, idx) => (item, idx)))
                    {
                        // Position 3 is the 920 response. Each slash-separated item is parsed with
                        // ParseHex<int>(Endian.Little), the counterpart of the ToHex call in the
                        // write builder.
                        ringtoneColors.Add(ringtoneColor.item.ParseHex<int>(Endian.Little));
                        // lampOrders receives 0, 1, 2 and so on, one per ringtone item, so its
                        // length always equals the ringtone color count; three items give [0, 1,
                        // 2].
                        lampOrders.Add(ringtoneColor.idx);
                    }
                    isSucceeded = true;
                }
                else
                {
                    // A count other than four, for example when one command got no reply, is a
                    // failure with ReadWriteFail.
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail },
                    };
                }

                // 返却用
                return new ActionResult(isSucceeded, null)
                {
                    Contents = new { GroupNames = names, LampColors = lampColors, RingtoneColors = ringtoneColors, LampOrders = lampOrders }
                };
            };

        /// <summary>
        /// 個別往復電話帳 書込解析ロジック。(宛先番号)
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteIndividualPhoneBookResponse =
            (responses) =>
            {
                // 応答データがない場合は、読込不可扱い
                if (responses.ToList().Count == 0)
                {
                    return new ActionResult(false, null)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail },
                    };
                }

                // 返却するデータ用の変数
                bool isSucceeded = false;
                List<string> responseData = new List<string>();         // 応答データ

                // 各応答データを解析
                foreach (string response in responses)
                {
                    // Each response must unwrap successfully and carry SDW. Any other mnemonic, an
                    // SDR reply included, ends the check with ReadWriteFail.
                    var (result, mnemonic, data) = response.Unwrap();

                    // 応答データ異常であれば終了
                    if (!result)
                    {
                        return new ActionResult(false, null)
                        {
                            Contents = new { ValidationError = Resources.ReadWriteFail },
                        };
                    }

                    // 応答データ誤りであれば終了
                    if (mnemonic != Mnemonic.SDW)
                    {
                        return new ActionResult(false, null)
                        {
                            Contents = new { ValidationError = Resources.ReadWriteFail },
                        };
                    }

                    // 応答データ抽出
                    responseData.Add(data);

                }

                // Three matches the three commands from the write builder. Any other count returns
                // false with an empty Contents, whereas the read analyzer attaches ReadWriteFail
                // in that case.
                if (responseData.Count == 3)
                {
                    isSucceeded = true;
                }

                // 返却用
                return new ActionResult(isSucceeded, null)
                {
                    // 異常情報はなし
                    Contents = new { }
                };
            };

        /// <summary>
        /// In every table, keys "1" to "3" point to base-class members, and only key "4" uses this
        /// class's lambdas.
        /// </summary>
        public CommandParser1051()
        {

            // 読込
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                                    { "1", MakeReadSourceExtensionNumberCommand },
                                    { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                                    { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                                    { "4", this.MakeReadIndividualPhoneBookCommand },              //個別往復電話帳 読込
            };
            // The command and result tables share keys, so the entry under "4" here is the one
            // that expects the four responses produced by MakeReadIndividualPhoneBookCommand.
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", ParseReadTypeOfTerminalResult },
                { "4", this.AnalyzeReadIndividualPhoneBookResponse },      //個別往復電話帳 読込解析
            };

            //書込
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                                    { "1", MakeReadSourceExtensionNumberCommand },
                                    { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                                    { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                                    { "4", this.MakeWriteIndividualPhoneBookCommand },              //個別往復電話帳 書込
            };
            // The write command table reuses the read builders for keys "1" to "3" and switches
            // only key "4" to writing, whose three responses are checked by the write analyzer.
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", ParseReadTypeOfTerminalResult },
                { "4", this.AnalyzeWriteIndividualPhoneBookResponse },      //個別往復電話帳 書込解析
            };

            //個別往復電話帳_複写
            _copyCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadDestinationExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", this.MakeWriteIndividualPhoneBookCommand },              //個別往復電話帳 書込
            };
            // Copy differs from write only in its command table under key "1", which uses
            // MakeReadDestinationExtensionNumberCommand instead of the source builder. Under key
            // "4" it writes with the same builder and analyzer as the write tables.
            _copyResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                { "1", ParseReadExtensionNumberResult },
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult },
                { "3", ParseReadTypeOfTerminalResult },
                { "4", this.AnalyzeWriteIndividualPhoneBookResponse },
            };
        }
    }
}
