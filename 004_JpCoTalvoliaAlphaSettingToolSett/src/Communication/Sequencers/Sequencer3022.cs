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
    /// <summary>
    /// Reads a fixed set of sixteen items over a Socket connection, and writes or copies with a
    /// single command sequence each.
    /// </summary>
    class Sequencer3022 : ICommunicationSequencer
    {
        /// <summary>
        /// Replaced at the start of each request by the parser chosen from the request Id.
        /// </summary>
        private ICommandParser _commandParser;

        private readonly IUnitConnect _unitConnect;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Sequencer3022()
        {
            _unitConnect = ConnectionFinder.GetConnection(Constant.ConnectorType.Socket);
        }

        public ActionResult ReadRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);

            float timeUnitActionResult = 0;
            // Receives one nine-field tuple per successful read response across all sixteen items,
            // e.g. 2 read commands give 32 tuples.
            var valueTypes = new List<(string, int, int, int, int, int, int, int, int)>();

            //16回ループ
            var loopCount = Enumerable.Range(1001, 16).ToList();

            var commandParserEnumerator = _commandParser.GetCountOfReadCommand();
            // Enumerable.Range(1001, 16) yields 1001 through 1016; each value becomes the sole
            // payload of its own command sequence.
            foreach (var index1 in loopCount)
            {
                // Fresh per item, so responses for one item are not passed to another item's
                // commands.
                var commandResults = new Dictionary<string, CommandArgs>();

                var commandActionArgs = new ActionArgs(actionArgs.Id, new BaseIn<int>(index1));

                for (int index = DefaultIndex.COMMAND_INDEX_FIRST; index <= commandParserEnumerator; index++)
                {

                    // 要求部 コマンドパーサーで変換輪
                    var commandRequestBox = _commandParser.ConvertToReadCommand(Convert.ToString(index), commandActionArgs, commandResults);

                    // 要求部 電文を送信
                    IEnumerable<string> recieveMessages = new List<string>();
                    try
                    {
                        recieveMessages = _unitConnect.Request(commandRequestBox);
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    // 応答部　コマンドパーサーで変換
                    var actionResult = _commandParser.ConvertToReadResult(Convert.ToString(index), recieveMessages);

                    // 結果データ保持
                    _commandParser.AddActionResult(actionResult);

                    // 終了判定
                    if (!string.IsNullOrEmpty(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)))
                    {
                        // Tuples already collected for earlier items are discarded; only the
                        // validation message is returned.
                        return new ActionResult(false, new BaseOut<string>(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)));
                    }

                    var commandArgs = new CommandArgs(true, actionResult.Contents);

                    commandResults.Add(index.ToString(), commandArgs);

                    // Overwritten by every response, so the returned time unit comes from the last
                    // response processed.
                    timeUnitActionResult = actionResult.GetValue<float>(ParameterKey.TIMEUNIT_KEY);

                    // Every response contributes a tuple, in item order then command order.
                    var valueType = actionResult.GetValue<(string, int, int, int, int, int, int, int, int)>(ParameterKey.VALUETYPE_KEY);
                    valueTypes.Add(valueType);

                }
            }
            // Returns the tuple (valueTypes, timeUnit).
            return new ActionResult(true, new BaseOut<(List<(string, int, int, int, int, int, int, int, int)>, float)>((valueTypes, timeUnitActionResult)));
        }

        /// <summary>
        /// One sequence with the caller's arguments; successful responses are keyed by command
        /// number and passed to later conversions.
        /// </summary>
        public ActionResult WriteRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);

            var commandResult = new Dictionary<string, CommandArgs>();

            var commandParserEnumrator = _commandParser.GetCountOfWriteCommand();

            for (int index = DefaultIndex.COMMAND_INDEX_FIRST; index <= commandParserEnumrator; index++)
            {
                // 要求部 コマンドパーサーで変換輪
                var commandRequestBox = _commandParser.ConvertToWriteCommand(Convert.ToString(index), actionArgs, commandResult);

                // 要求部 電文を送信
                IEnumerable<string> recieveMessages = new List<string>();
                try
                {
                    recieveMessages = _unitConnect.Request(commandRequestBox);
                }
                catch (Exception)
                {
                    throw;
                }

                // 応答部　コマンドパーサーで変換
                var actionResult = _commandParser.ConvertToWriteResult(Convert.ToString(index), recieveMessages);

                // 結果データ保持
                _commandParser.AddActionResult(actionResult);

                // 終了判定
                if (!string.IsNullOrEmpty(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)))
                {
                    // The failing result was already added to the parser, so the returned
                    // aggregate includes it.
                    break;
                }

                var commonParamResult = new CommandArgs(true, actionResult.Contents);
                commandResult.Add(index.ToString(), commonParamResult);
            }

            // Built from every result added during this request.
            return _commandParser.GetAggrecatedActionResult();
        }

        /// <summary>
        /// Same loop as write, using the copy conversions and copy command count; a validation
        /// error stops it and the aggregate is still returned.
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
