/*
 * Menu view model base that only relays calls. ChangePage forwards a tree view selection as
 * OnMenuSelected, and PreAction and PostAction re-raise UpdateOnPreAction and UpdateOnPostAction.
 * With no subscribers, each call does nothing.
 */
using System;
using System.Windows.Forms;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Menu {
    internal abstract class BaseMenuViewModel : IMenuAction {
        internal BaseMenuViewModel() { }

        public void ChangePage(object sender, TreeViewEventArgs e) {
            OnMenuSelected?.Invoke(sender, e);
        }

        public void PreAction(Constant.ActionType actionType) {
            UpdateOnPreAction?.Invoke(actionType);
        }

        public void PostAction() {
            UpdateOnPostAction?.Invoke();
        }

        public event Action<object, TreeViewEventArgs> OnMenuSelected;
        public event Action<Constant.ActionType> UpdateOnPreAction;
        public event Action UpdateOnPostAction;
    }
}
