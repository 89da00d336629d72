using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Torvotor.Utils
{
    /// <summary>
    /// Keeps objects in PlayerPrefs as XML.
    /// </summary>
    public static class SerializationExtensions
    {
        public static void SaveToPlayerPrefs(this object obj, string key)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                PlayerPrefs.SetString(key, writer.ToString());
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Null when nothing was saved under the key.
        /// </summary>
        public static T LoadFromPlayerPrefs<T>(string key) where T : class
        {
            if (!PlayerPrefs.HasKey(key))
                return null;
            using (StringReader reader = new StringReader(PlayerPrefs.GetString(key)))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
