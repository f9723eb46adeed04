/*
 * Dial registration results: a failure message, the count kind together with the memory entries,
 * and the group names. Each stores its arguments once, by reference, with no checks.
 */
using System.Collections.Generic;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// ダイヤル登録（2042）の失敗時のメッセージを保持する処理結果です。
    /// </summary>
    internal class ErrorMessageContent
    {
        public ErrorMessageContent(string message)
        {
            ValidationError = message;
        }

        /// <summary>エラーメッセージ。</summary>
        public string ValidationError { get; }
    }

    /// <summary>
    /// ダイヤル登録（2042）のメモリ情報の読込結果です。書込は MemoryInfoList を受け取ります。
    /// </summary>
    internal class ParsedDialRegisterDataContentWithRegistCountKind
    {
        /// <summary>
        /// Each memory entry is a tuple of sixteen unnamed strings, so fields are reached as Item1
        /// to Item16 and their meaning depends only on the order in which they were filled.
        /// </summary>
        public ParsedDialRegisterDataContentWithRegistCountKind(int registCountKind,
            List<(string, string, string, string, string, string, string, string, string, string, string, string,
                string, string, string, string)> memoryInfoList)
        {
            RegistCountKind = registCountKind;
            MemoryInfoList = memoryInfoList;
        }

        /// <summary>登録件数区分。</summary>
        public int RegistCountKind { get; }

        /// <summary>メモリ情報の一覧。</summary>
        public List<(string, string, string, string, string, string, string, string, string, string, string, string,
            string, string, string, string)> MemoryInfoList { get; }
    }

    /// <summary>
    /// ダイヤル登録（2042）のグループ名の読込結果です。
    /// </summary>
    internal class ParsedDialRegisterDataContent
    {
        /// <summary>
        /// No count check is made here, so the list holds whatever number of names it is given.
        /// </summary>
        public ParsedDialRegisterDataContent(List<string> groupNames)
        {
            GroupNames = groupNames;
        }

        /// <summary>グループ名の一覧（10件）。</summary>
        public List<string> GroupNames { get; }
    }
}
