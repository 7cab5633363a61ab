using System.Collections.Generic;
using System.Linq;

using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

using Jalterel.Core.Project;

namespace Core.Busi {
	/// <summary>
	/// A container that can merge with another container of the same type
	/// </summary>
	/// <remarks>
	/// In actuality, it's a XactDocContainer of UserPreferenceXactDocContained items, which are also mergeable.
	/// </remarks>
	public class UserPreferenceXactDocContainer<T>
	: XactDocContainer<T>
	, IUserPreferenceData
	where T : UserPreferenceXactDocContained, IUserPreferenceData, new() {
		/// <exception cref="XDException"/>
		protected UserPreferenceXactDocContainer(XMLTag tag) : base(tag) {
		}
		protected UserPreferenceXactDocContainer([NotNull] UserPreferenceXactDocContainer<T> peer) : base(peer) {
		}
		protected UserPreferenceXactDocContainer([NotNull] XactDoc parent, XMLTag tag) : base(parent, tag) {}
		/// <summary>
		/// Merger/diff function. Compares two peer containers and removes duplicates from this container, leaving only the primary property differences.
		/// </summary>
		public bool RemoveMatchingXactDocContainer([NotNull] UserPreferenceXactDocContainer<T> original){
			// Counts failures rather than stopping early, so every contained item is still
			// compared even after one fails.
			int retval = 0; //Failure count
			// Do the obvious (container)
			if(!UserPreferenceXactDoc.RemoveMatchingXactDoc(this, original, null)){
				retval++;
			}
			// Do the same for each contained object
			T theirs;
			// Reused across iterations as the out slot for original.Get; only read when that
			// lookup succeeds.
			T ours = default(T);
			if(GetFirst(out theirs)) {
				do {
					string key = theirs.GetKey();
					// Items without a key, or keys absent from the original, are left untouched
					// and so survive as differences.
					if((key != null) && original.Get(key, out ours)) {
						if(!theirs.RemoveMatching(ours)) {
							retval++;
						}
					}
				} while(GetNext(ref theirs));
			}
			// Empties are pruned from both sides only after the loop, so nothing is removed from a
			// container while it is being walked.
			RemoveEmpties();
			original.RemoveEmpties();
			// True only when the container itself and every matched item compared without failure.
			return retval == 0; //Did any fail?
		}
		/// <summary>
		/// Merger function. Takes changed values from this/source container and transfers them to a target container.
		/// </summary>
		public bool PropagateChangesXactDocContainer([NotNull] UserPreferenceXactDocContainer<T> original, [NotNull] UserPreferenceXactDocContainer<T> target){
			int retval = 0; //Failure count
			// Do the obvious (container)
			if(!UserPreferenceXactDoc.PropagateChangesXactDoc(this, original, target)){
				retval++;
			}
			// Do the same for each contained object
			T theirs;
			T ours = default(T);
			T someonesElse = default(T);
			if(GetFirst(out theirs)) {
				do {
					string key = theirs.GetKey();
					if(key != null) {
						// A key the target lacks gets a fresh copy of this item, never a shared
						// reference.
						if(!target.Get(key, out someonesElse)) { //target doesn't have it, so add a copy
							someonesElse = new T();
							someonesElse.Assign(theirs);
							target.Add(someonesElse);
						} else if(original.Get(key, out ours)) { //Both contained theirs
							if(!theirs.PropagateChanges(ours, someonesElse)) {
								retval++;
							}
						} else {
							// The target has the key but the original does not, so this item
							// replaces the target's wholesale.
							someonesElse.Assign(theirs); //else emplace 'theirs' into target
						}
					}
				} while(GetNext(ref theirs));
			}
			// Were any of the target's items removed by this one?
			if(original.GetFirst(out ours)) {
				do {
					string key = ours.GetKey();
					if(key != null) {
						if(!Get(key, out theirs)) {
							target.Remove(key);
						}
					}
				} while(original.GetNext(ref ours));
			}
			return retval == 0; //Did any fail?
		}
		/// <summary>
		/// Merger/diff function. Compares two peer containers and removes duplicates from this container, leaving only the primary property differences.
		/// </summary>
		public bool RemoveMatching(IUserPreferenceData original) {
			// A peer of another container type cannot be compared, so the call reports failure
			// instead of throwing.
			UserPreferenceXactDocContainer<T> orig = original as UserPreferenceXactDocContainer<T>;
			if(orig == null) {
				return false;
			}
			return RemoveMatchingXactDocContainer(orig);
		}
		/// <summary>
		/// Merger function. Takes changed values from this/source container and transfers them to a target container.
		/// </summary>
		public bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target){
			UserPreferenceXactDocContainer<T> orig = original as UserPreferenceXactDocContainer<T>;
			UserPreferenceXactDocContainer<T> targ = target as UserPreferenceXactDocContainer<T>;
			if(orig == null || targ == null){
				return false;
			}
			return PropagateChangesXactDocContainer(orig, targ);
		}
	}
}
