/*
 * Runs command sequences per extension number over a Socket connection. Read sends the read
 * commands for each non-empty extension, and write sends the write commands for each pair of
 * current and new numbers; each extension gets its own results dictionary. A validation error ends
 * the whole request with a failed result, while a business error only stops that extension's
 * sequence. The per-extension results are then condensed into lists with one entry per processed
 * extension. Copy runs one sequence and returns the parser's aggregate. The parser field is
 * replaced at the start of every request.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.PlugIn;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication.Sequencers
{
    class Sequencer2010 : ICommunicationSequencer
    {
        /// <summary>
        /// Set anew by each request, so results added with AddActionResult belong to the parser
        /// created for the current call.
        /// </summary>
        private ICommandParser _commandParser;
        private readonly IUnitConnect _unitConnect;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Sequencer2010()
        {
            _unitConnect = ConnectionFinder.GetConnection(Constant.ConnectorType.Socket);
        }

        public ActionResult ReadRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);

            var commandResult = new List<IDictionary<string, CommandArgs>>();

            var commandParserEnumerator = _commandParser.GetCountOfReadCommand();

            // The position from Select is not used in read; empty entries are skipped and produce
            // no output entry, e.g. ["100", "", "200"] yields two entries.
            foreach (var item in actionArgs?.GetValue<List<string>>(ParameterKey.EXTENSIONNUMBERS_KEY)
                .Select((item, idx) => (item, idx)))
            {
                var extensionNumber = item.item;
                if (string.IsNullOrEmpty(extensionNumber))
                {
                    continue;
                }

                // Fresh per extension, so one extension's responses never reach another
                // extension's commands.
                var commandResults = new Dictionary<string, CommandArgs>();

                // The payload for each sequence is just the single extension number, not the
                // caller's full arguments.
                var commandActionArgs = new ActionArgs(actionArgs.Id, new BaseIn<string>(extensionNumber));

                for (int index = DefaultIndex.COMMAND_INDEX_FIRST; index <= commandParserEnumerator; index++)
                {
                    // 要求部 コマンドパーサーで変換輪
                    var commandRequestBox = _commandParser.ConvertToReadCommand(Convert.ToString(index), commandActionArgs, commandResults);

                    // 要求部 電文を送信
                    IEnumerable<string> recievedMessages = new List<string>();
                    try
                    {
                        recievedMessages = _unitConnect.Request(commandRequestBox);
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    // 応答部　コマンドパーサーで変換
                    var actionResult = _commandParser.ConvertToReadResult(Convert.ToString(index), recievedMessages);

                    // 結果データ保持
                    _commandParser.AddActionResult(actionResult);

                    // 終了判定
                    if (!string.IsNullOrEmpty(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)))
                    {
                        // Results already gathered for earlier extensions are discarded; only the
                        // validation message is returned.
                        return new ActionResult(false, new BaseOut<string>(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)));
                    }

                    var commandArgs = new CommandArgs(true, actionResult.Contents);

                    // Stored before the business-error check so the summary below can find the
                    // error under this command's number.
                    commandResults.Add(index.ToString(), commandArgs);

                    if (!string.IsNullOrEmpty(actionResult?.GetValue<string>(ParameterKey.BUSINESSERROR_KEY)))
                    {
                        break;
                    }
                }
                commandResult.Add(commandResults);
            }

            var extensionNames = new List<string>();
            var businessErrors = new List<string>();
            // Looks up keys "1", "2", … by position, matching the keys written by the loop when
            // command numbering starts at 1. The first entry with a business error gives the pair
            // (error, empty name). Reaching the fourth entry without one gives (empty, name read
            // from the fourth response). A dictionary with fewer than four entries and no business
            // error adds nothing.
            commandResult.ForEach(args =>
            {
                foreach (var item in args.Select((item, idx) => (item, idx)))
                {
                    var index = item.idx + 1;

                    var businesErrorResult = args[index.ToString()]?.GetValue<string>(ParameterKey.BUSINESSERROR_KEY);
                    if (!string.IsNullOrEmpty(businesErrorResult))
                    {
                        businessErrors.Add(businesErrorResult);
                        extensionNames.Add(string.Empty);
                        break;
                    }
                    else if (index == 4)
                    {
                        var extensionName = args[index.ToString()]?.GetValue<string>(ParameterKey.EXTENSIONNAME_KEY);
                        extensionNames.Add(extensionName);
                        businessErrors.Add(string.Empty);
                        break;
                    }
                }
            });
            // Returns the tuple (businessErrors, extensionNames); position i in both lists refers
            // to the same processed extension.
            return new ActionResult(true, new BaseOut<(List<string>, List<string>)>((businessErrors, extensionNames)));
        }

        public ActionResult WriteRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);

            var commandResult = new List<IDictionary<string, CommandArgs>>();

            var commandParserEnumerator = _commandParser.GetCountOfWriteCommand();

            // The two lists are parallel: the new number for extensionNumbers[i] is
            // newExtensionNumbers[i], so the second list needs at least as many entries as the
            // first.
            var extensionNumbers = actionArgs?.GetValue<List<string>>(ParameterKey.EXTENSIONNUMBERS_KEY);
            var newExtensionNumbers = actionArgs?.GetValue<List<string>>(ParameterKey.NEWEXTENSIONNUMBERS_KEY);

            foreach (var item in extensionNumbers
                .Select((item, idx) => (item, idx)))
            {
                var extensionNumber = item.item;
                var newExtensionNumberIndex = item.idx;
                // A pair is sent only when both the current and the new number are non-empty;
                // other pairs produce no output entry.
                if (!string.IsNullOrEmpty(extensionNumber) && !string.IsNullOrEmpty(newExtensionNumbers[newExtensionNumberIndex]))
                {
                    var commandResults = new Dictionary<string, CommandArgs>();

                    // The payload is the tuple (current number, new number).
                    var commandActionArgs = new ActionArgs(actionArgs.Id, new BaseIn<(string, string)>((extensionNumber, newExtensionNumbers[newExtensionNumberIndex])));

                    for (int index = DefaultIndex.COMMAND_INDEX_FIRST; index <= commandParserEnumerator; index++)
                    {
                        // 要求部 コマンドパーサーで変換輪
                        var commandRequestBox = _commandParser.ConvertToWriteCommand(Convert.ToString(index), commandActionArgs, commandResults);

                        // 要求部 電文を送信
                        IEnumerable<string> recievedMessages = new List<string>();
                        try
                        {
                            recievedMessages = _unitConnect.Request(commandRequestBox);                            
                        }
                        catch (Exception)
                        {
                            throw;
                        }

                        // 応答部　コマンドパーサーで変換
                        var actionResult = _commandParser.ConvertToWriteResult(Convert.ToString(index), recievedMessages);

                        // 結果データ保持
                        _commandParser.AddActionResult(actionResult);

                        // 終了判定
                        if (!string.IsNullOrEmpty(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)))
                        {
                            // Ends the whole write, including pairs not yet processed, with a
                            // failed result carrying the message.
                            return new ActionResult(false, new BaseOut<string>(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)));
                        }

                        var commandArgs = new CommandArgs(true, actionResult.Contents);
                        commandResults.Add(index.ToString(), commandArgs);

                        if (!string.IsNullOrEmpty(actionResult?.GetValue<string>(ParameterKey.BUSINESSERROR_KEY)))
                        {
                            break;
                        }
                    }
                    commandResult.Add(commandResults);
                }
            }

            var businessErrors = new List<string>();
            // For each pair, adds the first business error found by position; otherwise, reaching
            // the fourth entry adds an empty string.
            commandResult.ForEach(args =>
            {
                foreach (var item in args.Select((item, idx) => (item, idx)))
                {
                    var index = item.idx + 1;

                    var businessErrorsResult = args[index.ToString()]?.GetValue<string>(ParameterKey.BUSINESSERROR_KEY);
                    if (!string.IsNullOrEmpty(businessErrorsResult))
                    {
                        businessErrors.Add(businessErrorsResult);
                        break;
                    }
                    else if (index == 4)
                    {
                        if (!string.IsNullOrEmpty(businessErrorsResult))
                        {
                            businessErrors.Add(businessErrorsResult);
                        }
                        else
                        {
                            businessErrors.Add(string.Empty);
                        }
                    }
                }
            });
            // The list holds one entry per pair whose sequence produced a business error or
            // reached four commands.
            return new ActionResult(true, new BaseOut<List<string>>((businessErrors)));
        }

        /// <summary>
        /// Runs a single sequence with the caller's arguments; a validation error only stops the
        /// loop, and the aggregate is still returned.
        /// </summary>
        public ActionResult CopyRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);

            var commandParserEnumrator = _commandParser.GetCountOfCopyCommand();

            var commandResults = new Dictionary<string, CommandArgs>();

            for (int index = DefaultIndex.COMMAND_INDEX_FIRST; index <= commandParserEnumrator; index++)
            {
                // 要求部 コマンドパーサーで変換輪
                var commandRequestBox = _commandParser.ConvertToCopyCommand(Convert.ToString(index), actionArgs, commandResults);

                // 要求部 電文を送信
                IEnumerable<string> recievedMessages = new List<string>();
                try
                {
                    recievedMessages = _unitConnect.Request(commandRequestBox);
                }
                catch (Exception)
                {
                    throw;
                }

                // 応答部　コマンドパーサーで変換
                var actionResult = _commandParser.ConvertToCopyResult(Convert.ToString(index), recievedMessages);

                // 結果データ保持
                _commandParser.AddActionResult(actionResult);

                // 終了判定
                if (!string.IsNullOrEmpty(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)))
                {
                    break;
                }

                var commandResult = new CommandArgs(true, actionResult.Contents);

                commandResults.Add(index.ToString(), commandResult);
            }

            return _commandParser.GetAggrecatedActionResult();
        }
    }
}
