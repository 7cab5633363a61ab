/*
 * Plain value holder for a profile code, project name, project type and valuation type with no XML
 * backing and no checks; the parameterless constructor leaves the strings null and the enums at
 * their zero value.
 */
namespace Ixrerio.Data.ProjDoc {
	using Core.Sys;

	[ClassCertified (NoMonetaryCalculations = true)]
	public class ProjBackupData {
		public ProjBackupData ()
		{
		}

		public ProjBackupData (string profileCode, string projName,
					ProjectType projType, ValuationType valType)
		{
			_profileCode = profileCode ;
			_projName = projName ;
			_projType = projType ;
			_valType = valType ;
		}

		public string				ProfileCode
		{
			get { return _profileCode ; }
			set { _profileCode = value ; }
		}

		public string				ProjName
		{
			get { return _projName ; }
			set { _projName = value ; }
		}

		public ProjectType			ProjType
		{
			get { return _projType ; }
			set { _projType = value ; }
		}

		public ValuationType		ValType
		{
			get { return _valType ; }
			set { _valType = value ; }
		}

		private	string				_profileCode ;
		private	string				_projName ;
		private	ProjectType			_projType ;
		private	ValuationType		_valType ;
	}
}
