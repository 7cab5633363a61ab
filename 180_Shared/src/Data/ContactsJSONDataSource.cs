/*
 * Keeps contacts in memory as a dictionary keyed by quick code. The dictionary is loaded from a
 * JSON file when the object is built, and the whole file is rewritten after each change unless the
 * caller passes flush=false. AddOrUpdate calls Remove and SetDefault with flush=false, so one call
 * writes the file at most once. GetContacts hands out the live dictionary, so edits made through
 * it reach the file only on the next flushed call.
 */
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Shared.Data
{
    public class ContactsJSONDataSource
    {
        private string _filePath;
        private Dictionary<string, ContactJSON> _contacts = new Dictionary<string, ContactJSON>();

        public ContactsJSONDataSource(string filePath)
        {
            _filePath = filePath;
            Read();
        }

        /// <summary>
        /// A missing file leaves the empty dictionary from the field initializer. Bad JSON is
        /// logged rather than thrown, but errors from File.ReadAllText are outside the try and
        /// propagate.
        /// </summary>
        private void Read()
        {
            if (File.Exists(_filePath))
            {
                string json = File.ReadAllText(_filePath);
                try
                {
                    _contacts = JsonConvert.DeserializeObject<Dictionary<string, ContactJSON>>(json);
                }
                catch (Exception ex)
                {
                    var _logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                    _logger.LogException(ex);
                }
            }
            // Deserializing the JSON text "null" yields null, so this keeps _contacts non-null for
            // every other member.
            _contacts = _contacts ?? new Dictionary<string, ContactJSON>();
        }

        private void Write()
        {
            string json = JsonConvert.SerializeObject(_contacts);
            File.WriteAllText(_filePath, json);
        }


        private void CheckFlush(bool flush)
        {
            if(flush)
            {
                Write();
            }
        }


        /// <summary>
        /// An existing key is removed first because Dictionary.Add throws on a duplicate key. With
        /// setDefault left true, each added or updated contact becomes the default.
        /// </summary>
        public void AddOrUpdate(string key, ContactJSON contactJSON, bool setDefault=true, bool flush=true)
        {
            if (_contacts.ContainsKey(key))
            {
                Remove(key, false);
            }
            _contacts.Add(key, contactJSON);

            if(setDefault)
            {
                SetDefault(key, false);
            }
            CheckFlush(flush);

        }

        public void Remove(string key, bool flush=true)
        {
            _contacts.Remove(key);
            CheckFlush(flush);
        }

        /// <summary>
        /// Unmarks the first contact found with IsDefault, then marks this key. The indexer throws
        /// KeyNotFoundException if the key is absent.
        /// </summary>
        public void SetDefault(string key, bool flush=true)
        {
            var currentDefault = GetDefaultContactOrNull();
            if(currentDefault != null)
            {
                currentDefault.IsDefault = false;
            }
            _contacts[key].IsDefault = true;

            CheckFlush(flush);
        }

        public Dictionary<string, ContactJSON> GetContacts()
        {
            return _contacts;
        }

        public ContactJSON GetContactOrNull(string key)
        {
            if (_contacts.ContainsKey(key))
             {
                return _contacts[key];
            }
            return null;
        }

        public ContactJSON GetDefaultContactOrNull()
        {
            return _contacts.Values.FirstOrDefault(contact => contact.IsDefault);
        }

        /// <summary>
        /// Returns the key of the first contact marked default in the dictionary's enumeration
        /// order, or null if none is marked.
        /// </summary>
        public string GetDefaultQuickCodeOrNull()
        {
            foreach(var contact in _contacts)
            {
                if(contact.Value.IsDefault)
                {
                    return contact.Key;
                }
            }
            return null;
        }

        public List<string> GetQuickCodes()
        {
            return _contacts.Keys.ToList();
        }

    }
}
