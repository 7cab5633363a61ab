using System;

namespace pdftron.SDF
{
	// The rest of the tree and iterator wrappers whose other halves stand in Filter.cs: assignment
	// copies the native value and keeps its owner alive.

	public partial class NameTreeIterator
	{
		internal static unsafe void op_Assign(NameTreeIterator l, NameTreeIterator r)
		{
			*l.mp_itr = *r.mp_itr;
			l.mp_keep_alive = r.mp_keep_alive;
		}
	}
	public partial class NameTree
	{
		internal static unsafe void op_Assign(NameTree l, NameTree r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
		}
	}
	public partial class NumberTreeIterator
	{
		internal static unsafe void op_Assign(NumberTreeIterator l, NumberTreeIterator r)
		{
			*l.mp_itr = *r.mp_itr;
			l.mp_keep_alive = r.mp_keep_alive;
		}
	}
	public partial class NumberTree
	{
		internal static unsafe void op_Assign(NumberTree l, NumberTree r)
		{
			*l.mp_imp = *r.mp_imp;
			l.mp_keep_alive = r.mp_keep_alive;
		}
	}
}
