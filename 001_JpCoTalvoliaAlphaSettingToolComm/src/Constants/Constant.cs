/*
 * Gathers the settings tool's shared fixed values: enums whose underlying types and explicit
 * values set the number stored for each setting, tables that map codes or enum values to display
 * text, and screen appearance defaults. Everything sits in one static class, so callers read
 * values by name with no instance to create and no setup order to follow. TerminalInfo is the only
 * type that holds changeable per-terminal data. Its static CurrentSystemType is one value shared
 * by every instance and the whole process.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants
{
    using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
    using System;
    using System.Collections.Generic;

    public static class Constant
    {
        /// <summary>
        /// Static readonly rather than const, so callers read the value at run time, and a change
        /// here reaches them without rebuilding them.
        /// </summary>
        public readonly static int MaxPageNumber = 4050;

        /// <summary>
        /// The readonly modifier only stops the field from being reassigned. Any caller can still
        /// add to or clear the list itself, and this holds for every readonly list field in this
        /// class.
        /// </summary>
        public readonly static List<string> SystemVersionNumbers = new List<string>() { "NXL V5.50", "NXL V8.20", "NX2L V4.00", "NX2L V4.50" };

        /// <summary>
        /// Maps single byte codes to short display labels. Unlike the lists, this field is not
        /// readonly, so the whole dictionary can be replaced. Reading a byte that is not a key
        /// through the indexer throws KeyNotFoundException, so lookups of arbitrary bytes need
        /// TryGetValue or ContainsKey.
        /// </summary>
        public static Dictionary<byte, string> OneTouchSpecialCharacter = new Dictionary<byte, string>()
        {
            {(byte)10, "0" },
            {(byte)11, "*" },
            {(byte)12, "#" },
            {(byte)237, "PK" },
            {(byte)241, "Sp" },
            {(byte)242, "Mc" },
            {(byte)243, "Fc" },
            {(byte)244, "St" },
            {(byte)245, "Rd" },
            {(byte)246, "Sd" },
            {(byte)247, "Ht" },
            {(byte)248, "Hk" },
            {(byte)249, "Cl" },
            {(byte)209, "P1s" },
            {(byte)210, "P2s" },
            {(byte)211, "P3s" },
            {(byte)212, "P4s" },
            {(byte)213, "P5s" },
            {(byte)214, "P6s" },
            {(byte)215, "P7s" },
            {(byte)216, "P8s" },
            {(byte)217, "P9s" },
        };

        public class TerminalInfo
        {
            /// <summary>
            /// Static, so one value is shared by all TerminalInfo instances across the process. It
            /// is set to Undefined explicitly because default(SystemType) is 0, which is NXL.
            /// </summary>
            public static SystemType CurrentSystemType { get; set; } = SystemType.Undefined;

            public int LkNum { get; set; }

            /// <summary>
            /// Has no initializer, so it stays null until assigned, whereas Names starts as an
            /// empty list. Code that reads it must check for null.
            /// </summary>
            public List<string> InvalidViews { get; set; }

            public List<string> Names { get; set; } = new List<string>();

            public string Name { get; set; } = string.Empty;

            public int OtNum { get; set; } = 12;

            public bool IsDisplayToChooseDialogOnOneTouch { get; set; }
        }
        #region [Define Window Option]

        /// <summary>
        /// Colors are kept as strings, either "#RRGGBB" hex or named colors such as Blue, so the
        /// code that uses them must convert them to a color type.
        /// </summary>
        public static class Appearance
        {
            /// <summary>
            /// A const is copied into callers at compile time, unlike the static readonly values
            /// below, so changing it means callers must be rebuilt.
            /// </summary>
            public const string DEF_FONT_FAMILY_NAME = "MS UI Gothic";

            public static readonly string MenuBackColor = "#f8ffff";
            public static readonly string HeaderBackColor = "#fffacd";
            public static readonly string PageBackColor = "#fffacd";

            public static readonly string TitleTextColor = "Blue";
            public static readonly string InfoMsgTextColor = "DarkGreen";
            public static readonly string ErrorMsgTextColor = "Red";

            public static readonly float BaseFontSize = 14f;
            public static readonly float CaptionFontSize = 16f;
            public static readonly float KTButtonLabelFontSize = 12f;
            public static readonly float KTButtonValueFontSize = 10f;

            public static readonly int TitleLeft = 15;
            public static readonly int TitleTop = 15;
            public static readonly int ContentsLeft = 15;
            public static readonly int ContentsTop = 30;
        }
        #endregion


        public enum UserType
        {
            AllUser = 0,
            Ordynary = 1,
            Maintenance = 2,
            Hotel = 3,
        }

        public enum RadioTypes : uint
        {
            SetTime = 0,
            DeletTime,
        }

        /// <summary>
        /// Starts at 1, so GREEN through RAINBOW take 1 to 8 and default(IncomingLampType) is 0,
        /// which names no member.
        /// </summary>
        public enum IncomingLampType : uint
        {
            GREEN = 1,
            RED,
            YELLOW,
            BLUE,
            CYAN,
            PURPLE,
            WHITE,
            RAINBOW,
        }

        #region -- basic setting --
        public enum RegistCountKey : uint
        {
            _800_ = 0,
            _19800_,
        }

        public enum ChargeKind : byte
        {
            UNDEFINED = 0,
            DAY,
            NIGHT,
            MIDNIGHT
        }

        /// <summary>
        /// [Flags] only changes formatting and parsing. ToString on a value that matches no member
        /// lists the members whose bits it contains; for example, 3 prints as "OUTSIDE_CITY, CITY".
        /// An exact match is used first, so 27 prints as FREE.
        /// </summary>
        [Flags]
        public enum BillingKind : byte
        {
            UNKNOWN = 0,
            DOMESTIC = 8,
            INTERNATIONAL = 6,
            BAND_NUMBER = 10,
            OUTSIDE_CITY = 1,
            CITY = 2,
            FREE = 27
        }

        public enum DayKind
        {
            WEEKDAY = 0,
            HOLIDAY,
        }

        /// <summary>
        /// No explicit values, so NOON is 0, NIGHT 1 and BREAK 2, and the default is NOON.
        /// </summary>
        public enum DayModeKind : byte
        {
            NOON,
            NIGHT,
            BREAK
        }
        /// <summary>
        /// Numbering starts at 5, so PATTERN_08 is 12. default(DayModePatternKind) is 0, which
        /// names no member.
        /// </summary>
        public enum DayModePatternKind : byte
        {
            PATTERN_01 = 5,
            PATTERN_02,
            PATTERN_03,
            PATTERN_04,
            PATTERN_05,
            PATTERN_06,
            PATTERN_07,
            PATTERN_08,
        }
        #endregion
        #region -- Line / Extension --
        /// <summary>
        /// ANALOG through NUMBER_DISPLAY take 1 to 3 by implicit increment, and the last two
        /// members are set explicitly.
        /// </summary>
        public enum LineType : uint
        {
            Undefined = 0,
            ANALOG,
            DIAL_IN,
            NUMBER_DISPLAY,
            INS64_TEL = 21,
            BROADBAND_TEL = 56
        }

        public enum HistoryAndLampKind : uint
        {
            NONE,
            KEEP_AND_OFF,
            KEEP_AND_ON
        }

        /// <summary>
        /// None is 0 and ALL is 7, and 1 to 6 cover each single period and each pair of NOON, NIGHT
        /// and BREAK, so every combination has one value.
        /// </summary>
        public enum TerminalIncomingRingingType : uint
        {
            None = 0,
            NOON_ONLY,
            NIGHT_ONLY,
            BREAK_ONLY,
            NOON_AND_NIGHT,
            NOON_AND_BREAK,
            NIGHT_AND_BREAK,
            ALL
        }

        /// <summary>
        /// Undefined is 0, TONE_01 to TONE_08 are 1 to 8, and MELODY_01 to MELODY_16 are 9 to 24,
        /// so adding a tone shifts every melody number.
        /// </summary>
        public enum IncomingSoundType : uint
        {
            Undefined = 0,
            TONE_01,
            TONE_02,
            TONE_03,
            TONE_04,
            TONE_05,
            TONE_06,
            TONE_07,
            TONE_08,
            MELODY_01,
            MELODY_02,
            MELODY_03,
            MELODY_04,
            MELODY_05,
            MELODY_06,
            MELODY_07,
            MELODY_08,
            MELODY_09,
            MELODY_10,
            MELODY_11,
            MELODY_12,
            MELODY_13,
            MELODY_14,
            MELODY_15,
            MELODY_16
        }

        public enum IncomingRejectType : ushort
        {
            EXT_NUMBER = 0x0000,
            VOICE_MAIL_TALKIE = 0x0300,
            REJECT = 0x0600,
            NONE = 0x0800,
        }

        public enum OuterHoldingTone : byte
        {
            NONE,
            MELODY_IC,
            EXTERNAL
        }

        public enum InnerHoldingTone : byte
        {
            MELODY_01,
            MELODY_02,
            MELODY_03,
            MELODY_04,
            MELODY_05,
            MELODY_06
        }

        /// <summary>
        /// CONFIG_SPECIAL_NUMBER is set to 5 explicitly, so 4 names no member.
        /// </summary>
        public enum DialDivision : uint
        {
            BASIC_EXTENSION_NUMBER = 1,
            ADDITIONAL_EXTENSION_NUMBER,
            DIALING_SERVICE_SPECIAL_NUMBER,
            CONFIG_SPECIAL_NUMBER = 5,
        }
        #endregion
        #region -- OneTouchSetting --
        /// <summary>
        /// This is the argument type of IUnitConnect.CreateConnector.
        /// </summary>
        public enum ConnectorType
        {
            Socket,
            Dummy,
        }

        /// <summary>
        /// Byte-backed, so every value lies in 0 to 255. A member without a value takes the
        /// previous one plus 1: ONE_TOUCH_INDI is 127, CANCEL 130, COMMENT 131 and MODE_HEADSET
        /// 136. Inserting a member inside such a run renumbers every member after it.
        /// </summary>
        public enum LineKeyType : byte
        {
            Undefined = 0,
            IK,
            SK,
            EK,
            EKG,
            PH,
            DK,
            ONE_TOUCH_COMMON = 126,
            ONE_TOUCH_INDI, // 127
            RECORD = 129,
            CANCEL,
            COMMENT,
            MODE_REC = 135,
            MODE_HEADSET,
            BOX = 137,
            VOL_UP = 144,
            CONNECT_EXT = 145,
            MONITOR_INT = 149,
            CUT_SEND = 151,
            SERVICE_LOCK = 153,
            HIGH_SPEC = 154,
            SECURITY = 155,
            WAITING = 156,
            IM_READ = 158,
            IM_CREATE = 159,
            TRANS_INDI = 160,
            TRANS_COMMON = 161,
            ABSN_INDI = 162,
            ABSN_COMMON = 163,
            PW_CTRL = 164,
            CHG_SYS_MODE = 165,
            PORTABILITY = 166,
            PAUSE_NOTIFY_ON_TALKING = 167,
            ABORT_INCOMMING = 168,
        }

        /// <summary>
        /// Holds IK, SK, EK and EKG, which are values 1 to 4 of LineKeyType.
        /// </summary>
        public static readonly List<LineKeyType> TypeAllowSettings = new List<LineKeyType>()
        {
            LineKeyType.IK,
            LineKeyType.SK,
            LineKeyType.EK,
            LineKeyType.EKG,
        };

        /// <summary>
        /// Holds the two one-touch key types, values 126 and 127.
        /// </summary>
        public static readonly List<LineKeyType> AllowEdit = new List<LineKeyType>()
        {
            LineKeyType.ONE_TOUCH_COMMON,
            LineKeyType.ONE_TOUCH_INDI,
        };

        /// <summary>
        /// Declared uint, yet every member except Undefined lies between 0x46 and 0xFE, and all
        /// values are distinct. Implicit runs fix many numbers: NX2_18BTEL = 0x49 makes
        /// NX2_36IPFBTEL 0x51, and the NX2_ members other than NX2_MEDIAIPTEL, NX2_DCL_PS_OR_PSKT
        /// and the NX2_DECL ones fill 0x46 to 0x64 with no gap. Likewise, NX_18IPTEL = 200 makes
        /// NX_24CCLIPTEL 205. Inserting a member inside a run would push later members onto numbers
        /// already used, such as 206 for NX_24WPIPTEL.
        /// </summary>
        public enum TerminalType : uint
        {
            Undefined = 0,
            NX2_18IPTEL = 0x60,
            NX2_24IPTEL,
            NX2_36IPTEL,
            NX2_24APFIPTEL,
            NX2_24IPFIPTEL,
            NX2_24CCLIPTEL = 0x5f,
            NX2_24RECIPTEL = 0x5e,
            NX2_18BTEL = 0x49,
            NX2_24BTEL,
            NX2_36BTEL,
            NX2_18APFBTEL,
            NX2_24APFBTEL,
            NX2_36APFBTEL,
            NX2_18IPFBTEL,
            NX2_24IPFBTEL,
            NX2_36IPFBTEL,
            NX2_24CCLBTEL = 0x46,
            NX2_36CCLBTEL,
            NX2_24RECBTEL,
            NX2_18STEL = 0x55,
            NX2_24STEL,
            NX2_36STEL,
            NX2_18APFSTEL,
            NX2_24APFSTEL,
            NX2_36APFSTEL,
            NX2_18IPFSTEL,
            NX2_24IPFSTEL,
            NX2_36IPFSTEL,
            NX2_24CCLSTEL = 0x52,
            NX2_36CCLSTEL,
            NX2_24RECSTEL,
            NX2_MEDIAIPTEL = 0xf3,
            NX_24WPIPTEL = 0xce,
            NX_24WPBTEL = 0xdd,
            NX_24WPSTEL = 0xea,
            NX_CON_SOFTPHONE = 0xd1,
            NX_18SOFTPHONE = 0xec,
            NX_24SOFTPHONE,
            NX_36SOFTPHONE,
            NX_ADVANCEDIPTEL = 0xfd,
            NX_BSLAP = 142,
            Android_alphaKT = 0xef,
            A1_SSLAP = 0x9d,
            SELF_STD_PS = 155,
            NX_IPSLAP = 0x9f,
            NX2_DCL_PS_OR_PSKT = 0xc2,
            NX_IP_CODELESS = 0xc3,
            IP_SLT = 0xf1,
            IP_SLT_2 = 0xf9,
            IP_SLT_3,
            SINGLE_TEL = 141,
            NX_18IPTEL = 200,
            NX_24IPTEL,
            NX_36IPTEL,
            NX_24APFIPTEL,
            NX_24IPFIPTEL,
            NX_24CCLIPTEL,
            NX_24RECIPTEL = 0xcf,
            NX_18BTEL = 210,
            NX_24BTEL,
            NX_36BTEL,
            NX_18APFBTEL,
            NX_24APFBTEL,
            NX_36APFBTEL,
            NX_18IPFBTEL,
            NX_24IPFBTEL,
            NX_36IPFBTEL,
            NX_24CCLBTEL,
            NX_36CCLBTEL,
            NX_24RECBTEL = 222,
            NX_18STEL = 0xdf,
            NX_24STEL,
            NX_36STEL,
            NX_18APFSTEL,
            NX_24APFSTEL,
            NX_36APFSTEL,
            NX_18IPFSTEL,
            NX_24IPFSTEL,
            NX_36IPFSTEL,
            NX_24CCLSTEL = 0xe8,
            NX_36CCLSTEL,
            NX_24RECSTEL = 235,
            ATHENA12L_ADV_IPKT = 0xfb,
            ATHENA18L_ADV_IPKT,
            PS_KT = 153,
            ATHENA36L_ADV_IPKT = 0xfe,
            NX2_DECL_BCS = 180,
            NX2_DECL_SCS = 181
        }
        #endregion
        #region -- PhoneBook --
        public enum PhoneBookKind : uint
        {
            COMMON = 0,
            INDIVIDUAL
        }

        public enum PhoneBookDialIconKind : uint
        {
            ICON_01_PHONE = 1,
            ICON_02_CODELESS,
            ICON_03_COMPANY,
            ICON_04_HOME,
            ICON_05_REP,
            ICON_06_DIRECT,
            ICON_07_FAX,
            ICON_08_CAMERA,
            ICON_09_INLINE
        }

        public enum PhoneBookDialOutAttributeKind : uint
        {
            GENERAL_OUTLINE = 0,
            PBX_OUTLINE,
            INLINE
        }

        /// <summary>
        /// Byte values 0 to 4 in declaration order. NONE is last (4), so
        /// default(PhoneBookInterlockingKind) is ONLY_INDIVIDUAL, not NONE.
        /// </summary>
        public enum PhoneBookInterlockingKind : byte
        {
            ONLY_INDIVIDUAL = 0,
            ONLY_COMMON,
            BOTH_BUT_PROIORITY_INDIVI,
            BOTH_BUT_PROIORITY_COMMON,
            NONE
        }


        /// <summary>
        /// The index equals the group number: index 0 is the "not specified" entry and 1 to 9 are
        /// the group labels, ten entries in all.
        /// </summary>
        public readonly static List<string> GroupNames = new List<string>()
        {
            "指定なし",
            "グループ1",
            "グループ2",
            "グループ3",
            "グループ4",
            "グループ5",
            "グループ6",
            "グループ7",
            "グループ8",
            "グループ9",
        };
        #endregion

        #region -- Backlight --
        /// <summary>
        /// Starts at 1 with Undefined as 4, so default(BackLight) is 0, not Undefined.
        /// </summary>
        public enum BackLight
        {
            OffAlways = 1,
            OnAlways = 2,
            OnOperating = 3,
            Undefined = 4,
        }
        #endregion

        #region -- Call Forwarding --

        /// <summary>
        /// Pairs each display caption with a number equal to the matching SearchType member, from
        /// MemoryNumber 0 to Dial4 6. Nothing in the code links the two, so both must be changed
        /// together.
        /// </summary>
        public readonly static List<SearchTypeComboBoxItem> SearchTypes = new List<SearchTypeComboBoxItem>()
        {
            new SearchTypeComboBoxItem("メモリ番号", 0),
            new SearchTypeComboBoxItem("フリガナ", 1),
            new SearchTypeComboBoxItem("グループ番号", 2),
            new SearchTypeComboBoxItem("ダイヤル1", 3),
            new SearchTypeComboBoxItem("ダイヤル2", 4),
            new SearchTypeComboBoxItem("ダイヤル3", 5),
            new SearchTypeComboBoxItem("ダイヤル4", 6),
        };

        public enum SearchType
        {
            MemoryNumber = 0,
            Furigana,
            GroupNumber,
            Dial1,
            Dial2,
            Dial3,
            Dial4,
        }

        public enum SortType
        {
            ASC = 0,
            DESC = 1,
        }

        #endregion

        #region -- SIP Setting --

        public enum SIPTransferKind : byte
        {
            OUTLINE = 0,
            INLINE
        }

        public enum SIPOuterTransferTarget : byte
        {
            BOTH = 0,
            ONLY_INLINE_CALL,
            ONLY_OUTLINE_CALL,
        }

        #endregion

        public enum FirmwareInfo : ushort
        {
            UNDEFINED = 0,
            NOT_LATEST = 1,
            LATEST = 2,
            IMPORTANT = 3,
            EMERGENCY = 4,
        }

        /// <summary>
        /// Mixes hex and decimal literals: NO_RESPONSE is decimal 99 (0x63), and INVALID is 0xFFFF,
        /// which is ushort.MaxValue. No member is 0, so default(FirmwareDownloadingStatus) has no
        /// name.
        /// </summary>
        public enum FirmwareDownloadingStatus : ushort
        {
            EXISTS = 0x0001,
            FAIL_QUERY = 0x0004,
            RUNNING = 0x0006,
            NO_RESPONSE = 99,
            INVALID = 0xFFFF,
        }

        /// <summary>
        /// Undefined is uint.MaxValue so that 0 can stand for NXL. A zero-initialized SystemType
        /// therefore reads as NXL, not Undefined.
        /// </summary>
        public enum SystemType : uint
        {
            Undefined = 0xFFFFFFFF,
            NXL = 0x00000000,
            NX2L = 0x00000001,
            N1 = 0x00000002,
        }
    }
}
