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
        /// This throws KeyNotFoundException for any LineKeyType value without an entry in the name
        /// table, for example a value made from an unmapped byte by ToLineKeyType.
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
                {Constant.LineKeyType.iK, "IK" },
                {Constant.LineKeyType.sK, "SK"},
                {Constant.LineKeyType.eK, "EK"},
                {Constant.LineKeyType.pH, "PH"},
                {Constant.LineKeyType.dK, "DK"},
                {Constant.LineKeyType.OneTouch, "ワンタッチ（共通）"},
                {Constant.LineKeyType.OneTouchOriginal, "ワンタッチ（個別）"},
                {Constant.LineKeyType.Record, "録音"},
                {Constant.LineKeyType.Cancel, "取消"},
                {Constant.LineKeyType.Comment, "コメント"},
                {Constant.LineKeyType.RecordMode, "録音モード"},
                {Constant.LineKeyType.HeadsetMode, "ヘッドセットモード"},
                {Constant.LineKeyType.Box, "ボックス"},
                {Constant.LineKeyType.ReceiveVolumeUp, "受話音量増大"},
                {Constant.LineKeyType.CoopExternal, "外部連携"},
                {Constant.LineKeyType.MonitorInterrupt, "モニタ／割込"},
                {Constant.LineKeyType.RememberToSend, "送話カット"},
                {Constant.LineKeyType.ServiceLock, "サービスロック"},
                {Constant.LineKeyType.HighQuality, "高音質"},
                {Constant.LineKeyType.Security, "セキュリティ"},
                {Constant.LineKeyType.Waited, "お待たせ"},
                {Constant.LineKeyType.IMRead, "IM読出"},
                {Constant.LineKeyType.IMCreate, "IM作成"},
                {Constant.LineKeyType.OriginalTransfer, "個別転送"},
                {Constant.LineKeyType.CommonTransfer, "共通転送"},
                {Constant.LineKeyType.OriginalAnswerMachine, "個別留守" },
                {Constant.LineKeyType.CommonAnswerMachine, "共通留守"},
                {Constant.LineKeyType.FeedingControl, "給電制御（HUB-G)" },
                {Constant.LineKeyType.SystemModeSelector, "システムモード切替" },
                {Constant.LineKeyType.Portability, "ポータビリティ" },
                {Constant.LineKeyType.CallSuspension, "通信中着信通知一時停止" },
                {Constant.LineKeyType.IncomingRejection, "着信拒否" }
            };
    }
}
