/*
 * Identifies a template by code, profile, type and global flag for selection lists, with display
 * text, a tooltip and a lazily resolved profile name.
 */
using System;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Global.Model
{
	public class TemplateItem : IEquatable<TemplateItem>
	{
		private String _profileName;
		public Func<String, String> GetProfileNameFromCode;
			

		#region * Properties *
		
		public bool IsGlobal
		{
			get;
			private set;
		}

		public string Profile
		{
			get;
			private set;
		}

		public string ProfileToDisplay
		{
			get
			{
				// Caches the first non-null result; "--" or an empty profile maps to the
				// not-restricted text, and while the lookup delegate is null the name stays null
				// and is retried on the next read.
				if (_profileName == null)
				{
					if (Profile.Equals("--") || Profile.Equals(""))
					{
						_profileName = RS.NOT_RESTRICTED;
					}
					else if (GetProfileNameFromCode != null)
					{
						_profileName = Language.GetTranslatedProfileName(GetProfileNameFromCode(Profile));	
					}
				}
				return _profileName;
			}
		}

		public string Type
		{
			get;
			private set;
		}
		
		public string Code
		{
			get;
			private set;
		}
		
		#endregion
		
		#region * Constructors *
		
		public TemplateItem(bool isGlobal, string type, string profile, string code)
		{
			IsGlobal = isGlobal;
			Type = type;
			Profile = profile;
			Code = code;
		}
		
		#endregion
		
		#region * From Itemable *
		
		public string DisplayText { get; set; }
		public string Description { get; set; }
		
		public string TooltipText
		{
			get { return string.Format("Template : {0}", DisplayText); }
		}

		#endregion

		#region * IEquatable *
		
		public bool Equals(TemplateItem other)
		{
			// Display text and description are left out, so items that differ only in those
			// compare equal.
			return other != null 
				&& Code == other.Code 
				&& Profile == other.Profile 
				&& IsGlobal == other.IsGlobal
				&& Type == other.Type;
		}
		#endregion
	}
}
