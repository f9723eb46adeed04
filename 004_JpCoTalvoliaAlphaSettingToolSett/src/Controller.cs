/*
 * Acts as the single entry point through which the settings tool reads, writes, copies and
 * authenticates against a unit, and it tracks one login session. Each request is run on a
 * background task, and a sequencer is looked up by args.Id to carry it out. The singleton shares
 * two pieces of state across calls. The login user is cleared whenever a request fails. The unit
 * connection is opened by Authenticate and closed by Authenticate, ForceLogout or Terminate.
 * Connected reports false until Authenticate has created a connection.
 */
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Interfaces;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.Communication;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.PlugIn;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using System.Threading.Tasks;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl
{
    public class Controller
    {
        // ファサードパターン
        // アプリケーション実行期間中、変更不可能なため、
        // シングルトンパターンにして扱う

        private static Controller _instance = null;

        //ログインユーザー情報のデフォルト値
        private readonly LoginUser _loginUser = LoginUser.Default;

        //ユニット通信の抽象化クラス
        private IUnitConnect _unitConnect;

        public static Controller Instance
        {
            // Created on first access and then reused for the rest of the run.
            get { return _instance ?? (_instance = new Controller()); }
        }

        public Constant.UserType? LoginUserType
        {
            get { return _loginUser?.Type; }
        }

        public string CurrentLoginUserName
        {
            get { return _loginUser?.Name; }
        }

        public bool IsLogin
        {
            // True only when both a name and a user type are set. _loginUser starts as a fresh
            // Default instance, so it is never the shared Empty, and Reset clears both fields so
            // this turns false.
            get { return _loginUser != null && _loginUser != LoginUser.Empty && _loginUser.IsLogin; }
        }

        public string ChangeLoginUserName
        {
            set
            {
                // Null or empty names are ignored. Otherwise the name is replaced even when no one
                // is logged in, which alone does not make IsLogin true because the type stays
                // null.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                _loginUser.ChangeName(value);
            }
        }

        private Controller()
        {
        }

        /// <summary>
        /// 階層下位にデータ提供を要求する
        /// </summary>
        /// <param name="args">設定値変更の前後の引数を格納するオブジェクト型</param>
        /// <returns>要求の実行結果</returns>
        public async Task<ActionResult> Read(ActionArgs args = null)
        {
            // The sequencer is chosen by args.Id and runs on a thread-pool task. With the default
            // null args the lookup throws inside the task, and that exception surfaces at the
            // await below.
            var task = Task.Factory.StartNew(
                () =>
                {
                    var c = CommunicationSequenceChanger.GetCommunicationSequencer(args.Id);

                    return c.ReadRequest(args);
                }
            );

            try
            {
                return await task;
            }
            catch
            {
                // Any failure, including missing args, ends the login session by clearing the name
                // and type, then rethrows the original exception. The connection is left as it is.
                _loginUser.Reset();
                throw;
            }
        }

        /// <summary>
        /// 階層下位に設定要求する
        /// </summary>
        /// <param name="args">設定値変更の前後の引数を格納するオブジェクト型</param>
        /// <returns>要求の実行結果</returns>
        public async Task<ActionResult> Write(ActionArgs args = null)
        {
            // Same dispatch and failure handling as Read, but sends a write request.
            var task = Task.Factory.StartNew(
                () =>
                {
                    var c = CommunicationSequenceChanger.GetCommunicationSequencer(args.Id);

                    return c.WriteRequest(args);
                }
            );

            try
            {
                return await task;
            }
            catch
            {
                _loginUser.Reset();
                throw;
            }
        }

        /// <summary>
        /// ユニットとの通信規約に依存した、設定値をコピーする
        /// </summary>
        /// <param name="args">設定値変更の前後の引数を格納するオブジェクト型</param>
        /// <returns>規約によるコピー結果</returns>
        public async Task<ActionResult> Copy(ActionArgs args = null)
        {
            // Same dispatch and failure handling as Read, but asks the sequencer for a
            // protocol-specific copy.
            var task = Task.Factory.StartNew(
                () =>
                {
                    var c = CommunicationSequenceChanger.GetCommunicationSequencer(args.Id);

                    return c.CopyRequest(args);
                }
            );

            try
            {
                return await task;
            }
            catch
            {
                _loginUser.Reset();
                throw;
            }
        }

        /// <summary>
        /// 階層下位に認証要求する。
        /// ユーザー権限の取得を想定している。
        /// </summary>
        /// <param name="args">設定値変更の前後の引数を格納するオブジェクト型</param>
        /// <returns>認証要求の実行結果</returns>
        public async Task<ActionResult> Authenticate(ActionArgs args = null)
        {
            // Works as a toggle: when logged out it opens a connection and tries to log in, and
            // when logged in it sends the request and then logs out.
            return await Task.Factory.StartNew(
                () =>
                {
                    // When no one is logged in, a new socket connection to the IpAddress value in
                    // args is opened. The finally clears any leftover login state whether or not
                    // Open succeeds.
                    if (!IsLogin)
                    {
                        _unitConnect = ConnectionFinder.GetConnection(Constant.ConnectorType.Socket);

                        _unitConnect.CreateConnector(Constant.ConnectorType.Socket);

                        //unitConnectがnullだった場合ハンドリングできない
                        _unitConnect.Initialize(args.GetValue<string>("IpAddress"));

                        try
                        {
                            _unitConnect.Open();
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            _loginUser.Reset();
                        }
                    }
                    // The request is sent in both the logged-out and logged-in cases. IsLogin,
                    // checked afterwards, decides how its result is handled.
                    var c = CommunicationSequenceChanger.GetCommunicationSequencer(args.Id);

                    ActionResult result = new ActionResult(false, null);

                    try
                    {
                        result = c.WriteRequest(args);
                    }
                    catch
                    {
                        _loginUser.Reset();
                        throw;
                    }

                    if (!IsLogin)
                    {
                        if (result.Result)
                        {
                            // Login succeeds only when the unit reports success and returns a
                            // LoginUserType. The name comes from the LoginUser value in args, and
                            // the connection stays open for later requests.
                            Constant.UserType? type = result.GetValue<Constant.UserType?>("LoginUserType");
                            if (type != null)
                            {
                                _loginUser.Set(args.GetValue<string>("LoginUser"), (Constant.UserType)type);
                                return result;
                            }
                        }

                        try
                        {
                            _unitConnect.Close();
                            // Example: a result with Result=true but no user type is returned as a
                            // failure that keeps the unit's Contents, while a result with
                            // Result=false is returned unchanged. In both cases the connection is
                            // closed and the login cleared.
                            return result.Result ? new ActionResult(false, null) { Contents = result.Contents } : result;
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            _loginUser.Reset();
                        }
                    }
                    else
                    {
                        try
                        {
                            // Calling Authenticate while logged in sends the request, closes the
                            // connection, clears the user and reports success with no contents, so
                            // a second call acts as a logout.
                            _unitConnect.Close();
                            return new ActionResult(true, null);
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            _loginUser.Reset();
                        }
                    }
                }
            );
        }

        /// <summary>
        /// 接続中の通信が存在する場合、要求を送信して通信を終了する
        /// </summary>
        /// <returns>結果</returns>
        public async Task<bool> ForceLogout(ActionArgs args = null)
        {
            return await Task.Factory.StartNew(
                () =>
                {
                    // When Connected reports false, nothing is sent and true is returned without
                    // touching the login state.
                    if (Connected())
                    {
                        var c = CommunicationSequenceChanger.GetCommunicationSequencer(args.Id);

                        try
                        {
                            c.WriteRequest(args);
                            return true;
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            // The connection is closed, and the user logged out, even when the
                            // logout request throws.
                            _unitConnect.Close();
                            _loginUser.Reset();
                        }
                    }

                    return true;
                }
            );
        }

        /// <summary>
        /// 接続中の通信が存在するか判定する
        /// </summary>
        /// <returns>結果</returns>
        private bool Connected()
        {
            bool result = false;
            // Before the first Authenticate no connection object exists, and that counts as not
            // connected.
            if (_unitConnect != null)
            {
                result = _unitConnect.Connected();
            }

            return result;
        }

        /// <summary>
        /// アプリの実行終了時の処理
        /// </summary>
        public void Terminate(ActionArgs args = null)
        {
            // Unlike ForceLogout, this runs synchronously and does not clear the login user. The
            // end notice is sent only when args are given.
            if (Connected())
            {
                if (args != null)
                {
                    var c = CommunicationSequenceChanger.GetCommunicationSequencer(args.Id);

                    //終了通知の送信
                    c.WriteRequest(args);
                }

                //通信終了
                _unitConnect.Close();
            }
        }

        /// <summary>
        /// Mutable holder for the session's name and type. The controller keeps one instance and
        /// changes it in place rather than replacing it.
        /// </summary>
        private class LoginUser
        {
            internal static LoginUser Default
            {
                get
                {
                    // Each access builds a new instance, so the controller's user is separate from
                    // Empty and can be changed.
                    return new LoginUser();
                }
            }

            internal string Name
            {
                get;
                private set;
            }

            internal Constant.UserType? Type
            {
                get;
                private set;
            }

            internal bool IsLogin
            {
                get
                {
                    return Type != null && !string.IsNullOrEmpty(Name);
                }
            }

            /// <summary>
            /// Shared instance whose null name and type serve as the reset values. RequireNonEmpty
            /// keeps it from being changed.
            /// </summary>
            public static readonly LoginUser Empty = new LoginUser();

            private LoginUser(string name = null, Constant.UserType? type = null)
            {
                Name = name;
                Type = type;
            }

            internal void Set(string name, Constant.UserType type)
            {
                // A null or empty name is stored as given, which leaves IsLogin false even though
                // a type is set.
                RequireNonEmpty();

                this.Name = name;
                this.Type = type;
            }

            internal void ChangeName(string name)
            {
                RequireNonEmpty();

                Name = name;
            }

            internal void Reset()
            {
                // Copies Empty's values, so both fields become null and IsLogin turns false.
                Name = LoginUser.Empty.Name;
                Type = LoginUser.Empty.Type;
            }

            private void RequireNonEmpty()
            {
                if (this == LoginUser.Empty)
                {
                    throw new System.NotSupportedException("Emptyインスタンスは読出し専用のため設定できません。");
                }
            }
        }
    }
}
