/*
 * Represents a parent topic with its child topics, picks the default topic and derives image names
 * from it. Equality compares only code and description.
 */
using System;
using System.Linq;

namespace Shared.RefSearch
{
	public class RSParentTopic : IEquatable<RSParentTopic>
	{
		const string TopicTypeStructuralString = "Structural";
		const string TopicTypeContentsString = "Contents";

		public string Desc { get; set; }
		public string Code { get; set; }
		public long Id { get; set; }
		public RSTopic[] Topics { get; set; }

		public RSTopic DefaultTopic
		{
			get
			{
				// Falls back to the first topic when none is Structural; an empty array gives
				// null.
				int defaultTopicIndex = 0;
				for (int i = 0; i < Topics.Length; i++)
				{
					if (Topics[i].Type.Equals(TopicTypeStructuralString))
					{
						defaultTopicIndex = i;
						break;
					}
				}

				return Topics.Length != 0 ? Topics[defaultTopicIndex] : null;
			}
		}

		public RSTopic GetContentsTopic()
		{
			// Null entries are skipped here, unlike in DefaultTopic.
			return Topics.FirstOrDefault(topic => topic != null && String.Equals(topic.Type, TopicTypeContentsString));
		}

		public RSTopic GetStructuralTopic()
		{
			return Topics.FirstOrDefault(topic => topic != null && String.Equals(topic.Type, TopicTypeStructuralString));
		}

		public string Thumbnail => DefaultTopic?.Thumbnail;
		public string FullImage => DefaultTopic?.FullImage;

		public override bool Equals(object pTopic)
		{
			if (pTopic == null)
				return false;

			return Equals(pTopic as RSParentTopic);
		}

		public bool Equals(RSParentTopic pTopic)
		{
			if (pTopic == null)
				return false;

			// Id is ignored, so two rows with the same code and description are equal.
			return pTopic.Code == Code && pTopic.Desc == Desc;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Hashes the same two fields that Equals compares, so equal topics share a hash.
				int hash = 13;
				hash = hash * 7 + (Code != null ? Code.GetHashCode() : 0);
				hash = hash * 7 + (Desc != null ? Desc.GetHashCode() : 0);
				return hash;
			}
		}
	}
}
