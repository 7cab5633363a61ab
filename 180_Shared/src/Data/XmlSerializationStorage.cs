/*
 * Stores one object of type T as XML in a single file and loads or saves it whole.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Shared.Interfaces;

namespace Shared.Data
{
    public class XmlSerializationStorage<T> : ISerializationStorage<T> where T : new()
    {
        private string StoragePath { get; set; }

        public XmlSerializationStorage(string location, string file)
        {
            StoragePath = System.IO.Path.Combine(location, file);
        }

        public T Load()
        {
            // A missing file yields a freshly constructed T rather than an error.
            T data = new T();
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            if (File.Exists(StoragePath))
            {
                using (XmlReader reader = XmlReader.Create(StoragePath))
                {
                    data = (T)serializer.Deserialize(reader);
                }
            }

            return data;
        }

        public void Save(T data)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // The file is created, or overwritten, on every save.
            using (StreamWriter writer = new StreamWriter(StoragePath))
            {
                serializer.Serialize(writer, data);
            }
        }
    }
}
