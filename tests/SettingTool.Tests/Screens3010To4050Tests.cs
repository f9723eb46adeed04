/*
 * Drives the Controller's Read and Write for the call-charge and password screens against a
 * scripted unit, and checks both the values returned and the exact request strings the unit
 * received, in order. Each test opens a UnitSession whose rules match a request by prefix, with
 * `*` as a wildcard, and either supply reply data or answer NAK. The session's Requests list then
 * shows what was sent. Refusal tests expect Result false with Resources.ReadWriteFail as the
 * ValidationError, and for the table screens they also check that nothing is sent after the
 * refused request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Xunit;

namespace SettingTool.Tests
{
    /// <summary>Call-charge screens 3010-3023 and password screens 4010-4050 through the Controller.</summary>
    public class Screens3010To4050Tests
    {
        [Fact]
        public void Read3010Holidays()
        {
            // A single SDR 208 request fetches all three holiday slots. In the asserted result the
            // "0000" slot becomes default(DateTime), and the two real dates get their year from
            // DefaultYear.
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 208,1,1-3,1"",""data"":""0101/0211/0000""}"))
            {
                var r = s.Read("3010", new { HolidaysCount = 3, DefaultYear = 2024 });

                Assert.True(r.Result);
                Assert.Equal(new[] { new DateTime(2024, 1, 1), new DateTime(2024, 2, 11), default(DateTime) }, r.GetValue<List<DateTime>>("NationalHolidays"));
                Assert.Contains("SDR 208,1,1-3,1", s.Requests);
            }
        }

        [Fact]
        public void Write3010Holidays()
        {
            using (var s = UnitSession.LogIn())
            {
                // Only two dates are given for a count of 3, so the third slot is filled with
                // InvalidDateString. The expected writes show the same payload sent twice, once to
                // field 1 and once to field 11.
                var r = s.Write("3010", new { HolidaysCount = 3, NationalHolidays = new List<DateTime> { new DateTime(2024, 1, 1), new DateTime(2024, 2, 11) }, InvalidDateString = "0000" });

                Assert.True(r.Result);
                Assert.Equal(new[] { "SDW 208,1,1-3,1,0101/0211/0000", "SDW 208,1,1-3,11,0101/0211/0000" }, s.Requests.Where(q => q.StartsWith("SDW")));
            }
        }

        [Fact]
        public void Read3010AndWrite3010FailWhenTheUnitRefuses()
        {
            // The first rule refuses every SDR 208 read. The second refuses only the write to
            // field 11, so the write to field 1 goes through before the failure.
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 208,*"",""status"":""NAK""}", @"{""match"":""SDW 208,1,1-3,11,*"",""status"":""NAK""}"))
            {
                var r = s.Read("3010", new { HolidaysCount = 3, DefaultYear = 2024 });

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));

                // The second of the two writes is refused.
                r = s.Write("3010", new { HolidaysCount = 3, NationalHolidays = new List<DateTime> { new DateTime(2024, 1, 1) }, InvalidDateString = "0000" });
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        [Fact]
        public void Read3021DomesticTable()
        {
            // There is one rule per band (1, 2, 3), and each accepts any entry number. All eight
            // entries therefore get the same reply, which is why every asserted list is eight
            // copies of one value.
            using (var s = UnitSession.LogIn(
                @"{""match"":""SDR 5,1,1-2,*"",""data"":""1400/64000000""}",
                @"{""match"":""SDR 5,2,1-2,*"",""data"":""0A00/32000000""}",
                @"{""match"":""SDR 5,3,1-2,*"",""data"":""0600/14000000""}"))
            {
                var r = s.Read("3021");

                Assert.True(r.Result);
                Assert.Equal(Enumerable.Repeat(10.0, 8), r.GetValue<List<double>>("NoonTimes"));
                Assert.Equal(Enumerable.Repeat(10, 8), r.GetValue<List<int>>("NoonFees"));
                Assert.Equal(Enumerable.Repeat(5.0, 8), r.GetValue<List<double>>("NightTimes"));
                Assert.Equal(Enumerable.Repeat(5, 8), r.GetValue<List<int>>("NightFees"));
                Assert.Equal(Enumerable.Repeat(3.0, 8), r.GetValue<List<double>>("MidNightTimes"));
                Assert.Equal(Enumerable.Repeat(2, 8), r.GetValue<List<int>>("MidNightFees"));
                var reads = s.Requests.Where(q => q.StartsWith("SDR 5,")).ToList();
                // 24 reads come from 3 bands × entries 501–508. All three bands of an entry are
                // read before the next entry, so the first three reads are 501 and the last is
                // band 3 of 508.
                Assert.Equal(24, reads.Count);
                Assert.Equal(new[] { "SDR 5,1,1-2,501", "SDR 5,2,1-2,501", "SDR 5,3,1-2,501" }, reads.Take(3));
                Assert.Equal("SDR 5,3,1-2,508", reads.Last());
            }
        }

        [Fact]
        public void Write3021DomesticTable()
        {
            using (var s = UnitSession.LogIn())
            {
                // The payloads expected below are the same strings the read test feeds in for
                // these values. With IsAllDay false, entries 501–508 and 521–528 each get the same
                // three writes, giving 2 × 24 = 48. Entry 501 is followed directly by 521, and the
                // last write is band 3 of 528.
                var r = s.Write("3021", new
                {
                    NoonTimes = Enumerable.Repeat(10.0, 8).ToList(), NoonFees = Enumerable.Repeat(10, 8).ToList(),
                    NightTimes = Enumerable.Repeat(5.0, 8).ToList(), NightFees = Enumerable.Repeat(5, 8).ToList(),
                    MidNightTimes = Enumerable.Repeat(3.0, 8).ToList(), MidNightFees = Enumerable.Repeat(2, 8).ToList(),
                    IsAllDay = false,
                });

                Assert.True(r.Result);
                var writes = s.Requests.Where(q => q.StartsWith("SDW")).ToList();
                Assert.Equal(48, writes.Count);
                Assert.Equal(new[]
                {
                    "SDW 5,1,1-2,501,1400/64000000", "SDW 5,2,1-2,501,0A00/32000000", "SDW 5,3,1-2,501,0600/14000000",
                    "SDW 5,1,1-2,521,1400/64000000", "SDW 5,2,1-2,521,0A00/32000000", "SDW 5,3,1-2,521,0600/14000000",
                }, writes.Take(6));
                Assert.Equal("SDW 5,3,1-2,528,0600/14000000", writes.Last());
            }
        }

        [Fact]
        public void Write3021StopsAtTheFirstRefusal()
        {
            // The NAK targets band 2 of entry 501, so the refused request is the second write. The
            // final count of 2 shows no later write is sent.
            using (var s = UnitSession.LogIn(@"{""match"":""SDW 5,2,1-2,501,*"",""status"":""NAK""}"))
            {
                var r = s.Write("3021", new
                {
                    NoonTimes = Enumerable.Repeat(10.0, 8).ToList(), NoonFees = Enumerable.Repeat(10, 8).ToList(),
                    IsAllDay = true,
                });

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(2, s.Requests.Count(q => q.StartsWith("SDW")));
            }
        }

        [Fact]
        public void Read3022InternationalTable()
        {
            // Every entry number gets the same reply per band. The table built from them has 16
            // named rows, with first indices 1001–1016 and second indices 1051–1066. That makes 96
            // reads: 16 rows × 2 indices × 3 bands. Within a row, all bands of the first index are
            // read before those of the second.
            using (var s = UnitSession.LogIn(
                @"{""match"":""SDR 5,1,1-2,*"",""data"":""1400/96000000""}",
                @"{""match"":""SDR 5,2,1-2,*"",""data"":""1400/64000000""}",
                @"{""match"":""SDR 5,3,1-2,*"",""data"":""1400/32000000""}"))
            {
                var r = s.Read("3022");

                Assert.True(r.Result);
                // Each row holds a name, two entry numbers, then three values per index. Both
                // halves read 15, 10, 5 here because every index returned the same replies.
                var table = r.GetValue<List<(string, int, int, int, int, int, int, int, int)>>("ValueTypes");
                Assert.Equal(16, table.Count);
                Assert.Equal(("アメリカ１", 1001, 1051, 15, 10, 5, 15, 10, 5), table[0]);
                Assert.Equal(("アジア５", 1016, 1066, 15, 10, 5, 15, 10, 5), table[15]);
                Assert.Equal(10f, r.GetValue<float>("TimeUnit"));
                var reads = s.Requests.Where(q => q.StartsWith("SDR 5,")).ToList();
                Assert.Equal(96, reads.Count);
                Assert.Equal(new[] { "SDR 5,1,1-2,1001", "SDR 5,2,1-2,1001", "SDR 5,3,1-2,1001", "SDR 5,1,1-2,1051", "SDR 5,2,1-2,1051", "SDR 5,3,1-2,1051" }, reads.Take(6));
                Assert.Equal("SDR 5,3,1-2,1066", reads.Last());
            }
        }

        [Fact]
        public void Write3022InternationalTable()
        {
            using (var s = UnitSession.LogIn())
            {
                // Only one row is supplied, yet the expected total is still 96. The other fifteen
                // rows, starting at 1002, are written with an all-zero fee part. Every write
                // shares the prefix that TimeUnit 1.5 produces. The second index's 12, 8, 4 yield
                // payloads that differ from the first index's 15, 10, 5.
                var r = s.Write("3022", new
                {
                    ValueTypes = new List<(string, int, int, int, int, int, int, int, int)> { ("アメリカ１", 1001, 1051, 15, 10, 5, 12, 8, 4) },
                    TimeUnit = 1.5f,
                    IsAllDay = false,
                });

                Assert.True(r.Result);
                var writes = s.Requests.Where(q => q.StartsWith("SDW")).ToList();
                Assert.Equal(96, writes.Count);
                Assert.Equal(new[]
                {
                    "SDW 5,1,1-2,1001,0300/96000000", "SDW 5,2,1-2,1001,0300/64000000", "SDW 5,3,1-2,1001,0300/32000000",
                    "SDW 5,1,1-2,1051,0300/78000000", "SDW 5,2,1-2,1051,0300/50000000", "SDW 5,3,1-2,1051,0300/28000000",
                    "SDW 5,1,1-2,1002,0300/00000000",
                }, writes.Take(7));
                Assert.Equal("SDW 5,3,1-2,1066,0300/00000000", writes.Last());
            }
        }

        [Fact]
        public void Read3022StopsAtTheFirstRefusal()
        {
            // With only the login rules, the first table read fails, and the asserted request list
            // shows that no second SDR 5 read follows it.
            using (var s = UnitSession.LogIn())
            {
                var r = s.Read("3022");

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "SDR 5,1,1-2,1001" }, s.Requests.Where(q => q.StartsWith("SDR 5,")));
            }
        }

        [Fact]
        public void Read3023MobileTable()
        {
            // The mobile list is read in five blocks of 16 (1–16 up to 65–80). For each entry in a
            // block's slash-separated reply, an SDR 13 detail request is sent before the next
            // block is requested. The first block lists two entries and the rest list one. The fee
            // read for index 1 comes last, over three bands.
            using (var s = UnitSession.LogIn(
                @"{""match"":""SDR 14,1-16,1,1"",""data"":""0A090A01/0A090A02""}",
                @"{""match"":""SDR 14,*"",""data"":""0A090A09""}",
                @"{""match"":""SDR 13,0A090A01,1-5,1"",""data"":""0A090A01/0A/00/0100""}",
                @"{""match"":""SDR 13,*"",""data"":""0A090A02/01/00/0200""}",
                @"{""match"":""SDR 5,1,1-2,1"",""data"":""0700/78000000""}",
                @"{""match"":""SDR 5,2,1-2,1"",""data"":""0600/64000000""}",
                @"{""match"":""SDR 5,3,1-2,1"",""data"":""0500/50000000""}"))
            {
                var r = s.Read("3023");

                Assert.True(r.Result);
                // The three time/fee pairs match bands 1–3 of the index-1 fee replies. The write
                // test sends exactly those reply strings back.
                Assert.Equal(new[] { ("0901", 1, 3.5, 12, 3.0, 10, 2.5, 8) }, r.GetValue<List<(string, int, double, int, double, int, double, int)>>("ValueTypes"));
                Assert.Equal(new[]
                {
                    "SDR 14,1-16,1,1", "SDR 13,0A090A01,1-5,1", "SDR 13,0A090A02,1-5,1",
                    "SDR 14,17-32,1,1", "SDR 13,0A090A09,1-5,1", "SDR 14,33-48,1,1", "SDR 13,0A090A09,1-5,1",
                    "SDR 14,49-64,1,1", "SDR 13,0A090A09,1-5,1", "SDR 14,65-80,1,1", "SDR 13,0A090A09,1-5,1",
                    "SDR 5,1,1-2,1", "SDR 5,2,1-2,1", "SDR 5,3,1-2,1",
                }, s.Requests.Where(q => q.StartsWith("SDR 14,") || q.StartsWith("SDR 13,") || q.StartsWith("SDR 5,")));
            }
        }

        [Fact]
        public void Write3023MobileTable()
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Write("3023", new
                {
                    ValueTypes = new List<(string, int, double, int, double, int, double, int)> { ("0901", 1, 3.5, 12, 3.0, 10, 2.5, 8) },
                    IsAllDay = false,
                });

                Assert.True(r.Result);
                Assert.Equal(new[] { "SDW 5,1,1-2,1,0700/78000000", "SDW 5,2,1-2,1,0600/64000000", "SDW 5,3,1-2,1,0500/50000000" },
                    s.Requests.Where(q => q.StartsWith("SDW")));
            }
        }

        [Fact]
        public void Read3023StopsWhenTheListIsRefused()
        {
            // With no data for SDR 14, the read stops after the first list request and sends no
            // SDR 13 detail request.
            using (var s = UnitSession.LogIn())
            {
                var r = s.Read("3023");

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "SDR 14,1-16,1,1" }, s.Requests.Where(q => q.StartsWith("SDR 14,") || q.StartsWith("SDR 13,")));
            }
        }

        /// <summary>
        /// These three screens all produce the same SPW request from the old and new passwords.
        /// </summary>
        [Theory]
        [InlineData("4010")]
        [InlineData("4020")]
        [InlineData("4040")]
        public void WritePasswordChange(string id)
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Write(id, new { OldPassword = "1234", NewPassword = "5678" });

                Assert.True(r.Result);
                Assert.Contains("SPW 1234,5678", s.Requests);
            }
        }

        [Fact]
        public void Write4030PasswordCheck()
        {
            using (var s = UnitSession.LogIn())
            {
                // Screen 4030 sends PWI with the current password and a trailing 1.
                var r = s.Write("4030", new { CurrentPassword = "1234" });

                Assert.True(r.Result);
                Assert.Contains("PWI 1234,1", s.Requests);
            }
        }

        [Theory]
        [InlineData("4010")]
        [InlineData("4020")]
        [InlineData("4030")]
        [InlineData("4040")]
        public void WritePasswordFailsWhenTheUnitRefuses(string id)
        {
            // Both commands are refused, so the test fails whichever one a screen uses. The
            // contents carry all three password fields so that one object serves every id.
            using (var s = UnitSession.LogIn(@"{""match"":""SPW *"",""status"":""NAK""}", @"{""match"":""PWI *"",""status"":""NAK""}"))
            {
                var r = s.Write(id, new { OldPassword = "1234", NewPassword = "5678", CurrentPassword = "1234" });

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }

        [Fact]
        public void Write4050InitialisesAllPasswords()
        {
            using (var s = UnitSession.LogIn())
            {
                // An InitializePasswordType of 1 yields a PWI request for alluser with 1 as its
                // second field.
                var r = s.Write("4050", new { InitializePasswordType = 1 });

                Assert.True(r.Result);
                Assert.Contains("PWI alluser,1", s.Requests);
            }
        }

        [Fact]
        public void Write4050FailsWhenTheUnitRefuses()
        {
            using (var s = UnitSession.LogIn(@"{""match"":""PWI alluser,*"",""status"":""NAK""}"))
            {
                var r = s.Write("4050", new { InitializePasswordType = 1 });

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }
    }
}
