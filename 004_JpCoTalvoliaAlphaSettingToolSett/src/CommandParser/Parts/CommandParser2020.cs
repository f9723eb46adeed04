/*
 * Builds command batches and analyzes device responses for reading, writing and copying line key
 * ring settings on terminals that can be used on view "2020". The constructor fills six step-keyed
 * tables, and each builder table has a matching result table under the same keys. Data passes
 * between steps. The terminal type found at step "3" and the line key parameter strings kept on
 * read feed later builders through CommandArgs and ActionArgs. In copy,
 * MakeReadTerminalTypeCommandForCopy must run before AnalyzeReadTerminalTypeExtResponseForCopy,
 * because it stores the origin terminal type in _terminalType for the analyzer to compare against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using static Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants.Constant;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.CollectionExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    internal class CommandParser2020 : BaseCommandParser
    {
        /// <summary>
        /// Holds the origin terminal type. MakeReadTerminalTypeCommandForCopy sets it and
        /// AnalyzeReadTerminalTypeExtResponseForCopy reads it, so the instance carries state
        /// between those two calls; until then it holds the enum's default value.
        /// </summary>
        TerminalType _terminalType;

        /// <summary>
        /// Read step "5" builds one LKS request per line key, for indexes 1 up to the count the
        /// terminal type reports. For example, a type with 4 line keys yields 4 commands with
        /// indexes 1 to 4, all in one box that does not ignore errors.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadLineKeyRingCommand
           = (actionArgs, commandArgs) =>
           {
               // TEN from the step "1" results is the extension that addresses every LKS request.
               var extensionNumbers = commandArgs["1"].
                       GetValue<string>("TEN");

               // The terminal type is the TerminalTypeForCommand value in the step "3" results,
               // which AnalyzeReadTerminalTypeExtResponse produces.
               var lineKeyQuantity = commandArgs["3"]
                   .GetValue<TerminalType>("TerminalTypeForCommand")
                   .GetLineKeyQuantity();

               List<string> commands = new List<string>();
               for (int i = 0; i < lineKeyQuantity; i++)
               {
                   // Adding 1 makes the line key index 1-based, while the loop counter starts at
                   // 0.
                   commands.Add((extensionNumbers, i + 1).Chain()
                           .WrapWith(Mnemonic.LKS));
               }
               return new List<CommandRequestBox> { new CommandRequestBox
               {
                   IgnoreError = false,
                   Commands = commands
               } };
           };

        /// <summary>
        /// Write and copy step "4" rebuilds the LKS parameter strings kept by
        /// AnalyzeReadLineKeyRingResponse. It replaces the extension field and the ring field in
        /// each string, then wraps each string as an LKS command.
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteLineKeyRingCommand
     = (actionArgs, commandArgs) =>
     {
         var extensionNumbers = commandArgs["1"].
                 GetValue<string>("TEN");

         // This list is indexed by line key number minus one, so it needs at least as many entries
         // as the highest line key number in the received strings; a shorter list makes the
         // indexer throw ArgumentOutOfRangeException.
         List<int> ringNumbers = actionArgs.GetValue<List<int>>("LineKeyNumberDatas")!;

         List<string> commands = actionArgs.GetValue<List<string>>("ReceivedCommandParamsOfLineKeys")!
         .Select(x =>
         {
             // The second comma field is split on '-', and its first part is the line key number.
             // For example, a field starting "3-" gives "3", which selects ringNumbers[2].
             var lineKeyNumberAsString = x.Unchain(",").ToList().ElementAt(1).Unchain("-").ElementAt(0);
             var lineKeyFunctionNumberAsString = x.Unchain(",").ToList().ElementAt(1).Unchain("-").ElementAt(5);
             // Field 0 is replaced with the step "1" extension, so a string read from one station
             // can be sent to the extension found at step "1".
             x = x.ReplaceWithDelimiters(extensionNumbers, 0, ",");
             // The field at index 6, counting across both the ',' and '-' delimiters, receives the
             // ring number chosen for this line key.
             return x.ReplaceWithDelimiters($"{ringNumbers[int.Parse(lineKeyNumberAsString) - 1]}", 6, ",", "-");
         })
         .ToList();

         return new List<CommandRequestBox> { new CommandRequestBox
               {
                   // The Select wraps each string with LKS lazily, only when Commands is
                   // enumerated.
                   IgnoreError = false,
                   Commands = commands
                   .Select(x => x.WrapWith(Mnemonic.LKS))
               } };
     };

        /// <summary>
        /// Step "3" analyzer. Only the first response is examined. A failed reply or a wrong
        /// mnemonic reports ReadWriteFail, while an empty, unknown or view-unsupported terminal
        /// type reports TerminalTypeIsInvalid.
        /// </summary>
        protected readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadTerminalTypeExtResponse
           = (responses) =>
           {
               string terminalTypeName = string.Empty;
               TerminalType terminalType = TerminalType.Undefined;
               if (responses.Count() == 0)
               {
                   return new ActionResult(result: false)
                   {
                       Contents = new
                       {
                           ValidationError = Common.Properties.Resources.ReadWriteFail
                       }
                   };
               }

               // The empty case has already returned, so the first response exists; any further
               // responses are ignored.
               var (isSuccess0, mnemonic0, sdrParameter) = responses.FirstOrDefault().Unwrap();
               if (!isSuccess0)
               {
                   return new ActionResult(result: false)
                   {
                       Contents = new
                       {
                           ValidationError = Common.Properties.Resources.ReadWriteFail
                       }
                   };
               }

               if (mnemonic0 != Mnemonic.SDR)
               {
                   return new ActionResult(result: false)
                   {
                       Contents = new
                       {
                           ValidationError = Common.Properties.Resources.ReadWriteFail
                       }
                   };
               }

               if (string.IsNullOrEmpty(sdrParameter))
               {
                   return new ActionResult(result: false)
                   {
                       Contents = new
                       {
                           ValidationError = Common.Properties.Resources.TerminalTypeIsInvalid
                       }
                   };
               }

               // The SDR payload is read as big-endian hex into a uint and mapped to a
               // TerminalType, and codes with no defined type are rejected here.
               if (!(sdrParameter.ParseHex<uint>(Endian.Big)
                   .ToTerminalType().IsExist()))
               {
                   return new ActionResult(result: false)
                   {
                       Contents = new
                       {
                           ValidationError = Common.Properties.Resources.TerminalTypeIsInvalid
                       }
                   };
               }

               terminalType = sdrParameter
                   .ParseHex<uint>(Endian.Big)
                   .ToTerminalType();

               terminalTypeName = sdrParameter
                   .ParseHex<uint>(Endian.Big)
                   .ToTerminalType()
                   .ToName();

               // A known type that is not usable on view "2020" is rejected as well.
               if (!terminalType.CanUseOnView("2020"))
               {
                   return new ActionResult(result: false)
                   {
                       Contents = new
                       {
                           ValidationError = Common.Properties.Resources.TerminalTypeIsInvalid
                       }
                   };
               }

               // TerminalTypeForCommand is the key that MakeReadLineKeyRingCommand reads back from
               // the step "3" results.
               return new ActionResult(result: true)
               {
                   Contents = new
                   {
                       ConnectedTerminalTypeName = terminalTypeName,
                       TerminalTypeForCommand = terminalType,
                   },
               };
           };

        /// <summary>
        /// Read step "5" requires every response to be a successful LKS reply. From each reply, the
        /// second comma field is split on '-'. Part 1 goes to the function type list and part 5 to
        /// the ring number list, and both lists follow response order.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadLineKeyRingResponse
          = (responses) =>
          {
              // An empty batch reports TerminalTypeIsInvalid here, not ReadWriteFail as in the
              // other analyzers.
              if (responses.Count() == 0)
              {
                  return new ActionResult(result: false)
                  {
                      Contents = new
                      {
                          ValidationError = Common.Properties.Resources.TerminalTypeIsInvalid
                      }
                  };
              }

              var lineKeyFunctionTypes = new List<int>();
              var lineKeyRingNumbers = new List<int>();
              var commandLineKeyParams = new List<string>();

              foreach (var item in responses.Select((item, idx) => new { item, idx }))
              {
                  var response = item.item;
                  var (isSuccess, mnemonic, ringParam) = response.Unwrap();
                  if (!isSuccess)
                  {
                      return new ActionResult(result: false)
                      {
                          Contents = new
                          {
                              ValidationError = Common.Properties.Resources.ReadWriteFail
                          }
                      };
                  }

                  if (mnemonic != Mnemonic.LKS)
                  {
                      return new ActionResult(result: false)
                      {
                          Contents = new
                          {
                              ValidationError = Common.Properties.Resources.ReadWriteFail
                          }
                      };
                  }

                  var ringNumber = ringParam?.Unchain(",")?.ElementAt(1)?.Unchain("-")?.ElementAt(1);
                  // int.Parse throws on a part that is not numeric, so a malformed reply raises an
                  // exception instead of returning a failed result.
                  lineKeyFunctionTypes.Add(int.Parse(ringNumber));

                  var ringType = ringParam?.Unchain(",")?.ElementAt(1)?.Unchain("-")
                     ?.ElementAt(5)!;
                  // Ring values above 7 are stored as 0. For example, "9" becomes 0, while "7"
                  // stays 7.
                  if (int.Parse(ringType) > 7)
                  {
                      ringType = "0";
                  }
                  lineKeyRingNumbers.Add(int.Parse(ringType));

                  // Only line keys whose function type is 1 through 4 keep their full parameter
                  // string, and MakeWriteLineKeyRingCommand later rewrites exactly these strings.
                  // For example, replies with types 2 and 6 keep only the first string.
                  var num = int.Parse(ringNumber);
                  if (num >= 1 && num <= 4)
                      commandLineKeyParams.Add(ringParam);
              }

              // This is true when no function type, cast to LineKeyType, is in TypeAllowSettings;
              // the read then fails because there is no line key that can be set.
              var isContainsValidSettingValueOnOrigin = lineKeyFunctionTypes
                  .Where(t => Constant.TypeAllowSettings.Contains((LineKeyType)(byte)t)).ToList().Count == 0;

              if (isContainsValidSettingValueOnOrigin)
              {
                  return new ActionResult(result: false)
                  {
                      Contents = new
                      {
                          ValidationError = Common.Properties.Resources.ValidLineKeyISNothingOnSpecifiedTerminal
                      }
                  };
              }

              return new ActionResult(result: true)
              {
                  Contents = new
                  {
                      LineKeyTypeRelatedDatas = lineKeyFunctionTypes,
                      LineKeyRingNumberRelatedDatas = lineKeyRingNumbers,
                      ReceivedCommandParamsOfLineKeys = commandLineKeyParams,
                  },
              };
          };

        /// <summary>
        /// Write and copy step "4" succeeds only if the batch is non-empty and every response is a
        /// successful LKS reply. A success carries no contents.
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteLineKeyRingResponse
          = (responses) =>
          {
              if (responses.Count() == 0)
              {
                  return new ActionResult(result: false)
                  {
                      Contents = new
                      {
                          ValidationError = Common.Properties.Resources.ReadWriteFail
                      }
                  };
              }

              foreach (var response in responses)
              {
                  var (isSuccess, mnemonic, ringParam) = response.Unwrap();
                  if (!isSuccess)
                  {
                      return new ActionResult(result: false)
                      {
                          Contents = new
                          {
                              ValidationError = Common.Properties.Resources.ReadWriteFail
                          }
                      };
                  }

                  if (mnemonic != Mnemonic.LKS)
                  {
                      return new ActionResult(result: false)
                      {
                          Contents = new
                          {
                              ValidationError = Common.Properties.Resources.ReadWriteFail
                          }
                      };
                  }
              }

              return new ActionResult(result: true);
          };
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser2020()
        {
            // Read steps run from "1" to "5". Each key matches the same key in _readResultParsers,
            // which determines which analyzer handles that step's responses.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
  {
                { "1", MakeReadSourceExtensionNumberCommand},
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "5", MakeReadLineKeyRingCommand },
  };

            // Step "3" pairs the phonebook command with the terminal type analyzer, and that
            // analyzer's TerminalTypeForCommand value feeds step "5".
            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
  {
                { "1", ParseReadExtensionNumberResult},
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult},
                { "3", AnalyzeReadTerminalTypeExtResponse},
                { "4", ParseReadTypeOfTerminalResult },
                { "5", AnalyzeReadLineKeyRingResponse },
  };

            // Write and copy share the step "4" writer and analyzer. Copy differs at step "1",
            // which reads the destination extension, and at step "3", which checks the destination
            // terminal against the origin.
            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
  {
                { "1", MakeReadSourceExtensionNumberCommand},
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadPhonebookPhonebookNumberSignalTypeCommand },
                { "4", MakeWriteLineKeyRingCommand },
  };

            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
  {
                { "1", ParseReadExtensionNumberResult},
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult},
                { "3", AnalyzeReadTerminalTypeExtResponse},
                { "4", AnalyzeWriteLineKeyRingResponse},
  };

            _copyCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>()
  {
                { "1", MakeReadDestinationExtensionNumberCommand },
                { "2", MakeReadPhonebookSpecialNumberSignalTypeCommand },
                { "3", MakeReadTerminalTypeCommandForCopy },
                { "4", MakeWriteLineKeyRingCommand },
  };

            _copyResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>()
  {
                { "1", ParseReadExtensionNumberResult},
                { "2", ParseReadPhonebookSpecialNumberSignalTypeResult},
                { "3", AnalyzeReadTerminalTypeExtResponseForCopy },
                { "4", AnalyzeWriteLineKeyRingResponse},
  };

        }

        /// <summary>
        /// Copy step "3" first stores the origin terminal type from actionArgs in _terminalType. It
        /// then builds one SDR request addressed by (1, 1, extension) to read the terminal type at
        /// the step "1" extension.
        /// </summary>
        protected IEnumerable<CommandRequestBox> MakeReadTerminalTypeCommandForCopy(ActionArgs actionArgs, IDictionary<string, CommandArgs> commandArgs)
        {
            var extensionNumbers = commandArgs["1"].
                        GetValue<string>("TEN");
            _terminalType = actionArgs.GetValue<TerminalType>("TerminalTypeForCommand");
            var commands = new List<CommandRequestBox>() { new CommandRequestBox()
            {
                IgnoreError = false,
                Commands = BuilderExtension.Container(new[]
                {
                   (1, 1, extensionNumbers)
                   .Chain()
                   .WrapWith(Mnemonic.SDR, 136)
                })
            } };

            return commands;
        }

        /// <summary>
        /// Applies the same checks as AnalyzeReadTerminalTypeExtResponse and also requires the
        /// origin and destination to have the same line key count.
        /// </summary>
        protected ActionResult AnalyzeReadTerminalTypeExtResponseForCopy(IEnumerable<string> responses)
        {
            string terminalTypeName = string.Empty;
            TerminalType terminalType = TerminalType.Undefined;
            if (responses.Count() == 0)
            {
                return new ActionResult(result: false)
                {
                    Contents = new
                    {
                        ValidationError = Common.Properties.Resources.ReadWriteFail
                    }
                };
            }

            var (isSuccess0, mnemonic0, sdrParameter) = responses.FirstOrDefault().Unwrap();
            if (!isSuccess0)
            {
                return new ActionResult(result: false)
                {
                    Contents = new
                    {
                        ValidationError = Common.Properties.Resources.ReadWriteFail
                    }
                };
            }

            if (mnemonic0 != Mnemonic.SDR)
            {
                return new ActionResult(result: false)
                {
                    Contents = new
                    {
                        ValidationError = Common.Properties.Resources.ReadWriteFail
                    }
                };
            }

            if (string.IsNullOrEmpty(sdrParameter))
            {
                return new ActionResult(result: false)
                {
                    Contents = new
                    {
                        ValidationError = Common.Properties.Resources.TerminalTypeIsInvalid
                    }
                };
            }

            if (!(sdrParameter.ParseHex<uint>(Endian.Big)
                .ToTerminalType().IsExist()))
            {
                return new ActionResult(result: false)
                {
                    Contents = new
                    {
                        ValidationError = Common.Properties.Resources.TerminalTypeIsInvalid
                    }
                };
            }

            terminalType = sdrParameter
                .ParseHex<uint>(Endian.Big)
                .ToTerminalType();

            terminalTypeName = sdrParameter
                .ParseHex<uint>(Endian.Big)
                .ToTerminalType()
                .ToName();

            if (!terminalType.CanUseOnView("2020"))
            {
                return new ActionResult(result: false)
                {
                    Contents = new
                    {
                        ValidationError = Common.Properties.Resources.TerminalTypeIsInvalid
                    }
                };
            }

            // _terminalType must already have been set by MakeReadTerminalTypeCommandForCopy on
            // this instance; otherwise the origin count comes from the field's default value.
            int originLineKeyQuantity = _terminalType.GetLineKeyQuantity();
            int destLineKeyQuantity = terminalType.GetLineKeyQuantity();

            // For example, an origin with 12 line keys and a destination with 24 fails with
            // TerminalTypeIsInvalid.
            if (originLineKeyQuantity != destLineKeyQuantity)
            {
                return new ActionResult(result: false)
                {
                    Contents = new
                    {
                       ValidationError = Common.Properties.Resources.TerminalTypeIsInvalid
                    }
                };
            }
            

            // The type is returned under ConnectedTerminalType, not under TerminalTypeForCommand
            // as in the read and write analyzer.
            return new ActionResult(result: true)
            {
                Contents = new
                {
                    ConnectedTerminalTypeName = terminalTypeName,
                    ConnectedTerminalType = terminalType
                }
            };
        }
    }
}
