/*
 * Builds device commands that read and write a list of process types under code 916, and
 * interprets the replies. The read builder sends a fixed SDR request. The write builder converts
 * each process type with ToIndividualProcessTypeHex and joins the results with '/' into an SDW
 * body. The read analyzer converts each '/'-separated segment back and succeeds only when there
 * are exactly ten, returning them as a single list. Unlike the code-915 entries, no extension
 * number is encoded or decoded. The constructor registers all four delegates under key "1".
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
    /// ローカル個別同時通話
    /// </summary>
    internal class CommandParser2044 : BaseCommandParser
    {
        /// <summary>
        /// ローカル個別同時通話読込コマンド作成
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadIndividualPhoneBookCallRejectionInfCommand = (actionArgs, commandArgs) =>
        {
            // This differs from the code-915 read request only in the code, 916; the address
            // string is the same.
            var readOnlyCmd = Container("1,1-10,1".WrapWith(SDR, 916));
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
        /// ローカル個別同時通話書込コマンド作成
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteIndividualPhoneBookCallRejectionInfCommand = (actionArgs, commandArgs) =>
        {
            // Only ProcessTypes is read; no extension numbers are used here, and the commandArgs
            // parameter is ignored.
            var processTypes = actionArgs.GetValue<List<string>>("ProcessTypes");

            var stringBuilder = new StringBuilder();
            // The index from Select is never used, so the loop simply keeps list order.
            foreach (var (item, idx) in processTypes.Select((item, idx) => (item, idx)))
            {
                // Each item becomes just its converted hex, with no fixed-width padding or trailer
                // added here. For example, ["A","B"] gives hex(A)+"/"+hex(B)+"/" before the
                // trailing slash is trimmed.
                stringBuilder.Append(item.ToIndividualProcessTypeHex());
                stringBuilder.Append("/");
            }

            var processType = stringBuilder.ToString().TrimEnd('/');

            // The same address string used by the read request is joined with the encoded list to
            // form the write body.
            var cmd = $@"{("1,1-10,1", processType).Chain()}";

            var writeOnlyCmd = Container(cmd.WrapWith(SDW, 916));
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
        /// ローカル個別同時通話読込コマンドレスポンス解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadIndividualPhoneBookCallRejectionInfResponse = (responses) =>
        {
            // Each failure returns false with the ReadWriteFail message, so callers cannot tell
            // the failure causes apart.
            if (responses.Count() == 0)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            // Only the first response is unwrapped, and any later ones are ignored.
            var (success1, mnemonic1, body1) = responses.ElementAt(0).Unwrap();
            if (!success1)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            // A successful reply with a mnemonic other than SDR is still rejected.
            if (mnemonic1 != SDR)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            var processTypes = body1.Split('/').ToList();

            var processTypeLst = new List<string>();
            // Each whole segment is passed to ToIndividualProcessType, mirroring the write side,
            // which encodes one value per segment.
            processTypes.ForEach(p =>
            {
                var processType = p.ToIndividualProcessType();

                processTypeLst.Add(processType);
            });

            // Exactly ten segments are required; a body with any other number of '/'-separated
            // parts fails.
            if (processTypeLst.Count != 10)
                return new ActionResult(false)
                {
                    Contents = new SingleValue<string>(Resources.ReadWriteFail)
                };

            // Success carries one list in segment order rather than the pair of lists used for
            // code 915.
            return new ActionResult(true)
            {
                Contents = new ListValue<List<string>>(processTypeLst),
            };
        };

        /// <summary>
        /// ローカル個別同時通話書込コマンドレスポンス解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteIndividualPhoneBookCallRejectionInfResponse = (responses) =>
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

            // Only success and the SDW mnemonic are checked, and the write reply body is
            // discarded.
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
        public CommandParser2044() : base()
        {
            // All four tables use the single key "1", mapping it to this class's read builder,
            // read analyzer, write builder and write analyzer.
            _readCommandParsers = new()
            {
                { "1", MakeReadIndividualPhoneBookCallRejectionInfCommand },
            };

            _readResultParsers = new()
            {
                { "1", AnalyzeReadIndividualPhoneBookCallRejectionInfResponse },
            };

            _writeCommandParsers = new()
            {
                { "1", MakeWriteIndividualPhoneBookCallRejectionInfCommand },
            };

            _writeResultParsers = new()
            {
                { "1", AnalyzeWriteIndividualPhoneBookCallRejectionInfResponse },
            };
        }

    }
}
