/*
 * Sets up canned read and write handlers under sequence key "1". Both command builders look up two
 * keys on actionArgs and then return an empty sequence of request boxes. The read result parser
 * ignores the response and returns the fixed pair "101" and "1". The write result parser always
 * reports success.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using static System.Tuple;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser1070 : BaseCommandParser
    {
        public CommandParser1070()
        {
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    // シーケンス1 自分番号の読込
                    "1",
                    (actionArgs, CommandArgs) =>
                    {
                        actionArgs.GetValue("ExtensionNumbers");
                        actionArgs.GetValue("IsUse");

                        // This is empty regardless of what the two lookups above returned, so the
                        // read sequence emits no request boxes.
                        return new List<CommandRequestBox>();
                    }
                }
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    // シーケンス1 自分番号の読込
                    "1",
                    (response) =>
                    {
                        // Both locals start empty and are immediately overwritten. Contents is
                        // therefore always built from ("101", "1"), whatever the response holds.
                        var userdata = "";
                        var returnVal = "";
                        userdata = "101";
                        returnVal = "1";

                        return
                            new ActionResult(true, null)
                            {
                                Contents = Create(userdata, returnVal)
                            };
                    }
                },
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    // シーケンス1 自分番号の設定
                    "1",
                    (actionArgs, CommandArgs) =>
                    {
                        actionArgs.GetValue("ExtensionNumber");
                        actionArgs.GetValue("IsUse");

                        // As in the read builder, the looked-up values do not affect the result:
                        // the sequence is always empty.
                        return new List<CommandRequestBox>();
                    }
                }
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                // 自分番号の設定
                {
                    // シーケンス1 自分番号の設定
                    "1",
                    (response) =>
                    {

                        // There are no checks on the response; success is unconditional.
                        return new ActionResult(true, null);
                    }
                },
            };
        }

    }
}
