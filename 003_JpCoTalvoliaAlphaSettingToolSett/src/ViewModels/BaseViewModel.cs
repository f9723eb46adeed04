/*
 * Base for screen view models that run read, write and copy requests through a Controller, tagged
 * with the id string given to the constructor. Subclasses supply ReadAction and WriteAction, and
 * optionally CopyAction. The public Read, Write and Copy methods start them without awaiting and
 * report the bool outcome through the matching UpdateOnFinish event. If the task faulted, the
 * finish event gets false and UpdateViaForceLogout then gets a SettingToolBusinessException
 * wrapping the fault. PreAction clears ValidationError before each action.
 */
using System;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Logger;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;


namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels {
    internal abstract class BaseViewModel : IBasicAction {
        /// <summary>
        /// Identifies the action. GetKey returns it, and subclasses put it into the ActionArgs they
        /// send to the controller.
        /// </summary>
        protected readonly string ACTION_KEY_ID;
        protected Controller _controller;
        #region Property

        public string ValidationError { get; set; } = string.Empty;
        public bool HasValidationError { get; set; }
        public string DestinationExtensionNumber { get; set; } = string.Empty;
        public bool? NeedHardWrite { get; set; }

        #endregion

        #region Event

        public event Action<bool> UpdateOnFinishReading;
        public event Action<bool> UpdateOnFinishWriting;
        public event Action<bool> UpdateOnFinishCopying;
        public event Action<Constant.ActionType> UpdateOnPreAction;
        public event Action UpdateOnPostAction;
        public event Action<Exception> UpdateViaForceLogout;
        public event Action<object, EventArgs> OnSendWriteMessage;
        public event Action<object, EventArgs> OnSendReadMessage;

        #endregion

        internal BaseViewModel(string id, Controller controller) {
            ACTION_KEY_ID = id;
            _controller = controller;
        }

        protected abstract Task<bool> ReadAction();
        protected abstract Task<bool> WriteAction();

        /// <summary>
        /// 要求の結果を返す。失敗時はメッセージのみ設定する。
        /// </summary>
        protected Task<bool> Request(Task<ActionResult> request) {
            // Reading task.Result on a faulted request rethrows as AggregateException, so the
            // returned task faults too. On failure with null Contents, ValidationError keeps
            // whatever value it already had.
            return request.ContinueWith(task => {
                var result = task.Result.Result;
                if (!result) {
                    if (task.Result.Contents != null) {
                        ValidationError = task.Result.GetValue<string>("ValidationError");
                    }
                }

                return result;
            });
        }

        public void Read() {
            ReadAction().ContinueWith((readTask) => {
                // A faulted task has a non-null Exception. Reading readTask.Result would rethrow
                // it, so the method returns early after raising false and then the force-logout
                // event, in that order.
                if (readTask.Exception?.InnerExceptions.Count > 0) {
                    UpdateOnFinishReading?.Invoke(false);
                    UpdateViaForceLogout?.Invoke(new SettingToolBusinessException(
                        Resources.SocketExceptionInLogin,
                        readTask.Exception));
                    return;
                }
                UpdateOnFinishReading?.Invoke(readTask.Result);
            });

        }

        public void Write() {
            WriteAction().ContinueWith((writeTask) => {
                if (writeTask.Exception?.InnerExceptions.Count > 0) {
                    UpdateOnFinishWriting?.Invoke(false);
                    UpdateViaForceLogout?.Invoke(new SettingToolBusinessException(
                        Resources.SocketExceptionInLogin,
                        writeTask.Exception));
                    return;
                }
                UpdateOnFinishWriting?.Invoke(writeTask.Result);
            });
        }

        public void Copy() {
            // The CopyAction in this base is not async and throws NotImplementedException before
            // ContinueWith is reached. Unless a subclass overrides it, Copy throws to its caller
            // rather than raising UpdateOnFinishCopying.
            CopyAction().ContinueWith((copyTask) => {
                if (copyTask.Exception?.InnerExceptions.Count > 0) {
                    UpdateOnFinishCopying?.Invoke(false);
                    UpdateViaForceLogout?.Invoke(new SettingToolBusinessException(Resources.SocketExceptionInLogin,
                        copyTask.Exception));
                    return;
                }
                UpdateOnFinishCopying?.Invoke(copyTask.Result);
            });
        }

        public string GetKey() {
            return ACTION_KEY_ID;
        }

        internal virtual void PreAction(Constant.ActionType actionType) {
            // Clearing here keeps a validation message from the previous action from carrying into
            // the next one.
            ValidationError = string.Empty;
            UpdateOnPreAction?.Invoke(actionType);
        }

        internal virtual void PostAction() {
            UpdateOnPostAction?.Invoke();
        }

        /// <summary>
        /// RequestToWrite and RequestToRead have the (sender, EventArgs) handler shape, so they can
        /// be attached directly to control events. They only forward the call to their event.
        /// </summary>
        internal void RequestToWrite(object sender, EventArgs e) {
            OnSendWriteMessage?.Invoke(sender, e);
        }

        internal void RequestToRead(object sender, EventArgs e) {
            OnSendReadMessage?.Invoke(sender, e);
        }

        protected virtual Task<bool> CopyAction() {
            throw new NotImplementedException();
        }
    }
}
