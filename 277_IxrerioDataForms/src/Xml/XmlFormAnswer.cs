/*
 * Holds one answer of a form question. Its value lives either in its own "answer" and "selected"
 * attributes or in the estimate document at an est path, read and written through
 * EstPathInterface. The path comes from the owning question when one is given; otherwise it comes
 * from the answer's own "estPath" attribute, and the answer is then marked independent. Every
 * change goes through OnAnswerChanged, whose AnswerChanged event XmlForm hooks to observers'
 * BindingChanged. An answer with an Expression therefore recomputes its value whenever a bound
 * answer changes. DateAnswer converts between wall time at the client's property and a stored UTC
 * instant.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Forms.Old;

namespace Ixrerio.Data.Forms.Xml
{
    public class XmlFormAnswer : XmlDataElement, IFormAnswerObserver, IFormAnswer
    {
        /// <summary>
        /// A fixed en-US culture makes date text parse and format the same way whatever the
        /// machine's culture is.
        /// </summary>
        private readonly CultureInfo DateCulture = new CultureInfo("en-US");
        private readonly IGeneralDataProvider _generalDataProvider;
        /// <summary>
        /// This flag is passed to SetValueInDoc on each est-data write. The date setter clears it
        /// before writing when no postal code is found.
        /// </summary>
        private bool _writeDirect;

        /// <summary>
        /// OnAnswerChanged invokes this with the answer's Id and current Answer. XmlForm adds and
        /// removes observers' BindingChanged here.
        /// </summary>
        public BindingChangedEventHandler AnswerChanged;

        private readonly string _estDataPath;
        private readonly bool _answerHasIndependentEstPath;
        private readonly string _otherEstDataPath;
        private readonly QuestionType _questionType;
        private readonly Editable _editable;

        public XmlFormAnswer(XElement element, Document estimateDocument, QuestionType type, string estDataPath, bool loadEstPathInfoForm, IGeneralDataProvider generalDataProvider, Func<TranslateEnum, string, string> translationHelper = null)
            : base(element, estimateDocument, translationHelper)
        {
            _questionType = type;
            _generalDataProvider = generalDataProvider;
            // A path given by the question takes precedence. The answer counts as independent only
            // when it falls back to its own "estPath" attribute.
            if (!string.IsNullOrEmpty(estDataPath))
            {
                _answerHasIndependentEstPath = false;
                _estDataPath = estDataPath;
            }
            else
            {
                _answerHasIndependentEstPath = true;
                _estDataPath = _xElement.GetAttributeValue("estPath");
            }
            _otherEstDataPath = _xElement.GetAttributeValue("otherEstPath");
            LoadEstPathIntoForm = loadEstPathInfoForm || _xElement.GetAttributeValue<bool>("estPath");
            // There are three states. If the attribute is absent the answer is UNSPECIFIED; if it
            // is present, its boolean value picks directly or not directly editable.
            _editable = _xElement.Attribute("directlyEditable") != null ? _xElement.GetAttributeValue<bool>("directlyEditable") ? Editable.DIRECTLY_EDITABLE : Editable.NOT_DIRECTLY_EDITABLE : Editable.UNSPECIFIED;
            InitializeBindings();
            // The est value is copied into the "answer" attribute before UpdateBindings runs. The
            // expression result is therefore written last and is not replaced by the est copy.
            InitializeEstData();
            UpdateBindings();
        }

        int IFormAnswer.Id { get { return Id; } set { Id = value; } }

        public Editable Editable
        {
            get { return _editable; }
        }

        public string Answer
        {
            // A value from est data wins over the attribute. When LoadEstPathIntoForm is set,
            // merely reading also copies the value into the "answer" attribute, so the getter can
            // change the XML.
            get
            {
                string returnedString;
                if (!GetFromEstData(out returnedString))
                {
                    returnedString = RawAnswer;
                }

                if (LoadEstPathIntoForm)
                {
                    RawAnswer = returnedString;
                }
                return returnedString;
            }
            set
            {
                // There are three routes. An "other" answer with an other path writes there and
                // raises no event. A non-selectable answer with an est path writes to est data and
                // always raises the event. Everything else writes the attribute.
                if (Other && !string.IsNullOrEmpty(_otherEstDataPath))
                {
                    SetOtherEstDataValue(value);
                    return;
                }

                if (!string.IsNullOrEmpty(_estDataPath) && !IsTypeSelectable() && !LoadEstPathIntoForm)
                {
                    SetEstDataValue(value);
                    OnAnswerChanged();
                    return;
                }

                var currentval = _xElement.GetAttributeValue("answer");
                RawAnswer = value;
                // With LoadEstPathIntoForm the event fires only when the text actually changed;
                // otherwise every assignment raises it.
                if (!LoadEstPathIntoForm || currentval != value) OnAnswerChanged();
            }
        }

        internal string RawAnswer { get { return _xElement.GetAttributeValue("answer"); } private set { _xElement.SetAttributeValue("answer", value); } }

        private void InitializeEstData()
        {
            string returnedString;
            if (GetFromEstData(out returnedString))
            {
                _xElement.SetAttributeValue("answer", returnedString);
            }
        }

        /// <summary>
        /// The other path is checked first and wins even when an est path exists. Selectable types
        /// keep their answer text in the attribute, because their est path holds the selection
        /// instead.
        /// </summary>
        private bool GetFromEstData(out string returnedString)
        {
            returnedString = string.Empty;
            if (Other && !string.IsNullOrEmpty(_otherEstDataPath))
            {
                returnedString = EstPathInterface.GetValueFromDoc(EstimateDocument, _otherEstDataPath, QuestionType.UNKNOWN);
                return true;
            }

            if (!string.IsNullOrEmpty(_estDataPath) && !IsTypeSelectable())
            {
                returnedString = GetEstDataValue(_estDataPath);
                return true;
            }

            return false;
        }

        private bool IsTypeSelectable()
        {
            return _questionType.IsSelectable();
        }

        private void SetOtherEstDataValue(string valueToSet)
        {
            EstPathInterface.SetValueInDoc(EstimateDocument, _otherEstDataPath, valueToSet, QuestionType.UNKNOWN);
        }

        private void SetEstDataValue(string valueToSet)
        {
            EstPathInterface.SetValueInDoc(EstimateDocument, _estDataPath, valueToSet, _questionType, _writeDirect, _answerHasIndependentEstPath);
        }

        private string GetEstDataValue(string pathToFind)
        {
            return EstPathInterface.GetValueFromDoc(EstimateDocument, pathToFind, _questionType, _answerHasIndependentEstPath);
        }

        public DateTime? DateAnswer
        {
            get
            {
                if (string.IsNullOrEmpty(Answer)) return null;

                DateTime parsedDateValue;
                // The TryParse result is not checked. Text that does not parse leaves
                // DateTime.MinValue, which then goes through the cases below.
                DateTime.TryParse(Answer, DateCulture, DateTimeStyles.None, out parsedDateValue);

                // Closing and effective dates are returned exactly as parsed, with no zone
                // conversion, matching how the setter writes them.
                if (_questionType == QuestionType.CLOSING_DATE || _questionType == QuestionType.EFFECTIVE_DATE)
                {
                    return parsedDateValue;
                }

                // Without an est path the setter writes UTC text ending in Z. Parsing that gives a
                // Local-kind value, so ToLocalTime leaves it as is.
                if (string.IsNullOrEmpty(_estDataPath)) { return parsedDateValue.ToLocalTime(); }

                // A linked date is treated as a UTC instant and shown as wall time in the
                // property's zone, found from its postal code and country. Text without a zone
                // marker is taken as UTC, as the setter writes it.
                var utcStoredTime = parsedDateValue.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(parsedDateValue, DateTimeKind.Utc) : parsedDateValue.ToUniversalTime();

                var postal = GetEstDataValue("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@postal");
                if (string.IsNullOrEmpty(postal))
                {
                    // No postal, let's take what we are given and just spit that back
                    return parsedDateValue;
                }

                var country = GetEstDataValue("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@country");
                var timeZone = NodaTimeHelper.GetTimeZoneFromAreaOrLocal(postal, country, _generalDataProvider);

                // For example, a stored 15:00 UTC in a zone at UTC−5 is returned as 10:00 with an
                // unspecified kind.
                var timeWithZone = NodaTime.Instant.FromDateTimeUtc(utcStoredTime).InZone(timeZone);
                parsedDateValue = timeWithZone.ToDateTimeUnspecified();

                return parsedDateValue;
            }
            set
            {
                // A null date clears the answer through the Answer setter, so the usual write
                // route and change event still apply.
                if (!value.HasValue)
                {
                    Answer = null;
                    return;
                }

                if (_questionType == QuestionType.CLOSING_DATE || _questionType == QuestionType.EFFECTIVE_DATE)
                {
                    Answer = value.Value.ToString(DateCulture);
                    return;
                }

                if (string.IsNullOrEmpty(_estDataPath))
                {
                    var utcTime = value.Value.ToUniversalTime();
                    // The trailing Z marks the text as UTC, so the getter's parse turns it back
                    // into local time.
                    Answer = utcTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    return;
                }

                var postal = GetEstDataValue("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@postal");
                if (string.IsNullOrEmpty(postal))
                {
                    // Without a postal code the value is stored unconverted, and the getter also
                    // returns it unconverted, so the two round-trip.
                    _writeDirect = false;
                    Answer = value.Value.ToString(DateCulture);
                    return;
                }

                var country = GetEstDataValue("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@country");
                var timeZone = NodaTimeHelper.GetTimeZoneFromAreaOrLocal(postal, country, _generalDataProvider);

                var teetarNodaTime = NodaTime.LocalDateTime.FromDateTime(value.Value);
                // AtLeniently resolves a wall time that falls in a daylight-saving gap or overlap
                // instead of throwing. For example, 10:00 at a property in a UTC−5 zone is stored
                // as 15:00 UTC.
                var noda = timeZone.AtLeniently(teetarNodaTime);
                // The property's wall time is stored as its UTC instant, which the getter reads back.
                var retDateTime = noda.ToDateTimeUtc();
                Answer = retDateTime.ToString(DateCulture);
            }
        }

        public string Value { get { return _xElement.GetAttributeValue("value"); } }

        public bool Other { get { return _xElement.GetAttributeValue<bool>("other"); } }

        public bool LoadEstPathIntoForm { get; set; }

        /// <summary>
        /// A missing "isNoSelection" attribute reads as false.
        /// </summary>
        public bool IsNoSelection
        {
            get
            {
                var val = _xElement.GetNullableAttributeValue<bool>("isNoSelection");
                return val.HasValue && val.Value;
            }
            set { _xElement.SetAttributeValue("isNoSelection", value); }
        }

        public bool Selected
        {
            // For selectable types with an est path there are two cases. An independent answer (or
            // a PICKFOLDER or Font question) keeps its own boolean at the path. Otherwise the
            // question shares one path whose value is the selected answer's text, and this answer
            // is selected when its text equals that value.
            get
            {
                var returnedBool = false;

                if (!string.IsNullOrEmpty(_estDataPath) && IsTypeSelectable())
                {
                    // Checked independent of the check boxes or correct answer on a selectone
                    if (_answerHasIndependentEstPath || _questionType == QuestionType.PICKFOLDER || _questionType == QuestionType.Font)
                    {
                        bool.TryParse(GetEstDataValue(_estDataPath), out returnedBool);
                    }
                    else if ((_questionType == QuestionType.Checkbox || _questionType == QuestionType.Select || _questionType == QuestionType.SELECTONE) && Answer == GetEstDataValue(_estDataPath))
                    {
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
                // On a shared path only a true selection writes the answer's text; deselecting
                // writes nothing to est data. The "selected" attribute is still updated, and the
                // event fires only when it changes.
                if (!string.IsNullOrEmpty(_estDataPath) && IsTypeSelectable())
                {
                    // Write directly to est data independent of the checkboxes or correct answer on a selectone
                    if (_answerHasIndependentEstPath || _questionType == QuestionType.PICKFOLDER || _questionType == QuestionType.Font)
                    {
                        SetEstDataValue(value.ToString());
                    }
                    else if ((_questionType == QuestionType.Checkbox || _questionType == QuestionType.Select || _questionType == QuestionType.SELECTONE) && value)
                    {
                        SetEstDataValue(Answer);
                    }
                }

                if (RawSelected != value)
                {
                    RawSelected = value;
                    OnAnswerChanged();
                }
            }
        }

        /// <summary>
        /// The value is stored as lowercase "true" or "false".
        /// </summary>
        public bool RawSelected { get { return _xElement.GetAttributeValue<bool>("selected"); } private set { _xElement.SetAttributeValue("selected", value.ToString().ToLower()); } }

        public string Expression { get { return _xElement.GetAttributeValue("expression"); } }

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
            // A missing signature attribute gives null.
            get
            {
                var signature = _xElement.GetAttributeValue("signature");
                // The attribute holds Base64 text. Text that is not valid Base64 makes
                // Convert.FromBase64String throw FormatException.
                return string.IsNullOrEmpty(signature) ? null : Convert.FromBase64String(signature);
            }
            set
            {
                string signatureString = null;
                if (value != null)
                {
                    signatureString = Convert.ToBase64String(value);
                }
                _xElement.SetAttributeValue("signature", signatureString);
                OnAnswerChanged();
            }
        }

        Editable IFormAnswer.Editable
        {
            get { return Editable; }
        }

        public void OnAnswerChanged()
        {
            // The delegate is copied first so that the null check and the call see the same set of
            // handlers. The Answer passed may come from est data rather than the attribute.
            var answerChangedEvent = AnswerChanged;
            if (answerChangedEvent != null)
            {
                answerChangedEvent(Id, Answer);
            }
        }

        /// <summary>
        /// Without an expression nothing is computed. Otherwise the expression is evaluated on the
        /// answer element's grandparent with this answer's bindings. Setting Answer raises
        /// AnswerChanged, so answers bound to this one recompute in turn.
        /// </summary>
        private void UpdateBindings()
        {
            if (string.IsNullOrEmpty(Expression)) return;

            Answer = _xElement.Parent.Parent.Evaluate(Expression, Bindings).ToString();
        }

        /// <summary>
        /// The sender's id and value are ignored; the whole expression is simply evaluated again.
        /// </summary>
        public void BindingChanged(int id, string answer)
        {
            UpdateBindings();
        }
    }
}
