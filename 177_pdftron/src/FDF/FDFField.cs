using System;

namespace pdftron.FDF
{
	public partial class FDFField
	{
		/// <summary>
		/// Copies the native value and keeps its owner alive.
		/// </summary>
		internal static unsafe void op_Assign(FDFField l, FDFField r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
		}
	}
}
