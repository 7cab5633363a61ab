/*
 * Declares a two-way mapping between values of an IComparable type T and strings, and exposes a
 * designated UnknownValue of T.
 */
using System;

namespace Ixrerio.Interface.ITables {

	#region Interface

	public interface ITypeStringMap<T> where T : IComparable {
		T                 UnknownValue { get; }
		T                 GetType( string text );
		string            GetString( T type );
	}

	#endregion

}
