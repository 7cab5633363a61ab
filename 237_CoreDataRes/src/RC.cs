/*
 * Gives static string lookups that pass a resource name, with optional arguments, to the base
 * class helpers through one ResourceBase built from this assembly.
 */
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings;

namespace Core.Data.Res
{
	public class RC: BaseResourceClass
	{
		/// <summary>
		/// Set only by the static constructor, which runs before either GetStr overload first reads
		/// it.
		/// </summary>
		private	static readonly ResourceBase _rb;

		[NotNull]
		public static string GetStr([NotNull] string resourceName)
		{
			return BaseResourceClass.GetStr(_rb, resourceName);
		}

		[NotNull]
		public static string GetStr([NotNull] string resourceName, [CanBeNull] params object[] args)
		{
			return BaseResourceClass.GetStr(_rb, resourceName, args);
		}

		// *********************************************************************
		//	Static Constructor
		// *********************************************************************
		static RC()
		{
			_rb	=	new ResourceBase("Core.Data.Res", typeof(RC).Assembly);
		}
	}
}
