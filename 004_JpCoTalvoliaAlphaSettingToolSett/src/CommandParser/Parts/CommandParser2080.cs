/*
 * Reads and writes a pair of values at address 201,22,"1-2",1, carried as one parameter of the
 * form "TableNo/AddrCnt". The first part is decimal. The second is hexadecimal and stored with an
 * offset of 4. The write builder adds the offset and hex-encodes the value, and the read analyzer
 * parses the hex and subtracts 4, so the values round-trip. The constructor registers the read and
 * write builders and their analyzers in the base class tables under key "1".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Dto;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.StringConvertExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.CollectionExtension;
using static Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Utils.BuilderExtension;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using System.Globalization;

namespace Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl.CommandParser.Parts
{
    /// <summary>
    /// 個別アドレス帳の設定・取得を行うコマンドパーサー
    /// FunctionID：2080
    /// </summary>
    class CommandParser2080 : BaseCommandParser
    {

        #region Read
        /// <summary>
        /// 個別アドレス帳の取得コマンド
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeReadIndividualPhoneBookControlCommand =
            (actionArgs, commandArgs) =>
            {
                // Builds one SDR command for the address. IgnoreError is not set on this box, so
                // it keeps the CommandRequestBox default.
                var commands = new List<string> {
                    (201, 22, "1-2", 1)
                        .Chain(",")
                        .WrapWith(Mnemonic.SDR)
                }.Container();

                return new List<CommandRequestBox>(){
                    new CommandRequestBox(){
                        Commands = commands,
                    }
                };
            };

        /// <summary>
        /// 個別アドレス帳の取得コマンド結果の解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeReadIndividualPhoneBookControlResponse = responses =>
        {
            if (responses.Count() == 0) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            // ElementAtOrDefault yields the first reply. The count check above ensures there is
            // one.
            var response = responses.ElementAtOrDefault(0);
            var (isMatched, command, parameter) = response.Unwrap();

            if (!isMatched) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            if (command != Mnemonic.SDR) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            // The parameter is split on "/" once per field. A null parameter yields null for both
            // fields through the ?. chain, which then fails the check below.
            var Box1 = parameter?.Unchain("/")?.ElementAtOrDefault(0);
            var box2Text = parameter?.Unchain("/")?.ElementAtOrDefault(1);
            // Parses the second field as hex and removes the offset of 4. For example, "1A" parses
            // to 26 and becomes "22", and "04" becomes "0". A missing or non-hex field leaves Box2
            // null.
            string Box2 = int.TryParse(box2Text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out var box2) ? (box2 - 4).ToString() : null;

            // Box1 is passed on as raw text without numeric parsing, so "03" stays "03". Only an
            // empty or missing field fails here.
            if (string.IsNullOrEmpty(Box1) || string.IsNullOrEmpty(Box2))
                return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            return new ActionResult(true)
            {
                Contents = new IndividualAddressResponseSetting<string>(Box1, Box2)
            };
        };

        #endregion

        #region Write

        /// <summary>
        /// 個別アドレス帳の設定コマンド
        /// </summary>
        private readonly Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>> MakeWriteIndividualPhoneBookControlCommand =
             (actionArgs, commandArgs) =>
             {
                 // Box1 is sent in decimal and Box2 in hex, mirroring how the read analyzer
                 // decodes them.
                 var Box1 = actionArgs.GetValue<int>("Box1").ToString();
                 // Adds the offset of 4 that the read analyzer subtracts, so a Box2 of 22 goes out
                 // as 26.
                 var box2 = actionArgs.GetValue<int>("Box2") + 4;

                 // For example, Box1 3 becomes "03". PadLeft never truncates, so a value with more
                 // digits is sent unchanged.
                 var TableNo = Box1.PadLeft(2, '0'); //SET 2 CHARACTERS （right-justified, 00 filled blank) ※Set the table registration（00-04）
                 // Convert.ToString gives lowercase hex, which is padded and then uppercased. For
                 // example, 22 + 4 = 26 gives "1a" and then "1A", and Box2 0 gives "4" and then
                 // "04".
                 var AddrCnt = Convert.ToString(box2, 16).PadLeft(2, '0').ToUpper();  //SET 2 CHARACTERS （right-justified, 00 filled blank) ※Set the IP registration(04-1A)

                 // Both values travel as one fifth field joined by "/", for example "03/1A", after
                 // the same address the read uses.
                 var commands = new List<string> {
                     (201, 22, "1-2", 1, TableNo+"/"+AddrCnt)
                         .Chain(",")
                         .WrapWith(Mnemonic.SDW)
                 }.Container();

                 return new List<CommandRequestBox>(){
                    new CommandRequestBox(){
                        Commands = commands,
                    }
                };
             };

        /// <summary>
        /// 個別アドレス帳の設定コマンド結果の解析
        /// </summary>
        private readonly Func<IEnumerable<string>, ActionResult> AnalyzeWriteIndividualPhoneBookControlResponse = responses =>
        {
            // Success needs only an SDW mnemonic on the first reply. The returned parameter is not
            // checked.
            if (responses.Count() == 0) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            var response = responses.ElementAtOrDefault(0);
            var (isMatched, command, parameter) = response.Unwrap();

            if (!isMatched) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            if (command != Mnemonic.SDW) return new ActionResult(false) { Contents = new ErrorMessage(Resources.ReadWriteFail) };

            return new ActionResult(true);
        };

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandParser2080()
        {
            // Each table gets one entry under key "1". The read builder shares its key with its
            // analyzer, and so does the write builder, so a request and the parser for its reply
            // are found under the same key.
            _readCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeReadIndividualPhoneBookControlCommand },
            };

            _readResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", AnalyzeReadIndividualPhoneBookControlResponse },
            };

            _writeCommandParsers = new Dictionary<string, Func<ActionArgs, IDictionary<string, CommandArgs>, IEnumerable<CommandRequestBox>>>
            {
                { "1", MakeWriteIndividualPhoneBookControlCommand },
            };
            _writeResultParsers = new Dictionary<string, Func<IEnumerable<string>, ActionResult>>
            {
                { "1", AnalyzeWriteIndividualPhoneBookControlResponse },
            };
        }
    }
}
