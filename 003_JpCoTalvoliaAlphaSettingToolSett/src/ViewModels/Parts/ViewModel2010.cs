/*
 * Sends extension numbers, names and new numbers to a Controller for reading or writing, then maps
 * the reply back into per-row lists. Both actions pass the same three lists as an anonymous object
 * and wait on the controller task through a continuation that reads its outcome. On failure only
 * the validation message is copied. On success BusinessErrors is rebuilt, and on read
 * ExtensionNames too, so each lines up index-for-index with ExtensionNumbers. The reply lists are
 * read as compact, with one entry per row that counts, and skipped rows get empty strings.
 */
namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts
{
    using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
    using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    internal class ViewModel2010 : BaseViewModel
    {
        /// <summary>
        /// ExtensionNumbers sets the row count that the rebuilt lists follow.
        /// </summary>
        public List<string> ExtensionNumbers { get; set; }
        public List<string> ExtensionNames { get; set; }
        public List<string> NewExtensionNumbers { get; set; }
        public List<string> BusinessErrors { get; set; }
        /// <summary>
        /// Passes "2010" to the base and starts all four lists empty, so the row loops below never
        /// meet a null list.
        /// </summary>
        internal ViewModel2010(Controller controller) : base("2010", controller)
        {
            ExtensionNumbers = new List<string>();
            ExtensionNames = new List<string>();
            NewExtensionNumbers = new List<string>();
            BusinessErrors = new List<string>();
        }

        protected override async Task<bool> ReadAction()
        {
            var param = new ActionArgs(ACTION_KEY_ID)
            {
                Contents = new
                {
                    ExtensionNumbers = ExtensionNumbers,
                    ExtensionNames = ExtensionNames,
                    NewExtensionNumbers = NewExtensionNumbers,
                }
            };
            // ContinueWith runs whatever the Read task's state is; task.Result throws if that task
            // faulted, and the exception surfaces through the await.
            return await _controller.Read(param).ContinueWith(task =>
            {
                var result = task.Result.Result;
                if (!result)
                {
                    if (task.Result.Contents != null)
                    {
                        // On failure only the message is taken, so the lists keep their earlier
                        // contents.
                        ValidationError = task.Result.GetValue<string>("ValidationError");
                    }
                }
                else if (task.Result.Contents != null)
                {

                    try
                    {
                        // Both values must be List<string> objects holding one entry per non-empty
                        // extension number, in order.
                        var names = task.Result.GetValue("ExtensionNames") as List<string>;
                        var errors = task.Result.GetValue("BusinessErrors") as List<string>;
                        // index walks the compact reply lists, apart from the row position in
                        // ExtensionNumbers.
                        int index = 0;
                        List<string> nameList = new List<string>();
                        List<string> errorList = new List<string>();
                        ExtensionNumbers.ForEach(e =>
                        {
                            if (!e.Equals(string.Empty))
                            {
                                nameList.Add(names[index]);
                                errorList.Add(errors[index]);
                            }
                            else
                            {
                                nameList.Add(string.Empty);
                                errorList.Add(string.Empty);
                                // Cancels the increment below, so a blank row consumes no reply
                                // entry; numbers ["101","","102"] with names ["A","B"] give
                                // ["A","","B"].
                                index--;
                            }
                            index++;
                        });
                        // Both new lists end with exactly as many items as ExtensionNumbers.
                        ExtensionNames = nameList;
                        BusinessErrors = errorList;
                    }
                    catch 
                    { 
                        throw; 
                    }
                }
                return result;
            });
        }

        protected override async Task<bool> WriteAction()
        {
            // 【書き込み用API呼出し用パラメータの初期化】
            var param = new ActionArgs(ACTION_KEY_ID)
            {
                Contents = new
                {
                    ExtensionNumbers = ExtensionNumbers,
                    ExtensionNames = ExtensionNames,
                    NewExtensionNumbers = NewExtensionNumbers,
                }
            };
            // Same continuation pattern as ReadAction, but a success rebuilds only BusinessErrors.
            return await _controller.Write(param).ContinueWith(task =>
            {
                var result = task.Result.Result;
                if (!result)
                {
                    if (task.Result.Contents != null)
                    {
                        ValidationError = task.Result.GetValue<string>("ValidationError");
                    }
                }
                else if (task.Result.Contents != null)
                {
                    try
                    {
                        var errors = task.Result.GetValue("BusinessErrors") as List<string>;
                        int index = 0;
                        var query = ExtensionNumbers.Select((item, idx) => new { Number = item, Position = idx });
                        List<string> errorList = new List<string>();
                        foreach (var entry in query)
                        {
                            // A row counts only when both its current and new numbers are
                            // non-empty, so NewExtensionNumbers needs at least as many items as
                            // ExtensionNumbers; numbers ["101","102"], new ["201",""] and errors
                            // ["E"] yield ["E",""].
                            if (!entry.Number.Equals(string.Empty) && !NewExtensionNumbers[entry.Position].Equals(string.Empty))
                            {
                                errorList.Add(errors[index]);
                            }
                            else
                            {
                                errorList.Add(string.Empty);
                                index--;
                            }
                            index++;
                        }
                        BusinessErrors = errorList;
                    }
                    catch 
                    { 
                        throw; 
                    }
                }
                return result;
            });
        }
    }
}
