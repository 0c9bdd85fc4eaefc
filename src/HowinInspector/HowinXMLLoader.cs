using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace HowinInspector
{
    /// <summary>
    /// Loads and saves lists of records as XML files (HowinXMLListInfo): a path under Resources (a text asset the game
    /// loads; the editor saves it into Assets/Resources), or else under the game's data folder.
    /// </summary>
    public class HowinXMLLoader
    {
        public static readonly HowinXMLLoader instance = new HowinXMLLoader();

        /// <summary>
        /// The records of the list at path; none when there is no such file.
        /// </summary>
        public T[] Load<T>(string path, bool isResources)
        {
            string xml;
            if (isResources)
            {
                TextAsset asset = Resources.Load<TextAsset>(path);
                xml = asset != null ? asset.text : null;
            }
            else
                xml = File.Exists(FilePath(path, false)) ? File.ReadAllText(FilePath(path, false)) : null;
            if (xml == null)
                return new T[0];
            using (StringReader reader = new StringReader(xml))
                return ((HowinXMLListInfo<T>)new XmlSerializer(typeof(HowinXMLListInfo<T>)).Deserialize(reader)).Items ?? new T[0];
        }

        public void Save<T>(HowinXMLListInfo<T> info, string path, bool isResources)
        {
            string file = FilePath(path, isResources);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream stream = File.Create(file))
                new XmlSerializer(typeof(HowinXMLListInfo<T>)).Serialize(stream, info);
        }

        static string FilePath(string path, bool isResources)
        {
            return Path.Combine(isResources ? Path.Combine(Application.dataPath, "Resources") : Application.persistentDataPath, path + ".xml");
        }
    }
}
