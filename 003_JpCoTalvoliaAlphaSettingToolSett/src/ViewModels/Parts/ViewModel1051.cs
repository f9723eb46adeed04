/*
 * View model that reads, writes and copies three lists for one extension number through the
 * controller, and hands each controller task to the base class's Request, whose bool becomes the
 * result. A read sends only ExtensionNumber and, on success, replaces GroupNames, LampColors and
 * RingtoneColors from the result. Write and copy send those lists back as they stand, and copy
 * also adds the destination number.
 */
using System.Collections.Generic;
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
        public string ExtensionNumber { get; set; }
        public List<string> GroupNames { get; set; }
        public List<int> LampColors { get; set; }
        public List<int> RingtoneColors { get; set; }

        #endregion

        internal ViewModel1051(Controller controller) : base("1051", controller) { }

        /// <summary>
        /// 成功時は読込結果を保持し、失敗時はメッセージのみ設定する。
        /// </summary>
        protected override async Task<bool> ReadAction() {
            // The task is kept so that its Result is read only after Request has awaited it and
            // reported success.
            var read = _controller.Read(new ActionArgs(ACTION_KEY_ID) {
                Contents = new { ExtensionNumber }
            });
            if (!await Request(read)) {
                return false;
            }
            // On a failed read these three lists keep their previous values.
            GroupNames = read.Result.GetValue<List<string>>("GroupNames");
            LampColors = read.Result.GetValue<List<int>>("LampColors");
            RingtoneColors = read.Result.GetValue<List<int>>("RingtoneColors");
            return true;
        }

        protected override async Task<bool> WriteAction() {
            var action = new ActionArgs(ACTION_KEY_ID) {
                Contents = new { ExtensionNumber, GroupNames, LampColors, RingtoneColors }
            };
            return await Request(_controller.Write(action));
        }

        /// <summary>
        /// コピー先の内線番号はヘッダの入力欄から設定される。
        /// </summary>
        protected override async Task<bool> CopyAction() {
            // Same payload as the write, plus DestinationExtensionNumber, which is a base-class
            // member.
            var action = new ActionArgs(ACTION_KEY_ID) {
                Contents = new { ExtensionNumber, DestinationExtensionNumber, GroupNames, LampColors, RingtoneColors }
            };
            return await Request(_controller.Copy(action));
        }
    }
}
