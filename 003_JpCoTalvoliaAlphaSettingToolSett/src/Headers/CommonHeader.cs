/*
 * A header bar for read, write and copy actions, with an animated logo that runs while an action
 * is in progress. Each click handler clears the result, locks every input and calls the view
 * model's PreAction. It then either starts the logo and calls Read, Write or Copy, or ends at once
 * with the validation error. The view model's finish events all lead to UpdateOnFinish, which
 * unlocks the inputs, shows the result, may reveal more buttons and calls PostAction last. The
 * header view model decides which buttons are visible at construction and after a successful
 * action, and every handler is moved onto the UI thread before it touches a control.
 */
using System;
using System.Windows.Forms;
using CommonConstant = Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants.Constant;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Logger;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Headers.Utils;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Utils;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Headers;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Headers
{
    /// <summary>
    /// 共通ヘッダUC表示
    /// </summary>
    public partial class CommonHeader : UserControl
    {
        /// <summary>
        /// Animation defaults for the logo bar: a 100 ms tick, a 10 px step, no vertical offset and
        /// natural image size. On the 668 px wide LogoPanel the logo takes about 67 ticks, roughly
        /// 6.7 s, to cross once.
        /// </summary>
        private static readonly int DEF_INTERVAL = 100;     // 更新タイマデフォルト値
        private static readonly float DEF_DELTA_X = 10F;    // 移動量デフォルト値
        private static readonly float DEF_OFFSET_Y = 0F;   // Y軸調整値デフォルト値
        private static readonly float DEF_RATIO = 1F;       // 画像拡大率デフォルト値

        /// <summary>
        /// Only the internal constructor sets these; the parameterless constructor leaves them
        /// null, and the handlers' null-conditional calls and throw guards depend on that.
        /// </summary>
        private readonly BaseViewModel _viewModel;
        private readonly BaseHeaderViewModel _headerViewModel;
        private readonly NxLogoProgressBar _nxLogoProggressBar;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonHeader()
        {
            // InitializeComponent must run first so that LogoPanel exists before the bar is added
            // to it.
            InitializeComponent();
            // The interval goes to the constructor and again through the Interval property; both
            // write the same timer. The bar starts hidden so nothing shows until an action begins.
            _nxLogoProggressBar = new NxLogoProgressBar(DEF_INTERVAL)
            {
                Visible = false,
                Interval = DEF_INTERVAL,
                DeltaX = DEF_DELTA_X,
                OriX = 0,
                OffsetY = DEF_OFFSET_Y,
                Ratio = DEF_RATIO
            };
            LogoPanel.Controls.Add(_nxLogoProggressBar);
            // Docking fills LogoPanel, so the panel's width sets the point where the logo wraps
            // back to the left.
            _nxLogoProggressBar.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewModel"></param>
        internal CommonHeader(BaseViewModel viewModel, BaseHeaderViewModel headerViewModel) : this()
        {
            // Read, write and copy all finish through UpdateOnFinish. The two send-message events
            // let the view model start a read or write through the same handlers a click uses,
            // passing its own EventArgs.
            _viewModel = viewModel;
            _viewModel.UpdateOnFinishReading += UpdateOnFinish;
            _viewModel.UpdateOnFinishWriting += UpdateOnFinish;
            _viewModel.UpdateOnFinishCopying += UpdateOnFinish;
            _viewModel.OnSendReadMessage += ReadButton_Click;
            _viewModel.OnSendWriteMessage += WriteButton_Click;
            _headerViewModel = headerViewModel;
            _headerViewModel.UpdateOnPreAction += UpdateOnPreActionForHeader;
            _headerViewModel.UpdateOnPostAction += UpdateOnPostActionForHeader;
            // This runs last because it needs _headerViewModel; an unrecognised button type throws
            // here, and construction fails.
            InitializeButtonState();
        }

        // <summary>
        /// 読出ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReadButton_Click(object sender, EventArgs e)
        {
            // The work is wrapped in a delegate so it runs on the UI thread whether the call comes
            // from a click or from a view-model event raised on another thread.
            Action d = () =>
            {
                string message = string.Empty;

                // The check compares exact types, so a subclass of RequestBox is not read as one.
                // The argument must not be null, because GetType is called on it.
                if (e.GetType() == typeof(RequestBox))
                {
                    message = (e as RequestBox).PickOutMessage();
                }

                // The message only adds a log line; the read goes ahead the same way whatever it
                // says.
                if (!string.IsNullOrEmpty(message) && message.Equals("ReadImmedeately!"))
                {
                    Logger.Debug($"ヘッダー以外からの読出要求:{message}");
                }

                // Clearing the old result and locking every input keeps a second action from
                // starting while this one runs.
                LabelResult.Text = string.Empty;
                ReadButton.Enabled = false;
                WriteButton.Enabled = false;
                CopyButton.Enabled = false;
                TextBoxExtensionNumber.Enabled = false;
                try
                {
                    // PreAction reports an input problem by throwing SettingToolBusinessException;
                    // the bare catch rethrows every other exception unchanged.
                    _viewModel?.PreAction(Constant.ActionType.READ);
                }
                catch (SettingToolBusinessException ex)
                {
                    // On an input error the logo is stopped, the inputs are unlocked and a warning
                    // box is shown; Read is never called.
                    Logger.Info($"SettingToolBusinessException:{ex.Message.ToString()}");
                    _nxLogoProggressBar.Visible = false;
                    _nxLogoProggressBar.Stop();
                    ReadButton.Enabled = true;
                    WriteButton.Enabled = true;
                    CopyButton.Enabled = true;
                    TextBoxExtensionNumber.Enabled = true;
                    // 入力値エラー
                    MessageBox.Show(ex.Message.ToString(), Resources.MessageForCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                catch
                {
                    throw;
                }

                // With no view model this throws SettingToolSystemException; otherwise
                // HasValidationError, as left by PreAction, chooses between starting the read and
                // finishing with the error.
                if (!(_viewModel ?? throw new SettingToolSystemException("HeaderとViewModelの紐づけがありません。")).HasValidationError)
                {
                    // The logo starts before Read and keeps running until the view model raises a
                    // finish event, which reaches UpdateOnFinish.
                    _nxLogoProggressBar.Visible = true;
                    _nxLogoProggressBar.Start();

                    _viewModel?.Read();
                }
                else
                {
                    FinishValidationWithError();
                }
            };

            // Invoke blocks the calling thread until the delegate has finished on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(d);
            }
            else
            {
                d();
            }
        }

        /// <summary>
        /// 書出ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WriteButton_Click(object sender, EventArgs e)
        {
            // This follows the same steps as the read handler, but with the WRITE action type and
            // Write.
            Action d = () =>
            {
                string message = string.Empty;

                if (e.GetType() == typeof(RequestBox))
                {
                    message = (e as RequestBox).PickOutMessage();
                }

                // As with reads, the message only affects logging.
                if (!string.IsNullOrEmpty(message) && message.Equals("WriteFirmware!"))
                {
                    Logger.Debug($"ヘッダー以外からの書出要求:{message}");
                }

                LabelResult.Text = string.Empty;
                ReadButton.Enabled = false;
                WriteButton.Enabled = false;
                CopyButton.Enabled = false;
                TextBoxExtensionNumber.Enabled = false;
                try
                {
                    _viewModel?.PreAction(Constant.ActionType.WRITE);
                }
                catch (SettingToolBusinessException ex)
                {
                    // The logo is only started after PreAction succeeds, so on this path it has
                    // not yet run and nothing needs to stop it.
                    Logger.Info($"SettingToolBusinessException:{ex.Message.ToString()}");
                    ReadButton.Enabled = true;
                    WriteButton.Enabled = true;
                    CopyButton.Enabled = true;
                    TextBoxExtensionNumber.Enabled = true;
                    // 入力値エラー
                    MessageBox.Show(ex.Message.ToString(), Resources.MessageForCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                catch
                {
                    throw;
                }

                if (!(_viewModel ?? throw new SettingToolSystemException("HeaderとViewModelの紐づけがありません。")).HasValidationError)
                {
                    _nxLogoProggressBar.Visible = true;
                    _nxLogoProggressBar.Start();

                    _viewModel?.Write();
                }
                else
                {
                    FinishValidationWithError();
                }
            };

            if (this.InvokeRequired)
            {
                this.Invoke(d);
            }
            else
            {
                d();
            }
        }

        /// <summary>
        /// コピーボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyButton_Click(object sender, EventArgs e)
        {
            Action d = () =>
            {
                LabelResult.Text = string.Empty;
                ReadButton.Enabled = false;
                WriteButton.Enabled = false;
                CopyButton.Enabled = false;
                TextBoxExtensionNumber.Enabled = false;
                // The typed extension number, at most 4 characters, is passed to the view model
                // before PreAction so the COPY pre-action can check it. This line needs a view
                // model to be set.
                _viewModel.DestinationExtensionNumber = TextBoxExtensionNumber.Text;
                try
                {
                    _viewModel?.PreAction(Constant.ActionType.COPY);
                }
                catch (SettingToolBusinessException ex)
                {
                    Logger.Info($"SettingToolBusinessException:{ex.Message.ToString()}");
                    _nxLogoProggressBar.Visible = false;
                    _nxLogoProggressBar.Stop();
                    ReadButton.Enabled = true;
                    WriteButton.Enabled = true;
                    CopyButton.Enabled = true;
                    TextBoxExtensionNumber.Enabled = true;
                    // 入力値エラー
                    MessageBox.Show(ex.Message.ToString(), Resources.MessageForCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                catch
                {
                    throw;
                }

                if (!(_viewModel ?? throw new SettingToolSystemException("HeaderとViewModelの紐づけがありません。")).HasValidationError)
                {
                    _nxLogoProggressBar.Visible = true;
                    _nxLogoProggressBar.Start();

                    // Copy runs only when PreAction left no validation error; completion arrives
                    // later through UpdateOnFinish.
                    _viewModel?.Copy();
                }
                else
                {
                    FinishValidationWithError();
                }
            };

            if (this.InvokeRequired)
            {
                this.Invoke(d);
            }
            else
            {
                d();
            }
        }

        /// <summary>
        /// 更新-処理終了後
        /// </summary>
        /// <param name="resut">True.成功、False.失敗</param>
        private void UpdateOnFinish(bool result)
        {
            // This is the shared completion path for all three actions and always unlocks every
            // input, whatever the result.
            Action d = () =>
            {
                _nxLogoProggressBar.Visible = false;
                _nxLogoProggressBar.Stop();
                ReadButton.Enabled = true;
                WriteButton.Enabled = true;
                CopyButton.Enabled = true;
                TextBoxExtensionNumber.Enabled = true;
                // The result chooses the colour: the info colour when it is true and the error
                // colour when it is false.
                LabelResult.ForeColor = result ? CommonConstant.Appearance.InfoMsgTextColor.ToColor() : CommonConstant.Appearance.ErrorMsgTextColor.ToColor();

                // The label keeps the text cleared at the start of the action unless the view
                // model has a validation message.
                if (!string.IsNullOrEmpty(_viewModel.ValidationError))
                {
                    LabelResult.Text = _viewModel.ValidationError;
                }

                // ヘッダー右側ボタン表示制御（処理成功の場合のみ実施）
                ShowButtonViaReading(result);


                // PostAction comes last, after the header has been reset. If ShowButtonViaReading
                // throws, PostAction is skipped.
                _viewModel?.PostAction();
            };

            // 呼出スレッドが別スレッドであった場合にInvokeRequired=Trueとなり、Invokeする
            // MessageBoxなどをdと一緒に実施した場合、メッセージボックスの表示処理スレッドの問題で処理が帰ってこない
            if (this.InvokeRequired)
            {
                this.Invoke(d);
            }
            else
            {
                d();
            }
        }

        /// <summary>
        /// This matches UpdateOnFinish but forces the error colour and reveals no buttons. It is
        /// used when PreAction set HasValidationError without throwing.
        /// </summary>
        private void FinishValidationWithError()
        {
            _nxLogoProggressBar.Visible = false;
            _nxLogoProggressBar.Stop();
            ReadButton.Enabled = true;
            WriteButton.Enabled = true;
            CopyButton.Enabled = true;
            TextBoxExtensionNumber.Enabled = true;
            LabelResult.ForeColor = CommonConstant.Appearance.ErrorMsgTextColor.ToColor();
            if (!string.IsNullOrEmpty(_viewModel.ValidationError))
            {
                LabelResult.Text = _viewModel.ValidationError;
            }
            _viewModel?.PostAction();
        }

        /// <summary>
        /// ボタン状態初期化
        /// </summary>
        private void InitializeButtonState()
        {
            // A null header view model also falls through to the default branch and throws. Every
            // case hides the copy button, its label and the text box; only ShowButtonViaReading
            // shows them again.
            switch (_headerViewModel?.ButtonType)
            {
                // 読出書出が表示
                case Constant.ButtonTypeOnDisplay.READ_WRITE_DISPLAY:
                    CopyButton.Hide();
                    LabelExtensionNumber.Hide();
                    TextBoxExtensionNumber.Hide();
                    break;

                // 書出だけ表示
                case Constant.ButtonTypeOnDisplay.ONLY_WRITE_DISPLAY:
                    ReadButton.Hide();
                    CopyButton.Hide();
                    LabelExtensionNumber.Hide();
                    TextBoxExtensionNumber.Hide();
                    break;

                // 読出だけ表示
                case Constant.ButtonTypeOnDisplay.ONLY_READ_DISPLAY:
                    WriteButton.Hide();
                    CopyButton.Hide();
                    LabelExtensionNumber.Hide();
                    TextBoxExtensionNumber.Hide();
                    break;

                // 自動読込み
                case Constant.ButtonTypeOnDisplay.IMMEDIATELY_READ:
                    // All buttons are hidden, so within this class a read can only be started
                    // through the view model's OnSendReadMessage event.
                    ReadButton.Hide();
                    WriteButton.Hide();
                    CopyButton.Hide();
                    LabelExtensionNumber.Hide();
                    TextBoxExtensionNumber.Hide();
                    break;

                // Any button type not handled above is treated as a setup error.
                default:
                    throw new SettingToolSystemException("ヘッダーのボタン種別が設定されていません。");
            }
        }

        /// <summary>
        /// 処理成功後の読出・書出ボタンの表示処理
        /// </summary>
        /// <param name="result">True.成功、False.失敗</param>
        private void ShowButtonViaReading(bool result)
        {
            // A failed action returns before the switch, so it never changes which buttons are
            // visible and cannot throw here.
            if (!result)
            {
                return;
            }

            // A null header view model or an unknown post-action type throws.
            switch (_headerViewModel?.ButtonTypeOnPost)
            {
                // 何も実施しない
                case Constant.ButtonTypeOnPostAction.NONE:
                    break;

                // 読出ボタン押下後にコピーボタン表示
                case Constant.ButtonTypeOnPostAction.ADD_COPY_BUTTON:
                    CopyButton.Show();
                    LabelExtensionNumber.Show();
                    TextBoxExtensionNumber.Show();
                    break;

                // 読出ボタン押下後に書出ボタンを表示
                case Constant.ButtonTypeOnPostAction.ADD_WRITE_BUTTON:
                    // Showing the write button after a read makes it appear, for example, when
                    // ONLY_READ_DISPLAY hid it at construction.
                    WriteButton.Show();
                    break;

                // 読出ボタン押下後にコピーボタンと書出ボタンを表示
                case Constant.ButtonTypeOnPostAction.ADD_WRITE_COPY_BUTTON:
                    WriteButton.Show();
                    CopyButton.Show();
                    LabelExtensionNumber.Show();
                    TextBoxExtensionNumber.Show();
                    break;

                default:
                    throw new SettingToolSystemException("ヘッダーのボタン種別が設定されていません。");
            }
        }

        /// <summary>
        /// 更新-処理実行前
        /// </summary>
        private void UpdateOnPreActionForHeader()
        {
            // The delegate body is empty, so handling this event leaves the header unchanged; it
            // is still moved to the UI thread.
            Action d = () =>
            {
            };

            if (this.InvokeRequired)
            {
                this.Invoke(d);
            }
            else
            {
                d();
            }
        }

        /// <summary>
        /// 更新-処理実行後
        /// </summary>
        private void UpdateOnPostActionForHeader()
        {
            Action d = () =>
            {
                // These are the keys whose validation message is written into the result label
                // after the action.
                var validKey = new string[] { "1020", "1030", "1040", "1060", "1080", "2020" };

                // 2100のみ読出ボタン・書出ボタンの表示制御が変わる
                if (_viewModel.GetKey().Equals("2100"))
                {
                    // A view model whose key is "2100" must really be a ViewModel2100, or the cast
                    // throws InvalidCastException; the same holds for the 1140 and 1051 casts
                    // below.
                    var viewModel2100 = (ViewModel2100)_viewModel;
                    if (viewModel2100.CanRead)
                    {
                        this.ReadButton.Show();
                    }
                    else
                    {
                        this.ReadButton.Hide();
                    }
                    if (viewModel2100.CanWrite)
                    {
                        this.WriteButton.Show();
                    }
                    else
                    {
                        this.WriteButton.Hide();
                    }
                }

                // 1140のみ書出ボタンの表示制御が変わる
                else if (_viewModel.GetKey().Equals("1140"))
                {
                    // For 1140, IsShowWriteButton alone decides whether the write button is
                    // visible.
                    var viewModel1140 = (ViewModel1140)_viewModel;
                    if (viewModel1140.IsShowWriteButton)
                    {
                        this.WriteButton.Show();
                    }
                    else
                    {
                        this.WriteButton.Hide();
                    }
                }

                // 1051
                else if (_viewModel.GetKey().Equals("1051"))
                {
                    // When IsHideCopy is false the copy controls are left as they are; this branch
                    // never shows them.
                    var viewModel1051 = (ViewModel1051)_viewModel;
                    if (viewModel1051.IsHideCopy)
                    {
                        CopyButton.Hide();
                        LabelExtensionNumber.Hide();
                        TextBoxExtensionNumber.Hide();
                    }
                }
                // 1020, 1030, 1040, 1060, 1080, 2020
                else if (Array.IndexOf(validKey, _viewModel.GetKey()) >= 0 && _viewModel.HasValidationError && !string.IsNullOrEmpty(_viewModel.ValidationError))
                {
                    // ValidationError発生時の、エラーメッセージのフォントが変更される対応
                    this.LabelResult.ForeColor = CommonConstant.Appearance.ErrorMsgTextColor.ToColor();
                    // The branches form an else-if chain, so keys 2100, 1140 and 1051 never reach
                    // this one. For example, key "1030" with HasValidationError true and a
                    // non-empty message shows that message in the error colour; with an empty
                    // message the label is left as it is.
                    this.LabelResult.Text = _viewModel.ValidationError;
                }
            };

            // Like the other handlers, this one may be raised off the UI thread, so it goes
            // through Invoke.
            if (this.InvokeRequired)
            {
                this.Invoke(d);
            }
            else
            {
                d();
            }
        }
    }
}
