/*
 * Extension methods that read and write typed values (booleans, integers, doubles, dates, single
 * and multiple selections, "other" text, signatures, images and strings) on an IFormQuestion by
 * mapping them onto entries of its Answers collection. The selection and boolean methods sort the
 * answer keys so that a position (0, 1, 2, ...) stands for an answer, and they convert between
 * those positions and the real keys. Scalar values are kept in a single answer's Answer,
 * DateAnswer or Signature field. Each SetAnswer overload or setter writes the shape that its
 * matching parse or get method reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms;
using RS = Shared.Res.RS;

namespace CustomForms.Shared
{
	public static class FormQuestionExtensions
	{
		/// <summary>
		/// The lowest-key answer means yes and the next means no, and yes wins if both are
		/// selected. With keys {5, 2} sorted to [2, 5], a selected key 2 gives true. A single
		/// answer returns its flag directly, so null comes back only when there are two or more
		/// answers and neither of the first two is selected.
		/// </summary>
		public static bool? ParseToBoolean(this IFormQuestion question)
		{
			var answerIndices = question.Answers.Keys.ToList();
			answerIndices.Sort();
			if (answerIndices.Count == 1)
			{
				return question.Answers[answerIndices[0]].Selected;
			}

			var yesChecked = question.Answers[answerIndices[0]].Selected;
			var noChecked = question.Answers[answerIndices[1]].Selected;

			if (yesChecked)
			{
				return true;
			}

			if (noChecked)
			{
				return false;
			}

			return null;
		}

		public static List<string> BooleanTextValues(this IFormQuestion question)
		{
			return question.Answers
				.OrderBy(answer => answer.Key)
				.Select(answer => answer.Value.Answer)
				.ToList();
		}

		/// <summary>
		/// With one answer, null is stored as unselected. Otherwise every answer is cleared and
		/// then true selects the first, false the second and null the last; with three answers,
		/// null selects the third, which ParseToBoolean ignores and so reads back as null.
		/// </summary>
		public static void SetAnswer(this IFormQuestion question, bool? boolValue)
		{
			var answers = question.Answers
				.OrderBy(answer => answer.Key)
				.Select(answer => answer.Value)
				.ToList();

			if (answers.Count == 1)
			{
				answers.First().Selected = boolValue ?? false;
				return;
			}

			foreach (var answer in answers)
			{
				answer.Selected = false;
			}

			var selectedAnswer = boolValue == null ? answers.Last() : boolValue.Value ? answers.First() : answers.ElementAt(1);
			selectedAnswer.Selected = true;
		}

		/// <summary>
		/// Null or empty text gives 0. Any other non-numeric text makes Convert.ToInt32 throw a
		/// FormatException.
		/// </summary>
		public static int ParseToInt(this IFormQuestion question)
		{
			var intString = question.Answers.First().Value.Answer;
			if (string.IsNullOrEmpty(intString))
			{
				return 0;
			}

			return Convert.ToInt32(intString);
		}

		public static void SetAnswer(this IFormQuestion question, int answer)
		{
			question.Answers.First().Value.Answer = answer.ToString();
		}

		public static void SetDate(this IFormQuestion question, DateTime? date)
		{
			question.Answers.First().Value.DateAnswer = date;
		}

		public static DateTime? GetDate(this IFormQuestion question)
		{
			return question.Answers.First().Value.DateAnswer;
		}

		/// <summary>
		/// Unparsable text falls back to 0 instead of throwing. TryParse and the double SetAnswer
		/// overload both use the current culture, so values round-trip.
		/// </summary>
		public static double ParseToDouble(this IFormQuestion question)
		{
			var doubleString = question.Answers.First().Value.Answer;
			if (!string.IsNullOrEmpty(doubleString))
			{
				if (double.TryParse(doubleString, out var parsedDouble))
				{
					return parsedDouble;
				}
			}

			return 0.0d;
		}

		public static void SetAnswer(this IFormQuestion question, double answer)
		{
			question.Answers.First().Value.Answer = answer.ToString();
		}

		/// <summary>
		/// Labels come in key order, so a position in this list is the index used by
		/// SelectedOption(s), SetSingleSelectAnswer and the List&lt;int&gt; SetAnswer. The "other"
		/// answer shows the RS.OTHER label rather than its free text.
		/// </summary>
		public static List<string> SelectionOptions(this IFormQuestion question)
		{
			return question.Answers
				.OrderBy(answer => answer.Key)
				.Select(answer => answer.Value)
				.Select(answer => answer.Other ? RS.OTHER : answer.Answer)
				.ToList();
		}

		/// <summary>
		/// Dropdown answers are now stored by Indices, not by their IFormAnswer.Key... because there is only ever one selected answer for Dropdowns.<br></br>
		/// SelectedOption is meant to return the Index of the selected answer.
		/// </summary>
		public static int SelectedOption(this IFormQuestion question)
		{
			// When nothing is selected, -1 is returned.
			return question.SelectedOptions().DefaultIfEmpty(-1).First();
		}

		/// <summary>
		/// Clearing all answers first leaves at most one selected. An out-of-range index, including
		/// the -1 that SelectedOption returns for no selection, leaves nothing selected.
		/// </summary>
		public static void SetSingleSelectAnswer(this IFormQuestion question, int selectedOption)
		{
			foreach (var answer in question.Answers)
			{
				answer.Value.Selected = false;
			}

			var answers = question.Answers.OrderBy(answer => answer.Key).Select(answer => answer.Value).ToList();
			if (selectedOption >= 0 && selectedOption < answers.Count)
			{
				answers[selectedOption].Selected = true;
			}
		}

		/// <summary>
		/// When AllowOther is true, an answer flagged Other must exist, or First throws
		/// InvalidOperationException.
		/// </summary>
		public static bool OtherSelected(this IFormQuestion question)
		{
			if (question.AllowOther)
			{
				return question.Answers.First(answer => answer.Value.Other).Value.Selected;
			}

			return false;
		}

		/// <summary>
		/// Does not check AllowOther and throws if no answer is flagged Other.
		/// </summary>
		public static string GetOtherText(this IFormQuestion question)
		{
			return question.Answers.First(answer => answer.Value.Other).Value.Answer;
		}

		public static void SetOtherText(this IFormQuestion question, string other)
		{
			question.Answers.First(answer => answer.Value.Other).Value.Answer = other;
		}

		/// <summary>
		/// Converts keys to positions in the sorted key list: with keys {10, 20, 30} and 30
		/// selected, the result is [2]. Results follow the collection's enumeration order.
		/// </summary>
		public static List<int> SelectedOptions(this IFormQuestion question)
		{
			var answerIndices = question.Answers.Keys.ToList();
			answerIndices.Sort();
			var selectedOptions = new List<int>();
			foreach (var selectedAnswer in question.Answers.Where(answer => answer.Value.Selected))
			{
				selectedOptions.Add(answerIndices.IndexOf(selectedAnswer.Key));
			}

			return selectedOptions;
		}

		/// <summary>
		/// An index outside 0 to count-1 makes the list indexer throw ArgumentOutOfRangeException.
		/// Duplicate indices just reselect the same answer.
		/// </summary>
		public static void SetAnswer(this IFormQuestion question, List<int> selectedIndices)
		{
			var answerIndices = question.Answers.Keys.ToList();
			answerIndices.Sort();
			foreach (var answer in question.Answers.Values)
			{
				answer.Selected = false;
			}

			foreach (var selectedIndex in selectedIndices)
			{
				question.Answers[answerIndices[selectedIndex]].Selected = true;
			}
		}

		public static byte[] GetSignatureAnswer(this IFormQuestion question)
		{
			return question.Answers.First().Value.Signature;
		}

		public static void SetSignatureAnswer(this IFormQuestion question, byte[] signatureImageData)
		{
			question.Answers.First().Value.Signature = signatureImageData;
		}

		/// <summary>
		/// Replaces every existing answer. A null list leaves the question with no answers, and
		/// each name gets a new answer created with its position.
		/// </summary>
		public static void SetImageAnswers(this IFormQuestion question, List<string> xssNames)
		{
			question.ClearAnswers();

			if (xssNames == null)
			{
				return;
			}

			for (var i = 0; i < xssNames.Count; i++)
			{
				var xssName = xssNames[i];
				var answer = question.AddNewAnswer(i);
				answer.Image = xssName;
			}
		}

		/// <summary>
		/// Answers with an empty Image are skipped, so the count can differ from the number of
		/// answers.
		/// </summary>
		public static List<string> GetImageAnswers(this IFormQuestion question)
		{
			return question.Answers
				.Values
				.Where(answer => !string.IsNullOrEmpty(answer.Image))
				.Select(answer => answer.Image)
				.ToList();
		}

		/// <summary>
		/// Uses the lowest-key answer and throws if there are no answers.
		/// </summary>
		public static string GetStringAnswer(this IFormQuestion question)
		{
			return question.Answers.OrderBy(answer => answer.Key).First().Value.Answer;
		}

		public static void SetAnswer(this IFormQuestion question, string newAnswer)
		{
			question.Answers.OrderBy(answer => answer.Key).First().Value.Answer = newAnswer;
		}

		public static bool IsReadOnly(this IFormQuestion question)
		{
			//All answers have the same new property. Find the first answer and use that one. If there's no answers, then we don't have to check anything.
			var firstAnswer = question.Answers.Values.FirstOrDefault();
			var loadEstpath = false;

			if (firstAnswer != null)
			{
				loadEstpath = firstAnswer.LoadEstPathIntoForm;
			}

			//If either is true, then this question is read only
			return question.LoadEstPathIntoForm || loadEstpath;
		}
	}
}
