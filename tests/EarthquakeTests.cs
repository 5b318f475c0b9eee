/*
 * Drives MainForm's earthquake fetch against a local HTTP process that serves reports from a temp
 * file. StubServer is an xUnit class fixture, so one instance is shared by every test in
 * EarthquakeTests. It picks a free port, starts P2PQuakeStub.exe under mono, sets
 * P2PQUAKE_API_URL, and returns once the port accepts connections. Each test writes a report array
 * through Tick. Tick invokes the private Earthquake_Tick handler by reflection and pumps messages
 * until TextInfo fills or a polling timer catches and closes a modal dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QuakeText.Tests
{
    /// <summary>Runs the P2PQuake stub on a free port, serving a file the tests write.</summary>
    public sealed class StubServer : IDisposable
    {
        public readonly string File = Path.GetTempFileName();
        private readonly Process process;

        public StubServer()
        {
            // Binding port 0 lets the OS choose a free port; stopping the probe releases it so the
            // stub can bind that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "P2PQuakeStub.exe");
            // Quoting keeps paths with spaces intact; the port and file go in the order the stub
            // reads them, args[0] then args[1].
            process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} \"{File}\"") { UseShellExecute = false });
            Environment.SetEnvironmentVariable("P2PQUAKE_API_URL", $"http://127.0.0.1:{port}");
            // Polls with a connect every 100 ms; the filter lets the failure at tries = 100
            // propagate, so the constructor throws after about ten seconds instead of hanging.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException) when (tries < 100)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // The stub serves in an endless loop, so it must be killed before its temp file is
            // removed.
            process.Kill();
            System.IO.File.Delete(File);
        }
    }

    public class EarthquakeTests : FormTests, IClassFixture<StubServer>
    {
        private readonly StubServer stub;
        /// <summary>
        /// Stays null until a modal form is seen; then holds that form's title.
        /// </summary>
        private string dialog;
        /// <summary>
        /// Records whether the Earthquake timer was still enabled while the dialog was open.
        /// </summary>
        private bool fetchesWhileDialogOpen;

        public EarthquakeTests(StubServer stub)
        {
            this.stub = stub;
        }

        /// <summary>
        /// Magnitude is inserted unquoted, so "5" and "6.8" become JSON numbers; depth is fixed at
        /// 10.
        /// </summary>
        private static string Report(int code, string time, string name, string magnitude, int maxScale, string tsunami)
        {
            return $"{{\"code\":{code},\"earthquake\":{{\"time\":\"{time}\",\"hypocenter\":{{\"name\":\"{name}\",\"depth\":10,\"magnitude\":{magnitude}}},\"maxScale\":{maxScale},\"domesticTsunami\":\"{tsunami}\"}}}}";
        }

        private string Tick(params string[] reports)
        {
            // The stub rereads the file on every request and serves it reversed, so the last
            // argument counts as the newest report.
            File.WriteAllText(stub.File, "[" + string.Join(",", reports) + "]");
            TextBox text = Member<TextBox>("TextInfo");
            // A WinForms timer ticks on the UI thread, including inside a dialog's modal loop;
            // that lets it close a dialog that would otherwise block the Invoke below.
            using (var closer = new Timer { Interval = 100 })
            {
                closer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open.Modal)
                        {
                            dialog = open.Text;
                            fetchesWhileDialogOpen = Member<Timer>("Earthquake").Enabled;
                            open.Close();
                            return;
                        }
                    }
                };
                closer.Start();
                // Calls the handler as a timer would, with null sender and empty args.
                typeof(MainForm).GetMethod("Earthquake_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                PumpUntil(() => text.Text != "" || dialog != null);
            }
            return text.Text;
        }

        [Fact]
        public void TickShowsNewestAskedForReport()
        {
            string text = Tick(
                Report(551, "2026/12/01 08:00:00", "千葉県北西部", "4.6", 30, "Checking"),
                Report(551, "2026/12/12 21:42:00", "石川県能登地方", "5", 45, "None"),
                "{\"code\":552,\"cancelled\":false,\"areas\":[{\"grade\":\"Watch\",\"name\":\"石川県能登\"}]}",
                Report(554, "2026/12/13 09:03:00", "宮城県沖", "6.1", 50, "Watch"));
            // The expected text comes from the second 551 report, not the newer 554 one. Magnitude
            // 5 appears as 5.0 and scale 45 as 5弱. The break inside マグニチュード is part of the
            // expected text.
            Assert.Equal("地震についての情報です。\r\n12月12日21時42分頃●●地方で最大震度5弱を観測する地震がありました。\r\n震源地は石川県能登地方で震源の深さは10Km、地震の規模を示すマグニチ\r\nュードは5.0とされています。\r\nこの地震による津波の心配はありません", text);
        }

        /// <summary>
        /// Each row maps a maxScale code to its label and a domesticTsunami value to its closing
        /// sentence; -1 yields an empty label and Other an empty sentence.
        /// </summary>
        [Theory]
        [InlineData(10, "1", "None", "この地震による津波の心配はありません")]
        [InlineData(20, "2", "Unknown", "不明")]
        [InlineData(30, "3", "Checking", "現在気象庁が調査中です")]
        [InlineData(40, "4", "NonEffective", "この地震で、若干の海面変動・津波予報が発表されています。")]
        [InlineData(45, "5弱", "Watch", "この地震で、津波注意報が発表されています。今すぐ避難をしてください。")]
        [InlineData(50, "5強", "Warning", "この地震で、津波警報・大津波警報が発表されています！今すぐ高台に逃げてください！")]
        [InlineData(55, "6弱", "Other", "")]
        [InlineData(60, "6強", "Unknown", "不明")]
        [InlineData(70, "7", "Unknown", "不明")]
        [InlineData(-1, "", "Unknown", "不明")]
        public void ScaleTsunamiAndMagnitudeRules(int maxScale, string label, string tsunami, string sentence)
        {
            string text = Tick(Report(551, "2026/12/12 21:42:00", "十勝沖", "6.8", maxScale, tsunami));
            Assert.Contains($"最大震度{label}を観測", text);
            Assert.Contains("ュードは6.8とされています。", text);
            // The tsunami sentence must be the whole last line, directly after the magnitude line.
            Assert.EndsWith("とされています。\r\n" + sentence, text);
        }

        [Fact]
        public void EmptyFeedShowsErrorDialog()
        {
            // An empty array leaves TextInfo blank. It shows a dialog titled Error while the fetch
            // timer is off, and re-enables the timer afterwards.
            Assert.Equal("", Tick());
            Assert.Equal("Error", dialog);
            Assert.False(fetchesWhileDialogOpen);
            Assert.True(Member<Timer>("Earthquake").Enabled);
        }
    }
}
