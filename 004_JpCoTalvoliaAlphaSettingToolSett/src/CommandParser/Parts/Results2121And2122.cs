/*
 * Failure, read and write-completed results for the holiday and weekday settings. The holiday
 * result merges separate month and day lists into text at construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 失敗時のメッセージを保持する処理結果です（2121、2122）。
    /// </summary>
    /// <typeparam name="T">メッセージの型</typeparam>
    internal class RetraySend<T>
    {
        public RetraySend(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// 休日設定の読出結果です（2121）。
    /// </summary>
    /// <typeparam name="T1">月のリストの型</typeparam>
    /// <typeparam name="T2">日のリストの型</typeparam>
    internal class ReadCompleted<T1, T2>
        where T1 : IEnumerable<int>
        where T2 : IEnumerable<int>
    {
        public ReadCompleted(T1 months, T2 days)
        {
            // Pairs months and days by position and pads each to two digits, so month 1 with day 5
            // gives "0105". Zip stops at the shorter list, and ToList runs the merge immediately.
            Holidays = months.Zip(days, (month, day) => $"{month:D2}{day:D2}").ToList();
        }

        /// <summary>休日（月日 MMDD、60行）。書込の「Holidays」と同じ形式です。</summary>
        public List<string> Holidays { get; }
    }

    /// <summary>
    /// 曜日時刻設定の読出結果です（2122）。
    /// </summary>
    /// <typeparam name="T">値の型</typeparam>
    internal class ReadCompleted<T>
    {
        /// <summary>
        /// The value is kept as given, with no reshaping.
        /// </summary>
        public ReadCompleted(T dayOfWeekOff)
        {
            DayOfWeekOff = dayOfWeekOff;
        }

        /// <summary>曜日ごとの非番設定（7曜日×5枠、枠ごとに曜日順）。</summary>
        public T DayOfWeekOff { get; }
    }

    /// <summary>
    /// 書込が完了したことを示す処理結果です（2121、2122）。
    /// </summary>
    internal class SendCompleted
    {
    }
}
