/*
 * Holds one failure shape and three success shapes, each a different class with distinct property
 * names. TerminalType is the type imported from Constant by the static using. Lists and strings
 * are stored as passed, without copying.
 */
using System.Collections.Generic;
using static Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants.Constant;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 失敗時のメッセージを保持する処理結果です（1080）。
    /// </summary>
    /// <remarks>
    /// 成功時の結果は手順ごとに別のクラスで返します。集約結果は同じ名前の値を先の手順から採るため、
    /// 1つのクラスで全ての名前を公開すると、後の手順の値が先の手順の空の値に隠れます。
    /// </remarks>
    internal class MessageResult<T>
    {
        public MessageResult(T message)
        {
            // The as-cast yields the text only when the message is a string; any other T, or null,
            // leaves ValidationError null.
            ValidationError = message as string;
        }

        /// <summary>エラーメッセージ。</summary>
        public string ValidationError { get; }
    }

    /// <summary>
    /// ターミナルタイプ拡張情報の読込結果です（1080 手順3）。
    /// </summary>
    internal class TerminalTypeExtResult
    {
        public TerminalTypeExtResult(string terminalTypeName, TerminalType terminalTypeForCommand)
        {
            TerminalTypeName = terminalTypeName;
            // Stored unchanged; the line-key count is decided later from this value, not here.
            TerminalTypeForCommand = terminalTypeForCommand;
        }

        /// <summary>端末種別の名称。</summary>
        public string TerminalTypeName { get; }

        /// <summary>コマンド作成に使う端末種別。回線キーランプの読込で回線キー数を決めます。</summary>
        public TerminalType TerminalTypeForCommand { get; }
    }

    /// <summary>
    /// AT応答の読込結果です（1080 読込手順5）。書込時に同じ名前で読み戻します。
    /// </summary>
    internal class AteResult
    {
        /// <summary>
        /// The response text and the lamp data are stored side by side, and neither is parsed
        /// further here.
        /// </summary>
        public AteResult(string ateResponse, int extensionOfLineKeyLampData)
        {
            ATEResponse = ateResponse;
            ExtensionOfLineKeyLampData = extensionOfLineKeyLampData;
        }

        /// <summary>AT応答（第12欄を空にした応答データ）。</summary>
        public string ATEResponse { get; }

        /// <summary>内線用回線キーランプデータ。</summary>
        public int ExtensionOfLineKeyLampData { get; }
    }

    /// <summary>
    /// 回線キーランプ点灯パターンの読込結果です（1080 読込手順6）。書込時に同じ名前で読み戻します。
    /// </summary>
    internal class LineKeyLampResult
    {
        /// <summary>
        /// The three lists are stored by reference and indexed per line key, but their lengths are
        /// not checked against each other.
        /// </summary>
        public LineKeyLampResult(List<int> lineKeyTypes, List<int> lineKeyLampDatas, List<string> receivedCommandParamsOfLineKeys)
        {
            LineKeyTypes = lineKeyTypes;
            LineKeyLampDatas = lineKeyLampDatas;
            ReceivedCommandParamsOfLineKeys = receivedCommandParamsOfLineKeys;
        }

        /// <summary>回線キーごとの回線種別。</summary>
        public List<int> LineKeyTypes { get; }

        /// <summary>回線キーごとのランプデータ。</summary>
        public List<int> LineKeyLampDatas { get; }

        /// <summary>回線キーごとの応答データ。</summary>
        public List<string> ReceivedCommandParamsOfLineKeys { get; }
    }
}
