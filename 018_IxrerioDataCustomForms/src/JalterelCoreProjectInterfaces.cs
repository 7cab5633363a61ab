using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms;
using JcpEditable = Jalterel.Core.Project.Editable;
using JcpQuestionType = Jalterel.Core.Project.CustomForms.QuestionType;

namespace Ixrerio.Data.CustomForms
{
	// The forms, sections, question groups, questions and answers joined to their Jalterel.Core.Project
	// interfaces (CustomForms.Shared, Ixrerio.Busi and the estimate's forms view hand them on as IForm and the
	// rest). The interfaces' dictionaries are keyed as this folder's own and hold the same objects; QuestionType
	// and Editable are numbered alike in both assemblies.

	public partial class FormsData : IFormsData
	{
		Dictionary<int, IForm> IFormsData.Forms
		{
			get { return Forms.ToDictionary(pair => pair.Key, pair => (IForm)pair.Value); }
		}
	}

	public partial class Form : IForm
	{
		Dictionary<int, IFormSection> IForm.Sections
		{
			get { return Sections.ToDictionary(pair => pair.Key, pair => (IFormSection)pair.Value); }
		}
	}

	public partial class FormSection : IFormSection
	{
		Dictionary<int, IFormQuestionGroup> IFormSection.QuestionGroups
		{
			get { return QuestionGroups.ToDictionary(pair => pair.Key, pair => (IFormQuestionGroup)pair.Value); }
		}
	}

	public partial class FormQuestionGroup : IFormQuestionGroup
	{
		Dictionary<int, IFormQuestion> IFormQuestionGroup.Questions
		{
			get { return Questions.ToDictionary(pair => pair.Key, pair => (IFormQuestion)pair.Value); }
		}
	}

	public partial class FormQuestion : IFormQuestion
	{
		Dictionary<int, IFormAnswer> IFormQuestion.Answers
		{
			get { return Answers.ToDictionary(pair => pair.Key, pair => (IFormAnswer)pair.Value); }
		}

		JcpQuestionType IFormQuestion.Type
		{
			get { return (JcpQuestionType)Type; }
			set { Type = (QuestionType)value; }
		}

		IFormAnswer IFormQuestion.AddNewAnswer(int key)
		{
			return AddNewAnswer(key);
		}
	}

	public partial class FormAnswer : IFormAnswer
	{
		JcpEditable IFormAnswer.Editable
		{
			get { return (JcpEditable)Editable; }
		}
	}
}
