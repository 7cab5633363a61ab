/*
 * Wraps an XML-backed form as a tree of view models. The form's sections become group containers,
 * each section's question groups become group models, and each question becomes a control model
 * chosen by question type, with every level ordered by its dictionary key. The whole tree is built
 * top down inside the constructors. XmlFormModel also keeps Groups, a flattened list of all groups
 * across containers, which containers refresh through a callback whenever they add or remove a
 * group. Every model holds the root XmlFormModel, which carries the estimate data and the photo
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Shared.Forms.Interface;
using Shared.Res;
using Jalterel.Core.Project.Forms.Old;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Forms.Xml;

namespace Shared.Forms.Xml
{
	public class XmlFormModel : IFormModel, IDisposable
	{
		private readonly IForm _form;
		private readonly bool _isMetric;

		private bool _isReadOnly;

		public List<IFormGroupContainerModel> GroupContainers { get; } = new List<IFormGroupContainerModel>();
		public List<IFormGroupModel> Groups { get; }= new List<IFormGroupModel>();

		public Action<string, string> RefreshForm { get; set; }

		/// <summary>
		/// EstData and PhotoResponseHelper are assigned before InitGroupContainers, so both are
		/// already set while the child models are constructed.
		/// </summary>
		public XmlFormModel(EstData estData, IForm form, bool isMetric, FormsPhotoResponseHelper photoResponseHelper)
		{
			_form = form;
			_isMetric = isMetric;
			EstData = estData;
			PhotoResponseHelper = photoResponseHelper;

			InitGroupContainers();
		}

		private void InitGroupContainers()
		{
			var containers = _form.Sections
				.OrderBy(pair => pair.Key)
				.Select(pair => new XmlGroupContainerModel(pair.Value, pair.Key, UpdateGroups, _isMetric, this));

			GroupContainers.AddRange(containers);

			UpdateGroups();
		}

		/// <summary>
		/// Clears and refills the list instead of patching it, so after each call Groups matches
		/// the containers' current GroupInstances in container order.
		/// </summary>
		private void UpdateGroups()
		{
			Groups.Clear();
			Groups.AddRange(GroupContainers.SelectMany(container => container.GroupInstances));
		}

		public string Title => _form.Title;
		public string Description => _form.Description;
		public bool IsReadOnly => _isReadOnly;
		public bool IsCompleted { get; set; }

		public bool HasCompleteFormFunctionality => false;

		public bool HasControlWithRequiredAlert => false;

		internal bool IsPreliminaryReport => _form.DbCode == "PRELIMINARY_REPORT";
		internal EstData EstData { get; }
		internal FormsPhotoResponseHelper PhotoResponseHelper { get; }
		
		public void Dispose()
		{}
	}

	public class XmlGroupContainerModel : IFormGroupContainerModel
	{
		private readonly IFormSection _section;
		private readonly Action _onGroupsChanged;
		private readonly bool _isMetric;
		private XmlFormModel Model { get; set; }

		public List<IFormGroupModel> GroupInstances { get; } = new List<IFormGroupModel>();

		public XmlGroupContainerModel(IFormSection section, int sectionId, Action onGroupsChanged, bool isMetric, XmlFormModel model)
		{
			_section = section;
			// The section's dictionary key, converted to a string, serves as the container id.
			GroupContainerId = sectionId.ToString();
			_onGroupsChanged = onGroupsChanged;
			_isMetric = isMetric;
			Model = model;

			InitGroups();
		}

		private void InitGroups()
		{
			var groups = _section.QuestionGroups
				.OrderBy(pair => pair.Key)
				.Select(pair => new XmlGroupModel(pair.Value, this, _isMetric, Model));

			GroupInstances.AddRange(groups);
		}

		public string GroupContainerId { get; }
		public string Name => _section.Description;
		public bool ShowGroupContainer => _section.Show;
		public bool Duplicatable => _section.CanDuplicateQuestions;
		public bool ShowRemoveGroupInstance => Duplicatable;
		public bool HasControlWithRequiredAlert => false;
		
		public IFormGroupModel AddNewGroup()
		{
			if (!Duplicatable)
				return null;
			
			// Assumes the section is an XmlFormSection. DuplicateQuestions returns the key of the
			// new question group, which is then used to fetch that group from QuestionGroups; the
			// new model is appended at the end of GroupInstances.
			var questionGroupIndex = ((XmlFormSection) _section).DuplicateQuestions();
			var newGroupModel = new XmlGroupModel(_section.QuestionGroups[questionGroupIndex], this, _isMetric, Model);
			GroupInstances.Add(newGroupModel);
			
			// Refreshes the form's flattened Groups list so it includes the new group.
			_onGroupsChanged?.Invoke();
			return newGroupModel;
		}

		public bool RemoveGroup(int groupIndex)
		{
			// groupIndex is a position in GroupInstances, whereas the section removes questions by
			// the group's own Id (model.Index); the two need not be the same number. Groups whose
			// parent is another container are refused.
			if (!Duplicatable || GroupInstances[groupIndex].ParentContainer != this)
				return false;

			var model = (XmlGroupModel) GroupInstances[groupIndex];
			((XmlFormSection) _section).RemoveQuestions(model.Index);
			GroupInstances.RemoveAt(groupIndex);
			
			_onGroupsChanged?.Invoke();
			return true;
		}
	}

	public class XmlGroupModel : IFormGroupModel
	{
		private readonly IFormQuestionGroup _group;
		private readonly bool _isMetric;
		private bool _readOnly;
		private XmlFormModel Model { get; }

		public List<IFormBaseControlModel> Controls { get; } = new List<IFormBaseControlModel>();
		
		public XmlGroupModel(IFormQuestionGroup questionGroup, IFormGroupContainerModel parentContainer, bool isMetric, XmlFormModel model)
		{
			_group = questionGroup;
			// A new GUID is made for each instance, so the id identifies this model object rather
			// than the underlying question group.
			InstanceId = Guid.NewGuid().ToString();
			ParentContainer = parentContainer;
			_isMetric = isMetric;
			Model = model;

			InitControls();
		}

		private void InitControls()
		{
			var controls = _group.Questions
				.OrderBy(pair => pair.Key)
				.Select(pair => CreateControlModel(pair.Value));
			
			Controls.AddRange(controls);
		}
		
		/// <summary>
		/// Picks the control model class from the question type. Only measurement controls receive
		/// the metric flag, and Text or any type not listed falls back to a text control.
		/// </summary>
		private IFormBaseControlModel CreateControlModel(IFormQuestion question)
		{
			switch (question.Type)
			{
				case QuestionType.Integer:
					return new XmlControlIntModel(question, this, Model);
				case QuestionType.SingleLevelMeasurement:
					return new XmlControlMeasurementModel(question, this, _isMetric, Model);
				case QuestionType.Double:
				case QuestionType.Percentage:
				case QuestionType.Currency:
					return new XmlControlDoubleModel(question, this, Model);
				case QuestionType.Date:
				case QuestionType.Time:
				case QuestionType.DateTime:
					return new XmlControlDateModel(question, this, Model);
				case QuestionType.Signature:
					return new XmlControlSignatureModel(question, this, Model);
				case QuestionType.PhotoAttachment:
					return new XmlControlAttachmentsModel(question, this, Model);
				case QuestionType.StaticSelection:
				case QuestionType.DynamicSelection:
				case QuestionType.RoomSelection:
					return new XmlControlSelectionModel(question, this, Model);
				case QuestionType.StaticMultipleSelection:
				case QuestionType.DynamicMultipleSelection:
					return new XmlControlMultiSelectionModel(question, this, Model);
				case QuestionType.Text:
				default:
					return new XmlControlTextModel(question, this, Model);
			}
		}

		public IFormGroupContainerModel ParentContainer { get; }
		public string InstanceId { get; }
		public bool IsReadOnly => _readOnly;
		public bool ShowGroup => ParentContainer.ShowGroupContainer;

        public bool HasRequiredControls => false;

        public bool HasControlWithRequiredAlert => false;

        /// <summary>
        /// This is the question group's Id, which RemoveGroup passes to the section to remove this
        /// group's questions.
        /// </summary>
        public int Index => _group.Id;
	}

	public class XmlOptionModel : IFormOptionModel
	{
		private IFormAnswer _answer;


		public string ModelId { get; } = Guid.NewGuid().ToString();

		public XmlOptionModel([NotNull] IFormAnswer answer, XmlControlSelectionModel parentControl)
		{
			_answer = answer;
			Control = parentControl;
		}

		/// <summary>
		/// The setter does not change the answer itself; it hands the new value to the parent
		/// selection control's OnOptionSelected, so every change goes through the control.
		/// </summary>
		public bool Selected
		{
			get => _answer.Selected;
			set => Control.OnOptionSelected(this, value);
		}

		public IFormControlSelectionModel Control { get; }
		public int AnswerKey => _answer.Id;
		/// <summary>
		/// Answers marked Other show the resource text RS.OTHER instead of their stored answer
		/// text.
		/// </summary>
		public string Name => _answer.Other ? RS.OTHER : _answer.Answer;
		public bool IsOther => _answer.Other;
		public bool IsDirectlyEditable => Control.IsEditingAllowed;
	}
}
