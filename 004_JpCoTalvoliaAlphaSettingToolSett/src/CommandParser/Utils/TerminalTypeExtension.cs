/*
 * Maps each registered terminal type code to a fixed row of data and answers per-type questions
 * from that row: display name, line-key count, one-touch count, blocked view keys, and whether a
 * dialog is shown on one-touch. Every query reads the one static table, which is filled when the
 * class is first used and is not changed by any method here. ToName, GetLineKeyQuantity,
 * OneTouchKeys and IsDisplayToChooseDialogOnOneTouch index the table directly and throw
 * KeyNotFoundException for a type with no row, while CanUseOnView and IsExist test for the row
 * first and answer false. ToTerminalType turns any uint into the enum without checking it, so such
 * a value should pass IsExist before the direct lookups are called. ToDecString and ToHexString
 * format the numeric code and never touch the table.
 */
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// 登録端末種別コードの拡張クラスです。
    /// </summary>
    public static class TerminalTypeExtension
    {
        /// <summary>
        /// One row per supported terminal type, keyed by the enum value; the TerminalInfo objects
        /// are shared by every call. The collection initializer calls Add for each row, so a
        /// repeated key throws while the class initializes, and every method here then fails with
        /// TypeInitializationException. Each row sets Name, a three-entry Names list that ToName
        /// picks from by system type, and LkNum; InvalidViews, OtNum and
        /// IsDisplayToChooseDialogOnOneTouch appear only on some rows. Name and Names need not
        /// agree: NX_BSLAP, IP-type SLT rows and SINGLE_TEL show "SLT" through Names, PS_KT shows
        /// "PSM", and most NX2 rows hold an empty first entry.
        /// </summary>
        private static readonly IDictionary<Constant.TerminalType, Constant.TerminalInfo> _terminalInfoTable = new Dictionary<Constant.TerminalType, Constant.TerminalInfo>
        {
            { Constant.TerminalType.NX2_18IPTEL, new Constant.TerminalInfo { Name = "NX2-18IPTEL", Names = new List<string> { "", "NX2-18IPTEL", "NX2-18IPTEL" }, LkNum = 18 } },
            { Constant.TerminalType.NX2_24IPTEL, new Constant.TerminalInfo { Name = "NX2-24IPTEL", Names = new List<string> { "", "NX2-24IPTEL", "NX2-24IPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX2_36IPTEL, new Constant.TerminalInfo { Name = "NX2-36IPTEL", Names = new List<string> { "", "NX2-36IPTEL", "NX2-36IPTEL" }, LkNum = 36 } },
            { Constant.TerminalType.NX2_24APFIPTEL, new Constant.TerminalInfo { Name = "NX2-24APFIPTEL", Names = new List<string> { "", "NX2-24APFIPTEL", "NX2-24APFIPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX2_24IPFIPTEL, new Constant.TerminalInfo { Name = "NX2-24IPFIPTEL", Names = new List<string> { "", "NX2-24IPFIPTEL", "NX2-24IPFIPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX2_24CCLIPTEL, new Constant.TerminalInfo { Name = "NX2-24CCLIPTEL", Names = new List<string> { "", "NX2-24CCLIPTEL", "NX2-24CCLIPTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.NX2_24RECIPTEL, new Constant.TerminalInfo { Name = "NX2-24RECIPTEL", Names = new List<string> { "", "NX2-24RECIPTEL", "NX2-24RECIPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX2_18BTEL, new Constant.TerminalInfo { Name = "NX2-18BTEL", Names = new List<string> { "", "NX2-18BTEL", "NX2-18BTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24BTEL, new Constant.TerminalInfo { Name = "NX2-24BTEL", Names = new List<string> { "", "NX2-24BTEL", "NX2-24BTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_36BTEL, new Constant.TerminalInfo { Name = "NX2-36BTEL", Names = new List<string> { "", "NX2-36BTEL", "NX2-36BTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_18APFBTEL, new Constant.TerminalInfo { Name = "NX2-18APFBTEL", Names = new List<string> { "", "NX2-18APFBTEL", "NX2-18APFBTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24APFBTEL, new Constant.TerminalInfo { Name = "NX2-24APFBTEL", Names = new List<string> { "", "NX2-24APFBTEL", "NX2-24APFBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_36APFBTEL, new Constant.TerminalInfo { Name = "NX2-36APFBTEL", Names = new List<string> { "", "NX2-36APFBTEL", "NX2-36APFBTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_18IPFBTEL, new Constant.TerminalInfo { Name = "NX2-18IPFBTEL", Names = new List<string> { "", "NX2-18IPFBTEL", "NX2-18IPFBTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24IPFBTEL, new Constant.TerminalInfo { Name = "NX2-24IPFBTEL", Names = new List<string> { "", "NX2-24IPFBTEL", "NX2-24IPFBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_36IPFBTEL, new Constant.TerminalInfo { Name = "NX2-36IPFBTEL", Names = new List<string> { "", "NX2-36IPFBTEL", "NX2-36IPFBTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24CCLBTEL, new Constant.TerminalInfo { Name = "NX2-24CCLBTEL", Names = new List<string> { "", "NX2-24CCLBTEL", "NX2-24CCLBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_36CCLBTEL, new Constant.TerminalInfo { Name = "NX2-36CCLBTEL", Names = new List<string> { "", "NX2-36CCLBTEL", "NX2-36CCLBTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24RECBTEL, new Constant.TerminalInfo { Name = "NX2-24RECBTEL", Names = new List<string> { "", "NX2-24RECBTEL", "NX2-24RECBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_18STEL, new Constant.TerminalInfo { Name = "NX2-18STEL", Names = new List<string> { "", "NX2-18STEL", "NX2-18STEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24STEL, new Constant.TerminalInfo { Name = "NX2-24STEL", Names = new List<string> { "", "NX2-24STEL", "NX2-24STEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_36STEL, new Constant.TerminalInfo { Name = "NX2-36STEL", Names = new List<string> { "", "NX2-36STEL", "NX2-36STEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_18APFSTEL, new Constant.TerminalInfo { Name = "NX2-18APFSTEL", Names = new List<string> { "", "NX2-18APFSTEL", "NX2-18APFSTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24APFSTEL, new Constant.TerminalInfo { Name = "NX2-24APFSTEL", Names = new List<string> { "", "NX2-24APFSTEL", "NX2-24APFSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_36APFSTEL, new Constant.TerminalInfo { Name = "NX2-36APFSTEL", Names = new List<string> { "", "NX2-36APFSTEL", "NX2-36APFSTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_18IPFSTEL, new Constant.TerminalInfo { Name = "NX2-18IPFSTEL", Names = new List<string> { "", "NX2-18IPFSTEL", "NX2-18IPFSTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24IPFSTEL, new Constant.TerminalInfo { Name = "NX2-24IPFSTEL", Names = new List<string> { "", "NX2-24IPFSTEL", "NX2-24IPFSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_36IPFSTEL, new Constant.TerminalInfo { Name = "NX2-36IPFSTEL", Names = new List<string> { "", "NX2-36IPFSTEL", "NX2-36IPFSTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24CCLSTEL, new Constant.TerminalInfo { Name = "NX2-24CCLSTEL", Names = new List<string> { "", "NX2-24CCLSTEL", "NX2-24CCLSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_36CCLSTEL, new Constant.TerminalInfo { Name = "NX2-36CCLSTEL", Names = new List<string> { "", "NX2-36CCLSTEL", "NX2-36CCLSTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_24RECSTEL, new Constant.TerminalInfo { Name = "NX2-24RECSTEL", Names = new List<string> { "", "NX2-24RECSTEL", "NX2-24RECSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_MEDIAIPTEL, new Constant.TerminalInfo { Name = "NX2-MEDIAIPTEL", Names = new List<string> { "", "NX2-MEDIAIPTEL", "NX2-MEDIAIPTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.NX_24WPIPTEL, new Constant.TerminalInfo { Name = "NX-24WPIPTEL", Names = new List<string> { "NX-24WPIPTEL", "NX-24WPIPTEL", "NX-24WPIPTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.NX_24WPBTEL, new Constant.TerminalInfo { Name = "NX-24WPBTEL", Names = new List<string> { "NX-24WPBTEL", "NX-24WPBTEL", "NX-24WPBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24WPSTEL, new Constant.TerminalInfo { Name = "NX-24WPSTEL", Names = new List<string> { "NX-24WPSTEL", "NX-24WPSTEL", "NX-24WPSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_CON_SOFTPHONE, new Constant.TerminalInfo { Name = "NX-連携ｿﾌﾄﾌｫﾝ", Names = new List<string> { "NX-連携ｿﾌﾄﾌｫﾝ", "NX-連携ｿﾌﾄﾌｫﾝ", "NX-連携ｿﾌﾄﾌｫﾝ" }, LkNum = 0, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020" } } },
            { Constant.TerminalType.NX_18SOFTPHONE, new Constant.TerminalInfo { Name = "NX-18SOFTPHONE", Names = new List<string> { "NX-18SOFTPHONE", "NX-18SOFTPHONE", "NX-18SOFTPHONE" }, LkNum = 18, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.NX_24SOFTPHONE, new Constant.TerminalInfo { Name = "NX-24SOFTPHONE", Names = new List<string> { "NX-24SOFTPHONE", "NX-24SOFTPHONE", "NX-24SOFTPHONE" }, LkNum = 24, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.NX_36SOFTPHONE, new Constant.TerminalInfo { Name = "NX-36SOFTPHONE", Names = new List<string> { "NX-36SOFTPHONE", "NX-36SOFTPHONE", "NX-36SOFTPHONE" }, LkNum = 36, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.NX_ADVANCEDIPTEL, new Constant.TerminalInfo { Name = "NX-ADVANCEDIPTEL", Names = new List<string> { "NX-24ADVANCEDIPTEL", "NX-24ADVANCEDIPTEL", "NX-24ADVANCEDIPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX_BSLAP, new Constant.TerminalInfo { Name = "NX-BSLAP", Names = new List<string> { "SLT", "SLT", "SLT" }, LkNum = 24, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020", "2090" } } },
            { Constant.TerminalType.Android_alphaKT, new Constant.TerminalInfo { Name = "Android-αKT", Names = new List<string> { "Android-αKT", "Android-αKT", "Android-αKT" }, LkNum = 24, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.A1_SSLAP, new Constant.TerminalInfo { Name = "A1-SSLAP", Names = new List<string> { "SLT", "SLT", "SLT" }, LkNum = 24, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020", "2090" } } },
            { Constant.TerminalType.SELF_STD_PS, new Constant.TerminalInfo { Name = "自営標準PS(ﾊﾟﾙﾃﾞｨｵ311S)", Names = new List<string> { "SLT", "SLT", "SLT" }, LkNum = 24, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020", "2090" } } },
            { Constant.TerminalType.NX_IPSLAP, new Constant.TerminalInfo { Name = "NX-IPSLAP", Names = new List<string> { "SLT", "SLT", "SLT" }, LkNum = 24, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020", "2090" } } },
            { Constant.TerminalType.NX2_DCL_PS_OR_PSKT, new Constant.TerminalInfo { Name = "NX2-DCL-PS/PSKT", Names = new List<string> { "NX-DCL-PSKTSET", "NX2-DCL-PSKTSET", "NX2-DCL-PSKTSET" }, LkNum = 8, InvalidViews = new List<string> { "1130", "2090" }, IsDisplayToChooseDialogOnOneTouch = true } },
            { Constant.TerminalType.NX_IP_CODELESS, new Constant.TerminalInfo { Name = "NX-IPｺｰﾄﾞﾚｽ", Names = new List<string> { "NX-IPCL-PSSET", "NX-IPCL-PSSET", "NX-IPCL-PSSET" }, LkNum = 8, OtNum = 9, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.IP_SLT, new Constant.TerminalInfo { Name = "IP-SLT", Names = new List<string> { "IP-SLT", "IP-SLT", "IP-SLT" }, LkNum = 24, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020", "2090" } } },
            { Constant.TerminalType.IP_SLT_2, new Constant.TerminalInfo { Name = "IP-SLT-2", Names = new List<string> { "IP-SLT-2", "IP-SLT-2", "IP-SLT-2" }, LkNum = 24, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020", "2090" } } },
            { Constant.TerminalType.IP_SLT_3, new Constant.TerminalInfo { Name = "IP-SLT-3", Names = new List<string> { "IP-SLT-3", "IP-SLT-3", "IP-SLT-3" }, LkNum = 24, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020", "2090" } } },
            { Constant.TerminalType.SINGLE_TEL, new Constant.TerminalInfo { Name = "単体電話機", Names = new List<string> { "SLT", "SLT", "SLT" }, LkNum = 24, InvalidViews = new List<string> { "1020", "1030", "1040", "1060", "1080", "1130", "2020", "2090" } } },
            { Constant.TerminalType.NX_18IPTEL, new Constant.TerminalInfo { Name = "NX-18IPTEL", Names = new List<string> { "NX-18IPTEL", "NX-18IPTEL", "NX-18IPTEL" }, LkNum = 18 } },
            { Constant.TerminalType.NX_24IPTEL, new Constant.TerminalInfo { Name = "NX-24IPTEL", Names = new List<string> { "NX-24IPTEL", "NX-24IPTEL", "NX-24IPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX_36IPTEL, new Constant.TerminalInfo { Name = "NX-36IPTEL", Names = new List<string> { "NX-36IPTEL", "NX-36IPTEL", "NX-36IPTEL" }, LkNum = 36 } },
            { Constant.TerminalType.NX_24APFIPTEL, new Constant.TerminalInfo { Name = "NX-24APFIPTEL", Names = new List<string> { "NX-24APFIPTEL", "NX-24APFIPTEL", "NX-24APFIPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX_24IPFIPTEL, new Constant.TerminalInfo { Name = "NX-24IPFIPTEL", Names = new List<string> { "NX-24IPFIPTEL", "NX-24IPFIPTEL", "NX-24IPFIPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX_24CCLIPTEL, new Constant.TerminalInfo { Name = "NX-24CCLIPTEL", Names = new List<string> { "NX-24CCLIPTEL", "NX-24CCLIPTEL", "NX-24CCLIPTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130" } } },
            { Constant.TerminalType.NX_24RECIPTEL, new Constant.TerminalInfo { Name = "NX-24RECIPTEL", Names = new List<string> { "NX-24RECIPTEL", "NX-24RECIPTEL", "NX-24RECIPTEL" }, LkNum = 24 } },
            { Constant.TerminalType.NX_18BTEL, new Constant.TerminalInfo { Name = "NX-18BTEL", Names = new List<string> { "NX-18BTEL", "NX-18BTEL", "NX-18BTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24BTEL, new Constant.TerminalInfo { Name = "NX-24BTEL", Names = new List<string> { "NX-24BTEL", "NX-24BTEL", "NX-24BTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_36BTEL, new Constant.TerminalInfo { Name = "NX-36BTEL", Names = new List<string> { "NX-36BTEL", "NX-36BTEL", "NX-36BTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_18APFBTEL, new Constant.TerminalInfo { Name = "NX-18APFBTEL", Names = new List<string> { "NX-18APFBTEL", "NX-18APFBTEL", "NX-18APFBTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24APFBTEL, new Constant.TerminalInfo { Name = "NX-24APFBTEL", Names = new List<string> { "NX-24APFBTEL", "NX-24APFBTEL", "NX-24APFBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_36APFBTEL, new Constant.TerminalInfo { Name = "NX-36APFBTEL", Names = new List<string> { "NX-36APFBTEL", "NX-36APFBTEL", "NX-36APFBTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_18IPFBTEL, new Constant.TerminalInfo { Name = "NX-18IPFBTEL", Names = new List<string> { "NX-18IPFBTEL", "NX-18IPFBTEL", "NX-18IPFBTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24IPFBTEL, new Constant.TerminalInfo { Name = "NX-24IPFBTEL", Names = new List<string> { "NX-24IPFBTEL", "NX-24IPFBTEL", "NX-24IPFBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_36IPFBTEL, new Constant.TerminalInfo { Name = "NX-36IPFBTEL", Names = new List<string> { "NX-36IPFBTEL", "NX-36IPFBTEL", "NX-36IPFBTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24CCLBTEL, new Constant.TerminalInfo { Name = "NX-24CCLBTEL", Names = new List<string> { "NX-24CCLBTEL", "NX-24CCLBTEL", "NX-24CCLBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_36CCLBTEL, new Constant.TerminalInfo { Name = "NX-36CCLBTEL", Names = new List<string> { "NX-36CCLBTEL", "NX-36CCLBTEL", "NX-36CCLBTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24RECBTEL, new Constant.TerminalInfo { Name = "NX-24RECBTEL", Names = new List<string> { "NX-24RECBTEL", "NX-24RECBTEL", "NX-24RECBTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_18STEL, new Constant.TerminalInfo { Name = "NX-18STEL", Names = new List<string> { "NX-18STEL", "NX-18STEL", "NX-18STEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24STEL, new Constant.TerminalInfo { Name = "NX-24STEL", Names = new List<string> { "NX-24STEL", "NX-24STEL", "NX-24STEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_36STEL, new Constant.TerminalInfo { Name = "NX-36STEL", Names = new List<string> { "NX-36STEL", "NX-36STEL", "NX-36STEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_18APFSTEL, new Constant.TerminalInfo { Name = "NX-18APFSTEL", Names = new List<string> { "NX-18APFSTEL", "NX-18APFSTEL", "NX-18APFSTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24APFSTEL, new Constant.TerminalInfo { Name = "NX-24APFSTEL", Names = new List<string> { "NX-24APFSTEL", "NX-24APFSTEL", "NX-24APFSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_36APFSTEL, new Constant.TerminalInfo { Name = "NX-36APFSTEL", Names = new List<string> { "NX-36APFSTEL", "NX-36APFSTEL", "NX-36APFSTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_18IPFSTEL, new Constant.TerminalInfo { Name = "NX-18IPFSTEL", Names = new List<string> { "NX-18IPFSTEL", "NX-18IPFSTEL", "NX-18IPFSTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24IPFSTEL, new Constant.TerminalInfo { Name = "NX-24IPFSTEL", Names = new List<string> { "NX-24IPFSTEL", "NX-24IPFSTEL", "NX-24IPFSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_36IPFSTEL, new Constant.TerminalInfo { Name = "NX-36IPFSTEL", Names = new List<string> { "NX-36IPFSTEL", "NX-36IPFSTEL", "NX-36IPFSTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24CCLSTEL, new Constant.TerminalInfo { Name = "NX-24CCLSTEL", Names = new List<string> { "NX-24CCLSTEL", "NX-24CCLSTEL", "NX-24CCLSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_36CCLSTEL, new Constant.TerminalInfo { Name = "NX-36CCLSTEL", Names = new List<string> { "NX-36CCLSTEL", "NX-36CCLSTEL", "NX-36CCLSTEL" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX_24RECSTEL, new Constant.TerminalInfo { Name = "NX-24RECSTEL", Names = new List<string> { "NX-24RECSTEL", "NX-24RECSTEL", "NX-24RECSTEL" }, LkNum = 24, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.ATHENA12L_ADV_IPKT, new Constant.TerminalInfo { Name = "ATHENA12LｱﾄﾞﾊﾞﾝｽﾄIPKT", Names = new List<string> { "NX-12ADVANCEDIPTEL", "NX-12ADVANCEDIPTEL", "NX-12ADVANCEDIPTEL" }, LkNum = 12, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.ATHENA18L_ADV_IPKT, new Constant.TerminalInfo { Name = "ATHENA18LｱﾄﾞﾊﾞﾝｽﾄIPKT", Names = new List<string> { "NX-18ADVANCEDIPTEL", "NX-18ADVANCEDIPTEL", "NX-18ADVANCEDIPTEL" }, LkNum = 18, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.PS_KT, new Constant.TerminalInfo { Name = "PS-KT", Names = new List<string> { "PSM", "PSM", "PSM" }, LkNum = 24, InvalidViews = new List<string> { "1060", "1130", "2090" } } },
            { Constant.TerminalType.ATHENA36L_ADV_IPKT, new Constant.TerminalInfo { Name = "ATHENA36LｱﾄﾞﾊﾞﾝｽﾄIPKT", Names = new List<string> { "ATHENA36LｱﾄﾞﾊﾞﾝｽﾄIPKT", "ATHENA36LｱﾄﾞﾊﾞﾝｽﾄIPKT", "ATHENA36LｱﾄﾞﾊﾞﾝｽﾄIPKT" }, LkNum = 36, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_DECL_BCS, new Constant.TerminalInfo { Name = "NX2-DECL-BCS", Names = new List<string> { "", "NX2-DECL-BCS", "NX2-DECL-BCS" }, LkNum = 8, InvalidViews = new List<string> { "1130", "2090" } } },
            { Constant.TerminalType.NX2_DECL_SCS, new Constant.TerminalInfo { Name = "NX2-DECL-SCS", Names = new List<string> { "", "NX2-DECL-SCS", "NX2-DECL-SCS" }, LkNum = 8, InvalidViews = new List<string> { "1130", "2090" } } },
        };

        /// <summary>
        /// <see cref="Constant.TerminalInfo.CurrentSystemType"/>を元に取得した端末名称を返します。
        /// </summary>
        /// <param name="terminalType"><see cref="Constant.TerminalType"/>のインスタンス</param>
        /// <returns><see cref="Constant.TerminalInfo.CurrentSystemType"/>の場合は<see cref="Constant.TerminalInfo.Names"/>から取得した端末名を返す。<br/>それ以外の場合は<see cref="Constant.TerminalInfo.Name"/>を返す。</returns>
        public static string ToName(this Constant.TerminalType terminalType)
        {
            // The position comes from a static setting on TerminalInfo, so the same position is
            // used for every terminal type until that setting changes. The enum's numeric value is
            // used as the list position as it is, with no mapping in between.
            var index = (int)Constant.TerminalInfo.CurrentSystemType;

            // Falls back to Name when the row has no list, an empty list, or a position at or past
            // the end. Each row has three Names entries, so positions 0 to 2 select from the list
            // and position 3 or above returns Name. An entry that exists but is empty is not a
            // fallback case. NX2-18IPTEL at position 0 yields that empty entry, while position 1
            // yields "NX2-18IPTEL". Each condition indexes the dictionary again, so a type with no
            // row throws KeyNotFoundException at the first test.
            if (
                _terminalInfoTable[terminalType].Names == null
                || _terminalInfoTable[terminalType].Names.Count <= 0
                || index >= _terminalInfoTable[terminalType].Names.Count
               )
            {
                // Example: at position 3, NX_ADVANCEDIPTEL returns its Name "NX-ADVANCEDIPTEL",
                // not the "NX-24ADVANCEDIPTEL" held in its Names list.
                return _terminalInfoTable[terminalType].Name;
            }

            // The position is known to be in range here, so the stored entry comes back as it is.
            // At position 0, NX_ADVANCEDIPTEL yields "NX-24ADVANCEDIPTEL", SINGLE_TEL yields
            // "SLT", and NX2_DCL_PS_OR_PSKT yields "NX-DCL-PSKTSET" instead of the
            // "NX2-DCL-PSKTSET" held at positions 1 and 2.
            return _terminalInfoTable[terminalType].Names[index];
        }

        /// <summary>
        /// 端末が持つ外線ボタン数を返します。
        /// </summary>
        /// <param name="terminalType"><see cref="Constant.TerminalType"/>のインスタンス</param>
        /// <returns>端末が持つ外線ボタン数</returns>
        public static int GetLineKeyQuantity(this Constant.TerminalType terminalType)
        {
            // Returns the row's LkNum directly. The table holds the values 0, 8, 12, 18, 24 and
            // 36, and NX_CON_SOFTPHONE is the only row at 0, so callers that loop over the keys
            // may get no iterations. A type with no row throws KeyNotFoundException, so a value
            // produced by ToTerminalType should be checked with IsExist first.
            return _terminalInfoTable[terminalType].LkNum;
        }

        /// <summary>
        /// 端末が持つワンタッチボタン数を返します。
        /// </summary>
        /// <param name="terminalType"><see cref="Constant.TerminalType"/>のインスタンス</param>
        /// <returns>端末が持つワンタッチボタン数</returns>
        public static int OneTouchKeys(this Constant.TerminalType terminalType)
        {
            // Only the NX_IP_CODELESS row sets OtNum, to 9. Every other row returns whatever
            // TerminalInfo holds when OtNum is left unset. As with the other direct lookups, a
            // type with no row throws instead of returning a count.
            return _terminalInfoTable[terminalType].OtNum;
        }
        
        /// <summary>
        /// 指定画面が指定端末で使用できるか判定します。
        /// </summary>
        /// <param name="terminalType">端末種別</param>
        /// <param name="viewKey">ビューキー</param>
        /// <returns>指定画面が指定端末で使用できるか</returns>
        public static bool CanUseOnView(this Constant.TerminalType terminalType, string viewKey)
        {
            // The row is tested before it is indexed, so an unknown type, including any value cast
            // from a raw uint, gets an answer instead of an exception.
            if (!_terminalInfoTable.ContainsKey(terminalType))
            {
                // For a type with no row, every view key is treated as unusable, the same result
                // as a view that is on the deny list.
                return false;
            }
      
            // InvalidViews is a deny list. When a row sets none, the null-conditional yields null
            // and null != true is true, so every view key is usable, as for NX2-18IPTEL. Otherwise
            // the key must match an entry exactly, with case, and a null key matches nothing and
            // counts as usable. Example: NX2-24CCLIPTEL lists only "1130", so "1130" gives false
            // and "2090" gives true. NX2-18BTEL lists both, so both give false, and SINGLE_TEL
            // blocks every key in its longer list.
            return _terminalInfoTable[terminalType].InvalidViews?.Contains(viewKey) != true;
        }

        /// <summary>
        /// 指定端末がワンタッチ先頭でダイアル画面を表示するか判定します。
        /// </summary>
        /// <param name="terminalType">端末種別</param>
        /// <returns>指定端末がワンタッチ先頭でダイアル画面を表示するか</returns>
        public static bool IsDisplayToChooseDialogOnOneTouch(this Constant.TerminalType terminalType)
        {
            // Only the NX2_DCL_PS_OR_PSKT row sets this flag, to true. Every other row returns the
            // value TerminalInfo holds when the flag is not set. A type with no row throws
            // KeyNotFoundException rather than returning false, unlike CanUseOnView and IsExist.
            return _terminalInfoTable[terminalType].IsDisplayToChooseDialogOnOneTouch;
        }
        
        /// <summary>
        /// 端末種別の10進数表現の文字列を返します。
        /// </summary>
        /// <param name="terminalType"><see cref="Constant.TerminalType"/>の<see cref="Constant.TerminalType"/>のインスタンス</param>
        /// <param name="digit">表示桁数。−数は必要桁で表示、正数は指定桁で表示。0は入力値の10進数表記の文字列。</param>
        /// <returns>端末種別の10進数表現の文字列</returns>
        public static string ToDecString(this Constant.TerminalType terminalType, int digit = int.MinValue)
        {
            // The enum is cast to uint first, so the text is built from the numeric type code, not
            // from the member name or the table's Name. Any enum value formats, whether or not it
            // has a row.
            return ((uint)terminalType).ToDec(digit);
        }

        /// <summary>
        /// 端末種別の16進数表現の文字列を返します。
        /// </summary>
        /// <param name="terminalType"><see cref="Constant.TerminalType"/>の<see cref="Constant.TerminalType"/>のインスタンス</param>
        /// <param name="digit">表示桁数。−数は必要桁で表示、正数は指定桁で表示。0は入力値の16進数表記の文字列</param>
        /// <returns>端末種別の16進数表現の文字列</returns>
        public static string ToHexString(this Constant.TerminalType terminalType, int digit = int.MinValue)
        {
            // Takes the same path as ToDecString but formats through ToHex, so the two differ only
            // in the base of the output. It does not read the table either.
            return ((uint)terminalType).ToHex(digit);
        }

        /// <summary>
        /// リソースの値(uint)から<see cref="Constant.TerminalType"/>に変換します。
        /// </summary>
        /// <param name="value">リソースの値(uint)</param>
        /// <returns><see cref="Constant.TerminalType"/>の値</returns>
        public static Constant.TerminalType ToTerminalType(this uint value)
        {
            // The cast accepts any uint and cannot fail, so the result may be Undefined or a value
            // that has no row in the table. IsExist is the check that tells these apart from
            // listed types before ToName or the count and flag lookups are used.
            return (Constant.TerminalType)value;
        }

        /// <summary>
        /// 端末種別が存在するかどうかチェックします。
        /// </summary>
        /// <param name="terminalType"><see cref="Constant.TerminalType"/>のインスタンス</param>
        /// <returns>指定の端末種別が存在する場合はtrue、しない場合はfalse</returns>
        public static bool IsExist(this Constant.TerminalType terminalType)
        {
            // Undefined is rejected explicitly. It stays "not existing" even if an entry for it were
            // ever added to the table.
            if (terminalType == Constant.TerminalType.Undefined)
            {
                // Because this test runs first, callers that gate ToName or GetLineKeyQuantity on
                // IsExist never reach those lookups with Undefined.
                return false;
            }

            // For every other value the answer is exactly whether the table has a row. An enum
            // member added without a row reports false here, and a true result means the direct
            // lookups in this class will find the row.
            return _terminalInfoTable.ContainsKey(terminalType);
        }
    }
}
