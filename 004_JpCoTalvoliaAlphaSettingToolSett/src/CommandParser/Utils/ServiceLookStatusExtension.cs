/*
 * Turns a list of flags into service-lock labels, keeping their order and count.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils
{
    /// <summary>
    /// サービスロック設定に関する拡張子を保持します
    /// </summary>
    public static class ServiceLookStatusExtension
    {
        // サービスロック表記：「制限」
        private static readonly string RESTRICTION = "制限";

        // サービスロック表記：「非制限」
        private static readonly string UNRESTRICTED = "非制限";

        /// <summary>
        /// サービスロック状態リストを取得する
        /// </summary>
        public static List<string> GetServiceLookStatusList(this List<bool> boolLst) => boolLst.Select((b) =>
        {
            // true maps to the restricted label and false to the unrestricted one; a null list
            // throws ArgumentNullException from Select.
            return b ? RESTRICTION : UNRESTRICTED;
        }).ToList();
    }
}
