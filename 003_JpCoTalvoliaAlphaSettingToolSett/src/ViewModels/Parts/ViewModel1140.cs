/*
 * Drives screen "1140": a read sends the current ExtensionNumber to the controller and, on
 * success, fills TEN and IsAutoCall from the result, while a write sends those two values back.
 * ReadAction sets IsShowWriteButton to the read outcome, so after a read it is true only if TEN
 * and IsAutoCall were also loaded.
 */
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts {
    /// <summary>
    /// 自動発信キー画面のViewModelです（ID "1140"）。
    /// </summary>
    internal class ViewModel1140 : BaseViewModel {
        #region Property
        /// <summary>
        /// 書込ボタンを表示するか。読込に成功した場合のみ表示する。ヘッダが事後処理で参照する。
        /// </summary>
        public bool IsShowWriteButton { get; set; }
        public string ExtensionNumber { get; set; }
        public string TEN { get; set; }
        public bool IsAutoCall { get; set; }

        #endregion

        internal ViewModel1140(Controller controller) : base("1140", controller) { }

        /// <summary>
        /// 成功時は読込で得たTENと自動発信の設定を保持する。
        /// </summary>
        protected override async Task<bool> ReadAction() {
            var read = _controller.Read(new ActionArgs(ACTION_KEY_ID) {
                Contents = new { ExtensionNumber }
            });
            // read.Result is consulted only after this awaited Request has reported true.
            var result = await Request(read);
            if (result) {
                TEN = read.Result.GetValue<string>("TEN");
                IsAutoCall = read.Result.GetValue<bool>("IsAutoCall");
            }
            // This is set on failure as well, so a failed read clears a true value left by an
            // earlier successful read.
            IsShowWriteButton = result;
            return result;
        }

        protected override async Task<bool> WriteAction() {
            // IsAutoCall is sent under the name DisplayFlg, not under its own name.
            var action = new ActionArgs(ACTION_KEY_ID) {
                Contents = new { TEN, DisplayFlg = IsAutoCall }
            };
            return await Request(_controller.Write(action));
        }
    }
}
