/*
 * View model for action "1030". A read sends ExtensionNumber to the controller and, on success,
 * fills TerminalName, TerminalTypeName, LineKeyNumberTypes and LineKeyCaptureOrders from the
 * response contents. A write sends ExtensionNumber together with the current LineKeyCaptureOrders.
 * On failure, either action copies the response's ValidationError entry into ValidationError when
 * contents are present.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Exceptions;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts {
    internal class ViewModel1030 : BaseViewModel {
        #region Property
        public bool IsFinishReading { get; set; }
        public string ExtensionNumber { get; set; }
        public string TerminalTypeName { get; set; }
        public string TerminalName { get; set; }
        public List<int> LineKeyNumberTypes { get; set; }
        public List<int> LineKeyCaptureOrders { get; set; }

        #endregion

        internal ViewModel1030(Controller controller) : base("1030", controller) { }

        protected override async Task<bool> ReadAction() {
            // The anonymous object carries the ExtensionNumber value as it is at call time, under
            // that property name.
            var action = new ActionArgs(ACTION_KEY_ID) {
                Contents = new { ExtensionNumber }
            };
            return await _controller.Read(action)
                .ContinueWith(task => {
                    // If the controller task faulted, task.Result rethrows and faults this
                    // continuation. The base Read then reports that fault through
                    // UpdateViaForceLogout.
                    var result = task.Result.Result;
                    if (!result) {
                        if (task.Result.Contents != null) {
                            ValidationError = task.Result.GetValue<string>("ValidationError");
                        }
                    } else {
                        // On success with null contents, all four properties keep their previous
                        // values.
                        if (task.Result.Contents != null) {
                            try {
                                TerminalName = task.Result.GetValue<string>("TerminalName");
                                TerminalTypeName = task.Result.GetValue<string>("TerminalTypeName");
                                LineKeyNumberTypes = task.Result.GetValue<List<int>>("LineKeyNumberTypes");
                                LineKeyCaptureOrders = task.Result.GetValue<List<int>>("LineKeyCaptureOrders");
                            }
                            catch (SettingToolSystemException) {
                                // The exception is rethrown with its stack intact. If it is raised
                                // partway through, properties already assigned keep their new
                                // values while the rest keep their old ones.
                                throw;
                            }
                        }
                    }

                    return result;
                });
        }

        protected override async Task<bool> WriteAction() {
            var action = new ActionArgs(ACTION_KEY_ID) {
                Contents = new { ExtensionNumber, LineKeyCaptureOrders }
            };
            return await _controller.Write(action)
                .ContinueWith(task => {
                    var result = task.Result.Result;
                    if (!result) {
                        if (task.Result.Contents != null) {
                            ValidationError =  task.Result.GetValue<string>("ValidationError");
                        }
                    } 

                    return result;
                });
        }
    }
}
