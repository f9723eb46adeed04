using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jp.Co.Talvolia.Alpha.SettingTool;
using Jp.Co.Talvolia.Alpha.SettingTool.Common.Properties;
using Jp.Co.Talvolia.Alpha.SettingTool.SettingToolView.ViewModels.Parts;
using Jp.Co.Talvolia.Alpha.SettingToolControl.Dto;
using Newtonsoft.Json.Linq;
using UnitStandIn;
using Xunit;

namespace SettingTool.Tests
{
    /// <summary>
    /// The program: the main window (login, logout, close, screen 1130 with its header) on a private Xvfb display,
    /// and screen 1130's read and write through its view model, against the stand-in's shipped rules.
    /// </summary>
    public class ProgramTests
    {
        private static readonly string ShippedRules = File.ReadAllText(Path.Combine(
            Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location), "..", "..", "..", "..", "..", "stubs", "UnitStandIn", "rules.json"));

        /// <summary>
        /// Returns the given rule objects followed by every shipped rule, each re-serialised
        /// without indentation as one JSON text, ready to be joined into an array.
        /// </summary>
        private static string[] RulesWith(params string[] first) =>
            first.Concat(JObject.Parse(ShippedRules)["rules"].Select(r => r.ToString(Newtonsoft.Json.Formatting.None))).ToArray();

        /// <summary>
        /// "store":true lets a value written by SDW or PDW answer a later SDR or PDR with the same
        /// key. The port comes from UnitSession.Port rather than from the JSON.
        /// </summary>
        private static StandIn StartUnit(params string[] first) =>
            StandIn.Start("{\"store\":true,\"rules\":[" + string.Join(",", RulesWith(first)) + "]}", UnitSession.Port);

        [Fact]
        public void Screen1130ReadsAndWritesThroughItsViewModel()
        {
            using (var s = UnitSession.LogIn(RulesWith()))
            {
                var vm = new ViewModel1130(UnitSession.Controller) { ExtensionNumber = "201", Password = "1234" };

                Assert.True(UnitSession.Finish(vm, vm.Read));
                Assert.Equal(new[] { "201 受付", "202 営業部", "204 経理部" }, vm.SendPossibleTerminal);
                Assert.Equal(new[] { "203 総務部" }, vm.DestinationTerminal);
                Assert.Equal(new[] { "2" }, vm.DestinationTerminalGroup);
                Assert.Equal(63, vm.SendPossibleTerminalGroup.Count);
                Assert.Equal("只今会議中です", vm.Message);
                Assert.True(vm.IsList);

                vm.DestinationTerminal = new List<string> { "202 営業部", "203 総務部", "204 経理部" };
                vm.DestinationTerminalGroup = new List<string> { "2", "5" };
                vm.Message = "Back at 3pm";
                vm.IsList = false;
                Assert.True(UnitSession.Finish(vm, vm.Write));
                // Thirteen empty "/0000" slots follow the first three values, so the 12 and 13
                // lines each carry 16 four-digit slots, matching the range 1-16.
                var slots = string.Concat(Enumerable.Repeat("/0000", 13));
                Assert.Equal(new[]
                {
                    "SDR 811,188,1,1",
                    "SDW 841,14,1,1,4261636B2061742033706D",
                    "SDW 841,12,1-16,1,0200/0300/0400" + slots,
                    "SDW 841,13,1-16,1,0200/0500/0000" + slots,
                    "SDW 841,4,32,1,00",
                }, s.Requests.Skip(s.Requests.Count - 5));
            }
        }

        [Fact]
        public void Screen1130ReadWithWrongPasswordIsRefused()
        {
            using (UnitSession.LogIn(RulesWith()))
            {
                var vm = new ViewModel1130(UnitSession.Controller) { ExtensionNumber = "201", Password = "9999" };

                Assert.False(UnitSession.Finish(vm, vm.Read));
                Assert.Equal(Resources.PasswordIsIncorrect, vm.ValidationError);
            }
        }

        /// <summary>
        /// Each case adds at most one rule in front of the shipped ones (null adds none) and
        /// expects the named resource string as the validation error.
        /// </summary>
        [Theory]
        [InlineData("301", null, nameof(Resources.ExtensionNumberIsNothing))]
        [InlineData("301", @"{""match"":""SDR 401,*"",""data"":""0100""}", nameof(Resources.ExtensionNumberIsReservedNumber))]
        [InlineData("201", @"{""match"":""SDR 811,188,1,*"",""data"":""00""}", nameof(Resources.WebDataSettingIsBanned))]
        [InlineData("205", null, nameof(Resources.TerminalTypeIsInvalid))]
        public void Screen1130ReadReportsWhatTheUnitRefuses(string extension, string rule, string message)
        {
            using (UnitSession.LogIn(RulesWith(rule == null ? new string[0] : new[] { rule })))
            {
                var vm = new ViewModel1130(UnitSession.Controller) { ExtensionNumber = extension, Password = "1234" };

                Assert.False(UnitSession.Finish(vm, vm.Read));
                Assert.Equal(Resources.ResourceManager.GetString(message), vm.ValidationError);
            }
        }

        [Fact]
        public void WindowLogsInWithAddressAndUser()
        {
            using (var unit = StartUnit())
            using (var w = new Window())
            {
                w.LogIn("pass");

                Assert.True(UnitSession.Controller.IsLogin);
                Assert.True(w.Get(() => w.Find("LogoutButton").Enabled && w.Find("MenuControl").Enabled && !w.Find("LoginButton").Enabled));
                // Login sends exactly these four requests in this order, ending with the SDR whose
                // reply WindowShowsUnsupportedSystemVersion replaces.
                Assert.Equal(new[] { "LGI DataControlMAT,pass", "CON", "IXC LGI", "SDR 115,1,1,1" }, UnitSession.RequestsOf(unit));
            }
        }

        [Fact]
        public void WindowShowsLoginTheUnitRefusesAndStaysUsable()
        {
            using (StartUnit(@"{""match"":""LGI DataControlMAT,bad"",""status"":""NAK""}"))
            using (var w = new Window())
            {
                w.LogIn("bad");

                Assert.Equal(Resources.LoginFailed, w.Get(() => w.Find("LabelLoginMessage").Text));
                Assert.False(UnitSession.Controller.IsLogin);
                w.LogIn("pass");
                Assert.True(UnitSession.Controller.IsLogin);
            }
        }

        [Fact]
        public void WindowShowsUnsupportedSystemVersion()
        {
            // Overrides the reply to SDR 115,1,1,1, the last login request, with data the program
            // reports as an unsupported system version.
            using (StartUnit(@"{""match"":""SDR 115,1,1,1"",""data"":""4E584C2056312E3030""}"))
            using (var w = new Window())
            {
                w.LogIn("pass");

                Assert.Equal(Resources.SystemVersionIsNotSupported, w.Get(() => w.Find("LabelLoginMessage").Text));
                Assert.False(UnitSession.Controller.IsLogin);
            }
        }

        [Fact]
        public void WindowShowsThatNothingIsListening()
        {
            using (var w = new Window())
            {
                w.LogIn("pass");

                Assert.Equal(Resources.UnitConnectionFailed, w.Get(() => w.Find("LabelLoginMessage").Text));
                Assert.True(w.Get(() => w.Find("LoginButton").Enabled));
            }
        }

        [Fact]
        public void WindowShowsEmptyUser()
        {
            using (var w = new Window())
            {
                w.LogIn("");

                Assert.Equal(Resources.LoginInputNotEntered, w.Get(() => w.Find("LabelLoginMessage").Text));
            }
        }

        [Fact]
        public void WindowRefusesOverLongMessageOnScreen1130()
        {
            using (var unit = StartUnit())
            using (var w = new Window())
            {
                w.LogIn("pass");
                // Selecting the first menu node opens screen 1130, whose ExtensionNumber, Password
                // and ReadButton controls are used next.
                w.Do(() => ((TreeView)w.Find("MenuTreeView")).SelectedNode = ((TreeView)w.Find("MenuTreeView")).Nodes[0]);
                w.Do(() =>
                {
                    w.Find("ExtensionNumber").Text = "201";
                    w.Find("Password").Text = "1234";
                    ((Button)w.Find("ReadButton")).PerformClick();
                });
                // The read has finished once the write button has appeared and the read button is
                // enabled again.
                w.WaitFor(() => w.Find("WriteButton").Visible && w.Find("ReadButton").Enabled);
                Assert.Equal("只今会議中です", w.Get(() => w.Find("Message").Text));

                // 201 characters, a length the screen refuses before sending anything.
                w.Do(() => w.Find("Message").Text = new string('a', 201));
                // BeginInvoke rather than Do: the click opens a modal message box, and Invoke
                // would block until that box closed, which only CloseMessageBox does.
                w.Form.BeginInvoke(new Action(() => ((Button)w.Find("WriteButton")).PerformClick()));

                Assert.Equal(Resources.MessageCountOver, w.CloseMessageBox());
                Assert.DoesNotContain(UnitSession.RequestsOf(unit), r => r.StartsWith("SDW"));
            }
        }

        [Fact]
        public void WindowLogsOutAndClosingNotifiesTheUnit()
        {
            using (var unit = StartUnit())
            {
                using (var w = new Window())
                {
                    w.LogIn("pass");
                    w.Do(() => ((Button)w.Find("LogoutButton")).PerformClick());
                    w.WaitFor(() => w.Find("LoginButton").Enabled);

                    Assert.False(UnitSession.Controller.IsLogin);
                    // Skip(4) drops the four login requests, leaving the three sent by logout.
                    Assert.Equal(new[] { "IXC LGO", "CUT", "LGO" }, UnitSession.RequestsOf(unit).Skip(4));
                    w.LogIn("pass");
                    // The window is closed while still logged in, so the requests sent at close
                    // are checked below; Dispose then finds the form disposed.
                    w.Close();
                }

                // Skip(11) drops 4 requests from the first login, 3 from the logout and 4 from the
                // second login, leaving the three sent on close.
                Assert.Equal(new[] { "IXC LGO", "CUT", "LGO" }, UnitSession.RequestsOf(unit).Skip(11));
                Assert.True(SpinWait.SpinUntil(() => unit.Transcript.Last() == "close", 5000));
                // Terminate ends the program and leaves the Controller's login set; a logout on the closed
                // connection fails but resets it for the next test.
                try { UnitSession.Controller.Authenticate(new ActionArgs("9998")).Wait(); } catch (AggregateException) { }
            }
        }

        /// <summary>The main window, shown on the tests' one UI thread; Dispose logs out and closes it.</summary>
        private sealed class Window : IDisposable
        {
            /// <summary>One UI thread for all tests (Mono's WinForms posts await continuations to the first one).</summary>
            private static readonly Lazy<Control> Ui = new Lazy<Control>(StartUi);
            private static Process _xvfb;

            public Window()
            {
                // The form is created and shown on the UI thread, which then owns it.
                Form = Get(() =>
                {
                    var form = new MainForm();
                    form.Show();
                    return form;
                });
            }

            public MainForm Form { get; }

            private static Control StartUi()
            {
                // A private display; the shell stops it when its stdin closes (this process ends; kept referenced till then).
                _xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -screen 0 1920x1200x24 2>/dev/null & read _; kill $!\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                });
                // Xvfb -displayfd 1 writes the chosen display number to stdout. ReadLine waits for
                // it, and DISPLAY must be set before the first form is created.
                Environment.SetEnvironmentVariable("DISPLAY", ":" + _xvfb.StandardOutput.ReadLine().Trim());
                Control ui = null;
                var ready = new ManualResetEventSlim();
                var thread = new Thread(() =>
                {
                    ui = new Control();
                    // Reading Handle creates the control's window on this thread, so later Invoke
                    // calls run here; ready is set only after that.
                    _ = ui.Handle;
                    ready.Set();
                    // Application.Run without a form pumps this thread's messages until the
                    // process ends. The thread is a background thread, so it does not keep the
                    // process alive.
                    Application.Run();
                }) { IsBackground = true };
                // WinForms expects its UI thread to run in a single-threaded apartment.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.Wait();
                return ui;
            }

            /// <summary>Finds a control by name anywhere in the window (UI thread only).</summary>
            public Control Find(string name) => Form.Controls.Find(name, true).Single();

            /// <summary>
            /// Runs get on the UI thread and blocks until it returns; Invoke returns object, hence
            /// the cast.
            /// </summary>
            public T Get<T>(Func<T> get) => (T)Ui.Value.Invoke(get);

            public void Do(Action action) => Ui.Value.Invoke(action);

            public void WaitFor(Func<bool> condition)
            {
                var watch = Stopwatch.StartNew();
                // Checks the condition on the UI thread every 100 ms and fails the test after 30
                // seconds.
                while (!Get(condition))
                {
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                    Thread.Sleep(100);
                }
            }

            /// <summary>Types the user and clicks login; returns when the login row is usable again.</summary>
            public void LogIn(string user)
            {
                Do(() =>
                {
                    Find("TextBoxLoginUser").Text = user;
                    ((Button)Find("LoginButton")).PerformClick();
                });
                // Both a failed and a successful login end here, since tests check either outcome
                // afterwards.
                WaitFor(() => Find("LoginPanel").Enabled);
            }

            /// <summary>Waits for a message box, closes it and returns its text (Mono's message-box form keeps it in msgbox_text).</summary>
            public string CloseMessageBox()
            {
                // The message box is recognised as any open form other than the main window.
                WaitFor(() => Application.OpenForms.Cast<Form>().Any(f => f != Form));
                return Get(() =>
                {
                    var box = Application.OpenForms.Cast<Form>().First(f => f != Form);
                    var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    box.Close();
                    return text;
                });
            }

            /// <summary>Closes the window as the user would (FormClosing sends the end notice).</summary>
            public void Close() => Do(() => Form.Close());

            /// <summary>Logs out (the Controller is shared by all tests) and closes the window, unless a test closed it.</summary>
            public void Dispose()
            {
                // A test that called Close leaves a disposed form, and touching its controls would
                // fail, so nothing more is done.
                if (Get(() => Form.IsDisposed))
                {
                    return;
                }
                // Logging out first leaves the shared Controller logged out for the next test; the
                // wait keeps Close from racing the logout.
                if (UnitSession.Controller.IsLogin)
                {
                    Do(() => ((Button)Find("LogoutButton")).PerformClick());
                    WaitFor(() => Find("LoginButton").Enabled);
                }
                Close();
            }
        }
    }
}
