/*
 * Keeps one object of type T as XML in a file whose path is built from a folder and a file name.
 * Load returns a new default T when the file is missing and otherwise deserializes it. Save
 * overwrites the file with the serialized object.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Shared.Interfaces;

namespace Shared.Data
{
    public class XmlSerializationStorage<T> : ISerializationStorage<T> where T : new()
    {
        private string StoragePath { get; set; }

        public XmlSerializationStorage(string location, string file)
        {
            StoragePath = Path.Combine(location, file);
        }

        public T Load()
        {
            var data = new T();
            var serialized = new XmlSerializer(typeof(T));
            if (File.Exists(StoragePath))
            {
                using (var reader = XmlReader.Create(StoragePath))
                {
                    data = (T)serialized.Deserialize(reader);
                }
            }

            return data;
        }

        public void Save(T data)
        {
            var serialized = new XmlSerializer(typeof(T));
            // StreamWriter creates or truncates the file, but the folder must already exist.
            using (var writer = new StreamWriter(StoragePath))
            {
                serialized.Serialize(writer, data);
            }
        }
    }
}
