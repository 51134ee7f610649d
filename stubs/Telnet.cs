// Stand-in for the Telnet library (TelnetConnection) that no registry serves: a small telnet
// client over TCP that refuses every option the server asks for.
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Telnet
{
    public class TelnetConnection
    {
        private const byte IAC = 255, DONT = 254, DO = 253, WONT = 252, WILL = 251;
        private readonly TcpClient tcp;
        private readonly int timeOutMs;

        public TelnetConnection(string host, int port, int timeOutMs)
        {
            tcp = new TcpClient(host, port);
            this.timeOutMs = timeOutMs > 0 ? timeOutMs : 100;
        }

        /// <summary>Answers the login and password prompts; returns all the router printed.
        /// Each prompt may take up to ten times loginTimeOutMs to come.</summary>
        public string Login(string username, string password, int loginTimeOutMs, out bool wrongAccount)
        {
            string output = ReadUntil(s => s.TrimEnd().EndsWith(":"), loginTimeOutMs * 10);
            WriteLine(username);
            output += ReadUntil(s => s.TrimEnd().EndsWith(":"), loginTimeOutMs * 10);
            WriteLine(password);
            string answer = ReadUntil(s => IsPrompt(s) || s.IndexOf("incorrect", StringComparison.OrdinalIgnoreCase) >= 0,
                                      loginTimeOutMs * 10);
            wrongAccount = !IsPrompt(answer);
            return output + answer;
        }

        private static bool IsPrompt(string s)
        {
            s = s.TrimEnd();
            return s.EndsWith("#") || s.EndsWith("$") || s.EndsWith(">");
        }

        public void WriteLine(string cmd)
        {
            byte[] buf = Encoding.ASCII.GetBytes(cmd + "\n");
            tcp.GetStream().Write(buf, 0, buf.Length);
        }

        /// <summary>What has arrived, waiting up to the time-out for the first bytes.</summary>
        public string Read()
        {
            return ReadUntil(s => false, timeOutMs);
        }

        private string ReadUntil(Func<string, bool> done, int ms)
        {
            StringBuilder sb = new StringBuilder();
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end && !done(sb.ToString()))
            {
                if (tcp.Available > 0)
                    ParseTelnet(sb);
                else
                    Thread.Sleep(20);
            }
            return sb.ToString();
        }

        private void ParseTelnet(StringBuilder sb)
        {
            NetworkStream stream = tcp.GetStream();
            while (tcp.Available > 0)
            {
                int input = stream.ReadByte();
                if (input != IAC)
                {
                    sb.Append((char)input);
                    continue;
                }
                int verb = stream.ReadByte();
                if (verb == IAC)
                    sb.Append((char)verb);
                else if (verb == DO || verb == DONT || verb == WILL || verb == WONT)
                {
                    int option = stream.ReadByte();
                    byte reply = (byte)(verb == DO ? WONT : verb == WILL ? DONT : verb);
                    if (verb == DO || verb == WILL)
                        stream.Write(new byte[] { IAC, reply, (byte)option }, 0, 3);
                }
            }
        }
    }
}
