/*
 * Result of a validation. All successes share the one Valid instance, while Invalid creates a new
 * object carrying the error message.
 */
namespace Core.Sys
{
	public class ValidationResults
	{
		// -------------------- Constructors --------------------

		protected ValidationResults()
		{ }

		public static ValidationResults Valid
		{
			get { return _valid; }
		}
		public static ValidationResults Invalid(string errorMessage)
		{
			return new ValidationResults { ErrorMessage = errorMessage, IsValid = false };
		}

		// -------------------- Properties --------------------

		public bool IsValid { get; private set; }
		public string ErrorMessage { get; private set; }

		// -------------------- Private members --------------------

		private static readonly ValidationResults _valid = new ValidationResults { IsValid = true };
	}
}
