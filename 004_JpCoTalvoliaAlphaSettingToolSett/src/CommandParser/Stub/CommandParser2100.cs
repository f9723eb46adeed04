/*
 * Handles a firmware value under key "1". Both command delegates fetch Firmware from the
 * ActionArgs and return an empty request list. Both result delegates ignore the response and
 * return a five-byte list. The read and write results share the property name firmware but hold
 * different byte sequences.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2100 : BaseCommandParser
    {

        public CommandParser2100()
        {
            this._readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                  "1",
                  delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                         // Only the Firmware value is fetched; no request box is built from it.
                         actionArgs.GetValue("Firmware");
                        return new List<CommandRequestBox>();
                    }
                }
            };
            this._readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1",
                    delegate (IEnumerable<string> response)
                    {
                        // Each literal is converted to byte at compile time, so a value above 255
                        // in this initializer would not compile.
                        List<byte> firmware = new List<byte> { 1, 1, 3, 0, 1 };
                        // Contents gets one property, firmware, holding the List<byte> itself.
                        var valueTupple = new { firmware };
                        return new ActionResult(true)
                        {
                            Contents = valueTupple
                        };
                    }
                }
            };
            this._writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1",
                    delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                        // Same single fetch as the read command.
                        actionArgs.GetValue("Firmware");
                        return new List<CommandRequestBox>();
                    }
                }
            };
            this._writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1",
                    delegate (IEnumerable<string> response)
                    {
                        // Same length and element type as the read result; the second and third
                        // bytes differ (0 and 1 here, versus 1 and 3 on read).
                        List<byte> firmware = new List<byte> { 1, 0, 1, 0, 1 };
                        var valueTupple = new { firmware };
                        return new ActionResult(true)
                        {
                            Contents = valueTupple
                        };
                    }
                }
            };
        }
    }
}
