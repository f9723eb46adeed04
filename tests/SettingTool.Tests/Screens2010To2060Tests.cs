using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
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

        [Fact]
        public void Read2010_GivesTheNamesOfTheExtensions()
        {
            using (var s = UnitSession.LogIn(Extension201,
                @"{""match"":""SDR 136,2,29,10"",""data"":""8EF39574000000000000000000000000""}"))
            {
                var r = s.Read("2010", Contents2010(new[] { "201" }, new[] { "" }));

                Assert.True(r.Result);
                Assert.Equal(new List<string> { "受付" }, r.GetValue("ExtensionNames"));
                Assert.Equal(new List<string> { "" }, r.GetValue("BusinessErrors"));
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,010", "SDR 136,1,1,010", "SDR 136,2,29,10" }, Job(s));
            }
        }

        [Fact]
        public void Write2010_ChangesTheExtensionNumberWithAte()
        {
            using (var s = UnitSession.LogIn(Extension201))
            {
                var r = s.Write("2010", Contents2010(new[] { "201" }, new[] { "202" }));

                Assert.True(r.Result);
                Assert.Equal(new List<string> { "" }, r.GetValue("BusinessErrors"));
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,010", "SDR 136,1,1,010", "ATE 010,201,,,,,,,,,,2A2,,,,,,,,,," }, Job(s));
            }
        }

        [Fact]
        public void Read2010_UnknownExtensionIsABusinessError()
        {
            using (var s = UnitSession.LogIn())
            {
                var r = s.Read("2010", Contents2010(new[] { "301" }, new[] { "" }));

                Assert.True(r.Result);
                Assert.Equal(new List<string> { Resources.ExtensionNumberIsNothing }, r.GetValue("BusinessErrors"));
                Assert.Equal(new List<string> { "" }, r.GetValue("ExtensionNames"));
                Assert.Equal(new[] { "SDR 401,030A01,1-4,1" }, Job(s));
            }
        }

        [Fact]
        public void Read2010_FailedReplyIsAValidationError()
        {
            using (var s = UnitSession.LogIn(@"{""match"":""SDR 811,188,1,010"",""status"":""NAK""}", Extension201))
            {
                var r = s.Read("2010", Contents2010(new[] { "201" }, new[] { "" }));

                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
                Assert.Equal(new[] { "SDR 401,020A01,1-4,1", "SDR 811,188,1,010" }, Job(s));
            }
        }
    }
}
