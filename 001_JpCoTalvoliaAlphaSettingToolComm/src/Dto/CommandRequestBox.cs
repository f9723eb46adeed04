namespace Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto
{
    using System.Collections.Generic;

    /// <summary>
    /// 本体へ一度に送信する指令のまとまりです。
    /// </summary>
    public class CommandRequestBox
    {
        /// <summary>
        /// NAK/ERR の応答を受けても後続の指令を送信し続けるかどうか。
        /// </summary>
        public bool IgnoreError { get; set; }

        /// <summary>
        /// 送信する指令文字列。
        /// </summary>
        public IEnumerable<string> Commands { get; set; }
    }
}
