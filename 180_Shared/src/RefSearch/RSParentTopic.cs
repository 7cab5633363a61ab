/*
 * Reference search parent topic with its child topics. It picks a default topic for image names
 * and compares instances by Code and Desc.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Shared.RefSearch
{
    public class RSParentTopic : IEquatable<RSParentTopic>
    {
        private const string TopicTypeStructuralString = "Structural";
        private const string TopicTypeContentsString = "Contents";

        public string Desc { get; set; }
        public string Code { get; set; }
        public long Id { get; set; }
        public RSTopic[] Topics { get; set; }

        /// <summary>
        /// Returns the first Structural topic, the first topic when none is Structural, or null
        /// when Topics is empty. For example, types [Contents, Structural, Structural] give index
        /// 1, and [Contents] gives index 0.
        /// </summary>
        public RSTopic DefaultTopic
        {
            get
            {
                int defaultTopicIndex = 0;
                for (int topicIndex = 0; topicIndex < Topics.Length; ++topicIndex)
                {
                    if (Topics[topicIndex].Type.Equals(TopicTypeStructuralString))
                    {
                        defaultTopicIndex = topicIndex;
                        break;
                    }
                }

                if (Topics.Length > 0)
                {
                    return Topics[defaultTopicIndex];
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the RSTopic of type TopicTypeContentsString out of this RSParentTopic's available RSTopics, or null if none.
        /// </summary>
        /// <returns></returns>
        public RSTopic GetContentsTopic()
        {
            foreach (RSTopic topic in Topics)
            {
                if (topic != null && string.Equals(topic.Type, TopicTypeContentsString))
                {
                    return topic;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the RSTopic of type TopicTypeStructuralString out of this RSParentTopic's available RSTopics, or null if none.
        /// </summary>
        /// <returns></returns>
        public RSTopic GetStructuralTopic()
        {
            foreach (RSTopic topic in Topics)
            {
                if (topic != null && string.Equals(topic.Type, TopicTypeStructuralString))
                {
                    return topic;
                }
            }

            return null;
        }

        public string Thumbnail
        {
            // Both image names come from DefaultTopic and are null when Topics is empty.
            get { return DefaultTopic?.Thumbnail; }
        }

        public string FullImage
        {
            get { return DefaultTopic?.FullImage; }
        }


        /// <summary>
        /// Any object that is not an RSParentTopic becomes null through as and so compares unequal.
        /// </summary>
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

            // Id and Topics are ignored, so two rows with the same code and description count as
            // equal even with different keys.
            return pTopic.Code == Code && pTopic.Desc == Desc;
        }

        public override int GetHashCode()
        {
            // Hashes only Code and Desc, matching Equals: the number built from Code's hash is
            // joined to Desc as text, and that string is hashed.
            return (((13 * 7 + Code.GetHashCode()) * 7) + Desc).GetHashCode();
        }
    }
}
