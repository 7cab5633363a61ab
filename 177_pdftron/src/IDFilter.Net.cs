/*
 * Declares a delegate type whose targets return a SecurityHandler.
 */
using System;

using pdftron.SDF;

namespace pdftron
{
	namespace SDF
	{
		/// <summary>
		/// Callers pass the name, the key length and the code as given.
		/// </summary>
		public delegate SecurityHandler CreateDelegate(string name, Int32 key_len, Int32 enc_code);
	}
}
