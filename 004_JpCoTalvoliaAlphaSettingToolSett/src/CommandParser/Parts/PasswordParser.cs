/*
 * Defines four command parsers that fill the write-command and write-result tables inherited from
 * BaseCommandParser, each under the key "1". On the way out, a command lambda reads string values
 * from ActionArgs, passes a tuple of them through Chain(",") and WrapWith with a mnemonic, and
 * puts the result into a single CommandRequestBox with IgnoreError set to false. On the way back,
 * the matching result lambda looks only at the first response string, unwraps it and turns it into
 * an ActionResult. CommandParser4040, CommandParser4020 and CommandParser4010 build identical SPW
 * requests from an old and a new password, while CommandParser4030 builds a PWI request from one
 * password.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.BuilderExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.CollectionExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;


namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    class CommandParser4040 : BaseCommandParser
    {
        public CommandParser4040()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>() {
                { "1", (actionArgs, CommandArgs) => {
                    var old_pw = actionArgs.GetValue<string>("OldPassword");
                    var new_pw = actionArgs.GetValue<string>("NewPassword");
                    // The list always holds exactly one request box, so each call sends one
                    // command.
                    var cmdClnt = new List<CommandRequestBox>();
                    cmdClnt.Add(new CommandRequestBox { IgnoreError = false,
                        Commands = Container((old_pw, new_pw).Chain(",").WrapWith(Mnemonic.SPW))
                    });
                    return cmdClnt;
                } },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>() {
                { "1", (responses) => {
                    // An empty response list gives a failed result carrying the ReadWriteFail
                    // resource text, which also keeps ElementAt(0) below from running on an empty
                    // list.
                    if (responses.ToList().Count == 0){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }

                    // Only the first response is unwrapped and any further responses are ignored;
                    // its first tuple element acts as a success flag, so false fails the action.
                    var (ignoreError, commandType, errorMessage) = responses.ToList().ElementAt(0).Unwrap();
                    if (!ignoreError){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }

                    // A reply whose command type is not SPW also fails, so a reply to some other
                    // command cannot be taken as the answer to this one.
                    if (commandType != Mnemonic.SPW){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }
                    // Both checks have passed here, so ignoreError is true and the result reports
                    // success with a null second argument and no Contents.
                    return new ActionResult(ignoreError, null);
                } },
            };
        }
    }
    /// <summary>
    /// Differs from the SPW parsers in both directions: it sends PWI with a single password and
    /// expects a PWI reply.
    /// </summary>
    class CommandParser4030 : BaseCommandParser
    {
        public CommandParser4030()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>() {
                { "1", (actionArgs, CommandArgs) => {
                    // Only CurrentPassword is read, and it is paired with the constant 1 in the
                    // tuple (pw, 1) that goes through Chain(",") before WrapWith adds PWI.
                    var pw = actionArgs.GetValue<string>("CurrentPassword");
                    var cmdClnt = new List<CommandRequestBox>();
                    cmdClnt.Add(new CommandRequestBox { IgnoreError = false,
                        Commands = Container((pw, 1).Chain(",").WrapWith(Mnemonic.PWI))
                    });
                    return cmdClnt;
                } },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>() {
                { "1", (responses) => {
                    // As in the SPW parsers, no responses at all yields the ReadWriteFail failure.
                    if (responses.ToList().Count == 0){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }

                    var (ignoreError, commandType, errorMessage) = responses.ToList().ElementAt(0).Unwrap();
                    if (!ignoreError){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }

                    // The reply must carry the PWI command type; an SPW reply here is rejected.
                    if (commandType != Mnemonic.PWI){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }
                    return new ActionResult(ignoreError, null);
                } },
            };
        }
    }

    /// <summary>
    /// Same request and reply handling as CommandParser4040: one SPW request built from OldPassword
    /// and NewPassword, checked against the first reply only.
    /// </summary>
    class CommandParser4020 : BaseCommandParser
    {
        public CommandParser4020()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>() {
                { "1", (actionArgs, CommandArgs) => {
                    var old_pw = actionArgs.GetValue<string>("OldPassword");
                    var new_pw = actionArgs.GetValue<string>("NewPassword");
                    var cmdClnt = new List<CommandRequestBox>();
                    cmdClnt.Add(new CommandRequestBox { IgnoreError = false,
                        Commands = Container((old_pw, new_pw).Chain(",").WrapWith(Mnemonic.SPW))
                    });
                    return cmdClnt;
                } },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>() {
                { "1", (responses) => {
                    if (responses.ToList().Count == 0){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }

                    // A false first element or a non-SPW command type each give the same
                    // ReadWriteFail failure, so the caller cannot tell the two cases apart from
                    // the result.
                    var (ignoreError, commandType, errorMessage) = responses.ToList().ElementAt(0).Unwrap();
                    if (!ignoreError){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }

                    if (commandType != Mnemonic.SPW){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }
                    return new ActionResult(ignoreError, null);
                } },
            };
        }
    }

    /// <summary>
    /// Same request and reply handling as CommandParser4040 and CommandParser4020, registered under
    /// the same key "1".
    /// </summary>
    class CommandParser4010 : BaseCommandParser
    {
        public CommandParser4010()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>() {
                { "1", (actionArgs, CommandArgs) => {
                    var old_pw = actionArgs.GetValue<string>("OldPassword");
                    var new_pw = actionArgs.GetValue<string>("NewPassword");
                    var cmdClnt = new List<CommandRequestBox>();
                    cmdClnt.Add(new CommandRequestBox { IgnoreError = false,
                        Commands = Container((old_pw, new_pw).Chain(",").WrapWith(Mnemonic.SPW))
                    });
                    return cmdClnt;
                } },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>() {
                { "1", (responses) => {
                    // Empty responses, a false flag and a wrong command type all map to one
                    // ReadWriteFail result; only a first reply that passes both checks succeeds.
                    if (responses.ToList().Count == 0){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }

                    var (ignoreError, commandType, errorMessage) = responses.ToList().ElementAt(0).Unwrap();
                    if (!ignoreError){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }

                    if (commandType != Mnemonic.SPW){
                        return new ActionResult(false, null){Contents = new Optional<string>(Resources.ReadWriteFail)};
                    }
                    return new ActionResult(ignoreError, null);
                } },
            };
        }
    }

}
