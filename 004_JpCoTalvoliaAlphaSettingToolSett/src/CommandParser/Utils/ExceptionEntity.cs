namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// エンディアン種別
    /// </summary>
    public enum Endian
    {
        /// <summary>
        /// リトルエンディアン
        /// </summary>
        Little,

        /// <summary>
        /// ビッグエンディアン
        /// </summary>
        Big
    };

    /// <summary>
    /// ビットオーダー
    /// </summary>
    public enum BitOrder
    {
        /// <summary>
        /// 昇順
        /// </summary>
        Asc,

        /// <summary>
        /// 降順
        /// </summary>
        Desc
    };

    /// <summary>
    /// ニーモニック
    /// </summary>
    public enum Mnemonic
    {
        /// <summary>
        /// Undefined is 0 so that a default-initialised value never equals a real mnemonic.
        /// </summary>
        Undefined = 0,
        SDR,
        SDW,
        ATE,
        LKS,
        TLM,
        TLB,
        CLK,
        DLY,
        FCK,
        FDL,
        CON,
        CUT,
        IXC_LGI,
        IXC_LGO,
        LGI,
        LGO,
        PDR,
        PDW,
        SPW,
        PWI
    };
}
