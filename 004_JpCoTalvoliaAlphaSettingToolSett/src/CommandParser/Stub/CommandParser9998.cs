/*
 * Sends one batch of three wrapped commands for write key "1" and checks every reply for success.
 * The command parser builds a single CommandRequestBox whose commands are each wrapped with a
 * mnemonic and combined through Container. The result parser logs and unwraps each response in
 * turn and fails on the first unsuccessful one. No read dictionaries are assigned here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.BuilderExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Logger;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser9998 : BaseCommandParser
    {
        public CommandParser9998()
        {
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                     "1",
                     ( actionArgs,  CommandArgs) =>
                     {
                         return new List<CommandRequestBox>
                         {
                            new CommandRequestBox()
                            {
                                // IgnoreError is false on this box. The three command strings are
                                // listed in a fixed order, and each is wrapped with its own
                                // Mnemonic value before Container combines them. Reordering these
                                // lines changes the order the batch carries.
                                IgnoreError = false,
                                Commands = Container(new [] {
                                    "(IXCLG2,0)".WrapWith(Mnemonic.IXC_LGO),
                                    "(CUT,1,1,0)".WrapWith(Mnemonic.CUT),
                                    "(LGC,0)".WrapWith(Mnemonic.LGO)
                                })
                            }
                         };
                     }
                },
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1",
                    ( responses) =>
                    {
                        // Each response is logged at debug level before it is checked, so a
                        // failing response also appears in the log.
                        foreach (var response in responses)
                        {
                            Logger.Debug("WriteResultParser:" + response);
                            
                            // Unwrap yields a three-part tuple. Only its first element, the
                            // success flag, is used here.
                            var (success,_,_) = response.Unwrap();

                            // Returns false at the first failure, so later responses are neither
                            // logged nor checked. If every response succeeds, or none arrives, the
                            // result is true.
                            if (!success)
                                return new ActionResult(false);
                        }

                        return new ActionResult(true);
                    }
                }
            };
        }
    }
}
