// Stand-in for the Tamir.SharpSsh library (SshExec over a jsch-style session) that no registry
// serves. Only the members the configurator calls; the SSH work is handed on to SSH.NET.
using System.Collections;
using Renci.SshNet;
using Tamir.SharpSsh.jsch;

namespace Tamir.SharpSsh.jsch
{
    /// <summary>
    /// Only getPassword here; JSch's UserInfo also has the passphrase, prompt and message methods.
    /// </summary>
    public interface UserInfo
    {
        string getPassword();
    }

    public class JSch
    {
        public Session getSession(string user, string host, int port)
        {
            return new Session(user, host, port);
        }
    }

    public class Session
    {
        private readonly string user;
        private readonly string host;
        private readonly int port;
        private UserInfo userInfo;
        private int timeout;

        internal SshClient Client { get; private set; }

        internal Session(string user, string host, int port)
        {
            this.user = user;
            this.host = host;
            this.port = port;
        }

        public void setUserInfo(UserInfo info)
        {
            userInfo = info;
        }

        /// <summary>Host keys are not checked: the router's key is new to the PC anyway.</summary>
        public void setConfig(Hashtable config)
        {
        }

        public void setTimeout(int ms)
        {
            timeout = ms;
        }

        public void connect()
        {
            string password = userInfo != null ? userInfo.getPassword() : "";
            KeyboardInteractiveAuthenticationMethod keyboard = new KeyboardInteractiveAuthenticationMethod(user);
            keyboard.AuthenticationPrompt += (sender, e) =>
            {
                foreach (var prompt in e.Prompts)
                    prompt.Response = password;
            };
            ConnectionInfo info = new ConnectionInfo(host, port, user,
                new PasswordAuthenticationMethod(user, password), keyboard);
            if (timeout > 0)
                info.Timeout = System.TimeSpan.FromMilliseconds(timeout);
            Client = new SshClient(info);
            Client.Connect();
        }

        public void disconnect()
        {
            if (Client != null)
                Client.Dispose();
        }
    }
}

namespace Tamir.SharpSsh
{
    public abstract class SshBase
    {
        protected JSch m_jsch = new JSch();
        protected jsch.Session m_session;
        protected string m_host;
        protected string m_user;

        public string Password { get; set; }

        protected SshBase(string host, string user)
        {
            m_host = host;
            m_user = user;
        }

        public void Connect()
        {
            ConnectSession(22);
        }

        protected virtual void ConnectSession(int tcpPort)
        {
            m_session = m_jsch.getSession(m_user, m_host, tcpPort);
            m_session.setUserInfo(new KeyboardInteractiveUserInfo(Password));
            m_session.connect();
        }

        public void Close()
        {
            m_session.disconnect();
        }

        public class KeyboardInteractiveUserInfo : UserInfo
        {
            private readonly string password;

            public KeyboardInteractiveUserInfo(string password)
            {
                this.password = password;
            }

            public string getPassword()
            {
                return password;
            }
        }
    }

    public class SshExec : SshBase
    {
        public SshExec(string host, string user) : base(host, user)
        {
        }

        /// <summary>Runs one command; returns what it printed, output and errors.</summary>
        public string RunCommand(string command)
        {
            using (SshCommand cmd = m_session.Client.RunCommand(command))
                return cmd.Result + cmd.Error;
        }
    }
}
