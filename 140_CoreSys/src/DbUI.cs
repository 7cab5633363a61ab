/*
 * Pairs a value as stored in the database with the text shown for it; both are fixed after
 * construction except through subclasses using the protected fields.
 */
#region Using directives

using Core.Sys;

#endregion

namespace Core.Sys
{
	public class DbUI
	{
	    protected string _dbValue;
        protected string _displayText;

        public DbUI(string dbValue, string displayText)
	    {
	        _dbValue = dbValue;
	        _displayText = displayText;
	    }

        public string DBValue
	    {
	        get { return _dbValue; }
	    }

	    public string DisplayText
	    {
	        get { return _displayText; }
	    }
	}
}
