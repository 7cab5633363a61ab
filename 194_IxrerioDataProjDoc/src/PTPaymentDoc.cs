/*
 * Represents one payment element and exposes its attributes, editor-text notes, a PDF report
 * attachment and four lazily built child documents. Amount is derived from the payment type:
 * indemnity payments add up their distribution list, loss-of-use payments add up their loss-of-use
 * list, and other types add the RC-deferred and ACV attributes. CheckNumber and Note cache their
 * text and raise PropertyChanged when set. DestroySubElements clears every cache so the getters
 * read the XML again. Void and recut flags can only be set to true, and setting recut also sets
 * voided.
 */
using System;
using System.ComponentModel;
using System.IO;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	//
	// PTPaymentDoc class
	//
	public partial class PTPaymentDoc : XactDocContained, INotifyPropertyChanged
	{
		public PTPaymentDoc()
			: base(TAG_NAME)
		{
		}

		public PTPaymentDoc([NotNull] PTPaymentDoc peer)
			: base(peer)
		{
		}


		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign([NotNull] PTPaymentDoc peer)
		{
			base.Assign(peer);
		}


		/// <summary>
		/// Drops the cached child wrappers and cached values so the lazy getters rebuild them from
		/// the current XML on next access.
		/// </summary>
		protected override void DestroySubElements()
		{
			_checkNumber = null;
			_note = null;
			_paymentTrackerSnapShot = null;
			_ptPaymentDists = null;
			_ptPaymentRefs = null;
			_ptPaymentLossOfUseList = null;
		}

		// data members
		private PaymentTrackerDoc _paymentTrackerSnapShot;
		private PTPaymentDistsDoc _ptPaymentDists;
		private PTPaymentRefsDoc _ptPaymentRefs;
		private PTPaymentLossOfUseListDoc _ptPaymentLossOfUseList;

		/// <summary>
		/// Each child-document getter creates its wrapper on first access and keeps it. Each setter
		/// calls Assign on that existing wrapper and never replaces the field, so references handed
		/// out earlier keep pointing at the live child.
		/// </summary>
		[NotNull]
		public PaymentTrackerDoc PaymentTrackerSnapShot
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_paymentTrackerSnapShot == null)
				{
					_paymentTrackerSnapShot = new PaymentTrackerDoc(this);
				}
				return _paymentTrackerSnapShot;
			}
			set
			{
				PaymentTrackerSnapShot.Assign(value);
			}
		}
		/// <summary>
		/// A null value removes the attribute, so a later read returns ReadByteArray's default of
		/// null. Any other value is written through WriteAttachment with the "ZIP" label instead of
		/// as a plain attribute.
		/// </summary>
		public byte [] PDFReport
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadByteArray(ATTR_PDF_REPORT, null);
			}
			set
			{
				if (value == null)
				{
					RemoveAttribute(ATTR_PDF_REPORT);
				}
				else
				{
					WriteAttachment(ATTR_PDF_REPORT, value, "ZIP");
				}
			}
		}
		[NotNull]
		public PTPaymentLossOfUseListDoc LossOfUseList
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_ptPaymentLossOfUseList == null)
				{
					_ptPaymentLossOfUseList = new PTPaymentLossOfUseListDoc(this);
				}
				return _ptPaymentLossOfUseList;
			}
			set
			{
				LossOfUseList.Assign(value);
			}
		}
		[NotNull]
		public PTPaymentDistsDoc PTPaymentDists
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_ptPaymentDists == null)
				{
					_ptPaymentDists = new PTPaymentDistsDoc(this);
				}
				return _ptPaymentDists;
			}
			set
			{
				PTPaymentDists.Assign(value);
			}
		}

		[NotNull]
		public PTPaymentRefsDoc PTPaymentRefs
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_ptPaymentRefs == null)
				{
					_ptPaymentRefs = new PTPaymentRefsDoc(this);
				}
				return _ptPaymentRefs;
			}
			set
			{
				PTPaymentRefs.Assign(value);
			}
		}

		public int SupplementNum
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadInt(ATTR_SUPPLEMENT_NUM);
			}
			set
			{
				Write(ATTR_SUPPLEMENT_NUM, value);
			}
		}

		/// <summary>
		/// The enum is stored as its integer value, so an integer with no matching member casts to
		/// an undefined PTPaymentType and Amount falls into its last branch.
		/// </summary>
		public PTPaymentType PaymentType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return (PTPaymentType)ReadInt(ATTR_TYPE);
			}
			set
			{
				Write(ATTR_TYPE, (int)value);
			}
		}

		public XWDateTime Date
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadDate(ATTR_DATE);
			}
			set
			{
				Write(ATTR_DATE, value);
			}
		}

		/// <summary>
		/// The total is recomputed from the XML on each read and rounded to two places. For
		/// example, indemnity distributions of 100.25 and 50.10 give 150.35, and a payment of
		/// another type with RC-deferred 20 and ACV 80.5 gives 100.5. An empty list adds nothing,
		/// so its sum stays at 0 before rounding.
		/// </summary>
		public double Amount
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				if (PaymentType == PTPaymentType.Indemnity)
				{
					double dAmount = 0;

					PTPaymentDistDoc ptPaymentDistDoc;
					if (PTPaymentDists.GetFirst(out ptPaymentDistDoc))
					{
						do
						{
							dAmount += ptPaymentDistDoc.Amount;
						}
						while (PTPaymentDists.GetNext(ref ptPaymentDistDoc));
					}
					return SysMath.Round(dAmount, 2);
				}
				else if (PaymentType == PTPaymentType.LossOfUse)
				{
					double dAmount = 0;
					PTPaymentLossOfUseDoc ptPaymentLOuUDoc;
					if (LossOfUseList.GetFirst(out ptPaymentLOuUDoc))
					{
						do
						{
							dAmount += ptPaymentLOuUDoc.Amount;
						}
						while (LossOfUseList.GetNext(ref ptPaymentLOuUDoc));
					}
					return SysMath.Round(dAmount, 2);
				}
				else
				{
					return SysMath.Round(RCDeferredAmount + ACVAmount, 2);
				}
			}
		}

		/// <summary>
		/// Adds up ACVAmount over all distributions through the list enumerator and compares the
		/// sum with 0 using SysMath.CompareDoubles. An empty list leaves the sum at 0.
		/// </summary>
		public bool HasACV
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				double dAmount = 0;
				foreach (PTPaymentDistDoc ptPaymentDistDoc in PTPaymentDists)
				{
					dAmount += ptPaymentDistDoc.ACVAmount;
				}
				return SysMath.CompareDoubles(dAmount, 0) > 0;
			}
		}

		public double RCDeferredAmount
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_RCD_AMOUNT);
			}
			set
			{
				Write(ATTR_RCD_AMOUNT, value);
			}
		}

		public double ACVAmount
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_ACV_AMOUNT);
			}
			set
			{
				Write(ATTR_ACV_AMOUNT, value);
			}
		}


		/// <summary>
		/// Holds the check number text. The getter reads the attribute only while this is null, and
		/// DestroySubElements resets it.
		/// </summary>
		private string _checkNumber;

		public string CheckNumber
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				if (_checkNumber == null)
				{
					_checkNumber = ReadString(ATTR_CHECK_NUM);
				}
				return _checkNumber;
			}
			set
			{
				// Skips the write and the event when the new value equals the cached one. The
				// cache is updated before the XML so later reads return the new value without
				// reading the attribute again.
				if (_checkNumber != value)
				{
					_checkNumber = value;
					Write(ATTR_CHECK_NUM, value);
					OnPropertyChanged("CheckNumber");
				}
			}
		}

		public string UserID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_USER_ID);
			}
			set
			{
				Write(ATTR_USER_ID, value);
			}
		}

		private string _note;

		[NotNull]
		public string Note
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_note == null)
				{
					_note = ReadEditorText(ATTR_NOTE);
				}
				return _note;
			}
			set
			{
				if (_note != value)
				{
					_note = value;
					WriteEditorText(ATTR_NOTE, value);
					OnPropertyChanged("Note");
				}
			}
		}
		
		/// <summary>
		/// Unlike Note, this property is not cached: each read goes to the XML, and writes raise no
		/// PropertyChanged.
		/// </summary>
		[NotNull]
		public string DeferredNotes
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				return ReadEditorText(ATTR_DEF_NOTES);
			}
			set
			{
				WriteEditorText(ATTR_DEF_NOTES, value);
			}
		}

		/// <summary>
		/// This property has no setter, and only SetVoidCheck and SetRecutCheck write the
		/// attribute. Both write true, so nothing here can clear the flag.
		/// </summary>
		public bool Voided
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_VOIDED);
			}
		}

		public void SetVoidCheck()
		{
			Write(ATTR_VOIDED, true);
		}

		public bool Recut
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_RECUT);
			}
		}

		/// <summary>
		/// A recut always marks the payment voided as well.
		/// </summary>
		public void SetRecutCheck()
		{
			Write(ATTR_RECUT, true);
			SetVoidCheck();
		}

		/// <summary>
		/// Returns this element's child position within the parent that GetParent resolves into a
		/// new wrapper, or 0 when GetParent fails.
		/// </summary>
		public int Position
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				PTPaymentDoc parent = new PTPaymentDoc();
				if (GetParent(parent))
				{
					return parent.GetChildPos(this);
				}
				return 0;
			}
		}

		/// <summary>
		/// Loads the PDFReport bytes into an XactZip, reads the entry at index 0 and writes it to a
		/// new temporary ".pdf" file, then returns that path. It returns an empty string when the
		/// zip fails to load or when the entry read gives null. The temp file is not deleted here.
		/// </summary>
		public string GetPDFFileFromPDFReport()
		{
			string filename;
			XactZip zip = new XactZip();
			if (zip.Load(PDFReport, out filename))
			{
				string zipFilename;
				byte[] pdfAttachment = zip.ReadFile(0, out zipFilename);
				string tempPDFFilename = Paths.GetTempFilename(".pdf");
				if (pdfAttachment != null)
				{
					using (FileStream fileStream = new FileStream(tempPDFFilename, FileMode.Create, FileAccess.Write))
					{
						fileStream.Write(pdfAttachment, 0, pdfAttachment.Length);
						fileStream.Close();
						return tempPDFFilename;
					}
				}
			}
			return string.Empty;
		}
		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged ([NotNull]string propertyName)
		{
			// Copies the event to a local first so the null check and the call use the same
			// delegate even if a handler is removed in between.
			PropertyChangedEventHandler handler = PropertyChanged;

			if (handler != null) 
			{
				handler(this, new PropertyChangedEventArgs (propertyName));
			}
		}


		// tag names
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_PAYMENT");
		// tag names for attributes
		private static readonly XMLTag ATTR_SUPPLEMENT_NUM = XMLTagStrings.GetTag("supplementNum");
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		private static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
		private static readonly XMLTag ATTR_ACV_AMOUNT = XMLTagStrings.GetTag("acvAmount");
		private static readonly XMLTag ATTR_RCD_AMOUNT = XMLTagStrings.GetTag("rcDeferredAmount");
		private static readonly XMLTag ATTR_CHECK_NUM = XMLTagStrings.GetTag("checkNum");
		private static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag("userID");
		private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("NOTE");
		private static readonly XMLTag ATTR_DEF_NOTES = XMLTagStrings.GetTag("DEF_NOTES");
		private static readonly XMLTag ATTR_VOIDED = XMLTagStrings.GetTag("voided");
		private static readonly XMLTag ATTR_RECUT = XMLTagStrings.GetTag("recut");
		private static readonly XMLTag ATTR_PDF_REPORT = XMLTagStrings.GetExternalFileTag("pdfReport");
	}
}
