/*
 * Exception type that adds no members: both constructors pass the message, and optionally the
 * inner exception, straight to the base Exception.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions
{
    using System;

    /// <summary>
    /// 利用者に通知する業務例外です（接続タイムアウト、通信用ライブラリなし等）。
    /// </summary>
    public class SettingToolBusinessException : Exception
    {
        public SettingToolBusinessException(string message) : base(message)
        {
        }

        public SettingToolBusinessException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
