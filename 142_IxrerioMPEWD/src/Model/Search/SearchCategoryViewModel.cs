/*
 * Builds the clickable Link entries for the left side of a search view, in one of two modes chosen
 * at construction. In division mode it reads the palette filter, collects the distinct numeric
 * ZENLELIX code ids, and maps each one to a fixed description and image from ZENLELIX_CODES. In
 * category mode it loads palette data either for categories or for the phases of a single code. It
 * then waits for the price list's available categories before adding links asynchronously, keeping
 * Items ordered by text. Images resolve to paths under IMAGE_PATH, with gen.png as the fallback.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.Search
{
	public class SearchCategoryViewModel : IModel
	{
		#region ImageMap class definition

		/// <summary>
		/// Pairs a numeric icon index with an image base name; GetImageSource scans ImageMapping by
		/// Index to turn an icon id into a full image path.
		/// </summary>
		private class ImageMap
		{
			readonly string _imageSource;
			public int      Index { get; private set; }

			public string ImageSource
			{
				// For example, index 38 with base name "door" yields
				// "/Core.UI;component/items/door.png".
				get { return IMAGE_PATH + _imageSource + ".png"; }
			}

			public ImageMap(int index, string imageSource)
			{
				Index         = index;
				_imageSource = imageSource;
			}
		}
		#endregion

		/// <summary>
		/// Icon id used for category links. No ImageMapping entry has index 6, so GetImageSource
		/// falls back to DEFAULT_IMAGE_SOURCE for it.
		/// </summary>
		const int    EMPTY_IMAGE_INDEX    = 6;
		const string IMAGE_PATH           = "/Core.UI;component/items/";
		const string DEFAULT_IMAGE_SOURCE = "/Core.UI;component/items/gen.png";

		readonly Ixrerio.Busi.EDPL.EDPL _edpl;
		PaletteDoc            _filter;
		/// <summary>
		/// Assigned only in the constructor, where it is set to false, so the HasRemove checks in
		/// both Fill methods let every code and phase through.
		/// </summary>
		readonly bool         _showOnlyDemolition;
		/// <summary>
		/// Fixed entry for one division: an icon id, a resource string used as the link text, and
		/// an image base name turned into a path the same way ImageMap does it.
		/// </summary>
		private struct ZENLELIX_CODE
		{
			readonly int    _iconID;	
			readonly string _rcCode;
			readonly string _imageSource;

			public ZENLELIX_CODE(int iconID, string rcCode, string source)
			{
				this._iconID = iconID;
				this._rcCode = rcCode;
				this._imageSource = source;
			}

			public string ImageSource
			{
				get
					{
						return IMAGE_PATH + _imageSource + ".png";
					}
			}

			public int IconID
			{
				get
					{
						return _iconID;
					}
			}

			public string Description
			{
				get
					{
						return this._rcCode;
					}
			}
		}		
		public ObservableCollection<Link> Items { get; set; }
		public Action<string> PropertyChanged = null;
		/// <summary>
		/// Copied onto every Link the Fill methods create, so it must be set before they run; the
		/// constructor assigns it before calling them.
		/// </summary>
		public Action<Link> OnLinkClick = null;
		/// <summary>
		/// Indexed by division id minus one: id 1 reads entry 0, and id 8 reads entry 7, giving the
		/// doors and windows text with door.png. An id of 0 or above 20 falls outside the array and
		/// throws IndexOutOfRangeException in FillDivisions.
		/// </summary>
		readonly ZENLELIX_CODE[] ZENLELIX_CODES = new ZENLELIX_CODE[]
		                {
						new ZENLELIX_CODE(75, RS.EWD2_GENERAL_REQ, "gen"),                //0
						new ZENLELIX_CODE(48, RS.EWD2_SITE_CONSTRUCTION, "site"),         //1
						new ZENLELIX_CODE(50, RS.EWD2_CONCRETE, "concreteslab"),          //2
						new ZENLELIX_CODE(47, RS.EWD2_MASONRY, "masonry"),                //3
						new ZENLELIX_CODE(76, RS.EWD2_METALS, "metals"),                  //4
						new ZENLELIX_CODE(52, RS.EWD2_WOOD_AND_PLASTICS, "counter"),           //5
						new ZENLELIX_CODE(36, RS.EWD2_THERMAL_MOISTURE, "compshingle"),        //6
						new ZENLELIX_CODE(38, RS.EWD2_DOORS_WINDOWS , "door"),                 //7
						new ZENLELIX_CODE(35, RS.EWD2_FINISHES, "carpet"),                //8
						new ZENLELIX_CODE(77, RS.EWD2_SPECIALTIES, "special"),                 //9
						new ZENLELIX_CODE(78, RS.EWD2_EQUIPMENT, "equip"),                //10
						new ZENLELIX_CODE(57, RS.EWD2_FURNISHINGS, "furniture"),          //11
						new ZENLELIX_CODE(10, RS.EWD2_SPECIAL_CONST, "drywall"),          //12
						new ZENLELIX_CODE(10, RS.EWD2_CONVEYING_SYSTEMS, "drywall"),      //13
						new ZENLELIX_CODE(31, RS.EWD2_MECHANICAL, "plumbfix"),             //14
						new ZENLELIX_CODE(39, RS.EWD2_ELECTRICAL, "eleacces"),            //15
						new ZENLELIX_CODE(6,   "",  "const"),                    //16
						new ZENLELIX_CODE(6,  "",  "const"),                    //17
						new ZENLELIX_CODE(6,  "",  "const"),                    //18
						new ZENLELIX_CODE(12, RS.EWD2_MISCELLANEOUS  , "misc") //19
						                };
		/// <summary>
		/// Lookup table for GetImageSource. Its indices run from 10 to 80, and any other icon id
		/// maps to the default image.
		/// </summary>
		private static readonly ImageMap[] ImageMapping = 
			{
                new ImageMap(10, "drywall"),
                new ImageMap(11, "flashing"),
                new ImageMap(12, "misc"),
                new ImageMap(13, "paneling"),
                new ImageMap(14, "pvcblack"),
                new ImageMap(15, "pvcwhite"),
                new ImageMap(16, "slateroof"),
                new ImageMap(17, "tile"),
                new ImageMap(18, "tileroof"),
                new ImageMap(19, "trim"),
                new ImageMap(20, "vinyl"),
                new ImageMap(21, "window"),
                new ImageMap(22, "woodfloor"),
                new ImageMap(23, "woodshingle"),
                new ImageMap(24, "acoustile"),
                new ImageMap(25, "appliance"),
                new ImageMap(26, "battins"),
                new ImageMap(27, "blowins"),
                new ImageMap(28, "doorhw"),
                new ImageMap(29, "wiring"),
                new ImageMap(30, "lighting"),
                new ImageMap(31, "plumbfix"),
                new ImageMap(32, "carpetpad"),
                new ImageMap(33, "rooftrim"),
                new ImageMap(34, "builtuproof"),
                new ImageMap(35, "carpet"),
                new ImageMap(36, "compshingle"),
                new ImageMap(37, "copperpipe"),
                new ImageMap(38, "door"),
                new ImageMap(39, "eleacces"),
                new ImageMap(40, "plumbing"),
                new ImageMap(41, "hvac"),
                new ImageMap(42, "breaker"),
                new ImageMap(43, "duct"),
                new ImageMap(44, "hvacequip"),
                new ImageMap(45, "toilet"),
                new ImageMap(46, "concrete"),
                new ImageMap(47, "masonry"),
                new ImageMap(48, "site"),
                new ImageMap(49, "cabinet"),
                new ImageMap(50, "concreteslab"),
                new ImageMap(51, "conduit"),
                new ImageMap(52, "counter"),
                new ImageMap(53, "coving"),
                new ImageMap(54, "fan"),
                new ImageMap(55, "fill"),
                new ImageMap(56, "floorsystem"),
                new ImageMap(57, "furniture"),
                new ImageMap(58, "heater"),
                new ImageMap(59, "intercom"),
                new ImageMap(60, "plywood"),
                new ImageMap(61, "wallpaper"),
                new ImageMap(62, "wallsystem"),
                new ImageMap(63, "breakerpanel"),
                new ImageMap(64, "edge"),
                new ImageMap(65, "metalroof"),
                new ImageMap(66, "siding"),
                new ImageMap(67, "sink"),
                new ImageMap(68, "stucco"),
                new ImageMap(69, "waterheater"),
                new ImageMap(70, "wrap"),
                new ImageMap(71, "mechanical"),
                new ImageMap(72, "clean"),
                new ImageMap(73, "paint"),
                new ImageMap(74, "box"),
                new ImageMap(75, "gen"),
                new ImageMap(76, "metals"),
                new ImageMap(77, "special"),
                new ImageMap(78, "equip"),
                new ImageMap(79, "const"),
                new ImageMap(80, "cube")
            };
		/// <summary>
		/// Constructor. Controls display context.
		/// Categories - display search categories in left side
		/// </summary>
		/// <param name="edpl"></param>
		/// <param name="division"></param>
		/// <param name="id"></param>
		/// <param name="onLinkClick"></param>
		public SearchCategoryViewModel([NotNull]Ixrerio.Busi.EDPL.EDPL edpl, bool division, int id, Action<Link> onLinkClick)
		{
			// Items is created before filling because the Fill methods add to it; FillDivisions'
			// items are then replaced by a copy sorted by id.
			this._edpl = edpl;
			Items = new ObservableCollection<Link>();
			_showOnlyDemolition = false;
			OnLinkClick         = onLinkClick;
			if(!division)
				{
				FillCategories(id);
				}
			else
				{
				FillDivisions();
				Items = new ObservableCollection<Link>(Items.OrderBy(item => item.Id));
				}
		}
		/// <summary>
		/// Loads palette data into _filter for the category view (true) or the code view (false),
		/// using the estimate's phase hash and its TAM flag. With no EDPL or no price list it
		/// returns without setting _filter, which stays null and makes the Fill methods return with
		/// no items.
		/// </summary>
		void InitFilter(bool category)
		{
			if(_edpl == null)
				return;
			if(_edpl.PL == null)
				return;
			_filter = _edpl.PL.GetPaletteData(category, ((ICoreState)_edpl.ED.Xm8State).PhaseHash, 0, _edpl.ED.IsTAM);
		}

		void FillDivisions()
		{
			InitFilter(false);
			if(_filter == null)
				return;
			ZENLELIXCodeDoc doc;
			// GetFirst and GetNext walk the codes like a cursor; a false GetFirst means the filter
			// has no codes, and Items stays empty.
			if(!_filter.ZENLELIXCodes.GetFirst(out doc))
				return;
			var list = new List<int>();
			do
				{
					if(!_showOnlyDemolition || doc.HasRemove)
						{
						// Code ids are converted to int and deduplicated with a linear Contains,
						// so each division appears once even if several docs share an id.
						var i = Convert.ToInt32(doc.ID);
						if(!list.Contains(i))
							list.Add(i);
						}
				} while (_filter.ZENLELIXCodes.GetNext(ref doc));
			// Sorting makes the links go in ascending id order; for example, ids 9, 3, 3, 15
			// become links for 3, 9, 15.
			list.Sort();
			for(var i = 0; i < list.Count; i++)
				{
				var index = list[i];
				var link  = new Link {OnLinkClick = OnLinkClick, SearchPath = SearchPath.ZENLELIX};
				// Division ids are 1-based; see ZENLELIX_CODES.
				var text  = ZENLELIX_CODES[index - 1].Description;
				link.Text        = text;
                link.ImageSource = ZENLELIX_CODES[index - 1].ImageSource;
				link.Id = index;
				Items.Add(link);
				}
		}

		void FillCategories(int id)
		{
			// An id of -1 selects the category view; any other id names the ZENLELIX code whose
			// phases are listed.
			var catMode = id == -1;
			InitFilter(catMode);
			if(_filter == null)
				return;
			// In the category view the first code in the filter supplies the phases; otherwise Get
			// looks up the requested id, and a missing id leaves Items empty.
			var found = _filter.IsCategory ? _filter.ZENLELIXCodes.GetFirst(out var zenlelixDoc) : _filter.ZENLELIXCodes.Get(id, out zenlelixDoc);
			if(!found)
				return;
			// Links are added inside this callback, so Items may fill after the constructor
			// returns; because Items is an ObservableCollection, bound views see each insert.
			_edpl.GetAvailablePLCatsAsync(LabelFilters.All, delegate(List<string> cats)
			                                             {
			                                             	var b = zenlelixDoc.Phases.GetFirst(out var phaseDoc);
			                                             	if(!b) return;
			                                             	// A continue inside this do-while jumps to the
			                                             	// GetNext condition, so skipped phases still advance
			                                             	// the cursor.
			                                             	do
			                                             		{
			                                             		// In the category view, only phases whose ID is
			                                             		// among the price list's available categories are
			                                             		// shown.
			                                             		if(_filter.IsCategory && !cats.Contains(phaseDoc.ID)) continue;
			                                             		if(_showOnlyDemolition && !phaseDoc.HasRemove) continue;
			                                             		var link = new Link {OnLinkClick = OnLinkClick, SearchPath = SearchPath.Category};
			                                             		var desc = phaseDoc.Desc.Trim();
			                                             		string description;
			                                             		if(_filter.IsCategory)
			                                             			{
			                                             			var iconID = EMPTY_IMAGE_INDEX;
			                                             			// Category text is the display code, three spaces,
			                                             			// and then the display description, both from the
			                                             			// translator keyed by the phase ID.
			                                             			description = string.Concat(_edpl.Translator.CatCodeToDisplay(phaseDoc.ID), "   ",
			                                             			                            _edpl.Translator.CatDescToDisplay(phaseDoc.ID, desc));
			                                             			// iconID stays EMPTY_IMAGE_INDEX when there is no
			                                             			// price list; GetImageSource then turns it into a
			                                             			// path.
			                                             			if(_edpl.PL != null) iconID = GetIconID(phaseDoc.PaletteItems[0]);
			                                             			link.ImageSource = GetImageSource(iconID);
			                                             			link.Category    = phaseDoc.ID;
			                                             			}
			                                             		else
			                                             			{
			                                             			// Phase text drops every "))" before trimming; when
			                                             			// the phase ID parses as an integer, the translator
			                                             			// also strips the id from the text.
			                                             			description = desc.Replace("))", "").Trim();
			                                             			int phaseNum;
			                                             			if(int.TryParse(phaseDoc.ID, out phaseNum))
			                                             				description = _edpl.Translator.PhaseDescToDisplayStripID(phaseNum, description).Trim();
			                                             			link.ZENLELIXCodeID  = id;
			                                             			link.SearchPath = SearchPath.Phase;
			                                             			}
			                                             		decimal newVal;
			                                             		// Id defaults to 0 and is replaced only when the
			                                             		// phase ID parses as a decimal, so all non-numeric
			                                             		// IDs share Id 0.
			                                             		link.Id = new decimal(0);
			                                             		if(decimal.TryParse(phaseDoc.ID, out newVal))
			                                             			link.Id = newVal;
			                                             		link.Text = description;
			                                             		var pos = Items.Count;
			                                             		while(pos > 0 && string.Compare(Items[pos - 1].Text, link.Text) > 0) pos--;
			                                             		Items.Insert(pos, link);
			                                             		} while(zenlelixDoc.Phases.GetNext(ref phaseDoc));
			                                             });
		}

		int GetIconID([NotNull]PaletteItemDoc itemDoc)
			{
			int iconId = -1;
			if(iconId == -1)
				iconId = EMPTY_IMAGE_INDEX;
			return iconId;
			}

		/// <summary>
		/// Linear search of ImageMapping by Index; for example, 47 returns the masonry.png path,
		/// while 6 or any id outside 10 to 80 returns DEFAULT_IMAGE_SOURCE.
		/// </summary>
		string GetImageSource(int index)
		{
			foreach(var img in ImageMapping)
				{
				if(img.Index == index)
					{
					var retvalue = img.ImageSource;
					return retvalue;
					}
				}
			return DEFAULT_IMAGE_SOURCE;
		}
	}
}
