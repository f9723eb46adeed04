/*
 * Wraps another sequencer, which CommunicationSequenceChanger supplies as a DefaultSequencer, and
 * only changes reads. Outside the "NXL" system type it first runs one query through the parser
 * with ID "8000" to learn RegistCountKind. It then passes the extension number together with that
 * value on to the wrapped sequencer. Writes and copies are forwarded unchanged. If the wrapped
 * sequencer is null, every request returns null.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.PlugIn;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication.Sequencers
{
    /// <summary>
    ///  1052：マイコンシーケンサクラスです。 
    /// </summary>
    internal class Sequencer1052 : ICommunicationSequencer
    {
        /// <summary>
        /// Only set by TmlCmdReadRequest. The wrapped sequencer picks its own parser from the
        /// action ID.
        /// </summary>
        private ICommandParser _commandParser;
        private readonly ICommunicationSequencer _defaultSequencer;
        private readonly IUnitConnect _unitConnect;

        /// <summary>
        /// Compared against the text form of the current system type, so it must match that enum
        /// member's name exactly.
        /// </summary>
        public static readonly string NX_SYSTEM_VERSION = "NXL";
        private static readonly string TLM_COMMAND_PARSERID = "8000";
        private static readonly string SEQUENCE_NUMBER_1 = "1";

        // コンストラクタ
        public Sequencer1052(ICommunicationSequencer decoratee)
        {
            _defaultSequencer = decoratee;
            _unitConnect = ConnectionFinder.GetConnection(Common.Constants.Constant.ConnectorType.Socket);
        }

        /// [ReadRequest]
        public ActionResult ReadRequest(ActionArgs actionArgs)
        {
            // ユニット内線登録数種別
            var registCountKind = 0;
            
            // システム種別の判定
            if (!NX_SYSTEM_VERSION.Equals(Constant.TerminalInfo.CurrentSystemType.ToString()))
            {
                // NX以外は、TML_CMD照会:3の結果をユニット内線登録数種別に設定する。
                var cmdResult = TmlCmdReadRequest(actionArgs);
                // (3) Validation
                if (!string.IsNullOrEmpty(cmdResult.GetValue<string>("ValidationError")))
                {
                    // A validation error from the preliminary query is returned as the whole
                    // result, and the wrapped sequencer is not called.
                    return cmdResult;
                }
                // On the "NXL" system type the query is skipped and RegistCountKind stays 0.
                registCountKind = cmdResult.GetValue<int>("RegistCountKind");
            }

            // The new arguments keep only ExtensionNumber and RegistCountKind. They keep the same
            // ID, so the wrapped sequencer chooses this business's parser and runs its own
            // numbered series.
            var uActionArgs = new ActionArgs(actionArgs.Id)
            {
                Contents = new { ExtensionNumber = actionArgs.GetValue<string>("ExtensionNumber"), RegistCountKind = registCountKind }
            };
            
            return _defaultSequencer?.ReadRequest(uActionArgs);
        }

        /// <summary>
        /// 内線個別照会:3の結果を返却します。
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult TmlCmdReadRequest(ActionArgs actionArgs)
        {
            _commandParser = CommandParserChanger.GetCommandParser(TLM_COMMAND_PARSERID);
            // Sends a single command as sequence "1" with no earlier step results. The result is
            // returned directly and is never added to a parser aggregate.
            var commmands = _commandParser.ConvertToReadCommand(SEQUENCE_NUMBER_1, actionArgs, null);

            IEnumerable<string> received = new List<string>();
            try
            {
                received = _unitConnect.Request(commmands);
            }
            catch
            {
                // Connection failures propagate, so ReadRequest stops before reaching the wrapped
                // sequencer.
                throw;
            }

            var result = _commandParser.ConvertToReadResult(SEQUENCE_NUMBER_1, received);

            return result;
        }

        /// [WriteRequest]
        public ActionResult WriteRequest(ActionArgs actionArgs)
        {
            return _defaultSequencer?.WriteRequest(actionArgs);
        }

        /// [CopyRequest]
        public virtual ActionResult CopyRequest(ActionArgs actionArgs)
        {
            return _defaultSequencer?.CopyRequest(actionArgs);
        }
    }
}
