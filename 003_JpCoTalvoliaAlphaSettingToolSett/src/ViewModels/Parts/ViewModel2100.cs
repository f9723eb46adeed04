/*
 * Screen "2100" issues a read and a write that carry only ACTION_KEY_ID, with no Contents. The
 * read outcome alone decides CanWrite, while CanRead starts true and is not changed in this class.
 */
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts {
    /// <summary>
    /// 機器情報（ファームウェア確認・ダウンロード）画面のViewModelです（ID "2100"）。
    /// </summary>
    internal class ViewModel2100 : BaseViewModel {
        #region Property
        /// <summary>
        /// 読出ボタンを表示するか。ヘッダが事後処理で参照する。
        /// </summary>
        public bool CanRead { get; set; } = true;
        /// <summary>
        /// 書込ボタンを表示するか。ファームウェア確認（読込）に成功した場合のみ表示する。
        /// </summary>
        public bool CanWrite { get; set; }

        #endregion

        internal ViewModel2100(Controller controller) : base("2100", controller) { }

        protected override async Task<bool> ReadAction() {
            var result = await Request(_controller.Read(new ActionArgs(ACTION_KEY_ID)));
            // A failed read resets CanWrite to false, undoing a true value from an earlier read.
            CanWrite = result;
            return result;
        }

        protected override async Task<bool> WriteAction() {
            return await Request(_controller.Write(new ActionArgs(ACTION_KEY_ID)));
        }
    }
}
