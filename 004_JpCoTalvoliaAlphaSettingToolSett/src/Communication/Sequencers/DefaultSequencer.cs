/*
 * Runs a business's read, write or copy as a numbered series of commands over the shared
 * connection. Each method asks CommandParserChanger for the parser matching the action ID. For
 * steps 1 up to the parser's count it has the parser build the command, sends it through
 * IUnitConnect, converts the reply, and hands the result back to the parser to accumulate. Results
 * of completed steps are kept under their step number and passed into the building of later steps.
 * A validation error stops the series early, and the parser's aggregated result is returned.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.PlugIn;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication.Sequencers
{
    internal class DefaultSequencer : ICommunicationSequencer
    {
        /// <summary>
        /// Replaced at the start of every request, so it only holds the parser of the most recent
        /// call.
        /// </summary>
        private ICommandParser _commandParser;
        private readonly IUnitConnect _unitConnect;

        public DefaultSequencer()
        {
            // ConnectionFinder caches its first instance, so this sequencer and every other one
            // share a single connection object.
            _unitConnect = ConnectionFinder.GetConnection(Common.Constants.Constant.ConnectorType.Socket);
        }

        public ActionResult ReadRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);
            // If the count is zero or less the loop does not run, and only the aggregate of an
            // empty series is returned.
            var count = _commandParser.GetCountOfReadCommand();
            IDictionary<string, CommandArgs> commandResults = new Dictionary<string, CommandArgs>();
            for (var i = 1; i <= count; i++)
            {
                // commandResults holds the results of steps 1 to i-1 under keys "1", "2", and so
                // on, which lets a step's command depend on values read by earlier steps.
                var commmands = _commandParser.ConvertToReadCommand(Convert.ToString(i), actionArgs, commandResults);

                IEnumerable<string> received = new List<string>();
                try
                {
                    received = _unitConnect.Request(commmands);
                }
                catch
                {
                    // Connection failures propagate unchanged, and nothing is recorded for the
                    // failing step.
                    throw;
                }

                var result = _commandParser.ConvertToReadResult(Convert.ToString(i), received);
                // The result is added before the validation check, so the aggregate returned after
                // a break still includes the step that failed.
                _commandParser.AddActionResult(result);
                if (!string.IsNullOrEmpty(result.GetValue<string>("ValidationError")))
                {
                    break;
                }

                var commandArgs = new CommandArgs(true)
                {
                    Contents = result.Contents
                };
                // Only steps without a validation error reach this point, so commandResults never
                // holds a failed step.
                commandResults.Add(i.ToString(), commandArgs);
            }

            return _commandParser.GetAggrecatedActionResult();
        }

        public ActionResult WriteRequest(ActionArgs actionArgs)
        {
            // Same flow as ReadRequest, using the parser's write command count and write
            // conversions.
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);
            var count = _commandParser.GetCountOfWriteCommand();
            IDictionary<string, CommandArgs> commandResults = new Dictionary<string, CommandArgs>();
            for (var i = 1; i <= count; i++)
            {
                var commmands = _commandParser.ConvertToWriteCommand(Convert.ToString(i), actionArgs, commandResults);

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

        public ActionResult CopyRequest(ActionArgs actionArgs)
        {
            // Same flow as ReadRequest, using the parser's copy command count and copy
            // conversions.
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);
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
