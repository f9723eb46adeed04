/*
 * Converts line key type enum values to decimal or hex strings through their byte value, converts
 * back from a byte, and gives each value a display name. The digit argument is passed unchanged to
 * ToDec or ToHex, and its default is int.MinValue. ToLineKeyType uses Enum.ToObject, which accepts
 * any byte whether or not a named member exists. ToName looks the value up in a static dictionary,
 * so passing such an unnamed value to ToName throws.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// iK回線種別に関する拡張子を保持します
    /// </summary>
    public static class LineKeyTypeExtension
    {
        /// <summary>
        /// The indexer throws KeyNotFoundException for any value missing from _lineKeyTypeNames, so
        /// a new enum member needs an entry there as well. The dictionary is initialized before its
        /// first use even though it is declared below. A duplicate key in its initializer would
        /// throw during type initialization, and every member of this class would then fail.
        /// </summary>
        public static string ToName(this Constant.LineKeyType lineKeyType) => _lineKeyTypeNames[lineKeyType];

        /// <summary>
        /// iK回線種別を文字列(10進数)に変換する
        /// </summary>
        /// <param name="lineKeyType">iK回線種別</param>
        public static string ToDecString(this Constant.LineKeyType lineKeyType, int digit = int.MinValue) =>
            ((byte)lineKeyType).ToDec(digit);

        /// <summary>
        /// iK回線種別を文字列(16進数)に変換する
        /// </summary>
        /// <param name="lineKeyType">iK回線種別</param>
        public static string ToHexString(this Constant.LineKeyType lineKeyType, int digit = int.MinValue) =>
            ((byte)lineKeyType).ToHex(digit);

        /// <summary>
        /// uint値をiK回線種別に変換する
        /// </summary>
        /// <param name="value">uint値</param> 
        public static Constant.LineKeyType ToLineKeyType(this byte value) =>
            (Constant.LineKeyType)Enum.ToObject(typeof(Constant.LineKeyType), value);

        /// <summary>
        /// iK回線種別名の辞書
        /// </summary>
        private static readonly IDictionary<Constant.LineKeyType, string> _lineKeyTypeNames =
            new Dictionary<Constant.LineKeyType, string>
            {
                {Constant.LineKeyType.Undefined, "未定義" },
                {Constant.LineKeyType.IK, "IK" },
                {Constant.LineKeyType.SK, "SK"},
                {Constant.LineKeyType.EK, "EK"},
                {Constant.LineKeyType.PH, "PH"},
                {Constant.LineKeyType.DK, "DK"},
                {Constant.LineKeyType.ONE_TOUCH_COMMON, "ワンタッチ（共通）"},
                {Constant.LineKeyType.ONE_TOUCH_INDI, "ワンタッチ（個別）"},
                {Constant.LineKeyType.RECORD, "録音"},
                {Constant.LineKeyType.CANCEL, "取消"},
                {Constant.LineKeyType.COMMENT, "コメント"},
                {Constant.LineKeyType.MODE_REC, "録音モード"},
                {Constant.LineKeyType.MODE_HEADSET, "ヘッドセットモード"},
                {Constant.LineKeyType.BOX, "ボックス"},
                {Constant.LineKeyType.VOL_UP, "受話音量増大"},
                {Constant.LineKeyType.CONNECT_EXT, "外部連携"},
                {Constant.LineKeyType.MONITOR_INT, "モニタ／割込"},
                {Constant.LineKeyType.CUT_SEND, "送話カット"},
                {Constant.LineKeyType.SERVICE_LOCK, "サービスロック"},
                {Constant.LineKeyType.HIGH_SPEC, "高音質"},
                {Constant.LineKeyType.SECURITY, "セキュリティ"},
                {Constant.LineKeyType.WAITING, "お待たせ"},
                {Constant.LineKeyType.IM_READ, "IM読出"},
                {Constant.LineKeyType.IM_CREATE, "IM作成"},
                {Constant.LineKeyType.TRANS_INDI, "個別転送"},
                {Constant.LineKeyType.TRANS_COMMON, "共通転送"},
                {Constant.LineKeyType.ABSN_INDI, "個別留守" },
                {Constant.LineKeyType.ABSN_COMMON, "共通留守"},
                {Constant.LineKeyType.PW_CTRL, "給電制御（HUB-G)" },
                {Constant.LineKeyType.CHG_SYS_MODE, "システムモード切替" },
                {Constant.LineKeyType.PORTABILITY, "ポータビリティ" },
                {Constant.LineKeyType.PAUSE_NOTIFY_ON_TALKING, "通信中着信通知一時停止" },
                {Constant.LineKeyType.ABORT_INCOMMING, "着信拒否" }
            };
    }
}
