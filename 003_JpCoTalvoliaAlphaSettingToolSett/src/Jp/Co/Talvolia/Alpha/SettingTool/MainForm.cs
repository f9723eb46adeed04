/*
 * Main window logic: login and logout go through Controller.Instance.Authenticate, and
 * Controller.Instance.IsLogin decides which inputs, buttons and the menu are enabled. The menu
 * view model raises OnMenuSelected, which opens the page whose tree-node Tag matches, and only
 * "1130" is handled. Each opened page places a header and a page control in PagePanel, and their
 * view models' pre/post-action events lock and unlock the menu and login panel through
 * SetOperable. ClosePage disposes whatever PagePanel holds and runs before opening a page, on
 * logout, on forced logout and whenever the state shows logged out.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommonConstant = Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants.Constant;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Logger;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Headers;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Pages;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Headers.Parts;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Menu.Parts;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;

namespace Jp.Co.Talvolia.Alpha.SettingTool
{
    /// <summary>
    /// メイン画面（ログイン、メニュー、ヘッダ付きの画面表示）
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>ログインのID</summary>
        private const string LOGIN_ID = "9999";
        /// <summary>ログアウト・強制ログアウト・終了通知のID</summary>
        private const string LOGOUT_ID = "9998";

        /// <summary>
        /// Shared menu view model: it receives the tree's AfterSelect and relays page opens and the
        /// busy-state events wired in the constructor.
        /// </summary>
        private readonly MenuViewModel _menuViewModel = new MenuViewModel();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            TextBoxIpAddress.Text = "127.0.0.1";
            MenuTreeView.AfterSelect += _menuViewModel.ChangePage;
            // A Tag that is not a string becomes null, and OpenPage ignores it.
            _menuViewModel.OnMenuSelected += (sender, e) => OpenPage(e.Node.Tag as string);
            // 画面の処理中はメニューとログアウトを操作できないようにする
            _menuViewModel.UpdateOnPreAction += actionType => SetOperable(false);
            // Re-enabling goes through SetOperable, which still keeps the menu disabled if the
            // session has ended.
            _menuViewModel.UpdateOnPostAction += () => SetOperable(true);
            MenuControl.InitAsMenu();
            // Applies the logged-out layout before any login.
            ShowLoginState();
        }

        /// <summary>
        /// ログインボタンイベント
        /// </summary>
        private async void LoginButton_Click(object sender, EventArgs e)
        {
            var ipAddress = TextBoxIpAddress.Text.Trim();
            var loginUser = TextBoxLoginUser.Text.Trim();
            // Both fields are trimmed first, so whitespace-only input counts as empty and no
            // request is sent.
            if (string.IsNullOrEmpty(ipAddress) || string.IsNullOrEmpty(loginUser))
            {
                ShowLoginMessage(Resources.LoginInputNotEntered);
                return;
            }

            // The panel stays disabled across the await, so a second click cannot start another
            // authentication.
            LoginPanel.Enabled = false;
            // Stays empty on success, so the final ShowLoginMessage clears any earlier error.
            string message = string.Empty;
            try
            {
                var result = await Controller.Instance.Authenticate(new ActionArgs(LOGIN_ID, new { IpAddress = ipAddress, LoginUser = loginUser }));
                // Only a failed result sets a message: an IsSystemVersionError of true picks the
                // version text, while false, null or a non-bool value all fall to the generic
                // login failure.
                if (!result.Result)
                {
                    // 失敗時は結果のフラグが無い場合もあるため、型を指定せずに取得する
                    message = result.GetValue("IsSystemVersionError") as bool? == true
                        ? Resources.SystemVersionIsNotSupported : Resources.LoginFailed;
                }
            }
            catch (Exception ex)
            {
                // IPアドレスの形式誤り、接続先が無い等
                Logger.Warn($"ログイン失敗:{ex.Message}");
                message = Resources.UnitConnectionFailed;
            }
            // Runs on every path, and ShowLoginState then sets each control from IsLogin, so a
            // failed login leaves the inputs editable.
            LoginPanel.Enabled = true;
            ShowLoginState();
            ShowLoginMessage(message);
        }

        /// <summary>
        /// ログアウトボタンイベント
        /// </summary>
        private async void LogoutButton_Click(object sender, EventArgs e)
        {
            // The page is closed before the logout request; a failure is only logged, and the UI
            // then follows whatever IsLogin reports.
            ClosePage();
            LoginPanel.Enabled = false;
            try
            {
                // ログイン中のAuthenticateはログアウトとなる
                await Controller.Instance.Authenticate(new ActionArgs(LOGOUT_ID));
            }
            catch (Exception ex)
            {
                Logger.Warn($"ログアウト失敗:{ex.Message}");
            }
            LoginPanel.Enabled = true;
            ShowLoginState();
            ShowLoginMessage(string.Empty);
        }

        /// <summary>
        /// 終了時、接続中であれば終了通知を送って切断する
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Called without awaiting; a failure is logged, and the form still closes because
                // e.Cancel is never set.
                Controller.Instance.Terminate(new ActionArgs(LOGOUT_ID));
            }
            catch (Exception ex)
            {
                Logger.Warn($"終了通知失敗:{ex.Message}");
            }
        }

        /// <summary>
        /// メニューで選択された画面をヘッダと共に表示する
        /// </summary>
        /// <param name="id">画面ID</param>
        private void OpenPage(string id)
        {
            // Logged-out state or any other id, including null, returns early and leaves the
            // current page open.
            if (!Controller.Instance.IsLogin || id != "1130")
            {
                return;
            }
            ClosePage();

            var viewModel = new ViewModel1130(Controller.Instance);
            // The id equals "1130" here, so the header gets 1130.
            var headerViewModel = new CommonHeaderViewModel(int.Parse(id));
            // ヘッダの処理終了通知が画面より先に動くよう、ヘッダを先に生成する
            var header = new CommonHeader(viewModel, headerViewModel);
            var page = new PageControl1130(viewModel);
            // Routes the page's forced-logout notice to OnForceLogout, and its busy state to the
            // menu and header view models.
            viewModel.UpdateViaForceLogout += OnForceLogout;
            viewModel.UpdateOnPreAction += _menuViewModel.PreAction;
            viewModel.UpdateOnPostAction += _menuViewModel.PostAction;
            viewModel.UpdateOnPostAction += headerViewModel.PostAction;

            // The header is bracketed by PreAction/PostAction while both controls are built and
            // added, so its post-processing sees them in PagePanel.
            headerViewModel.PreAction();
            header.InitAsHeader();
            page.InitAsPage();
            // Places the page directly under the header inside the scrolling panel.
            page.Top = header.Height;
            PagePanel.Controls.Add(header);
            PagePanel.Controls.Add(page);
            headerViewModel.PostAction();
        }

        /// <summary>
        /// 表示中の画面とヘッダを破棄する
        /// </summary>
        private void ClosePage()
        {
            // ToList copies the controls first, because disposing a child removes it from
            // Controls, which would change the collection during enumeration.
            PagePanel.Controls.Cast<Control>().ToList().ForEach(control => control.Dispose());
        }

        /// <summary>
        /// 通信異常による強制ログアウト（ワーカースレッドから通知される）
        /// </summary>
        private void OnForceLogout(Exception exception)
        {
            // BeginInvoke moves the work onto the UI thread and returns at once, so the notifying
            // thread does not wait for the logout.
            BeginInvoke(new Action(async () =>
            {
                // Only the inner exception's message is logged, while the outer Message is the
                // text shown to the user.
                Logger.Warn($"強制ログアウト:{exception.InnerException?.Message}");
                ClosePage();
                ShowLoginMessage(exception.Message);
                try
                {
                    await Controller.Instance.ForceLogout(new ActionArgs(LOGOUT_ID));
                }
                catch (Exception ex)
                {
                    Logger.Warn($"強制ログアウト失敗:{ex.Message}");
                }
                // Runs even when ForceLogout throws, so the controls follow whatever IsLogin
                // reports afterward.
                ShowLoginState();
            }));
        }

        /// <summary>
        /// ログイン状態に合わせて入力欄、ボタン、メニューを切り替える
        /// </summary>
        private void ShowLoginState()
        {
            // Every control state comes from IsLogin, so calling this after any change in login
            // state resyncs the whole window.
            var isLogin = Controller.Instance.IsLogin;
            TextBoxIpAddress.Enabled = !isLogin;
            TextBoxLoginUser.Enabled = !isLogin;
            LoginButton.Enabled = !isLogin;
            LogoutButton.Enabled = isLogin;
            MenuControl.Enabled = isLogin;
            if (!isLogin)
            {
                ClosePage();
                // 再ログイン後に同じ項目を選択しても画面を開けるよう、選択を外す
                MenuTreeView.SelectedNode = null;
            }
        }

        /// <summary>
        /// 画面の処理中に、メニューとログイン欄を操作不可にする
        /// </summary>
        private void SetOperable(bool operable)
        {
            // Even with operable true, the menu stays disabled if the session ended while the page
            // was busy.
            MenuControl.Enabled = operable && Controller.Instance.IsLogin;
            LoginPanel.Enabled = operable;
        }

        /// <summary>
        /// ログイン欄にメッセージを表示する
        /// </summary>
        private void ShowLoginMessage(string message)
        {
            // Every message uses the error colour, including the empty string that clears the
            // label.
            LabelLoginMessage.ForeColor = CommonConstant.Appearance.ErrorMsgTextColor.ToColor();
            LabelLoginMessage.Text = message;
        }
    }
}
