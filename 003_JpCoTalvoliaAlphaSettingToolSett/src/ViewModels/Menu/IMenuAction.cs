/*
 * Defines a menu that turns tree-node selection into page changes and relays the start and end of
 * actions.
 */
using System;
using System.Windows.Forms;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Menu
{
	interface IMenuAction
	{
		event Action<object, TreeViewEventArgs> OnMenuSelected;
		event Action<Constant.ActionType> UpdateOnPreAction;
		event Action UpdateOnPostAction;

		/// <summary>
		/// The signature matches TreeViewEventHandler, so the method can be attached to a TreeView
		/// selection event directly.
		/// </summary>
		void ChangePage(object sender, TreeViewEventArgs e);
		void PreAction(Constant.ActionType actionType);
		void PostAction();
	}
}
