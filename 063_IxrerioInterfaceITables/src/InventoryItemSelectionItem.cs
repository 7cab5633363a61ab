/*
 * Inventory item row with a name, a description and a Personal or Real type; the constructor
 * defaults these to empty strings and Personal. TypeString exposes the type as a one-letter code
 * for storage or display.
 */
using System;

namespace Ixrerio.Interface.ITables
{
	public class InventoryItemSelectionItem
	{
		public InventoryItemSelectionItem()
		{
			// set default values
			Type = ItemType.Personal;
			Name = "";
			Description = "";
		}

        public string Description
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public enum ItemType
        {
            Personal = 0,
            Real = 1
        };
        public ItemType Type
        {
            get;
            set;
        }

        /// <summary>
        /// The setter maps exactly "R" to Real and any other value, including null or "r", to
        /// Personal. The getter returns "P" or "R", and "" for a value cast outside the enum.
        /// </summary>
        public string TypeString
        {
            set
            {
                Type = value == "R" ? ItemType.Real : ItemType.Personal;
            }
            get
            {
                switch (Type)
                {
                    case ItemType.Personal:
                        return "P";
                    case ItemType.Real:
                        return "R";
                    default:
                        return "";
                }
            }
        }
	};

	public class InventoryItemRecord : InventoryItemSelectionItem
	{
	};
}
