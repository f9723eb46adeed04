/*
 * Fills the four parser tables inherited from BaseCommandParser with one entry each, keyed "1",
 * for reading and writing calendar settings. The command delegates fetch the five Cal values from
 * the ActionArgs by name and then return an empty request list. The result delegates take no data
 * from the response: they build one-element integer lists from constants and wrap them in an
 * ActionResult. The read and write results differ only in their constants.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser2050 : BaseCommandParser
    {
        public CommandParser2050()
        {
            // Read command table with a single entry keyed "1"; the values are fetched in a fixed
            // order (year, day, display, hour, minute), and a new empty List comes back, so no
            // CommandRequestBox is produced.
            this._readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1",
                    delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                        actionArgs.GetValue("CalYear");
                        actionArgs.GetValue("CalDay");
                        actionArgs.GetValue("CalDisplay");
                        actionArgs.GetValue("CalHour");
                        actionArgs.GetValue("CalMin");
                        return new List<CommandRequestBox>();
                    }
                }
            };
            // The response argument is never enumerated, so the same result comes back whatever
            // lines are passed, including an empty or null sequence.
            this._readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1",
                    delegate (IEnumerable<string> response)
                    {
                        List<int> boxCalYear = new List<int>();
                        List<int> boxCalDay = new List<int>();
                        List<int> boxCalHour = new List<int>();
                        List<int> boxCalMin = new List<int>();
                        List<int> boxCalDisplay = new List<int>();
                        List<int> boxNumber = new List<int>();
                        // Each list gets exactly one constant; in decimal the year is 86, the
                        // display 19 and the number 55.
                        boxCalYear.Add(0x56);
                        boxCalDay.Add(5);
                        boxCalHour.Add(14);
                        boxCalMin.Add(1);
                        boxCalDisplay.Add(0x13);
                        boxNumber.Add(0x37);
                        // The anonymous type takes its property names from the locals, so renaming
                        // a local renames the property that appears in Contents.
                        var valueTupple = new { boxCalYear, boxCalDay, boxCalHour, boxCalMin, boxCalDisplay, boxNumber };
                        return new ActionResult(true)
                        {
                            Contents = valueTupple
                        };
                    }
                }
            };
            // Mirrors the read command: same key, same five names fetched, same empty request
            // list.
            this._writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {
                    "1",
                    delegate (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)
                    {
                        actionArgs.GetValue("CalYear");
                        actionArgs.GetValue("CalDay");
                        actionArgs.GetValue("CalDisplay");
                        actionArgs.GetValue("CalHour");
                        actionArgs.GetValue("CalMin");
                        return new List<CommandRequestBox>();
                    }
                }
            };
            // Builds the same six-list shape as the read result, so Contents has identical
            // property names, but with different constants.
            this._writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {
                    "1",
                    delegate (IEnumerable<string> response)
                    {
                        List<int> boxCalYear = new List<int>();
                        List<int> boxCalDay = new List<int>();
                        List<int> boxCalHour = new List<int>();
                        List<int> boxCalMin = new List<int>();
                        List<int> boxCalDisplay = new List<int>();
                        List<int> boxNumber = new List<int>();
                        // In decimal the write result carries year 87, minute 2, display 20 and
                        // number 10, while day 5 and hour 14 match the read result.
                        boxCalYear.Add(0x57);
                        boxCalDay.Add(5);
                        boxCalHour.Add(14);
                        boxCalMin.Add(2);
                        boxCalDisplay.Add(20);
                        boxNumber.Add(10);
                        var valueTupple = new { boxCalYear, boxCalDay, boxCalHour, boxCalMin, boxCalDisplay, boxNumber };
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
