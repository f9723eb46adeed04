/*
 * Builds device requests and interprets their replies for an extension's internal key settings,
 * organised as numbered read and write steps. The constructor fills four tables inherited from
 * BaseCommandParser: read request makers, read reply analyzers, write request makers and write
 * reply analyzers. Each maker and its analyzer share a step key. Read step "1" turns the given
 * extension number into TEN, step "2" checks the dial section number, step "3" does nothing, and
 * step "4" uses step 1's TEN to read the auto-call key. The write steps send the home-position
 * display request and then the auto-call key with its display flag.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using System.Collections.Generic;
using System.Linq;
using CommandArgs = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto.CommandArgs;
using CommandRequestBox = Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto.CommandRequestBox;
using Endian = Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.Endian;
using Resources = Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties.Resources;
using static System.Linq.Enumerable;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.BuilderExtension;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    using Dto = Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

    /// <summary>
    /// ボタン「保存」－「拡張番号-内線キー」のパーサー
    /// </summary>
    internal class CommandParser1140 : BaseCommandParser
    {
        /// <summary>
        /// 内線番号読込のパーサー
        /// </summary>
        private readonly System.Func<Dto.ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadTenNumberCommand = (actionArgs, commandArgs) =>
        {
            // The extension number comes from the action arguments under "ExtensionNumber", not
            // from an earlier step. It is converted by ToDialExHex with the fixed argument shown,
            // paired with "4,1", chained with commas and wrapped as an SDR request with 401.
            var extensionNumber = actionArgs.GetValue<string>("ExtensionNumber");

            // Exactly one request box is returned, so this step's analyzer expects its reply as
            // the first response.
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    Commands = Container(
                        // SDR 229:内線番号
                        // ※通信データ仕様書参照
                        (extensionNumber.ToDialExHex(-2147483648), "4,1")
                        .Chain(",")
                        .WrapWith(Mnemonic.SDR, 401))
                }
            };
        };

        /// <summary>
        /// ダイヤル部番読込のパーサー
        /// </summary>
        private readonly System.Func<Dto.ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadDialSectionNumberCommand = (actionArgs, commandArgs) =>
        {
            // Same shape as step 1, with the same converted extension number and 401; only the
            // "2,1" field differs, so both reads address the same extension.
            var extensionNumber = actionArgs.GetValue<string>("ExtensionNumber");

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    Commands = Container(
                        // SDR 104:ダイヤル部番
                        // ※通信データ仕様書参照
                        (extensionNumber.ToDialExHex(-2147483648), "2,1")
                        .Chain(",")
                        .WrapWith(Mnemonic.SDR, 401))
                }
            };
        };

        /// <summary>
        /// 自動発信キー読込のパーサー
        /// </summary>
        private readonly System.Func<Dto.ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadAutoCallKeyCommand = (actionArgs, commandArgs) =>
        {
            // Takes TEN from the results of read step "1", so this step works only after step 1
            // succeeded and its Contents were stored under key "1". A missing entry makes the
            // dictionary indexer fail rather than return null.
            var key1 = commandArgs["1"].GetValue("TEN");

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // Sends "4,30" followed by the TEN value under SDR with 841. The write step
                    // uses the same prefix and code with SDW.
                    Commands = Container(
                        // SDR 419:内線キー
                        // ※通信データ仕様書参照
                        ("4,30", key1)
                        .Chain(",")
                        .WrapWith(Mnemonic.SDR, 841))
                }
            };
        };

        /// <summary>
        /// ホームポジション表示に必須の設定読込のパーサー
        /// </summary>
        private readonly System.Func<Dto.ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeDirectReadWebSettingCommand = (actionArgs, commandArgs) =>
        {
            // Reads "TEN" from the action arguments, unlike the read steps that use
            // "ExtensionNumber". It sits in the write table but sends an SDR request with 811, and
            // its reply is accepted unchecked.
            var extensionNumber = actionArgs.GetValue<string>("TEN");

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    Commands = Container(
                        // SDR 13:無通話時の電話機表示
                        // ※通信データ仕様書参照
                        (188, 1, extensionNumber)
                        .Chain(",")
                        .WrapWith(Mnemonic.SDR, 811))
                }
            };
        };

        /// <summary>
        /// 自動発信キー書込のパーサー
        /// </summary>
        private readonly System.Func<Dto.ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteAutoCallKeyCommand = (actionArgs, commandArgs) =>
        {
            var extensionNumber = actionArgs.GetValue<string>("TEN");
            // The boolean DisplayFlg becomes a two-character field: true gives "01" and false
            // gives "00". This matches the "01" that the read analyzer treats as auto-call.
            var displayFlg = actionArgs.GetValue<bool>("DisplayFlg") ? "01" : "00";

            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    // For example, TEN "201" with DisplayFlg true chains the fields "4,30", "201"
                    // and "01" with commas under SDW 841.
                    Commands = Container(
                        // SDW 419:自動発信キー
                        // ※通信データ仕様書参照
                        ("4,30", extensionNumber, displayFlg)
                        .Chain(",")
                        .WrapWith(Mnemonic.SDW, 841))
                }
            };
        };

        /// <summary>
        /// 何も送信しないコマンドを作成する
        /// </summary>
        private readonly System.Func<Dto.ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeNothingCommand = (actionArgs, commandArgs) =>
            Empty<CommandRequestBox>();

        /// <summary>
        /// 応答を確認せずに成功を返す
        /// </summary>
        private readonly System.Func<IEnumerable<string>, Dto.ActionResult> AnalyzeNothingResponse = (responses) =>
            new Dto.ActionResult(true, null);

        /// <summary>
        /// 読込内線番号を分析して、分析結果を取得する
        /// </summary>
        private readonly System.Func<IEnumerable<string>, Dto.ActionResult> AnalyzeReadTenNumberResponse = (responses) =>
        {
            // An empty reply list fails before FirstOrDefault, so the deconstruction below never
            // works on a default value. Only the first reply is examined; any extra ones are
            // ignored.
            if (responses.Count() == 0)
            {
                // 未取得ならエラー
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            // Unwrap yields a usable flag, the reply's mnemonic and the payload text.
            var (canUse, mnemonic, response) = responses.FirstOrDefault().Unwrap();

            if (!canUse)
            {
                // An unusable reply here gets its own message instead of the generic read/write
                // failure; no other analyzer in this class does so.
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ExtensionNumberIsNothing } };
            }

            // The reply must carry SDR, the mnemonic the step 1 request used.
            if (mnemonic != Mnemonic.SDR)
            {
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            // A null or empty payload fails before parsing. Otherwise, if the payload holds the
            // bytes E8 03 00 00, little-endian order gives 0x3E8, so TEN becomes "1000".
            if (string.IsNullOrEmpty(response))
            {
                // 未取得ならエラー
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            // 取得内線番号
            var ExtensionNumber = response.ParseHex<int>(Endian.Little).ToString();

            // The auto-call key read (step "4") and the write read this value as TEN. The reply is
            // parsed little-endian and returned as decimal text.
            return new Dto.ActionResult(true, null) { Contents = new { TEN = ExtensionNumber } };
        };

        /// <summary>
        /// 読込ダイヤル部番を分析して、分析結果を取得する
        /// </summary>
        private readonly System.Func<IEnumerable<string>, Dto.ActionResult> AnalyzeReadDialSectionNumberResponse = (responses) =>
        {
            // As in the other analyzers, an empty list fails first, and only the first reply is
            // used after that.
            if (responses.Count() == 0)
            {
                // 未取得ならエラー
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            var (canUse, mnemonic, response) = responses.FirstOrDefault().Unwrap();

            if (!canUse)
            {
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            if (mnemonic != Mnemonic.SDR)
            {
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            // 取得ダイヤル部番
            var DialSectionNumber = response.ParseHex<uint>(Endian.Big);

            // 内線番号が内線特番ならエラー
            if (!DialSectionNumber.IsBasicExtensionNumber())
            {
                // Any dial section number that IsBasicExtensionNumber rejects stops the read with
                // the reserved-number message. The payload is parsed big-endian as unsigned,
                // unlike step 1's little-endian signed parse.
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ExtensionNumberIsReservedNumber } };
            }

            // Success carries no Contents, so this step only gates the sequence and passes nothing
            // to later steps.
            return new Dto.ActionResult(true, null);
        };

        /// <summary>
        /// 読込自動発信キーを分析して、分析結果を取得する
        /// </summary>
        private readonly System.Func<IEnumerable<string>, Dto.ActionResult> AnalyzeReadAutoCallKeyResponse = (responses) =>
        {
            if (responses.Count() == 0)
            {
                // 未取得ならエラー
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            var (canUse, mnemonic, response) = responses.FirstOrDefault().Unwrap();

            if (!canUse)
            {
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            if (mnemonic != Mnemonic.SDR)
            {
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            // 取得値「01」のみ「自動発信」である
            var result = false;
            // Any other payload, including "00" or an empty string, leaves result false.
            if (response == "01")
            {
                result = true;
            }

            // canUse is always true here because the false case returned earlier. A reply that
            // reaches this line therefore always succeeds, and only IsAutoCall varies.
            return new Dto.ActionResult(canUse, null) { Contents = new { IsAutoCall = result } };
        };

        /// <summary>
        /// 書込自動発信を分析して、分析結果を取得する
        /// </summary>
        private readonly System.Func<IEnumerable<string>, Dto.ActionResult> AnalyzeWriteAutoCallKeyResponse = (responses) =>
        {
            if (responses.Count() == 0)
            {
                // 未取得ならエラー
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            // The payload of a write reply is discarded; success depends only on the usable flag
            // and the SDW mnemonic.
            var (canUse, mnemonic, _) = responses.FirstOrDefault().Unwrap();

            if (!canUse)
            {
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            if (mnemonic != Mnemonic.SDW)
            {
                return new Dto.ActionResult(false, null) { Contents = new { ValidationError = Resources.ReadWriteFail } };
            }

            return new Dto.ActionResult(true, null);
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser1140()
        {
            // The read keys "1" to "4" must match those in _readResultParsers so each request has
            // an analyzer for its reply. Step "4" relies on the TEN produced under key "1".
            _readCommandParsers = new Dictionary<string, System.Func<Dto.ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // 内線番号
                { "1", MakeReadTenNumberCommand },

                // ダイヤル部番
                { "2", MakeReadDialSectionNumberCommand },

                // ホームポジション表示
                // ※動作テーブルでは実行しないが、読込完了時に実行する
                { "3", MakeNothingCommand },

                // 自動発信キー
                { "4", MakeReadAutoCallKeyCommand },
            };

            // Step "3" pairs a maker that sends nothing with an analyzer that reports success
            // without looking at the replies, so that step always passes.
            _readResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, Dto.ActionResult>>
            {
                // 内線番号
                { "1", AnalyzeReadTenNumberResponse },

                // ダイヤル部番
                { "2", AnalyzeReadDialSectionNumberResponse },

                // ホームポジション表示
                // ※動作テーブルでは実行しないが、読込完了時に実行する
                // Input/Labelが読込をしないので、直接書き込んでいる。
                // 表示だけは書き込み後に変わるので、そのままだと読込の意味がない。
                // なので何もしてない処理を実行する
                { "3", AnalyzeNothingResponse },

                // 自動発信キー
                { "4", AnalyzeReadAutoCallKeyResponse },
            };

            // The write keys start again at "1" and are independent of the read keys. Step "1"
            // here sends the home-position display request, and step "2" writes the auto-call key.
            _writeCommandParsers = new Dictionary<string, System.Func<Dto.ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // ホームポジション表示
                { "1", MakeDirectReadWebSettingCommand },

                // 自動発信キー
                { "2", MakeWriteAutoCallKeyCommand },
            };

            // Write step "1" accepts any reply through AnalyzeNothingResponse, so only step "2"
            // can make a write fail.
            _writeResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, Dto.ActionResult>>
            {
                // ホームポジション表示
                { "1", AnalyzeNothingResponse },

                // 自動発信キー
                { "2", AnalyzeWriteAutoCallKeyResponse },
            };
        }
    }
}
