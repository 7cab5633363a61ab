/*
 * Pairs a stored database value with its display text, and only the database value is exposed
 * publicly.
 */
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

		public string DBValue { get { return _dbValue; } }
	}
}
