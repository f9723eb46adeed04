/*
 * Wraps another sequencer. Read and copy are passed straight to it, while write runs its own loop.
 * That loop takes a parser chosen by the request Id and sends each numbered write command over the
 * Socket connection. Earlier responses are fed into later conversions, and the loop stops at the
 * first validation error. The result is the parser's aggregate of everything added to it.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.PlugIn;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System;
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication.Sequencers
{
    /// <summary>
    /// NX 発着信指定シーケンサ クラス
    /// </summary>
    class Sequencer1080 : ICommunicationSequencer
    {
        /// <summary>
        /// Wrapped sequencer; when it is null, read and copy return null instead of a result.
        /// </summary>
        private readonly ICommunicationSequencer _defaultSequencer;
        private readonly IUnitConnect _unitConnect;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="decoratee">DefaultSequencer</param>
        public Sequencer1080(ICommunicationSequencer decoratee)
        {
            _defaultSequencer = decoratee;

            // Every command in this class goes through the Socket connection, fetched once here and
            // reused for all steps.
            _unitConnect = ConnectionFinder.GetConnection(Constant.ConnectorType.Socket);
        }

        /// <summary>
        /// 読込みシーケンスの実行
        /// </summary>
        /// <param name="actionArgs">動作引数</param>
        /// <returns>動作結果</returns>
        public virtual ActionResult ReadRequest(ActionArgs actionArgs)
        {
            return _defaultSequencer?.ReadRequest(actionArgs);
        }

        /// <summary>
        /// 書込みシーケンスの実行
        /// </summary>
        /// <param name="actionArgs">動作引数</param>
        /// <returns>動作結果</returns>
        public virtual ActionResult WriteRequest(ActionArgs actionArgs)
        {
			// コマンドパーサーの取出し(ID引出し)
			var commandParser = CommandParserChanger.GetCommandParser(actionArgs.Id);

            // コマンド回数取出し
            var commandParserEnumrator = commandParser.GetCountOfWriteCommand();

			// 予備回線 変換要否判定
			if (actionArgs.GetValue<bool?>(ParameterKey.HAS_VALID_LINE_KEY_TYPES_KEY) == false)
			{
				// Only an explicit false drops the last command; a missing (null) or true flag
				// keeps the full count, e.g. a count of 3 sends commands 1 to 2 when false.
				commandParserEnumrator--;
			}

			// Successful responses keyed by command number as text, passed to each later
			// conversion so a command can be built from earlier answers.
			var commandResults = new Dictionary<string, CommandArgs>();

            // The upper bound is inclusive, so the last counted command is sent.
            for (int index = DefaultIndex.COMMAND_INDEX_FIRST; index <= commandParserEnumrator; index++)
            {
                // 要求部 コマンドパーサーで変換輪
                var commandRequestBox = commandParser.ConvertToWriteCommand(Convert.ToString(index), actionArgs, commandResults);

                // 要求部 電文を送信
                IEnumerable<string> recievedMessages = new List<string>();
                try
                {
                    recievedMessages = _unitConnect.Request(commandRequestBox);
                }
                catch (Exception)
                {
                    // Connection failures reach the caller as they are; no aggregate is built for
                    // a failed send.
                    throw;
                }

                // 応答部　コマンドパーサーで変換
                var actionResult = commandParser.ConvertToWriteResult(Convert.ToString(index), recievedMessages);                

                // 結果データ保持
                commandParser.AddActionResult(actionResult);

                // 終了判定
                if (!string.IsNullOrEmpty(actionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)))
                {
                    // The failing result was already added to the parser, so it is part of the
                    // aggregate, but it is not stored for later commands.
                    break;
                }

                var commandResult = new CommandArgs(true, actionResult.Contents);
                commandResults.Add(index.ToString(), commandResult);
            }

            // Built from every result passed to AddActionResult during this request.
            return commandParser.GetAggrecatedActionResult();
        }

        /// <summary>
        /// 複写シーケンスの実行
        /// </summary>
        /// <param name="actionArgs">動作引数</param>
        /// <returns>動作結果</returns>
        public virtual ActionResult CopyRequest(ActionArgs actionArgs)
        {
            return _defaultSequencer?.CopyRequest(actionArgs);
        }
    }
}
