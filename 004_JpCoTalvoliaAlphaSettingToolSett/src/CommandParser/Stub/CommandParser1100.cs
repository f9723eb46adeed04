/*
 * Fills the four parser maps inherited from BaseCommandParser, each with a single entry under the
 * information identifier "1". The read command builder produces no requests, and the read result
 * parser ignores the device response and returns a fixed server address, port and office number as
 * a three-string tuple. The write command builder reads the extension number, backlight and
 * lighting-seconds values from ActionArgs but discards them and sends no requests. The write
 * result parser reports success. Because every map uses only the key "1", any other identifier has
 * no entry in these dictionaries.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    /// <summary>
    /// 基本設定＞番号設定コマンドパーサクラス
    /// </summary>
    class CommandParser1100 : BaseCommandParser
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser1100()
        {
            //読み出し専用のパーサーマップを作成
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                    //情報識別子1
                    "1", (actionArgs, commandArgs)
                    =>
                    {
                        // Both lambda parameters are ignored, and the returned list is empty, so a
                        // read for identifier "1" yields zero CommandRequestBox items to send.
                        var request = new List<CommandRequestBox>();
                        // A new list is created on each call, so callers never share or mutate the
                        // same instance.
                        return request;
                    }
                }
            };

            //読み出し専用のレスポンスパーサーマップを作成
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    //情報識別子1
                    "1", 
                    response
                    =>
                    {
                        //SIPサーバーアドレス
                        string serverAddress = string.Empty;
                        //SIPサーバーポート番号
                        string portNumber = string.Empty;
                        //拠点番号
                        string offcineNumber = string.Empty;

                        // 固定値をセットする　※設備の仕様、内製設計などにより実装の変更の可能性があります
                        serverAddress = "101";   // SIPサーバーアドレスは101
                        // These assignments replace the string.Empty defaults, so the result is
                        // the same for any response, including an empty sequence. The response is
                        // never enumerated or dereferenced. The order address, port, office number
                        // fixes the tuple positions Item1, Item2 and Item3, so reordering here
                        // changes which value sits at each position.
                        portNumber = "3";        // SIPサーバーポート番号は3
                        // All three values are kept as strings rather than numbers, so "40"
                        // reaches the tuple exactly as written, with no parsing or range check.
                        offcineNumber = "40";    // 拠点番号は40
                        
                        // 取得データをActionResultにセットする
                        return new ActionResult(true)
                        {
                            // 返却値初期化
                            // 返却する値は、呼び出し事態の処理（ActSettingReader.cs）にて
                            // パーサー(XXXParser.cs）を呼び出し、辞書（Dictionary<string, string>）で扱う
                            
                            // タプル型(Tuple）を利用して設定する
                            // ここではTuple<T1, T2, T3>型を使用しているが、Tuple<T>からTuple<T1, T2, T3, T4, T5, T6, T7, T8>型まで利用できる
                            Contents = new Tuple<string, string, string>(serverAddress, portNumber, offcineNumber)
                        };
                    }
                }
            };

            //書き込み専用のパーサーマップを作成
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                    //情報識別子1
                    "1", (actionArgs, commandArgs)
                    =>
                    {
                        //この処理ではCommandSeedは配列で取得するので、
                        //ActionArgsと合わせてInstructionParsrのメソッドに渡さないよう
                        //new List<CommandRequestBox>();して返却する

                        // 分機番号
                        actionArgs.GetValue("ExtensionNumber");
                        // バックライト設定
                        actionArgs.GetValue("BacklightConfiguration");
                        // 点灯秒数
                        actionArgs.GetValue("LightingSeconds");

                        // ここでは空のリクエストボックスを返す
                        return new List<CommandRequestBox>();
                    }
                }
            };

            //書き込み専用のレスポンスパーサーマップを作成
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
            {
                {
                    //情報識別子1
                    "1", response
                    =>
                    {
                        // The response is not inspected, so a write under identifier "1" is
                        // reported as successful whatever lines come back. This also holds when no
                        // requests were built, since the write command builder returns an empty
                        // list.
                        return new ActionResult(true);
                    }
                }
            };
        }
    }
}
