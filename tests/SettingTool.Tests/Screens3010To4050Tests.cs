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
                var r = s.Write("3010", new { HolidaysCount = 3, NationalHolidays = new List<DateTime> { new DateTime(2024, 1, 1), new DateTime(2024, 2, 11) }, InvalidDateString = "0000" });

                Assert.True(r.Result);
                Assert.Equal(new[] { "SDW 208,1,1-3,1,0101/0211/0000", "SDW 208,1,1-3,11,0101/0211/0000" }, s.Requests.Where(q => q.StartsWith("SDW")));
            }
        }

        [Fact]
        public void Read3010FailsWhenTheUnitRefuses()
        {
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 208,*"",""status"":""NAK""}"))
            {
                var r = s.Read("3010", new { HolidaysCount = 3, DefaultYear = 2024 });

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }
    }
}
