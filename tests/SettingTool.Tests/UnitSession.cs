using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolControl;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using UnitStandIn;

namespace SettingTool.Tests
{
    /// <summary>
    /// Starts the unit stand-in with the login rules followed by a test's own rules, logs in through the
    /// Controller, and on Dispose logs out and stops the stand-in.
    /// </summary>
    internal sealed class UnitSession : IDisposable
    {
        public const string LoginRules =
            @"{""match"":""LGI DataControlMAT,*"",""data"":""3""},
              {""match"":""SDR 115,1,1,1"",""data"":""4E58324C2056342E3030""},
              {""match"":""TLM"",""data"":""0""}";

        private UnitSession(StandIn unit)
        {
            Unit = unit;
        }

        public StandIn Unit { get; }

        /// <summary>The port that UnitConnect reads from port_setting.json beside it.</summary>
        public static int Port => int.Parse((string)Newtonsoft.Json.Linq.JObject.Parse(
            System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(UnitSession).Assembly.Location), "port_setting.json")))["PortNumber"]);

        public static Controller Controller => Controller.Instance;

        /// <summary>The request keys the unit received ("SDR 401,020A01,1-4,1"), in order.</summary>
        public List<string> Requests => RequestsOf(Unit);

        /// <summary>The request keys a stand-in received, in order.</summary>
        public static List<string> RequestsOf(StandIn unit) => unit.Transcript.Where(l => l.StartsWith("> ")).Select(l => l.Substring(2)).ToList();

        /// <summary>Rules are JSON objects of the stand-in's scenario ({"match":..,"data":..,"status":..}).</summary>
        public static UnitSession LogIn(params string[] rules) => LogIn(true, rules);

        public static UnitSession LogIn(bool store, params string[] rules)
        {
            var json = "{\"store\":" + (store ? "true" : "false") + ",\"rules\":[" + string.Join(",", rules.Concat(new[] { LoginRules })) + "]}";
            var session = new UnitSession(StandIn.Start(json, Port));
            try
            {
                var result = Controller.Authenticate(new ActionArgs("9999", new { IpAddress = "127.0.0.1", LoginUser = "pass" })).Result;
                if (result.Result && Controller.IsLogin)
                {
                    return session;
                }
            }
            catch (AggregateException)
            {
            }
            session.Dispose();
            throw new InvalidOperationException("login failed");
        }

        /// <summary>Runs a view model's Read, Write or Copy and returns the result its finish event reports.</summary>
        internal static bool Finish(BaseViewModel vm, Action action)
        {
            var done = new TaskCompletionSource<bool>();
            Action<bool> finished = result => done.TrySetResult(result);
            vm.UpdateOnFinishReading += finished;
            vm.UpdateOnFinishWriting += finished;
            vm.UpdateOnFinishCopying += finished;
            action();
            return done.Task.Result;
        }

        public ActionResult Read(string id, object contents = null) => Controller.Read(new ActionArgs(id, contents)).Result;

        public ActionResult Write(string id, object contents = null) => Controller.Write(new ActionArgs(id, contents)).Result;

        public ActionResult Copy(string id, object contents = null) => Controller.Copy(new ActionArgs(id, contents)).Result;

        public void Dispose()
        {
            if (Controller.IsLogin)
            {
                try
                {
                    Controller.Authenticate(new ActionArgs("9998")).Wait();
                }
                catch (AggregateException)
                {
                    // After Terminate the connection is gone; the failed logout still clears the user.
                }
            }
            Unit.Dispose();
        }
    }
}
