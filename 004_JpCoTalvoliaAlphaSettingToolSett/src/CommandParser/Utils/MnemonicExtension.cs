namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// Mnemonicに関する拡張子を保持します
    /// </summary>
    public static class MnemonicExtension
    {
        /// <summary>
        /// 未定義かどうか
        /// </summary>
        /// <param name="mnemonic">Mnemonic</param>
        public static bool IsUndefined(this Mnemonic mnemonic) =>
            mnemonic == Mnemonic.Undefined;

        /// <summary>
        /// IXCコマンドかどうか
        /// </summary>
        /// <param name="mnemonic">Mnemonic</param>
        public static bool IsAlphaIxCommand(this Mnemonic mnemonic)
            => mnemonic == Mnemonic.SDR
            || mnemonic == Mnemonic.SDW
            || mnemonic == Mnemonic.ATE
            || mnemonic == Mnemonic.LKS
            || mnemonic == Mnemonic.TLM
            || mnemonic == Mnemonic.TLB
            || mnemonic == Mnemonic.CLK
            || mnemonic == Mnemonic.DLY
            || mnemonic == Mnemonic.FCK
            || mnemonic == Mnemonic.FDL
            || mnemonic == Mnemonic.CON
            || mnemonic == Mnemonic.CUT
            || mnemonic == Mnemonic.IXC_LGI
            || mnemonic == Mnemonic.IXC_LGO;
    }
}
