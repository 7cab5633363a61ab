/*
 * Plain data definitions for item attributes: each ItemAttribDef carries its type, range limits
 * and a list of ItemOptionDef choices, and LookupOption maps an option id to its position in that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Sys;

namespace Sketch.Interface.Convert {
	public class ItemOptionDef {
		public int id;
		public string uiName;
		public string rule;
		public ItemOptionDef() { id = 0; uiName = ""; rule = ""; }
	}

	public class ItemAttribDef {
		public string persistName;
		public string uiName;

		public SKT_ATTRIB_TYPE type;
		public bool isFeature;

		//index of the default option
		public int defaultIndex;
		public List<ItemOptionDef> options;
		public bool isUserProperty;
		public int minRange, maxRange, rangeIncr, rangeDecr;
		public int defaultUnits;
		public bool itemEditable;
		public bool excludeRemoveAct;

		public ItemAttribDef() {
			this.persistName = "";
			this.uiName = "";
			this.type = SKT_ATTRIB_TYPE.ATTRIB_BOOLEAN;
			this.isFeature = false;
			// -1 marks no default option; the same sentinel starts the range and unit fields
			// below.
			this.defaultIndex = -1;
			this.isUserProperty = false;
			this.minRange = -1;
			this.maxRange = -1;
			this.rangeIncr = -1;
			this.rangeDecr = -1;
			this.defaultUnits = -1;
			this.options = new List<ItemOptionDef>();
		}

		/// <summary>
		/// Linear scan that returns the first index whose id matches, or -1 if none does, so
		/// options with ids 7 then 3 give 1 for id 3.
		/// </summary>
		public int LookupOption(int id) {
			for(int i = 0; i < this.options.Count; i++) {
				if(this.options[i].id == id) return i;
			}
			return -1;
		}
	}
}
