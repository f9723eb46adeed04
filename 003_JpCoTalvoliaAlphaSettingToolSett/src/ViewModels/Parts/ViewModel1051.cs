using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts {
    /// <summary>
    /// 個別着信音（電話帳グループ）設定画面のViewModelです（ID "1051"）。
    /// </summary>
    internal class ViewModel1051 : BaseViewModel {
        #region Property
        /// <summary>
        /// コピーボタン、コピー先ラベルと入力欄を隠すか。ヘッダが事後処理で参照する。
        /// </summary>
        public bool IsHideCopy { get; set; }

        #endregion

        internal ViewModel1051(Controller controller) : base("1051", controller) { }

        protected override async Task<bool> ReadAction() {
            return await Request(_controller.Read(new ActionArgs(ACTION_KEY_ID)));
        }

        protected override async Task<bool> WriteAction() {
            return await Request(_controller.Write(new ActionArgs(ACTION_KEY_ID)));
        }

        /// <summary>
        /// コピー先の内線番号はヘッダの入力欄から設定される。
        /// </summary>
        protected override async Task<bool> CopyAction() {
            var action = new ActionArgs(ACTION_KEY_ID) {
                Contents = new { DestinationExtensionNumber }
            };
            return await Request(_controller.Copy(action));
        }
    }
}
