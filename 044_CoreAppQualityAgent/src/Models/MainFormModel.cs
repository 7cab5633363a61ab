/*
 * Holds the form's contact fields and description. Name, email and phone persist across runs
 * through registry values, which are loaded and saved only when non-empty. Desc and AttachEstimate
 * live in static fields shared by every instance for the life of the process.
 */
using Core.App.QualityAgent.ApplicationLogic;
using System.Text.RegularExpressions;
using Core.Sys;

namespace Core.App.QualityAgent.Models
{
	public class MainFormModel
	{
		#region MainFormModel

		public MainFormModel()
		{
			Name = "";
			Email = "";
			Phone = "";
		}

		#region Validate

		public ResponseCode Validate()
		{
			ResponseCode rc = new ResponseCode();
			if (!string.IsNullOrEmpty(Email))
			{
				Regex reEmail = new Regex(@"^([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,4})+$");
				if (!reEmail.IsMatch(Email))
				{
					rc.Success = false;
					rc.Message = QAResource.GetStr("INVALID_EMAIL_ADDRESS");
				}
			}
			return rc;
		}

		#endregion


		#region Load & Save

		const string LAST_NAME_KEY = "qa_last_name";
		const string LAST_EMAIL_KEY = "qa_last_email";
		const string LAST_PHONE_KEY = "qa_last_phone";

		/// <summary>
		/// Missing or empty stored values leave the constructor's "" in place.
		/// </summary>
		public void Load()
		{
			string n = Registry.GetRegistryValue("", MainFormModel.LAST_NAME_KEY);
			if (!string.IsNullOrEmpty(n))
			{
				this.Name = n;
			}

			string e = Registry.GetRegistryValue("", MainFormModel.LAST_EMAIL_KEY);
			if (!string.IsNullOrEmpty(e))
			{
				this.Email = e;
			}

			string p = Registry.GetRegistryValue("", MainFormModel.LAST_PHONE_KEY);
			if (!string.IsNullOrEmpty(p))
			{
				this.Phone = p;
			}
		}

		/// <summary>
		/// Empty fields are not written, so clearing a field keeps the old stored value, and the
		/// next Load brings it back.
		/// </summary>
		public void Save()
		{
			if (!string.IsNullOrEmpty(this.Name))
			{
				Registry.SetRegistryValue("", MainFormModel.LAST_NAME_KEY, this.Name);
			}
			if (!string.IsNullOrEmpty(this.Email))
			{
				Registry.SetRegistryValue("", MainFormModel.LAST_EMAIL_KEY, this.Email);
			}
			if (!string.IsNullOrEmpty(this.Phone))
			{
				Registry.SetRegistryValue("", MainFormModel.LAST_PHONE_KEY, this.Phone);
			}
		}

		#endregion

		public string Name { get; set; }
		public string Email { get; set; }
		public string Phone { get; set; }
		
		/// <summary>
		/// Static, so every instance reads and writes the same description.
		/// </summary>
		static string _desc = "";
		public string Desc
		{ 
			get
			{
				return MainFormModel._desc;
			} 
			set
			{ 
				MainFormModel._desc = value;
			} 
		}

		/// <summary>
		/// Static and true by default; once set to false it stays false for all instances.
		/// </summary>
		static bool _attachEstimate = true;
		public bool AttachEstimate
		{ 
			get
			{
				return MainFormModel._attachEstimate;
			} 
			set
			{ 
				MainFormModel._attachEstimate = value;
			} 
		}

		#endregion
	}
}
