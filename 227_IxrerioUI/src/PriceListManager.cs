using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.ViewModel;
using FrequentlyUsedItemsModel=Ixrerio.MP.Proj.Model.FrequentlyUsedItemsModel;
using FrequentlyUsedItemsPresenter=Ixrerio.MP.Proj.Presenter.FrequentlyUsedItemsPresenter;
using FrequentlyUsedItemsView=Ixrerio.UI.ProjPLShared.FrequentlyUsedItemsView;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using DataTransferConfigView=Ixrerio.UI.DataTransfer.DataTransferConfigView;

namespace Ixrerio.UI
{
	/**
	 * Implements all of the needed calls from Busi layer to perform the PL specific actions, i.e. creation of
	 * new price lists/base plans, etc.
	 */
	public class PriceListManager : Busi.DataTransfer.IPriceListManager
	{
		/// <summary>
		/// Used to marshal a writer's Close call onto that writer's own thread and return its
		/// result.
		/// </summary>
		public delegate bool BoolDelegate();

		public event Core.Sys.VoidDelegate RefreshPriceListEvent;


		#region getters/setters 

		public System.Windows.UIElement Parent { get; set; }

		/// <summary>
		/// Used to check whether the Price Lists should be refreshed. 
		/// </summary>
		public DateTime? LastRefreshTime { get; set; }

		/// <summary>
		/// Returns zero until the first writer opens, because the collection is only created then.
		/// </summary>
		public int OpenPriceListsCount
		{
			get
			{
				return _openedWriters != null 
						?  _openedWriters.Count
						:  0;
			}
		}

		#endregion

		#region constructor

		public PriceListManager( IXm8State xm8State, XfrDelegates xfrDelegates)
		{
			_xm8State = xm8State;
			_xfrDelegates = xfrDelegates;
		}


		#endregion

		#region publicMethods

		public void SetCulture( string culture)
		{
			_xm8State.Translator.SetCulture( culture);
		}

		/**
		 * Gets the Price List data from database, creates PL_Data and opens a form PLWriter.	
		 */
		public bool OpenWriter(string plCode)
		{
			// If a writer for this code is already open, it is only brought forward and no second
			// copy is loaded.
			if( ShowWriter( plCode) == true)
			{
				return true;
			}

			PL_Data2 plData;
			{ // block for disposable variables
					plData = OpenPLData(plCode);
				if( plData == null)
				{
					return false;
				}
			}

			var parameters = new PLWriterParameters( plData);

			// Each price list runs its own message loop on a dedicated thread, so one window can
			// close without ending the others.
			var writerThread = CoreThread.Create( "Fendanex Price List Writer", ShowPLWriter);
			/* WPF requires STA thread */
			writerThread.SetApartmentState( ApartmentState.STA);
			
			#region set culture

			CurrencyDoc currencyDoc;
			var currencyID  = plData.PL.PLDoc.PLInfo.Currency;

			// The currency symbol is only overridden when the list's currency is found and has a
			// non-zero ID; otherwise the thread keeps its default culture.
			if (_xm8State.CurrencyInfo.Currencies.Get(currencyID, out currencyDoc)  && currencyDoc.ID != 0)
			{
				// The culture is cloned so that changing its currency symbol affects only this
				// writer thread and not the shared current culture.
				writerThread.CurrentCulture     = (CultureInfo) Cultures.CurrentInfo.Clone();
				writerThread.CurrentUICulture   = Cultures.CurrentInfo;
				writerThread.CurrentCulture.NumberFormat.CurrencySymbol = (string) currencyDoc.Symbol;
			}

			#endregion

			writerThread.Start( parameters);
			System.Threading.Thread.Sleep( ( 1));

			// wait unti the thread opens form
			parameters.Event.WaitOne();

			return true;
		}
	
		/** Sets a focus to PLWriter if it is already opened.
		 * Return true if it is open.
		 */
		private  bool ShowWriter( string plCode)
		{
			bool retVal = false;
			lock( _openedWritersLock)
			{
				if (_openedWriters != null && _openedWriters.IsOpen( plCode))
				{
					SetFocusToPriceListAlreadyLocked( _openedWriters.FindWriter( plCode));
					retVal = true;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Checks whether the Price List is not locked by another one, gets all of the records, closes PL in database, return an instance with all relevant data.
		/// </summary>
		/// <param name="name">Price List's name</param>
		/// <returns>
		/// 	Reference to an instance of PL_Data filled with data, or null if elements cannot be retrieved.
		/// </returns>	
		private PL_Data2 OpenPLData([NotNull] string name)
		{
			string				reason;
			var dtm							= _xm8State.Xm8Tables.PriceList;
			PLDoc				repository;
			
			// load price list
			if( !dtm.SelectDoc( name, out repository, out reason))
			{
				MessageBoxNew.Warning( Parent, RS.PL_UI_EXT_CANT_LOAD_PL_REASON( reason));
				repository	= null;
			}

			PL_Data2 plData	= null;
			if( repository != null)
			{
				// change profile if needed, use original profile for data population
				string	oldProfileCode	= _xm8State.ProfileCode;
				if( PriceListSelectionItem.IsNoProfile( repository.PLInfo.ProfileCode) == false &&
					repository.PLInfo.ProfileCode != _xm8State.ProfileCode)
				{
					_xm8State.ChangeProfile( repository.PLInfo.ProfileCode, out reason);
				}

				try
				{
					// is locked
					if( dtm.IsLocked( name, Core.Interface.ITables.LockTypeEnum.Editing))
					{
						// An edit lock that comes with an UnlockedModel lock means the list is
						// being modified, so opening is refused outright. Any other edit lock lets
						// the user choose to open it read-only.
						if( dtm.IsLocked( name, LockTypeEnum.UnlockedModel))
						{
							reason	= RS.PL_UI_EXT_PL_BEING_MODIFIED( name);
							MessageBoxNew.Warning( Parent, RS.PL_UI_EXT_CANT_OPEN_PL_REASON( name, reason));
							repository = null;
						}
						else
						{
							if( MessageBoxNew.YesNoQuestion( Parent, RS.PL_UI_EXT_CANT_OPEN_PL_REASON_VIEW_ONLY) != Result.Yes)
							{
								repository = null;
							}
							else
							{
								// Marks the repository for the view-only mode the user just
								// accepted.
								repository.PLInfo.FendanexPricing	= true;
							}
						}
					}

					#region load price list

					if( repository != null)
					{
						plData	= new PL_Data2();
						reason	= string.Empty;
						if( plData.SetXm8State( _xm8State, ref reason) == false)
						{
							MessageBoxNew.Warning( Parent, RS.PL_UI_EXT_UNABLE_TO_OPEN_PL( name, reason));
							plData	= null;
						}
						else
						{
							reason = string.Empty;
							PriceList	pl = new PriceList( repository);
							if( plData.LoadPL( pl, false, ref reason) == false)
							{
								MessageBoxNew.Warning( Parent, RS.PL_UI_EXT_UNABLE_TO_OPEN_PL( name, reason));
								plData	= null;
							}
						}

						// set original copy if needed, in case that file was imported from xml
						if( plData != null && plData.PL.PLDoc.PLInfo.ContainsOriginalCopy == false)
						{
							plData.PL.PLDoc.PLInfo.SetOriginalCopy( repository);
						}
					}

					#endregion
				}
				finally
				{
					// set state to original
					if( _xm8State.ProfileCode != oldProfileCode)
					{
						_xm8State.ChangeProfile( oldProfileCode, out reason);
					}
				}
			}

			return plData;
		}

		/** 
		* Shows PLWriter form with a Price List.
		* 
		* Price List data is passed as a parameter, because it will be show on separate thread.
		*/
		private  void ShowPLWriter( object parameter)
		{
			// Runs on the writer thread. The finally block guarantees the opener's WaitOne returns
			// even when PLData is null or OpenWriter throws.
			var plwParams	= parameter as PLWriterParameters;
			try
			{
				if( plwParams.PLData != null)
				{
					OpenWriter( plwParams);
				}
			}
			finally
			{
				plwParams.Event.Set();
			}
		}

		private void OpenWriter( PLWriterParameters plwParams)
		{
			var plData			= plwParams.PLData;

			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls	= false;

			bool			newPl	= false;
			PLWriter2.PLWriter2	plWriter = null;
			// The name is checked again under the lock, because another thread may have opened the
			// same list after ShowWriter returned false.
			lock( _openedWritersLock)
			{
				if( _openedWriters == null || _openedWriters.IsOpen( plData.GetPL().Name) == false)
				{
					newPl								= true;
					plWriter							= new PLWriter2.PLWriter2();
					plWriter.Initialize( plData, plData.Xm8State);
					plWriter.PLNameChanged				+= pLWriter_PLNameChanged;
					plWriter.PLSaved					+= pLWriter_PLSaved;

					if( _openedWriters == null)
					{
						_openedWriters = new OpenedPLWriters();
					}
					_openedWriters.AddWriter( plWriter);
				}
				else
				{
					PLWriter2.PLWriter2 existingWriter = _openedWriters.FindWriter( plData.GetPL().Name);
					SetFocusToPriceListAlreadyLocked( existingWriter);
				}
			}

			// set the event to control further thread execution
			plwParams.Event.Set();
			
			if( newPl == false)
			{
				return;
			}

			try
			{
				Application.ThreadException	+= LogException;
				Application.Run( plWriter);
			}
			catch( Exception ex)
			{
				// If the message loop fails, the list is closed so that its database lock is not
				// left behind.
				Log.LogException( ex);

				// try to unlock PL
				string	dummy = "";
				plData.ClosePL( ref dummy);
			}
			finally
			{
				Application.ThreadException	-= LogException;
				// Cleanup runs whether the loop ended normally or threw. The writer is removed
				// from the registry before being disposed, so no other thread can reach a disposed
				// window through it.
				lock( _openedWritersLock)
				{
					_openedWriters.RemoveWriter( plWriter);
				}

				plWriter.PLNameChanged		-= this.pLWriter_PLNameChanged;
				plWriter.PLSaved			-= this.pLWriter_PLSaved;
				plWriter.Dispose();

				Core.Data.ApplicationData.Collect = true;
				Application.ExitThread();
			}
		}
		

		/** Opens the NameForm so a user can create a new Price List.
		 * Creates a new Price List and saves it into Ixrerio.DB database.
		 * 
		 * Returns true if operation is successful.
		 */
		public bool AddPriceList( out string name)
		{
			using( var form = new PLExtended.NameForm())
			{
				form.Initialize( _xm8State);
				if( form.ShowDialog() != DialogResult.OK)
				{
					name	= string.Empty;
					return false;
				}

				name = form.GetName();
				string profileCode = form.GetProfileCode();

				#region check if PL name isn't locked

				string	reason;
				// The name is locked before the document is written, so no other session can add
				// the same name at the same time. The finally block releases the lock on both
				// success and failure.
				if( Lock( name, LockTypeEnum.UnlockedModelToAdd, out reason) == false)
				{
					MessageBoxNew.Warning( Parent, reason);
					return false;
				}

				#endregion

				try
				{
					XWDateTime	created = new XWDateTime( true);
					var plDoc	= new PLDoc
					{
						PLInfo		=
						{
							Name			= name,
							ProfileCode		= profileCode,
							Currency		= form.GetCurrency(),
							Created			= created,
							Modified		= created,
							User			= _xm8State.UserCode,
							LcmUsed			= PLInfoDoc.LCMType.MinimumsOnly
						}
					};
					// A new list gets an empty document as its original copy.
					plDoc.PLInfo.SetOriginalCopy( new Data.PLDoc.PLDoc());

					// save original information, this is empty PL.
					plDoc.PLInfo.CreationType		= PLInfoDoc.PLCreationType.New;

					if( this._xm8State.Xm8Tables.PriceList.AddOrUpdateDoc( null, name, plDoc) == false)
					{
						MessageBoxNew.SeriousError( Parent, RS.PL_UI_EXT_CANT_ADD_PL_( name));
						return false;
					}
					
					return true;
				}
				finally
				{
					// unlock
					Unlock( name);
				}
			}
		}

		/// <summary>
		/// Opens CompareMerge form, create new Price List with merged items of an existing PLs.
		/// </summary>
		public void CompareMergePriceListAsync( string sourcePlCode, string sourceProfileCode, string targetPlCode, string targetProfileCode, Action<bool, string> onComplete)
		{
			using( var form = new Ixrerio.UI.PLCompareMerge.CompareMergeDialog())
			{
				form.Initialize( _xm8State, sourcePlCode, sourceProfileCode, targetPlCode, targetProfileCode);

				// check whether it shoud be displayed
				if( form.ShowDialog() == DialogResult.OK && form.CreatedNewPL == true)
				{
					onComplete.Invoke( true, form.NewPLDoc.PLInfo.Name);
				}
			}
		}

		/// <summary>
		/// Shows the form with the most frequently used items of the Price List.
		/// </summary>
		public void FrequentlyUsedPriceListAsync( string plCode, Action onComplete)
		{
			var model		= new FrequentlyUsedItemsModel( _xm8State, plCode);
			var presenter	= new FrequentlyUsedItemsPresenter( model);
            presenter.RefreshPriceList += FreqPresenterRefreshPriceList;
            
			var view		= new FrequentlyUsedItemsView();
			view.SetOwner( Parent);
			view.Initialize( presenter);
			view.ShowDialog();
            presenter.RefreshPriceList -= FreqPresenterRefreshPriceList;

            if (onComplete != null)
            {
                onComplete();
            }
        }

        void FreqPresenterRefreshPriceList(object sender, EventArgs e)
        {
            RefreshPriceList();
        }

		public bool FactorPriceList( PriceList pl, string name, bool item)
		{
			bool				dirty	= false;

			// The current document becomes the baseline before the factor forms change prices, but
			// only if no baseline exists yet.
			if( pl.PLDoc.PLInfo.ContainsOriginalCopy == false)
			{
				pl.PLDoc.PLInfo.SetOriginalCopy( pl.PLDoc);
			}

			if( item)
			{// unit price
				using( var form = new PLExtended.FactorItemForm())
				{
					form.Initialize( pl, _xm8State);
					string	plUpdateMessage = RS.UPDATE_PL_FROM_FACTOR_UNIT_PRICES;
					if( form.ShowDialog() == DialogResult.OK)
					{
						dirty	= true;
					}
				}
			}
			else
			{// component prices
				using( var form = new PLExtended.FactorComponentForm())
				{
					form.Initialize( pl, _xm8State);
					string	plUpdateMessage = RS.UPDATE_PL_FROM_FACTOR_COMPONENT_PRICES;
					if( form.ShowDialog() == DialogResult.OK)
					{
						dirty	= true;
					}
				}
			}

			// save and return
			if( dirty)
			{
				if( _xm8State.Xm8Tables.PriceList.AddOrUpdateDoc( true, name, pl.PLDoc) == false)
				{
					MessageBoxNew.SeriousError( Parent, RS.PL_UI_EXT_CANT_SAVE_PL( name));
				}

				return true;
			}

			return false;
		}

		/** 
		 * Prints the Price List.
		 */
		public void PrintPriceList( PriceList pl)
		{
			using( var form = new Ixrerio.UI.Print.PLPrintForm ())
			{
				form.Initialize( pl, true, "PL_BOOK_REPORT_W_DIV_BD", _xm8State);
				form.ShowDialog();
			}
		}

		/** 
		 * Transfers the Price List.
		 */
		public bool DataTransferPriceList(List<ISmartListRow> selectedRows)
		{
			// start XmlTransfer
			var selectedGridRows						= new Dictionary<Ixrerio.Data.XfrDataType, IEnumerable<ISmartListRow>>();
			selectedGridRows.Add( Ixrerio.Data.XfrDataType.PL, selectedRows);

			_dataTransferMainViewModel				= new DataTransferConfigViewModel( this._xm8State, selectedGridRows, TransferSelectionEnum.LordeVex);
			_dataTransferMainViewModel.ViewModelFinished+= DataTransferMainViewModelOnViewModelFinished;

			var	dataTransferMainWindow			= new DataTransferConfigView();
			dataTransferMainWindow.Initialize( _dataTransferMainViewModel);
			dataTransferMainWindow.SetOwner( Parent);

			// The window is built before this check, but it is never shown while the application
			// is shutting down.
			if( _xfrDelegates.ShuttingDown)
			{
				return false;
			}

			dataTransferMainWindow.ShowDialog();

			return true;
		}

		private void DataTransferMainViewModelOnViewModelFinished( object sender, ViewModelBaseEventArgs viewModelBaseEventArgs)
		{
			if (_dataTransferMainViewModel!=null)
				_dataTransferMainViewModel.ViewModelFinished -= DataTransferMainViewModelOnViewModelFinished;

			_dataTransferMainViewModel		= null;
		}

		public bool Close( bool forceClose)
		{
			bool noOpenWriters;
			lock( _openedWritersLock)
			{
				// When no writer is open, the method reports success at once, without checking
				// tasks or asking to save.
				noOpenWriters = OpenPriceListsCount == 0;
			}

			if( noOpenWriters)
			{
				return true;
			}

			// check if able to do this right now
			string nonActivePiece;
			// Shutdown is refused while any writer or the price list screen has a running task.
			// The message names the part that is still busy.
			if( IsTaskActive( out nonActivePiece))
			{
				MessageBoxNew.Warning( Parent, RS.XM_UI_PLWRITMAN_IXRERIO_NOT_SHUTDOWN(Core.Data.ApplicationData.GetApplicationForDisplay(), nonActivePiece));
				return false;
			}

			// check if close safely
			bool result;
			if( IsSafeToClose())
			{
				result = ClosePriceListWriters( false);
			}
			else
			{
				var message = RS.XM_UI_PLWRITMAN_SAVE_ALL_PL;	

				// A forced close offers only Yes or No, so the user cannot cancel. Otherwise
				// Cancel, or any other answer, returns false and leaves all writers open.
				var warningDecision	= forceClose
					? MessageBoxNew.YesNoQuestion( Parent, message)
					: MessageBoxNew.YesNoCancelQuestion( Parent, message);

				switch( warningDecision)
				{
				case Result.Yes:
					result		= ClosePriceListWriters( true);
					break;

				case Result.No:
					result		= ClosePriceListWriters( false);
					break;

				default:
					return false;
				}
			}

			if(result == false)
			{
				MessageBoxNew.Warning( Parent, RS.XM_UI_PLWRITMAN_PL_NOT_CLOSED);
				return false;
			}


			return true;
		}

		public IPrintServices PrintServices
		{
			get
			{
				if( _printServices == null)
				{
					_printServices	= new Ixrerio.UI.PrintLib.PrintServices( _xm8State);
				}
				return _printServices;
			}
		}

		public bool HasActiveTask
		{
			get;
			set;
		}


		#endregion


		#region privateMethods

		/// <summary>
		/// Checks if every Price List is closed. Changes in price lists are saved if parameter save is set to true. Otherwise, they are discarded.
		/// </summary>
		/// <param name="save">A flag whether changes should be saved or not</param>
		private bool ClosePriceListWriters( bool save)
		{
			bool	problem = false;

			lock( _openedWritersLock)
			{
				int plCount = OpenPriceListsCount;
				if( plCount > 0)
				{
					var writers = _openedWriters.List;
					// The loop walks backwards because each successful Close removes that writer
					// from the same list.
					for( int i = writers.Count - 1; i >= 0; i--)
					{
						var curWriter = writers[ i];			// make a separate copy - closing the window removes it from _openedWriters.list
						SetFocusToPriceListAlreadyLocked( curWriter);
						// Close must run on the writer's own thread, so it is invoked there and
						// the result is passed back as a bool.
						bool closed = (bool) curWriter.Invoke(
							new BoolDelegate( delegate{return curWriter.Close( save);}));
						if( closed == false)
						{
							problem	= true;
						}
					}
				}
			}

			return problem == false;
		}

		/// <summary>
		/// Put a given Price List form at the top of the current screen in case it has been minimized.
		/// </summary>
		/// <param name="plWriter">Instance of form to be shown.</param>
		private static void SetFocusToPriceListAlreadyLocked(PLWriter2.PLWriter2 plWriter)
		{
			// Windows without a handle, or ones that are closing or disposed, are skipped because
			// Invoke on them would fail.
			if( plWriter == null || plWriter.IsHandleCreated == false ||
				 plWriter.IsClosing || plWriter.Disposing || plWriter.IsDisposed)
			{
				return;
			}

			try
			{
				if( plWriter.WindowState == FormWindowState.Minimized)
				{
					plWriter.Invoke( new VoidDelegate(
						delegate{plWriter.WindowState = FormWindowState.Normal;}));
				}

				plWriter.Invoke(
					new VoidDelegate( delegate{plWriter.WinApiBringWindowToTop();}));
			}
			catch( ObjectDisposedException)
			{
			}
		}


		private bool IsSafeToClose()
		{
			lock( _openedWritersLock)
			{
				if( _openedWriters == null)
				{
					return true;
				}
				var writers = _openedWriters.List;
				// The close is safe only if no open writer reports unsaved changes.
				return writers.Any(curWriter => curWriter.IsModified) == false;
			}
		}

		private bool IsTaskActive( out string nonActivePiece)
		{
			nonActivePiece = "";

			lock( _openedWritersLock)
			{
				int plCount = OpenPriceListsCount;
				// Writers are checked in list order, and the first one with a running task ends
				// the search with its message.
				for( int i = 0; i < plCount; i++)
				{
					if( IsTaskActive( i, out nonActivePiece))
					{
						return true;
					}
				}
			}

			// This flag covers work outside the writers. It is read under the same lock that
			// guards raising the refresh event.
			lock( _priceListLock)
			{
				if( HasActiveTask)
				{
					nonActivePiece		= RS.XM_UI_PLWRITMAN_PL_SL;
					return true;
				}
			}

			return false;
		}

		private bool IsTaskActive( int plWriterIdx, out string nonActivePiece)
		{
			// The generic message is preset so that a writer which is closing or disposed is still
			// reported as busy.
			nonActivePiece		= RS.XM_UI_PLWRITMAN_NON_ACTIVE_TASK;
			lock( _openedWritersLock)
			{
				// safety valve in case the form was disposed while trying to get the value
				try
				{
					if( _openedWriters != null)
					{
						var plWriter = _openedWriters.FindWriter(plWriterIdx);
						if( plWriter != null)
						{
							// A writer that is closing or disposed counts as active, so shutdown
							// waits rather than racing its teardown.
							if( plWriter.IsClosing || plWriter.Disposing || plWriter.IsDisposed)
							{
								return true;
							}

							// make this part of the UI thread and wait for it to finish
							// (just like the PriceList check that is on the main UI thread)
							string tempStr = nonActivePiece;
							bool retVal    = false;

							// HasActiveTask is read on the writer's UI thread. The captured locals
							// carry the result back to this thread.
							XactUserControl.BeginInvokeIfNeeded( true, plWriter, new VoidDelegate(
								delegate
								{
									if( plWriter.HasActiveTask)
									{
										tempStr	= RS.XM_UI_PLWRITMAN_NON_ACTIVE_TASK_PL( plWriter.PLName);
										retVal	= true;
										}
									return;
								}));

							nonActivePiece	= tempStr;
							return retVal;
						}
					}
				}
				catch
				{
					// just don't do anything here, in particular, don't log it.
				}
			}

			return false;
		}

		/** Refreshes open Price Lists, if PriceLists form is visible. Gets updated data from database and recreates sorted views for both list views.
		 */
		private void RefreshPriceList()
		{
			LastRefreshTime						= DateTime.UtcNow;

			lock( _priceListLock)
			{
				// The handler list is copied first, so an unsubscribe between the null check and
				// the call cannot cause a null invoke.
				Core.Sys.VoidDelegate eventHandlers	= this.RefreshPriceListEvent;
				if( eventHandlers != null)
				{
					eventHandlers.Invoke();
				}
			}
		}


		private void LogException( object sender, ThreadExceptionEventArgs e)
		{
			Log.LogException( e.Exception);
		}

		private void pLWriter_PLSaved( object sender, EventArgs e)
		{
			RefreshPriceList();
		}

		private void pLWriter_PLNameChanged( object sender, EventArgs e)
		{
			RefreshPriceList();
		}

		private bool Lock( string name, LockTypeEnum lockNeeded, out string reason)
		{
            reason         = "";
			string[] models;
			bool locked = _xm8State.Xm8Tables.PriceList.Lock( name, lockNeeded, null, out models);

			if( locked == false)
			{
                var modelBuilder = new StringBuilder();
				// The names of the models holding the lock are joined with commas. Trailing commas
				// or spaces are trimmed from the final message.
				modelBuilder.Append( RS.PL_UI_EXT_CANT_LOCK_PL(name, string.Join(", ", models)));
                reason         = modelBuilder.ToString().TrimEnd(',',' ');
			}
			return locked;
		}

		private bool Unlock(string name)
		{
			return _xm8State.Xm8Tables.PriceList.Unlock( name);
		}

		#endregion

		/*********************************************************************
		 private variables
		*********************************************************************/

		private readonly IXm8State _xm8State;
		private readonly XfrDelegates _xfrDelegates;
		private Ixrerio.UI.PrintLib.PrintServices _printServices;
		[CanBeNull]
		private OpenedPLWriters _openedWriters;
		private DataTransferConfigViewModel _dataTransferMainViewModel;
		private readonly object _openedWritersLock = new object();
		private readonly object _priceListLock = new object();

		#region Nested type: OpenedPLWriters

		private class OpenedPLWriters
		{
			public bool IsOpen( string plName)
			{
				return _plWriters.Any(curWriter => plName.Equals(curWriter.PLName));
			}

			public PLWriter2.PLWriter2 FindWriter( string plName)
			{
				return _plWriters.FirstOrDefault( curWriter => plName.Equals( curWriter.PLName));
			}

			/// <summary>
			/// An index at or beyond Count gives null, so a writer removed during iteration ends
			/// that check instead of throwing.
			/// </summary>
			public PLWriter2.PLWriter2 FindWriter( int writerIdx)
			{
				if( writerIdx < _plWriters.Count)
				{
					return _plWriters[ writerIdx];
				}
				else
				{
					return null;
				}
			}

			public void AddWriter( PLWriter2.PLWriter2 plWriter)
			{
				_plWriters.Add( plWriter);
			}

			public void RemoveWriter( PLWriter2.PLWriter2 plWriter)
			{
				_plWriters.Remove( plWriter);
			}

			public List<PLWriter2.PLWriter2> List
			{
				get
				{
					return _plWriters;
				}
			}

			public int Count
			{
				get
				{
					return _plWriters.Count;
				}
			}

			private readonly List<PLWriter2.PLWriter2> _plWriters = new List<PLWriter2.PLWriter2>();
		}

		#endregion

		#region Nested type: PLWriterParameters

		/// <summary>
		/// Hands the loaded data to the writer thread and carries the event the opener waits on.
		/// The event starts unsignalled.
		/// </summary>
		private sealed class PLWriterParameters : IDisposable
		{
			private ManualResetEvent _event			= new ManualResetEvent( false);

			public PLWriterParameters( PL_Data2 plData)
			{
				PLData	= plData;
			}

			public PL_Data2 PLData
			{
				get; private set;
			}

			public ManualResetEvent Event
			{
				get { return _event; }
			}

			#region IDisposable Members

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Both the event and the price list data are released, and the fields are set to null
			/// so a repeated Dispose does nothing.
			/// </summary>
			private void Dispose(bool disposing)
			{
				if(disposing)
				{
					if( _event != null)
					{
						_event.Dispose();
						_event = null;
					}

					if( PLData != null)
					{
						PLData.Dispose();
						PLData = null;
					}

				}

			}
			#endregion
		}

		#endregion
	}
}
