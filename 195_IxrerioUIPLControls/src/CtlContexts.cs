using System;
using Ixrerio.Busi.PLData;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// The price-list data contexts a screen holds open, one slot each (-1 when closed): the current item or heading,
	/// the primary and secondary lists, a tertiary one and a temporary one for walks. The screens open into the slots
	/// by ref through PL_Data2 and close them here.
	/// </summary>
	public class CtlContexts : IDisposable
	{
		public int _current = -1;
		public int _primary = -1;
		public int _secondary = -1;
		public int _tertiary = -1;
		public int _temp = -1;

		private PL_Data2 _plDataMod;

		public CtlContexts(PL_Data2 plDataMod)
		{
			_plDataMod = plDataMod;
		}

		public ContextResult CloseCurrent() { return Close(ref _current); }
		public ContextResult ClosePrimary() { return Close(ref _primary); }
		public ContextResult CloseSecondary() { return Close(ref _secondary); }
		public ContextResult CloseTemp() { return Close(ref _temp); }

		public void CloseAll()
		{
			CloseTemp();
			Close(ref _tertiary);
			CloseSecondary();
			ClosePrimary();
			CloseCurrent();
		}

		public void Dispose()
		{
			CloseAll();
			_plDataMod = null;
		}

		// A slot that is not open closes to nothing; PL_Data2.Close sets the slot to -1 once it closes.
		private ContextResult Close(ref int context)
		{
			if (context == -1 || _plDataMod == null)
				return null;
			return _plDataMod.Close(ref context);
		}
	}
}
