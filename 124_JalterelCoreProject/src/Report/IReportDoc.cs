#region

using System;
using System.ComponentModel;
using System.Xml.Serialization;

#endregion

namespace Jalterel.Core.Project.Report
{
	/// <summary>
	/// Report template serialized as the TEMPLATE root element.
	/// </summary>
	[XmlRoot("TEMPLATE")]
	public interface IReportDoc
	{
		[XmlAttribute("Name")]
		[DefaultValue("")]
		string Name { get; set; }

		[XmlAttribute("Desc")]
		[DefaultValue("")]
		string Description { get; set; }

		[XmlIgnore]
		bool IncludbrimeRel { get; set; }

		/// <summary>
		/// Serialized string form of IncludbrimeRel, with default "0"; the bool property is ignored
		/// by XML and must stay consistent with this string.
		/// </summary>
		[XmlAttribute("IncludbrimeRel")]
        [DefaultValue("0")]
		string XmlIncludbrimeRel { get; set; }

		[XmlIgnore]
		bool IncludeImagesProperty { get; set; }

        [XmlAttribute("IncludeImages")]
        [DefaultValue("0")]
		string XmlIncludeImages { get; set; }

        [XmlAttribute("ImagesTemplate")]
        [DefaultValue("")]
		string ImagesTemplate { get; set; }

        [XmlAttribute("IncludeImagesWhenPackaged")]
        [DefaultValue("")]
		string IncludeImagesWhenPackaged { get; set; }

		/// <summary>
		/// Derived from IncludeImagesWhenPackaged and never serialized.
		/// </summary>
		[XmlIgnore]
		bool ImagesIncludedWhenPackaged { get; }

		[XmlIgnore]
		bool IncludeLandscape { get; set; }

        [XmlAttribute("IncludeLandscape")]
        [DefaultValue("0")]
		string XmlIncludeLandscape { get; set; }

		[XmlAttribute("version")]
        [DefaultValue(0)]
		int Version { get; set; }

        /// <summary>
        /// Serialized string form of LastModified, which the serializer ignores; default is empty.
        /// </summary>
        [XmlAttribute("LastModified")]
        [DefaultValue("")]
		string XmlLastModified { get; set; }

		[XmlIgnore]
		DateTime LastModified { get; set; }

		/// <summary>
		/// Notes held as MultiLangString and read and written only through these methods.
		/// </summary>
		MultiLangString GetNotes();
		bool IncludeImages();
		void SetNotes(MultiLangString notes);

		string ToXmlString();
	}

	/// <summary>
	/// This delegate is called when a new section must be added/inserted.
	/// </summary>
	public delegate void SearchingNewSectionEventHandler(object sender, SearchingNewSectionEventArgs e);
}
