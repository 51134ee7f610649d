using System;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

namespace EvneTro
{
    class ExWebClient : WebClient
    {
        public string ContentType { get; set; }
        public string Referer { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {


            WebRequest request = base.GetWebRequest(address);

            if (request is HttpWebRequest)
            {
                (request as HttpWebRequest).KeepAlive = true;
                (request as HttpWebRequest).Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                (request as HttpWebRequest).Headers.Add("Accept-Encoding", "gzip, deflate");
                (request as HttpWebRequest).AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                (request as HttpWebRequest).Headers.Add("Accept-Language", "it-IT,en-US;q=0.9,fr-FR;q=0.7,en;q=0.6,es-UY;q=0.4,es-PE;q=0.3,it;q=0.1");
                (request as HttpWebRequest).UserAgent = "Mozilla/5.0 (Windows NT 6.3; WOW64; rv:40.0) Gecko/20100101 Firefox/39.0";
                if (!string.IsNullOrEmpty(Referer))
                    (request as HttpWebRequest).Referer = Referer;

                if (!string.IsNullOrEmpty(ContentType))
                    (request as HttpWebRequest).ContentType = ContentType;
            }


            return request;
        }
    }
}
