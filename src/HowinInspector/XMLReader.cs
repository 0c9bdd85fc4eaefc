using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace HowinInspector
{
    /// <summary>
    /// Reads and writes a T as an XML file: in the editor the file dir/fileName, in a game a text asset under
    /// Resources (its path taken without the ".xml").
    /// </summary>
    public class XMLReader<T> where T : class
    {
        readonly string path;

        public XMLReader(string dir, string fileName)
        {
            path = Path.Combine(dir, fileName);
        }

        public T ImportXMLDataInEditorMode()
        {
            if (!File.Exists(path))
                return null;
            using (FileStream stream = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public void ExportXMLDataInEditorMode(T data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                new XmlSerializer(typeof(T)).Serialize(stream, data);
        }

        /// <summary>
        /// The T in the Resources text asset at path, or null when there is none.
        /// </summary>
        public static T ImportXMLDataInPlayingMode(string path)
        {
            TextAsset asset = Resources.Load<TextAsset>(path.EndsWith(".xml") ? path.Substring(0, path.Length - 4) : path);
            if (asset == null)
                return null;
            using (StringReader reader = new StringReader(asset.text))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
