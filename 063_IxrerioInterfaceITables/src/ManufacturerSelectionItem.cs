using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	/** 
	 * \struct	ManufacturerSelectionItem  
	 * 
	 * \brief	Manufacturer (vendor) selection item  
	 **/ 
	public class ManufacturerSelectionItem
	{
		/** \property	read/write	string Name */
		public string Name { get; set; }

		/** \property	read/write string Address */
		public string Address { get; set; }

		/** \property	read/write string Website */
		public string Website { get; set; }
	};

	/**	\class	ManufacturerRecord 
	 *  \brief	Actual manufacturer (vendor) result. Same as the selection item for now.
	 **/
	public class ManufacturerRecord : ManufacturerSelectionItem
	{
	};
}
