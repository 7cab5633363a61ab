using System;
using System.Collections.Generic;
using Jalterel.Core.Project.CustomForms.Json.Enums;

namespace Jalterel.Core.Project.CustomForms.Json
{
	/// <summary>
	/// The answer to one control. AnswerType decides which of the typed answer fields holds the
	/// value.
	/// </summary>
	public interface IResponseAnswer
	{
		// This is the key for the answer, we can have multiple answers for each control
		string ControlId { get; set; }
		bool IsRequired { get; set; }
		bool IsShown { get; set; }

		// These are only populated at runtime
		ITranslatableText ImageSubfolderName { get; set; }

		AnswerType AnswerType { get; set; }
		string TextAnswer { get; set; }
		int? IntAnswer { get; set; }
		double? DoubleAnswer { get; set; }
		DateTime? DateAnswer { get; set; }
		byte[] SignatureAnswer { get; set; }
		IResponseOption SelectedOption { get; set; }
		List<IResponseOption> SelectedOptions { get; set; }
		List<IResponseImageAnswer> AttachedImageIds { get; set; }

		/// <summary>
		/// IsUnanswered and AlertForRequiredApplies are separate checks, so a required-field alert
		/// can depend on more than the answer being empty.
		/// </summary>
		bool IsUnanswered();
		bool AlertForRequiredApplies();
	}
}
