/*
 * Tracks one product's license counts for a grid row. It keeps an edited copy and an untouched
 * copy of the counts passed in, reports how far the assigned counts have moved between them, and
 * raises PropertyChanged when the shown text changes.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Core.Sys;
using Core.Data;

namespace Core.MP.VelmeRo {
	public class InstallInfo : INotifyPropertyChanged {
		
		[NotNull]
		public readonly LicenseCounts Licenses;
		[NotNull]
		public readonly LicenseCounts Original;

		public InstallInfo(
			[NotNull]
			LicenseCounts licenses)
		{
			// basically, make copies
			this.Licenses = new LicenseCounts(licenses);
			// Requested compares Licenses against this copy, so this copy has to keep the starting
			// values.
			this.Original = new LicenseCounts(licenses);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnChange(
			[NotNull]
			string propName)
		{
			var handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propName));
		}

		/// <summary>
		/// <para>
		/// Text the grid is showing.
		/// </para>
		/// </summary>
		[CanBeNull]
		private string _displayText;

		[CanBeNull]
		public string DisplayText {
			get { return this._displayText; }
			set {
				this._displayText = value;
				this.OnChange("DisplayText");
			}
		}

		[CanBeNull]
		public string Product { get; set; }
		public LicenseCount Requested {
			[NotNull]get {
				LicenseCount adding = this.Licenses.Assigned;
				LicenseCount table = this.Original.Assigned;
				int comp = adding.Compare(table);
				if (comp == 0)
					return LicenseCount.Zero;
				// The sign of Compare picks which count the other is removed from, so the result
				// holds the size of the gap with no direction. Equal counts give Zero.
				return comp <= 0 ?
					table.Remove(adding)
					: adding.Remove(table);
			}
		}

		public int ID { get; set; }

		[CanBeNull]
		public override string ToString() {
			return DisplayText;
		}
	}
}
