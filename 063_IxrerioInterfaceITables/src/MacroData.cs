/*
 * Holds a macro's name, description and category in private fields that start as empty strings.
 * They can be set together through the three-argument constructor or one at a time through the
 * properties.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
	public class MacroData
	{
		#region Fields....
		string _name = "";
		string _desc = "";
		string _cat = "";
		public const string ONLINE_CONTENTS_TYPE = "CONTENTS_ONLINE";
		#endregion

		public MacroData()
		{
		}

		public MacroData(string name, string desc, string cat)
		{
			_name = name;
			_desc = desc;
			_cat = cat;
		}

		public string Name
		{
			set { _name = value; }
			get { return _name; }
		}


		public string Desc
		{
			set { _desc = value; }
			get { return _desc; }
		}


		public string Cat
		{
			set { _cat = value; }
			get { return _cat; }
		}
	};
}
