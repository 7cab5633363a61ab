/*
 * Compares and merges user preference documents of two kinds, stand-alone and contained in a
 * parent, through one pair of shared static routines. RemoveMatchingXactDoc removes what a changed
 * document has in common with its original, and PropagateChangesXactDoc carries a changed
 * document's differences from its original into a target. Both handle their own attributes first,
 * then use reflection to walk every readable, non-indexed, class-typed public property and recurse
 * into values that implement IUserPreferenceData. Each routine returns true only when every child
 * call succeeds and none throws.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Busi
{
    public class UserPreferenceXactDoc : XactDoc, IUserPreferenceData
    {
        protected UserPreferenceXactDoc(XMLTag tag) : base(tag) { }

        protected UserPreferenceXactDoc([NotNull]UserPreferenceXactDoc peer) : base(peer) { }
        protected UserPreferenceXactDoc([NotNull]XactDoc parent, XMLTag tag) : base(parent, tag) { }

        /// <summary>
        /// Removes the matching parts of a UserPreference XactDoc
        /// </summary>
        /// <param name="changed">The final version</param>
        /// <param name="original">The original version</param>
        /// <returns>True if the type is entirely removed, otherwise false</returns>
        public static bool RemoveMatchingXactDoc([NotNull]XactDoc changed, [NotNull]XactDoc original, [CanBeNull]List<XMLTag> keyTags)
        {
            changed.RemoveMatchingAttributes(original, keyTags);

            int childrenCount = 0;
            foreach (var iinfo in changed.GetType().GetProperties())
            {
                try
                {
                    //Get the property type but only select it IF it is a ClassType and it's not an indexed property
                    if (!iinfo.PropertyType.IsClass ||
                        !iinfo.CanRead ||
                        iinfo.GetIndexParameters().Length > 0)
                        continue;

                    // String properties also pass the class check above; their values fail the
                    // IUserPreferenceData cast below and are skipped.
                    object objChanged = iinfo.GetValue(changed, null);

                    var userPreferenceObject = objChanged as IUserPreferenceData;
                    if (userPreferenceObject == null)
                        continue;

                    var originalObject = iinfo.GetValue(original, null) as IUserPreferenceData;
                    if (!userPreferenceObject.RemoveMatching(originalObject))
                        childrenCount++;
                }
                catch
                {
                    //We can't do this one!
                    childrenCount++;
                }
            }

            // Runs after all children are handled, so nodes emptied by the recursion are removed
            // from both documents.
            changed.RemoveEmpties();
            original.RemoveEmpties();

            return childrenCount == 0;
        }

        /// <summary>
        /// Works like RemoveMatchingXactDoc, but each child value is looked up in the original and
        /// the target, and no empty nodes are removed afterwards.
        /// </summary>
        public static bool PropagateChangesXactDoc([NotNull]XactDoc changed, [NotNull]XactDoc original, [NotNull]XactDoc target)
        {
            changed.PropagateAttributeChanges(original, target);

            int childrenCount = 0;
            foreach (var iinfo in changed.GetType().GetProperties())
            {
                try
                {
                    //Get the property type but only select it IF it is a ClassType and it's not an indexed property
                    if (!iinfo.PropertyType.IsClass ||
                        !iinfo.CanRead ||
                        iinfo.GetIndexParameters().Length > 0)
                        continue;

                    var objChanged = iinfo.GetValue(changed, null) as IUserPreferenceData;
                    if (objChanged == null)
                        continue;

                    var objOriginal = iinfo.GetValue(original, null) as IUserPreferenceData;
                    var objTarget = iinfo.GetValue(target, null) as IUserPreferenceData;

                    if (!objChanged.PropagateChanges(objOriginal, objTarget))
                        childrenCount++;
                }
                catch
                {
                    childrenCount++;
                }
            }

            return childrenCount == 0;
        }

        /// <summary>
        /// Compares against another stand-alone document only; any other original type returns
        /// false without changing anything. No key tags are passed for attribute matching.
        /// </summary>
        public bool RemoveMatching(IUserPreferenceData original)
        {
            var originalDoc = original as UserPreferenceXactDoc;
            if (originalDoc == null)
                return false;

            return RemoveMatchingXactDoc(this, originalDoc, null);
        }

        public bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target)
        {
            var originalDoc = original as UserPreferenceXactDoc;
            var targetDoc = target as UserPreferenceXactDoc;

            if (originalDoc == null || targetDoc == null)
                return false;

            return PropagateChangesXactDoc(this, originalDoc, targetDoc);
        }
    }

    /// <summary>
    /// Preference node stored inside a parent document; subclasses must supply a key and the key
    /// tags, which are passed along when attributes are matched against the original.
    /// </summary>
    public abstract class UserPreferenceXactDocContained : XactDocContained, IUserPreferenceData
    {
        protected UserPreferenceXactDocContained(XMLTag tag) : base(tag) { }

        protected UserPreferenceXactDocContained([NotNull]UserPreferenceXactDocContained peer) : base(peer) { }
        protected UserPreferenceXactDocContained([NotNull]XactDoc parent, XMLTag tag) : base(parent, tag) { }

        public abstract override string GetKey();
        public abstract List<XMLTag> GetKeyTags();

        public bool RemoveMatching(IUserPreferenceData original)
        {
            var originalDoc = original as UserPreferenceXactDocContained;
            if (originalDoc == null)
                return false;

            // Unlike the stand-alone document, this passes GetKeyTags to attribute matching.
            return UserPreferenceXactDoc.RemoveMatchingXactDoc(this, originalDoc, GetKeyTags());
        }

        public bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target)
        {
            var originalDoc = original as UserPreferenceXactDocContained;
            var targetDoc = target as UserPreferenceXactDocContained;

            if (originalDoc == null || targetDoc == null)
                return false;

            return UserPreferenceXactDoc.PropagateChangesXactDoc(this, originalDoc, targetDoc);
        }
    }
}
