/*
 * Represents a validation outcome. Success is one shared cached instance, while each failure is a
 * new instance carrying its message. The protected constructor lets only subclasses create other
 * instances.
 */
namespace Core.Sys
{
	public class ValidationResults
	{
		private static readonly ValidationResults _valid = new ValidationResults { IsValid = true };

		public bool IsValid { get; private set; }

		public string ErrorMessage { get; private set; }

		public static ValidationResults Valid
		{
			get { return _valid; }
		}

		public static ValidationResults Invalid(string errorMessage)
		{
			return new ValidationResults
			{
				ErrorMessage = errorMessage, 
				IsValid = false
			};
		}

		protected ValidationResults()
		{}
	}
}
