using System;

using Sketch.Data.Res;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    /// <summary>

    /// Electrical items for UK

    /// </summary>

    public enum ElectricalItemsUK
    {
        /// <summary>
        /// NONE is the zero default and has no item code or group.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// Type: downlight, Mode: Edit
        /// </summary>
        [ItemCode("ELEOSCM")]
        [GroupID(848)]
        ELEOSCM = 1,

        /// <summary>
        /// Type: downlight, Mode: Edit
        /// </summary>
        [ItemCode("ELEOSRCD")]
        [GroupID(1944)]
        ELEOSRCD = 2,

        /// <summary>
        /// Type: downlight, Mode: Repeat
        /// </summary>
        [ItemCode("ELEOSCK")]
        [GroupID(850)]
        ELEOSCK = 3,

        /// <summary>
        /// Type: downlight, Mode: Toggle
        /// </summary>
        [ItemCode("ELEOSWCM")]
        [GroupID(849)]
        ELEOSWCM = 4,

        ///SPEC NOT AVAILABLE
        [ItemCode("ELEOSBOX")]
        [GroupID(848)]
        ELEOSBOX = 5,

        /// <summary>
        /// Type: fan, Mode: Edit
        /// </summary>
        [ItemCode("ELEFAN")]
        [GroupID(1934)]
        ELEFAN = 6,

        /// <summary>
        /// Type: fan, Mode: Edit
        /// </summary>
        [ItemCode("ELEBFAN")]
        [GroupID(1849)]
        ELEBFAN = 7,

        /// <summary>
        /// Type: fan, Mode: Angle
        /// </summary>
        [ItemCode("ELEBFAN-")]
        [GroupID(1851)]
        ELEBFAN_M = 8,

        /// <summary>
        /// Type: fan, Mode: Angle
        /// </summary>
        [ItemCode("ELEBFAN+")]
        [GroupID(1853)]
        ELEBFAN_P = 9,

        /// <summary>
        /// Type: fan, Mode: Edit
        /// </summary>
        [ItemCode("ELEBFANL")]
        [GroupID(1849)]
        ELEBFANL = 10,

        /// <summary>
        /// Type: fan, Mode: Angle2
        /// </summary>
        [ItemCode("ELEBFANL<")]
        [GroupID(1851)]
        ELEBFANL_L = 11,

        /// <summary>
        /// Type: fan, Mode: Angle2
        /// </summary>
        [ItemCode("ELEBFANL>")]
        [GroupID(1853)]
        ELEBFANL_G = 12,

        /// <summary>
        /// Type: LiteVerticalFixture, Mode: Edit
        /// </summary>
        [ItemCode("LITAV")]
        [GroupID(2742)]
        LITAV = 13,

        /// <summary>
        /// Type: LiteVerticalFixture, Mode: None
        /// </summary>
        [ItemCode("LITAV-")]
        [GroupID(2742)]
        LITAV_M = 14,

        /// <summary>
        /// Type: LiteVerticalFixture, Mode: None
        /// </summary>
        [ItemCode("LITAV+")]
        [GroupID(2742)]
        LITAV_P = 15,

        /// <summary>
        /// Type: LiteVerticalFixture, Mode: None
        /// </summary>
        [ItemCode("LITAV++")]
        [GroupID(2742)]
        LITAV_PP = 16,

        /// <summary>
        /// Type: LiteChannel, Mode: None
        /// </summary>
        [ItemCode("LITCHAN-")]
        [GroupID(2769)]
        LITCHAN_M = 17,

        /// <summary>
        /// Type: LiteChannel, Mode: None
        /// </summary>
        [ItemCode("LITCHAN+")]
        [GroupID(2769)]
        LITCHAN_P = 18,

        /// <summary>
        /// Type: LiteChannel, Mode: None
        /// </summary>
        [ItemCode("LITCHAN++")]
        [GroupID(2769)]
        LITCHAN_PP = 19,

        /// <summary>
        /// Type: LiteChannelModular, Mode: None
        /// </summary>
        [ItemCode("LITCHAN>++")]
        [GroupID(2774)]
        LITCHAN_GT_PP = 20,

        /// <summary>
        /// Type: LiteChannelModularCorner, Mode: None
        /// </summary>
        [ItemCode("LITCHANC+")]
        [GroupID(2776)]
        LITCHANC_P = 21,

        /// <summary>
        /// Type: LiteChannelModularCorner, Mode: None
        /// </summary>
        [ItemCode("LITCHANC++")]
        [GroupID(2776)]
        LITCHANC_PP = 22,

        /// <summary>
        /// Type: LiteChannelModularCornerRoof, Mode: None
        /// </summary>
        [ItemCode("LITCHANCRF")]
        [GroupID(10607)]
        LITCHANCRF = 23,

        /// <summary>
        /// Type: LiteChannelModularRoof, Mode: None
        /// </summary>
        [ItemCode("LITCHANRF")]
        [GroupID(10607)]
        LITCHANRF = 24,

        /// <summary>
        /// Type: LiteFloodLight, Mode: None
        /// </summary>
        [ItemCode("LITFL1-2")]
        [GroupID(2787)]
        LITFL1_2 = 25,

        /// <summary>
        /// Type: LiteFloodLight, Mode: None
        /// </summary>
        [ItemCode("LITFL1-2+")]
        [GroupID(2787)]
        LITFL1_2_P = 26,

        /// <summary>
        /// Type: LiteFloodLight, Mode: None
        /// </summary>
        [ItemCode("LITFL1-4")]
        [GroupID(2790)]
        LITFL1_4 = 27,

        /// <summary>
        /// Type: LiteFloodLight, Mode: None
        /// </summary>
        [ItemCode("LITFL1-4+")]
        [GroupID(2790)]
        LITFL1_4_P = 28,

        /// <summary>
        /// Type: LiteFloodLightRoof, Mode: None
        /// </summary>
        [ItemCode("LITFL1-4RF")]
        [GroupID(10607)]
        LITFL1_4RF = 29,

        /// <summary>
        /// Type: LiteFloodLight, Mode: None
        /// </summary>
        [ItemCode("LITFL1-6")]
        [GroupID(2793)]
        LITFL1_6 = 30,

        /// <summary>
        /// Type: LiteFloodLight, Mode: None
        /// </summary>
        [ItemCode("LITFL1-6+")]
        [GroupID(2793)]
        LITFL1_6_P = 31,

        /// <summary>
        /// Type: LiteFloodLight, Mode: None
        /// </summary>
        [ItemCode("LITFL1-8")]
        [GroupID(2796)]
        LITFL1_8 = 32,

        /// <summary>
        /// Type: LiteFloodLight, Mode: None
        /// </summary>
        [ItemCode("LITFL1-8+")]
        [GroupID(2796)]
        LITFL1_8_P = 33,

        /// <summary>
        /// Type: LiteFloodLightModular, Mode: None
        /// </summary>
        [ItemCode("LITFL2-4")]
        [GroupID(2799)]
        LITFL2_4 = 34,

        /// <summary>
        /// Type: LiteFloodLightModular, Mode: None
        /// </summary>
        [ItemCode("LITFL2-4+")]
        [GroupID(2799)]
        LITFL2_4_P = 35,

        /// <summary>
        /// Type: LiteFloodLightModular, Mode: None
        /// </summary>
        [ItemCode("LITFL2-6")]
        [GroupID(2802)]
        LITFL2_6 = 36,

        /// <summary>
        /// Type: LiteFloodLightModular, Mode: None
        /// </summary>
        [ItemCode("LITFL2-6+")]
        [GroupID(2802)]
        LITFL2_6_P = 37,

        /// <summary>
        /// Type: LiteFloodLightModular, Mode: None
        /// </summary>
        [ItemCode("LITFL2-8")]
        [GroupID(2805)]
        LITFL2_8 = 38,

        /// <summary>
        /// Type: LiteFloodLightModular, Mode: None
        /// </summary>
        [ItemCode("LITFL2-8+")]
        [GroupID(2805)]
        LITFL2_8_P = 39,

        /// <summary>
        /// Type: LiteFloodLightRoof, Mode: None
        /// </summary>
        [ItemCode("LITFLRF")]
        [GroupID(10607)]
        LITFLRF = 40,

        /// <summary>
        /// Type: Lighting, Mode: Edit
        /// </summary>
        [ItemCode("ELEOS")]
        [GroupID(858)]
        ELEOS = 41,

        /// <summary>
        /// Type: fanOnRoofPitch, Mode: None
        /// </summary>
        [ItemCode("ELEFANRF")]
        [GroupID(1934)]
        ELEFANRF = 42,

        /// <summary>
        /// Type: fanOnRoofPitch, Mode: None
        /// </summary>
        [ItemCode("ELEBFANRF")]
        [GroupID(1849)]
        ELEBFANRF = 43,

        /// <summary>
        /// COUNT is one past the last item, so values 1 to 43 are the items; a new item takes 44
        /// and COUNT moves up.
        /// </summary>
        COUNT = 44
    }
}
