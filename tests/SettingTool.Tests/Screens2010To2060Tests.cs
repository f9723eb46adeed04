/*
 * Drives screens 2010 to 2060 through the Controller against a scripted unit and checks both what
 * each screen derives and the exact requests it sends. Each JSON rule matches a request text and
 * answers it with data or a NAK status. UnitSession.LogIn opens a session with those rules, and
 * Job drops the four login requests so each assertion sees only the screen's own sequence. Some
 * tests go through a ViewModel and UnitSession.Finish, while others call the session's Read, Write
 * or Copy with anonymous contents whose property names are the keys the screen reads. Sjis builds
 * hex text fields for the rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts;
using Xunit;

namespace SettingTool.Tests
{
    /// <summary>
    /// Screens 2010, 2020, 2030, 2041, 2042, 2043, 2044, 2050 and 2060 through the Controller against the unit stand-in.
    /// </summary>
    public class Screens2010To2060Tests
    {
        /// <summary>The requests of the job, without the four of the login.</summary>
        private static List<string> Job(UnitSession s) => s.Requests.Skip(4).ToList();

        /// <summary>Text as the unit carries it: the hex of its Shift_JIS bytes.</summary>
        private static string Sjis(string text) => BitConverter.ToString(Encoding.GetEncoding("Shift_JIS").GetBytes(text)).Replace("-", "");

        // Extension 201 is TEN 10 (a basic extension), Web setting allowed, an NX-24IPTEL (C9).
        private const string Extension201 =
            @"{""match"":""SDR 401,020A01,1-4,1"",""data"":""020A01/01/0000/0A00""},
              {""match"":""SDR 811,188,1,010"",""data"":""01""},
              {""match"":""SDR 136,1,1,010"",""data"":""C9""}";

        /// <summary>The contents ViewModel2010 sends on read and on write.</summary>
        private static object Contents2010(string[] numbers, string[] newNumbers) => new
        {
            ExtensionNumbers = numbers.ToList(),
            ExtensionNames = numbers.Select(n => "").ToList(),
            NewExtensionNumbers = newNumbers.ToList(),
        };

        /// <summary>
        /// The second row has a blank extension number and sends no requests. It keeps an empty
        /// name and an empty business error, so both lists stay one entry per row.
        /// </summary>
        [Fact]
        public void Read2010_GivesTheNamesOfTheExtensions()
        {
            // Extension201 answers the lookup, the Web-setting check and the terminal type. The
            // extra rule answers the name read SDR 136,2,29 for TEN 10, and the read turns that
            // hex into the asserted name.
            using (var s = UnitSession.LogIn(Extension201,
                @"{""match"":""SDR 136,2,29,10"",""data"":""8EF39574000000000000000000000000""}"))
            {
                var vm = new ViewModel2010(UnitSession.Controller) { ExtensionNumbers = new List<string> { "201", "" }, ExtensionNames = new List<string> { "", "" } };

                Assert.True(UnitSession.Finish(vm, vm.Read));
                Assert.Equal(new List<string> { "受付", "" }, vm.ExtensionNames);
                Assert.Equal(new List<string> { "", "" }, vm.BusinessErrors);
                // The order is lookup (SDR 401 with the dial 020A01), Web-setting check, terminal
                // type, then name. A change in this order fails the test even when the names are
                // right.
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,010", "SDR 136,1,1,010", "SDR 136,2,29,10" }, Job(s));
            }
        }

        [Fact]
        public void Write2010_ChangesTheExtensionNumberWithAte()
        {
            using (var s = UnitSession.LogIn(Extension201))
            {
                var vm = new ViewModel2010(UnitSession.Controller) { ExtensionNumbers = new List<string> { "201" }, NewExtensionNumbers = new List<string> { "202" } };

                Assert.True(UnitSession.Finish(vm, vm.Write));
                Assert.Equal(new List<string> { "" }, vm.BusinessErrors);
                // The write makes the same three checks as the read, then sends a single ATE for
                // TEN 010 carrying 2A2 for the new number 202, with every other field empty.
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,010", "SDR 136,1,1,010", "ATE 010,201,,,,,,,,,,2A2,,,,,,,,,," }, Job(s));
            }
        }

        [Fact]
        public void Read2010_UnknownExtensionIsABusinessError()
        {
            using (var s = UnitSession.LogIn())
            {
                // Contents go straight to screen 2010 instead of through the ViewModel. The lookup
                // for 301 (dial 030A01) gets no answer, so nothing follows it.
                var r = s.Read("2010", Contents2010(new[] { "301" }, new[] { "" }));

                // A missing extension is a business error on its row, not a failed read, so Result
                // stays true and the row's name stays empty.
                Assert.True(r.Result);
                Assert.Equal(new List<string> { Resources.ExtensionNumberIsNothing }, r.GetValue("BusinessErrors"));
                Assert.Equal(new List<string> { "" }, r.GetValue("ExtensionNames"));
                Assert.Equal(new[] { "SDR 401,030A01,1-4,1" }, Job(s));
            }
        }

        [Fact]
        public void Read2010_FailedReplyIsAValidationError()
        {
            // The NAK rule is listed before Extension201, whose rule for the same request carries
            // data. The NAK still wins, so the first matching rule is the one that answers.
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 811,188,1,010"",""status"":""NAK""}", Extension201))
            {
                var r = s.Read("2010", Contents2010(new[] { "201" }, new[] { "" }));

                // A NAK on the Web-setting check fails the whole read with ReadWriteFail, and no
                // terminal-type request follows it.
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,010" }, Job(s));
            }
        }

        // 2020: extension 201 on an NX-IPｺｰﾄﾞﾚｽ (C3, 8 line keys); LKS records are "TEN,key-type-..-ring(5)-..".
        private const string Lks1 = "10,1-1-0-0-0-3-0-0";
        /// <summary>
        /// Lks1 is key 1, type 1, ring 3, and Lks2 is key 2, type 2, ring 0. The write and copy
        /// below change only their ring field.
        /// </summary>
        private const string Lks2 = "10,2-2-0-0-0-0-0-0";

        /// <summary>
        /// The Web-setting rule uses a wildcard because the 2020 requests carry the TEN as 10, not
        /// 010 as the 2010 requests do.
        /// </summary>
        private const string Extension201OnCordless =
            @"{""match"":""SDR 401,020A01,1-4,1"",""data"":""020A01/01/0000/0A00""},
              {""match"":""SDR 811,188,1,*"",""data"":""01""},
              {""match"":""SDR 136,1,1,10"",""data"":""C3""}";

        // LKS writes carry two comma fields, which the stand-in takes for reads unless a rule answers them.
        private const string LksWrites = @"{""match"":""LKS *-*"",""data"":""""}";

        [Fact]
        public void Read2020_GivesTheLineKeysWithTheirRingNumbers()
        {
            // The rules for keys 1 and 2 come before the LKS 10,* catch-all, so keys 3 to 8 all
            // answer with type 0.
            using (var s = UnitSession.LogIn(Extension201OnCordless,
                @"{""match"":""LKS 10,1"",""data"":""" + Lks1 + @"""}",
                @"{""match"":""LKS 10,2"",""data"":""10,2-2-0-0-0-9-0-0""}",
                @"{""match"":""LKS 10,*"",""data"":""10,3-0-0-0-0-0-0-0""}"))
            {
                var r = s.Read("2020", new { ExtensionNumber = "201" });

                Assert.True(r.Result);
                Assert.Equal(Constant.TerminalType.NX_IP_CODELESS, r.GetValue<Constant.TerminalType>("TerminalTypeForCommand"));
                // Types come from the second dash field, giving 1 and 2 for keys 1 and 2 and 0 for
                // the catch-all records.
                Assert.Equal(new List<int> { 1, 2, 0, 0, 0, 0, 0, 0 }, r.GetValue("LineKeyTypeRelatedDatas"));
                // Key 2 carries 9 in its ring field yet reads as 0, while key 1 keeps its 3.
                Assert.Equal(new List<int> { 3, 0, 0, 0, 0, 0, 0, 0 }, r.GetValue("LineKeyRingNumberRelatedDatas"));
                // Only the raw records of keys 1 and 2 are kept and the six type-0 records are
                // dropped. The write and copy tests hand these back as
                // ReceivedCommandParamsOfLineKeys.
                Assert.Equal(new List<string> { Lks1, "10,2-2-0-0-0-9-0-0" }, r.GetValue("ReceivedCommandParamsOfLineKeys"));
                // The terminal type SDR 136,1,1,10 goes out twice, followed by eight LKS reads,
                // one per key.
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,10", "SDR 136,1,1,10", "SDR 136,1,1,10" }
                    .Concat(Enumerable.Range(1, 8).Select(k => "LKS 10," + k)), Job(s));
            }
        }

        [Fact]
        public void Write2020_WritesTheRingNumberIntoEachLineKey()
        {
            using (var s = UnitSession.LogIn(Extension201OnCordless, LksWrites))
            {
                // LineKeyNumberDatas pairs by index with the kept records, so 5 goes into Lks1 and
                // 6 into Lks2.
                var r = s.Write("2020", new
                {
                    ExtensionNumber = "201",
                    LineKeyNumberDatas = new List<int> { 5, 6 },
                    ReceivedCommandParamsOfLineKeys = new List<string> { Lks1, Lks2 },
                });

                Assert.True(r.Result);
                // Each record is resent whole with only its sixth dash field replaced. The 3 of
                // key 1 becomes 5 and the 0 of key 2 becomes 6.
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,10", "SDR 136,1,1,10",
                    "LKS 10,1-1-0-0-0-5-0-0", "LKS 10,2-2-0-0-0-6-0-0" }, Job(s));
            }
        }

        [Fact]
        public void Copy2020_WritesTheLineKeysOfTheSourceToTheDestination()
        {
            using (var s = UnitSession.LogIn(LksWrites,
                @"{""match"":""SDR 401,020A02,1-4,1"",""data"":""020A02/01/0000/0B00""},
                  {""match"":""SDR 811,188,1,11"",""data"":""01""},
                  {""match"":""SDR 136,1,1,11"",""data"":""C3""}"))
            {
                // Copy takes the source's terminal type and records from the contents, so only the
                // destination 202 is looked up, with dial 020A02 and TEN 11.
                var r = s.Copy("2020", new
                {
                    DestinationExtensionNumber = "202",
                    TerminalTypeForCommand = Constant.TerminalType.NX_IP_CODELESS,
                    LineKeyNumberDatas = new List<int> { 5, 6 },
                    ReceivedCommandParamsOfLineKeys = new List<string> { Lks1, Lks2 },
                });

                Assert.True(r.Result);
                // Each record's TEN is rewritten from 10 to 11, and the ring numbers are applied
                // as in the write.
                Assert.Equal(new[] { "SDR 401,020A02,1-4,1", "SDR 811,188,1,11", "SDR 136,1,1,11",
                    "LKS 11,1-1-0-0-0-5-0-0", "LKS 11,2-2-0-0-0-6-0-0" }, Job(s));
            }
        }

        [Fact]
        public void Read2020_TerminalNotUsableOnTheScreenIsInvalid()
        {
            // The F1 rule, listed first, overrides C3. A terminal the screen cannot use fails the
            // read with TerminalTypeIsInvalid before any LKS request.
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 136,1,1,10"",""data"":""F1""}", Extension201OnCordless))
            {
                var r = s.Read("2020", new { ExtensionNumber = "201" });

                Assert.False(r.Result);
                Assert.Equal(Resources.TerminalTypeIsInvalid, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,10", "SDR 136,1,1,10" }, Job(s));
            }
        }

        // 2030: SDR 206 is the hold tone (external), SDR 207 x = 1..64 the sources (internal).
        private static IEnumerable<string> Entries207(string format) => Enumerable.Range(1, 64).Select(x => string.Format(format, x));

        [Fact]
        public void Read2030_GivesTheHoldToneAndItsSource()
        {
            using (var s = UnitSession.LogIn(
                @"{""match"":""SDR 101,1,1,1"",""data"":""00""},
                  {""match"":""SDR 207,*,1,1"",""data"":""01""},
                  {""match"":""SDR 206,1,1,1"",""data"":""03""}"))
            {
                var r = s.Read("2030");

                Assert.True(r.Result);
                // HoryuSound is the SDR 206 reply as received, and SoundSource is the 01 that
                // every SDR 207 entry returns.
                Assert.Equal("03", r.GetValue<string>("HoryuSound"));
                Assert.Equal("01", r.GetValue<string>("SoundSource"));
                // SDR 101 comes first, then the 64 source reads, then the hold tone, making 66
                // requests in all.
                Assert.Equal(new[] { "SDR 101,1,1,1" }.Concat(Entries207("SDR 207,{0},1,1")).Concat(new[] { "SDR 206,1,1,1" }), Job(s));
            }
        }

        [Fact]
        public void Write2030_WritesTheHoldToneAndTheSourceOfEveryEntry()
        {
            using (var s = UnitSession.LogIn())
            {
                // The hold tone is written first, then one SDW 207 per entry with the same source.
                // SDR 101 is not written back.
                var r = s.Write("2030", new { HoryuSound = "03", SoundSource = "01" });

                Assert.True(r.Result);
                Assert.Equal(new[] { "SDW 206,1,1,1,03" }.Concat(Entries207("SDW 207,{0},1,1,01")), Job(s));
            }
        }

        [Fact]
        public void Read2030_AutoAnnouncementOnAnEntryCannotBeChanged()
        {
            // The rule for entry 5 precedes the wildcard, so entry 5 answers 02 while the other 63
            // entries answer 01.
            using (var s = UnitSession.LogIn(
                @"{""match"":""SDR 207,5,1,1"",""data"":""02""},
                  {""match"":""SDR 207,*,1,1"",""data"":""01""},
                  {""match"":""SDR 101,1,1,1"",""data"":""00""},
                  {""match"":""SDR 206,1,1,1"",""data"":""03""}"))
            {
                var r = s.Read("2030");

                // A 02 on a single entry fails the read with NotChangeExternalError.
                Assert.False(r.Result);
                Assert.Equal(Resources.NotChangeExternalError, r.GetValue<string>("ValidationError"));
                // All 66 requests are still sent, so the check runs after every entry is read
                // instead of stopping at entry 5.
                Assert.Equal(66, Job(s).Count);
            }
        }

        // 2041: group names (912), lamp colours (917), melody names (145), display colours (919).
        [Fact]
        public void Read2041_GivesTheGroupsUnderTheNamesTheWriteReads()
        {
            var names = Enumerable.Range(1, 10).Select(i => "G" + i).ToList();
            // Only two melody names are answered, although the request asks for range 1-8.
            using (var s = UnitSession.LogIn(
                @"{""match"":""SDR 912,1,1-10,1"",""data"":""" + string.Join("/", names.Select(Sjis)) + @"""},
                  {""match"":""SDR 917,1,1-10,1"",""data"":""01/02/03/04/05/06/07/08/09/10""},
                  {""match"":""SDR 145,8,1-8,1"",""data"":""" + Sjis("M1") + "/" + Sjis("M2") + @"""},
                  {""match"":""SDR 919,1,1-10,1"",""data"":""00/01/02/03/04/05/06/07/08/0A""}"))
            {
                var r = s.Read("2041");

                Assert.True(r.Result);
                Assert.Equal(names, r.GetValue("GroupNames"));
                // Lamp colours read as decimal, so the reply field 10 gives 10.
                Assert.Equal(Enumerable.Range(1, 10).ToList(), r.GetValue("LampColors"));
                // Display colours read as hex, so the reply field 0A gives 10.
                Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 10 }, r.GetValue("RingtoneColors"));
                // The melody list holds as many names as the reply carries, two here.
                Assert.Equal(new List<string> { "M1", "M2" }, r.GetValue("ringtoneMelodyNames"));
                Assert.Equal(new[] { "SDR 912,1,1-10,1", "SDR 917,1,1-10,1", "SDR 145,8,1-8,1", "SDR 919,1,1-10,1" }, Job(s));
            }
        }

        [Fact]
        public void Write2041_WritesNamesLampsAndColours()
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Write("2041", new
                {
                    GroupNames = new List<string> { "A", "", "B" },
                    LampColors = new List<int> { 1, 2, 10 },
                    RingtoneColors = new List<int> { 0, 10, 255 },
                });

                Assert.True(r.Result);
                // The empty middle name becomes an empty field between slashes. Lamp colours go
                // out as two decimal digits and display colours as two hex digits, so 10 is
                // written as 10 for a lamp but 0A for a display, and 255 as FF. Only the three
                // given entries are sent, and no SDW 145 follows.
                Assert.Equal(new[] { "SDW 912,1,1-10,1,41//42", "SDW 917,1,1-10,1,01/02/10", "SDW 919,1,1-10,1,00/0A/FF" }, Job(s));
            }
        }

        [Fact]
        public void Read2041_FailedReplyIsAValidationError()
        {
            // Only the names are answered. The lamp read SDR 917 has no rule, which fails the read
            // and stops it before SDR 145 and SDR 919.
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 912,1,1-10,1"",""data"":""" + Sjis("G1") + @"""}"))
            {
                var r = s.Read("2041");

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "SDR 912,1,1-10,1", "SDR 917,1,1-10,1" }, Job(s));
            }
        }

        // 2042: a record is name (40 hex), kind (24), use type (2), four dials (32 each), eight pause bytes (2 each).
        private static readonly string Record2042 = "41".PadRight(40, '0') + "42".PadRight(24, '0') + "01" + "12A".PadRight(32, '0')
            + new string('0', 96) + "0A000000" + "02010101";

        [Fact]
        public void Read2042_GivesGroupNamesAndTheEightHundredEntries()
        {
            // Group 1 is named G1 and the other nine slots are zero-filled. Every TLB block
            // answers with four copies of Record2042.
            using (var s = UnitSession.LogIn(
                @"{""match"":""SDR 912,1,1-10,1"",""data"":""" + Sjis("G1") + string.Concat(Enumerable.Repeat("/00000000", 9)) + @"""},
                  {""match"":""TLB 0,0,*"",""data"":""" + string.Join("/", Enumerable.Repeat(Record2042, 4)) + @"""}"))
            {
                var r = s.Read("2042");

                Assert.True(r.Result);
                // TLM has no rule here, yet the read still succeeds with kind 0.
                Assert.Equal(0, r.GetValue<int>("RegistCountKind"));
                // Zero-filled name slots fall back to Constant.GroupNames, so names 2 to 10 are
                // defaults and name 1 is G1.
                Assert.Equal(new[] { "G1" }.Concat(Constant.GroupNames.Skip(1).Take(9)), r.GetValue("GroupNames") as List<string>);
                var entries = r.GetValue("MemoryInfoList") as List<(string, string, string, string, string, string, string, string,
                    string, string, string, string, string, string, string, string)>;
                // The 800 entries come from 200 TLB reads of four entries each.
                Assert.Equal(800, entries.Count);
                // After a leading 0 come name, kind, use type and the four dials, with the three
                // zero-filled dials reading empty. The eight pause values follow, where the byte
                // 0A reads as 10.
                Assert.Equal(("0", "A", "B", "1", "120", "", "", "", "10", "0", "0", "0", "2", "1", "1", "1"), entries[0]);
                var job = Job(s);
                // TLM and the names read precede the TLB blocks, whose third field steps in fours:
                // 1-4, 5-8, and so on up to 797-800.
                Assert.Equal(new[] { "TLM", "SDR 912,1,1-10,1", "TLB 0,0,1-4,000", "TLB 0,0,5-8,000" }, job.Take(4));
                Assert.Equal("TLB 0,0,797-800,000", job.Last());
                // The count is 202: TLM, SDR 912 and 200 TLB reads.
                Assert.Equal(202, job.Count);
            }
        }

        [Fact]
        public void Write2042_WritesEachEntryWithTlb()
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Write("2042", new
                {
                    MemoryInfoList = new List<(string, string, string, string, string, string, string, string,
                        string, string, string, string, string, string, string, string)>
                    {
                        ("0", "A", "B", "1", "120", "", "", "", "10", "0", "0", "0", "2", "1", "1", "1"),
                    },
                });

                Assert.True(r.Result);
                // The single entry is written to index 1 as the same 210-character record the read
                // test parses (40 + 24 + 2 + 4 × 32 + 16). The two tests therefore check both
                // directions of one layout.
                Assert.Equal(new[] { "TLB 0,1,1,000," + Record2042 }, Job(s));
            }
        }

        [Fact]
        public void Read2042_FailedRegistrationCountKindStopsTheRead()
        {
            // A NAK on TLM stops the read before the names and any TLB request.
            using (var s = UnitSession.LogIn(@"{""match"":""TLM"",""status"":""NAK""}"))
            {
                var r = s.Read("2042");

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "TLM" }, Job(s));
            }
        }

        // 2043: ten slots of handling frame (4 hex), forward extension (8 hex dial), "0000".
        [Fact]
        public void Read2043_GivesHandlingAndForwardExtensionPerGroup()
        {
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 915,1,1-10,1"",""data"":""0600020A01000000/0300000000000000/0000000000000000"
                + string.Concat(Enumerable.Repeat("/0800000000000000", 7)) + @"""}"))
            {
                var r = s.Read("2043");

                Assert.True(r.Result);
                // The handling frame maps 0600 to 1, 0300 to 2, 0000 to 3 and 0800 to 0.
                Assert.Equal(new List<string> { "1", "2", "3", "0", "0", "0", "0", "0", "0", "0" }, r.GetValue("ProcessTypes"));
                // The dial 020A01, the same bytes the SDR 401 lookups use for 201, reads as 201,
                // and an all-zero dial gives an empty number.
                Assert.Equal(new List<string> { "201" }.Concat(Enumerable.Repeat("", 9)), r.GetValue("ExtensionNumbers") as List<string>);
                Assert.Equal(new[] { "SDR 915,1,1-10,1" }, Job(s));
            }
        }

        [Fact]
        public void Write2043_WritesEverySlotWithItsExtension()
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Write("2043", new
                {
                    ProcessTypes = new List<string> { "1", "2", "3" },
                    ExtensionNumbers = new List<string> { "201", "", "2010" },
                });

                Assert.True(r.Result);
                // Each slot is written as frame, 8-hex dial and 0000. The empty second number
                // gives a zero dial, and the four-digit 2010 fills the dial as 020A010A. Only the
                // three given slots are written.
                Assert.Equal(new[] { "SDW 915,1,1-10,1,0600020A01000000/0300000000000000/0000020A010A0000" }, Job(s));
            }
        }

        [Fact]
        public void Read2043_FailedReplyIsAValidationError()
        {
            using (var s = UnitSession.LogIn())
            {
                // No rule answers SDR 915, so the read fails.
                var r = s.Read("2043");

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        // 2044: ten slots, "06000000" rejects, anything else does not.
        [Fact]
        public void Read2044_GivesRejectionPerGroup()
        {
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 916,1,1-10,1"",""data"":""06000000"
                + string.Concat(Enumerable.Repeat("/08000000", 9)) + @"""}"))
            {
                var r = s.Read("2044");

                Assert.True(r.Result);
                // Only the first slot, 06000000, reads as 1, and 08000000 reads as 0.
                Assert.Equal(new List<string> { "1", "0", "0", "0", "0", "0", "0", "0", "0", "0" }, r.GetValue("ProcessTypes"));
                Assert.Equal(new[] { "SDR 916,1,1-10,1" }, Job(s));
            }
        }

        [Fact]
        public void Write2044_WritesEverySlot()
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Write("2044", new { ProcessTypes = new List<string> { "1", "0", "1" } });

                Assert.True(r.Result);
                // A 1 writes 06000000 and a 0 writes 08000000, one slot per given entry.
                Assert.Equal(new[] { "SDW 916,1,1-10,1,06000000/08000000/06000000" }, Job(s));
            }
        }

        [Fact]
        public void Read2044_FailedReplyIsAValidationError()
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Read("2044");

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        // 2050: the unit's clock.
        private const string Clock = @"{""match"":""CLK"",""data"":""2025-03-07 09:05""}";

        [Fact]
        public void Read2050_GivesTheDateAndTime()
        {
            using (var s = UnitSession.LogIn(Clock))
            {
                var r = s.Read("2050");

                Assert.True(r.Result);
                // The four-digit year is cut to its last two digits, and every part stays a string
                // with its leading zero.
                Assert.Equal(new[] { "25", "03", "07", "09", "05" },
                    new[] { "CalYear", "CalMonth", "CalDay", "CalHour", "CalMin" }.Select(r.GetValue<string>));
                Assert.Equal(new[] { "CLK" }, Job(s));
            }
        }

        [Fact]
        public void Write2050_SetsTheClock()
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Write("2050", new { CalYear = 25, CalMonth = 3, CalDay = 7, CalHour = 9, CalMin = 5 });

                Assert.True(r.Result);
                // The integer parts go out zero-padded and the year gains a leading 20. Date and
                // time are joined by a comma, not the space the CLK reply uses.
                Assert.Equal(new[] { "CLK 2025-03-07,09:05" }, Job(s));
            }
        }

        [Fact]
        public void Read2050_FailedReplyIsAValidationError()
        {
            using (var s = UnitSession.LogIn())
            {
                // With no CLK rule the read fails after its one request.
                var r = s.Read("2050");

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "CLK" }, Job(s));
            }
        }

        // 2060: the clock, then the reboot schedule (DLY 2).
        [Fact]
        public void Read2060_GivesTheClockAndTheSchedule()
        {
            using (var s = UnitSession.LogIn(Clock, @"{""match"":""DLY 2"",""data"":""0,2025-03-08,03:00,RBT""}"))
            {
                var r = s.Read("2060");

                Assert.True(r.Result);
                // ReservationDateTime is the CLK reply as received and ReservationStatus is the
                // whole DLY 2 reply, neither one split into fields.
                Assert.Equal("2025-03-07 09:05", r.GetValue<string>("ReservationDateTime"));
                Assert.Equal("0,2025-03-08,03:00,RBT", r.GetValue<string>("ReservationStatus"));
                Assert.Equal(new[] { "CLK", "DLY 2" }, Job(s));
            }
        }

        [Fact]
        public void Write2060_SchedulesTheReboot()
        {
            using (var s = UnitSession.LogIn(Clock))
            {
                var r = s.Write("2060", new { ReservationStatus = 0, ReservationDateTime = "2025-03-08 03:00" });

                Assert.True(r.Result);
                // The write reads the clock first, then sends DLY with the status, the date and
                // time split at the space and joined by a comma, and RBT.
                Assert.Equal(new[] { "CLK", "DLY 0,2025-03-08,03:00,RBT" }, Job(s));
            }
        }

        [Fact]
        public void Read2060_FailedScheduleIsAValidationError()
        {
            using (var s = UnitSession.LogIn(Clock))
            {
                // The clock is answered but DLY 2 has no rule, so the read fails after both
                // requests.
                var r = s.Read("2060");

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "CLK", "DLY 2" }, Job(s));
            }
        }
    }
}
