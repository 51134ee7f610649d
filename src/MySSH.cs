using Tamir.SharpSsh.jsch;
using Tamir.SharpSsh;
using System.Collections;

namespace EvneTro
{
    public class MySSH : SshExec
    {
        public int MyTimeOut = 5000;
        public MySSH(string host, string user)
            : base (host,user)
        {
        }
        protected override void ConnectSession(int tcpPort)
        {
            m_session = m_jsch.getSession(m_user, m_host, tcpPort);
            if (Password != null) m_session.setUserInfo(new Tamir.SharpSsh.SshBase.KeyboardInteractiveUserInfo(Password));
            Hashtable hash = new Hashtable();
            hash.Add("StrictHostKeyChecking", "no");
            m_session.setConfig(hash);
            m_session.setTimeout(MyTimeOut);
            m_session.connect();
        }
    }
}
