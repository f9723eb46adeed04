/*
 * Declares parameterless events raised before and after a header action.
 */
using System;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Headers
{
	interface IHeaderAction
	{
		event Action UpdateOnPreAction;
		event Action UpdateOnPostAction;
	}
}
