/*
 * Supplies SharpZipLib with stream content through IStaticDataSource, either a stream passed to
 * SetStream or a UTF-8 copy of an XML file; GetSource returns that same stored stream.
 */
using System.Text;
using System.Xml.Linq;
using System.IO;// MemoryStream
using ICSharpCode.SharpZipLib.Zip;

namespace LANTEBEX.RibbonEditor
{
    public class CustomStaticDataSource : IStaticDataSource
    {

        Stream _stream;

        /// <summary>
        /// Empty until SetStream gives the content.
        /// </summary>
        public CustomStaticDataSource()
        {
        }

        public CustomStaticDataSource(string Path)
        {

            byte[] buffer = Encoding.UTF8.GetBytes(XDocument.Load(Path).ToString());
            Stream ms = new MemoryStream();
            ms.Write(buffer, 0, buffer.Length);
            SetStream(ms);


        }

        #region IStaticDataSource Members

        public Stream GetSource()
        {


            return _stream;
        }

        public void SetStream(Stream inputStream)
        {
            _stream = inputStream;

            // Rewinds so readers start at the beginning, since the path constructor has just
            // written its buffer and left the position at the end.
            _stream.Position = 0;
        }

        #endregion
    }
}
