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
                Assert.Equal(new[] { "LGI DataControlMAT,pass", "CON", "IXC LGI", "SDR 115,1,1,1", "IXC LGO", "CUT", "LGO" }, s.Requests);
            }
        }
    }
}
