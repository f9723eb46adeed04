/*
 * Answers read key "1" with a fixed table instead of device data. The read command parser builds
 * no requests, and the read result parser returns sixteen hard-coded rows together with a page
 * count. Both write dictionaries are empty, so no write key is registered. The four dictionaries
 * are inherited fields that the constructor fills, and each one maps a string key to a function.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    internal class CommandParser3022 : BaseCommandParser
    {
        public CommandParser3022()
        {
            // The function returns an empty list, so no command request is built from actionArgs
            // or the command arguments for key "1".
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                     "1",
                     ( actionArgs,  CommandArgs) =>
                     {
                         return new List<CommandRequestBox>();
                     }
                },
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    "1",
                    ( response) =>
                    {
                        // Each tuple holds a name and eight integers. In every row the last six
                        // integers are 1000. The second and third integers rise together by one
                        // per row: the first row has 1001 and 1051 and the sixteenth has 1016 and
                        // 1066, so the gap between them is always 50.
                        var Data = new List<(string countryname, int sPEnablePort, int sPStartPort, int dPMR_CH, int dPMR_BW, int dPMR_TE, int dPMR_TI, int step, int frequency)>
                        {
                            ("アメリカ１", 1001, 1051, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アメリカ２", 1002, 1052, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アメリカ３", 1003, 1053, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アメリカ４", 1004, 1054, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アフリカ１", 1005, 1055, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アフリカ２", 1006, 1056, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("ヨーロッパ１", 1007, 1057, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("ヨーロッパ２", 1008, 1058, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("ヨーロッパ３", 1009, 1059, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("オセアニア１", 1010, 1060, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("オセアニア２", 1011, 1061, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アジア１", 1012, 1062, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アジア２", 1013, 1063, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アジア３", 1014, 1064, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アジア４", 1015, 1065, 1000, 1000, 1000, 1000, 1000, 1000),
                            ("アジア５", 1016, 1066, 1000, 1000, 1000, 1000, 1000, 1000),
                        };
                        // PageCount is fixed at 10 and is not derived from the number of rows (16)
                        // or from the response.
                        int PageCount = 10;
                        // Each line is split on commas. Split returns at least one element, so
                        // every non-null line passes this check. An empty response skips the loop
                        // entirely and still succeeds.
                        foreach (var line in response)
                        {
                            var parameter = line.Split(',');
                            if (parameter.Length < 1)
                                return new ActionResult(false);
                        }

                        // The anonymous object takes its property names, Data and PageCount, from
                        // the local names, so renaming either local changes what a reader of
                        // Contents sees. The same list comes back whatever the response lines
                        // contain.
                        return new ActionResult(true)
                        {
                            Contents = new { Data, PageCount }
                        };
                    }
                }
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
            };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
            };
        }
    }
}
