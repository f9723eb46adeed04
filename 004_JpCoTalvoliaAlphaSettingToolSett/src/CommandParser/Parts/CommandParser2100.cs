/*
 * Builds and interprets the two machine-info commands for the firmware check (FCK) and the
 * firmware download (FDL). Each builder returns one request box holding a single command with an
 * empty payload. Each analyzer turns the device replies into an ActionResult and fails with
 * FirmwareCheckError on any mismatch. The constructor registers these delegates in the base class
 * tables by action key, so the read table offers only the check while the write table offers both
 * the check and the download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    internal class CommandParser2100 : BaseCommandParser
    {
        // **************************

        // firmware version check

        // **************************
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadFirmwareCheckCommand = (actionArgs, commandArgs) =>
        {
            // Both arguments are ignored: the result is one box whose only command is FCK wrapped
            // around an empty string, with IgnoreError false.
            var result = new List<CommandRequestBox>();
            result.Add(new CommandRequestBox
            {
                IgnoreError = false,
                Commands = new List<string>
                {
                    "".WrapWith(Mnemonic.FCK)
                }.Container()
            });

            return result;
        };

        // **************************

        // Firmware Download

        // **************************

        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteFirmwareCommand = (actionArgs, commandArgs) =>
        {
            // Same shape as the check builder but with FDL; no firmware data or arguments are
            // placed in the command itself.
            var result = new List<CommandRequestBox>();
            result.Add(new CommandRequestBox
            {
                IgnoreError = false,
                Commands = new List<string>
                {
                    "".WrapWith(Mnemonic.FDL)
                }.Container()
            });

            return result;
        };

        // **************************

        // Analyze

        // **************************
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadFirmwareCheckResponse = (responses) =>
        {
            // An empty reply list fails here, before FirstOrDefault below could hand a null reply
            // to Unwrap.
            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }


            // Only the first reply is examined; any further replies are ignored.
            var (isChecksumRead, mnemonic, data) = responses.FirstOrDefault().Unwrap();

            if (!isChecksumRead)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            if (mnemonic != Mnemonic.FCK)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            // An empty payload fails here because the version fields below are parsed from it.
            if (string.IsNullOrEmpty(data))
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            // The payload is split on commas and each field parsed as a decimal ushort; field 0 is
            // kept in the result, but only fields 1 to 4 are range-checked. Example: data
            // "5,2,3,1,2" gives [5,2,3,1,2], whose fields 1 to 4 are all in range, so it passes.
            var version = data.Unchain(",").Select(x => x.ParseDec<ushort>()).ToList();

            // A field missing from a short reply reads as 0, which the range checks below turn
            // into FirmwareCheckError.
            var revision = version.ElementAtOrDefault(1);
            var variation = version.ElementAtOrDefault(2);
            var variationType = version.ElementAtOrDefault(3);
            var AssemblyType = version.ElementAtOrDefault(4);

            // Accepted ranges are revision 1 to 3, variation 1 to 4, variationType 1 to 3 and
            // AssemblyType 1 to 3; for example, a revision of 4 fails here.
            if (revision < 1 || revision > 3)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            if (variation < 1 || variation > 4)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            if (variationType < 1 || variationType > 3)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            if (AssemblyType < 1 || AssemblyType > 3)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            // On success the whole parsed list, including field 0 and any fields past index 4, is
            // returned as the contents.
            return new ActionResult(true, null)
            {
                Contents = new GenericResult<List<ushort>>(version)
            };

        };

        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteFirmwareResponse = (responses) =>
        {

            if (responses.Count() == 0)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            // Only the first reply's checksum flag and mnemonic matter, and its data is discarded;
            // failures reuse the FirmwareCheckError message, and success carries no contents.
            var (isChecksumRead, mnemonic, _) = responses.FirstOrDefault().Unwrap();

            if (!isChecksumRead)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            if (mnemonic != Mnemonic.FDL)
            {
                return new ActionResult(false, null)
                {
                    Contents = new StringResult(Common.Properties.Resources.FirmwareCheckError)
                };
            }

            return new ActionResult(true, null);
        };

        /// <summary>
        /// Each table maps an action key to a delegate, and each result table holds, under the same
        /// key, the analyzer for the reply to the command built under that key.
        /// </summary>
        public CommandParser2100()
        {
            // read
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // ************************* #2100 MACHINE INFO *************************
                { "1", MakeReadFirmwareCheckCommand }, // Firmware Check for Machine Version

            };

            // read parse
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                // ************************* #2100MACHINE INFO  *************************
                { "1", AnalyzeReadFirmwareCheckResponse }, // FCK,201,V,V,V,V
            };


            // write
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                // ************************* #2100MACHINE INFO  *************************
                { "1", MakeReadFirmwareCheckCommand }, // Firmware Check for Machine Version
                { "2", MakeWriteFirmwareCommand }, // Firmware Download
            };

            // Write key "1" reuses the check builder and analyzer, so a write action under that
            // key only reads the version.
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {

                // ************************* #2100 MACHINE INFO *************************
                { "1", AnalyzeReadFirmwareCheckResponse }, // FCK,201,V,V,V,V
                { "2", AnalyzeWriteFirmwareResponse }, // FDL,V
            };

        }
    }
}
