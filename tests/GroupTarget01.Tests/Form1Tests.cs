/*
 * Tests drive a shown Form1 by finding its controls by name and reading or writing its private
 * fields through reflection. Votes come from lines placed on Console.In before a poll starts,
 * because Poll's reader thread reads standard input and raises a response for each "<device id>
 * <value>" line while polling. xUnit builds a new instance, and so a new form, for each test, and
 * Dispose releases it. Tests that start a poll also delete the log file the form opened.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GroupTarget01.Tests
{
    /// <summary>
    /// Drives the real Form1, shown on the display, through its controls. Votes reach it through
    /// the receiver stand-in, which reads them from standard input.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// NonPublic and Instance let the helpers reach private fields of Form1 and Poll, and
        /// Control's protected mouse handlers.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private readonly Form1 form = new Form1();

        public Form1Tests()
        {
            form.Show();
            // Pumps pending window messages so that the work queued by Show is handled before a
            // test reads controls.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested containers; Single throws if the name matches no control or more
            // than one.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static object Field(object owner, string name)
        {
            // GetField returns null for a missing name, so a misspelt field makes the GetValue
            // call throw NullReferenceException.
            return owner.GetType().GetField(name, Any).GetValue(owner);
        }

        private Point Ball
        {
            get { return (Point)Field(form, "classBallCenter"); }
            set { typeof(Form1).GetField("classBallCenter", Any).SetValue(form, value); }
        }

        private Point Target
        {
            get { return (Point)Field(form, "targetCenter"); }
        }

        private void AssertBallInsidePanel()
        {
            Panel panel = Find<Panel>("panel1");
            // With a ball radius of 10, the centre must keep 10 pixels from each edge; for a panel
            // 300 wide, X must lie in 10..289.
            Assert.InRange(Ball.X, 10, panel.Width - 11);
            Assert.InRange(Ball.Y, 10, panel.Height - 11);
        }

        private void Mouse(string handler, int x, int y)
        {
            // Calls the protected handler directly, so no real mouse input is needed; x and y are
            // panel coordinates.
            typeof(Control).GetMethod(handler, Any).Invoke(Find<Panel>("panel1"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void StartShowsChannelAndPutsBallInsidePanel()
        {
            Assert.Equal("41", Find<TextBox>("currentChannel").Text);
            AssertBallInsidePanel();
        }

        [Fact]
        public void UpdateSetsIntegerChannelAndRestoresItOtherwise()
        {
            TextBox channel = Find<TextBox>("currentChannel");
            channel.Text = "12";
            Find<Button>("buttonChannel").PerformClick();
            Assert.Equal("12", channel.Text);

            // Non-integer text is expected to bring back the last accepted channel, "12".
            channel.Text = "abc";
            Find<Button>("buttonChannel").PerformClick();
            Assert.Equal("12", channel.Text);
        }

        [Fact]
        public void PollingSessionMovesBallListsAndLogsVotes()
        {
            // "A2 x" is expected to reach neither the list nor the log, so seven of the eight
            // lines count.
            Console.SetIn(new StringReader("A1 6\nA2 2\nA2 x\nA1 5\nA2 8\nA1 3\nA2 8\nA1 4\n"));
            Point start = new Point(Target.X - 42, Target.Y);
            Ball = start;

            Find<Button>("buttonStart").PerformClick();
            Assert.False(Find<Button>("buttonStart").Enabled);
            Assert.False(Find<Button>("buttonChannel").Enabled);
            Assert.False(Find<TextBox>("currentChannel").Enabled);
            Assert.True(Find<Button>("buttonStop").Enabled);

            ListBox votes = Find<ListBox>("receivedVotes");
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // The deadline stops the test from hanging if fewer than seven votes arrive.
            while (votes.Items.Count < 7 && DateTime.Now < deadline)
                Application.DoEvents();
            Find<Button>("buttonStop").PerformClick();

            Assert.Equal(new[] { "6", "2", "5", "8", "3", "8", "4" }, votes.Items.Cast<string>().Select(v => v.Trim()));
            // 6 right, 2 up, the 8 after the 5 cancelled, 3 up-right, 8 down, 4 left.
            Assert.Equal(new Point(Target.X - 41, Target.Y - 1), Ball);
            Assert.True(Find<Button>("buttonStart").Enabled);
            Assert.True(Find<Button>("buttonChannel").Enabled);
            Assert.True(Find<TextBox>("currentChannel").Enabled);

            // Read before deleting, because the form records its log path only through this
            // FileStream.
            string path = ((FileStream)Field(form, "logFile")).Name;
            string[] log = File.ReadAllLines(path);
            File.Delete(path);
            // Point.ToString gives the "{X=..,Y=..}" form, so the expected line matches only if
            // the form formats the point the same way.
            Assert.Equal(new[] { "Begin LogFile", "Class ball started at: " + start, "Class ball radius was: 10" }, log.Take(3));
            Assert.Equal("End LogFile", log.Last());
            Assert.Contains(log, l => l.EndsWith(" - A2: 2"));
            Assert.DoesNotContain(log, l => l.Contains("A2: x"));
            // Only the 3 and the 8 after it leave the ball fully inside the target.
            Assert.Equal(2, log.Count(l => l.EndsWith(" - GOAL!")));
            // 3 header lines, 7 votes, 2 goals and the end line: 13.
            Assert.Equal(13, log.Length);
        }

        [Fact]
        public void ClosingWindowShutsReceiverDown()
        {
            Console.SetIn(new StringReader(""));
            Find<Button>("buttonStart").PerformClick();
            object poll = Field(form, "_Poll");
            form.Close();

            // The polling flag is read straight from Poll, because Shutdown only clears it and
            // leaves the reader thread running.
            Assert.False((bool)Field(poll, "polling"));
            FileStream logFile = (FileStream)Field(form, "logFile");
            // The stream is closed before File.Delete so that no open handle blocks the delete.
            logFile.Close();
            File.Delete(logFile.Name);
        }

        [Fact]
        public void RandomlyMoveBallKeepsItInsidePanel()
        {
            Ball = new Point(-500, 5000);
            Find<Button>("buttonMoveBall").PerformClick();
            AssertBallInsidePanel();
        }

        [Fact]
        public void DragMovesBallOnlyWhenPressedOnIt()
        {
            Ball = new Point(100, 100);
            // The press is 5 pixels from the centre, inside radius 10; the moves add (10,-10) and
            // (5,5), giving (115,95).
            Mouse("OnMouseDown", 105, 100);
            Mouse("OnMouseMove", 115, 90);
            Mouse("OnMouseMove", 120, 95);
            Mouse("OnMouseUp", 120, 95);
            Assert.Equal(new Point(115, 95), Ball);

            // This press is 15 pixels from the centre, outside the ball, so the drag that follows
            // leaves the ball where it is.
            Mouse("OnMouseMove", 150, 150);
            Mouse("OnMouseDown", 130, 95);
            Mouse("OnMouseMove", 160, 120);
            Assert.Equal(new Point(115, 95), Ball);
        }

        [Fact]
        public void TargetIsWhiteWhenMissedAndRedWhenBallIsInside()
        {
            Panel panel = Find<Panel>("panel1");
            Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
            // 30 pixels above the target centre: far from the ball at (15,15), and outside it when
            // it sits on the target.
            Point probe = new Point(Target.X, Target.Y - 30);

            Ball = new Point(15, 15);
            panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
            Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(probe.X, probe.Y).ToArgb());

            Ball = Target;
            panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(probe.X, probe.Y).ToArgb());
        }
    }
}
