/*
 * Report template selection item whose profile and company-type lists are held as KeyList objects
 * and serialized as comma-wrapped strings through ProfilesString and CompanyTypesString.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using System;
	using Core.Data;
	using Jalterel.Core.Project.Report;
	using Core.Sys.NoRes;
	using Jalterel.Core.Collections;
	using System.Runtime.Serialization;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	[System.Runtime.Serialization.KnownType(typeof(ReportTemplatePlusDocData))]
	public class ReportTemplateSelectionItem : ReportTemplateKey
	{
		/// <summary>
		/// Both lists start empty but become null when their string setter receives null.
		/// </summary>
		private KeyList _profiles = new KeyList();
		
		private KeyList _companyTypes = new KeyList();

		public ReportTemplateSelectionItem()
		{
		}

		[System.Runtime.Serialization.DataMember]
		public bool Excludes { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public bool CompanyTypeExcludes { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string ProfilesString
		{
			get { return GetProfilesString(); }
			set { SetProfilesString(value); }
		}

		[System.Runtime.Serialization.DataMember]
		public string CompanyTypesString
		{
			get { return GetCompanyTypesString(); }
			set { SetCompanyTypesString(value); }
		}
		
		private string GetKeyListString(KeyList keyList)
		{
			if (keyList != null)
			{
				// Wraps the list's comma-delimited text in a leading and trailing comma, so list
				// text A,B becomes ,A,B,; a null list yields null.
				return string.Format("{0}{1}{0}", ',', keyList.GetCommaDelimitedList());
			}
			return null;
		}

		/// <summary>
		/// Null text clears the reference rather than the contents; otherwise the existing list is
		/// emptied and reused, or a new one is created, before refilling.
		/// </summary>
		private void SetKeyListString([NotNull] string text, ref KeyList keyList)
		{
			if (text == null)
			{
				keyList = null;
				return;
			}
			
			if (keyList == null)
			{
				keyList = new KeyList();
			}
			else
			{
				keyList.Clear();
			}
				
			// The outer commas added by GetKeyListString are trimmed first, so ,A,B, reads back as
			// A,B.
			keyList.FillFromCommaDelimitedList(text.Trim(','));
		}
		
		public string GetProfilesString()
		{
			return GetKeyListString(_profiles);
		}
		
		public void SetProfilesString([NotNull] string text)
		{
			SetKeyListString(text, ref _profiles);
		}
		
		public string GetCompanyTypesString()
		{
			return GetKeyListString(_companyTypes);
		}

		public void SetCompanyTypesString([NotNull] string text)
		{
			SetKeyListString(text, ref _companyTypes);
		}
	}
}
