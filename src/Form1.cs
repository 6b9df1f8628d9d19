/*
 * Numeric responses received through an RC_API_dotNet poll steer a ball toward a fixed circular
 * target drawn on panel1. responseHandler keeps only integer responses and hands them to addVote.
 * addVote runs on the UI thread, logs each vote to a timestamped file, lists it, moves the ball,
 * clamps it with fixClassBall and repaints. Start Polling opens the log file that addVote writes
 * and Stop Polling closes, so it must run before votes are handled. The ball can also be placed at
 * random or dragged with the mouse, and the paint handler colors the target by how much the ball
 * overlaps it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;

namespace GroupTarget01
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Target geometry, set in Form1_Load to the middle of panel1 with radius 50; the three
        /// brushes below are picked by isInTarget's result.
        /// </summary>
        private Point targetCenter;
        private int targetRadius;
        private Brush targetMissedBrush;
        private Brush targetAlmostBrush;
        private Brush targetHitBrush;
        private Point classBallCenter;
        private int classBallRadius;
        private Brush classBallBrush;
        /// <summary>
        /// True only between a mouse-down inside the ball and the next mouse-up on panel1.
        /// </summary>
        private bool manuallyMoveBall;
        /// <summary>
        /// mmbX and mmbY hold the last mouse position seen while dragging, so each move applies
        /// only the delta since the previous event.
        /// </summary>
        private int mmbX;
        private int mmbY;

        private RC_API_dotNet.Poll _Poll;
        /// <summary>
        /// Count of pending 5 votes; while above zero, the next non-5 vote is spent cancelling one
        /// of them instead of moving the ball.
        /// </summary>
        private int ignoreNextVote = 0;
        /// <summary>
        /// Shared by every log write in addVote so lines from separate calls are not interleaved in
        /// the file.
        /// </summary>
        private static object LockForLogfile = new object();
        private static FileStream logFile;
        
        private delegate void SetTextCallback(string text);

        /// <summary>
        /// Expects "id: value"; the value keeps its leading space, which Convert.ToInt32 accepts.
        /// </summary>
        private void addVote(string UsernameAndVote)
        {
            // Marshal the call onto the UI thread when needed
            if (receivedVotes.InvokeRequired)
            {
                // Re-invokes this same method through the form on the UI thread and returns, so
                // the body below only ever runs there.
                SetTextCallback d = new SetTextCallback(addVote);
                this.Invoke(d, new object[] { UsernameAndVote });
                return;
            }

            // LastIndexOf splits on the final colon, so an id that itself contains colons stays
            // whole.
            int colonIndex = UsernameAndVote.LastIndexOf(':');
            string username = UsernameAndVote.Substring(0, colonIndex);
            string voteval = UsernameAndVote.Substring(colonIndex + 1);

            DateTime nowTime = DateTime.Now;

            // File-time ticks followed by date and time parts joined with underscores, unpadded,
            // so a one-digit month or second shows as a single digit.
            String timeStr = nowTime.ToFileTime().ToString() + " - " + nowTime.Year.ToString() + "_" + nowTime.Month.ToString() + "_" + nowTime.Day.ToString() + " - " + nowTime.Hour.ToString() + "_" + nowTime.Minute.ToString() + "_" + nowTime.Second.ToString() + "_" + nowTime.Millisecond.ToString();
            byte[] newLog = System.Text.Encoding.ASCII.GetBytes(timeStr + " - " + UsernameAndVote + "\r\n");

            // The lock is released after the try, so a failed write is silently dropped and the
            // vote is still processed.
            Monitor.Enter(LockForLogfile);
            try { logFile.Write(newLog, 0, newLog.Length); }
            catch { }
            Monitor.Exit(LockForLogfile);

            // Selecting the newest item keeps the list scrolled to the latest vote.
            receivedVotes.Items.Add(voteval);
            receivedVotes.SelectedIndex = receivedVotes.Items.Count - 1;


            // Example for votes 5,5,2,8,6: the first 5 sets the counter to 1 and the second raises
            // it to 2, then 2 and 8 each lower it and are discarded, and 6 moves the ball right.
            if (ignoreNextVote > 0)
            {
                if (Convert.ToInt32(voteval) == 5)
                {
                    ignoreNextVote++;
                    return;
                }
                else
                {
                    ignoreNextVote--;
                    return;
                }
            }

            // Move the class ball according to the vote
            switch (Convert.ToInt32(voteval))
            {
                // Keypad layout: 2/8/4/6 move 2 px up/down/left/right, the corners 1/3/7/9 move 1
                // px on each axis, and values with no case still log and repaint without moving.
                case 2:
                    classBallCenter.Y -= 2;
                    break;
                case 8:
                    classBallCenter.Y += 2;
                    break;
                case 4:
                    classBallCenter.X -= 2;
                    break;
                case 6:
                    classBallCenter.X += 2;
                    break;
                case 1:
                    classBallCenter.X -= 1;
                    classBallCenter.Y -= 1;
                    break;
                case 3:
                    classBallCenter.X += 1;
                    classBallCenter.Y -= 1;
                    break;
                case 7:
                    classBallCenter.X -= 1;
                    classBallCenter.Y += 1;
                    break;
                case 9:
                    classBallCenter.X += 1;
                    classBallCenter.Y += 1;
                    break;
                // A 5 does not move the ball; it arms the cancelling logic above for the next
                // vote.
                case 5:
                    ignoreNextVote++;
                    break;
            }

            // Clamping precedes the repaint and the goal check so both see the in-bounds position.
            fixClassBall();
            panel1.Refresh();

            // A "GOAL!" line is written for every vote after which the ball lies fully inside the
            // target, not only the first.
            if (isInTarget() == 2)
            {
                newLog = System.Text.Encoding.ASCII.GetBytes(timeStr + " - " + "GOAL!" + "\r\n");
                Monitor.Enter(LockForLogfile);
                try { logFile.Write(newLog, 0, newLog.Length); }
                catch { }
                Monitor.Exit(LockForLogfile);
            }
        }


        public Form1()
        {
            InitializeComponent();

            _Poll = new RC_API_dotNet.Poll("Example Institute", "YOUR_LICENSE_KEY");
            showChannel();
            // Subscribed after showChannel, so responses arriving from now on go through
            // responseHandler.
            _Poll.Response += new RC_API_dotNet.Poll.ResponseEventHandler(responseHandler);
        }

        private void showChannel()
        {
            String channel;

            // With no receivers the box shows "none"; otherwise it shows the first receiver's
            // channel.
            if (_Poll.ReceiverCount != 0)
                channel = _Poll.Channel[0];
            else
                channel = "none";

            currentChannel.Text = channel;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            buttonStart.Enabled = false;
            buttonChannel.Enabled = false;
            currentChannel.Enabled = false;

            DateTime nowTime = DateTime.Now;
            // OpenWrite creates the file in the startup folder or opens an existing one of the
            // same second-resolution name.
            logFile = File.OpenWrite(Application.StartupPath + "\\logfile." + nowTime.Year.ToString() + "_" + nowTime.Month.ToString() + "_" + nowTime.Day.ToString() + " - " + nowTime.Hour.ToString() + "_" + nowTime.Minute.ToString() + "_" + nowTime.Second.ToString() + ".txt");

            byte[] initialClassBallCoords = System.Text.Encoding.ASCII.GetBytes("Begin LogFile\r\nClass ball started at: " + classBallCenter.ToString() + "\r\nClass ball radius was: " + classBallRadius + "\r\n");
            logFile.Write(initialClassBallCoords, 0, initialClassBallCoords.Length);

            // The poll starts only after the log file is open and its header written, because
            // addVote writes to that file.
            _Poll.StartPoll();
            buttonStop.Enabled = true;
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            buttonStop.Enabled = false;

            // The poll is ended before the end line is written and the file closed.
            _Poll.EndPoll();
            byte[] endLog = System.Text.Encoding.ASCII.GetBytes("End LogFile\r\n");
            logFile.Write(endLog, 0, endLog.Length);
            logFile.Close();

            currentChannel.Enabled = true;
            buttonChannel.Enabled = true;
            buttonStart.Enabled = true;
        }

        private void buttonChannel_Click(object sender, EventArgs e)
        {
            // Non-integer text is not assigned, and the following showChannel puts the current
            // channel back in the box.
            if (IsInteger(currentChannel.Text))
                _Poll.Channel[0] = currentChannel.Text;

            showChannel();
        }

        private void responseHandler(String receiverId, String deviceID, String responseValue)
        {
            // Only integer responses are logged or counted; any other response is dropped here.
            if (IsInteger(responseValue))
                addVote(deviceID + ": " + responseValue);
        }

        /// <summary>
        /// True for text Convert.ToInt32 can parse, so values outside the Int32 range count as not
        /// integers.
        /// </summary>
        public bool IsInteger(string value)
        {
            try
            {
                Convert.ToInt32(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing while polling stops first, so the log gets its end line and is closed.
            if (buttonStop.Enabled)
                buttonStop_Click(sender, e);
            // Runs on every close, after any open poll has been stopped and its log finished.
            _Poll.Shutdown();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Initializing the target
            manuallyMoveBall = false;
            // targetCenter and targetRadius must be set before randomPlace, which reads both.
            targetCenter = new Point(panel1.Width / 2, panel1.Height / 2);
            targetRadius = 50;
            targetMissedBrush = new SolidBrush(Color.White);
            // The 10x10 gradient rectangle is smaller than the target, so the white-to-black
            // gradient repeats as stripes across it.
            targetAlmostBrush = new LinearGradientBrush(new Rectangle(0, 0, 10, 10), Color.White, Color.Black, 90.0f);
            targetHitBrush = new SolidBrush(Color.Red);

            // Initializing the class ball
            classBallCenter = randomPlace();
            classBallRadius = 10;
            // The random start can lie outside panel1, so it is clamped at once.
            fixClassBall();
            classBallBrush = new SolidBrush(Color.BlueViolet);
        }

        private Point randomPlace()
        {
            Random r = new Random();
            int targetDiameter = targetRadius * 2;

            int quadrant1 = r.Next(0, 2);
            int quadrant2 = r.Next(0, 2);

            // The offset is from the target center in a random direction on each axis and can
            // reach past the panel; with a 600-wide panel and center 300 it ranges from -499 to
            // +499, so callers clamp the point afterwards.
            int initialX = r.Next(panel1.Width - targetDiameter);
            if (quadrant1 < 1)
                initialX = targetCenter.X - initialX;
            else
                initialX = targetCenter.X + initialX;

            int initialY = r.Next(panel1.Height - targetDiameter);
            if (quadrant2 < 1)
                initialY = targetCenter.Y - initialY;
            else
                initialY = targetCenter.Y + initialY;

            return new Point(initialX, initialY);
        }

        private void fixClassBall()
        {
            // Keeps the whole ball inside panel1; with width 600 and radius 10, X ends up between
            // 10 and 589.
            if ((classBallCenter.X - classBallRadius) < 0)
                classBallCenter.X = classBallRadius;
            if ((classBallCenter.X + classBallRadius) >= panel1.Width)
                classBallCenter.X = panel1.Width - 1 - classBallRadius;

            if ((classBallCenter.Y - classBallRadius) < 0)
                classBallCenter.Y = classBallRadius;
            if ((classBallCenter.Y + classBallRadius) >= panel1.Height)
                classBallCenter.Y = panel1.Height - 1 - classBallRadius;
        }

        private void buttonMoveBall_Click(object sender, EventArgs e)
        {
            classBallCenter = randomPlace();
            fixClassBall();
            panel1.Refresh();
        }

        // Returns 0 if the class ball was outside the target.
        // Returns 1 if the class ball was in both, but not within the target. (aka almost)
        // Returns 2 if the class ball was completely contained in the target.
        private int isInTarget()
        {
            // With radii 10 and 50, a center distance above 60 gives 0, below 40 gives 2, and 40
            // to 60 leaves the overlap value 1.
            int retVal = 1;
            double dist = Math.Sqrt(Math.Pow(classBallCenter.X - targetCenter.X, 2) + Math.Pow(classBallCenter.Y - targetCenter.Y, 2));

            if (dist > classBallRadius + targetRadius)
                retVal = 0;

            if (dist < Math.Abs(classBallRadius - targetRadius))
                retVal = 2;

            return retVal;
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Brush targetUsedBrush;

            switch (isInTarget())
            {
                case 0:
                    targetUsedBrush = targetMissedBrush;
                    break;
                case 1:
                    targetUsedBrush = targetAlmostBrush;
                    break;
                // Covers 2, the ball fully inside the target.
                default:
                    targetUsedBrush = targetHitBrush;
                    break;
            }

            e.Graphics.FillEllipse(targetUsedBrush, targetCenter.X - targetRadius, targetCenter.Y - targetRadius, targetRadius * 2, targetRadius * 2);
            e.Graphics.DrawEllipse(Pens.Black, targetCenter.X - targetRadius, targetCenter.Y - targetRadius, targetRadius * 2, targetRadius * 2);

            e.Graphics.FillEllipse(classBallBrush, classBallCenter.X - classBallRadius, classBallCenter.Y - classBallRadius, classBallRadius * 2, classBallRadius * 2);
            e.Graphics.DrawEllipse(Pens.Black, classBallCenter.X - classBallRadius, classBallCenter.Y - classBallRadius, classBallRadius * 2, classBallRadius * 2);
        }

        private bool isInBall(Point p)
        {
            bool retVal = false;
            // Points on the edge count as inside, since only a distance above the radius is
            // rejected.
            double dist = Math.Sqrt(Math.Pow(classBallCenter.X - p.X, 2) + Math.Pow(classBallCenter.Y - p.Y, 2));

            if (dist > classBallRadius)
                retVal = false;
            else
                retVal = true;

            return retVal;
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // A press outside the ball starts no drag.
            if (isInBall(e.Location))
            {
                manuallyMoveBall = true;
                mmbX = e.X;
                mmbY = e.Y;
            }
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (manuallyMoveBall)
            {
                // Refresh repaints the whole form, panel1 included, after each step.
                classBallCenter.X += e.X - mmbX;
                mmbX = e.X;

                classBallCenter.Y += e.Y - mmbY;
                mmbY = e.Y;

                Refresh();
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            manuallyMoveBall = false;
        }
    }
}
