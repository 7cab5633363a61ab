/*
 * Holds a list of Fitting objects that round-trips through an XML string. ToStringXML wraps each
 * item's FITTING element in one FITTINGS element, and Load parses such text back with
 * XmlSerializer. Assign, CopyTo and the copy constructor all build a new Fitting for every source
 * item, so two lists never share Fitting instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

#pragma warning disable RCS1139 // Add summary element to documentation comment.
#pragma warning disable SA1623 // Property summary documentation should match accessors.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.
#pragma warning disable SA1629 // Documentation text should end with a period.
#pragma warning disable SA1200 // Using directive should appear within a namespace declaration
#pragma warning disable RCS1080 // Use 'Count/Length' property instead of 'Any' method.

namespace Sketch.Interface
{
    [Serializable]
    [XmlRoot("FITTINGS")]
    public class Fittings : List<Fitting>
    {
        public Fittings()
        {
        }

        /// <summary>
        /// The base constructor first fills the list with peer's own Fitting references. Assign
        /// then clears them and adds fresh copies, so the result holds copies rather than shared
        /// items.
        /// </summary>
        public Fittings(Fittings peer)
            : base(peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// Empties this list before adding a new Fitting for each item of peer, keeping peer's
        /// order.
        /// </summary>
        public void Assign(Fittings peer)
        {
            if (Count != 0)
            {
                Clear();
            }

            foreach (var fitting in peer)
            {
                Add(new Fitting(fitting));
            }
        }

        public string ToStringXML()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<FITTINGS>");

            foreach (var fitting in this)
            {
                sb.Append(fitting.ToStringXML());
            }

            sb.Append("</FITTINGS>");

            return sb.ToString();
        }

        /// <summary>
        /// Never returns null. Null or empty text, text that is "-1" after NUL characters are
        /// removed and whitespace is trimmed, and text the serializer fails to parse all give an
        /// empty list. For example, -1 padded with spaces and NUL characters yields an empty list.
        /// </summary>
        public static Fittings Load(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return new Fittings();
            }

            string trimXML = xml.Replace("\0", "");
            trimXML = trimXML.Trim();

            if (string.Compare("-1", trimXML) == 0)
            {
                return new Fittings();
            }

            using (var sr = new StringReader(trimXML))
            {
                var sfittings = new XmlSerializer(typeof(Fittings));
                Fittings fittings = null;

                try
                {
                    fittings = sfittings.Deserialize(sr) as Fittings;
                }
                catch
                {
                }

                return fittings ?? new Fittings();
            }
        }

        public void CopyTo(Fittings dest)
        {
            dest.Clear();

            foreach (var f in this)
            {
                var fitting = new Fitting(f);
                dest.Add(fitting);
            }
        }
    }
}
