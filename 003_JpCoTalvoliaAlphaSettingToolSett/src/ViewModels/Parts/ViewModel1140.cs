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

        #endregion

        internal ViewModel1140(Controller controller) : base("1140", controller) { }

        protected override async Task<bool> ReadAction() {
            var result = await Request(_controller.Read(new ActionArgs(ACTION_KEY_ID)));
            IsShowWriteButton = result;
            return result;
        }

        protected override async Task<bool> WriteAction() {
            return await Request(_controller.Write(new ActionArgs(ACTION_KEY_ID)));
        }
    }
}
