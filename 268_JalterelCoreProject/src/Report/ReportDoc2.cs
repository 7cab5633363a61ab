/*
 * Describes the XML form of a report template and reads it back from text. ReportDoc2 adds
 * margins, orientation, letterhead, font and image settings, flags and a timestamp on top of
 * ReportDoc2Section. ReportDoc2Designer is the same type under a DESIGNER root, so both root names
 * load into one model. ReportDoc2List keeps each token it holds pointed at the owning token
 * through Parent, and ReportDoc2Notes carries free text inside an EXT_NOTES element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using Jalterel.Core.Pricelist;
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.Project.Report
{
	///<summary>
	/// This handles serialization and deserialization of the ReportDoc2 template.
	///</summary>
	[XmlRoot( "TEMPLATE" )]
	public class ReportDoc2 : ReportDoc2Section, IReportDoc
	{
		//================================================================================
		//
		// Public Methods
		//
		//================================================================================

		public static ReportDoc2 FromXmlString(string input)
		{
			// The TEMPLATE root is tried first. Text whose root is DESIGNER does not match it, so
			// the second attempt reads it as ReportDoc2Designer, which inherits every property and
			// can be returned as ReportDoc2.
			ReportDoc2 doc = ReportUtils.TryFromXmlString<ReportDoc2>(input) ??
			                 ReportUtils.TryFromXmlString<ReportDoc2Designer>(input);
			// AfterDeserialize, from the base section type, runs only on a document that loaded;
			// when both attempts fail, null is returned.
			if (doc != null)
				doc.AfterDeserialize();
			return doc;
		}


		//================================================================================
		//
		// Public Properties
		//
		//================================================================================
		#region PageMargins

		[XmlAttribute("RightMargin")]
		[DefaultValue(0)]
		public float RightMargin { get; set; }

		[XmlAttribute("LeftMargin")]
		[DefaultValue(0)]
		public float LeftMargin { get; set; }

		[XmlAttribute("TopMargin")]
		[DefaultValue(0)]
		public float TopMargin { get; set; }

		[XmlAttribute("BottomMargin")]
		[DefaultValue(0)]
		public float BottomMargin { get; set; }

		#endregion

	    private string _orientation;

	    [XmlAttribute("Orientation")]
		[DefaultValue("")]
		public string Orientation
		{
			// Null reads as an empty string; LetterHead, PdfPageEventHelper, FontFileName and the
			// image settings below follow the same pattern.
			get { return _orientation ?? ""; }
			set { _orientation = value; }
		}

	    private string _letterHead;
	    [XmlAttribute( "LetterHead" )]
		[DefaultValue( "" )]
		public string LetterHead
		{
			get { return _letterHead ?? ""; }
			set { _letterHead = value; }
		}
		#region Page event helper stuff

	    private string _pdfPageEventHelper;
	    [XmlAttribute( "PdfPageEventHelper" )]
		[DefaultValue( "" )]
		public string PdfPageEventHelper
		{
			get { return _pdfPageEventHelper ?? ""; }
			set { _pdfPageEventHelper = value; }
		}
		#endregion
		[XmlIgnore]
		public bool IncludbrimeRel { get; set; }

		[XmlAttribute( "IncludbrimeRel" )]
		[DefaultValue( "0" )]
		public string XmlIncludbrimeRel
		{
			get { return IncludbrimeRel ? "1" : "0"; }
			// Lower-casing lets "True" parse; XmlConvert.ToBoolean accepts only true, false, 1 or
			// 0 and throws FormatException for other text.
			set { IncludbrimeRel = XmlConvert.ToBoolean( value.ToLower() ); }
		}

		[XmlIgnore]
		public bool IncludeImagesProperty { get; set; }

		[XmlAttribute( "IncludeImages" )]
		[DefaultValue( "0" )]
		public string XmlIncludeImages
		{
			get { return IncludeImagesProperty ? "1" : "0"; }
			set { IncludeImagesProperty = XmlConvert.ToBoolean( value.ToLower() ); }
		}

		[XmlIgnore]
		public bool IncludeLandscape { get; set; }

		[XmlAttribute( "IncludeLandscape" )]
		[DefaultValue( "0" )]
		public string XmlIncludeLandscape
		{
			get { return IncludeLandscape ? "1" : "0"; }
			set { IncludeLandscape = XmlConvert.ToBoolean( value.ToLower() ); }
		}

		[XmlIgnore]
		public bool IncludeSplitRR { get; set; }

		[XmlAttribute( "IncludeSplitRR" )]
		[DefaultValue( "0" )]
		public string XmlIncludeSplitRR
		{
			get { return IncludeSplitRR ? "1" : "0"; }
			set { IncludeSplitRR = XmlConvert.ToBoolean( value.ToLower() ); }
		}

		[XmlIgnore]
		public bool UIShowActivityFilter { get; set; }

		/// <summary>
		/// Unlike the string flags above, these UI flags are stored as integers. Any nonzero value
		/// reads as true, so "2" loads as true and is written back as 1, and 0 is left out because
		/// it equals the default.
		/// </summary>
		[XmlAttribute("ShowActivityFilter")]
		[DefaultValue(0)]
		public int XmlUIShowActivityFilter
		{
			get { return UIShowActivityFilter ? 1 : 0; }
			set { UIShowActivityFilter = value != 0; }
		}

		[XmlIgnore]
		public bool UICategoryNoShow { get; set; }

		[XmlAttribute("UICategoryNoShow")]
		[DefaultValue(0)]
		public int XmlUICategoryNoShow
		{
			get { return UICategoryNoShow ? 1 : 0; }
			set { UICategoryNoShow = value != 0; }
		}

		[XmlIgnore]
		public bool UICoverageNoShow { get; set; }

		[XmlAttribute("UICoverageNoShow")]
		[DefaultValue(0)]
		public int XmlUICoverageNoShow
		{
			get { return UICoverageNoShow ? 1 : 0; }
			set { UICoverageNoShow = value != 0; }
		}

		[XmlIgnore]
		public bool UIAdditionOptNoShow { get; set; }

		[XmlAttribute("UIAdditionOptNoShow")]
		[DefaultValue(0)]
		public int XmlUIAdditionOptNoShow
		{
			get { return UIAdditionOptNoShow ? 1 : 0; }
			set { UIAdditionOptNoShow = value != 0; }
		}

		[XmlAttribute( "version" )]
		[DefaultValue( 0 )]
		public int Version { get; set; }

		[XmlAttribute( "LastModified" )]
		[DefaultValue( "" )]
		public string XmlLastModified
		{
			get
			{
				return Pricelist.DateTimeExtensions.DateTimeToDbFormat(LastModified, false, true, true);
			}
			set
			{
				LastModified = Pricelist.DateTimeExtensions.DateTimeFromDbFormat(new DateTime(), value);
			}
		}

		[XmlIgnore]
		public DateTime LastModified { get; set; }

	    private string _fontFileName;

	    [XmlAttribute( "FontFileName" )]
		[DefaultValue( "" )]
		public string FontFileName
		{
			get { return _fontFileName ?? ""; }
			set { _fontFileName = value; }
		}

	    private string _imagesTemplate;
	    [XmlAttribute( "ImagesTemplate" )]
		[DefaultValue( "" )]
		public string ImagesTemplate
		{
			get { return _imagesTemplate ?? ""; }
			set { _imagesTemplate = value; }
		}

	    private string _includeImagesWhenPackaged;
	    [XmlAttribute( "IncludeImagesWhenPackaged" )]
		[DefaultValue( "" )]
		public string IncludeImagesWhenPackaged
		{
			get { return _includeImagesWhenPackaged ?? ""; }
			set { _includeImagesWhenPackaged = value; }
		}
	}

	[XmlRoot( "DESIGNER" )]
	public class ReportDoc2Designer : ReportDoc2
	{
	}

	/// <summary>
	/// An IList that forwards storage to an inner List&lt;T&gt; but keeps each member's Parent
	/// equal to the token passed to the constructor while the member is in the list.
	/// </summary>
	public class ReportDoc2List<T> : IList<T> where T:ReportDoc2TokenBase
	{
		private readonly ReportDoc2TokenBase _parent;

		public ReportDoc2List(ReportDoc2TokenBase parent)
		{
			_parent = parent;
		}

		private IList<T> _listImplementation = new List<T>();

		#region Implementation of IEnumerable

		public IEnumerator<T> GetEnumerator()
		{
			return _listImplementation.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable) _listImplementation).GetEnumerator();
		}

		#endregion

		#region Implementation of ICollection<T>

		/// <summary>
		/// Parent is set before the item is stored, so a null item throws at that point and the
		/// list stays unchanged. Duplicates are accepted, as with List&lt;T&gt;.
		/// </summary>
		public void Add(T item)
		{
			item.Parent = _parent;
			_listImplementation.Add(item);

		}

		public void Clear()
		{
			// Every member is detached before the storage is emptied, so afterwards no token still
			// points at this parent.
			foreach (T listItem in this)
			{
				listItem.Parent = null;
			}
			_listImplementation.Clear();
		}

		public bool Contains(T item)
		{
			return _listImplementation.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			_listImplementation.CopyTo(array, arrayIndex);
		}

		public bool Remove(T item)
		{
			// Parent is cleared only when the item was found, using List<T>'s default equality, so
			// removing a token that is not in this list leaves its Parent alone.
			bool result = _listImplementation.Remove(item);
			if (result)
			{
				item.Parent = null;
			}
			return result;
		}

		public int Count
		{
			get { return _listImplementation.Count; }
		}

		public bool IsReadOnly
		{
			get { return _listImplementation.IsReadOnly; }
		}

		#endregion

		#region Implementation of IList<T>

		public int IndexOf(T item)
		{
			return _listImplementation.IndexOf(item);
		}

		public void Insert(int index, T item)
		{
			item.Parent = _parent;
			_listImplementation.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			// The bound check keeps an index past the end away from the indexer, and RemoveAt then
			// throws ArgumentOutOfRangeException with no Parent changed. A negative index throws
			// from the indexer instead.
			if (index < Count)
			{
				_listImplementation[index].Parent = null;
			}
			_listImplementation.RemoveAt(index);
		}

		public T this[int index]
		{
			get { return _listImplementation[index]; }
			// The old member is detached before the replacement and the new one is attached after
			// it, so only the value now in the slot points at this parent. An out-of-range index
			// throws on the first line, before anything changes.
			set
			{
				_listImplementation[index].Parent = null;
				_listImplementation[index] = value;
				value.Parent = _parent;
			}
		}

		#endregion
	}


	/// <summary>
	/// EXT_NOTES is the XML type name; the XmlText property is written as the element's text rather
	/// than as an attribute or child.
	/// </summary>
	[XmlType(TypeName="EXT_NOTES")]
	public class ReportDoc2Notes : ReportDoc2TokenBase
	{
		[XmlText]
		public string NotesContent { get; set; }
	}
}
