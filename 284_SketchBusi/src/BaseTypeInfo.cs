/*
 * Holds one type's fixed naming data: its TypeID, a persistence name, and singular and plural
 * display names, all set once at construction.
 */
namespace Sketch.Busi
{
	internal class BaseTypeInfo
	{
        // Props
		public TypeID TypeID { get; }
        public string PersistName { get; }
        public string UIName { get; }
        public string UINamePlural { get; }

        // Construction
        public BaseTypeInfo(TypeID typeID, string persistName, string uiName, string uiNamePlural)
        {
            // Arguments are stored exactly as passed, with no null or empty checks.
            TypeID = typeID;
            PersistName = persistName;
            UIName = uiName;
            UINamePlural = uiNamePlural;
        }

	}
}
