using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace EvneTro
{
    /// <summary>
    /// One part of a multipart/form-data body: its header block, then Data, then a CRLF.
    /// </summary>
    public abstract class MimePart
    {
        private NameValueCollection _headers = new NameValueCollection();
        private byte[] _header;

        public NameValueCollection Headers
        {
            get { return _headers; }
        }

        public byte[] Header
        {
            get { return _header; }
        }

        public abstract Stream Data { get; }

        /// <summary>
        /// Builds the boundary line and the headers; returns the whole length of the part,
        /// trailing CRLF included.
        /// </summary>
        public long GenerateHeaderFooterData(string boundary)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("--").Append(boundary).Append("\r\n");
            foreach (string key in _headers.AllKeys)
                sb.Append(key).Append(": ").Append(_headers[key]).Append("\r\n");
            sb.Append("\r\n");
            _header = Encoding.UTF8.GetBytes(sb.ToString());

            return _header.Length + Data.Length + 2;
        }
    }
}
