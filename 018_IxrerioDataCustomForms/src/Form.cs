/*
 * Wraps a form's XML element, reading its attributes and building a FormSection for each SECTION
 * child. It then connects answer-change events between answers and the questions and answers that
 * bind to them. Each observer's binding strings are XPath expressions evaluated against its
 * question group's element. Every ANSWER they select is located through its own id and its
 * ancestors' ids, and the observer's BindingChanged is added to or removed from that answer's
 * AnswerChanged. Connecting runs per question group once all sections exist, is also reachable
 * through callbacks on sections that can duplicate questions, and is undone in CleanUp.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using System.Xml.XPath;

namespace Ixrerio.Data.CustomForms
{
	/// <summary>
	/// Builds sections from SECTION child elements, keyed by their "id" attribute, and wires
	/// each answer's change events to whatever observes it.
	/// </summary>
	public partial class Form : XmlDataElement
	{
		public const string UNDERWRITING_CHECKLIST_TYPE = "UC";

		public Form(XElement element, Document document, ICoreState coreState, Func<TranslateEnum, string, string> translationHelper = null) : base(element, document, translationHelper)
		{
			Sections = new Dictionary<int, FormSection>();

			foreach (var sectionElement in _xElement.Elements("SECTION"))
			{
				var section = new FormSection(sectionElement, document, coreState, translationHelper);

				// Only such sections get the callbacks, so the section can have this form connect
				// or disconnect bindings for one of its question groups by id.
				if (section.CanDuplicateQuestions)
				{
					section.AddBindings = AddBindingsToQuestionGroup;
					section.RemoveBindings = RemoveBindingsFromQuestionGroup;
				}

				// Dictionary.Add throws ArgumentException when two SECTION elements share an id.
				Sections.Add(section.Id, section);
			}

			// subscribe to relevant events for synchronizing bindings
			InitializeBindings();
		}

		public readonly Dictionary<int, FormSection> Sections;
		
		public string Description
		{
			get { return _xElement.GetAttributeValue("desc"); }
		}

		public bool? CanPrint
		{
			get { return _xElement.GetNullableAttributeValue<bool>("canPrint"); }
		}

		/// <summary>
		/// Held only in memory; unlike the other properties it is not read from or written to the
		/// XML element.
		/// </summary>
		public bool PrintMe { get; set; }

		public bool? CanUpload
		{
			get { return _xElement.GetNullableAttributeValue<bool>("canUpload"); }
		}

		public int? MaxAllowed
		{
			get { return _xElement.GetNullableAttributeValue<int>("maxAllowed"); }
		}

		public string Title
		{
			get { return _xElement.GetAttributeValue("title"); }
			set { _xElement.SetAttributeValue("title", value); }
		}

		public string DbCode
		{
			get { return _xElement.GetAttributeValue("dbCode"); }
			set { _xElement.SetAttributeValue("dbCode", value); }
		}

		public string Type
		{
			get { return _xElement.GetAttributeValue("type"); }
		}

		public bool IsUnderwritingChecklist
		{
			// Case-insensitive, so "uc" also matches; a null Type gives false.
			get { return UNDERWRITING_CHECKLIST_TYPE.Equals(Type, StringComparison.InvariantCultureIgnoreCase); }
		}

		/// <summary>
		/// Each call subscribes again, so connecting the same observer twice makes one change call
		/// BindingChanged twice, and each disconnect removes one subscription per matching answer.
		/// </summary>
		public void ConnectBindings(IFormAnswerObserver observer, XElement bindingContext)
		{
			ChangeBindingConnection(observer, bindingContext, SubscribeToChanges);
		}

		public void DisconnectBindings(IFormAnswerObserver observer, XElement bindingContext)
		{
			ChangeBindingConnection(observer, bindingContext, UnsubscribeToChanges);
		}

		/// <summary>
		/// Runs only after every section is in Sections, because a binding may select an answer in
		/// any section and the lookup in ChangeBindingConnection would throw KeyNotFoundException
		/// for a section not yet added.
		/// </summary>
		private void InitializeBindings()
		{
			foreach (var section in Sections.Values)
			{
				foreach (var questionGroup in section.QuestionGroups.Values)
				{
					AddBindingsToQuestionGroup(section.Id, questionGroup.Id);
				}
			}
		}

		/// <summary>
		/// Bindings are removed for each group before that group is cleaned up, using the group's
		/// element and its questions.
		/// </summary>
		public override void CleanUp()
		{
			base.CleanUp();

			foreach (var section in Sections.Values)
			{
				section.CleanUp();

				foreach (var questionGroup in section.QuestionGroups.Values)
				{
					RemoveBindingsFromQuestionGroup(section.Id, questionGroup.Id);

					questionGroup.CleanUp();
				}
			}
		}

		// iterate through all bindings and attach observer accordingly
		private void ChangeBindingConnection(IFormAnswerObserver observer, XElement bindingContext, Action<IFormAnswerObserver, FormAnswer> connectionAction)
		{
			foreach (string binding in observer.Bindings.Values)
			{
				string bindingPath;
				// The binding is cut just after its first "ANSWER", so "QUESTION/ANSWER/@answer"
				// selects "QUESTION/ANSWER"; a binding that starts with or lacks "ANSWER" is used
				// whole.
				var index = binding.IndexOf("ANSWER");
				if (index > 0)
					bindingPath = binding.Substring(0, index + "ANSWER".Length);
				else
					bindingPath = binding;

				var elements = bindingContext.XPathSelectElements(bindingPath);

				if (elements != null)
				{
					foreach (var element in elements)
					{
						// Selected nodes other than ANSWER elements are ignored.
						if (element.Name != "ANSWER") continue;

						// The answer's parent, grandparent and great-grandparent supply the
						// question, question group and section ids; a missing key in any
						// dictionary throws KeyNotFoundException.
						var answerId = element.GetAttributeValue<int>("id");
						var questionId = element.Parent.GetAttributeValue<int>("id");
						var questionGroupId = element.Parent.Parent.GetAttributeValue<int>("id");
						var sectionId = element.Parent.Parent.Parent.GetAttributeValue<int>("id");

						// Sections are keyed by their "id" attribute, the same id read here.
						var boundAnswer = Sections[sectionId].QuestionGroups[questionGroupId].Questions[questionId].Answers[answerId];

						connectionAction.RunAction(observer, boundAnswer);
					}
				}
			}
		}

		private void SubscribeToChanges(IFormAnswerObserver observer, FormAnswer boundAnswer)
		{
			boundAnswer.AnswerChanged += observer.BindingChanged;
		}

		private void UnsubscribeToChanges(IFormAnswerObserver observer, FormAnswer boundAnswer)
		{
			boundAnswer.AnswerChanged -= observer.BindingChanged;
		}

		/// <summary>
		/// Both questions and answers that declare bindings are connected, each resolved against
		/// this group's element.
		/// </summary>
		private void AddBindingsToQuestionGroup(int sectionId, int questionGroupId)
		{
			var questionGroup = Sections[sectionId].QuestionGroups[questionGroupId];

			foreach (var question in questionGroup.Questions.Values)
			{
				if (question.Bindings != null)
					ConnectBindings(question, questionGroup.Element);

				foreach (var answer in question.Answers.Values)
				{
					if (answer.Bindings != null)
						ConnectBindings(answer, questionGroup.Element);
				}
			}
		}

		private void RemoveBindingsFromQuestionGroup(int sectionId, int questionGroupId)
		{
			var questionGroup = Sections[sectionId].QuestionGroups[questionGroupId];

			foreach (var question in questionGroup.Questions.Values)
			{
				if (question.Bindings != null)
					DisconnectBindings(question, questionGroup.Element);

				foreach (var answer in question.Answers.Values)
				{
					if (answer.Bindings != null)
						DisconnectBindings(answer, questionGroup.Element);
				}
			}
		}

		/// <summary>
		/// Yields lazily, so the dictionaries are read only while the caller enumerates, and
		/// changing them in the meantime makes the enumeration throw.
		/// </summary>
		public IEnumerable<FormQuestion> FindAllQuestionsOfType(QuestionType typeToFind)
		{
			foreach (var section in Sections.Values)
			{
				foreach (var questionGroup in section.QuestionGroups.Values)
				{
					foreach (var question in questionGroup.Questions.Values)
					{
						if (question.Type == typeToFind)
						{
							yield return question;
						}
					}
				}
			}
		}
	}
}
