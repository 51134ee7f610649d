using System.IO;

namespace EvneTro
{
    /// <summary>
    /// A local file to post as a form field; the file is opened when Data is first read.
    /// </summary>
    public class UploadFile
    {
        private readonly string _path;
        private Stream _data;

        public UploadFile(string path, string fieldName, string contentType)
        {
            _path = path;
            FieldName = fieldName;
            FileName = Path.GetFileName(path);
            ContentType = contentType;
        }

        public string FieldName { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }

        public Stream Data
        {
            get
            {
                if (_data == null)
                    _data = File.OpenRead(_path);
                return _data;
            }
        }
    }
}
