/*
 * Declares fixed option arrays of SquareFootMaterialID values for each layer named by the fields,
 * split into a cavity-wall class and a cast-beam class. Unlike the rail framing properties, these
 * are public static fields set once by the static initialiser, with no branch on HostSettings.
 * Each array begins with SFD_NONE.
 */
namespace Sketch.Interface
{
    using Sketch.CoreEnumerations;

    /// <summary>
    /// SquareFootMaterial enums
    /// </summary>
    public static class CavityWallMaterialEnums
    {
        /// <summary>
        /// Fields are neither readonly nor copied on read, so any code can replace the array or
        /// overwrite an element, and every later reader of the field sees that change; a caller
        /// needing its own list has to clone it.
        /// </summary>
        public static SquareFootMaterialID[] cavityLightWeightBlock = new SquareFootMaterialID[]
    {
        SquareFootMaterialID.SFD_NONE,
        SquareFootMaterialID.MASBLG215,
        SquareFootMaterialID.MASBL100,
        SquareFootMaterialID.MASBL150,
        SquareFootMaterialID.MASBL215,
        SquareFootMaterialID.MASBL250,
        SquareFootMaterialID.MASBL300,
        SquareFootMaterialID.MASBL75
    };
        /// <summary>
        /// Holds sixteen entries in three prefix groups (INSGLC, INSRFC, INSXPS); within the first
        /// two groups a name with 100 comes before one with 50, so position does not follow the
        /// number in the name.
        /// </summary>
        public static SquareFootMaterialID[] cavityInsulation = new SquareFootMaterialID[]
    {
        SquareFootMaterialID.SFD_NONE,
        SquareFootMaterialID.INSGLC100,
        SquareFootMaterialID.INSGLC50,
        SquareFootMaterialID.INSGLC65,
        SquareFootMaterialID.INSGLC75,
        SquareFootMaterialID.INSGLC85,
        SquareFootMaterialID.INSRFC100,
        SquareFootMaterialID.INSRFC50,
        SquareFootMaterialID.INSRFC65,
        SquareFootMaterialID.INSRFC80,
        SquareFootMaterialID.INSXPS25,
        SquareFootMaterialID.INSXPS30,
        SquareFootMaterialID.INSXPS35,
        SquareFootMaterialID.INSXPS40,
        SquareFootMaterialID.INSXPS50,
        SquareFootMaterialID.INSXPS60
    };
        /// <summary>
        /// Holds seven entries: MASBRK in plain, _M, _P and _PP forms, then MASBRKE in plain and _P
        /// forms.
        /// </summary>
        public static SquareFootMaterialID[] cavityBrickFacing = new SquareFootMaterialID[]
    {
        SquareFootMaterialID.SFD_NONE,
        SquareFootMaterialID.MASBRK,
        SquareFootMaterialID.MASBRK_M,
        SquareFootMaterialID.MASBRK_P,
        SquareFootMaterialID.MASBRK_PP,
        SquareFootMaterialID.MASBRKE,
        SquareFootMaterialID.MASBRKE_P
    };
    }

    /// <summary>
    /// SquareFootMaterial enums
    /// </summary>
    public static class CastBeamMaterialEnums
    {
        /// <summary>
        /// Holds twenty entries: three CNCBB groups of five sharing a number, then four CNCBRP
        /// entries.
        /// </summary>
        public static SquareFootMaterialID[] castBeamBeamBlock = new SquareFootMaterialID[]
        {
            SquareFootMaterialID.SFD_NONE,
            SquareFootMaterialID.CNCBB150A,
            SquareFootMaterialID.CNCBB150N,
            SquareFootMaterialID.CNCBB150ND,
            SquareFootMaterialID.CNCBB150W,
            SquareFootMaterialID.CNCBB150WD,
            SquareFootMaterialID.CNCBB175A,
            SquareFootMaterialID.CNCBB175N,
            SquareFootMaterialID.CNCBB175ND,
            SquareFootMaterialID.CNCBB175W,
            SquareFootMaterialID.CNCBB175WD,
            SquareFootMaterialID.CNCBB225A,
            SquareFootMaterialID.CNCBB225N,
            SquareFootMaterialID.CNCBB225ND,
            SquareFootMaterialID.CNCBB225W,
            SquareFootMaterialID.CNCBB225WD,
            SquareFootMaterialID.CNCBRP150N,
            SquareFootMaterialID.CNCBRP150W,
            SquareFootMaterialID.CNCBRP175N,
            SquareFootMaterialID.CNCBRP175W,

        };
        public static SquareFootMaterialID[] castBeamInsulation = new SquareFootMaterialID[]
        {
            SquareFootMaterialID.SFD_NONE,
            SquareFootMaterialID.INSFBE25,
            SquareFootMaterialID.INSFBE50,
            SquareFootMaterialID.INSFBE75,
            SquareFootMaterialID.INSFBE100,
        };

        public static SquareFootMaterialID[] castBeamSlab = new SquareFootMaterialID[]
        {
            SquareFootMaterialID.SFD_NONE,
            SquareFootMaterialID.CNCS50,
            SquareFootMaterialID.CNCS100,
            SquareFootMaterialID.CNCS150,
            SquareFootMaterialID.CNCS200,
            SquareFootMaterialID.CNCS300,
        };

        /// <summary>
        /// Reinforcement choices are split across two arrays, this one and
        /// castBeamSlabReinforceMesh, each with its own SFD_NONE at index 0.
        /// </summary>
        public static SquareFootMaterialID[] castBeamSlabReinforce = new SquareFootMaterialID[]
       {
            SquareFootMaterialID.SFD_NONE,
            SquareFootMaterialID.CNCSRG8,
            SquareFootMaterialID.CNCSRG8_L,
            SquareFootMaterialID.CNCSRG12,
            SquareFootMaterialID.CNCSRG12_L,
       };

        public static SquareFootMaterialID[] castBeamSlabReinforceMesh = new SquareFootMaterialID[]
       {
            SquareFootMaterialID.SFD_NONE,
            SquareFootMaterialID.CNCSRM142,
            SquareFootMaterialID.CNCSRM193,
            SquareFootMaterialID.CNCSRM252,
            SquareFootMaterialID.CNCSRM98,
       };

        public static SquareFootMaterialID[] castBeamFloorScreed = new SquareFootMaterialID[]
       {
            SquareFootMaterialID.SFD_NONE,
            SquareFootMaterialID.PLAFSSC25,
            SquareFootMaterialID.PLAFSSC50,
       };

    }

}
