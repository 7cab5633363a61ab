/*
 * Five column-name constants; each value equals an ItemInfo property name, such as Cat or RCV.
 */
namespace Ixrerio.Busi {

    public class ItemInfoColumns {
        public const string COL_CAT = "Cat";
        public const string COL_SEL = "Sel";
        public const string COL_ACT = "Act";
        public const string COL_DES = "Description";
        public const string COL_RCV = "RCV";

    }
}
