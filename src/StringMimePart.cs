using System.Web;
using System.Net.Mail;
using System.Net.Mime;
using System.IO;
using System.Text;

namespace EvneTro
{
    public class StringMimePart : MimePart
    {
        private Stream _data;
        public string StringData
        {
            set { _data = new MemoryStream(Encoding.UTF8.GetBytes(value)); }
        }

        public override Stream Data
        {
            get { return _data; }
        }
    }
}
