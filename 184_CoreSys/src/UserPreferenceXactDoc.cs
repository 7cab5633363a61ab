/*
 * Compares and merges trees of user preference XML documents in two ways: RemoveMatching strips
 * from a changed document whatever still equals an original, and PropagateChanges carries the
 * differences between changed and original onto a third target. A plain document, a keyed
 * container and a keyed contained entry each implement IUserPreferenceData. Each one casts its
 * arguments to its own kind, returns false on a mismatch, and hands off to the static helpers on
 * UserPreferenceXactDoc. Those helpers handle attributes first and then use reflection to recurse
 * into every readable, non-indexed, class-typed property that implements the interface. Containers
 * also pair their entries by GetKey. Failures are counted rather than thrown, so a true result
 * means no step failed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using X = Core.Sys;

namespace Core.Sys {
    public interface IUserPreferenceData {
        /// <summary>
        /// Returns true on success; every implementation here returns false when original is not
        /// its own kind.
        /// </summary>
        bool RemoveMatching(IUserPreferenceData original);
        /// <summary>
        /// Returns false when original or target is null or of another kind.
        /// </summary>
        bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target);
    }
        
    /// <summary>
    /// An XML derived object that stores user preference data
    /// This class is NOT thread-safe
    /// </summary>
    public class UserPreferenceXactDoc : X.XactDoc, IUserPreferenceData {
        
        protected UserPreferenceXactDoc(X.XMLTag tag)
            : base(tag) {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected UserPreferenceXactDoc([NotNull] UserPreferenceXactDoc peer)
            : base(peer) {
        }
        
        protected UserPreferenceXactDoc([NotNull] X.XactDoc parent, X.XMLTag tag)
            : base(parent, tag) {
        }

        /// <summary>
        /// Remove attributes and contained entries from the changed object if they are unchanged from the original
        /// This original should most likely be initialized from a default instance of this object
        /// </summary>
        /// <param name="changed">The derived XactDoc containing the potentially changed data</param>
        /// <param name="original">The original derived XactDoc containing the comparison data</param>
        /// <param name="keyTags">If there are multiple indices to search that are not inherently unique, there should be tags in this list that form a column primary key</param>
        public static bool RemoveMatchingXactDoc([NotNull] X.XactDoc changed, [NotNull] X.XactDoc original, [CanBeNull] List<X.XMLTag> keyTags) {
            // Attributes are handled before nested properties, and keyTags reaches only this
            // attribute step, not the nested calls.
            changed.RemoveMatchingAttributes(original, keyTags);

            // Counts failed nested calls and caught exceptions; one failure does not stop the
            // remaining properties from being processed.
            int errors = 0;
            // Uses the runtime type of changed, so properties declared on derived classes are
            // visited too.
            PropertyInfo[] properties = changed.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in properties) {
                try {
                    // Keeps only readable reference-type properties without index parameters.
                    // Indexers are skipped because GetValue with null arguments would throw;
                    // strings pass this test but fail the interface cast below.
                    if (!(propertyInfo.PropertyType.IsClass && propertyInfo.CanRead && propertyInfo.GetIndexParameters().Length==0))
                        continue;

                    object changedValue = propertyInfo.GetValue(changed, null);

                        if (changedValue != null) {
                            IUserPreferenceData changedPreferenceData = changedValue as IUserPreferenceData;
                            if (changedPreferenceData!=null){
                                // If original's property is null, the nested RemoveMatching gets
                                // null and, for the types in this file, returns false, which is
                                // counted as an error. A property missing from original's runtime
                                // type makes GetValue throw, which the catch counts.
                                IUserPreferenceData originalValue = propertyInfo.GetValue(original, null) as IUserPreferenceData;
                                if (!changedPreferenceData.RemoveMatching(originalValue))
                                    errors++;
                            }
                        }
                } catch {
                     // Any reflection or nested exception counts as one error for that property.
                     errors++;
                }
            }

            // Both documents go through RemoveEmpties only after every nested property has been
            // processed.
            changed.RemoveEmpties();
            original.RemoveEmpties();

            // True only if the attribute step was followed by zero nested failures; the attribute
            // call's own outcome is not checked here.
            return (errors == 0);
        }

        /// <summary>
        /// Not thread-safe
        /// </summary>
        public static bool PropagateChangesXactDoc([NotNull] X.XactDoc changed, [NotNull] X.XactDoc original, [NotNull] X.XactDoc target) {
            // Attribute changes are propagated before nested properties, and their outcome is not
            // counted.
            changed.PropagateAttributeChanges(original, target);

            int errors = 0;
            PropertyInfo[] properties = changed.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in properties) {
                try {
                    if (!(propertyInfo.PropertyType.IsClass && propertyInfo.CanRead && propertyInfo.GetIndexParameters().Length == 0))
                        continue;

                    IUserPreferenceData changedUserPrefence = propertyInfo.GetValue(changed, null) as IUserPreferenceData;
                    if (changedUserPrefence != null) {
                        // Either value may be null; the nested PropagateChanges then returns false
                        // for the types here, and one error is counted.
                        IUserPreferenceData originalUserPreference = propertyInfo.GetValue(original, null) as IUserPreferenceData;
                        IUserPreferenceData targetUserPreference = propertyInfo.GetValue(target, null) as IUserPreferenceData;

                        if (!changedUserPrefence.PropagateChanges(originalUserPreference, targetUserPreference))
                            errors++;
                    }
                } catch {
                     errors++;
                }
            }

            return (errors == 0);
        }

        public bool RemoveMatching(IUserPreferenceData original) {
            UserPreferenceXactDoc casted = original as UserPreferenceXactDoc;
            if (casted == null)
                return false;

            // Plain documents supply no key tags.
            return RemoveMatchingXactDoc(this, casted, null);
        }
        public bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target) {
            
            UserPreferenceXactDoc originalCasted = original as UserPreferenceXactDoc;
            UserPreferenceXactDoc targetCasted = target as UserPreferenceXactDoc;

            // Both must cast, otherwise nothing is propagated.
            if (originalCasted == null || targetCasted == null)
                return false;
            
            return PropagateChangesXactDoc(this, originalCasted, targetCasted);
        }

    }

    /// <summary>
    /// T must be a keyed contained entry with a parameterless constructor, which is used to create
    /// new target entries.
    /// </summary>
    public class UserPreferenceXactDocContainer<T> : X.XactDocContainer<T> , IUserPreferenceData where T: UserPreferenceXactDocContained,IUserPreferenceData,new(){

        protected UserPreferenceXactDocContainer(X.XMLTag tag)
            : base(tag) {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected UserPreferenceXactDocContainer([NotNull] UserPreferenceXactDocContainer<T> peer)
            : base(peer) {
        }

        protected UserPreferenceXactDocContainer([NotNull] X.XactDoc parent, X.XMLTag tag)
            : base(parent, tag) {
        }

        public bool RemoveMatchingXactDocContainer([NotNull] UserPreferenceXactDocContainer<T> original) {
            int errors = 0;
            // The container's own attributes and properties are handled like a plain document,
            // with no key tags.
            if (!UserPreferenceXactDoc.RemoveMatchingXactDoc(this, original, null))
                errors += 1;

            T changedContained;
            if (this.GetFirst(out changedContained)) {
                do {

                    T originalContained;

                    // Entries with a null key are skipped. Entries whose key is missing from
                    // original are kept untouched and are not counted as errors.
                    string containedKey = changedContained.GetKey();
                    // Short-circuiting means RemoveMatching runs only when original holds an entry
                    // with the same key.
                    if (containedKey!=null && original.Get(containedKey,out originalContained)
                        && !changedContained.RemoveMatching(originalContained))
                            errors += 1;
                    
                } while (this.GetNext(ref changedContained));
            }

            // Empty-removal runs after every entry has been processed.
            this.RemoveEmpties();
            original.RemoveEmpties();

            return (errors == 0);
        }

        /// <summary>
        /// Not thread-safe
        /// NOTE: this propagates changes including those that add or remove entries
        /// </summary>
        public bool PropagateChangesXactDocContainer([NotNull] UserPreferenceXactDocContainer<T> original, [NotNull] UserPreferenceXactDocContainer<T> target) {

            int errors = 0;

            if (!UserPreferenceXactDoc.PropagateChangesXactDoc(this, original, target))
                errors += 1;


            T changedContained;
            // Declared outside the loop because the removal pass below reuses it.
            T originalContained;
            if (this.GetFirst(out changedContained)) {
                do {

                    T targetContained;

                    string containedKey = changedContained.GetKey();

                    if (containedKey != null) {
                        // If the key is absent from target, a copy of the changed entry is added.
                        // For example, a changed key "x" missing from target becomes a new target
                        // entry assigned from changed.
                        if (!target.Get(containedKey, out targetContained)){
                            targetContained = new T();
                            targetContained.Assign(changedContained);
                            target.Add(targetContained);
                        } else  if (original.Get(containedKey, out originalContained)) {
                            if (!changedContained.PropagateChanges(originalContained, targetContained))
                                errors += 1;
                        } else {
                            // If the key is in target but new relative to original, the target
                            // entry is overwritten wholesale from changed.
                            targetContained.Assign(changedContained);
                        }
                    }


                } while (this.GetNext(ref changedContained));
            }

            //update entries that have been removed on "this"
            if (original.GetFirst(out originalContained)) {
                do {

                    // Example: original {a,b} and changed {a} remove b from target. Target keys
                    // found in neither original nor changed are left alone.
                    string containedKey = originalContained.GetKey();
                    // The out value is unused; only whether the key exists in this matters.
                    if (containedKey != null && !this.Get(containedKey, out changedContained)){
                        target.Remove(containedKey);
                    }

                } while (original.GetNext(ref originalContained));
            }
        
            // Removals from target are not counted as errors.
            return (errors == 0);
        }

        public bool RemoveMatching(IUserPreferenceData original) {
            UserPreferenceXactDocContainer<T> casted = original as UserPreferenceXactDocContainer<T>;
            if (casted == null)
                return false;
            // Requires original to be a container of the same T.
            return RemoveMatchingXactDocContainer(casted);
        }
        public bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target) {

            UserPreferenceXactDocContainer<T> originalCasted = original as UserPreferenceXactDocContainer<T>;
            UserPreferenceXactDocContainer<T> targetCasted = target as UserPreferenceXactDocContainer<T>;

            if (originalCasted == null || targetCasted == null)
                return false;

            return this.PropagateChangesXactDocContainer(originalCasted, targetCasted);
        }
    }

    /// <summary>
    /// Subclasses supply the key that containers use to pair entries and the key tags passed to
    /// attribute removal.
    /// </summary>
    public abstract class UserPreferenceXactDocContained : X.XactDocContained, IUserPreferenceData {

        /// <summary>
        /// A null key makes the container logic skip this entry.
        /// </summary>
        public abstract override string GetKey();

        /// <summary>
        /// If there are multiple indices to search that are not inherently unique, there should be tags in this list that form a column primary key
        /// </summary>
        public abstract List<X.XMLTag> GetKeyTags();

        protected UserPreferenceXactDocContained(X.XMLTag tag)
            : base(tag) {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        protected UserPreferenceXactDocContained([NotNull] UserPreferenceXactDocContained peer)
            : base(peer) {
        }
        
        protected UserPreferenceXactDocContained([NotNull] X.XactDoc parent, X.XMLTag tag)
            : base(parent, tag) {
        }

        public bool RemoveMatching(IUserPreferenceData original) {
            UserPreferenceXactDocContained casted = original as UserPreferenceXactDocContained;
            if (casted == null)
                return false;

            // Unlike plain documents, passes this entry's key tags to attribute removal.
            return UserPreferenceXactDoc.RemoveMatchingXactDoc(this, casted, GetKeyTags());        
        }

        public bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target) {            
            UserPreferenceXactDocContained originalCasted = original as UserPreferenceXactDocContained;
            UserPreferenceXactDocContained targetCasted = target as UserPreferenceXactDocContained;

            if (originalCasted == null || targetCasted == null)
                return false;

            // Entries delegate to the same static three-way helper as plain documents.
            return UserPreferenceXactDoc.PropagateChangesXactDoc(this, originalCasted, targetCasted);
        }
    }

}
