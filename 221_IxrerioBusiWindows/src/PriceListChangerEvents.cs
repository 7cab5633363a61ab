using System;
using Core.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.Windows
{
	#region Type - PriceListChangerEventArgs

	/// <summary>
	/// Defines the event arguments regarding the PriceListChanger.
	/// </summary>
	public class PriceListChangerEventArgs : EventArgs
	{
		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether the change was a success.
		/// </summary>
		public bool Success
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the <see cref="PriceListKeyObject"/> that defines the new Price List.
		/// </summary>
		public PriceListKeyObject PLKeyObj
		{
			get; set;
		}

		/// <summary>
		/// Gets or sets the error message (if any).
		/// </summary>
		public string ErrorMessage
		{
			get; set;
		}

		/// <summary>
		/// Set only when the change also switched currency; stays null otherwise, so null means the
		/// currency was left alone.
		/// </summary>
		public CurrencyDoc CurrencyDocIfChanged
		{
			get; set;
		}

		/// <summary>
		/// Gets a <see cref="PriceListChangerEventArgs"/> reference that specifies a cancel.
		/// </summary>
		public static PriceListChangerEventArgs CancelArgs
		{
			get
			{
				// A new instance is built on every read, so callers may change the returned args
				// without touching other cancels. PLKeyObj and ErrorMessage stay null.
				return new PriceListChangerEventArgs()
				{
					Success = false,
				};
			}
		}

		#endregion
	}

	#endregion

	#region Type - PriceListChangerMessage

	/// <summary>
	/// Defines a message that is sent upon a price list change operation.
	/// </summary>
	public class PriceListChangerMessage
	{
		/// <summary>
		/// Initializes a new <see cref="PriceListChangerMessage"/>
		/// with a PriceList loading state.
		/// </summary>
		/// <param name="loadingPriceList">
		/// a value indicating whether the price list is loading.
		/// </param>
		public PriceListChangerMessage(
			bool loadingPriceList)
		{
			// Fixed at construction; the setter is private, so a message never changes state after
			// it is sent.
			LoadingPriceList = loadingPriceList;
		}

		/// <summary>
		/// Gets a value indicating whether the PriceList is loading.
		/// </summary>
		public bool LoadingPriceList
		{
			get; private set;
		}
	}

	#endregion
}
