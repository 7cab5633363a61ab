/*
 * Loads a price list's document and its info for one code through two independent asynchronous
 * requests, both started by LoadData. Each completion stores its result in the matching property
 * and raises its own event, so subscribers learn of each part separately and cannot rely on one
 * arriving before the other. Both properties stay null until their callbacks run.
 */
using System;
using Core.Sys;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
	public class PLInfoModel : IModel
	{
		/// <summary>
		/// Private backing delegate behind the public event, so only this class can raise it.
		/// </summary>
		private event Action _plDocLoadedEvent;
		public event Action PLDocLoadedEvent
		{
			add { _plDocLoadedEvent += value; }
			remove { _plDocLoadedEvent -= value; }
		}
		
		private event Action _plInfoLoadedEvent;
		public event Action PLInfoLoadedEvent
		{
			add { _plInfoLoadedEvent += value; }
			remove { _plInfoLoadedEvent -= value; }
		}

		#region * Properties *
		
		public PLDoc PLDoc
		{
			get;
			private set;
		}
		
		public string PLCode
		{
			get;
			private set;
		}
		
		public PLDataCollectionInfo PLInfo
		{
			get;
			private set;
		}
		
		private IXm8State _state
		{
			get;
			set;
		}
		
		#endregion
		
		#region * Constructors *
		
		public PLInfoModel(string plCode, IXm8State state)
		{
			PLCode = plCode;
			_state = state;
			PLDoc = null;
			PLInfo = null;
		}
		
		#endregion
		
		#region * LoadData *
		
		public void LoadData()
		{
			_state.Xm8Tables.PriceList.SelectDocAsync(PLCode, GetPLDocComplete);
			_state.Xm8Tables.PriceList.GetInfoAsync(PLCode, GetInfoComplete);
		}
		
		#endregion
		
		#region * GetPLDocComplete *
		
		private void GetPLDocComplete(PLDoc result, string reason)
		{
			PLDoc = result;
			SysAction.RunAction(_plDocLoadedEvent);
		}
		
		#endregion
		
		#region * GetInfoComplete *
		
		private void GetInfoComplete(PLDataCollectionInfo result)
		{
			PLInfo = result;
			SysAction.RunAction(_plInfoLoadedEvent);
		}
		
		#endregion
	}
}
