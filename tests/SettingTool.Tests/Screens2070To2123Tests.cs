using System.Collections.Generic;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Xunit;

namespace SettingTool.Tests
{
    /// <summary>
    /// Screens 2070, 2080, 2090, 2100, 2110, 2121, 2122 and 2123 through the Controller against the unit stand-in.
    /// </summary>
    public class Screens2070To2123Tests
    {
        private static string Rule(string match, string data) => "{\"match\":\"" + match + "\",\"data\":\"" + data + "\"}";

        private static string Nak(string match) => "{\"match\":\"" + match + "\",\"status\":\"NAK\"}";

        private static string Repeat(string item, int count, string delimiter = "/") => string.Join(delimiter, Enumerable.Repeat(item, count));

        [Fact]
        public void Read2070()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 201,28,1,1", "01")))
            {
                var r = s.Read("2070");
                Assert.True(r.Result);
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
                Assert.Contains("SDW 201,28,1,1,01", s.Requests);
            }
        }

        [Fact]
        public void Read2070FlagNeitherManualNorAutoFails()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 201,28,1,1", "02")))
            {
                var r = s.Read("2070");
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
                Assert.Contains("SDW 201,22,1-2,1,02/0A", s.Requests);
            }
        }

        [Fact]
        public void Read2080WithoutCountFieldFails()
        {
            using (var s = UnitSession.LogIn(Rule("SDR 201,22,1-2,1", "02")))
            {
                var r = s.Read("2080");
                Assert.False(r.Result);
                Assert.Equal(Resources.ReadWriteFail, r.GetValue<string>("ValidationError"));
            }
        }
    }
}
