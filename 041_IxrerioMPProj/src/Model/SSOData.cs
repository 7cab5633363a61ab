using System;
namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Class to hold and divide the SSO data. The reason for this class is: in case of future 
    /// changes being needed, we will have a central place which can be used anytime and from anywhere.
    /// </summary>
    public class SSOData
	{
		/// <value>The token.</value>
		public string SSOToken { get; }

		/// <value>The token refresh.</value>
		public string SSORefreshToken { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Ixrerio.MP.Proj.Model.SSOData"/> class.
		/// Parse the given string, throws exception if format is not expected.
		/// </summary>
		/// <param name="data">Data.</param>
		public SSOData(String data)
		{
			if (String.IsNullOrEmpty(data))
				throw new System.ArgumentException($"{nameof(data)} cannot be null or empty");

			// The input must hold exactly one comma, for example "abc,def" gives token "abc" and
			// refresh token "def"; either part may be empty, as in "abc,".
			var items = data.Split(',');

			if (items == null || items.Length != 2) throw new System.ArgumentException($"Expected two values separated by comma to represent {nameof(SSOData)}");

			SSOToken = items[0];
			SSORefreshToken = items[1];

		}
	}
}
