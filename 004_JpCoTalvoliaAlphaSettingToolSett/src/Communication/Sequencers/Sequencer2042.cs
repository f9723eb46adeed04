/*
 * Wraps another sequencer, adding a step before read; write and copy are passed straight to the
 * wrapped one. On any system type other than "NXL", read first sends one command through parser
 * "8000" to obtain a registration count kind. It stops early on a validation error. The wrapped
 * read then receives arguments carrying that kind, or 0 on NXL, with the same Id.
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
    /// ユーザ別詳細設定 シーケンサ クラス
    /// </summary>
    class Sequencer2042 : ICommunicationSequencer
    {
        /// <summary>
        /// Set only by TmlCmdReadRequest.
        /// </summary>
        private ICommandParser _commandParser;

		private readonly ICommunicationSequencer _defaultSequencer;
        private readonly IUnitConnect _unitConnect;

        // TLMコマンドパーサーID
        private static readonly string TLM_COMMAND_PARSERID = "8000";

        // シーケンス番号
        private static readonly string SEQUENCE_NUMBER_1 = "1";

        // NXシステム版数
        public static readonly string NX_SYSTEM_VERSION = "NXL";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="decoratee">DefaultSequencer</param>
		public Sequencer2042(ICommunicationSequencer decoratee)
        {
            _defaultSequencer = decoratee;

            _unitConnect = ConnectionFinder.GetConnection(Constant.ConnectorType.Socket);
		}

		/// <summary>
		/// 読込みシーケンスの実行
		/// </summary>
		/// <param name="actionArgs">動作引数</param>
		/// <returns>動作結果</returns>
		public ActionResult ReadRequest(ActionArgs actionArgs)
		{
            // Stays 0 when the current system type is "NXL" and the preliminary command is
            // skipped.
            var registCountKind = 0;

            //NXL以外の場合
            if (!NX_SYSTEM_VERSION.Equals(Constant.TerminalInfo.CurrentSystemType.ToString()))
            {
                // TMLコマンド送受信
                var registKindActionResult = TmlCmdReadRequest(actionArgs);
                if (!string.IsNullOrEmpty(registKindActionResult.GetValue<string>(ParameterKey.VALIDATION_ERROR_KEY)))
                {
                    // The wrapped sequencer is not called; the caller receives the preliminary
                    // command's result with its validation error.
                    return registKindActionResult;
                }

                // 登録数区分
                registCountKind = registKindActionResult.GetValue<int>(ParameterKey.REGIST_COUNT_KIND_KEY);
            }

            // コマンド送受信
            var actionArgsEx = new ActionArgs(actionArgs.Id, new BaseIn<int>(registCountKind));

            // The wrapped read gets the original Id but a payload holding only the count kind; it
            // returns null when there is no wrapped sequencer.
            return _defaultSequencer?.ReadRequest(actionArgsEx);
        }

        /// <summary>
        /// TMLコマンド送受信
        /// </summary>
        /// <param name="actionArgs"></param>
        /// <returns>登録数区分</returns>
        public ActionResult TmlCmdReadRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(TLM_COMMAND_PARSERID);

            // 要求部 コマンドパーサーで変換輪
            var commandRequestBox = _commandParser.ConvertToReadCommand(SEQUENCE_NUMBER_1, actionArgs, null);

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
            return _commandParser.ConvertToReadResult(SEQUENCE_NUMBER_1, recievedMessages);
        }
        /// <summary>
        /// 書込みシーケンスの実行
        /// </summary>
        /// <param name="actionArgs">動作引数</param>
        /// <returns>動作結果</returns>
        public ActionResult WriteRequest(ActionArgs actionArgs)
        {
            // コマンド送受信
            return _defaultSequencer?.WriteRequest(actionArgs);
        }

        /// <summary>
        /// 複写シーケンスの実行
        /// </summary>
        /// <param name="actionArgs">動作引数</param>
        /// <returns>動作結果</returns>
        public virtual ActionResult CopyRequest(ActionArgs actionArgs)
        {
            // Passed through unchanged; null when no wrapped sequencer was given.
            return _defaultSequencer?.CopyRequest(actionArgs);
        }
    }
}
