/*
 * Handles a business whose reads and writes act on a list of extension numbers. For each non-empty
 * number it runs the parser's full command series with arguments holding just that extension. It
 * then condenses each extension's step results into parallel lists for the caller. A validation
 * error in any step ends the whole request at once with a failed result carrying only that error.
 * A business error ends only the current extension's series. Copy runs a single series with the
 * caller's arguments, as the default sequencer does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.PlugIn;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication.Sequencers
{
    internal class Sequencer1010 : ICommunicationSequencer
    {
        private ICommandParser _commandParser;
        private readonly IUnitConnect _unitConnect;

        public Sequencer1010()
        {
            _unitConnect = ConnectionFinder.GetConnection(Common.Constants.Constant.ConnectorType.Socket);
        }

        /// <inheritdoc />
        /// ReadRequest()をオーバーライドする。
        public ActionResult ReadRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);

            // Holds one dictionary per processed extension, in order. Skipped empty numbers add
            // nothing, so positions here and in the output lists follow only the non-empty
            // numbers.
            var tuples = new List<IDictionary<string, CommandArgs>>();

            var count = _commandParser.GetCountOfReadCommand();

            foreach (var id in actionArgs?.GetValue<List<string>>("ExtensionNumbers")
                .Select((item, idx) => (item, idx)))
            {
                var extension = id.item;

                if (string.IsNullOrEmpty(extension))
                {
                    continue;
                }

                // A fresh dictionary per extension, so the earlier steps passed to
                // ConvertToReadCommand belong to this extension only.
                IDictionary<string, CommandArgs> commandResults = new Dictionary<string, CommandArgs>();

                // The parser sees only ExtensionNumber, not the caller's other contents, but the
                // caller's ID is kept.
                var uActionArgs = new ActionArgs(actionArgs.Id)
                {
                    Contents = new { ExtensionNumber = extension }
                };

                for (var i = 1; i <= count; i++)
                {
                    var commmands = _commandParser.ConvertToReadCommand(Convert.ToString(i), uActionArgs, commandResults);

                    IEnumerable<string> received = new List<string>();
                    try
                    {
                        received = _unitConnect.Request(commmands);
                    }
                    catch
                    {
                        throw;
                    }

                    var result = _commandParser.ConvertToReadResult(Convert.ToString(i), received);
                    _commandParser.AddActionResult(result);
                    if (!string.IsNullOrEmpty(result.GetValue<string>("ValidationError")))
                    {
                        // Results of earlier extensions are dropped, and the parser's aggregate is
                        // not used on this path.
                        return new ActionResult(false)
                        {
                            Contents = new { ValidationError = result.GetValue<string>("ValidationError") }
                        };
                    }

                    var commandArgs = new CommandArgs(true)
                    {
                        Contents = result.Contents
                    };
                    // The step is stored before the business-error check, so the condensing pass
                    // below can find the error under its step number.
                    commandResults.Add(i.ToString(), commandArgs);
                    if (!string.IsNullOrEmpty(result?.GetValue<string>("BusinessError")))
                    {
                        break;
                    }
                }

                tuples.Add(commandResults);
            }

            var extensionNames = new List<string>();
            var businessErrors = new List<string>();
            // For each extension it walks the steps in order and looks each one up by its number,
            // which relies on the keys being "1" up to the count of stored steps, as the loop
            // above ensures. Each return leaves the lambda and moves on to the next extension.
            tuples.ForEach(args =>
            {
                foreach (var id in args.Select((item, idx) => (item, idx)))
                {
                    var seq = id.idx + 1;
                    var eroor = args[seq.ToString()]?.GetValue<string>("BusinessError");
                    if (!string.IsNullOrEmpty(eroor))
                    {
                        // The first business error decides the entry: the extension gets that
                        // error and an empty name, which keeps both lists the same length.
                        businessErrors.Add(eroor);
                        extensionNames.Add(string.Empty);
                        return;
                    }

                    // Step 4 carries the extension name. With four clean steps the name comes from
                    // step 4 and the error is "". With an error at step 2, that error is recorded
                    // and the name is "". An extension with fewer than four stored steps and no
                    // business error adds to neither list.
                    if (seq == 4)
                    {
                        var sentName = args[seq.ToString()]?.GetValue<string>("ExtensionName");
                        extensionNames.Add(sentName);
                        businessErrors.Add(string.Empty);
                        return;
                    }
                }
            });

            return new ActionResult(true)
            {
                Contents = new { BusinessErrors = businessErrors, ExtensionNames = extensionNames }
            };
        }


        /// <inheritdoc />
        /// WriteRequest()をオーバーライドする。
        public ActionResult WriteRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);

            var tuples = new List<IDictionary<string, CommandArgs>>();

            var count = _commandParser.GetCountOfWriteCommand();

            // ExtensionNames is indexed by the same position as ExtensionNumbers, including
            // positions of skipped empty numbers, so it must be at least as long.
            var numbers = actionArgs?.GetValue<List<string>>("ExtensionNumbers");
            var names = actionArgs?.GetValue<List<string>>("ExtensionNames");

            foreach (var ids in numbers.Select((item, idx) => (item, idx)))
            {
                var extension = ids.item;
                var idx = ids.idx;
                if (string.IsNullOrEmpty(extension))
                {
                    continue;
                }

                IDictionary<string, CommandArgs> commandResults = new Dictionary<string, CommandArgs>();

                // Unlike the read, the name to write is sent along with the number.
                var uActionArgs = new ActionArgs(actionArgs.Id)
                {
                    Contents = new { ExtensionNumber = extension, ExtensionName = names[idx] }
                };

                for (var i = 1; i <= count; i++)
                {
                    var commmands = _commandParser.ConvertToWriteCommand(Convert.ToString(i), uActionArgs, commandResults);

                    IEnumerable<string> received = new List<string>();
                    try
                    {
                        received = _unitConnect.Request(commmands);
                    }
                    catch
                    {
                        throw;
                    }

                    var result = _commandParser.ConvertToWriteResult(Convert.ToString(i), received);
                    _commandParser.AddActionResult(result);
                    if (!string.IsNullOrEmpty(result?.GetValue<string>("ValidationError")))
                    {
                        // Any extensions already written stay written. Only the validation error
                        // is reported back.
                        return new ActionResult(false)
                        {
                            Contents = new { ValidationError = result.GetValue<string>("ValidationError") }
                        };
                    }

                    var commandArgs = new CommandArgs(true)
                    {
                        Contents = result.Contents
                    };
                    commandResults.Add(i.ToString(), commandArgs);
                    if (!string.IsNullOrEmpty(result?.GetValue<string>("BusinessError")))
                    {
                        break;
                    }
                }

                tuples.Add(commandResults);
            }

            // Writes report only errors. An extension with no business error and fewer than five
            // stored steps adds nothing.
            var businessErrors = new List<string>();
            tuples.ForEach(args =>
            {
                foreach (var id in args.Select((item, idx) => (item, idx)))
                {
                    var seq = id.idx + 1;
                    var error = args[seq.ToString()]?.GetValue<string>("BusinessError");

                    // The first step with a business error decides this extension's entry and ends
                    // its walk.
                    if (!string.IsNullOrEmpty(error))
                    {
                        businessErrors.Add(error);
                        return;
                    }

                    // Reaching step 5 without an earlier error records an empty string. Five clean
                    // steps give "", while an error at step 3 gives that error.
                    if (seq == 5)
                    {
                        if (!string.IsNullOrEmpty(error))
                        {
                            businessErrors.Add(error);
                            return;
                        }

                        businessErrors.Add(string.Empty);
                    }
                }
            });

            return new ActionResult(true)
            {
                Contents = new { BusinessErrors = businessErrors }
            };
        }

        /// <inheritdoc />
        /// CopyRequest()をオーバーライドする。
        public ActionResult CopyRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);
            // Same numbered series as DefaultSequencer.CopyRequest. There is no per-extension
            // split, a validation error only breaks the loop, and the parser's aggregate is
            // returned.
            var count = _commandParser.GetCountOfCopyCommand();
            IDictionary<string, CommandArgs> commandResults = new Dictionary<string, CommandArgs>();
            for (var i = 1; i <= count; i++)
            {
                var commmands = _commandParser.ConvertToCopyCommand(Convert.ToString(i), actionArgs, commandResults);

                IEnumerable<string> received = new List<string>();
                try
                {
                    received = _unitConnect.Request(commmands);
                }
                catch
                {
                    throw;
                }

                var result = _commandParser.ConvertToCopyResult(Convert.ToString(i), received);
                _commandParser.AddActionResult(result);
                if (!string.IsNullOrEmpty(result.GetValue<string>("ValidationError")))
                {
                    break;
                }

                var commandArgs = new CommandArgs(true)
                {
                    Contents = result.Contents
                };
                commandResults.Add(i.ToString(), commandArgs);
            }

            return _commandParser.GetAggrecatedActionResult();
        }
    }
}
