/*
 * Result holders for the charge settings, each storing its constructor arguments in get-only
 * properties whose names are what later steps read. The empty classes only signal a successful
 * write. Message, Message<T> and Message<T1..T6> can share a name because C# tells types apart by
 * generic arity.
 */
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 料金設定（3010、3021、3023）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    /// <typeparam name="T">メッセージの型</typeparam>
    internal class Message<T>
    {
        /// <summary>
        /// Stores the message as given; with T as string, this is the error text for a failed step.
        /// </summary>
        public Message(T message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public T ValidationError { get; }
    }

    /// <summary>
    /// 内容を持たない成功時の処理結果です（3021 書き込み）。
    /// </summary>
    internal class Message
    {
    }

    /// <summary>
    /// 国内料金表（3021）の読み取り結果です。プロパティ名は書き込み時の引数名（<c>SettingInfo</c>）と同じです。
    /// </summary>
    internal class Message<T1, T2, T3, T4, T5, T6>
    {
        /// <summary>
        /// Arguments map to properties strictly by position, so callers must pass the time before
        /// the fee for each band.
        /// </summary>
        public Message(T1 noonTimes, T2 noonFees, T3 nightTimes, T4 nightFees, T5 midNightTimes, T6 midNightFees)
        {
            NoonTimes = noonTimes;
            NoonFees = noonFees;
            NightTimes = nightTimes;
            NightFees = nightFees;
            MidNightTimes = midNightTimes;
            MidNightFees = midNightFees;
        }

        /// <summary>昼間の時間。</summary>
        public T1 NoonTimes { get; }

        /// <summary>昼間の料金。</summary>
        public T2 NoonFees { get; }

        /// <summary>夜間の時間。</summary>
        public T3 NightTimes { get; }

        /// <summary>夜間の料金。</summary>
        public T4 NightFees { get; }

        /// <summary>深夜の時間。</summary>
        public T5 MidNightTimes { get; }

        /// <summary>深夜の料金。</summary>
        public T6 MidNightFees { get; }
    }

    /// <summary>
    /// 休日設定（3010）の読み取り結果です。
    /// </summary>
    /// <typeparam name="T">休日一覧の型</typeparam>
    internal class MessageHoliday<T>
    {
        /// <summary>
        /// No copy is made: when T is a list, later changes by the caller show through
        /// NationalHolidays.
        /// </summary>
        public MessageHoliday(T nationalHolidays)
        {
            NationalHolidays = nationalHolidays;
        }

        /// <summary>休日一覧（書き込み時の引数名と同じ）。</summary>
        public T NationalHolidays { get; }
    }

    /// <summary>
    /// 暗記番号リスト表示（3023）の読み取り結果です。
    /// </summary>
    /// <typeparam name="T">暗記番号一覧の型</typeparam>
    internal class Success<T>
    {
        /// <summary>
        /// DialList keeps the reference passed in, so the detail read that follows sees exactly the
        /// list stored here.
        /// </summary>
        public Success(T dialList)
        {
            DialList = dialList;
        }

        /// <summary>16進拡張ダイアルの暗記番号一覧（次の詳細表示読み取りが参照）。</summary>
        public T DialList { get; }
    }

    /// <summary>
    /// 暗記番号詳細表示（3023）の読み取り結果です。
    /// </summary>
    /// <typeparam name="T">暗記番号情報一覧の型</typeparam>
    internal class DialInfo<T>
    {
        /// <summary>
        /// Stores the list reference unchanged; no validation or ordering is applied.
        /// </summary>
        public DialInfo(T dialInfoList)
        {
            DialInfoList = dialInfoList;
        }

        /// <summary>暗記番号・帯域番号・IDの一覧（料金表の読み取りが参照）。</summary>
        public T DialInfoList { get; }
    }

    /// <summary>
    /// 移動機他社料金表（3023）の読み取り結果です。
    /// </summary>
    /// <typeparam name="T">料金表の型</typeparam>
    internal class Value<T>
    {
        /// <summary>
        /// ValueTypes holds whatever table it was given, by reference and unaltered.
        /// </summary>
        public Value(T valueTypes)
        {
            ValueTypes = valueTypes;
        }

        /// <summary>暗記番号ごとの料金表（書き込み時の引数名と同じ）。</summary>
        public T ValueTypes { get; }
    }

    /// <summary>
    /// 内容を持たない成功時の処理結果です（3023 書き込み）。
    /// </summary>
    internal class None
    {
    }

    /// <summary>
    /// 内容を持たない成功時の処理結果です（3022 書き込み）。
    /// </summary>
    internal class SetResult
    {
    }
}
