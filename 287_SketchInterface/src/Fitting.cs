/*
 * Represents one fitting as an XML element named FITTING with two attributes, fittingType and
 * numFittings. ToStringXML writes that element by hand, and LoadXML reads it back through
 * XmlSerializer. The copy constructor and CopyTo copy both values, a string and an int, so a copy
 * shares no mutable state with its source.
 */
using System;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable RCS1139 // Add summary element to documentation comment.
#pragma warning disable SA1615 // Element return value should be documented.
#pragma warning disable SA1623 // Property summary documentation should match accessors.
#pragma warning disable SA1600 // Elements should be documented.
#pragma warning disable SA1602 // Enumeration items should be documented.
#pragma warning disable SA1629 // Documentation text should end with a period.
#pragma warning disable SA1200 // Using directive should appear within a namespace declaration
#pragma warning disable RCS1080 // Use 'Count/Length' property instead of 'Any' method.

namespace Sketch.Interface
{
    [Serializable]
    [XmlRoot("FITTING")]
    [XmlType("FITTING")]
    public class Fitting
    {
        public Fitting()
        {
        }

        /// <summary>
        /// Copies both properties from peer; a null peer throws NullReferenceException.
        /// </summary>
        public Fitting(Fitting peer)
        {
            FittingType = peer.FittingType;
            NumFittings = peer.NumFittings;
        }

        [XmlAttribute("fittingType")]
        public string FittingType { get; set; }

        [XmlAttribute("numFittings")]
        public int NumFittings { get; set; }

        /// <summary>
        /// Builds the XML by hand, escaping FittingType so that LoadXML can read the text back.
        /// </summary>
        public string ToStringXML()
        {
            return string.Format($"<FITTING fittingType=\"{SecurityElement.Escape(FittingType)}\" numFittings=\"{NumFittings}\" />");
        }

        /// <summary>
        /// Returns null for a null or empty string. Any other text goes to XmlSerializer, whose
        /// exceptions on malformed XML are not caught here, unlike in Fittings.Load.
        /// </summary>
        public static Fitting LoadXML(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            using (var sr = new StringReader(xml))
            {
                var sfitting = new XmlSerializer(typeof(Fitting));
                var fitting = sfitting.Deserialize(sr) as Fitting;

                return fitting;
            }
        }

        /// <summary>
        /// Overwrites both values on an existing destination instead of creating a new object.
        /// </summary>
        public void CopyTo(Fitting destination)
        {
            destination.FittingType = FittingType;
            destination.NumFittings = NumFittings;
        }
    }
}
