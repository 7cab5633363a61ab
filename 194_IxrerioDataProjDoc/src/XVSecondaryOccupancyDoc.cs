using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    ///<para>
    /// Base Class Model for 2nd Occ. (for Agriculture, Residential or Commercial)
    /// and the additional uses/occupancies info.
    ///</para>
    /// </summary>
    public class XVSecondaryOccupancyDoc :
        XactDoc
    {

        //Constructors

        public XVSecondaryOccupancyDoc() : base(TAG_NAME) {}

        /// <summary>
        /// This copies from another secondary occupancy through the base class.
        /// </summary>
        public XVSecondaryOccupancyDoc([NotNull] XVSecondaryOccupancyDoc peer) : base(peer){}

        /// <summary>
        /// This creates a new secondary occupancy element under the given parent.
        /// </summary>
        public XVSecondaryOccupancyDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME){}

        //subdocs
        private XVSecondaryOccupanciesDoc             _additionalOccupanciesUses;
        private XVFoundationItemsInfoDoc              _foundationItemsInfoDoc;
        private XVIwsItemsInfoDoc                     _iwsItemsInfoDoc;
        private XVSupportingWallsItemsInfoDoc         _supportingWallsItemsInfoDoc;
        private XVEwfItemsInfoDoc                     _ewfItemsInfoDoc;
        private XVEsoItemsInfoDoc                     _esoItemsInfoDoc;
        private XVFmItemsInfoDoc                      _fmItemsInfoDoc;
        private XVWdItemsInfoDoc                      _wdItemsInfoDoc;
        private XVRoItemsInfoDoc                      _roItemsInfoDoc;
        private XVRfsItemsInfoDoc                     _rfsItemsInfoDoc;
        private XVRcItemsInfoDoc                      _rcItemsInfoDoc;
        private XVFsItemsInfoDoc                      _fsItemsInfoDoc;
        private XVCSFItemsInfoDoc                     _csfItemsInfoDoc;
        private XVSTFItemsInfoDoc                     _stfItemsInfoDoc;
        private XVFEItemsInfoDoc                      _feItemsInfoDoc;
        private XVHAItemsInfoDoc                      _haItemsInfoDoc;
        private XVACItemsInfoDoc                      _acItemsInfoDoc;
        private XVHCItemsInfoDoc                      _hcItemsInfoDoc;
        private XVFPItemsInfoDoc                      _fpItemsInfoDoc;
        private XVPItemsInfoDoc                       _pItemsInfoDoc;
        private XVBalconiesDoc                        _balconies;
        private XVGBLItemsInfoDoc                     _gblItemsInfoDoc;
        private XVUsItemsInfoDoc                      _usItemsInfoDoc;
        private XVKitItemsInfoDoc                     _kitItemsInfoDoc;
        private XVBthItemsInfoDoc                     _bthItemsInfoDoc;
        private XVBelrinexItemsInfoDoc                     _belrinexItemsInfoDoc;
        private XVCCItemsInfoDoc                      _ccItemsInfoDoc;
        private XVSqFtDetailsDoc                      _sqFtDetailsDoc;

        //Methods

        public void Assign([NotNull] XVSecondaryOccupancyDoc peer)
        {
          // Only the base state is copied. This class adds no fields of its own to copy.
          base.Assign(peer);
        }

        /// <summary>
        /// This determines if the secondary occupancy is built into the primary and
        /// that the primaries IPW percentage shows that the IPW is installed for the primary.
        /// </summary>
        /// <param name="parentIPWApplies"></param>
        /// <returns></returns>
        public bool GetSecondaryOccupancyIsBuiltInToAttachedOccupancy(
          ref bool parentIPWApplies)
        {
          // This is a scratch document that GetParent fills in. Creating it with the default
          // constructor gives it this class's tag.
          XVSecondaryOccupancyDoc parentOccInfo = new XVSecondaryOccupancyDoc();
          bool foundParent;
          // The out flag is cleared first, so every false return leaves it false.
          parentIPWApplies = false;
          // The value 2 is passed as the number of levels to go up to the parent occupancy.
          foundParent = base.GetParent(parentOccInfo, 2);
          if (foundParent == false)
            return false;
          // The result is true only when the found parent is itself a secondary occupancy element.
          // Any other parent type returns false.
          if (parentOccInfo.DocTag == EleTag)
          {
            // The flag reflects the parent's interior partition wall state, not this occupancy's.
            parentIPWApplies = parentOccInfo.GetUnfinishedInteriorPartitionWallsApplies();
            return true;
          }
          return false;
        }

        /// <summary>
        /// This drops every cached sub-document, so the next access to each property builds a fresh
        /// one bound to this element. A new field added to the class needs a line here too, or it
        /// keeps serving a stale wrapper.
        /// </summary>
        protected override void DestroySubElements()
        {
          _additionalOccupanciesUses    = null;
          _foundationItemsInfoDoc       = null;
          _iwsItemsInfoDoc              = null;
          _supportingWallsItemsInfoDoc  = null;
          _ewfItemsInfoDoc              = null;
          _esoItemsInfoDoc              = null;
          _fmItemsInfoDoc               = null;
          _wdItemsInfoDoc               = null;
          _roItemsInfoDoc               = null;
          _rfsItemsInfoDoc              = null;
          _rcItemsInfoDoc               = null;
          _fsItemsInfoDoc               = null;
          _csfItemsInfoDoc              = null;
          _stfItemsInfoDoc              = null;
          _feItemsInfoDoc               = null;
          _haItemsInfoDoc               = null;
          _acItemsInfoDoc               = null;
          _hcItemsInfoDoc               = null;
          _fpItemsInfoDoc               = null;
          _pItemsInfoDoc                = null;
          _balconies                    = null;
          _gblItemsInfoDoc              = null;
          _usItemsInfoDoc               = null;
          _kitItemsInfoDoc              = null;
          _bthItemsInfoDoc              = null;
          _belrinexItemsInfoDoc              = null;
          _ccItemsInfoDoc               = null;
          _sqFtDetailsDoc               = null;
        }

        /// <summary>
        /// This method finds the first primary use item that has a percent
        /// greater than 0 and reads its tag as the number of stories.
        /// If no such item is found, 1 is answered.
        /// </summary>
        /// <returns>The number of stories above grade.</returns>
        public double GetAgNumberOfStories()
        {
          //Set the default to 1.
          double result = 1.00;

          //Store the results.
          XVQuestionSectionItemInfoDoc agItem = this.PItemsInfo.CreateItemInfoDoc();

          //Find the first node.
            if (this.PItemsInfo.GetFirst(agItem)) 
            {

                //Iterate through the items.
                do {

                    //Get the percent value and check for a value
                    //greater than 0.
                    double percent = agItem.Percent;
                    // Items with a zero or negative percent are skipped. The first item with a
                    // positive percent wins, even if a later one has a larger percent.
                    if(percent > 0.00) 
                    {

                        //We do.  Capture the Tag as a double-precision
                        //value.
                        result = Convert.ToDouble(agItem.Tag);

                        //Break, since we've found our value.
                        break;
                    }

                } while (this.PItemsInfo.GetNext(agItem, agItem));        
            }

          // If no item has a positive percent, or there are no items, the result stays at the
          // default of 1.
          return result;
        }

        /// <summary>
        /// This determines the square footage of the attached occupancy above
        /// the grade.
        /// </summary>
        /// <returns>Square footage of the occupancy above grade.</returns>
        public double GetAboveGradeSquareFootage(bool isCommercial)
        {
          //Determine if the occupancy is commerial.
          if (isCommercial)

            //It is.  Return the AboveGradeSF.
            return this.AboveGradeSF;

          //Answer an okay result anyway.
          if (!this.Attached)
            //Not attached.  Return the calculated SF.
            return this.CalculatedSF;
        
          //This determines the square footage of the attached occupancy above
          //the grade.
          double result = this.CalculatedSF;
          // Below-grade area is called with false, so it always uses the foundation-percent
          // formula here, even if the caller's occupancy is commercial. This point is only reached
          // when isCommercial is false anyway.
          double bg = this.GetBelowGradeSquareFootage(false);
          // Above-grade area is whatever remains of CalculatedSF after the below-grade share. For
          // example, 2000 - 400 = 1600. When there is no below-grade foundation, the result is the
          // full CalculatedSF.
          double ag = result - bg;

          return ag;
        }

        /// <summary>
        /// This determines the square footage of the attached occupancy below
        /// the grade.
        /// </summary>
        /// <returns>Square footage of the occupancy below grade.</returns>
        public double GetBelowGradeSquareFootage(bool isCommercial)
        {
          //Determine if the style is commerial.
          if (isCommercial) 
 
            //It is.  Return the BasementSF.
            return this.BasementSF;

          //Answer an okay result anyway
          if (!this.Attached)
            //Not attached.  Return 0.
            return 0;

          //This determines the square footage of the attached occupancy below
          //the grade.
          XVFoundationItemsInfoDoc foundationItemsInfo = this.FoundationItemsInfo;
          // Each foundation percent is turned into a fraction, so 100 becomes 1.0. The basement,
          // half-basement and other below-grade items add together. For example, B at 50 and HB at
          // 25 give 0.75.
          double result = foundationItemsInfo.GetSectionItemPercent("B") / 100.00;
          result += foundationItemsInfo.GetSectionItemPercent("HB") / 100.00;
          result += foundationItemsInfo.GetSectionItemPercent("BB") / 100.00;

          //Check for 0.
          if (result == 0)
            //This answers 0 given that the result is 0.
            return 0;

          //Divide the square footage by the number of stories calculate the
          //basement percentage.
          double stories = this.GetAgNumberOfStories();
          double calculatedSF = this.CalculatedSF;
          // The foundation fraction is added to the rounded story count, not multiplied by it.
          // Because of this, below-grade floors count as extra shares of CalculatedSF. For
          // example, 0.5 plus 2 stories gives 2.5 shares.
          double sectionSF = result + SysMath.Round(stories, 0);
          // This is the area of one share. For example, 2000 / 2.5 = 800.
          double sectionValue = calculatedSF / sectionSF;
          // The basement area is the below-grade fraction of one share. For example, 800 * 0.5 =
          // 400. GetAboveGradeSquareFootage then reports 2000 - 400 = 1600.
          double basementSF = sectionValue * result;

          return basementSF;
        }

        /// <summary>
        /// This determines the square footage of a concrete slab foundation.
        /// </summary>
        /// <returns>Concrete slab squar footage.</returns>
        public double GetConcreteSlabSquareFootage(bool isCommercial)
        {
          //Answer an okay result anyway.
          if (!this.Attached)
            //Not attached.  Return 0.
            return 0;

          //This determines the square footage of the concrete slab foundation.
          //Store the foundation items.
          XVFoundationItemsInfoDoc foundationItemsInfo = this.FoundationItemsInfo;
          // The concrete slab percent becomes a fraction, so 100 becomes 1.0.
          double result = foundationItemsInfo.GetSectionItemPercent("CS") / 100.00;

          //Check for a percetange of concrete slab.
          if (result == 0)
            //This answers 0 given that the percentage is 0.
            return 0;

          //Store the height percent.
          int AGReference = checked((int)foundationItemsInfo.GetSectionItemPercent("BGL"));
          double stories;
          double sectionSF;

          //Divide the square footage by the number of stories calculate the
          //basement percentage.
          if (isCommercial) {
            // Commercial occupancies use the stored story count rather than the primary-use tag.
            stories = this.Stories;
            // If the BGL reference is above 1, the above-grade area is used. Otherwise the whole
            // SF is used.
            sectionSF = AGReference > 1 ? this.AboveGradeSF : this.SF;            
          } else {
            // Non-commercial occupancies take the story count from the first primary-use item with
            // a positive percent.
            stories = this.GetAgNumberOfStories();
            sectionSF = this.CalculatedSF;
          }
          // This gives the area of one floor. Stories is rounded first, so 1.5 becomes 2. For
          // example, 2000 / 2 = 1000. If stories round to 0, the double division gives infinity or
          // NaN instead of throwing.
          double sectionValue = sectionSF / SysMath.Round(stories, 0);
          // The slab covers its percent of one floor. For example, 1000 * 1.0 = 1000, and at 50
          // percent the result is 500.
          double slabSF = sectionValue * result;

          return slabSF;
        }

        /// <summary>
        /// Determine if the interior partition wall costs have been applied
        /// to this occupancy.
        /// </summary>
        /// <returns>if the IPW has been applied.</returns>
        public bool GetUnfinishedInteriorPartitionWallsApplies()
        {
          bool unfinished = this.Unfinished;
          // A finished occupancy always counts as having partition walls applied.
          if (unfinished)
          {
            XVEsoItemsInfoDoc esoItemsInfo = this.ESOItemsInfo;
            // An unfinished occupancy counts as having them only when its IPW item has a positive
            // percent.
            double pctIPW = esoItemsInfo.GetSectionItemPercent("IPW");
            if (pctIPW > 0)
              return true;
            else
              return false;
          }
          return true;
        }


        //Properties



        /// <summary>
        /// Stores the square footage of the above grade finished ares.
        /// </summary>
        public double AboveGradeSF
        {
          get
          {
            return ReadDouble(ATTR_ABOVE_GRADE_SF);
          }
            
          set
          {
            Write(ATTR_ABOVE_GRADE_SF, value);
          }
        }

        /// <summary>
        /// A/C has been edited
        /// </summary>
        public bool ACEdited
        {
            get
            {
                return ReadBool(ATTR_AC_EDITED);
            }
            set
            {
                Write(ATTR_AC_EDITED, value);
            }
        }

        /// <summary>
        /// A/C items info doc
        /// </summary>
        public XVACItemsInfoDoc ACItemsInfo
        {
            get
            {
                // The sub-document is created lazily and cached until DestroySubElements runs.
                if (_acItemsInfoDoc == null)
                {
                    _acItemsInfoDoc = new XVACItemsInfoDoc(this);
                }

                return _acItemsInfoDoc;
            }
        }

     
     

        /// <summary>
        /// Actual Cash Value Actual age.
        /// </summary>
        public int ACVActualAge
        {
          get
          {
            return ReadInt(ATTR_ACV_ACTUAL_AGE);
          }
          set
          {
            Write(ATTR_ACV_ACTUAL_AGE, value);
          }
        }

        /// <summary>
        /// Actual Cash Value Based on Age 
        /// </summary>
        public bool ACVBasedOnAge
        {
          get
          {
            return ReadBool(ATTR_ACV_BASED_ON_AGE);
          }
          set
          {
            Write(ATTR_ACV_BASED_ON_AGE, value);
          }
        }
        
        /// <summary>
        /// Actual Cash Value Condition 
        /// </summary>
        public double ACVCondition
        {
          get
          {
            return ReadDouble(ATTR_ACV_CONDITION);
          }
          set
          {
            Write(ATTR_ACV_CONDITION, value);
          }
        }

        /// <summary>
        /// Actual Cash Value Effective age
        /// </summary>
        public int ACVEffectiveAge
        {
          get
          {
            return ReadInt(ATTR_ACV_EFFECTIVE_AGE);
          }
          set
          {
            Write(ATTR_ACV_EFFECTIVE_AGE, value);
          }
        }

        /// <summary>
        /// Actual Cash Value Effective Age Edited
        /// </summary>
        public bool ACVEffectiveAgeEdited
        {
          get
          {
            return ReadBool(ATTR_ACV_EFFECTIVE_AGE_EDITED);
          }
          set
          {
            Write(ATTR_ACV_EFFECTIVE_AGE_EDITED, value);
          }
        }

        /// <summary>
        /// Actual Cash Value Percentage 
        /// </summary>
        public int ACVPercentage
        {
          get
          {
            return ReadInt(ATTR_ACV_PERCENTAGE);
          }
          set
          {
            Write(ATTR_ACV_PERCENTAGE, value);
          }
        }


        /// <summary>
        /// The additional occupancies and uses for the attached.
        /// </summary>
        [NotNull]
        public XVSecondaryOccupanciesDoc AdditionalOccupanciesUses
        {
            get
            {
                // The sub-document is created lazily, so this property never returns null, as its
                // NotNull attribute promises.
                if (_additionalOccupanciesUses == null)
                {
                    _additionalOccupanciesUses = new XVSecondaryOccupanciesDoc(this);
                }

                return _additionalOccupanciesUses;
            }
        }

        /// <summary>
        /// Flag indicating if the 2nd occ is attached to the base occ.
        /// </summary>
        public bool Attached
        {
          get
          {
            return ReadBool(ATTR_ATTACHED);
          }
          set
          {
            Write(ATTR_ATTACHED, value);
          }
        }

        /// <summary>
        /// Average Story Height
        /// </summary>
        public int AverageStoryHeight
        {
          get
          {
            return ReadInt(ATTR_AVERAGE_STORY_HEIGHT);
          }
          set
          {
            Write(ATTR_AVERAGE_STORY_HEIGHT, value);
          }
        }

        /// <summary>
        /// Average Story Height Edited
        /// </summary>
        public bool AverageStoryHeightEdited
        {
          get
          {
            return ReadBool(ATTR_AVERAGE_STORY_HEIGHT_EDITED);
          }
          set
          {
            Write(ATTR_AVERAGE_STORY_HEIGHT_EDITED, value);
          }
        }

        /// <summary>
        /// Balconies items info doc
        /// </summary>
        public XVBalconiesDoc Balconies
        {
          get
          {
            if (_balconies == null)
            {
              _balconies = new XVBalconiesDoc(this);
            }

            return _balconies;
          }
        }        

        /// <summary>
        /// Basement quality description
        /// </summary>
        public string BasementQualityDesc
        {
          get
          {
            return ReadString(ATTR_BASEMENT_QUALITY_DESC);
          }
          set
          {
            Write(ATTR_BASEMENT_QUALITY_DESC, value);
          }
        }

        /// <summary>
        /// Basement quality edited
        /// </summary>
        public bool BasementQualityEdited
        {
          get
          {
            return ReadBool(ATTR_BASEMENT_QUALITY_EDITED);
          }
          set
          {
            Write(ATTR_BASEMENT_QUALITY_EDITED, value);
          }
        }

        /// <summary>
        /// Basement quality tag
        /// </summary>
        public string BasementQualityTag
        {
          get
          {
            return ReadString(ATTR_BASEMENT_QUALITY_TAG);
          }
          set
          {
            Write(ATTR_BASEMENT_QUALITY_TAG, value);
          }
        }

        /// <summary>
        /// Square feet of basement floor for a commercial building.
        /// </summary>
        public double BasementSF
        {
          get
          {
            return ReadDouble(ATTR_BASEMENT_SF);
          }
          set
          {
            Write(ATTR_BASEMENT_SF, value);
          }
        }

        /// <summary>
        /// Below grade use
        /// </summary>
        public int BelowGradeUse
        {
          get
          {
            return ReadInt(ATTR_BELOW_GRADE_USE);
          }
          set
          {
            Write(ATTR_BELOW_GRADE_USE, value);
          }
        }

        /// <summary>
        /// Bushel capacity of cone/cylinder grain bin
        /// </summary>
        public int BushelCapacity
        {
          get
          {
            return ReadInt(ATTR_BUSHEL_CAPACITY);
          }
          set
          {
            Write(ATTR_BUSHEL_CAPACITY, value);
          }
        }

        /// <summary>
        /// Calculated square feet of the unit
        /// </summary>
        public int CalculatedSF
        {
            get
            {
              return ReadInt(ATTR_CALCULATED_SF);
            }
            set
            {
              Write(ATTR_CALCULATED_SF, value);
            }
        }

        /// <summary>
        /// True when common fixtures data needs to be reset.
        /// </summary>
        public bool CommonFixturesDataNeedsReset
        {
          get
          {
            return ReadBool(ATTR_COMMON_FIXTURES_NEEDS_RESET);
          }
          
          set
          {
            Write(ATTR_COMMON_FIXTURES_NEEDS_RESET, value);
          }
        }

        /// <summary>
        /// Container square feet
        /// </summary>
        public int ContainerSF
        {
          get
          {
            return ReadInt(ATTR_CONTAINER_SF);
          }
          set
          {
            Write(ATTR_CONTAINER_SF, value);
          }
        }

        /// <summary>
        /// Container square feet edited
        /// </summary>
        public bool ContainerSFEdited
        {
          get
          {
            return ReadBool(ATTR_CONTAINER_SF_EDITED);
          }
          set
          {
            Write(ATTR_CONTAINER_SF_EDITED, value);
          }
        }

        /// <summary>
        /// CSF has been edited
        /// </summary>
        public bool CSFEdited
        {
            get
            {
                return ReadBool(ATTR_CSF_EDITED);
            }
            set
            {
                Write(ATTR_CSF_EDITED, value);
            }
        }

        /// <summary>
        /// Central Space Fire items info doc
        /// </summary>
        public XVCSFItemsInfoDoc CSFItemsInfo
        {
            get
            {
                if (_csfItemsInfoDoc == null)
                {
                    _csfItemsInfoDoc = new XVCSFItemsInfoDoc(this);
                }

                return _csfItemsInfoDoc;
            }
        }

        /// <summary>
        /// Disabled bathrooms controled variable.
        /// </summary>
        public int DBCHDisabledControl
        {
          get
          {
            return ReadInt(ATTR_DBCH_DISABLED_CONTROL);
          }
          set
          {
            Write(ATTR_DBCH_DISABLED_CONTROL, value);
          }
        }

        /// <summary>
        /// The diameter. Diameter of a cone or cylinder.
        /// </summary>
        public int Diameter
        {
          get
          {
            return ReadInt(ATTR_DIAMETER);
          }
          set
          {
            Write(ATTR_DIAMETER, value);
          }
        }

        /// <summary>
        /// Indicates how this occupancy is dimensioned.
        /// </summary>
        public string DimensionedBy
        {
          get
          {
            return ReadString(ATTR_DIMENSIONED_BY);
          }
          set
          {
            Write(ATTR_DIMENSIONED_BY, value);
          }
        }

        /// <summary>
        /// EVH has been edited
        /// </summary>
        public bool EVHEdited
        {
            get
            {
                return ReadBool(ATTR_HEIGHT_EDITED);
            }
            set
            {
                Write(ATTR_HEIGHT_EDITED, value);
            }
        }

        /// <summary>
        /// FE has been edited
        /// </summary>
        public bool FEEdited
        {
            get
            {
                return ReadBool(ATTR_FE_EDITED);
            }
            set
            {
                Write(ATTR_FE_EDITED, value);
            }
        }

        /// <summary>
        /// Floor Excavation items info doc
        /// </summary>
        public XVFEItemsInfoDoc FEItemsInfo
        {
            get
            {
                if (_feItemsInfoDoc == null)
                {
                    _feItemsInfoDoc = new XVFEItemsInfoDoc(this);
                }

                return _feItemsInfoDoc;
            }
        }
        public bool FoundationEdited
        {
          get
          {
            return ReadBool(ATTR_FOUNDATION_EDITED);
          }
          set
          {
            Write(ATTR_FOUNDATION_EDITED, value);
          }
        }
        public XVFoundationItemsInfoDoc FoundationItemsInfo
        {
          get
          {
            // The below-grade and slab calculations read this sub-document. It is created on first
            // use and then cached.
            if (_foundationItemsInfoDoc == null)
            {
              _foundationItemsInfoDoc = new XVFoundationItemsInfoDoc(this);
            }

            return _foundationItemsInfoDoc;
          }
        }

        /// <summary>
        /// The Foundation Shape tag.
        /// </summary>
        public string FoundationShapeTag
        {
          get
          {
            return ReadString(ATTR_FOUNDATION_SHAPE);
          }
          set
          {
            Write(ATTR_FOUNDATION_SHAPE, value);
          }
        }

        /// <summary>
        /// Foundation Shape Desc
        /// </summary>
        public string FoundationShapeDesc
        {
          get
          {
            return ReadString(ATTR_FOUNDATION_SHAPE_DESC);
          }
          set
          {
            Write(ATTR_FOUNDATION_SHAPE_DESC, value);
          }
        }

        /// <summary>
        /// FP has been edited
        /// </summary>
        public bool FPEdited
        {
            get
            {
                return ReadBool(ATTR_FP_EDITED);
            }
            set
            {
                Write(ATTR_FP_EDITED, value);
            }
        }

        /// <summary>
        /// Fireplace items info doc
        /// </summary>
        public XVFPItemsInfoDoc FPItemsInfo
        {
            get
            {
                if (_fpItemsInfoDoc == null)
                {
                    _fpItemsInfoDoc = new XVFPItemsInfoDoc(this);
                }

                return _fpItemsInfoDoc;
            }
        }

        /// <summary>
        /// HA has been edited
        /// </summary>
        public bool HAEdited
        {
            get
            {
                return ReadBool(ATTR_HA_EDITED);
            }
            set
            {
                Write(ATTR_HA_EDITED, value);
            }
        }

        /// <summary>
        /// Heat Appliances items info doc
        /// </summary>
        public XVHAItemsInfoDoc HAItemsInfo
        {
            get
            {
                if (_haItemsInfoDoc == null)
                {
                    _haItemsInfoDoc = new XVHAItemsInfoDoc(this);
                }

                return _haItemsInfoDoc;
            }
        }

        /// <summary>
        /// HC has been edited
        /// </summary>
        public bool HCEdited
        {
            get
            {
                return ReadBool(ATTR_HC_EDITED);
            }
            set
            {
                Write(ATTR_HC_EDITED, value);
            }
        }

        /// <summary>
        /// Heat Compensator items info doc
        /// </summary>
        public XVHCItemsInfoDoc HCItemsInfo
        {
            get
            {
                if (_hcItemsInfoDoc == null)
                {
                    _hcItemsInfoDoc = new XVHCItemsInfoDoc(this);
                }

                return _hcItemsInfoDoc;
            }
        }

          /// <summary>
        /// The Height of a cone or cylinder.
        /// </summary>
        public int Height
        {
          get
          {
            return ReadInt(ATTR_HEIGHT);
          }
          set
          {
            Write(ATTR_HEIGHT, value);
          }
        }

        /// <summary>
        /// Interior Wall Systems items info doc has been edited
        /// </summary>
        public bool IWSEdited
        {
            get
            {
                return ReadBool(ATTR_IWS_EDITED);
            }
            set
            {
                Write(ATTR_IWS_EDITED, value);
            }
        }

        /// <summary>
        /// Interior Wall Systems items info doc
        /// </summary>
        public XVIwsItemsInfoDoc IWSItemsInfo
        {
            get
            {
                if (_iwsItemsInfoDoc == null)
                {
                    _iwsItemsInfoDoc = new XVIwsItemsInfoDoc(this);
                }

                return _iwsItemsInfoDoc;
            }
        }

        /// <summary>
        /// Loft calculated square feet of the unit 
        /// </summary>
        public int Loft
        {
            get
            {
              return ReadInt(ATTR_LOFT);
            }
            set
            {
              Write(ATTR_LOFT, value);
            }
        }

        /// <summary>
        /// Loft finished
        /// </summary>
        public bool LoftFinished
        {
          get
          {
            return ReadBool(ATTR_LOFT_FINISHED);
          }
          set
          {
            Write(ATTR_LOFT_FINISHED, value);
          }
        }

        /// <summary>
        /// FM has been edited
        /// </summary>
        public bool FMEdited
        {
            get
            {
                return ReadBool(ATTR_FM_EDITED);
            }
            set
            {
                Write(ATTR_FM_EDITED, value);
            }
        }

        /// <summary>
        /// Floor Material items info doc
        /// </summary>
        public XVFmItemsInfoDoc FMItemsInfo
        {
            get
            {
                if (_fmItemsInfoDoc == null)
                {
                    _fmItemsInfoDoc = new XVFmItemsInfoDoc(this);
                }

                return _fmItemsInfoDoc;
            }
        }

        /// <summary>
        /// WD has been edited
        /// </summary>
        public bool WDEdited
        {
            get
            {
                return ReadBool(ATTR_WD_EDITED);
            }
            set
            {
                Write(ATTR_WD_EDITED, value);
            }
        }

        /// <summary>
        /// Window items info doc
        /// </summary>
        public XVWdItemsInfoDoc WDItemsInfo
        {
            get
            {
                if (_wdItemsInfoDoc == null)
                {
                    _wdItemsInfoDoc = new XVWdItemsInfoDoc(this);
                }

                return _wdItemsInfoDoc;
            }
        }

        /// <summary>
        /// EWF has been edited
        /// </summary>
        public bool EWFEdited
        {
            get
            {
                return ReadBool(ATTR_EWF_EDITED);
            }
            set
            {
                Write(ATTR_EWF_EDITED, value);
            }
        }

        /// <summary>
        /// Exterior Wall Finish items info doc
        /// </summary>
        public XVEwfItemsInfoDoc EWFItemsInfo
        {
            get
            {
                if (_ewfItemsInfoDoc == null)
                {
                    _ewfItemsInfoDoc = new XVEwfItemsInfoDoc(this);
                }

                return _ewfItemsInfoDoc;
            }
        }

        /// <summary>
        /// ESO has been edited
        /// </summary>
        public bool ESOEdited
        {
            get
            {
                return ReadBool(ATTR_ESO_EDITED);
            }
            set
            {
                Write(ATTR_ESO_EDITED, value);
            }
        }

        /// <summary>
        /// ESO items info doc
        /// </summary>
        public XVEsoItemsInfoDoc ESOItemsInfo
        {
            get
            {
                // GetUnfinishedInteriorPartitionWallsApplies reads the IPW percent from here. It
                // is created on first use and then cached.
                if (_esoItemsInfoDoc == null)
                {
                    _esoItemsInfoDoc = new XVEsoItemsInfoDoc(this);
                }

                return _esoItemsInfoDoc;
            }
        }

        /// <summary>
        /// P has been edited
        /// </summary>
        public bool PEdited
        {
            get
            {
                return ReadBool(ATTR_P_EDITED);
            }
            set
            {
                Write(ATTR_P_EDITED, value);
            }
        }

        /// <summary>
        /// Primary use items info doc
        /// </summary>
        public XVPItemsInfoDoc PItemsInfo
        {
            get
            {
                // GetAgNumberOfStories walks this sub-document. It is created on first use and
                // then cached.
                if (_pItemsInfoDoc == null)
                {
                    _pItemsInfoDoc = new XVPItemsInfoDoc(this);
                }

                return _pItemsInfoDoc;
            }
        }

        /// <summary>
        /// GBL has been edited
        /// </summary>
        public bool GBLEdited
        {
            get
            {
                return ReadBool(ATTR_GBL_EDITED);
            }
            set
            {
                Write(ATTR_GBL_EDITED, value);
            }
        }

        /// <summary>
        /// Gable items info doc
        /// </summary>
        public XVGBLItemsInfoDoc GBLItemsInfo
        {
            get
            {
                if (_gblItemsInfoDoc == null)
                {
                    _gblItemsInfoDoc = new XVGBLItemsInfoDoc(this);
                }

                return _gblItemsInfoDoc;
            }
            set
            {
              // Setting null only clears the cache, and the next get creates a new sub-document. A
              // non-null value is copied into the existing sub-document by Assign, so the
              // reference passed in is never stored.
              if (value == null)
              {
                _gblItemsInfoDoc = value;
                return;
              }
              GBLItemsInfo.Assign(value);
            }
        }

        /// <summary>
        /// US has been edited
        /// </summary>
        public bool USEdited
        {
            get
            {
                return ReadBool(ATTR_US_EDITED);
            }
            set
            {
                Write(ATTR_US_EDITED, value);
            }
        }

        /// <summary>
        /// Utility subsystems items info doc
        /// </summary>
        public XVUsItemsInfoDoc USItemsInfo
        {
            get
            {
              // The sub-document is created on first access and reused until DestroySubElements or
              // a null set clears it.
              return _usItemsInfoDoc ?? (_usItemsInfoDoc = new XVUsItemsInfoDoc(this));
            }
            set
            {
              // Setting null only clears the cache, and the next get recreates it. A non-null
              // value is copied by Assign rather than kept.
              if (value == null)
              {
                _usItemsInfoDoc = value;
                return;
              }
              USItemsInfo.Assign(value);
            }
        }

        /// <summary>
        /// KIT has been edited
        /// </summary>
        public bool KITEdited
        {
            get
            {
                return ReadBool(ATTR_KIT_EDITED);
            }
            set
            {
                Write(ATTR_KIT_EDITED, value);
            }
        }

        /// <summary>
        /// Kitchenettes items info doc
        /// </summary>
        public XVKitItemsInfoDoc KITItemsInfo
        {
            get
            {
                return _kitItemsInfoDoc ?? (_kitItemsInfoDoc = new XVKitItemsInfoDoc(this));
            }
            set
            {
              // Setting null only clears the cache, and the next get recreates it. A non-null
              // value is copied by Assign rather than kept.
              if (value == null)
              {
                _kitItemsInfoDoc = value;
                return;
              }
              KITItemsInfo.Assign(value);
            }
        }

        /// <summary>
        /// BTH has been edited
        /// </summary>
        public bool BTHEdited
        {
            get
            {
                return ReadBool(ATTR_BTH_EDITED);
            }
            set
            {
                Write(ATTR_BTH_EDITED, value);
            }
        }

        /// <summary>
        /// Ambulatory bathrooms items info doc
        /// </summary>
        public XVBthItemsInfoDoc BTHItemsInfo
        {
            get
            {
                return _bthItemsInfoDoc ?? (_bthItemsInfoDoc = new XVBthItemsInfoDoc(this));
            }
            set
            {
              // Setting null only clears the cache, and the next get recreates it. A non-null
              // value is copied by Assign rather than kept.
              if (value == null)
              {
                _bthItemsInfoDoc = value;
                return;
              }
              BTHItemsInfo.Assign(value);
            }
        }

        /// <summary>
        /// BELRINEX has been edited
        /// </summary>
        public bool BELRINEXEdited
        {
            get
            {
                return ReadBool(ATTR_BELRINEX_EDITED);
            }
            set
            {
                Write(ATTR_BELRINEX_EDITED, value);
            }
        }

        /// <summary>
        /// Entrances items info doc
        /// </summary>
        public XVBelrinexItemsInfoDoc BELRINEXItemsInfo
        {
            get
            {
                return _belrinexItemsInfoDoc ?? (_belrinexItemsInfoDoc = new XVBelrinexItemsInfoDoc(this));
            }
            set
            {
              // Setting null only clears the cache, and the next get recreates it. A non-null
              // value is copied by Assign rather than kept.
              if (value == null)
              {
                _belrinexItemsInfoDoc = value;
                return;
              }
              BELRINEXItemsInfo.Assign(value);
            }
        }

        /// <summary>
        /// CC has been edited
        /// </summary>
        public bool CCEdited
        {
            get
            {
                return ReadBool(ATTR_CC_EDITED);
            }
            set
            {
                Write(ATTR_CC_EDITED, value);
            }
        }

        /// <summary>
        /// Closet conditions items info doc
        /// </summary>
        public XVCCItemsInfoDoc CCItemsInfo
        {
            get
            {
                return _ccItemsInfoDoc ?? (_ccItemsInfoDoc = new XVCCItemsInfoDoc(this));
            }
            set
            {
                // Setting null only clears the cache, and the next get recreates it. A non-null
                // value is copied by Assign rather than kept.
                if (value == null)
                {
                    _ccItemsInfoDoc = value;
                    return;
                }
                CCItemsInfo.Assign(value);
            }
        }

        public XVSqFtDetailsDoc SqFtDetails
        {
            get
            {
                return _sqFtDetailsDoc ?? (_sqFtDetailsDoc = new XVSqFtDetailsDoc(this));
            }
        }

        

        /// <summary>
        /// RO has been edited
        /// </summary>
        public bool ROEdited
        {
            get
            {
                return ReadBool(ATTR_RO_EDITED);
            }
            set
            {
                Write(ATTR_RO_EDITED, value);
            }
        }

        /// <summary>
        /// Roof Covering items info doc
        /// </summary>
        public XVRoItemsInfoDoc ROItemsInfo
        {
            get
            {
                if (_roItemsInfoDoc == null)
                {
                    _roItemsInfoDoc = new XVRoItemsInfoDoc(this);
                }

                return _roItemsInfoDoc;
            }
        }


        /// <summary>
        /// The tag of the roof item that is at 100%, or empty if none is.
        /// </summary>
        public string RoofTypeTag
        {
            get
            {
                // The result stays empty unless some roof item is at exactly 100 percent.
                var result = "";

                //Roof items.
                XVRoItemsInfoDoc roItemsInfo = ROItemsInfo;                
                XVQuestionSectionItemInfoDoc roItem = roItemsInfo.CreateItemInfoDoc();
                if (roItemsInfo.GetFirst(roItem))
                {
                    do
                    {
                        //Look for the item that has a value of 100%.
                        if (roItem.Percent == 100)
                        {
                            // The first item at 100 percent wins. Items with split percents such
                            // as 60 and 40 never match.
                            result = roItem.Tag;
                            break;
                        }
                    } while (roItemsInfo.GetNext(roItem, roItem));
                }
                return result;
            }
        }

        /// <summary>
        /// True when Roof Framing Systems is edited.
        /// </summary>
        public bool RFSEdited
        {
            get
            {
                return ReadBool(ATTR_RFS_EDITED);
            }
            set
            {
                Write(ATTR_RFS_EDITED, value);
            }
        }

        /// <summary>
        /// Roof Framing Systems items info doc
        /// </summary>
        public XVRfsItemsInfoDoc RFSItemsInfo
        {
            get
            {
                if (_rfsItemsInfoDoc == null)
                {
                    _rfsItemsInfoDoc = new XVRfsItemsInfoDoc(this);
                }

                return _rfsItemsInfoDoc;
            }
        }

        /// <summary>
        /// True when roof cost is edited
        /// </summary>
        public bool RCEdited
        {
            get
            {
                return ReadBool(ATTR_RC_EDITED);
            }
            set
            {
                Write(ATTR_RC_EDITED, value);
            }
        }

        /// <summary>
        /// Roof Cost items info doc
        /// </summary>
        public XVRcItemsInfoDoc RCItemsInfo
        {
            get
            {
                if (_rcItemsInfoDoc == null)
                {
                    _rcItemsInfoDoc = new XVRcItemsInfoDoc(this);
                }

                return _rcItemsInfoDoc;
            }
        }

        /// <summary>
        /// FS has been edited
        /// </summary>
        public bool FSEdited
        {
            get
            {
                return ReadBool(ATTR_FS_EDITED);
            }
            set
            {
                Write(ATTR_FS_EDITED, value);
            }
        }

        /// <summary>
        /// Floor styles items info doc
        /// </summary>
        public XVFsItemsInfoDoc FSItemsInfo
        {
            get
            {
                if (_fsItemsInfoDoc == null)
                {
                    _fsItemsInfoDoc = new XVFsItemsInfoDoc(this);
                }

                return _fsItemsInfoDoc;
            }
        }

        /// <summary>
        /// The length of a part of or section of a style.
        /// </summary>
        public int Length
        {
          get
          {
            return ReadInt(ATTR_LENGTH);
          }
          set
          {
            Write(ATTR_LENGTH, value);
          }
        }

        /// <summary>
        /// Number
        /// </summary>
        public int Number
        {
          get
          {
            return ReadInt(ATTR_NUMBER);
          }
          set
          {
            Write(ATTR_NUMBER, value);
          }
        }

        /// <summary>
        /// Number of Units 
        /// </summary>
        public int NumberOfUnits
        {
          get
          {
            return ReadInt(ATTR_NUMBER_OF_UNITS);
          }
          set
          {
            Write(ATTR_NUMBER_OF_UNITS, value);
          }
        }

        /// <summary>
        /// The number of walls of a fabricated structure.
        /// </summary>
        public int NumberOfWalls
        {
          get
          {
            return ReadInt(ATTR_NUMBER_OF_WALLS);
          }
          set
          {
            Write(ATTR_NUMBER_OF_WALLS, value);
          }
        }

        /// <summary>
        /// For a fabricated structure, this gives the perimeter of its floor.
        /// </summary>
        public int Perimeter
        {
          get
          {
            return ReadInt(ATTR_PERIMETER);
          }
          set
          {
            Write(ATTR_PERIMETER, value);
          }
        }



        /// <summary>
        /// Stores the purpose description of the occ
        /// </summary>
        public string PurposeDesc
        {
          get
          {
            return ReadString(ATTR_PURPOSE_DESC);
          }
          set
          {
            Write(ATTR_PURPOSE_DESC, value);
          }
        }

        /// <summary>
        /// Stores the purpose tag of the occ
        /// </summary>
        public string PurposeTag
        {
          get
          {
            return ReadString(ATTR_PURPOSE_TAG);
          }
          set
          {
            Write(ATTR_PURPOSE_TAG, value);
          }
        }

        /// <summary>
        /// Quality desciption
        /// </summary>
        public string QualityDesc
        {
          get
          {
            return ReadString(ATTR_QUALITY_DESC);
          }
          set
          {
            Write(ATTR_QUALITY_DESC, value);
          }
        }

        /// <summary>
        /// Quality edited
        /// </summary>
        public bool QualityEdited
        {
          get
          {
            return ReadBool(ATTR_QUALITY_EDITED);
          }
          set
          {
            Write(ATTR_QUALITY_EDITED, value);
          }
        }

        /// <summary>
        /// Quality tag
        /// </summary>
        public string QualityTag
        {
          get
          {
            return ReadString(ATTR_QUALITY_TAG);
          }
          set
          {
            Write(ATTR_QUALITY_TAG, value);
          }        
        }

        /// <summary>
        /// STF has been edited
        /// </summary>
        public bool STFEdited
        {
            get
            {
                return ReadBool(ATTR_STF_EDITED);
            }
            set
            {
                Write(ATTR_STF_EDITED, value);
            }
        }

        /// <summary>
        /// Sprinkler Type Fire items info doc
        /// </summary>
        public XVSTFItemsInfoDoc STFItemsInfo
        {
            get
            {
                if (_stfItemsInfoDoc == null)
                {
                    _stfItemsInfoDoc = new XVSTFItemsInfoDoc(this);
                }

                return _stfItemsInfoDoc;
            }
        }

        /// <summary>
        /// True When Structural Options Data needs to be reset.
        /// </summary>
        public bool StructuralOptionsDataNeedsReset
        {
          get
          {
            return ReadBool(ATTR_STRUCT_OPTIONS_NEEDS_RESET);
          }
          
          set
          {
            Write(ATTR_STRUCT_OPTIONS_NEEDS_RESET, value);
          }
        }

        /// <summary>
        /// True When Structure Data needs to be reset.
        /// </summary>
        public bool StructureDataNeedsReset
        {
          get
          {
            return ReadBool(ATTR_STRUCTURE_NEEDS_RESET);
          }
          
          set
          {
            Write(ATTR_STRUCTURE_NEEDS_RESET, value);
          }
        }

        /// <summary>
        /// Square feet of occupancy area
        /// </summary>
        public int SF
        {
          get
          {
            return ReadInt(ATTR_SF);
          }
          set
          {
            Write(ATTR_SF, value);
          }
        }

        /// <summary>
        /// SF has been edited
        /// </summary>
        public bool SFEdited
        {
          get
          {
            return ReadBool(ATTR_SF_EDITED);
          }
          set
          {
            Write(ATTR_SF_EDITED, value);
          }
        }

        /// <summary>
        /// True when the square footage is in addition.
        /// </summary>
        public bool SFIsInAddition
        {
          get
          {
            return ReadBool(ATTR_SF_IS_IN_ADDITION);
          }
          set
          {
            Write(ATTR_SF_IS_IN_ADDITION, value);
          }
        }

        /// <summary>
        /// True when the secondary occupancy/model option level has more detail.
        /// </summary>
        public bool ShowingMoreDetail
        {
          get
          {
            return ReadBool(ATTR_SHOWING_MORE_DETAIL);
          }
          set
          {
            Write(ATTR_SHOWING_MORE_DETAIL, value);
          }
        }

        /// <summary>
        /// Number of stories of the unit
        /// </summary>
        public double Stories
        {
            get
            {
              return ReadDouble(ATTR_STORIES);
            }
            set
            {
              Write(ATTR_STORIES, value);
            }
        }

        /// <summary>
        /// Story Height
        /// </summary>
        public int StoryHeight
        {
          get
          {
            return ReadInt(ATTR_STORY_HEIGHT);
          }
          set
          {
            Write(ATTR_STORY_HEIGHT, value);
          }
        }

        /// <summary>
        /// Total Cost New
        /// </summary>
        public double  Subtotal
        {
          get
          {
            return ReadDouble(ATTR_SUBTOTAL);
          }
          set
          {
            Write(ATTR_SUBTOTAL, value);
          }
        }

        /// <summary>
        /// Actual Cash Value
        /// </summary>
        public double SubtotalACV
        {
          get
          {
            return ReadDouble(ATTR_SUBTOTAL_ACV);
          }
          set
          {
            Write(ATTR_SUBTOTAL_ACV, value);
          }
        }

       /// <summary>
        /// Supporting Walls has been Edited
        /// </summary>
        public bool SupportingWallsEdited
        {
          get
          {
            return ReadBool(ATTR_SUPPORTING_WALLS_EDITED);
          }
          set
          {
            Write(ATTR_SUPPORTING_WALLS_EDITED, value);
          }
        }

        /// <summary>
        /// Supporting Wall items info doc
        /// </summary>
        public XVSupportingWallsItemsInfoDoc SupportingWallsItemsInfo
        {
          get
          {
            if (_supportingWallsItemsInfoDoc == null)
            {
              _supportingWallsItemsInfoDoc = new XVSupportingWallsItemsInfoDoc(this);
            }

            return _supportingWallsItemsInfoDoc;
          }
        }
        /// <summary>
        /// Stores wheter the occupancy is unfinished or not
        /// </summary>
        public bool Unfinished
        {
          get
          {
            return ReadBool(ATTR_UNFINISHED);
          }
          set
          {
            Write(ATTR_UNFINISHED, value);
          }
        }

        /// <summary>
        /// The width of a section or part of the unit
        /// </summary>
        public int Width
        {
          get
          {
            return ReadInt(ATTR_WIDTH);
          }
          set
          {
            Write(ATTR_WIDTH, value);
          }
        }

        /// <summary>
        /// Year Built
        /// </summary>
        public int YearBuilt
        {
            get
            {
              return ReadInt(ATTR_YEAR_BUILT);
            }
            set
            {
              Write(ATTR_YEAR_BUILT, value);
            }
        }

        /// <summary>
        /// Year Built Edited
        /// </summary>
        public bool YearBuiltEdited
        {
          get
          {
            return ReadBool(ATTR_YEAR_BUILT_EDITED);
          }
          set
          {
            Write(ATTR_YEAR_BUILT_EDITED, value);
          }
        }
        #region Property Overrides

        /// <summary>
        /// The parent check in GetSecondaryOccupancyIsBuiltInToAttachedOccupancy compares against
        /// this tag.
        /// </summary>
        protected override XMLTag EleTag  =>  TAG_NAME;

        #endregion

        #region Constants



        // Xml attribute tag names.
        private static readonly XMLTag TAG_NAME                            = XMLTagStrings.GetTag("XV_SECONDARY_OCCUPANCY");
        /// <summary>
        /// Each constant is the XML attribute name used to read and write a property. Renaming one
        /// breaks reading of existing documents.
        /// </summary>
        private static readonly XMLTag ATTR_ABOVE_GRADE_SF                 = XMLTagStrings.GetTag("asf");
        private static readonly XMLTag ATTR_AC_EDITED                      = XMLTagStrings.GetTag("AC_edited");
        private static readonly XMLTag ATTR_ACV_ACTUAL_AGE                 = XMLTagStrings.GetTag("acvActualAge");
        private static readonly XMLTag ATTR_ACV_BASED_ON_AGE               = XMLTagStrings.GetTag("acvBasedOnAge");
        private static readonly XMLTag ATTR_ACV_CONDITION                  = XMLTagStrings.GetTag("acvCondition");
        private static readonly XMLTag ATTR_ACV_EFFECTIVE_AGE              = XMLTagStrings.GetTag("acvEffectiveAge");
        private static readonly XMLTag ATTR_ACV_EFFECTIVE_AGE_EDITED       = XMLTagStrings.GetTag("acvEffectiveAgeEdited");
        private static readonly XMLTag ATTR_ACV_PERCENTAGE                 = XMLTagStrings.GetTag("acvPercentage");
        private static readonly XMLTag ATTR_ATTACHED                       = XMLTagStrings.GetTag("attached");
        private static readonly XMLTag ATTR_AVERAGE_STORY_HEIGHT           = XMLTagStrings.GetTag("ash");
        private static readonly XMLTag ATTR_AVERAGE_STORY_HEIGHT_EDITED    = XMLTagStrings.GetTag("ashEdited");
        private static readonly XMLTag ATTR_BASEMENT_QUALITY_DESC          = XMLTagStrings.GetTag("basementQualityDesc");
        private static readonly XMLTag ATTR_BASEMENT_QUALITY_EDITED        = XMLTagStrings.GetTag("basementQualityEdited");
        private static readonly XMLTag ATTR_BASEMENT_QUALITY_TAG           = XMLTagStrings.GetTag("basementQualityTag");
        private static readonly XMLTag ATTR_BASEMENT_SF                    = XMLTagStrings.GetTag("bsf");
        private static readonly XMLTag ATTR_BELOW_GRADE_USE                = XMLTagStrings.GetTag("bgu");
        private static readonly XMLTag ATTR_BUSHEL_CAPACITY                = XMLTagStrings.GetTag("bushelCapacity");
        /// <summary>
        /// CalculatedSF is stored as an int, so the derived square footages start from a whole
        /// number.
        /// </summary>
        private static readonly XMLTag ATTR_CALCULATED_SF                  = XMLTagStrings.GetTag("calcSF");
        private static readonly XMLTag ATTR_COMMON_FIXTURES_NEEDS_RESET    = XMLTagStrings.GetTag("commonFixturesNeedReset");
        private static readonly XMLTag ATTR_CONTAINER_SF                   = XMLTagStrings.GetTag("containerSF");
        private static readonly XMLTag ATTR_CONTAINER_SF_EDITED            = XMLTagStrings.GetTag("containerSFEdited");
        private static readonly XMLTag ATTR_CSF_EDITED                     = XMLTagStrings.GetTag("CSF_edited");
        private static readonly XMLTag ATTR_DBCH_DISABLED_CONTROL          = XMLTagStrings.GetTag("DBCHDisabledControl");
        private static readonly XMLTag ATTR_DIAMETER                       = XMLTagStrings.GetTag("diameter");
        private static readonly XMLTag ATTR_DIMENSIONED_BY                 = XMLTagStrings.GetTag("dimensionedBy");
        private static readonly XMLTag ATTR_FE_EDITED                      = XMLTagStrings.GetTag("FE_edited");
        private static readonly XMLTag ATTR_FOUNDATION_EDITED              = XMLTagStrings.GetTag("foundationEdited");
        private static readonly XMLTag ATTR_FOUNDATION_SHAPE               = XMLTagStrings.GetTag("foundationShape");
        private static readonly XMLTag ATTR_FOUNDATION_SHAPE_DESC          = XMLTagStrings.GetTag("foundationShapeDesc");
        private static readonly XMLTag ATTR_FP_EDITED                      = XMLTagStrings.GetTag("FP_edited");
        private static readonly XMLTag ATTR_HA_EDITED                      = XMLTagStrings.GetTag("HA_edited");
        private static readonly XMLTag ATTR_HC_EDITED                      = XMLTagStrings.GetTag("HC_edited");        
        private static readonly XMLTag ATTR_HEIGHT                         = XMLTagStrings.GetTag("height");
        private static readonly XMLTag ATTR_HEIGHT_EDITED                  = XMLTagStrings.GetTag("heightEdited");
        private static readonly XMLTag ATTR_IWS_EDITED                     = XMLTagStrings.GetTag("IWS_edited");
        private static readonly XMLTag ATTR_EWF_EDITED                     = XMLTagStrings.GetTag("EWF_edited");
        private static readonly XMLTag ATTR_ESO_EDITED                     = XMLTagStrings.GetTag("ESO_edited");
        private static readonly XMLTag ATTR_FM_EDITED                      = XMLTagStrings.GetTag("FM_edited");
        private static readonly XMLTag ATTR_WD_EDITED                      = XMLTagStrings.GetTag("WD_edited");
        private static readonly XMLTag ATTR_LOFT                           = XMLTagStrings.GetTag("loft");
        private static readonly XMLTag ATTR_LOFT_FINISHED                  = XMLTagStrings.GetTag("loftFinished");
        private static readonly XMLTag ATTR_GBL_EDITED                     = XMLTagStrings.GetTag("GBL_edited");
        private static readonly XMLTag ATTR_US_EDITED                      = XMLTagStrings.GetTag("US_edited");
        private static readonly XMLTag ATTR_KIT_EDITED                     = XMLTagStrings.GetTag("KIT_edited");
        private static readonly XMLTag ATTR_BTH_EDITED                     = XMLTagStrings.GetTag("BTH_edited");
        private static readonly XMLTag ATTR_BELRINEX_EDITED                     = XMLTagStrings.GetTag("BELRINEX_edited");
        private static readonly XMLTag ATTR_CC_EDITED                      = XMLTagStrings.GetTag("CC_edited");
        private static readonly XMLTag ATTR_RO_EDITED                      = XMLTagStrings.GetTag("RO_edited");
        private static readonly XMLTag ATTR_RFS_EDITED                     = XMLTagStrings.GetTag("RFS_edited");
        private static readonly XMLTag ATTR_RC_EDITED                      = XMLTagStrings.GetTag("RC_edited");
        private static readonly XMLTag ATTR_FS_EDITED                      = XMLTagStrings.GetTag("FS_edited");
        private static readonly XMLTag ATTR_P_EDITED                       = XMLTagStrings.GetTag("P_edited");
        private static readonly XMLTag ATTR_LENGTH                         = XMLTagStrings.GetTag("length");
        private static readonly XMLTag ATTR_NUMBER                         = XMLTagStrings.GetTag("number");
        private static readonly XMLTag ATTR_NUMBER_OF_UNITS                = XMLTagStrings.GetTag("numberOfUnits");
        private static readonly XMLTag ATTR_NUMBER_OF_WALLS                = XMLTagStrings.GetTag("numberOfWalls");
        private static readonly XMLTag ATTR_PERIMETER                      = XMLTagStrings.GetTag("perimeter");
        private static readonly XMLTag ATTR_PURPOSE_DESC                   = XMLTagStrings.GetTag("purposeDesc");
        private static readonly XMLTag ATTR_PURPOSE_TAG                    = XMLTagStrings.GetTag("purposeTag");
        private static readonly XMLTag ATTR_QUALITY_DESC                   = XMLTagStrings.GetTag("qualityDesc");
        private static readonly XMLTag ATTR_QUALITY_EDITED                 = XMLTagStrings.GetTag("qualityEdited");
        private static readonly XMLTag ATTR_QUALITY_TAG                    = XMLTagStrings.GetTag("qualityTag");
        private static readonly XMLTag ATTR_SF                             = XMLTagStrings.GetTag("sf");
        private static readonly XMLTag ATTR_SF_EDITED                      = XMLTagStrings.GetTag("sfEdited");
        private static readonly XMLTag ATTR_SF_IS_IN_ADDITION              = XMLTagStrings.GetTag("sfIsInAddition");
        private static readonly XMLTag ATTR_SHOWING_MORE_DETAIL            = XMLTagStrings.GetTag("showingMoreDetail");
        private static readonly XMLTag ATTR_STF_EDITED                     = XMLTagStrings.GetTag("STF_edited");
        private static readonly XMLTag ATTR_STORIES                        = XMLTagStrings.GetTag("stories");
        private static readonly XMLTag ATTR_SUBTOTAL                       = XMLTagStrings.GetTag("subTotal");
        private static readonly XMLTag ATTR_SUBTOTAL_ACV                   = XMLTagStrings.GetTag("subTotalACV");
        private static readonly XMLTag ATTR_UNFINISHED                     = XMLTagStrings.GetTag("unfinished");
        private static readonly XMLTag ATTR_STRUCT_OPTIONS_NEEDS_RESET     = XMLTagStrings.GetTag("structOptionsNeedReset");
        private static readonly XMLTag ATTR_STRUCTURE_NEEDS_RESET          = XMLTagStrings.GetTag("structureNeedReset");
        private static readonly XMLTag ATTR_SUPPORTING_WALLS_EDITED        = XMLTagStrings.GetTag("supportingWallsEdited");
        private static readonly XMLTag ATTR_WIDTH                          = XMLTagStrings.GetTag("width");
        private static readonly XMLTag ATTR_YEAR_BUILT                     = XMLTagStrings.GetTag("yearBuilt");
        private static readonly XMLTag ATTR_YEAR_BUILT_EDITED              = XMLTagStrings.GetTag("yearBuiltEdited");
        private static readonly XMLTag ATTR_STORY_HEIGHT               = XMLTagStrings.GetTag("storyHeight");

        #endregion

    }
}
