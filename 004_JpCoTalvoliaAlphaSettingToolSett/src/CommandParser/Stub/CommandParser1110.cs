/*
 * Fills only the two read maps for identifier "1". The write maps are not assigned in this
 * constructor, so they keep whatever BaseCommandParser gives them. The read command builder
 * returns no requests. The read result parser ignores the response and returns a pair: the string
 * "1" and a fixed four-entry list of backlight settings.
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
    class CommandParser1110 : BaseCommandParser
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser1110()
        {
            //読み出し専用のパーサーマップを作成
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
            {
                {
                    //情報識別子1
                    "1", (actionArgs, commandArgs)
                    =>
                    {
                        // Neither ActionArgs nor the command arguments are read, and an empty list
                        // is returned, so no request is built for this read.
                        var request = new List<CommandRequestBox>();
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
                        // バックライト設定
                        List<string> backlignt = new List<string>();

                        // 固定値をセットする　※設備の仕様、内製設計などにより実装の変更の可能性があります
                        backlignt.Add("制限");
                        // Entries are kept by position and duplicates are not removed. The list
                        // ends with four items: index 0 and index 3 hold "制限", and index 1 and
                        // index 2 hold "非制限表示".
                        backlignt.Add("非制限表示");
                        // This second "非制限表示" is a separate entry, not a no-op, so removing it
                        // would shift the final "制限" from index 3 to index 2.
                        backlignt.Add("非制限表示");
                        // The list is built fresh on each call, so changes a caller makes to the
                        // returned list do not affect later results.
                        backlignt.Add("制限");
                        
                        // 取得データをActionResultにセットする
                        return new ActionResult(true)
                        {
                            // 返却値初期化
                            // 返却する値は、呼び出し事態の処理（ActSettingReader.cs）にて
                            // パーサー(XXXParser.cs）を呼び出し、辞書（Dictionary<string, string>）で扱う
                            
                            // ここでは”1"の内容を<string, T>型を使用して設定している（Tには設定できるデータ型）している
                            Contents = new Tuple<string, List<string>>("1", backlignt)
                        };
                    }
                }
            };
        }
    }
}
