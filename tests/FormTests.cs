/*
 * Base for UI tests: each test gets a freshly shown MainForm, which is disposed after the test,
 * and reads private fields by reflection. PumpUntil runs the message loop on the test thread, so
 * timers and events fire without Application.Run. Parallel runs are disabled for the assembly,
 * since tests share the clipboard, Application.OpenForms and an environment variable.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuakeText.Tests
{
    public abstract class FormTests : IDisposable
    {
        protected readonly MainForm form = new MainForm();

        protected FormTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        protected T Member<T>(string name)
        {
            // An unknown field name makes GetField return null, so the call throws
            // NullReferenceException.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        protected static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // Gives up silently after ten seconds; callers detect a timeout through their own
            // assertions.
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    public class CopyAndClockTests : FormTests
    {
        [Fact]
        public void CopyButtonPutsWholeTextOnClipboard()
        {
            Member<TextBox>("TextInfo").Text = "地震についての情報です。\r\n二行目";
            Clipboard.SetText("old");
            Member<Button>("BtnCopy").PerformClick();
            Assert.Equal("地震についての情報です。\r\n二行目", Clipboard.GetText());
        }

        [Fact]
        public void AutoCopyCopiesNewTextOnlyWhenChecked()
        {
            TextBox text = Member<TextBox>("TextInfo");
            CheckBox autoCopy = Member<CheckBox>("checkBox1");
            Clipboard.SetText("old");
            autoCopy.Checked = true;
            text.Text = "新しい情報";
            Assert.Equal("新しい情報", Clipboard.GetText());
            // Moving the caret to the end makes each SelectedText assignment append, which raises
            // a text change per insertion.
            text.Select(text.TextLength, 0);
            text.SelectedText = "を";
            text.SelectedText = "追加";
            Assert.Equal("新しい情報を追加", Clipboard.GetText());
            autoCopy.Checked = false;
            text.Text = "次の情報";
            Assert.Equal("新しい情報を追加", Clipboard.GetText());
        }

        [Fact]
        public void ClockTickShowsCurrentTime()
        {
            Label clock = Member<Label>("clockL");
            // Waits until the clock timer has replaced the label's initial 00:00:00.
            PumpUntil(() => clock.Text != "00:00:00");
            DateTime now = DateTime.Now;
            // The previous second is also accepted because the label may have been set just before
            // the second rolled over.
            Assert.Contains(clock.Text, new[] { $"{now:HH:mm:ss}", $"{now.AddSeconds(-1):HH:mm:ss}" });
        }
    }
}
