using System;
using Core.Data.Estimation;

namespace Ixrerio.Interface.ITables
{
	/** \struct	GroupCodeSelectionItem  
	 *  \brief	Group Code selection item  
	 **/ 
	public class GroupCodeSelectionItem
	{
        /// <summary>
        /// New items default to the MOM grouping.
        /// </summary>
        public GroupCodeSelectionItem()
        {
            // set default values
            Type = GroupingType.MOM;
        }

		/** \property	read/write string Description */
		public string Description { get; set; }

        public GroupingType Type { get; set; }
    };

	/**	\class	GroupCodeRecord 
	 *  \brief	Actual group code result. Same as the selection item for now.
	 **/
	public class GroupCodeRecord : GroupCodeSelectionItem
	{
	};
}
