using System.Web;
using System.Net.Mail;
using System.Net.Mime;
using System.IO;

namespace EvneTro
{
    public class StreamMimePart : MimePart
    {
        private Stream _data;
        public void SetStream(Stream stream)
        {
            _data = stream;
        }

        public override Stream Data
        {
            get { return _data; }
        }
    }
}
