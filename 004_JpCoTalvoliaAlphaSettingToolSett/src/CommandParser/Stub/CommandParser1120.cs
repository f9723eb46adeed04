/*
 * Fills all four parser maps under identifier "1" for the terminal comment. Both command builders
 * read "MsgBox" from ActionArgs as a string and then discard the value. Each returns a list
 * holding one default CommandRequestBox, whereas the other parsers here return empty lists. The
 * read result parser ignores the response and returns a one-item tuple with a fixed two-line
 * string split by "\n". The write result parser reports success.
 */
using System;
using System.Collections.Generic;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Stub
{
    /// <summary>
    /// 基本設定＞端末コメントコマンドパーサクラス
    /// </summary>
    class CommandParser1120 : BaseCommandParser
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser1120()
        {
            //読み出し専用のパーサーマップを作成
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                    //情報識別子1
                    "1", (actionArgs, commandArgs)
                    =>
                    {
                        // 端末コメントを取得
                        actionArgs.GetValue<string>("MsgBox");

                        //この処理ではCommandSeedは配列で取得するので、
                        //ActionArgsと合わせてInstructionParsrのメソッドに渡さないよう
                        //new List<CommandRequestBox>()配列にして返却する
                        var request = new List<CommandRequestBox>()
                        {
                            new CommandRequestBox()
                        };
                        // The returned list always has exactly one element, created with the
                        // parameterless constructor. Nothing from the "MsgBox" value is copied
                        // into it, so any field of that box is left at whatever the constructor
                        // sets. A caller iterating the result therefore sees one request
                        // regardless of the comment text.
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
                        // 取得データをActionResultにセットする
                        return new ActionResult(true)
                        {
                            // 返却値初期化
                            // 返却する値は、呼び出し事態の処理（ActSettingReader.cs）にて
                            // パーサー(XXXParser.cs）を呼び出し、辞書（Dictionary<string, string>）で扱う
                            
                            // タプル型(Tuple）を利用して設定する
                            // ここではTuple<T>型を使用して設定している（Tには設定できるデータ型）
                            Contents = new Tuple<string>("あいう\nえお")
                        };
                    }
                }
            };

            //書き込み専用のパーサーマップを作成
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                    //情報識別子1
                    "1", (actionArgs, CommandArgs)
                    =>
                    {
                        // 端末コメントを取得
                        actionArgs.GetValue<string>("MsgBox");

                        // ここではListに空のリクエストボックスを返す
                        return new List<CommandRequestBox>()
                        {
                            new CommandRequestBox()
                        };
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
                        // The response is not read, so the write reports success even for an empty
                        // or null sequence. This matches the write command builder above, which
                        // always produces one request box whatever "MsgBox" held.
                        return new ActionResult(true);
                    }
                }
            };
        }
    }
}
