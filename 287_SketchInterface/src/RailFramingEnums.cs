/*
 * Supplies the fixed lists of FRAME_MATERIAL_ID values offered for each part kind the properties
 * name (handrails, balusters, newels, treads, fittings and so on), one static read-only property
 * per list. Every getter reads HostSettings.IsGlobalProduct at the moment of the call and returns
 * one of two hard-coded arrays. When the flag is false it returns FRAMINGID_ entries; when it is
 * true it returns FRAMINGID_UK_ entries or FRAMINGID_NONE alone. Every array in both branches
 * starts with FRAMINGID_NONE. Several properties are narrower slices of a broader one, such as the
 * dowel, square and metal baluster lists inside BALUSTERS. Nothing here derives one list from
 * another, so those overlaps are kept in step by hand.
 */
namespace Sketch.Interface
{
    using Sketch.CoreEnumerations;

    /// <summary>
    /// Has no fields or cached results: each property rebuilds its array from literals and the
    /// current flag, so there is no initialisation step and no order in which the properties must
    /// be read.
    /// </summary>
    public static class RailFramingEnums
    {
        /// <summary>
        /// The non-global list has 11 entries and the global list 10, and the two share only
        /// FRAMINGID_NONE, so an ID taken from one branch is not found by searching the array the
        /// other branch returns.
        /// </summary>
        public static FRAME_MATERIAL_ID[] HANDRAILS
        {
            get
            {
                // The flag is checked on every read rather than once, so two reads of the same
                // property can return different lists if the flag changes between them; the same
                // holds for every property below.
                if (!HostSettings.IsGlobalProduct)
                {
                    // A fresh array is allocated per call, so a caller that sorts or overwrites
                    // the result alters only its own copy, and comparing two results with == tests
                    // reference equality and is false even when the contents match.
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE,// Must be first so that it becomes the default value
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHR,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHR_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHRH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHRH_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHRH_P_P,
                        FRAME_MATERIAL_ID.FRAMINGID_TMBRL,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHRPH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHRPH_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHRPS,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCHRPS_P
                    };
                }

                // Reached only when IsGlobalProduct is true; unlike many properties below, this
                // branch offers real choices, all carrying the FRAMINGID_UK_ prefix.
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRPHW,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRPHW_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRPSW,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRPSW_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRRRF,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRWHW,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRWHW_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRWSW,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRWSW_P
                };
            }
        }

        /// <summary>
        /// The non-global list is FRAMINGID_NONE followed by exactly the entries of BALUSTERS_DOWEL
        /// (4), BALUSTERS_SQUARE (4) and BALUSTERS_METAL (12) in that order, 21 items in all, so an
        /// ID added to one slice needs a matching edit here for the two to agree.
        /// </summary>
        public static FRAME_MATERIAL_ID[] BALUSTERS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALD,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_P_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_M,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALS,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_P_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_M,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAM,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMB,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMB2,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMK,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMK2,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMS,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMSH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAM2,                
                        FRAME_MATERIAL_ID.FRAMINGID_ORIBALB,
                        FRAME_MATERIAL_ID.FRAMINGID_ORIBALB_P,
                        FRAME_MATERIAL_ID.FRAMINGID_ORIBALT,
                        FRAME_MATERIAL_ID.FRAMINGID_ORIBALT_P, 
                    };
                }
                // The global list has 16 entries, none of which appear in the global branches of
                // the three baluster slices, since those return FRAMINGID_NONE alone; the slices
                // therefore narrow this property only when the flag is false.
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAL,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAL_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAL_P_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAL_M,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBALRF,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPHW,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPHW_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPHWT,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPHWT_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPM,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPM_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPSW,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPSW_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPSWT,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPSWT_P,
                };
            }
        }

        /// <summary>
        /// Slice holding the FRAMINGID_FNCBALD group that opens the non-global BALUSTERS list, in
        /// the same order and with the same suffixes (plain, _P, _P_P, _M).
        /// </summary>
        public static FRAME_MATERIAL_ID[] BALUSTERS_DOWEL
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALD,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_P_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_M,
                    };
                }
                // The global branch has Length 1, so index 0 is the only valid position; code that
                // takes the first real material at index 1 has to check Length first.
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                };
            }
        }
        

        /// <summary>
        /// Slice holding the FRAMINGID_FNCBALS group, which follows the dowel group in the
        /// non-global BALUSTERS list; like the dowel slice, its global branch is FRAMINGID_NONE
        /// alone.
        /// </summary>
        public static FRAME_MATERIAL_ID[] BALUSTERS_SQUARE
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALS,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_P_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_M,
                    };
                }
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                };
            }
        }

        /// <summary>
        /// Slice holding the last twelve entries of the non-global BALUSTERS list, which include
        /// the four FRAMINGID_ORIBAL entries as well as the FRAMINGID_FNCBAM family.
        /// </summary>
        public static FRAME_MATERIAL_ID[] BALUSTERS_METAL
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAM,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMB,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMB2,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMK,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMK2,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMS,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAMSH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAM2,
                        FRAME_MATERIAL_ID.FRAMINGID_ORIBALB,
                        FRAME_MATERIAL_ID.FRAMINGID_ORIBALB_P,
                        FRAME_MATERIAL_ID.FRAMINGID_ORIBALT,
                        FRAME_MATERIAL_ID.FRAMINGID_ORIBALT_P
                    };
                }

                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                };
            }
        }

        /// <summary>
        /// The non-global list has 19 entries: the four NEWELS_OVER_THE_POST entries, the four
        /// FRAMINGID_FNCNPT entries of NEWELS_POST_TO_POST, the six NEWELS_BOX entries, then
        /// FRAMINGID_TMBRLPST and three FRAMINGID_FRM4X4TU entries that belong to no slice.
        /// </summary>
        public static FRAME_MATERIAL_ID[] NEWELS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTO,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTO_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTOH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTOH_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPT,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPT_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTH_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPB,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPB_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPB_P_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH_P_P,
                        FRAME_MATERIAL_ID.FRAMINGID_TMBRLPST,
                        FRAME_MATERIAL_ID.FRAMINGID_FRM4X4TU36,
                        FRAME_MATERIAL_ID.FRAMINGID_FRM4X4TU42,
                        FRAME_MATERIAL_ID.FRAMINGID_FRM4X4TU60
                    };
                }
                // The global list has 9 entries; none of the newel slices offer them, because each
                // slice's global branch is FRAMINGID_NONE alone.
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPHW,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPHW_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPHWT,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPHWT_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPSW,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPSW_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPSWT,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPSWT_P,
                };
            }
        }
        

        /// <summary>
        /// Shares all five non-NONE IDs with NEWELS, but the positions differ: FRAMINGID_FNCNPT is
        /// at index 1 here and 5 there, and FRAMINGID_TMBRLPST is at 5 here and 15 there. An index
        /// into one list therefore does not point at the same ID in the other.
        /// </summary>
        public static FRAME_MATERIAL_ID[] NEWELS_POST_TO_POST
        {

            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPT,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPT_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTH_P,
                        FRAME_MATERIAL_ID.FRAMINGID_TMBRLPST
                    };
                }
                else
                {
                    // This property and the two after it use an explicit else, but the control
                    // flow is the same as the early-return pattern used elsewhere in the class.
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    };
                }
            
        }
    }

        /// <summary>
        /// Slice matching entries 1 to 4 of the non-global NEWELS list, in the same order.
        /// </summary>
        public static FRAME_MATERIAL_ID[] NEWELS_OVER_THE_POST
        {

            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTO,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTO_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTOH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPTOH_P
                    };
                }
                else
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    };
                }
            
        }
    }
        

        /// <summary>
        /// Slice matching entries 9 to 14 of the non-global NEWELS list in the same order: the
        /// FRAMINGID_FNCNPB group, then the FRAMINGID_FNCNPBH group, each as plain, _P and _P_P.
        /// </summary>
        public static FRAME_MATERIAL_ID[] NEWELS_BOX
        {

            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPB,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPB_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPB_P_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH_P_P,
                    };
                }
                else
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    };
                }

            }
        }
        

        /// <summary>
        /// Union of FALSE_CAP_TREADS_NO_RETURN and FALSE_CAP_TREADS_WITH_RETURN in both branches:
        /// the plain ID at index 1 and its _P form at index 2. These lists carry no comment about
        /// order, yet FRAMINGID_NONE is still at index 0 as everywhere else.
        /// </summary>
        public static FRAME_MATERIAL_ID[] FALSE_CAP_TREADS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE,
                        FRAME_MATERIAL_ID.FRAMINGID_STRFC,
                        FRAME_MATERIAL_ID.FRAMINGID_STRFC_P
                    };
                }

                // Mirrors the non-global branch entry for entry, with FRAMINGID_UK_STRFC in place
                // of FRAMINGID_STRFC, so both branches have the same length; the same is true of
                // the two properties that follow and of RAILING_SHOE.
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRFC,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRFC_P
                };
            }
        }

        /// <summary>
        /// Holds only the index-1 entry of FALSE_CAP_TREADS, leaving out the _P form.
        /// </summary>
        public static FRAME_MATERIAL_ID[] FALSE_CAP_TREADS_NO_RETURN
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE,
                        FRAME_MATERIAL_ID.FRAMINGID_STRFC
                    };
                }

                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRFC
                };
            }
        }


        /// <summary>
        /// Holds only the _P form, the index-2 entry of FALSE_CAP_TREADS, so NO_RETURN and
        /// WITH_RETURN together give the full list and overlap only on FRAMINGID_NONE.
        /// </summary>
        public static FRAME_MATERIAL_ID[] FALSE_CAP_TREADS_WITH_RETURN
        {
            get
            {

                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE,
                        FRAME_MATERIAL_ID.FRAMINGID_STRFC_P
                    };
                }

                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRFC_P
                };
            }
        }

        /// <summary>
        /// The non-global list pairs each ID with its _P form (FRAMINGID_FNCBALES,
        /// FRAMINGID_FNCBALFGN), while the global list gives each of its two IDs three forms,
        /// plain, _P and _M. The two branches therefore differ in length, 5 against 7.
        /// </summary>
        public static FRAME_MATERIAL_ID[] FITTINGS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALES,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALES_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALFGN,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALFGN_P
                    };
                }
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFGN,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFGN_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFGN_M,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFUE,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFUE_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFUE_M
                };
            }
        }

        /// <summary>
        /// The non-global order puts the _M form at index 1, ahead of the plain ID and its _P form,
        /// whereas the global branch lists plain, _P, _M; code that picks an entry by an index
        /// other than 0 gets a different form under each flag.
        /// </summary>
        public static FRAME_MATERIAL_ID[] RAILING_SHOE
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALSHF_M,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALSHF,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBALSHF_P
                    };
                }
                // Follows the same plain, _P, _M layout as the global FITTINGS, RAILING_WALL_CAP
                // and volute lists.
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBALBRF,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBALBRF_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBALBRF_M
                };
            }
        }
            
        /// <summary>
        /// The non-global list has four IDs with no shared suffix pattern, while the global list is
        /// FRAMINGID_UK_STRBAFOC in plain, _P and _M forms.
        /// </summary>
        public static FRAME_MATERIAL_ID[] RAILING_WALL_CAP
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNC1X6,
                        FRAME_MATERIAL_ID.FRAMINGID_FNC1X6H,
                        FRAME_MATERIAL_ID.FRAMINGID_FNC1X8,
                        FRAME_MATERIAL_ID.FRAMINGID_1x8_12H
                    };
                }
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFOC,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFOC_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFOC_M
                };
            }
        }

        /// <summary>
        /// The non-global list is RAILING_TURNOUTS' two IDs followed by RAILING_VOLUTES' two IDs.
        /// The global list equals the global RAILING_VOLUTES list exactly, since RAILING_TURNOUTS
        /// has nothing but FRAMINGID_NONE when the flag is true.
        /// </summary>
        public static FRAME_MATERIAL_ID[] RAILING_VOLUTES_TURNOUTS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAFTO,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAFTO_P,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAFV,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAFV_P
                    };
                }
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV_M
                };
            }
        }

        /// <summary>
        /// The non-global list has 3 entries and the global list 4, because the global volute ID
        /// also comes in an _M form.
        /// </summary>
        public static FRAME_MATERIAL_ID[] RAILING_VOLUTES
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAFV,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAFV_P
                    };
                }
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE, //This option has to be first so that it becomes the default option
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV_P,
                    FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV_M
                };
            }
        }

        /// <summary>
        /// The global branch is FRAMINGID_NONE alone, which is why RAILING_VOLUTES_TURNOUTS gains
        /// nothing from turnouts in its global list.
        /// </summary>
        public static FRAME_MATERIAL_ID[] RAILING_TURNOUTS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAFTO,
                        FRAME_MATERIAL_ID.FRAMINGID_FNCBAFTO_P
                    };
                }
                else
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE,
                    };
                }
            }
        }

        /// <summary>
        /// The non-global list has 15 entries: three FRAMINGID_BAL_HANDRAIL IDs, eight 2x4 and 2x6
        /// IDs that EXTERIOR_BALUSTERS also lists, two 2x8 IDs found only here, and
        /// FRAMINGID_2X4P_TOP_RAIL.
        /// </summary>
        public static FRAME_MATERIAL_ID[] EXTERIOR_HANDRAILS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, // Must be first so that it becomes the default value
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_ST,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_AV,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_HG,
                        FRAME_MATERIAL_ID.FRAMINGID_2x4F,
                        FRAME_MATERIAL_ID.FRAMINGID_2x4T,
                        FRAME_MATERIAL_ID.FRAMINGID_2x4C,
                        FRAME_MATERIAL_ID.FRAMINGID_2x4R,
                        FRAME_MATERIAL_ID.FRAMINGID_2x6F,
                        FRAME_MATERIAL_ID.FRAMINGID_2x6T,
                        FRAME_MATERIAL_ID.FRAMINGID_2x6C,
                        FRAME_MATERIAL_ID.FRAMINGID_2x6R,
                        FRAME_MATERIAL_ID.FRAMINGID_2x8F,
                        FRAME_MATERIAL_ID.FRAMINGID_2x8T,
                        FRAME_MATERIAL_ID.FRAMINGID_2X4P_TOP_RAIL,

                    };
                }

                // All four EXTERIOR_ properties return FRAMINGID_NONE alone when the flag is true,
                // so under that setting none of them offers a material.
                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,
                };
            }

        }

        /// <summary>
        /// The non-global list has 29 entries: twelve FRAMINGID_BAL_BALUSTER IDs, the 2x2 and 1x1
        /// IDs, the same eight 2x4 and 2x6 IDs as EXTERIOR_HANDRAILS, and FRAMINGID_4x4P, which
        /// EXTERIOR_NEWELS also offers.
        /// </summary>
        public static FRAME_MATERIAL_ID[] EXTERIOR_BALUSTERS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, // Must be first so that it becomes the default value
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_ST,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_AV,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_HG,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_PR,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_M,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MT2,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MB,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MB2,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MK,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MK2,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MS,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MSH,
                        FRAME_MATERIAL_ID.FRAMINGID_2x2F,
                        FRAME_MATERIAL_ID.FRAMINGID_2x2T,
                        FRAME_MATERIAL_ID.FRAMINGID_2x2C,
                        FRAME_MATERIAL_ID.FRAMINGID_2x2R,
                        FRAME_MATERIAL_ID.FRAMINGID_2x2P,
                        FRAME_MATERIAL_ID.FRAMINGID_1x1_PIPE,
                        FRAME_MATERIAL_ID.FRAMINGID_1x1_CURVED_PIPE,
                        FRAME_MATERIAL_ID.FRAMINGID_2x4F,
                        FRAME_MATERIAL_ID.FRAMINGID_2x4T,
                        FRAME_MATERIAL_ID.FRAMINGID_2x4C,
                        FRAME_MATERIAL_ID.FRAMINGID_2x4R,
                        FRAME_MATERIAL_ID.FRAMINGID_2x6F,
                        FRAME_MATERIAL_ID.FRAMINGID_2x6T,
                        FRAME_MATERIAL_ID.FRAMINGID_2x6C,
                        FRAME_MATERIAL_ID.FRAMINGID_2x6R,
                        FRAME_MATERIAL_ID.FRAMINGID_4x4P

                    };
                }

                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,
                };
            }
        }
        /// <summary>
        /// The non-global list mixes FRAMINGID_BAL_NEWEL IDs with 4X4, 4X6 and 6X6 IDs written with
        /// a capital X. It also holds FRAMINGID_4x4P, with a lowercase x, which is the one entry
        /// shared with EXTERIOR_BALUSTERS.
        /// </summary>
        public static FRAME_MATERIAL_ID[] EXTERIOR_NEWELS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                        FRAME_MATERIAL_ID.FRAMINGID_NONE, // Must be first so that it becomes the default value
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_ST,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_AV,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_HG,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_P,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_F,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_PD,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_P,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_F,
                        FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_PD,
                        FRAME_MATERIAL_ID.FRAMINGID_4X4F,
                        FRAME_MATERIAL_ID.FRAMINGID_4X4T,
                        FRAME_MATERIAL_ID.FRAMINGID_4X4E,
                        FRAME_MATERIAL_ID.FRAMINGID_4X4R,
                        FRAME_MATERIAL_ID.FRAMINGID_4X4C,
                        FRAME_MATERIAL_ID.FRAMINGID_4X6F,
                        FRAME_MATERIAL_ID.FRAMINGID_4X6T,
                        FRAME_MATERIAL_ID.FRAMINGID_4X6E,
                        FRAME_MATERIAL_ID.FRAMINGID_6X6F,
                        FRAME_MATERIAL_ID.FRAMINGID_6X6T,
                        FRAME_MATERIAL_ID.FRAMINGID_6X6C,
                        FRAME_MATERIAL_ID.FRAMINGID_6X6E,
                        FRAME_MATERIAL_ID.FRAMINGID_4x4P,
                        FRAME_MATERIAL_ID.FRAMINGID_4X6T

                    };
                }

                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,
                };
            }
        }

        /// <summary>
        /// The non-global list holds four FRAMINGID_BAL_FITTINGS IDs after FRAMINGID_NONE, none of
        /// which appear in the interior FITTINGS list.
        /// </summary>
        public static FRAME_MATERIAL_ID[] EXTERIOR_FITTINGS
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[]
                    {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,
                    FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_E_AV,
                    FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_E_HG,
                    FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_GN_AV,
                    FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_GN_HG,
                    };
                }

                return new FRAME_MATERIAL_ID[]
                {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,
                };
            }
        }
    }
}
