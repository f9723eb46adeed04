/*
 * Runs screens 2070 to 2123 through the Controller against scripted unit replies and checks the
 * values each screen derives and the requests it sends. Rule builds a JSON rule that answers a
 * matching request with data, Nak builds one that answers with a NAK status, and Repeat builds
 * slash-separated runs of one field. Most tests look for a request anywhere in s.Requests, or skip
 * ahead to the screen's first request, rather than dropping the login requests by count.
 */
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts;
using Xunit;

namespace SettingTool.Tests
{
    /// <summary>
    /// Screens 2070, 2080, 2090, 2100, 2110, 2121, 2122 and 2123 through the Controller against the unit stand-in.
    /// </summary>
    public class Screens2070To2123Tests
    {
        /// <summary>
        /// The match and data are pasted into the JSON unescaped, so neither may contain a quote or
        /// a backslash.
        /// </summary>
        private static string Rule(string match, string data) => "{\"match\":\"" + match + "\",\"data\":\"" + data + "\"}";

        private static string Nak(string match) => "{\"match\":\"" + match + "\",\"status\":\"NAK\"}";

        /// <summary>
        /// Repeat("0000", 3) gives 0000/0000/0000, and a count of 0 gives an empty string.
        /// </summary>
        private static string Repeat(string item, int count, string delimiter = "/") => string.Join(delimiter, Enumerable.Repeat(item, count));

        [Fact]
        public void Read2070()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 201,28,1,1", "01")))
            {
                var r = s.Read("2070");
                Assert.True(r.Result);
                // A flag of 01 reads as true.
                Assert.True(r.GetValue<bool>("AutomaticGrantFlg"));
                Assert.Contains("SDR 201,28,1,1", s.Requests);
            }
        }

        [Fact]
        public void Write2070()
        {
            using (var s = UnitSession.LogIn())
            {
                Assert.True(s.Write("2070", new { AutomaticGrantFlg = true }).Result);
                // A value of true writes back as 01.
                Assert.Contains("SDW 201,28,1,1,01", s.Requests);
            }
        }

        [Fact]
        public void Read2070FlagNeitherManualNorAutoFails()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 201,28,1,1", "02")))
            {
                var r = s.Read("2070");
                // A flag of 02 fails the read with ReadWriteFail instead of mapping to either
                // state.
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        [Fact]
        public void Read2080()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 201,22,1-2,1", "02/0A")))
            {
                var r = s.Read("2080");
                Assert.True(r.Result);
                Assert.Equal("02", r.GetValue<string>("Box1"));
                // Box1 keeps the first field as received, while the second field 0A becomes 6.
                Assert.Equal("6", r.GetValue<string>("Box2"));
                Assert.Contains("SDR 201,22,1-2,1", s.Requests);
            }
        }

        [Fact]
        public void Write2080()
        {
            using (var s = UnitSession.LogIn())
            {
                Assert.True(s.Write("2080", new { Box1 = 2, Box2 = 6 }).Result);
                // Box1 2 writes as 02 and Box2 6 writes as 0A, the inverse of the read.
                Assert.Contains("SDW 201,22,1-2,1,02/0A", s.Requests);
            }
        }

        [Fact]
        public void Read2080WithoutCountFieldFails()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 201,22,1-2,1", "02")))
            {
                // A reply with a single field fails the read.
                var r = s.Read("2080");
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        /// <summary>The contents ViewModel2090.ReadAction sends; the keys asserted are the ones it reads back.</summary>
        private static object ViewModel2090Contents() => new
        {
            ExtensionNumbers = new List<string>(),
            TerminalNames = new List<string>(),
            TerminalTypes = new List<string>(),
            IPAddresses = new List<string>(),
        };

        [Fact]
        public void Read2090()
        {
            // The first block marks slots 1 and 3 as C9 and slot 2 as 00. Every later block
            // answers with four 00 entries, so only slots 1 and 3 get ATE and PDR requests.
            using (var s = UnitSession.LogIn(
                Rule("SDR 136,1,1,1-100", "C9/00/C9"),
                Rule("SDR 136,1,1,*", Repeat("00", 4)),
                Rule("ATE 1", "1,C9,,,,,,,,,,2A1,Desk1,,,,,,,,"),
                Rule("ATE 3", "3,C9,,,,,,,,,,2A3,Desk3,,,,,,,,"),
                Rule("PDR 2,3,1,1,1,5", "C0A8000A"),
                Rule("PDR 2,3,1,1,3,5", "C0A8000C")))
            {
                var vm = new ViewModel2090(UnitSession.Controller);
                Assert.True(UnitSession.Finish(vm, vm.Read));
                Assert.Equal(new[] { "NX-24IPTEL", "NX-24IPTEL" }, vm.TerminalTypes);
                // Extension numbers and terminal names come from the ATE replies for slots 1 and
                // 3.
                Assert.Equal(new[] { "201", "203" }, vm.ExtensionNumbers);
                Assert.Equal(new[] { "Desk1", "Desk3" }, vm.TerminalNames);
                // Each PDR reply is hex turned into the dotted address asserted here.
                Assert.Equal(new[] { "192.168.0.10", "192.168.0.12" }, vm.IPAddresses);
                // Terminal types are read in blocks of 100 up to 576, so the sixth block is
                // 501-576. Then come ATE for each used slot and PDR for each used slot, in that
                // order.
                Assert.Equal(new[]
                {
                    "SDR 136,1,1,1-100", "SDR 136,1,1,101-200", "SDR 136,1,1,201-300", "SDR 136,1,1,301-400",
                    "SDR 136,1,1,401-500", "SDR 136,1,1,501-576",
                    "ATE 1", "ATE 3", "PDR 2,3,1,1,1,5", "PDR 2,3,1,1,3,5",
                }, s.Requests.SkipWhile(q => !q.StartsWith("SDR 136")).Take(10));
            }
        }

        [Fact]
        public void Read2090StopsWhenTerminalListIsRefused()
        {
            using (var s = UnitSession.LogIn(Nak("SDR 136,1,1,1-100")))
            {
                var r = s.Read("2090", ViewModel2090Contents());
                // A NAK on the first block stops the read before any ATE or PDR.
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.DoesNotContain(s.Requests, q => q.StartsWith("ATE") || q.StartsWith("PDR"));
            }
        }

        [Fact]
        public void Read2100()
        {
            using (var s = UnitSession.LogIn(Rule("FCK", "201,2,3,1,2")))
            {
                var r = s.Read("2100");
                Assert.True(r.Result);
                // The five comma fields of the FCK reply become a ushort list in the same order.
                Assert.Equal(new ushort[] { 201, 2, 3, 1, 2 }, r.GetValue("FirmwareVersion") as List<ushort>);
                Assert.Contains("FCK", s.Requests);
            }
        }

        [Fact]
        public void Write2100ChecksThenDownloads()
        {
            using (var s = UnitSession.LogIn(Rule("FCK", "201,2,3,1,2")))
            {
                Assert.True(s.Write("2100").Result);
                // Write checks the version with FCK and sends FDL right after it.
                Assert.Equal(new[] { "FCK", "FDL" }, s.Requests.SkipWhile(q => q != "FCK").Take(2));
            }
        }

        [Theory]
        [InlineData("201,4,3,1,2")]
        [InlineData("201,2,3")]
        public void Write2100BadVersionStopsBeforeDownload(string version)
        {
            using (var s = UnitSession.LogIn(Rule("FCK", version)))
            {
                var r = s.Write("2100");
                // A changed second field, or a reply of only three fields, fails the check with
                // FirmwareCheckError, and FDL is never sent.
                Assert.False(r.Result);
                Assert.Equal(Resources.FirmwareCheckError, r.GetValue<string>("ValidationError"));
                Assert.DoesNotContain("FDL", s.Requests);
            }
        }

        [Fact]
        public void Read2110()
        {
            var names = Enumerable.Range(1, 8).Select(i => "42656C6C3" + i);
            using (var s = UnitSession.LogIn(Rule("SDR 145,8,1-8,1", string.Join("/", names))))
            {
                var r = s.Read("2110");
                Assert.True(r.Result);
                // Each slash field is Shift_JIS hex turned into text, one name per field.
                Assert.Equal(Enumerable.Range(1, 8).Select(i => "Bell" + i), r.GetValue("MelodyName") as List<string>);
                Assert.Contains("SDR 145,8,1-8,1", s.Requests);
            }
        }

        [Fact]
        public void Write2110()
        {
            using (var s = UnitSession.LogIn())
            {
                var names = new List<string> { "ベル1", "ベル2", "メロディ", "ベル1", "ベル1", "ベル1", "ベル1", "ベル2" };
                Assert.True(s.Write("2110", new { MelodyName = names }).Result);
                // All eight names go out in one SDW 145 as Shift_JIS hex in list order, and
                // repeated names are written again.
                Assert.Contains("SDW 145,8,1-8,1,8378838B31/8378838B32/8381838D83668342/8378838B31/8378838B31/8378838B31/8378838B31/8378838B32", s.Requests);
            }
        }

        [Fact]
        public void Write2110RefusedFails()
        {
            // The wildcard match refuses the write whatever its data.
            using (var s = UnitSession.LogIn(Nak("SDW 145,8,1-8,1,*")))
            {
                var r = s.Write("2110", new { MelodyName = Enumerable.Repeat("Bell", 8).ToList() });
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        [Fact]
        public void Read2121()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 2,1-60,1", "0101/0211/" + Repeat("0000", 58))))
            {
                var r = s.Read("2121");
                Assert.True(r.Result);
                // All 60 fields come back as received, zero slots included.
                Assert.Equal(new[] { "0101", "0211" }.Concat(Enumerable.Repeat("0000", 58)), r.GetValue("Holidays") as List<string>);
                Assert.Contains("SDR 2,1-60,1", s.Requests);
            }
        }

        [Fact]
        public void Write2121()
        {
            using (var s = UnitSession.LogIn())
            {
                Assert.True(s.Write("2121", new { Holidays = new List<string> { "0101", "0211" } }).Result);
                // Only two holidays are given, and the write pads them to 60 with 0000.
                Assert.Contains("SDW 2,1-60,1,0101/0211/" + Repeat("0000", 58), s.Requests);
            }
        }

        [Fact]
        public void Read2121RefusedFails()
        {
            using (var s = UnitSession.LogIn(Nak("SDR 2,1-60,1")))
            {
                var r = s.Read("2121");
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        [Fact]
        public void Read2122()
        {
            // Seven records of twelve hex digits: the first has 01 in its first byte and the last
            // has 01 in its fifth byte.
            using (var s = UnitSession.LogIn(Rule("SDR 3,1-7,1", "010000000000/" + Repeat("000000000000", 5) + "/000000000100")))
            {
                var r = s.Read("2122");
                Assert.True(r.Result);
                var cells = r.GetValue("DayOfWeekOff") as List<string>;
                // The 35 cells are five rows of seven days. Cell row*7+day is byte row of record
                // day+1, so the sixth byte of each record is not read.
                Assert.Equal(35, cells.Count);
                Assert.Equal("01", cells[0]);
                // Cell 34 (7 × 4 + 6) is row 4 of the seventh record, its fifth byte.
                Assert.Equal("01", cells[7 * 4 + 6]);
                Assert.Equal(33, cells.Count(c => c == "00"));
                Assert.Contains("SDR 3,1-7,1", s.Requests);
            }
        }

        [Fact]
        public void Write2122()
        {
            using (var s = UnitSession.LogIn())
            {
                var offs = Enumerable.Repeat("00", 35).ToList();
                offs[0] = "01";
                offs[7 * 4 + 6] = "01";
                Assert.True(s.Write("2122", new { DayOfWeekOff = offs }).Result);
                // Each cell row*7+day is written into byte row of record day+1, and every sixth
                // byte is 00. This gives back the same seven records the read test parses.
                Assert.Contains("SDW 3,1-7,1,010000000000/" + Repeat("000000000000", 5) + "/000000000100", s.Requests);
            }
        }

        [Fact]
        public void Write2122RefusedFails()
        {
            using (var s = UnitSession.LogIn(Nak("SDW 3,1-7,1,*")))
            {
                var r = s.Write("2122", new { DayOfWeekOff = Enumerable.Repeat("1", 35).ToList() });
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        [Fact]
        public void Read2123()
        {
            using (var s = UnitSession.LogIn(
                Rule("SDR 4,1-7,1", "05/06/05/05/05/05/0C"),
                Rule("SDR 5,1-10,1", Repeat("08300100", 10)),
                Rule("SDR *,1-10,1", Repeat("17000200", 10))))
            {
                var r = s.Read("2123");
                Assert.True(r.Result);
                // Each weekday byte minus 5 gives the pattern: 05 is 0, 06 is 1 and 0C is 7.
                Assert.Equal(new[] { "0", "1", "0", "0", "0", "0", "7" }, r.GetValue("PatternEachWeekday") as List<string>);
                var times = r.GetValue("ChangeTimes") as List<string>;
                var modes = r.GetValue("SystemModes") as List<string>;
                // Pattern 0 is read with SDR 5 and patterns 1 to 7 with SDR 6 to 12, ten entries
                // each, 80 in all. An entry 08300100 gives time 0830 and mode 1, and 17000200
                // gives 1700 and 2.
                Assert.Equal(Enumerable.Repeat("0830", 10).Concat(Enumerable.Repeat("1700", 70)), times);
                Assert.Equal(Enumerable.Repeat("1", 10).Concat(Enumerable.Repeat("2", 70)), modes);
                // The weekday read comes first, then SDR 5 to 12 in order, nine requests in all.
                Assert.Equal(new[] { "SDR 4,1-7,1" }.Concat(Enumerable.Range(5, 8).Select(n => "SDR " + n + ",1-10,1")),
                    s.Requests.SkipWhile(q => q != "SDR 4,1-7,1").Take(9));
            }
        }

        [Fact]
        public void Write2123()
        {
            using (var s = UnitSession.LogIn())
            {
                var contents = new
                {
                    PatternEachWeekday = new List<string> { "0", "1", "0", "0", "0", "0", "7" },
                    ChangeTimes = Enumerable.Repeat("0830", 10).Concat(Enumerable.Repeat("1700", 70)).ToList(),
                    SystemModes = Enumerable.Repeat("1", 10).Concat(Enumerable.Repeat("2", 70)).ToList(),
                };
                Assert.True(s.Write("2123", contents).Result);
                // The write mirrors the read: weekday patterns plus 5, then one SDW per pattern.
                // Each entry is the time, the mode as two digits, then 00.
                Assert.Equal(new[] { "SDW 4,1-7,1,05/06/05/05/05/05/0C", "SDW 5,1-10,1," + Repeat("08300100", 10) }
                        .Concat(Enumerable.Range(6, 7).Select(n => "SDW " + n + ",1-10,1," + Repeat("17000200", 10))),
                    s.Requests.SkipWhile(q => !q.StartsWith("SDW 4,")).Take(9));
            }
        }

        [Fact]
        public void Read2123WrongWeekdayCountStops()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 4,1-7,1", "05/06/05/05/05/05")))
            {
                var r = s.Read("2123");
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                // Six weekday fields instead of seven fail the read before any pattern read.
                Assert.DoesNotContain("SDR 5,1-10,1", s.Requests);
            }
        }
    }
}
