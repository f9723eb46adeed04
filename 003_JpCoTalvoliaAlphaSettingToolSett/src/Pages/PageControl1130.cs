/*
 * Drives the instant-message settings page. The user moves terminals and terminal groups between
 * "possible" and "destination" list boxes, and the page checks the extension number, PIN and
 * message before an operation. The view model raises UpdateOnPreAction before a read or write;
 * there the page validates input and copies values into the view model. Afterwards it raises
 * UpdateOnFinishReading or UpdateOnFinishWriting, and the page redraws itself. Editing controls
 * start locked by the designer and only a successful read unlocks them. Each handler runs its work
 * on the UI thread through Invoke when it is raised from another thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Pages
{
    /// <summary>
    /// パート：インスタントメッセージ設定
    /// </summary>
    public partial class PageControl1130 : UserControl
    {

        /// <summary>
        /// 表示用ViewModel
        /// </summary>
        private readonly ViewModel1130 _viewModel;

        /// <summary>
        /// パート：インスタントメッセージ設定コンストラクタ
        /// </summary>
        public PageControl1130()
        {
            // Builds the designer controls only. Without a view model no events are subscribed, so
            // the page stays in its locked initial state.
            InitializeComponent();
        }

        /// <summary>
        /// パート：インスタントメッセージ設定
        /// </summary>
        /// <param name="viewModel">表示用ViewModel</param>
        internal PageControl1130(BaseViewModel viewModel) : this()
        {
            // The three subscriptions below connect this page to the view model's operations: one
            // runs before an operation and one runs after each kind of completion.
            _viewModel = viewModel as ViewModel1130;
            _viewModel.UpdateOnPreAction += UpdateOnPreAction;
            _viewModel.UpdateOnFinishReading += UpdateOnFinishReading;
            _viewModel.UpdateOnFinishWriting += UpdateOnFinishWriting;
        }

        #region ボタンクリック処理:送信可能端末の追加

        /// <summary>
        /// Moves the selected possible terminals into the destination list. The destination list is
        /// capped at 16 entries in total.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            var selectedItems = SendPossibleTerminalText.SelectedItems.Cast<string>().ToList();
            if (selectedItems == null)
                return;
            // Worked example: with 14 destinations listed and 3 selected, 14 + 3 = 17 fails the
            // check. The warning is shown and neither list changes. With 2 selected, 16 < 17
            // passes.
            if (DestinationTerminalText.Items.Count + selectedItems.Count < 17)
            {
                var sendPossibleTerminalTextItems = SendPossibleTerminalText.Items.Cast<string>().ToList();
                selectedItems.ForEach(selectedItem =>
                {
                    // List.Remove drops only the first equal string. If the list holds duplicates,
                    // each selected entry removes just one occurrence.
                    sendPossibleTerminalTextItems.Remove(selectedItem);
                });
                // Sorts by the text before the first space, shorter keys first and then by key
                // text, so numeric keys order numerically: "9 x" (key length 1) comes before "10
                // y" (length 2). Every item needs a space; otherwise IndexOf returns -1 and
                // Substring throws.
                sendPossibleTerminalTextItems = sendPossibleTerminalTextItems
                    .OrderBy(item => item.Substring(0, item.IndexOf(" ")).Length)
                    .ThenBy(item => item.Substring(0, item.IndexOf(" ")))
                    .ToList();
                // The ListBox is cleared and refilled from the sorted copy rather than edited in
                // place. Refilling also drops the current selection.
                SendPossibleTerminalText.Items.Clear();
                sendPossibleTerminalTextItems.ForEach(item =>
                {
                    SendPossibleTerminalText.Items.Add(item);
                });
                // The destination side repeats the same copy, change, sort and refill steps. The
                // selected strings are appended here after being removed from the possible list
                // above.
                var destinationTerminalTextItems = DestinationTerminalText.Items.Cast<string>().ToList();
                selectedItems.ForEach(selectedItem =>
                {
                    destinationTerminalTextItems.Add(selectedItem);
                });
                destinationTerminalTextItems = destinationTerminalTextItems
                    .OrderBy(item => item.Substring(0, item.IndexOf(" ")).Length)
                    .ThenBy(item => item.Substring(0, item.IndexOf(" ")))
                    .ToList();
                DestinationTerminalText.Items.Clear();
                destinationTerminalTextItems.ForEach(item =>
                {
                    DestinationTerminalText.Items.Add(item);
                });
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Resources.SpecifiedDestinationCountIsOver, Resources.MessageForCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region ボタンクリック処理:送信先端末の削除

        /// <summary>
        /// Reverse of the terminal add. It returns the selected destinations to the possible list
        /// with no count limit and re-sorts both lists by the same space-prefix key.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            var selectedItems = DestinationTerminalText.SelectedItems.Cast<string>().ToList();
            if (selectedItems == null)
                return;
            var sendPossibleTerminalTextItems = SendPossibleTerminalText.Items.Cast<string>().ToList();

            selectedItems.ForEach(selectedItem =>
            {
                sendPossibleTerminalTextItems.Add(selectedItem);
            });
            // This query expression gives the same ordering as the OrderBy/ThenBy chain used
            // elsewhere: key length first, then key text.
            sendPossibleTerminalTextItems = (from item in sendPossibleTerminalTextItems
                                             orderby item.Substring(0, item.IndexOf(" ")).Length, item.Substring(0, item.IndexOf(" ")) ascending
                                             select item).ToList();
            SendPossibleTerminalText.Items.Clear();
            sendPossibleTerminalTextItems.ForEach(item =>
            {
                SendPossibleTerminalText.Items.Add(item);
            });
            var destinationTerminalTextItems = DestinationTerminalText.Items.Cast<string>().ToList();
            selectedItems.ForEach(selectedItem =>
            {
                destinationTerminalTextItems.Remove(selectedItem);
            });
            destinationTerminalTextItems = destinationTerminalTextItems
                .OrderBy(item => item.Substring(0, item.IndexOf(" ")).Length)
                .ThenBy(item => item.Substring(0, item.IndexOf(" ")))
                .ToList();
            DestinationTerminalText.Items.Clear();
            destinationTerminalTextItems.ForEach(item =>
            {
                DestinationTerminalText.Items.Add(item);
            });
        }

        #endregion

        #region ボタンクリック処理:送信可能端末グループの追加

        /// <summary>
        /// Same flow as the terminal add, but for groups, with the same cap of 16 destination
        /// groups. Group entries are ordered by their integer value.
        /// </summary>
        private void Button3_Click(object sender, EventArgs e)
        {
            var selectedItems = SendPossibleTerminalGroupText.SelectedItems.Cast<string>().ToList();
            if (selectedItems == null)
                return;
            if (DestinationTerminalGroupText.Items.Count + selectedItems.Count() < 17)
            {
                var sendPossibleTerminalGroupTextItems = SendPossibleTerminalGroupText.Items.Cast<string>().ToList();
                selectedItems.ForEach(selectedItem =>
                {
                    sendPossibleTerminalGroupTextItems.Remove(selectedItem);
                });
                // Sorting by int.Parse puts "2" before "10", where plain text order would not.
                // Every group entry must parse as an integer, or a FormatException is thrown here.
                sendPossibleTerminalGroupTextItems = (from item in sendPossibleTerminalGroupTextItems
                                                      orderby int.Parse(item)
                                                      select item).ToList();
                SendPossibleTerminalGroupText.Items.Clear();
                sendPossibleTerminalGroupTextItems.ForEach(item =>
                {
                    SendPossibleTerminalGroupText.Items.Add(item);
                });
                var destinationTerminalGroupTextItems = DestinationTerminalGroupText.Items.Cast<string>().ToList();
                selectedItems.ForEach(selectedItem =>
                {
                    destinationTerminalGroupTextItems.Add(selectedItem);
                });
                destinationTerminalGroupTextItems = (from item in destinationTerminalGroupTextItems
                                                     orderby int.Parse(item)
                                                     select item).ToList();
                DestinationTerminalGroupText.Items.Clear();
                destinationTerminalGroupTextItems.ForEach(item =>
                {
                    DestinationTerminalGroupText.Items.Add(item);
                });
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Resources.SpecifiedDestinationCountIsOver, Resources.MessageForCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region ボタンクリック処理:送信先端末グループの削除

        /// <summary>
        /// Returns the selected destination groups to the possible groups without a limit,
        /// re-sorting both lists numerically.
        /// </summary>
        private void Button4_Click(object sender, EventArgs e)
        {
            var selectedItems = DestinationTerminalGroupText.SelectedItems.Cast<string>().ToList();
            if (selectedItems == null)
                return;
            var sendPossibleTerminalGroupTextItems = SendPossibleTerminalGroupText.Items.Cast<string>().ToList();
            selectedItems.ForEach(selectedItem =>
            {
                sendPossibleTerminalGroupTextItems.Add(selectedItem);
            });
            sendPossibleTerminalGroupTextItems = (from item in sendPossibleTerminalGroupTextItems
                                                  orderby int.Parse(item)
                                                  select item).ToList();
            SendPossibleTerminalGroupText.Items.Clear();
            sendPossibleTerminalGroupTextItems.ForEach(item =>
            {
                SendPossibleTerminalGroupText.Items.Add(item);
            });
            var destinationTerminalGroupItems = DestinationTerminalGroupText.Items.Cast<string>().ToList();
            selectedItems.ForEach(selectedItem =>
            {
                destinationTerminalGroupItems.Remove(selectedItem);
            });
            destinationTerminalGroupItems = (from item in destinationTerminalGroupItems
                                             orderby int.Parse(item)
                                             select item).ToList();
            DestinationTerminalGroupText.Items.Clear();
            destinationTerminalGroupItems.ForEach(item =>
            {
                DestinationTerminalGroupText.Items.Add(item);
            });
        }

        #endregion

        #region メソッド

        #region 読み込み完了後の画面反映

        /// <summary>
        /// Raised when a read completes. A successful read refills all four lists from the view
        /// model and unlocks the editing controls; a failed one only re-enables the page.
        /// </summary>
        private void UpdateOnFinishReading(bool result)
        {
            // All work sits in one delegate so it can run on the UI thread. A failed read leaves
            // the lists and the locked controls as they were and only re-enables the page.
            Action invoke = () =>
            {
                if (!result)
                {
                    Enabled = true;
                    return;
                }
                Message.Text = _viewModel.Message;
                // SendRadio is checked first, then DoNotSendRadio when IsList is false. This
                // leaves exactly one checked, because radio buttons in the same container uncheck
                // each other.
                SendRadio.Checked = true;
                if (!_viewModel.IsList)
                {
                    DoNotSendRadio.Checked = true;
                }

                // Clearing before refilling stops repeated reads from appending to the items of an
                // earlier read.
                ClearListBox();
                var sendPossibleTerminalList = _viewModel.SendPossibleTerminal;
                if (sendPossibleTerminalList != null)
                {
                    // Empty strings are filtered before sorting, because an empty item has no
                    // space and Substring would throw on it. Non-empty items still need a space.
                    sendPossibleTerminalList = sendPossibleTerminalList
                        .Where(item => !item.Equals(""))
                        .OrderBy(item => item.Substring(0, item.IndexOf(" ")).Length)
                        .ThenBy(item => item.Substring(0, item.IndexOf(" ")))
                        .ToList();
                    foreach (var item in sendPossibleTerminalList)
                    {
                        if (!item.Equals(""))
                        {
                            SendPossibleTerminalText.Items.Add(item);
                        }
                    }
                }

                // Destination terminals go through the same filter and sort as the possible
                // terminals. The list box receives only non-empty entries.
                var destinationTerminalList = _viewModel.DestinationTerminal;
                if (destinationTerminalList != null)
                {
                    destinationTerminalList = destinationTerminalList
                        .Where(item => !item.Equals(""))
                        .OrderBy(item => item.Substring(0, item.IndexOf(" ")).Length)
                        .ThenBy(item => item.Substring(0, item.IndexOf(" ")))
                        .ToList();
                    foreach (var item in destinationTerminalList)
                    {
                        if (!item.Equals(""))
                        {
                            DestinationTerminalText.Items.Add(item);
                        }
                    }
                }

                var sendPossibleTerminalGroupList = _viewModel.SendPossibleTerminalGroup;
                if (sendPossibleTerminalGroupList != null)
                {
                    // Empty group entries are removed before int.Parse, which would otherwise
                    // throw on them.
                    sendPossibleTerminalGroupList = (from item in sendPossibleTerminalGroupList
                                                     where !item.Equals("")
                                                     orderby int.Parse(item)
                                                     select item).ToList();
                    foreach (var item in sendPossibleTerminalGroupList)
                    {
                        if (!item.Equals(""))
                        {
                            SendPossibleTerminalGroupText.Items.Add(item);
                        }
                    }
                }

                var destinationTerminalGroupList = _viewModel.DestinationTerminalGroup;
                if (destinationTerminalGroupList != null)
                {
                    destinationTerminalGroupList = (from item in destinationTerminalGroupList
                                                    where !item.Equals("")
                                                    orderby int.Parse(item)
                                                    select item).ToList();
                    foreach (var item in destinationTerminalGroupList)
                    {
                        if (!item.Equals(""))
                        {
                            DestinationTerminalGroupText.Items.Add(item);
                        }
                    }
                }
                // Unlocking happens only on a successful read and only after all four lists are
                // filled. This is the only place shown that makes the lists and message editable.
                PartActivation();
                Enabled = true;
            };

            // InvokeRequired is true when the event comes from a thread other than the one that
            // created the controls. Invoke then runs the delegate synchronously on the UI thread.
            if (InvokeRequired)
            {
                Invoke(invoke);
            }
            else
            {
                invoke();
            }
        }
        #endregion

        #region 書込完了後の画面反映

        /// <summary>
        /// Re-enables the page after a write whatever the result. Unlike a read, it reloads nothing
        /// from the view model, so the screen keeps the values that were sent.
        /// </summary>
        private void UpdateOnFinishWriting(bool result)
        {
            Action invoke = () =>
            {
                Enabled = true;
            };

            if (InvokeRequired)
            {
                Invoke(invoke);
            }
            else
            {
                invoke();
            }
        }

        #endregion

        #region 送受信前の画面更新
        /// <summary>
        /// 送受信前の画面更新
        /// </summary>
        /// <param name="actionType">動作種別</param>
        private void UpdateOnPreAction(Constant.ActionType actionType)
        {
            // Runs before both reads and writes. The extension-number and message checks return at
            // the first failure. The PIN checks only record an error and continue, so the password
            // is still copied.
            Action invoke = () =>
            {
                // An empty extension number stops the operation with a warning. ValidationError is
                // set to a single space, while the readable text is shown in the message box.
                if (string.IsNullOrEmpty(ExtensionNumber.Text))
                {
                    System.Windows.Forms.MessageBox.Show(Resources.ExtensionNumberNotEntered, Resources.MessageForCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    _viewModel.HasValidationError = true;
                    Enabled = true;
                    _viewModel.ValidationError = " ";
                    return;
                }
                if (actionType == Constant.ActionType.WRITE)
                {
                    // For a write, the field must still equal the number the view model saved at
                    // an earlier successful pre-action check, such as the one before a read. A
                    // different number is rejected.
                    if (ExtensionNumber.Text != _viewModel.ExtensionNumber)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.ExtensionNumberHasChanged, Resources.MessageForCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        _viewModel.HasValidationError = true;
                        Enabled = true;
                        _viewModel.ValidationError = " ";
                        return;
                    }
                }

                // Passing this check disables the page for the operation and saves the number. The
                // WRITE comparison above relies on that saved number.
                if (!IsValidBeforeRead(ExtensionNumber.Text))
                {
                    _viewModel.HasValidationError = true;
                    Enabled = true;
                }
                else
                {
                    _viewModel.HasValidationError = false;
                    Enabled = false;
                    _viewModel.ExtensionNumber = ExtensionNumber.Text;
                }

                // An empty PIN and a PIN that fails CheckPIN both set the resource message as
                // ValidationError and re-enable the page. Neither returns, so the steps below
                // still run with HasValidationError true.
                if (string.IsNullOrEmpty(Password.Text))
                {
                    _viewModel.HasValidationError = true;
                    Enabled = true;
                    _viewModel.ValidationError = Resources.PasswordIsIncorrect;
                }
                if (!Utils.ValidateCommonExtension.CheckPIN(Password.Text))
                {
                    _viewModel.HasValidationError = true;
                    Enabled = true;
                    _viewModel.ValidationError = Resources.PasswordIsIncorrect;
                }
                _viewModel.Password = Password.Text;
                if (actionType == Constant.ActionType.WRITE)
                {
                    // Line breaks are removed and the result is written back into the text box, so
                    // the user sees the text that will be stored.
                    Message.Text = Message.Text.Replace("\r", "").Replace("\n", "");
                    Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
                    string messageStr = Message.Text;
                    // A comma in the message rejects the write. The next branch counts bytes in
                    // Shift_JIS, where full-width characters take two bytes and ASCII one. So 100
                    // full-width or 200 half-width characters fit TEXT_MAX_SIZE of 200, while 101
                    // full-width characters (202 bytes) fail.
                    if (messageStr.Contains("\\b") || messageStr.Contains("\\t") || messageStr.Contains(","))
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.InvalidMessageIsContained, Resources.MessageForCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        _viewModel.HasValidationError = true;
                        Enabled = true;
                        _viewModel.ValidationError = " ";
                        return;
                    }
                    else if (sjisEnc.GetByteCount(messageStr) > TEXT_MAX_SIZE)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.MessageCountOver, Resources.MessageForCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        _viewModel.HasValidationError = true;
                        Enabled = true;
                        _viewModel.ValidationError = " ";
                        return;
                    }
                    // The page stays disabled for the write unless a check above failed.
                    Enabled = _viewModel.HasValidationError;
                    _viewModel.Message = Message.Text;
                    // Only the message, the radio choice and the two destination lists go to the
                    // view model. The possible lists are never copied back from the screen.
                    _viewModel.IsList = SendRadio.Checked ? true : false;
                    _viewModel.DestinationTerminal = DestinationTerminalText.Items.Cast<string>().ToList();
                    _viewModel.DestinationTerminalGroup = DestinationTerminalGroupText.Items.Cast<string>().ToList();
                }
            };
            if (InvokeRequired)
            {
                Invoke(invoke);
            }
            else
            {
                invoke();
            }
        }

        #endregion

        #region ListBoxのクリア

        /// <summary>
        /// ListBoxのクリア
        /// </summary>
        private void ClearListBox()
        {
            // Empties all four list boxes; the read handler refills them from the view model
            // straight after.
            SendPossibleTerminalText.Items.Clear();
            DestinationTerminalText.Items.Clear();
            SendPossibleTerminalGroupText.Items.Clear();
            DestinationTerminalGroupText.Items.Clear();
        }
        #endregion

        #region パートの有効化

        /// <summary>
        /// パートの有効化
        /// </summary>
        private void PartActivation()
        {
            // Undoes the designer's locked state. It makes the message editable, enables both
            // radios and the panel holding the lists and arrow buttons, and changes the list
            // backgrounds from ControlLight to Window.
            Message.ReadOnly = false;
            SendRadio.Enabled = true;
            DoNotSendRadio.Enabled = true;
            SendSettingPanel.Enabled = true;
            SendPossibleTerminalText.BackColor = SystemColors.Window;
            DestinationTerminalText.BackColor = SystemColors.Window;
            SendPossibleTerminalGroupText.BackColor = SystemColors.Window;
            DestinationTerminalGroupText.BackColor = SystemColors.Window;
        }

        #endregion

        #region IsValidBeforeRead

        /// <summary>
        /// IsValidBeforeRead
        /// </summary>
        private bool IsValidBeforeRead(string txt)
        {
            // 内線番号欄 の入力チェック
            if (!Utils.ValidateCommonExtension.IsValidExtensionNumber(txt))
            {
                // On failure the resource text becomes ValidationError and no message box is shown
                // here. The caller then sets HasValidationError and keeps the page enabled.
                _viewModel.ValidationError = Resources.NotPossibleToEnterCharacterOfHalfWidth;
                return false;
            }
            return true;
        }
        #endregion

        #endregion

    }
}
