/*
 * Settings holder with no validation or defaults, so the list properties stay null until assigned.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.Common
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 料金設定画面（3010、3021）の設定項目です。プロパティ名が指令の引数名になります。
    /// </summary>
    public class SettingInfo
    {
        public int HolidaysCount { get; set; }

        public int DefaultYear { get; set; }

        public List<DateTime> NationalHolidays { get; set; }

        public string InvalidDateString { get; set; }

        /// <summary>
        /// The time lists hold doubles while the fee lists hold ints, and nothing here ties the
        /// lengths of the lists together.
        /// </summary>
        public List<double> NoonTimes { get; set; }

        public List<double> NightTimes { get; set; }

        public List<double> MidNightTimes { get; set; }

        public List<int> NoonFees { get; set; }

        public List<int> NightFees { get; set; }

        public List<int> MidNightFees { get; set; }

        public bool IsAllDay { get; set; }
    }
}
