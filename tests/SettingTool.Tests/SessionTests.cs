/*
 * Tests the Controller singleton's login and logout against a scripted unit. It checks the request
 * sequence, the version refusal, replies split into pieces, a login with nothing listening, forced
 * logout and Terminate, and the registration-count read. Most tests use UnitSession. The rest
 * start StandIn with their own JSON, either to set segment or because the login is expected to
 * fail.
 */
using System;
using System.Linq;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Constants;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using UnitStandIn;
using Xunit;

namespace SettingTool.Tests
{
    public class SessionTests
    {
        [Fact]
        public void LogInAndLogOut()
        {
            using (var s = UnitSession.LogIn())
            {
                Assert.True(UnitSession.Controller.IsLogin);
                Assert.Equal(Constant.UserType.Hotel, UnitSession.Controller.LoginUserType);
                Assert.Equal(Constant.SystemType.NX2L, Constant.TerminalInfo.CurrentSystemType);

                var result = UnitSession.Controller.Authenticate(new ActionArgs("9998")).Result;

                Assert.True(result.Result);
                Assert.False(UnitSession.Controller.IsLogin);
                // Login sends LGI, CON, IXC LGI and the SDR 115 version read. Logout then sends
                // IXC LGO, CUT and LGO.
                Assert.Equal(new[] { "LGI DataControlMAT,pass", "CON", "IXC LGI", "SDR 115,1,1,1", "IXC LGO", "CUT", "LGO" }, s.Requests);
            }
        }

        [Fact]
        public void LogInAndReadWhenRepliesArriveInPieces()
        {
            // The TLM rule sits ahead of the login rules' TLM reply of 0. The asserted count of 1
            // shows that this earlier rule wins, while the segment setting splits replies into
            // pieces.
            var json = @"{""segment"":8,""rules"":[{""match"":""TLM"",""data"":""1""}," + UnitSession.LoginRules + "]}";
            using (var unit = StandIn.Start(json, UnitSession.Port))
            {
                Assert.True(UnitSession.Controller.Authenticate(new ActionArgs("9999", new { IpAddress = "127.0.0.1", LoginUser = "pass" })).Result.Result);
                Assert.Equal(1, UnitSession.Controller.Read(new ActionArgs("8000")).Result.GetValue<int>("RegistCountKind"));
                Assert.True(UnitSession.Controller.Authenticate(new ActionArgs("9998")).Result.Result);
                Assert.False(UnitSession.Controller.IsLogin);
            }
        }

        [Fact]
        public void LogInRefusedForUnsupportedVersion()
        {
            // Here SDR 115 gets a different reply than the login rules give. Login fails with
            // IsSystemVersionError, and after the four login requests the logout sequence is still
            // sent.
            var json = @"{""rules"":[{""match"":""LGI DataControlMAT,*"",""data"":""3""},{""match"":""SDR 115,1,1,1"",""data"":""4E584C2056312E3030""}]}";
            using (var unit = StandIn.Start(json, UnitSession.Port))
            {
                var result = UnitSession.Controller.Authenticate(new ActionArgs("9999", new { IpAddress = "127.0.0.1", LoginUser = "pass" })).Result;

                Assert.False(result.Result);
                Assert.True(result.GetValue<bool>("IsSystemVersionError"));
                Assert.False(UnitSession.Controller.IsLogin);
                Assert.Equal(new[] { "IXC LGO", "CUT", "LGO" }, UnitSession.RequestsOf(unit).Skip(4));
            }
        }

        [Fact]
        public void LogInWithNothingListeningReachesCaller()
        {
            // No unit is started, so the Authenticate task faults. The wait of up to 30 seconds
            // surfaces that fault as an exception.
            var login = UnitSession.Controller.Authenticate(new ActionArgs("9999", new { IpAddress = "127.0.0.1", LoginUser = "pass" }));

            Assert.ThrowsAny<Exception>(() => login.Wait(TimeSpan.FromSeconds(30)));
            Assert.True(login.IsFaulted);
            Assert.False(UnitSession.Controller.IsLogin);
        }

        [Fact]
        public void ForceLogoutAndTerminateSendLogout()
        {
            using (var s = UnitSession.LogIn())
            {
                Assert.True(UnitSession.Controller.ForceLogout(new ActionArgs("9998")).Result);
                Assert.False(UnitSession.Controller.IsLogin);
                // Skip(4) drops the four login requests, leaving only the logout sequence that
                // ForceLogout sent.
                Assert.Equal(new[] { "IXC LGO", "CUT", "LGO" }, s.Requests.Skip(4));
            }
            using (var s = UnitSession.LogIn())
            {
                UnitSession.Controller.Terminate(new ActionArgs("9998"));
                Assert.Equal(new[] { "IXC LGO", "CUT", "LGO" }, s.Requests.Skip(4));
            }
        }

        [Fact]
        public void ReadsRegistrationCountKind()
        {
            // This TLM rule comes before the login rules' TLM reply, so reading 8000 sees 1, not
            // 0.
            using (var s = UnitSession.LogIn(@"{""match"":""TLM"",""data"":""1""}"))
            {
                var result = s.Read("8000");

                Assert.True(result.Result);
                Assert.Equal(1, result.GetValue<int>("RegistCountKind"));
                Assert.Equal("TLM", s.Requests.Last());
            }
        }
    }
}
