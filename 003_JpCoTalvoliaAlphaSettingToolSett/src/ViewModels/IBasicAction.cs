/*
 * Defines a view model that runs Read, Write and Copy. Each action is announced by a pre-action
 * event carrying its type, a completion event with a bool, and a post-action event.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Constants;
using System;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels
{
	interface IBasicAction
	{
		event Action<Constant.ActionType> UpdateOnPreAction;
		event Action<bool> UpdateOnFinishReading;
		event Action<bool> UpdateOnFinishWriting;
		event Action<bool> UpdateOnFinishCopying;
		event Action UpdateOnPostAction;
		/// <summary>
		/// Passes the exception that caused the forced logout.
		/// </summary>
		event Action<Exception> UpdateViaForceLogout;

		event Action<object, EventArgs> OnSendWriteMessage;
		event Action<object, EventArgs> OnSendReadMessage;

		void Read();
		void Write();
		void Copy();
	}
}
