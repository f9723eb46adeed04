/*
 * Clock and reboot-reservation results: one failure message, five clock fields and two reservation
 * fields, each set once by its constructor and read by property name.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// システム時計（2050）・再起動予約（2060）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    internal class TOuple1Params<T>
    {
        public TOuple1Params(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// システム時計（2050）の読込結果です。書込は同じ名前で値を受け取ります。
    /// </summary>
    internal class TOuple5Params<T1, T2, T3, T4, T5>
    {
        /// <summary>
        /// Fields map by position, year first and minute last. No range check is done here, so a
        /// month of 13 would be stored as is.
        /// </summary>
        public TOuple5Params(T1 calYear, T2 calMonth, T3 calDay, T4 calHour, T5 calMin)
        {
            CalYear = calYear;
            CalMonth = calMonth;
            CalDay = calDay;
            CalHour = calHour;
            CalMin = calMin;
        }

        /// <summary>年（下2桁）。</summary>
        public T1 CalYear { get; }

        /// <summary>月。</summary>
        public T2 CalMonth { get; }

        /// <summary>日。</summary>
        public T3 CalDay { get; }

        /// <summary>時。</summary>
        public T4 CalHour { get; }

        /// <summary>分。</summary>
        public T5 CalMin { get; }
    }

    /// <summary>
    /// 再起動予約（2060）の読込結果です。書込は同じ名前で値を受け取ります。
    /// </summary>
    internal class TOuple2Params<T1, T2>
    {
        /// <summary>
        /// The date-time is kept in whatever form T has; no parsing to DateTime happens here.
        /// </summary>
        public TOuple2Params(T1 reservationDateTime, T2 reservationStatus)
        {
            ReservationDateTime = reservationDateTime;
            ReservationStatus = reservationStatus;
        }

        /// <summary>予約日時（yyyy-MM-dd HH:mm）。</summary>
        public T1 ReservationDateTime { get; }

        /// <summary>予約状態。</summary>
        public T2 ReservationStatus { get; }
    }
}
