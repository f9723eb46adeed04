/*
 * Registers read and write handlers under key "1". Both command builders fetch ExtensionNumbers
 * and ProcessTypes as strings and return no request boxes. The read parser ignores the response
 * and returns two ten-item string lists. The write parser returns a success result without
 * Contents.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2043 : BaseCommandParser
    {
        public CommandParser2043()
        {
            _readCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {
                        // Both values are fetched with GetValue<string>, so each comes back as a
                        // single string rather than a list.
                        var args = actionArgs.GetValue<string>("ExtensionNumbers");
                        var args1 = actionArgs.GetValue<string>("ProcessTypes");

                        return new List<CommandRequestBox>();
                    }
                }
            };
            _readResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        // Both lists end with ten items. The first five extension numbers are
                        // empty strings and the rest are "101", "17", "32", "201" and "202". At
                        // the same positions processTypes holds 0, 0, 0, 1, 1, 2, 2, 3, 3, 3, so
                        // indexes 3 and 4 have type "1" but an empty extension number.
                        var extensionNumbers = new List<string>();
                        var processTypes = new List<string>();
                        extensionNumbers.Add("");
                        extensionNumbers.Add("");
                        extensionNumbers.Add("");
                        extensionNumbers.Add("");
                        extensionNumbers.Add("");
                        extensionNumbers.Add("101");
                        extensionNumbers.Add("17");
                        extensionNumbers.Add("32");
                        extensionNumbers.Add("201");
                        extensionNumbers.Add("202");
                        processTypes.Add("0");
                        processTypes.Add("0");
                        processTypes.Add("0");
                        processTypes.Add("1");
                        processTypes.Add("1");
                        processTypes.Add("2");
                        processTypes.Add("2");
                        processTypes.Add("3");
                        processTypes.Add("3");
                        processTypes.Add("3");
                        return new ActionResult(true, null)
                        {
                            Contents = new { extensionNumbers, processTypes }
                        };
                    }
                }
            };
            _writeCommandParsers = new Dictionary<string, System.Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", (actionArgs, CommandArgs) =>
                    {
                        // The write builder fetches the same two keys as the read builder.
                        var args = actionArgs.GetValue<string>("ExtensionNumbers");
                        var args1 = actionArgs.GetValue<string>("ProcessTypes");

                        return new List<CommandRequestBox>();
                    }
                }
            };
            _writeResultParsers = new Dictionary<string, System.Func<IEnumerable<string>, ActionResult>>
            {
                { "1", response =>
                    {
                        // No Contents is set, so the caller receives only the success result.
                        return new ActionResult(true, null);
                    }
                }
            };
        }
    }
}
