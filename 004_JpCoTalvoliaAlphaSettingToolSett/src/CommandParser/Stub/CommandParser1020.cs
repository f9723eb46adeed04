/*
 * Registers stub read and write handlers keyed by string identifiers in the four tables inherited
 * from BaseCommandParser. The four read command builders and the single write builder all return
 * empty request lists. Read result parsers "1" to "3" use only the first response line, which must
 * contain no comma, and expose it unchanged as Time, Date or AorP. Parser "4" walks every response
 * line, splits it on commas and collects the third and second fields as integers into Id and Sub.
 * The write result parser reports success without looking at the response.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    class CommandParser1020 : BaseCommandParser
    {
        public CommandParser1020() : base()
        {
            // None of these builders reads its arguments; each call returns a new empty list.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs) =>
                    {
                        var commands = new List<CommandRequestBox>();
                        return commands;
                    }
                },
                {
                    "2", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs) =>
                    {
                        var commands = new List<CommandRequestBox>();
                        return commands;
                    }
                },
                {
                    "3", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs) =>
                    {
                        var commands = new List<CommandRequestBox>();
                        return commands;
                    }
                },
                {
                    "4", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs) =>
                    {
                        var commands = new List<CommandRequestBox>();
                        return commands;
                    }
                },
            };
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1", (IEnumerable<string> response) =>
                    {
                        // FirstOrDefault yields null for an empty response, which becomes a failed
                        // result with no contents instead of an exception; lines after the first
                        // are never read.
                        var firstResponse = response.FirstOrDefault();
                        if (firstResponse == null)
                        {
                            return new ActionResult(false, null);
                        }
                        // Splitting on commas gives exactly one field only when the line has no
                        // comma: "0930" passes and is returned as Time, while "09,30" or "0930,"
                        // gives two fields and fails.
                        var respFields = firstResponse.Split(new char[] { ',' });
                        if (respFields.Length != 1)
                        {
                            return new ActionResult(false, null);
                        }
                        return new ActionResult(true, null) { Contents = new { Time = respFields[0], } };
                    }
                },
                {
                    "2", (IEnumerable<string> response) =>
                    {
                        var firstResponse = response.FirstOrDefault();
                        if (firstResponse == null)
                        {
                            return new ActionResult(false, null);
                        }
                        // Same rule as parser "1": exactly one field, returned unchanged, here as
                        // Date.
                        var respFields = firstResponse.Split(new char[] { ',' });
                        if (respFields.Length != 1)
                        {
                            return new ActionResult(false, null);
                        }
                        return new ActionResult(true, null) { Contents = new { Date = respFields[0], } };
                    }
                },
                {
                    "3", (IEnumerable<string> response) =>
                    {
                        var firstResponse = response.FirstOrDefault();
                        if (firstResponse == null)
                        {
                            return new ActionResult(false, null);
                        }
                        // Same rule as parser "1": exactly one field, returned unchanged, here as
                        // AorP.
                        var respFields = firstResponse.Split(new char[] { ',' });
                        if (respFields.Length != 1)
                        {
                            return new ActionResult(false, null);
                        }
                        return new ActionResult(true, null) { Contents = new { AorP = respFields[0], } };
                    }
                },
                {
                    "4", (IEnumerable<string> response) =>
                    {
                        var Id = new List<int>();
                        var SubId = new List<int>();
                        var firstResponse = response.FirstOrDefault();
                        // Every line must have at least three comma-separated fields; one short
                        // line fails the whole parse and drops the values gathered so far. An
                        // empty response skips the loop and succeeds with two empty lists.
                        foreach (var r in response)
                        {
                            var respFields = r.Split(new char[] { ',' });
                            if (respFields.Length < 3)
                            {
                                return new ActionResult(false, null);
                            }
                            // Field 2 goes to Id and field 1 to Sub, while field 0 and any later
                            // fields are ignored: "x,5,7" adds 7 to Id and 5 to Sub. int.Parse
                            // throws FormatException on a non-numeric field, so such a line raises
                            // an exception rather than returning a failed result.
                            Id.Add(int.Parse(respFields[2]));
                            SubId.Add(int.Parse(respFields[1]));
                        }
                        // Id and Sub stay index-aligned, with one entry per response line.
                        return new ActionResult(true, null) { Contents = new { Id = Id, Sub = SubId, } };
                    }
                },
            };
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1", (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs) =>
                    {
                        var commands = new List<CommandRequestBox>();
                        return commands;
                    }
                },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1", (IEnumerable<string> response) =>
                    {
                        // The write response is not inspected.
                        return new ActionResult(true, null);
                    }
                },
            };
        }
    }
}
