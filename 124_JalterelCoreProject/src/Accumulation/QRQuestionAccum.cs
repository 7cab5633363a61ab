/*
 * Sorts the questions of a QrData document into buckets keyed by question group ID. A catch-all
 * bucket under ID -1 takes questions whose group is not found. Accumulate clears and rebuilds
 * everything, then drops buckets that ended up empty. The catch-all therefore survives only if
 * some question landed in it.
 */
using System.Diagnostics;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRQuestionAccum : SysSortedList<int, QuestionsByGroup>
	{
		public bool Accumulated { get; private set; }

		public void Accumulate(IQrDataDoc qrData)
		{
			Clear();
			foreach (var questGroup in qrData.QuestionGroups.Items)
			{
				Add(questGroup.ID, new QuestionsByGroup(questGroup));
			}
			// The catch-all bucket wraps a fresh item from the question group collection, with its
			// ID forced to -1.
			var defaultQuestionGroup = qrData.QuestionGroups.CreateItem();
			defaultQuestionGroup.ID = -1;
			var unknownGroup = new QuestionsByGroup( defaultQuestionGroup );
			Add(-1, unknownGroup);

			foreach (var quest in qrData.Questions.Items)
			{
				var questionGroupID = quest.Group;
				QuestionsByGroup questionGroup;

				if (!TryGetValue(questionGroupID, out questionGroup))
				{
					Debug.WriteLine("Question '" + quest.Description + "' refers to non existant group ID " + questionGroupID);

					unknownGroup.Add(quest);
					continue;
				}
				questionGroup.Add(quest);
			}

			// Walking backwards keeps the indexes not yet visited valid after RemoveAt shifts
			// later entries down.
			for (var idx = Count - 1; idx >= 0; --idx)
			{
				QuestionsByGroup questionGroup;
				GetByIndex(idx, out questionGroup);
				if (questionGroup.QuestionCount == 0)
				{
					RemoveAt(idx);
				}
			}
			Accumulated = true;
		}
	}
}
