/*
 * Carries one text message as event data: PostTheMessage replaces the stored text and
 * PickOutMessage returns it, which is empty until a message is posted.
 */
using System;
using System.Windows.Forms;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Dto
{
	class RequestBox : EventArgs
	{
		private string _requestMessage = string.Empty;

		internal RequestBox()
		{
		}

		internal void PostTheMessage(string message)
		{
			_requestMessage = message;
		}

		internal string PickOutMessage()
		{
			return _requestMessage;
		}
	}
}
