using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    [System.Serializable]
    public class AnnoRectImageInspection : AnnoRectNew
    {
        /// <summary>
        /// Registers this type's IDs on top of those added by AnnoRectNew, so the resulting set
        /// holds both the rectangle and the image-inspection IDs.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            AnnoRectNew.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.AnnoRectImageInspection);
        }
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }
        public AnnoRectImageInspection(ObjectsContainer container, SktID objID) : base(container, TypeID.AnnoRectImageInspection, objID, _typeIDs)
        {
        }

        public override bool CanSelect(DisplayParams dp)
        {
            // Selectable only while display flag bit 20 (1048576) is set on the view.
            bool select = dp.view.IsExtDisplayFlagOn(1048576u);

            return select;
        }


        /// <summary>
        /// Returning false offers no edit handles, so the rectangle cannot be reshaped.
        /// </summary>
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            return false;
        }
        static readonly TypeIDs _typeIDs = InitTypeIDs();
    }
}
