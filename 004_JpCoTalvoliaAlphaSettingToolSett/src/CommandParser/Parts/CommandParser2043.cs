/*
 * Builds device commands that read and write a list of process-type and extension-number entries
 * under code 915, and turns the device replies back into results. The read builder sends one fixed
 * SDR request. The write builder encodes each entry from the action arguments into a '/'-separated
 * body and sends it with SDW. The read analyzer decodes each '/'-separated segment and accepts
 * only exactly ten, returning process types and extension numbers as parallel lists. The
 * constructor registers the four delegates in the base class tables under key "1".
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.BuilderExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.Mnemonic;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// ローカル共通同時通話
    /// </summary>
    internal class CommandParser2043 : BaseCommandParser
    {
        /// <summary>
        /// ローカル共通同時通話読込コマンド作成
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadCommonPhoneBookCallRejectionInfCommand = (actionArgs, commandArgs) =>
        {
            // The request carries no data of its own, and the write builder reuses the same
            // address string "1,1-10,1" and code 915.
            var readOnlyCmd = Container("1,1-10,1".WrapWith(SDR, 915));
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false
                    , Commands = readOnlyCmd
                },
            };
        };

        /// <summary>
        /// ローカル共通同時通話書込コマンド作成
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteCommonPhoneBookCallRejectionInfCommand = (actionArgs, commandArgs) =>
        {
            // These are parallel lists: item idx of ExtensionNumbers belongs to item idx of
            // ProcessTypes, so ExtensionNumbers needs at least as many items or the indexer
            // throws.
            var processTypes = actionArgs.GetValue<List<string>>("ProcessTypes");
            var extensionNumbers = actionArgs.GetValue<List<string>>("ExtensionNumbers");

            var stringBuilder = new StringBuilder();
            foreach (var (item, idx) in processTypes.Select((item, idx) => (item, idx)))
            {
                // An empty extension number becomes eight zero digits without calling ToDialHex,
                // so a blank entry still fills its eight-character slot.
                var extensionNumberHex = "00000000";
                if (!extensionNumbers[idx].Equals(string.Empty))
                {
                    extensionNumberHex = extensionNumbers[idx].ToDialHex(8);
                }
                // Each entry is laid out as process-type hex, the eight-character extension field,
                // a fixed "0000" and then '/'. For example, two entries give
                // T1+"00000000"+"0000"+"/"+T2+E2+"0000"+"/" before trimming.
                stringBuilder.Append(item.ToCommonProcessTypeHex());
                stringBuilder.Append(extensionNumberHex);
                stringBuilder.Append("0000");
                stringBuilder.Append("/");
            }

            // TrimEnd drops the separator after the last entry. With no entries the body is an
            // empty string.
            var processType = stringBuilder.ToString().TrimEnd('/');

            var cmd = $@"{("1,1-10,1", processType).Chain()}";

            var writeOnlyCmd = Container(cmd.WrapWith(SDW, 915));
            return new List<CommandRequestBox>
            {
                new CommandRequestBox
                {
                    IgnoreError = false
                    , Commands = writeOnlyCmd
                },
            };
        };

        /// <summary>
        /// ローカル共通同時通話読込コマンドレスポンス解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadCommonPhoneBookCallRejectionInfResponse = (responses) =>
        {
            // Every failure path returns false with the same ReadWriteFail message, whether the
            // reply is missing, unsuccessful or of the wrong kind.
            if (responses.Count() == 0)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            // Only the first response is examined, and any further responses are ignored.
            var (success1, mnemonic1, body1) = responses.ElementAt(0).Unwrap();
            if (!success1)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            if (mnemonic1 != SDR)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            var processtypes1 = body1.Split('/').ToList();

            var processTypeLst = new List<string>();

            var extensionNumberLst = new List<string>();
            processtypes1.ForEach(p =>
            {
                // A segment is read as four characters of process type followed by eight of dial
                // hex. Characters past the twelfth, such as the written "0000", are not read, and
                // a segment shorter than twelve characters makes Substring throw.
                var processType = p.Substring(0, 4).ToCommonProcessType();
                var extensionNumber = p.Substring(4, 8).FromDialHex();

                processTypeLst.Add(processType);
                extensionNumberLst.Add(extensionNumber);
            });

            // Both lists grow together, so this requires exactly ten segments; nine or eleven
            // fail.
            if (processTypeLst.Count != 10 || extensionNumberLst.Count != 10)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            return new ActionResult(true)
            {
                Contents = new ListPairValue<List<string>, List<string>>(processTypeLst, extensionNumberLst),
            };
        };

        /// <summary>
        /// ローカル共通同時通話書込コマンドレスポンス解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteCommonPhoneBookCallRejectionInfResponse = (responses) =>
        {
            if (responses.Count() == 0)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            var (success1, mnemonic1, body1) = responses.ElementAt(0).Unwrap();
            if (!success1)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            // The write reply is checked only for success and the SDW mnemonic. Its body is not
            // read, and the success result has no contents.
            if (mnemonic1 != SDW)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            return new ActionResult(true);
        };

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public CommandParser2043() : base()
        {
            // All four tables use the single key "1", mapping it to this class's read builder,
            // read analyzer, write builder and write analyzer.
            _readCommandParsers = new()
            {
                { "1", MakeReadCommonPhoneBookCallRejectionInfCommand },
            };

            _readResultParsers = new()
            {
                { "1", AnalyzeReadCommonPhoneBookCallRejectionInfResponse },
            };

            _writeCommandParsers = new()
            {
                { "1", MakeWriteCommonPhoneBookCallRejectionInfCommand },
            };

            _writeResultParsers = new()
            {
                { "1", AnalyzeWriteCommonPhoneBookCallRejectionInfResponse },
            };
        }
    }
}
