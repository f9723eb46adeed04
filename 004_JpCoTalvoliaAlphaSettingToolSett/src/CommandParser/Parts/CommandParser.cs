/*
 * Sets up three device-specific parsers on top of BaseCommandParser. Each one fills string-keyed
 * tables in its constructor. One kind of table holds functions that build the CommandRequestBox
 * lists to send. The other holds functions that turn the reply strings into an ActionResult.
 * CommandParser8000 reads one TLM value. CommandParser9998 sends IXC_LGO, CUT and LGO.
 * CommandParser9999 runs two write steps: step "1" checks four replies by position, validates the
 * SDR version and maps the LGI data to a user type; step "2" reads step "1"'s values from
 * commandArgs and sends IXC_LGO, CUT and LGO only when that outcome was a failure.
 * CommandParser9999 also writes the shared Constant.TerminalInfo.CurrentSystemType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// Only read step "1" is filled in; both write tables are left as empty dictionaries.
    /// </summary>
    internal class CommandParser8000 : BaseCommandParser
    {
        #region メンバ定数

        /// <summary>
        /// A TLM reply is accepted only when its data equals one of these two strings exactly, so
        /// int.Parse later always yields 0 or 1.
        /// </summary>
        private static readonly string REGIST_COUNT_KIND_STR_800_ = "0";
        private static readonly string REGIST_COUNT_KIND_STR_19800_ = "1";

        #endregion

        #region メンバ変数

        /// <summary>
        /// Expects exactly one TLM reply whose data is "0" or "1", and returns that digit as
        /// RegistCountKind. Zero or several replies, an unparsable reply, another mnemonic or empty
        /// data all give the same ReadWriteFail result.
        /// </summary>
        protected readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadIndividualPhonebookResponse = (IEnumerable<string> responses) =>
        {
            // コマンド送信結果解析１
            // 正常時：レスポンスが１件以外の場合、組み合わせのコマンド送信異常とみなす
            const int expectedCommandResultCount = 1;
            // Stays 0 on every failure path; the success path always overwrites it with the parsed
            // digit.
            int registCount = 0;

            var actualCommandResultCount = responses.Count();
            if (actualCommandResultCount != expectedCommandResultCount)
            {
                return new ActionResult(false)
                {
                    Contents = new { ValidationError = Resources.ReadWriteFail }
                };
            }

            // コマンド送信結果解析２
            var parsedResponses = responses.FirstOrDefault().Unwrap();
            // Parsing, mnemonic and data checks each return the same ReadWriteFail content, so the
            // caller cannot tell which check failed.
            if (!parsedResponses.isParsable)
            {
                return new ActionResult(false)
                {
                    Contents = new { ValidationError = Resources.ReadWriteFail }
                };
            }
            else
            {
                // A parsable reply with any mnemonic other than TLM is rejected before its data is
                // looked at.
                if (parsedResponses.mnemonic != Mnemonic.TLM)
                {
                    return new ActionResult(false)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }

                // コマンド送信結果解析３
                // 正常時：応答情報が無しの場合、組み合わせのコマンド送信異常とみなす
                var contents = parsedResponses.dataInfo;
                // Null and empty data are treated alike.
                if (string.IsNullOrEmpty(contents))
                {
                    return new ActionResult(false)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }
                else if (contents.Equals(REGIST_COUNT_KIND_STR_800_) || contents.Equals(REGIST_COUNT_KIND_STR_19800_)) // 正常
                {
                    // Cannot throw here, because only "0" or "1" reach this line; for example "1"
                    // gives registCount = 1.
                    registCount = int.Parse(contents);
                }
                else
                { // 組み合わせのコマンド送信異常
                    return new ActionResult(false)
                    {
                        Contents = new { ValidationError = Resources.ReadWriteFail }
                    };
                }
            }

            // The value is exposed through the anonymous property RegistCountKind; readers must
            // use that name.
            return new ActionResult(true)
            {
                Contents = new { RegistCountKind = registCount }
            };
        };

        /// <summary>
        /// Ignores both arguments and always returns one box holding a single TLM command with
        /// empty data. IgnoreError is false, so a reply error is not skipped.
        /// </summary>
        readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadIndividualPhonebookCommand = (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs) =>
        {
            var commandRequestBoxList = new List<CommandRequestBox>();
            commandRequestBoxList.Add(new CommandRequestBox
            {
                IgnoreError = false,
                Commands = new string[]
                {
                    // コマンド＃１
                    string.Empty // プレースホルダにより最終的にM-TLM
                    .WrapWith(Mnemonic.TLM),
                }.Container()
            });

            return commandRequestBoxList;
        };

        #endregion

        /// <summary>
        /// The tables are assigned after base() has run. These are the instances the parser ends up
        /// with.
        /// </summary>
        public CommandParser8000() : base()
        {
            // Readレスポンス解析メソッドテーブル
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                //登録済み状態確認の送信
                {"1", MakeReadIndividualPhonebookCommand     },
            };

            // The result parser shares key "1" with the command builder above, pairing the TLM
            // request with its analysis.
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                //登録済み状態確認の受信
                {"1", AnalyzeReadIndividualPhonebookResponse},
            };

            // Empty write tables rather than null ones.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>();

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>();
        }
    }

    /// <summary>
    /// Has one write step, "1", and no read tables of its own.
    /// </summary>
    internal class CommandParser9998 : BaseCommandParser
    {
        public CommandParser9998() : base()
        {
            // Writeレスポンス解析メソッドテーブル
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {"1",
                    (ActionArgs actionArgs, IDictionary<string, CommandArgs> CommandArgs)=>
                    {
                        var commandRequestBoxList=new List<CommandRequestBox>();
                        // One box holding IXC_LGO, CUT and LGO in that order, each with empty
                        // data. IgnoreError is false here, unlike the similar box in
                        // CommandParser9999 step "2".
                        commandRequestBoxList.Add(new CommandRequestBox
                        {
                            IgnoreError=false,
                            Commands = new string[]
                            {
                                //コマンド#0
                                "".WrapWith( Mnemonic.IXC_LGO ),
                                //コマンド#1
                                "".WrapWith( Mnemonic.CUT),
                                //コマンド#2
                                "".WrapWith( Mnemonic.LGO ),
                            }.Container()
                        });

                        return commandRequestBoxList;
                    }
                },
            };
            // Reports success without inspecting the replies, so any count or content, including
            // none, gives true.
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {"1",
                    (IEnumerable<string> responses)=>new ActionResult(true)
                },
            };
        }
    }

    /// <summary>
    /// Write step "1" reads a LoginUser value from actionArgs. It sends LGI, CON, IXC_LGI and SDR.
    /// Write step "2" decides whether to send IXC_LGO, CUT and LGO.
    /// </summary>
    internal class CommandParser9999 : BaseCommandParser
    {
        // ログイン時のユーザー種別情報テーブル
        static readonly IDictionary<string, Constant.UserType?> _loginUserTypeTable = new Dictionary<string, Constant.UserType?>
        {
            {  "0",Constant.UserType.AllUser },
            {  "1",Constant.UserType.Ordynary },
            {  "2", Constant.UserType.Maintenance},
            {  "3", Constant.UserType.Hotel},
        };

        /// <summary>
        /// The static _loginUserTypeTable maps LGI reply data "0" to "3" to a UserType. Any other
        /// string gives no entry.
        /// </summary>
        public CommandParser9999() : base()
        {
            // Writeレスポンス解析メソッドテーブル
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                {"1",
                    (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)=>
                    {
                        // 情報取得前のパスワード確認として送信
                        var loginUser = actionArgs.GetValue<string>("LoginUser");
                        // The order of the four commands fixes the positions that result parser
                        // "1" expects: LGI at 0, CON at 1, IXC_LGI at 2 and SDR at 3. LGI carries
                        // "DataControlMAT" and the LoginUser value joined by a comma.
                        var commandRequestBoxList=new List<CommandRequestBox>();
                        commandRequestBoxList.Add(new CommandRequestBox
                        {
                            IgnoreError=false,
                            Commands = new string[]
                            {
                                //コマンド#0
                                ( "DataControlMAT", loginUser ).Chain(",").WrapWith( Mnemonic.LGI),
                                //コマンド#1
                                "".WrapWith( Mnemonic.CON ),
                                //コマンド#2
                                "".WrapWith(Mnemonic.IXC_LGI ),
                                //コマンド#3
                                (1,1,1).Chain(",").WrapWith(Mnemonic.SDR,115),
                            }.Container()
                        });

                        return commandRequestBoxList;
                    }
                },
                {"2",
                    (ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)=>
                    {
                        // Needs an entry "1" in commandArgs. The keys read below match the
                        // anonymous property names that result parser "1" puts in Contents.
                        var commandArg = commandArgs[ "1" ];
                        var resultType = commandArg?.GetValue<Constant.UserType?>( "LoginUserType");
                        var isSystemVersionError=commandArg.GetValue<bool>("IsSystemVersionError");
                        var mnemonicError=commandArg.GetValue<bool>("MnemonicError");
                        // Examples: a reply at position 1 that is not CON gives MnemonicError
                        // true. An LGI data value such as "9", absent from the table, gives
                        // LoginUserType null. Both cases send the commands below.
                        if ( resultType==null|| isSystemVersionError|| mnemonicError)
                        {
                            var commandRequestBoxList=new List<CommandRequestBox>();
                            // IgnoreError is true, so errors in the replies to these commands are
                            // not treated as failures of the box.
                            commandRequestBoxList.Add(new CommandRequestBox
                            {
                                IgnoreError=true, // 非同期情報送信を無視
                                Commands = new string[]
                                {
                                    //コマンド#0
                                    "".WrapWith( Mnemonic.IXC_LGO ),
                                    //コマンド#1
                                    "".WrapWith( Mnemonic.CUT),
                                    //コマンド#2
                                    "".WrapWith( Mnemonic.LGO ),
                                }.Container()
                            });
                            return commandRequestBoxList;
                        }
                        else
                        {
                            // Nothing is sent when step "1" resolved a user type with no error
                            // flags.
                            return Enumerable.Empty<CommandRequestBox>();
                        }
                    }
                },
            };

            // Writeレスポンス解析メソッドテーブル
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                {"1",
                    (IEnumerable<string> responses)=>
                    {
                        // Both start empty. With no LGI reply, loginUser stays "", which has no
                        // table entry, so LoginUserType ends up null.
                        var loginUser = string.Empty;
                        var systemVersion = string.Empty;

                        // Pairs each reply with its zero-based position; the position alone
                        // decides which mnemonic is required.
                        foreach( var (item,index) in responses.Select( (item,idx)=>(item,idx)))
                        {
                            var parsedResponses = item.Unwrap();
                            var ( isParsable, mnemonic, dataInfo ) = parsedResponses;

                            // レスポンスがパース不可能な場合
                            if ( !isParsable)
                            {
                                // An unparsable reply at any position fails with both flags false,
                                // which step "2" still treats as a failure through the null user
                                // type.
                                return new ActionResult(false)
                                {
                                    Contents=new { IsSystemVersionError = false, MnemonicError = false }
                                };
                            }

                            // Positions beyond 3 have no case and are accepted unchecked. Fewer
                            // than four replies end the loop early and reach the success return
                            // with whatever was gathered, and systemVersion stays "" if no SDR
                            // reply came.
                            switch( index)
                            {
                                case 0:
                                    if ( mnemonic==Mnemonic.LGI)
                                    {
                                        // Null data becomes "", which maps to no user type.
                                        loginUser=dataInfo??string.Empty;

                                    }
                                    else
                                    {
                                        // ログインパスワードが異常
                                        // ニーモニックがLGIではない
                                        return new ActionResult(false)
                                        {
                                            Contents=new { IsSystemVersionError = false, MnemonicError = true }
                                        };
                                    }
                                    break;
                                case 1:
                                    // Only the mnemonic is checked at positions 1 and 2; their
                                    // data is ignored.
                                    if (mnemonic!=Mnemonic.CON)
                                    {
                                        // ログインパスワードが異常
                                        // ニーモニックがCONではない
                                        return new ActionResult(false)
                                        {
                                            Contents=new { IsSystemVersionError = false, MnemonicError = true }
                                        };
                                    }
                                    break;
                                case 2:
                                    if (mnemonic!=Mnemonic.IXC_LGI)
                                    {
                                        // ログインパスワードが異常
                                        // ニーモニックがIXC_LGIではない
                                        return new ActionResult(false)
                                        {
                                            Contents=new { IsSystemVersionError = false, MnemonicError = true }
                                        };
                                    }
                                    break;
                                case 3:
                                    if ( mnemonic==Mnemonic.SDR)
                                    {
                                        // Non-empty data is decoded from Shift-JIS codes. NULs are
                                        // removed, and each "  " pair is replaced once, so three
                                        // spaces become two. The text is trimmed and must then
                                        // exactly match an entry of Constant.SystemVersionNumbers.
                                        systemVersion=dataInfo??string.Empty;

                                        // バージョン情報が存在しない
                                        if ( string.IsNullOrEmpty(systemVersion) )
                                        {
                                            return new ActionResult(false)
                                            {
                                                Contents=new { IsSystemVersionError = false, MnemonicError = false }
                                            };
                                        }

                                        // Shift-JISコードから文字列を取得
                                        systemVersion=systemVersion.FromSJISCodes()
                                            // NULL文字を除去
                                            .Replace("\0","")
                                            // ダブルスペースをスペースで置換
                                            .Replace( "\x20\x20","\x20")
                                            // 前後の空白を除去
                                            .Trim();

                                        // アプリ側が保有しているバージョン情報は除外対象とする
                                        if (Constant.SystemVersionNumbers.Exists( (version)=> version.Equals(systemVersion) ) )
                                        {
                                            // A supported version moves on to the next reply. With
                                            // four replies this leaves the loop, and success is
                                            // returned below. The series ("NXL", "NX2L") is handed
                                            // on for the terminal-type name lookups.
                                            Constant.TerminalInfo.CurrentSystemType = (Constant.SystemType)Enum.Parse(typeof(Constant.SystemType), systemVersion.Split(' ')[0]);
                                            // Enum.Parse throws ArgumentException if the text
                                            // before the first space is not a SystemType member.
                                            // Continue acts like break here, because the switch is
                                            // the last statement in the loop.
                                            continue;
                                        } 
                                        else 
                                        {
                                            // サポートしていないバージョン
                                            // バージョン情報が異常
                                            return new ActionResult(false)
                                            {
                                                Contents=new { IsSystemVersionError = true, MnemonicError = false }
                                            };
                                        }
                                    }
                                    else
                                    {
                                        // ログインパスワードが異常
                                        // ニーモニックがSDRではない
                                        return new ActionResult(false)
                                        {
                                            Contents=new { IsSystemVersionError = false, MnemonicError = true }
                                        };
                                    }
                            }
                        }

                        // TryGetValue leaves resultType null when loginUser is not "0" to "3".
                        _loginUserTypeTable.TryGetValue(loginUser,out var resultType);
                        // Success always carries both error flags as false. Step "2" then depends
                        // only on whether LoginUserType is null.
                        return new ActionResult(true)
                        {
                            Contents = new { LoginUserType = resultType, SystemVersion = systemVersion, IsSystemVersionError = false, MnemonicError = false }
                        };
                    }
                },
                {"2", (IEnumerable<string> responses)=>responses.Count()!=0 ? new ActionResult(false) : new ActionResult(true) },
            };
        }
    }
}
