// Stand-in for the RC_API_dotNet SDK of a clicker (audience-response) receiver, which is a device
// and is not rebuilt here. It checks no licence. It has one receiver, and each line of standard
// input, "<device id> <value>", read while a poll is open, is raised as a keypad response.
using System;
using System.Threading;

namespace RC_API_dotNet
{
    public class Poll
    {
        public delegate void ResponseEventHandler(String receiverId, String deviceID, String responseValue);

        public event ResponseEventHandler Response;

        /// <summary>
        /// The channel of each receiver, by index.
        /// </summary>
        public String[] Channel = { "41" };

        private volatile bool polling;
        private Thread reader;

        public Poll(String institution, String licenseKey)
        {
        }

        public int ReceiverCount
        {
            get { return Channel.Length; }
        }

        public void StartPoll()
        {
            polling = true;
            if (reader == null || !reader.IsAlive)
            {
                reader = new Thread(readResponses);
                reader.IsBackground = true;
                reader.Start();
            }
        }

        public void EndPoll()
        {
            polling = false;
        }

        public void Shutdown()
        {
            EndPoll();
        }

        private void readResponses()
        {
            String line;
            while ((line = Console.In.ReadLine()) != null)
            {
                String[] parts = line.Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                ResponseEventHandler handler = Response;
                // Lines read while no poll is open are dropped.
                if (polling && parts.Length == 2 && handler != null)
                    handler("0", parts[0], parts[1].Trim());
            }
        }
    }
}
