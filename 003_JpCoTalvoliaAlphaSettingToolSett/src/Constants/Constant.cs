/*
 * Holds the enums the views share: the read, write and copy actions, menu icon states, and which
 * buttons to show on display or after an action.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Constants
{
	static class Constant
	{
		internal enum ActionType
		{
			/// <summary>
			/// Values start at 1, so a default value of 0 matches no named member.
			/// </summary>
			READ = 1,
			WRITE = 2,
			COPY = 3
		}

		internal enum MenuIconType
		{
			CLOSE = 0,
			OPEN = 1,
			ITEM = 2
		}

		internal enum ButtonTypeOnDisplay
		{
			ONLY_READ_DISPLAY = 1,
			ONLY_WRITE_DISPLAY = 2,
			READ_WRITE_DISPLAY = 3,
			IMMEDIATELY_READ = 4,
			NONE = 5
		}

		internal enum ButtonTypeOnPostAction
		{
			ADD_WRITE_BUTTON = 1,
			ADD_WRITE_COPY_BUTTON = 2,
			ADD_COPY_BUTTON = 3,
			NONE = 4
		}
	}
}
