using System;
using System.IO;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Sys;
using Core.Interface.ITables;

namespace Core.Busi.VelmeRo
{
	/// <summary>
	/// Encapsulates the registration information file typically to be known by the name
	/// `InstanceNumericID'REGIST.INF in the _regist directory
	/// </summary>
	public class RegistrationInfo
	{

		/// <summary>
		///		A constant representing the file name of the registration information file
		/// </summary>
		public const string INFO_FILE = "REGIST.INF";


		#region Private data
		/// <summary>
		/// This document is the only place fields are loaded into and saved from. Write reuses it,
		/// so values it holds that aren't mapped below carry over from the last Read.
		/// </summary>
		private Data.XactNet.RegistrationInfoDoc _regInfoDoc = new Data.XactNet.RegistrationInfoDoc();
		private string _downPath, _upPath;

		/// <summary>
		/// definition for the data that will be written to a registration information file
		/// </summary>
		public struct RegDataDef
		{
			private RegDataField	_regDataField;
			private string			_val;
			private int				_length;

			/// <summary>
			/// Val starts empty rather than null. Length records the field width given in the table
			/// below.
			/// </summary>
			public RegDataDef(RegDataField regDataField, int length)
			{
				_val = "";
				_length = length;
				_regDataField = regDataField;
			}

			public RegDataField Field
			{
				get	{return _regDataField;}
				set	{_regDataField = value;}
			}

			public string Val
			{
				get	{return _val;}
				set	{_val = value;}
			}

			public int Length
			{
				get	{return _length;}
				set	{_length = value;}
			}
		}

		/// <summary>
		/// definition of all available data fields
		/// </summary>
		public enum RegDataField
		{
			CompanyName,
			Address1,
			Address2,
			Address3,
			City,
			State,
			County,
			Country,
			ZipCode,
			VoicePhone,
			VoiceExtension,
			FaxPhone,
			Contact,
			CompanyAddress,
			UserName,
			Email,
			IsFirstRegistration
		}

		//the data elements and their sizes
		private RegDataDef[] _dataDefs = new RegDataDef[]
			{
				new RegDataDef(RegDataField.CompanyName, 40),
				new RegDataDef(RegDataField.Address1, 60),
				new RegDataDef(RegDataField.Address2, 60),
				new RegDataDef(RegDataField.Address2, 60),
				new RegDataDef(RegDataField.City, 30),
				new RegDataDef(RegDataField.State, 2),
				new RegDataDef(RegDataField.County, 60),
				new RegDataDef(RegDataField.Country, 3),
				new RegDataDef(RegDataField.ZipCode, 10),
				new RegDataDef(RegDataField.VoicePhone, 20),
				new RegDataDef(RegDataField.VoiceExtension, 5),
				new RegDataDef(RegDataField.FaxPhone, 20),
				new RegDataDef(RegDataField.Contact, 30),
				new RegDataDef(RegDataField.CompanyAddress, 31),
				new RegDataDef(RegDataField.UserName, 30),
				new RegDataDef(RegDataField.Email, 40),
				new RegDataDef(RegDataField.IsFirstRegistration, 1)
			};
		#endregion

		/// <summary>Creates a registration information class and associates its source
		/// directory path from which the file will be read and target directory path
		/// to which the file will be written during the velmeRo registration process.
		/// After the RegistrationInfo class is created, data can be pull from the
		/// RegistrationInfoDoc object
		/// </summary>
		/// <param name="downPath">the full path of the source directory</param>
		/// <param name="upPath">the full path of the target directory</param>
		public RegistrationInfo(string downPath, string upPath)
		{
			_downPath = downPath;
			_upPath = upPath;
		}

		#region Public properties

		public string CompanyName
		{
			// Each property indexes _dataDefs by casting its RegDataField value. Entry N of the
			// array must be the one for enum value N, so inserting or reordering in either the
			// enum or the table shifts every property after that point.
			get { return _dataDefs[(int)RegDataField.CompanyName].Val; }
			set { _dataDefs[(int)RegDataField.CompanyName].Val = value; }
		}

		public string Address1
		{
			get { return _dataDefs[(int)RegDataField.Address1].Val; }
			set { _dataDefs[(int)RegDataField.Address1].Val = value; }
		}
	
		public string Address2
		{
			get { return _dataDefs[(int)RegDataField.Address2].Val; }
			set { _dataDefs[(int)RegDataField.Address2].Val = value; }
		}
	
		public string Address3
		{
			get { return _dataDefs[(int)RegDataField.Address3].Val; }
			set { _dataDefs[(int)RegDataField.Address3].Val = value; }
		}
		
		public string City
		{
			get { return _dataDefs[(int)RegDataField.City].Val; }
			set { _dataDefs[(int)RegDataField.City].Val = value; }
		}
		
		public string State
		{
			get { return _dataDefs[(int)RegDataField.State].Val; }
			set { _dataDefs[(int)RegDataField.State].Val = value; }
		}
		
		public string County
		{
			get { return _dataDefs[(int)RegDataField.County].Val; }
			set { _dataDefs[(int)RegDataField.County].Val = value; }
		}
		
		public string Country
		{
			get { return _dataDefs[(int)RegDataField.Country].Val; }
			set { _dataDefs[(int)RegDataField.Country].Val = value; }
		}
		
		public string Zip
		{
			get { return _dataDefs[(int)RegDataField.ZipCode].Val; }
			set { _dataDefs[(int)RegDataField.ZipCode].Val = value; }
		}
		
		public string Phone
		{
			get { return _dataDefs[(int)RegDataField.VoicePhone].Val; }
			set { _dataDefs[(int)RegDataField.VoicePhone].Val = value; }
		}
		
		public string Fax
		{
			get { return _dataDefs[(int)RegDataField.FaxPhone].Val; }
			set { _dataDefs[(int)RegDataField.FaxPhone].Val = value; }
		}
		
		public string Ext
		{
			get { return _dataDefs[(int)RegDataField.VoiceExtension].Val; }
			set { _dataDefs[(int)RegDataField.VoiceExtension].Val = value; }
		}

		public string Contact
		{
			get { return _dataDefs[(int)RegDataField.Contact].Val; }
			set { _dataDefs[(int)RegDataField.Contact].Val = value; }
		}

		public string CompanyAddress
		{
			get { return _dataDefs[(int)RegDataField.CompanyAddress].Val; }
			set { _dataDefs[(int)RegDataField.CompanyAddress].Val = value; }
		}

		public string UserName
		{
			get { return _dataDefs[(int)RegDataField.UserName].Val; }
			set { _dataDefs[(int)RegDataField.UserName].Val = value; }
		}
	
		public string Email
		{
			get { return _dataDefs[(int)RegDataField.Email].Val; }
			set { _dataDefs[(int)RegDataField.Email].Val = value; }
		}
		
		public bool IsFirstRegistration
		{
			// Only an exact "Y" reads as true. Null, empty, "y" or any other value reads as false.
			get { return _dataDefs[(int)RegDataField.IsFirstRegistration].Val == "Y"; }
			set { _dataDefs[(int)RegDataField.IsFirstRegistration].Val = value ? "Y" : "N"; }
		}
		#endregion

		/// <summary>
		/// Reads the data from the "source" registration information file found in the
		/// "source" directory whose path was passed to the constructor.
		/// After the read method is called, the RegistrationInfoDoc object
		/// contains the data read from the file.
		/// If the RegistrationInfoDoc class cannot load the file, the method returns false.
		/// </summary>
		public bool Read(ICoreState coreState)
		{
			// The file read carries the instance as a prefix (instance "3" gives "3REGIST.INF").
			// Write saves the plain REGIST.INF name instead.
			string path = Path.Combine(_downPath, coreState.Instance + INFO_FILE);
			// On a failed load, every field keeps whatever value it held before the call.
			if(!_regInfoDoc.Load(path, false))
				return false;

			_dataDefs[(int)RegDataField.CompanyName].Val = _regInfoDoc.CompanyName;
			_dataDefs[(int)RegDataField.Address1].Val = _regInfoDoc.Address;
			_dataDefs[(int)RegDataField.Address2].Val = _regInfoDoc.Address2;
			_dataDefs[(int)RegDataField.Address3].Val = _regInfoDoc.Address3;
			_dataDefs[(int)RegDataField.City].Val = _regInfoDoc.City;
			_dataDefs[(int)RegDataField.State].Val = _regInfoDoc.State;
			_dataDefs[(int)RegDataField.County].Val = _regInfoDoc.County;
			_dataDefs[(int)RegDataField.Country].Val = _regInfoDoc.Country;

			// The postal format is chosen from coreState on every call. Read and Write must see
			// the same setting, or a zip code may not round-trip unchanged.
			AddressFormats addressInternational = coreState.IsAvailable(AvailableEnum.InternationalPostal) ? AddressFormats.International : AddressFormats.NorthAmerica;
			_dataDefs[(int)RegDataField.ZipCode].Val = _regInfoDoc.GetPostal(addressInternational);
			
			// One phone format applies to both the voice and fax numbers.
			PhoneFormats phoneInternational = coreState.IsAvailable(AvailableEnum.InternationalPhone) ? PhoneFormats.FreeForm : PhoneFormats.NorthAmerica;
			_dataDefs[(int)RegDataField.VoicePhone].Val = _regInfoDoc.GetPhone(phoneInternational);
			_dataDefs[(int)RegDataField.VoiceExtension].Val = _regInfoDoc.PhoneExt;
			_dataDefs[(int)RegDataField.FaxPhone].Val = _regInfoDoc.GetFax(phoneInternational);

			_dataDefs[(int)RegDataField.Contact].Val = _regInfoDoc.Contact;
			_dataDefs[(int)RegDataField.CompanyAddress].Val = _regInfoDoc.XactNetAddress;
			_dataDefs[(int)RegDataField.Email].Val = _regInfoDoc.Email;
			_dataDefs[(int)RegDataField.UserName].Val = _regInfoDoc.UserName;
			_dataDefs[(int)RegDataField.Email].Val = _regInfoDoc.Email;

			_dataDefs[(int)RegDataField.IsFirstRegistration].Val = _regInfoDoc.IsFirstRegistration;
			return true;
		}

		/// <summary>
		/// Writes the data currently held into the RegistrationInfoDoc object and saves it as
		/// a registration information file named "REGIST.INF" in the upload directory.
		/// If the download directory differs from the upload directory, the file is saved
		/// there as well. The directory paths were passed to the constructor.
		/// Returns false if any of the files could not be saved.
		/// </summary>
		public bool Write(ICoreState coreState)
		{
			_regInfoDoc.CompanyName = _dataDefs[(int)RegDataField.CompanyName].Val;
			_regInfoDoc.Address = _dataDefs[(int)RegDataField.Address1].Val;
			_regInfoDoc.Address2 = _dataDefs[(int)RegDataField.Address2].Val;
			_regInfoDoc.Address3 = _dataDefs[(int)RegDataField.Address3].Val;
			_regInfoDoc.City = _dataDefs[(int)RegDataField.City].Val;
			_regInfoDoc.State = _dataDefs[(int)RegDataField.State].Val;
			_regInfoDoc.County = _dataDefs[(int)RegDataField.County].Val;
			_regInfoDoc.Country = _dataDefs[(int)RegDataField.Country].Val;

			AddressFormats addressInternational = coreState.IsAvailable(AvailableEnum.InternationalPostal) ? AddressFormats.International : AddressFormats.NorthAmerica;
			_regInfoDoc.SetPostal(_dataDefs[(int)RegDataField.ZipCode].Val, addressInternational);
			
			PhoneFormats phoneInternational = coreState.IsAvailable(AvailableEnum.InternationalPhone) ? PhoneFormats.FreeForm : PhoneFormats.NorthAmerica;
			_regInfoDoc.SetPhone(_dataDefs[(int)RegDataField.VoicePhone].Val, phoneInternational);
			_regInfoDoc.PhoneExt = _dataDefs[(int)RegDataField.VoiceExtension].Val;
			_regInfoDoc.SetFax(_dataDefs[(int)RegDataField.FaxPhone].Val, phoneInternational);

			_regInfoDoc.Contact = _dataDefs[(int)RegDataField.Contact].Val;
			_regInfoDoc.XactNetAddress = _dataDefs[(int)RegDataField.CompanyAddress].Val;
			_regInfoDoc.UserName = _dataDefs[(int)RegDataField.UserName].Val;
			_regInfoDoc.Email = _dataDefs[(int)RegDataField.Email].Val;

			_regInfoDoc.IsFirstRegistration = _dataDefs[(int)RegDataField.IsFirstRegistration].Val;
			bool isAlternateSource;
			// A null address is stored as empty so the document never holds null here.
			string sourceVelmeRoAddress = IniFileRecord.GetXactNetAddress(coreState.CoreTables, out isAlternateSource);
			_regInfoDoc.SourceXactNetAddress = sourceVelmeRoAddress ?? string.Empty;

			int errors = 0;
			string path = Path.Combine(_upPath, INFO_FILE);
			// A failed save only counts an error. The second directory is still attempted.
			if(!_regInfoDoc.Save(path, false))
				errors++;

			// Paths are compared case-insensitively, so paths differing only in letter case get a
			// single save. Different spellings of the same directory are saved twice.
			if(String.Compare(_upPath, _downPath, true) != 0)
			{
				string path2 = Path.Combine(_downPath, INFO_FILE);
				if(!_regInfoDoc.Save(path2, false))
					errors++;
			}

			// The result is true only when every attempted save succeeded.
			return errors == 0;
		}
	}
}
