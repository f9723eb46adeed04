/*
 * Exception type with no added state: each constructor forwards the message and the optional inner
 * exception to Exception.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions
{
    using System;

    /// <summary>
    /// プログラムまたは設定の誤りによるシステム例外です。
    /// </summary>
    public class SettingToolSystemException : Exception
    {
        public SettingToolSystemException(string message) : base(message)
        {
        }

        public SettingToolSystemException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
