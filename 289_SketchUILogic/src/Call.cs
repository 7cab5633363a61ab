/*
 * Records a method together with copies of its arguments, so the call can be replayed later
 * through reflection, and saves or restores that record as XML. The constructors deep-copy
 * arguments by a BinaryFormatter round trip, so later changes to the caller's objects don't reach
 * the stored call. ToXml writes the whole serialized Call as Base64 text inside a Bytes child
 * element. FromXml reads that text back, then gives the host from the supplied Hookups to any
 * document arguments. Invoke needs both Info and Args to be set.
 */
using System;
using System.Linq;
using System.Reflection;
using Sketch.Interface;
using System.Xml;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Sketch.Busi;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// Needed because ToXml passes the whole Call, with its Info and Args, to BinaryFormatter.
    /// </summary>
    [Serializable]
    public class Call
    {
        public Call()
        {
        }

        /// <summary>
        /// Args holds copies, not the caller's objects; a null args leaves Args null, and Invoke
        /// then returns null without calling anything.
        /// </summary>
        public Call(MethodBase method, object[] args)
        {
            Info = method;
            if (args != null)
            {
                Args = (object[])DeepCopy(args);
            }
        }

        public Call(Call src)
        {
            Info = src.Info;
            if (src.Args != null)
            {
                Args = (object[])DeepCopy(src.Args);
            }
        }

        /// <summary>
        /// Serializes the object into memory and reads it back, giving a graph that shares no
        /// references with the source; BinaryFormatter throws if any object in the graph is not
        /// serializable.
        /// </summary>
        protected object DeepCopy(object other)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, other);
                // Rewinds the stream so Deserialize starts at the bytes just written.
                ms.Position = 0;
                return formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// No constructor here sets Host; it stays null until assigned.
        /// </summary>
        public IHost Host { get; set; }

        public MethodBase Info { get; set; }

        public object[] Args { get; set; }

        /// <summary>
        /// Returns the invoked method's return value, using owner as the target instance. Info and
        /// Args must both be set, so a parameterless method still needs Args to be an empty array;
        /// otherwise nothing is invoked and null is returned.
        /// </summary>
        public object Invoke(object owner)
        {
            if (Info != null && Args != null)
            {
                return Info.Invoke(owner, Args);
            }

            return null;
        }

        /// <summary>
        /// Expects the call element written by ToXml and reads only its Bytes child; the value
        /// attribute is ignored. Returns null when there is no Bytes child.
        /// </summary>
        public static Call FromXml(XmlElement elem, Hookups hooks)
        {
            XmlNode bytesNode = elem.SelectSingleNode("Bytes");
            if (bytesNode != null)
            {
                // get the raw text/bytes
                string text = bytesNode.InnerText;
                byte[] arr = Convert.FromBase64String(text);
                Call call = (Deserialize(arr) as Call);
                HookupIHost(call, hooks);
                return call;
            }

            return null;
        }

        // Used to hook up the IHost interface after deserialization for private templates
        private static void HookupIHost(Call c, Hookups hooks)
        {
            // Nothing to reconnect without arguments or hookups.
            if (c.Args == null || hooks == null) return;

            foreach (object arg in c.Args)
            {
                if (arg == null) continue;

                // Matches on the full runtime type name, so only objects of exactly these types
                // are reconnected, not subclasses.
                if (arg.GetType().FullName == "Sketch.Busi.WrapDocument")
                {
                    WrapDocument wdoc = (arg as WrapDocument);
                    // The host now sits on the document's ObjectsManager; the state variables are
                    // fixed on that manager (and come with the host), so hooks.State has nothing to re-set.
                    if (hooks.Host != null)
                        wdoc.SktDoc.Manager.ConnectHost(hooks.Host);
                }

                else if (arg.GetType().FullName == "Sketch.Busi.Document")
                {
                    Document sdoc = (arg as Document);
                    if (hooks.Host != null)
                        sdoc.Manager.ConnectHost(hooks.Host);
                }
            }
        }

        /// <summary>
        /// Returns null when there is no method to record. The value attribute holds only the
        /// readable signature; the Bytes child carries the full state that FromXml needs.
        /// </summary>
        public virtual XmlElement ToXml(XmlDocument doc)
        {
            if (Info == null) return null;

            XmlElement elemMethod = doc.CreateElement("call");

            // set attribute value
            elemMethod.SetAttribute("value", Info.ToString());

            XmlElement elemBytes = doc.CreateElement("Bytes");
            // Serializes this whole object, including Info, Args and any fields a subclass adds.
            byte[] arr = Serialize(this);
            string text = Convert.ToBase64String(arr);
            elemBytes.InnerText = text;
            elemMethod.AppendChild(elemBytes);
            return elemMethod;
        }

        /// <summary>
        /// Returns null for null input; ToArray copies everything written to the stream, whatever
        /// its position.
        /// </summary>
        public static byte[] Serialize(object obj)
        {
            if (obj == null) return null;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                ms.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads one object graph from the start of the buffer; the caller casts the result.
        /// </summary>
        public static object Deserialize(byte[] bytes)
        {
            object o = null;
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                o = formatter.Deserialize(ms);
            }

            return o;
        }
    }
}
