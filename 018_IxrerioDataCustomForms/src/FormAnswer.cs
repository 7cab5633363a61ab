using System;
using System.Globalization;
using System.Xml.Linq;
using Jalterel.Core.Project.Busi;
using Core.Interface.ITables;
using Core.Sys.ScaledXML;
using NodaTime;

namespace Ixrerio.Data.CustomForms
{
	/// <summary>
	/// Answer stored in a form element or mirrored into the estimate document through an est path,
	/// with dates converted to the property's time zone.
	/// </summary>
	public partial class FormAnswer : XmlDataElement, IFormAnswerObserver
	{
		private readonly ICoreState _iCoreState;
		private readonly string _estDataPath;
		private readonly bool _answerHasIndependentEstPath;
		private readonly string _otherEstDataPath;
		private readonly QuestionType _questionType;
		private readonly Editable _editable;
		private bool _writeDirect;
		private readonly CultureInfo DateCulture = new CultureInfo("en-US");

		public FormAnswer(XElement element, Core.Sys.ScaledXML.Document estimateDocument, QuestionType type, string estDataPath, bool loadEstPathInfoForm, ICoreState coreState, Func<TranslateEnum, string, string> translationHelper = null) : base(element, estimateDocument, translationHelper)
		{
			_questionType = type;
			_iCoreState = coreState;

			// if an estData path exists for the answer element, that's where the final answer value comes from
			if (!string.IsNullOrEmpty(estDataPath))
			{
				_answerHasIndependentEstPath = false;
				_estDataPath = estDataPath;
			}
			else
			{
				// otherwise the answer carries its own estData path
				_answerHasIndependentEstPath = true;
				_estDataPath = _xElement.GetAttributeValue("estPath");
			}

			_otherEstDataPath = _xElement.GetAttributeValue("otherEstPath");

			//LoadEstPathIntoForm can either be arrived at from the estimatePath being true or thew loadEstPathInfoForm parameter being true
			LoadEstPathIntoForm = loadEstPathInfoForm || _xElement.GetAttributeValue<bool>("estPath");

			// A missing attribute gives UNSPECIFIED, true gives DIRECTLY_EDITABLE and false
			// gives NOT_DIRECTLY_EDITABLE.
			_editable = _xElement.Attribute("directlyEditable") != null ? _xElement.GetAttributeValue<bool>("directlyEditable") ? Editable.DIRECTLY_EDITABLE : Editable.NOT_DIRECTLY_EDITABLE : Editable.UNSPECIFIED;

			// go through bindings and subscribe to expressions that involve those bindings
			InitializeBindings();

			// initialize all estDataPath values
			InitializeEstData();

			UpdateBindings();
		}

		public Editable Editable
		{
			get { return _editable; }
		}

		public string Answer
		{
			get
			{
				string returnedString;
				if (!GetFromEstData(out returnedString))
					returnedString = RawAnswer;

				// will write to the estimate doc if the member variable tells us to
				if (LoadEstPathIntoForm)
					RawAnswer = returnedString;

				return returnedString;
			}

			// if not related to estimate, just local variable
			set
			{
				// if this is the "other" answer with its own path, write there
				if (Other && !string.IsNullOrEmpty(_otherEstDataPath))
				{
					SetOtherEstDataValue(value);
				}
				else if (!string.IsNullOrEmpty(_estDataPath) && !IsTypeSelectable() && !LoadEstPathIntoForm)
				{
					SetEstDataValue(value);
					OnAnswerChanged();
				}
				else // set local variable
				{
					var oldAnswer = _xElement.GetAttributeValue("answer");
					RawAnswer = value;

					// fire answer changed if we're not loading the est path (since otherwise we've already fired), or if we're loading the est path and the answer HAS changed
					if (!LoadEstPathIntoForm || oldAnswer != value)
					{
						OnAnswerChanged();
					}
				}
			}
		}

		internal string RawAnswer
		{
			get { return _xElement.GetAttributeValue("answer"); }
			private set { _xElement.SetAttributeValue("answer", value); }
		}

		// loads default answer from the estimate document
		private void InitializeEstData()
		{
			string value;
			if (GetFromEstData(out value))
				_xElement.SetAttributeValue("answer", value);
		}

		private bool GetFromEstData(out string returnedString)
		{
			returnedString = string.Empty;
			// if this is "other" answer, retrieve val from the other est path
			if (Other && !string.IsNullOrEmpty(_otherEstDataPath))
			{
				returnedString = EstPathInterface.GetValueFromDoc(EstimateDocument, _otherEstDataPath, QuestionType.String, false);
			}
			else if (!string.IsNullOrEmpty(_estDataPath) && !IsTypeSelectable())
			{
				returnedString = GetEstDataValue(_estDataPath);
			}
			else
			{
				// this isn't related to the estimate at all, return false so we don't gather anything
				return false;
			}

			return true;
		}

		private bool IsTypeSelectable()
		{
			return _questionType.IsSelectable();
		}

		private void SetOtherEstDataValue(string valueToSet)
		{
			EstPathInterface.SetValueInDoc(EstimateDocument, _otherEstDataPath, valueToSet, QuestionType.String, false, false);
		}

		// write to the EstimateDocument according to the estDataPath for this answer
		private void SetEstDataValue(string valueToSet)
		{
			EstPathInterface.SetValueInDoc(EstimateDocument, _estDataPath, valueToSet, _questionType, _writeDirect, _answerHasIndependentEstPath);
		}

		// get value from EstimateDocument according to the included estDataPath value
		private string GetEstDataValue(string pathToFind)
		{
			return EstPathInterface.GetValueFromDoc(EstimateDocument, pathToFind, _questionType , _answerHasIndependentEstPath);
		}

		public DateTime? DateAnswer
		{
			get
			{
				if (String.IsNullOrEmpty(Answer))
					return null;

				DateTime returnDate;
				// Parsed with en-US rules; text that does not parse yields DateTime.MinValue.
				DateTime.TryParse(Answer, DateCulture, DateTimeStyles.None, out returnDate);

				if (_questionType == QuestionType.Date || _questionType == QuestionType.DateMonth)
					return returnDate;

				// Without an est path the value is a UTC string made by the setter, shown in
				// machine-local time.
				if (String.IsNullOrEmpty(_estDataPath))
					return returnDate.ToLocalTime();

				returnDate = returnDate.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(returnDate, DateTimeKind.Utc) : returnDate.ToUniversalTime();

				var zipCode = GetEstDataValue("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@postal");

				// Without a postal code there is no zone, so the text is parsed again with en-US
				// rules and returned without conversion.
				if (String.IsNullOrEmpty(zipCode))
				{
					DateTime.TryParse(Answer, DateCulture, DateTimeStyles.None, out returnDate);
				}
				else
				{
					var countryCode = GetEstDataValue("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@country");
					var dateTimeZone = NodaTimeHelper.GetTimeZoneFromAreaOrLocal(zipCode, countryCode, _iCoreState?.PostalTimeZones);
					var instant = Instant.FromDateTimeUtc(returnDate);
					var zonedDateTime = instant.InZone(dateTimeZone);

					// The stored value is UTC; converting to the property's zone gives its
					// wall-clock time, e.g. 15:00 UTC appears as 10:00 in a UTC-5 zone.
					return zonedDateTime.ToDateTimeUnspecified();
				}
				return returnDate;
			}
			set
			{
				if (value == null)
				{
					Answer = null;
					return;
				}

				// Plain dates carry no zone and are stored as they are.
				if (_questionType == QuestionType.Date || _questionType == QuestionType.DateMonth)
				{
					var time = value.Value;
					Answer = time.ToString(DateCulture);
					return;
				}
				if (String.IsNullOrEmpty(_estDataPath))
				{
					var time = value.Value;
					var timeToUTc = time.ToUniversalTime();
					Answer = timeToUTc.ToString("yyyy-MM-ddTHH:mm:ssZ");
					return;
				}

				var zipCode = GetEstDataValue("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@postal");
				
				if (String.IsNullOrEmpty(zipCode))
				{
					//We don't have a time zone cache to look in, so we don't want to try and guess
					_writeDirect = false;
					var time = value.Value;
					Answer = time.ToString(DateCulture);
				}
				else
				{
					var countryCode = GetEstDataValue("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@country");
					var timeZone = NodaTimeHelper.GetTimeZoneFromAreaOrLocal(zipCode, countryCode, _iCoreState?.PostalTimeZones);

					var localDateTime = LocalDateTime.FromDateTime(value.Value);
					// Leniently maps wall-clock times that are skipped or repeated at
					// daylight-saving changes instead of throwing.
					var upgrade = timeZone.AtLeniently(localDateTime);
					
					// The en-US text written below has no zone marker; the getter parses it back
					// and treats it as UTC.
					var time = upgrade.ToDateTimeUtc();

					Answer = time.ToString(DateCulture);
				}
			}
		}

		public string Value
		{
			get { return _xElement.GetAttributeValue("value"); }
		}

		public bool Other
		{
			get { return _xElement.GetAttributeValue<bool>("other"); }
		}

		public bool LoadEstPathIntoForm { get; set; }

		public bool IsNoSelection
		{
			get
			{
				var value = _xElement.GetNullableAttributeValue<bool>("isNoSelection");
				return value != null && value.Value;
			}
			set { _xElement.SetAttributeValue("isNoSelection", value); }
		}

		public bool Selected
		{
			get
			{
				var returnedBool = false;
				if (!string.IsNullOrEmpty(_estDataPath) && IsTypeSelectable())
				{
					// Independent paths, checkboxes and multiple selects store a true/false flag;
					// single-choice types store the chosen answer's text at the shared path.
					if (_answerHasIndependentEstPath || _questionType == QuestionType.MultipleSelect || _questionType == QuestionType.Checkbox)
					{
						bool.TryParse(GetEstDataValue(_estDataPath), out returnedBool);
					}
					else
					{
						if ((_questionType == QuestionType.Select || _questionType == QuestionType.Bool || _questionType == QuestionType.RadioButtonSingleSelect) && Answer == GetEstDataValue(_estDataPath))
							returnedBool = true;
					}
				}
				else
				{
					returnedBool = RawSelected;
				}
				return returnedBool;
			}

			set
			{
				if (!string.IsNullOrEmpty(_estDataPath) && IsTypeSelectable())
				{
					if (_answerHasIndependentEstPath || _questionType == QuestionType.MultipleSelect || _questionType == QuestionType.Checkbox)
					{
						SetEstDataValue(value.ToString());
					}
					else
					{
						// Deselecting a single-choice answer leaves the shared path alone, since
						// another answer's value may be stored there.
						if (( _questionType == QuestionType.Select || _questionType == QuestionType.Bool || _questionType == QuestionType.RadioButtonSingleSelect) && value)
							SetEstDataValue(Answer);
					}
				}
				// The local flag is updated in every case, so it stays available when there is no
				// est path.
				RawSelected = value;
				OnAnswerChanged();
			}
		}

		public bool RawSelected
		{
			get { return _xElement.GetAttributeValue<bool>("selected"); }
			private set { _xElement.SetAttributeValue("selected", value.ToString().ToLower()); }
		}

		// only implemented for Expression type questions
		public string Expression
		{
			get { return _xElement.GetAttributeValue("expression"); }
		}

		public string Image
		{
			get { return _xElement.GetAttributeValue("image"); }
			set
			{
				_xElement.SetAttributeValue("image", value);
				OnAnswerChanged();
			}
		}

		public byte[] Signature
		{
			get
			{
				var signature = _xElement.GetAttributeValue("signature");
				if (string.IsNullOrEmpty(signature))
					return null;
				return Convert.FromBase64String(signature);
			}
			set
			{
				string signature = null;
				if (value != null)
					signature = Convert.ToBase64String(value);

				_xElement.SetAttributeValue("signature", signature);
				OnAnswerChanged();
			}
		}

		public BindingChangedEventHandler AnswerChanged;

		// if there are no bindings for this, ignore
		public void OnAnswerChanged()
		{
			if (AnswerChanged != null) AnswerChanged(Id, Answer);
		}

		private void UpdateBindings()
		{
			if (!string.IsNullOrEmpty(Expression))
				Answer = _xElement.Parent.Parent.Evaluate(Expression, Bindings).ToString();
		}

		//IFormAnswerObserver interface implementation
		public void BindingChanged(int id, string answer)
		{
			UpdateBindings();
		}
	}
}
