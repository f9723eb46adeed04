/*
 * View model for screen "1130": a read sends ExtensionNumber and Password, and when the result has
 * contents it replaces the extension list, the four terminal lists, Message, IsList and TEN. A
 * write sends ExtensionNumbers and TEN back exactly as read, together with the destination lists,
 * Message and IsList; Password and the two send-possible lists are not written. Both go through
 * the base class's Request, which decides the returned bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts {
    /// <summary>
    /// インスタントメッセージ設定画面のViewModelです（ID "1130"）。
    /// </summary>
    internal class ViewModel1130 : BaseViewModel {
        #region Property
        public string ExtensionNumber { get; set; }
        public string Password { get; set; }
        public string Message { get; set; }
        public bool IsList { get; set; }
        public List<string> SendPossibleTerminal { get; set; }
        public List<string> DestinationTerminal { get; set; }
        public List<string> SendPossibleTerminalGroup { get; set; }
        public List<string> DestinationTerminalGroup { get; set; }
        /// <summary>
        /// 読込で得た576件の内線番号一覧。書込で送信先のTENを求めるため、そのまま送り返す。
        /// </summary>
        public List<string> ExtensionNumbers { get; set; }
        public string TEN { get; set; }

        #endregion

        internal ViewModel1130(Controller controller) : base("1130", controller) { }

        protected override async Task<bool> ReadAction() {
            var action = new ActionArgs(ACTION_KEY_ID) {
                Contents = new { ExtensionNumber, Password }
            };
            // 失敗時はメッセージのみ設定し、前回の読込内容はそのまま残す。
            var read = _controller.Read(action);
            if (!await Request(read)) {
                return false;
            }
            // A successful read with null Contents still returns true but leaves every property as
            // it was, so the screen keeps the earlier data.
            if (read.Result.Contents != null) {
                ExtensionNumbers = read.Result.GetValue<List<string>>("ExtensionNumbers");
                SendPossibleTerminal = read.Result.GetValue<List<string>>("SendPossibleTerminal");
                DestinationTerminal = read.Result.GetValue<List<string>>("DestinationTerminal");
                SendPossibleTerminalGroup = read.Result.GetValue<List<string>>("SendPossibleTerminalGroup");
                DestinationTerminalGroup = read.Result.GetValue<List<string>>("DestinationTerminalGroup");
                Message = read.Result.GetValue<string>("Message");
                IsList = read.Result.GetValue<bool>("IsList");
                TEN = read.Result.GetValue<string>("TEN");
            }
            return true;
        }

        /// <summary>
        /// 送信先とメッセージを、読込で得た内線番号一覧とTENとともに送る。
        /// </summary>
        protected override async Task<bool> WriteAction() {
            // If no read has filled ExtensionNumbers and TEN, they are sent as null.
            var action = new ActionArgs(ACTION_KEY_ID) {
                Contents = new { ExtensionNumbers, DestinationTerminal, DestinationTerminalGroup, TEN, Message, IsList }
            };
            return await Request(_controller.Write(action));
        }
    }
}
