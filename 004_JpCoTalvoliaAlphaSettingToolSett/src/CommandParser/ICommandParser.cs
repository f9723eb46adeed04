using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser
{
    /// <summary>
    /// Sequence numbers select entries in a parser's command and result tables. A command builder
    /// and its result parser share the same key.
    /// </summary>
    public interface ICommandParser
    {
        #region 各種コマンドの総数を取得

        /// <summary>
        /// 現在のR_0x命令の総数の取得
        /// </summary>
        /// <returns>R_0x命令の総数</returns>
        int GetCountOfReadCommand();

        /// <summary>
        /// 現在のR_2x命令の総数の取得
        /// </summary>
        /// <returns>R_2x命令の総数</returns>
        int GetCountOfWriteCommand();

        /// <summary>
        /// 現在のB命令の総数の取得
        /// </summary>
        /// <returns>B命令の総数</returns>
        int GetCountOfCopyCommand();

        #endregion

        #region 通信フェーズにそれぞれのコマンド送受信の詳細情報を返却

        /// <summary>
        /// アクションフェーズと結果格納済み送信コマンドから
        /// コマンドリストを返却
        /// </summary>
        /// <param name="sequenceNumber">アクションフェーズで使用中の結果取得のタグ名</param>
        /// <param name="actionArgs">アクションフェーズの情報</param>
        /// <returns>(IsSucceeded = 結果取得失敗, IsError = 結果取得成功で不正なアクション, RequestCommands = 送信フェーズで使用するコマンドリスト )</returns>
        IEnumerable<CommandRequestBox> ConvertToReadCommand(string sequenceNumber, ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs = null);

        /// <summary>
        /// 受信したコマンドから必要情報を抜粋して返却
        /// </summary>
        /// <param name="sequenceNumber">アクションフェーズで使用中の結果取得のタグ名</param>
        /// <param name="response">受信情報</param>
        /// <returns>(IsSucceeded = 処理成功/失敗, IsError = コマンド送受信では正常だが不正情報で異常発生, Contents = テキスト )</returns>
        ActionResult ConvertToReadResult(string sequenceNumber, IEnumerable<string> response);

        /// <summary>
        /// アクションフェーズと結果格納済み送信コマンドから
        /// コマンドリストを返却
        /// アクションフェーズの情報からコマンドを生成
        /// </summary>
        /// <param name="sequenceNumber">アクションフェーズで使用中の結果取得のタグ名</param>
        /// <param name="actionArgs">アクションフェーズの情報</param>
        IEnumerable<CommandRequestBox> ConvertToWriteCommand(string sequenceNumber, ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs = null);

        /// <summary>
        /// 受信したコマンドから必要情報を抜粋して返却
        /// </summary>
        /// <param name="sequenceNumber">アクションフェーズで使用中の結果取得のタグ名</param>
        /// <param name="response">受信情報</param>
        /// <returns>(IsSucceeded = 処理成功/失敗, IsError = コマンド送受信では正常だが不正情報で異常発生, Contents = テキスト )</returns>
        ActionResult ConvertToWriteResult(string sequenceNumber, IEnumerable<string> response);

        /// <summary>
        /// アクションフェーズと結果格納済み送信コマンドから
        /// コマンドリストを返却
        /// アクションフェーズの情報からコマンドを生成
        /// </summary>
        /// <param name="sequenceNumber">アクションフェーズで使用中の結果取得のタグ名</param>
        /// <param name="actionArgs">アクションフェーズの情報</param>
        /// <returns>(IsSucceeded = 結果取得失敗, IsError = 結果取得成功で不正なアクション, RequestCommands = 送信フェーズで使用するコマンドリスト )</returns>
        IEnumerable<CommandRequestBox> ConvertToCopyCommand(string sequenceNumber, ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs = null);

        /// <summary>
        /// 受信したコマンドから必要情報を抜粋して返却
        /// </summary>
        /// <param name="sequenceNumber">アクションフェーズで使用中の結果取得のタグ名</param>
        /// <param name="response">受信情報</param>
        /// <returns>(IsSucceeded = 処理成功/失敗, IsError = コマンド送受信では正常だが不正情報で異常発生, Contents = テキスト )</returns>
        ActionResult ConvertToCopyResult(string sequenceNumber, IEnumerable<string> response);

        /// <summary>
        /// 結果蓄積メソッド
        /// </summary>
        /// <param name="actionResult"></param>
        void AddActionResult(ActionResult actionResult);

        /// <summary>
        /// 結果集約メソッド
        /// </summary>
        /// <returns></returns>
        ActionResult GetAggrecatedActionResult();

        #endregion
    }
}
