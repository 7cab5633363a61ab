/*
 * Keeps the list of departments for one country and instance, each carrying a DoAction flag that
 * marks it for download. Initialize fills an empty list from an update document of the same
 * country. Synchronize merges a newer copy of this document once the base merge agrees: matching
 * entries are updated, new ones added and ones no longer listed removed. DownloadCount,
 * SetDefaultDownloadState and ContainsDepartment read or reset the DoAction flags.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data {
	public class XCMILDepartmentsDoc : XCMILExtendedContainer<XCMILDepartmentDoc> {
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_DEPARTMENTS");

		protected override XMLTag EleTag { get { return TAG_ID; } }

		public XCMILDepartmentsDoc() : base(TAG_ID) { }

		public XCMILDepartmentsDoc(CountryType country) : this(country, string.Empty) { }

		public XCMILDepartmentsDoc(CountryType country, [NotNull] string instanceID)
			: this() {
			Country = country;
			InstanceID = instanceID;
		}

		public XCMILDepartmentsDoc([NotNull] XCMILDepartmentsDoc peer) : base(peer) { }

		public void Assign([NotNull] XCMILDepartmentsDoc peer) {
			base.Assign(peer);
		}

		public int DownloadCount {
			get {
				int count = 0;
				foreach (XCMILDepartmentDoc iter in this) {
					if (iter.DoAction) {
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// If any of the values in the passed XML document do not match what we have stored, update ourself
		/// </summary>
		/// <param name="updatedDepartments"></param>
		public bool Synchronize([NotNull] XCMILDepartmentsDoc updatedDepartments) {
			if (base.Synchronize(updatedDepartments)) {
				// New entries are gathered first and added after the loop, so the inner scan of
				// this list does not see them and the list is not changed while it is being
				// enumerated.
				List<XCMILDepartmentDoc> newDepts = new List<XCMILDepartmentDoc>();
				foreach (XCMILDepartmentDoc iter in updatedDepartments) {
					if (iter.IsHierarchy == false) {
						bool newDept = true;
						foreach (XCMILDepartmentDoc ours in this) {
							if (ours.ID.ToLower() == iter.ID.ToLower()) {
								ours.Synchronize(iter);
								newDept = false;
								break;
							}
						}

						if (newDept) {
							// Here IsHierarchy is already false, so the fourth argument equals
							// IsXCDefault.
							XCMILDepartmentDoc newDept2 = new XCMILDepartmentDoc(iter.ID, iter.Name, iter.IsXCDefault, iter.IsHierarchy || iter.IsXCDefault, iter.IsHierarchy, iter.FileLength);
							newDepts.Add(newDept2);
						}
					}
				}

				foreach (XCMILDepartmentDoc newDept in newDepts) {
					Add(newDept);
				}

				// Runs backwards so removing an entry does not shift the ones still to be visited.
				for (int i = Count - 1; i >= 0; i--) {
					XCMILDepartmentDoc ourDept = this[i];
					if (ourDept != null) {
						if (updatedDepartments.Contains(ourDept.ID) == false) {
							Remove(ourDept);
						}
					}
				}

				return true;
			}

			return false;
		}


		public bool Initialize([NotNull] XCMILUpdateDepartmentsDoc updateDepartments) {
			bool retVal = false;

			// Only an empty list whose country matches is filled; it returns true even if every
			// entry was a hierarchy entry and nothing was added.
			if (Count == 0) {
				if (Country == updateDepartments.Country) {
					LargeThreshhold = updateDepartments.LargeThreshhold;
					VeryLargeThreshhold = updateDepartments.VeryLargeThreshhold;
					foreach (XCMILUpdateDepartmentDoc iter in updateDepartments) {
						if (iter.IsHierarchy == false) {
							XCMILDepartmentDoc newDept = new XCMILDepartmentDoc(iter.ID, iter.Name, iter.IsXCDefault, iter.IsXCDefault, iter.IsHierarchy, iter.FileLength);
							Add(newDept);
						}
					}
					retVal = true;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Default download state should match that of the XC Default state
		/// </summary>
		public void SetDefaultDownloadState() {
			foreach (XCMILDepartmentDoc iter in this) {
				iter.DoAction = iter.IsXCDefault;
			}
		}

		public bool ContainsDepartment(string departmentID, bool includeSpecialDepartment=true) {
			// The Hierarchy ID counts as present in any letter case unless the caller excludes it.
			// Other IDs need an exact, case-sensitive match, and a listed department whose
			// DoAction is false reads as false.
			if(includeSpecialDepartment && string.Equals(departmentID, "Hierarchy", System.StringComparison.CurrentCultureIgnoreCase)) {
				return true;
			}
			foreach (XCMILDepartmentDoc dept in this) {
				if (dept.ID == departmentID) {
					return dept.DoAction;
				}
			}
			return false;
		}
	}
}
