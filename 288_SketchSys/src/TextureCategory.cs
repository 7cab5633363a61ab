/*
 * Wraps one texture category chosen from a fixed static table and fetches that category's texture
 * IDs through the host, caching them per instance. The constructor resolves the requested ID to a
 * copy of its table entry. An ID outside Brick..Slate leaves the instance invalid, after which
 * CategoryID reports None, UIName is empty and GetTextureIDs yields an empty array. GetTextureIDs
 * answers through its callback: at once in the invalid, cached and host-less cases, and otherwise
 * only when the host invokes the supplied lambda.
 */
using System;
using System.Linq;


using Sketch.Interface;

namespace Sketch.Sys
{
    public class TextureCategory
    {
        #region Enums
        public enum TextureCategoryID
        {
            /// <summary>
            /// All and None lie below First, so Set treats them as invalid, just as it treats
            /// Count.
            /// </summary>
            All = -1,
            None = 0,
            First = Brick,
            Brick = 1,
            Carpet,
            Clay,
            Concrete,
            GroundCover,
            Metal,
            Pavers,
            Shakes,
            Shingles,
            Siding,
            Stone,
            Stucco,
            Tile,
            Vinyl,
            Wallpaper,
            Wood,
            Fabric,
            Plaster,
            Slate,
            /// <summary>
            /// Count is 20, one past Slate; the table holds 19 entries, and an ID maps to index ID
            /// - 1.
            /// </summary>
            Count,
        }
        #endregion

        #region Structs
        /// <summary>
        /// Value type: every assignment copies it, so changes made to a copy never reach the static
        /// table.
        /// </summary>
        private struct SkTextureCategoryDef
        {
            #region Constructor
            public SkTextureCategoryDef(TextureCategoryID categoryID, string rcName)
            : this()
            {
                CategoryID = categoryID;
                _rcName = rcName;
                _valid = true;
                TextureIDs = new int[0];
                TextureIDsSet = false;
            }
            #endregion

            #region Properties
            public TextureCategoryID CategoryID { get; private set; }
            /// <summary>
            /// Resolved from the stored name through Data.Res.RC.GetStr on every read; nothing is
            /// cached.
            /// </summary>
            public string UIName { get { return Data.Res.RC.GetStr(_rcName); } }
            public int[] TextureIDs { get; set; }

            public bool Valid
            {
                get { return _valid; }
                set { _valid = value; }
            }
            public bool TextureIDsSet { get; set; }
            #endregion

            #region Member Variables
            private string _rcName;
            private bool _valid;
            #endregion
        }
        #endregion

        #region Constructors
        public TextureCategory(TextureCategoryID catID, IHost iHost)
        {
            _iHost = iHost;
            Set(catID);
        }
        #endregion

        #region Methods
        void Set(TextureCategoryID catID)
        {
            // Bounds check against the 1-based table: Slate (19) maps to index 18 and passes,
            // while Count (20), None (0) and All (-1) fail.
            if ((int)catID > _sketchTextureCategories.Length || catID < TextureCategoryID.First)
            {
                // Only Valid is written here; CategoryID, UIName and GetTextureIDs each check
                // Valid before using anything else in the field.
                _currentTextureCategory.Valid = false;
                return;
            }
            // Copies the struct out of the table, so the ID cache lives in this instance alone,
            // and two instances of the same category each query the host.
            _currentTextureCategory = _sketchTextureCategories[(int)catID - 1];
            _currentTextureCategory.Valid = true;
        }

        public void GetTextureIDs(System.Action<int[]> complete)
        {
            // Invalid category: answers at once with a new empty array and caches nothing.
            if (!_currentTextureCategory.Valid)
            {
                complete(new int[0]);
                return;
            }

            if (_currentTextureCategory.TextureIDsSet)
            {
                complete(_currentTextureCategory.TextureIDs);
                return;
            }

            // Without a host, caches an empty array so that later calls take the TextureIDsSet
            // path.
            if (_iHost == null)
            {
                _currentTextureCategory.TextureIDs = new int[0];
                _currentTextureCategory.TextureIDsSet = true;
                complete(_currentTextureCategory.TextureIDs);
                return;
            }

            // the host must call the passed complete method. The cs -> c++ des not work
            // well with the action call wrapper. The circular references cause blowups.
            _iHost.GetSketchCategoryTextureIDsAsync((int)_currentTextureCategory.CategoryID, (int[] ids) => 
            {
                // Runs when the host calls back; it stores the IDs in this instance's copy and
                // marks them set before passing them on. Calls made before this runs still find
                // TextureIDsSet false and issue another host request.
                _currentTextureCategory.TextureIDs = ids;
                _currentTextureCategory.TextureIDsSet = true;
                complete(ids);
            } );
        }
        #endregion

        // MUST CHECK THIS ORDER IN SKETCHINTERFACE
        //  AND THERE MUST BE AN APPROPRIATE ENTRY
        //  IN SKETCH.STRINGS
        private static SkTextureCategoryDef[] _sketchTextureCategories =
        {
            // 1 1-based category indexing
            new SkTextureCategoryDef(TextureCategoryID.First, "BRICK"),
            new SkTextureCategoryDef(TextureCategoryID.Carpet, "CARPET"),
            new SkTextureCategoryDef(TextureCategoryID.Clay, "CLAY"),
            new SkTextureCategoryDef(TextureCategoryID.Concrete, "CONCRETE"),
            new SkTextureCategoryDef(TextureCategoryID.GroundCover, "GROUND_COVER"),
            new SkTextureCategoryDef(TextureCategoryID.Metal, "METAL"),
            new SkTextureCategoryDef(TextureCategoryID.Pavers, "PAVERS"),
            new SkTextureCategoryDef(TextureCategoryID.Shakes, "SHAKES"),
            new SkTextureCategoryDef(TextureCategoryID.Shingles, "SHINGLES"),
            new SkTextureCategoryDef(TextureCategoryID.Siding, "SIDING"),
            new SkTextureCategoryDef(TextureCategoryID.Stone, "STONE"),
            new SkTextureCategoryDef(TextureCategoryID.Stucco, "STUCCO"),
            new SkTextureCategoryDef(TextureCategoryID.Tile, "SKETCH_TILE"),
            new SkTextureCategoryDef(TextureCategoryID.Vinyl, "VINYL"),
            new SkTextureCategoryDef(TextureCategoryID.Wallpaper, "WALLPAPER"),
            new SkTextureCategoryDef(TextureCategoryID.Wood, "SKETCH_WOOD"),
            new SkTextureCategoryDef(TextureCategoryID.Fabric, "FABRIC"),
            new SkTextureCategoryDef(TextureCategoryID.Plaster, "PLASTER"),
            new SkTextureCategoryDef(TextureCategoryID.Slate, "SLATE"),
        };

        #region Properties
        /// <summary>
        /// Reports None whenever Set rejected the requested ID.
        /// </summary>
        public TextureCategoryID CategoryID
        {
            get
            {
                return _currentTextureCategory.Valid
                    ? _currentTextureCategory.CategoryID
                    : TextureCategoryID.None;
            }
        }

        public string UIName { get { return _currentTextureCategory.Valid ? _currentTextureCategory.UIName : ""; } }
        #endregion

        #region Member Variables
        IHost _iHost;
        /// <summary>
        /// Copy of the selected table entry, plus this instance's cached texture IDs.
        /// </summary>
        SkTextureCategoryDef _currentTextureCategory;
        #endregion
    }
}
