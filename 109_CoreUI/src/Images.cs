/*
 * Holds pack-URI paths of images embedded in the Core.UI assembly, and builds from them one shared
 * 16 by 16 WinForms ImageList whose index order has meaning. It also picks product-specific
 * background bitmaps and makes image copies that no longer depend on their source. GetImageList
 * creates the list on its first call through InitImageList, which loads each path through
 * GetWPFImageResource and GetWPFImage. The static imageList field is the only shared state. In
 * that list the six scope icons sit at 0 to 5, filler at 6 to 9, and ITEMn at index n, which is
 * what index-based lookups such as ImageListIndexConverter rely on.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Win32;
using System.Reflection;

using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Resources;
using System.Windows.Interop;

using Core.UI;
using System.Windows.Forms;

using BD = Core.Data;
using XS = Core.Sys.Drawing;

namespace Core.UI
{
  public static class Images
  {
    // item images....
    public const int ITEM_IMAGE_START = 10;

    /// <summary>
    /// ITEM_IMAGE_START and ITEM_IMAGE_END bound the item constants that InitImageList reads by
    /// name through reflection. Every number from 10 through 80 needs a public string constant
    /// named ITEM plus that number, and ITEMn lands at image list index n. Renaming or dropping one
    /// makes GetField return null and list creation fail. Adding ITEM81 also requires raising
    /// ITEM_IMAGE_END.
    /// </summary>
    public const string ITEM10 = @"/Core.UI;component/items/drywall.png";
    public const string ITEM11 = @"/Core.UI;component/items/flashing.png";
    public const string ITEM12 = @"/Core.UI;component/items/misc.png";
    public const string ITEM13 = @"/Core.UI;component/items/paneling.png";
    public const string ITEM14 = @"/Core.UI;component/items/pvcblack.png";
    public const string ITEM15 = @"/Core.UI;component/items/pvcwhite.png";
    public const string ITEM16 = @"/Core.UI;component/items/slateroof.png";
    public const string ITEM17 = @"/Core.UI;component/items/tile.png";
    public const string ITEM18 = @"/Core.UI;component/items/tileroof.png";
    public const string ITEM19 = @"/Core.UI;component/items/trim.png";
    public const string ITEM20 = @"/Core.UI;component/items/vinyl.png";
    public const string ITEM21 = @"/Core.UI;component/items/window.png";
    public const string ITEM22 = @"/Core.UI;component/items/woodfloor.png";
    public const string ITEM23 = @"/Core.UI;component/items/woodshingle.png";

    /// <summary>
    /// The blank lines only group the constants; the numbering continues without gaps, so ITEM24
    /// sits at image index 24.
    /// </summary>
    public const string ITEM24 = @"/Core.UI;component/items/acoustile.png";
    public const string ITEM25 = @"/Core.UI;component/items/appliance.png";
    public const string ITEM26 = @"/Core.UI;component/items/battins.png";
    public const string ITEM27 = @"/Core.UI;component/items/blowins.png";
    public const string ITEM28 = @"/Core.UI;component/items/doorhw.png";
    public const string ITEM29 = @"/Core.UI;component/items/wiring.png";

    public const string ITEM30 = @"/Core.UI;component/items/lighting.png";
    public const string ITEM31 = @"/Core.UI;component/items/plumbfix.png";
    public const string ITEM32 = @"/Core.UI;component/items/carpetpad.png";
    public const string ITEM33 = @"/Core.UI;component/items/rooftrim.png";
    public const string ITEM34 = @"/Core.UI;component/items/builtuproof.png";
    public const string ITEM35 = @"/Core.UI;component/items/carpet.png";

    public const string ITEM36 = @"/Core.UI;component/items/compshingle.png";
    public const string ITEM37 = @"/Core.UI;component/items/copperpipe.png";
    public const string ITEM38 = @"/Core.UI;component/items/door.png";
    public const string ITEM39 = @"/Core.UI;component/items/eleacces.png";
    public const string ITEM40 = @"/Core.UI;component/items/plumbing.png";
    public const string ITEM41 = @"/Core.UI;component/items/hvac.png";

    public const string ITEM42 = @"/Core.UI;component/items/breaker.png";
    public const string ITEM43 = @"/Core.UI;component/items/duct.png";
    public const string ITEM44 = @"/Core.UI;component/items/hvacequip.png";
    public const string ITEM45 = @"/Core.UI;component/items/toilet.png";
    public const string ITEM46 = @"/Core.UI;component/items/concrete.png";
    public const string ITEM47 = @"/Core.UI;component/items/masonry.png";

    public const string ITEM48 = @"/Core.UI;component/items/site.png";
    public const string ITEM49 = @"/Core.UI;component/items/cabinet.png";
    public const string ITEM50 = @"/Core.UI;component/items/concreteslab.png";
    public const string ITEM51 = @"/Core.UI;component/items/conduit.png";
    public const string ITEM52 = @"/Core.UI;component/items/counter.png";
    public const string ITEM53 = @"/Core.UI;component/items/coving.png";

    public const string ITEM54 = @"/Core.UI;component/items/fan.png";
    public const string ITEM55 = @"/Core.UI;component/items/fill.png";
    public const string ITEM56 = @"/Core.UI;component/items/floorsystem.png";
    public const string ITEM57 = @"/Core.UI;component/items/furniture.png";
    public const string ITEM58 = @"/Core.UI;component/items/heater.png";
    public const string ITEM59 = @"/Core.UI;component/items/intercom.png";

    public const string ITEM60 = @"/Core.UI;component/items/plywood.png";
    public const string ITEM61 = @"/Core.UI;component/items/wallpaper.png";
    public const string ITEM62 = @"/Core.UI;component/items/wallsystem.png";
    public const string ITEM63 = @"/Core.UI;component/items/breakerpanel.png";
    public const string ITEM64 = @"/Core.UI;component/items/edge.png";
    public const string ITEM65 = @"/Core.UI;component/items/metalroof.png";

    public const string ITEM66 = @"/Core.UI;component/items/siding.png";
    public const string ITEM67 = @"/Core.UI;component/items/sink.png";
    public const string ITEM68 = @"/Core.UI;component/items/stucco.png";
    public const string ITEM69 = @"/Core.UI;component/items/waterheater.png";
    public const string ITEM70 = @"/Core.UI;component/items/wrap.png";

    public const string ITEM71 = @"/Core.UI;component/items/mechanical.png";
    public const string ITEM72 = @"/Core.UI;component/items/clean.png";
    public const string ITEM73 = @"/Core.UI;component/items/paint.png";
    public const string ITEM74 = @"/Core.UI;component/items/box.png";

    public const string ITEM75 = @"/Core.UI;component/items/gen.png";
    public const string ITEM76 = @"/Core.UI;component/items/metals.png";
    public const string ITEM77 = @"/Core.UI;component/items/special.png";
    public const string ITEM78 = @"/Core.UI;component/items/equip.png";
    public const string ITEM79 = @"/Core.UI;component/items/const.png";
    /// <summary>
    /// ITEM80 is the last one loaded, because the loop runs while itemIndex is less than or equal
    /// to ITEM_IMAGE_END.
    /// </summary>
    public const string ITEM80 = @"/Core.UI;component/items/cube.png";

    /// <summary>
    /// Inclusive upper bound: 80 - 10 + 1 = 71 item images, so the finished list holds 81 entries,
    /// indices 0 through 80.
    /// </summary>
    public const int ITEM_IMAGE_END = 80;


    /// <summary>
    /// Filler picture for indices 6 through 9; it names the same resource path as ITEM79, so those
    /// slots show that picture.
    /// </summary>
    public const string EMPTY_IMAGE = @"/Core.UI;component/items/const.png";

    // scope images.
    public const string BANG_16 = @"/Core.UI;component/16/bang.png";
    /// <summary>
    /// The 16-pixel icons are the first list entries, at indices 0 to 5 in the order InitImageList
    /// adds them: REFPT_16, BANG_16, SECTOR_16, REFOBJ_16, SCOPE_16, SCOPE_OFF_16. That is not
    /// their declaration order.
    /// </summary>
    public const string SCOPE_16 = @"/Core.UI;component/16/scope_sm.png";
    public const string SCOPE_OFF_16 = @"/Core.UI;component/16/scope_sm_off.png";
    public const string REFPT_16 = @"/Core.UI;component/16/refpt_sm.png";
    public const string SECTOR_16 = @"/Core.UI;component/16/sector_sm.png";
    public const string REFOBJ_16 = @"/Core.UI;component/16/refobj_sm.png";

    // dim properties
    public const string DIM_ANGLECORNER = @"/Core.UI;component/dim/anglecorner.jpg";
    /// <summary>
    /// The DIM_ constants point at .jpg resources in the dim folder of the Core.UI assembly, and
    /// nothing in this class loads them. Their letter and number suffixes are part of the file
    /// names, so each string has to match the path of its embedded file.
    /// </summary>
    public const string DIM_ANGLECORNER_DIAG = @"/Core.UI;component/dim/anglecorner_diag.jpg";
    public const string DIM_ANGLECORNER_HEIGHT = @"/Core.UI;component/dim/anglecorner_height.jpg";
    public const string DIM_ANGLECORNER_LONG = @"/Core.UI;component/dim/anglecorner_long.jpg";
    public const string DIM_ANGLECORNER_OPPLONG = @"/Core.UI;component/dim/anglecorner_opplong.jpg";
    public const string DIM_ANGLECORNER_OPPWIDE = @"/Core.UI;component/dim/anglecorner_oppWide.jpg";
    public const string DIM_ANGLECORNER_WIDE = @"/Core.UI;component/dim/anglecorner_wide.jpg";
    public const string DIM_BOX = @"/Core.UI;component/dim/box.jpg";
    public const string DIM_BOX_HEIGHT = @"/Core.UI;component/dim/box_height.jpg";
    public const string DIM_BOX_LENGTH = @"/Core.UI;component/dim/box_length.jpg";
    public const string DIM_BOX_WIDTH = @"/Core.UI;component/dim/box_width.jpg";
    public const string DIM_L_SHAPE_RM = @"/Core.UI;component/dim/l_shape_rm.jpg";
    public const string DIM_L_SHAPE_RM_A = @"/Core.UI;component/dim/l_shape_rm_A.jpg";
    public const string DIM_L_SHAPE_RM_B = @"/Core.UI;component/dim/l_shape_rm_B.jpg";
    public const string DIM_L_SHAPE_RM_C = @"/Core.UI;component/dim/l_shape_rm_C.jpg";
    public const string DIM_L_SHAPE_RM_D = @"/Core.UI;component/dim/l_shape_rm_D.jpg";
    public const string DIM_L_SHAPE_RM_HIEGHT = @"/Core.UI;component/dim/l_shape_rm_hieght.jpg";
    public const string DIM_PROPCPK = @"/Core.UI;component/dim/propcpk.jpg";
    public const string DIM_PROPCPK1 = @"/Core.UI;component/dim/propcpk1.jpg";
    public const string DIM_PROPCPK2 = @"/Core.UI;component/dim/propcpk2.jpg";
    public const string DIM_PROPCPK3 = @"/Core.UI;component/dim/propcpk3.jpg";
    public const string DIM_PROPCPK4 = @"/Core.UI;component/dim/propcpk4.jpg";
    public const string DIM_PROPCPK5 = @"/Core.UI;component/dim/propcpk5.jpg";
    public const string DIM_PROPCPK6 = @"/Core.UI;component/dim/propcpk6.jpg";
    public const string DIM_PROPCSL = @"/Core.UI;component/dim/propcsl.jpg";
    public const string DIM_PROPCSL3 = @"/Core.UI;component/dim/propcsl3.jpg";
    public const string DIM_PROPCSL4 = @"/Core.UI;component/dim/propcsl4.jpg";
    public const string DIM_PROPCSL5 = @"/Core.UI;component/dim/propcsl5.jpg";
    public const string DIM_PROPCSL6 = @"/Core.UI;component/dim/propcsl6.jpg";
    public const string DIM_STAIRS = @"/Core.UI;component/dim/stairs.jpg";
    public const string DIM_STAIRS_FLATCEILING_A = @"/Core.UI;component/dim/stairs_flatceiling_a.jpg";
    public const string DIM_STAIRS_FLATCEILING_B = @"/Core.UI;component/dim/stairs_flatceiling_b.jpg";
    public const string DIM_STAIRS_FLATCEILING_C = @"/Core.UI;component/dim/stairs_flatceiling_c.jpg";
    public const string DIM_STAIRS_FLATCEILING_D = @"/Core.UI;component/dim/stairs_flatceiling_d.jpg";
    public const string DIM_STAIRS_FLATCEILING_E = @"/Core.UI;component/dim/stairs_flatceiling_e.jpg";
    public const string DIM_STAIRS_FLATCEILING_F = @"/Core.UI;component/dim/stairs_flatceiling_f.jpg";
    public const string DIM_STAIRS_FLATCEILING_G = @"/Core.UI;component/dim/stairs_flatceiling_g.jpg";
    public const string DIM_STAIRS_FLATCEILING_RISER = @"/Core.UI;component/dim/stairs_flatceiling_riser.jpg";
    public const string DIM_STAIRS_SLOPEDCEILING_A = @"/Core.UI;component/dim/stairs_slopedceiling_a.jpg";
    public const string DIM_STAIRS_SLOPEDCEILING_B = @"/Core.UI;component/dim/stairs_slopedceiling_b.jpg";
    public const string DIM_STAIRS_SLOPEDCEILING_C = @"/Core.UI;component/dim/stairs_slopedceiling_c.jpg";
    public const string DIM_STAIRS_SLOPEDCEILING_D = @"/Core.UI;component/dim/stairs_slopedceiling_d.jpg";
    public const string DIM_STAIRS_SLOPEDCEILING_E = @"/Core.UI;component/dim/stairs_slopedceiling_e.jpg";
    public const string DIM_STAIRS_SLOPEDCEILING_F = @"/Core.UI;component/dim/stairs_slopedceiling_f.jpg";
    public const string DIM_STAIRS_SLOPEDCEILING_G = @"/Core.UI;component/dim/stairs_slopedceiling_g.jpg";
    public const string DIM_STAIRS_SLOPEDCEILING_RISER = @"/Core.UI;component/dim/stairs_slopedceiling_riser.jpg";
    public const string DIM_STAIRS_STEPCEILING_A = @"/Core.UI;component/dim/stairs_stepceiling_a.jpg";
    public const string DIM_STAIRS_STEPCEILING_B = @"/Core.UI;component/dim/stairs_stepceiling_b.jpg";
    public const string DIM_STAIRS_STEPCEILING_C = @"/Core.UI;component/dim/stairs_stepceiling_c.jpg";
    public const string DIM_STAIRS_STEPCEILING_D = @"/Core.UI;component/dim/stairs_stepceiling_d.jpg";
    public const string DIM_STAIRS_STEPCEILING_E = @"/Core.UI;component/dim/stairs_stepceiling_e.jpg";
    public const string DIM_STAIRS_STEPCEILING_F = @"/Core.UI;component/dim/stairs_stepceiling_f.jpg";
    public const string DIM_STAIRS_STEPCEILING_G = @"/Core.UI;component/dim/stairs_stepceiling_g.jpg";
    public const string DIM_STAIRS_STEPCEILING_H = @"/Core.UI;component/dim/stairs_stepceiling_h.jpg";
    public const string DIM_STAIRS_STEPCEILING_RISER = @"/Core.UI;component/dim/stairs_stepceiling_riser.jpg";
    public const string DIM_TRAY = @"/Core.UI;component/dim/tray.jpg";
    public const string DIM_TRAY_CEILING_LENGTH = @"/Core.UI;component/dim/tray_ceiling_length.jpg";
    public const string DIM_TRAY_CEILING_WIDTH = @"/Core.UI;component/dim/tray_ceiling_width.jpg";
    public const string DIM_TRAY_OPENING_DISTANCE = @"/Core.UI;component/dim/tray_opening_distance.jpg";
    public const string DIM_TRAY_OPENING_LENGTH = @"/Core.UI;component/dim/tray_opening_length.jpg";
    public const string DIM_TRAY_OPENING_WIDTH = @"/Core.UI;component/dim/tray_opening_width.jpg";
    public const string DIM_TRAY_RECESSCEILING_HEIGHT = @"/Core.UI;component/dim/tray_recessceiling_height.jpg";
    public const string DIM_TRAY_RECESSCEILING_LENGTH = @"/Core.UI;component/dim/tray_recessceiling_length.jpg";
    public const string DIM_TRAY_RECESSCEILING_WIDTH = @"/Core.UI;component/dim/tray_recessceiling_width.jpg";
    public const string DIM_TRAY_RECESS_DISTANCE = @"/Core.UI;component/dim/tray_recess_distance.jpg";
    public const string DIM_TRAY_WALL_HEIGHT = @"/Core.UI;component/dim/tray_wall_height.jpg";
    public const string DIM_XM8EX_BAYWINDOW = @"/Core.UI;component/dim/xm8ex_BayWindow.jpg";
    public const string DIM_XM8EX_BAYWINDOW_A = @"/Core.UI;component/dim/xm8ex_BayWindow_a.jpg";
    public const string DIM_XM8EX_BAYWINDOW_B = @"/Core.UI;component/dim/xm8ex_BayWindow_b.jpg";
    public const string DIM_XM8EX_BAYWINDOW_C = @"/Core.UI;component/dim/xm8ex_BayWindow_c.jpg";
    public const string DIM_XM8EX_BAYWINDOW_D = @"/Core.UI;component/dim/xm8ex_BayWindow_d.jpg";
    public const string DIM_XM8EX_BAYWINDOW_E = @"/Core.UI;component/dim/xm8ex_BayWindow_e.jpg";
    public const string DIM_XM8EX_CIRCLE = @"/Core.UI;component/dim/xm8ex_circle.jpg";
    public const string DIM_XM8EX_CIRCLE_AA = @"/Core.UI;component/dim/xm8ex_circle_aa.jpg";
    public const string DIM_XM8EX_CIRCLE_BB = @"/Core.UI;component/dim/xm8ex_circle_bb.jpg";
    public const string DIM_XM8EX_CLERESTORY = @"/Core.UI;component/dim/xm8ex_Clerestory.jpg";
    public const string DIM_XM8EX_CLERESTORY_A = @"/Core.UI;component/dim/xm8ex_Clerestory_a.jpg";
    public const string DIM_XM8EX_CLERESTORY_B = @"/Core.UI;component/dim/xm8ex_Clerestory_b.jpg";
    public const string DIM_XM8EX_CLERESTORY_C = @"/Core.UI;component/dim/xm8ex_Clerestory_c.jpg";
    public const string DIM_XM8EX_CLERESTORY_D = @"/Core.UI;component/dim/xm8ex_Clerestory_d.jpg";
    public const string DIM_XM8EX_CLERESTORY_E = @"/Core.UI;component/dim/xm8ex_Clerestory_e.jpg";
    public const string DIM_XM8EX_CLERESTORY_F = @"/Core.UI;component/dim/xm8ex_Clerestory_f.jpg";
    public const string DIM_XM8EX_CLERESTORY_G = @"/Core.UI;component/dim/xm8ex_Clerestory_G.jpg";
    public const string DIM_XM8EX_DORMER = @"/Core.UI;component/dim/xm8ex_dormer.jpg";
    public const string DIM_XM8EX_DORMER_A = @"/Core.UI;component/dim/xm8ex_dormer_a.jpg";
    public const string DIM_XM8EX_DORMER_B = @"/Core.UI;component/dim/xm8ex_dormer_b.jpg";
    public const string DIM_XM8EX_DORMER_C = @"/Core.UI;component/dim/xm8ex_dormer_c.jpg";
    public const string DIM_XM8EX_DORMER_D = @"/Core.UI;component/dim/xm8ex_dormer_d.jpg";
    public const string DIM_XM8EX_DORMER_E = @"/Core.UI;component/dim/xm8ex_dormer_e.jpg";
    public const string DIM_XM8EX_DORMER_F = @"/Core.UI;component/dim/xm8ex_dormer_f.jpg";
    public const string DIM_XM8EX_ELEV = @"/Core.UI;component/dim/xm8ex_elev.jpg";
    public const string DIM_XM8EX_ELEV_A = @"/Core.UI;component/dim/xm8ex_elev_a.jpg";
    public const string DIM_XM8EX_ELEV_B = @"/Core.UI;component/dim/xm8ex_elev_b.jpg";
    public const string DIM_XM8EX_ELEV_C = @"/Core.UI;component/dim/xm8ex_elev_c.jpg";
    public const string DIM_XM8EX_GABLE_ROOFBOX = @"/Core.UI;component/dim/xm8ex_gable_roofbox.jpg";
    public const string DIM_XM8EX_GABLE_ROOFBOX_A = @"/Core.UI;component/dim/xm8ex_gable_roofbox_a.jpg";
    public const string DIM_XM8EX_GABLE_ROOFBOX_B = @"/Core.UI;component/dim/xm8ex_gable_roofbox_b.jpg";
    public const string DIM_XM8EX_GABLE_ROOFBOX_C = @"/Core.UI;component/dim/xm8ex_gable_roofbox_c.jpg";
    public const string DIM_XM8EX_GABLE_ROOFBOX_D = @"/Core.UI;component/dim/xm8ex_gable_roofbox_d.jpg";
    public const string DIM_XM8EX_GABLE_ROOFBOX_E = @"/Core.UI;component/dim/xm8ex_gable_roofbox_e.jpg";
    public const string DIM_XM8EX_GABLE_ROOFBOX_F = @"/Core.UI;component/dim/xm8ex_gable_roofbox_f.jpg";
    public const string DIM_XM8EX_GABLE_ROOFTIEIN = @"/Core.UI;component/dim/xm8ex_gable_rooftiein.jpg";
    public const string DIM_XM8EX_GABLE_ROOFTIEIN_A = @"/Core.UI;component/dim/xm8ex_gable_rooftiein_a.jpg";
    public const string DIM_XM8EX_GABLE_ROOFTIEIN_B = @"/Core.UI;component/dim/xm8ex_gable_rooftiein_b.jpg";
    public const string DIM_XM8EX_GABLE_ROOFTIEIN_C = @"/Core.UI;component/dim/xm8ex_gable_rooftiein_c.jpg";
    public const string DIM_XM8EX_GABLE_ROOFTIEIN_D = @"/Core.UI;component/dim/xm8ex_gable_rooftiein_d.jpg";
    public const string DIM_XM8EX_GABLE_ROOFTIEIN_E = @"/Core.UI;component/dim/xm8ex_gable_rooftiein_e.jpg";
    public const string DIM_XM8EX_GABLE_ROOFTIEIN_F = @"/Core.UI;component/dim/xm8ex_gable_rooftiein_f.jpg";
    public const string DIM_XM8EX_GABLE_ROOFTIEIN_G = @"/Core.UI;component/dim/xm8ex_gable_rooftiein_g.jpg";
    public const string DIM_XM8EX_HIP_ROOFBOX = @"/Core.UI;component/dim/xm8ex_hip_roofbox.jpg";
    public const string DIM_XM8EX_HIP_ROOFBOX_A = @"/Core.UI;component/dim/xm8ex_hip_roofbox_a.jpg";
    public const string DIM_XM8EX_HIP_ROOFBOX_B = @"/Core.UI;component/dim/xm8ex_hip_roofbox_b.jpg";
    public const string DIM_XM8EX_HIP_ROOFBOX_C = @"/Core.UI;component/dim/xm8ex_hip_roofbox_c.jpg";
    public const string DIM_XM8EX_HIP_ROOFBOX_D = @"/Core.UI;component/dim/xm8ex_hip_roofbox_d.jpg";
    public const string DIM_XM8EX_HIP_ROOFBOX_E = @"/Core.UI;component/dim/xm8ex_hip_roofbox_e.jpg";
    public const string DIM_XM8EX_HIP_ROOFBOX_F = @"/Core.UI;component/dim/xm8ex_hip_roofbox_f.jpg";
    public const string DIM_XM8EX_TRAPEZOID = @"/Core.UI;component/dim/xm8ex_trapezoid.jpg";
    public const string DIM_XM8EX_TRAPEZOID_A = @"/Core.UI;component/dim/xm8ex_trapezoid_a.jpg";
    public const string DIM_XM8EX_TRAPEZOID_B = @"/Core.UI;component/dim/xm8ex_trapezoid_b.jpg";
    public const string DIM_XM8EX_TRAPEZOID_C = @"/Core.UI;component/dim/xm8ex_trapezoid_c.jpg";
    public const string DIM_XM8EX_TRAPEZOID_D = @"/Core.UI;component/dim/xm8ex_trapezoid_d.jpg";
    public const string DIM_XM8EX_TRIANGLE = @"/Core.UI;component/dim/xm8ex_triangle.jpg";
    public const string DIM_XM8EX_TRIANGLE_A = @"/Core.UI;component/dim/xm8ex_triangle_a.jpg";
    public const string DIM_XM8EX_TRIANGLE_B = @"/Core.UI;component/dim/xm8ex_triangle_b.jpg";
    public const string DIM_XM8EX_TRIANGLE_C = @"/Core.UI;component/dim/xm8ex_triangle_c.jpg";
    public const string DIM_XM8EX_TRIANGLE_D = @"/Core.UI;component/dim/xm8ex_triangle_d.jpg";

    /// <summary>
    /// used by image list to populate images with WPF resources
    /// </summary>
    /// <param name="resourceName"></param>
    /// <returns></returns>
    private static System.Drawing.Image GetWPFImageResource(string resourceName)
    {
      // Composes the two loaders: GetWPFImage pulls the raw bytes of the resource, and the result
      // of XS.XImage.GetImageFromByteArray is what InitImageList adds to the ImageList. Any
      // failure while reading propagates, so one bad path aborts the whole list build.
      return XS.XImage.GetImageFromByteArray(Images.GetWPFImage(resourceName));
    }

    /// <summary>
    /// used to access WPF extension resources
    /// </summary>
    /// <param name="resourceName"></param>
    /// <returns></returns>
    private static byte[] GetWPFImage(string resourceName)
    {
      // The /AssemblyName;component/ form of the relative URI makes WPF resolve the path inside
      // the named assembly's resources rather than the calling application's.
      StreamResourceInfo sri = System.Windows.Application.GetResourceStream(new Uri(resourceName, UriKind.Relative));
      if (sri == null)
      {
        // When GetResourceStream yields null, the path goes into the exception message so the
        // wrong constant can be found.
        throw new Exception("Unexpected null resource: " + resourceName);
      }
      Stream fileStream = sri.Stream;
      // A non-null StreamResourceInfo can still carry a null Stream, so that is checked too, with
      // the same message.
      if (fileStream == null)
      {
        throw new Exception("Unexpected null resource: " + resourceName);

      }
      // The using block disposes the resource stream once its bytes are copied, including when
      // Read throws.
      using (Stream stream = fileStream)
      {
        // The buffer is sized from stream.Length, so the resource stream has to report its length.
        // A 2048-byte icon file gives a 2048-byte array.
        var iconData = new byte[stream.Length];
        stream.Read(iconData, 0, (int)stream.Length);
        return iconData;
      }
    }

    /// <summary>
    /// returns a pre-populated image list for scope icons and graphics
    /// </summary>
    /// <returns></returns>
    public static System.Windows.Forms.ImageList GetImageList()
    {
      // Lazy creation: the first call builds and fills the list through InitImageList, and later
      // calls return that same instance. Every caller therefore shares one ImageList. Changing its
      // contents changes what every index-based lookup shows.
      if (imageList == null)
      {
        InitImageList();
      }
      return imageList;
    }

    /// <summary>
    /// Fills the list in a fixed order that defines each index: six scope icons at 0 to 5,
    /// EMPTY_IMAGE at 6, filler up to 9, then ITEM10 through ITEM80 at 10 through 80.
    /// </summary>
    private static void InitImageList()
    {
      imageList = new System.Windows.Forms.ImageList();

      // Sets 24-bit colour with cyan as the transparent key, so pixels that are exactly cyan are
      // drawn as transparent. Every added image is stored at 16 by 16 pixels, so larger resources
      // are scaled down.
      imageList.ColorDepth = ColorDepth.Depth24Bit;
      imageList.ImageSize = new System.Drawing.Size(16, 16);
      imageList.TransparentColor = System.Drawing.Color.Cyan;

      // initialze image list images....
      imageList.Images.Add(Images.GetWPFImageResource(REFPT_16));
      imageList.Images.Add(Images.GetWPFImageResource(BANG_16));
      imageList.Images.Add(Images.GetWPFImageResource(SECTOR_16));
      imageList.Images.Add(Images.GetWPFImageResource(REFOBJ_16));
      imageList.Images.Add(Images.GetWPFImageResource(SCOPE_16));
      imageList.Images.Add(Images.GetWPFImageResource(SCOPE_OFF_16));
      imageList.Images.Add(Images.GetWPFImageResource(EMPTY_IMAGE));

      // push empty images....
      for (int item = imageList.Images.Count; item < ITEM_IMAGE_START; item++)
      {
        // Pads with EMPTY_IMAGE until Count reaches ITEM_IMAGE_START, so item images begin at
        // index 10. With seven entries already present, this runs for 7, 8 and 9. If the fixed
        // entries reached eleven, no padding would be added and ITEM10 would land at 11.
        imageList.Images.Add(Images.GetWPFImageResource(EMPTY_IMAGE));
      }
      // add item sources.

      for (int itemIndex = ITEM_IMAGE_START; itemIndex <= ITEM_IMAGE_END; itemIndex++)
      {
        // Looks up the public constant named ITEM plus the number, for example itemIndex 37 reads
        // ITEM37, and GetValue(null) reads its static value. A gap in the numbering leaves
        // fileNameInfo null, and the next line throws NullReferenceException.
        FieldInfo fileNameInfo = typeof(Images).GetField("ITEM" + itemIndex.ToString());
        string fileName = (string)fileNameInfo.GetValue(null);
        imageList.Images.Add(Images.GetWPFImageResource(fileName));
      }
    }

    /// <summary>
    /// returns the standard product background image
    /// </summary>
    /// <returns></returns>
    public static System.Drawing.Bitmap GetProductBackgroundImage()
    {
      // Any product value not listed falls through to the ixrerio picture. The Bitmap is loaded from a
      // manifest resource found relative to WaitDisplay's namespace, and the caller owns and
      // disposes it.
      switch (BD.BuildType.Product)
      {
        // Each call creates a fresh Bitmap, so repeated calls never share an instance. A resource
        // that cannot be found makes the Bitmap constructor throw ArgumentException rather than
        // return null.
        case BD.BuildProductEnum.ixrerio:
          return new Bitmap(typeof(WaitDisplay), "xm8Bkground.png");
        case BD.BuildProductEnum.xr1:
          return new Bitmap(typeof(WaitDisplay), "xrBkground.png");
      }
      return new Bitmap(typeof(WaitDisplay), "xm8Bkground.png"); ;
    }

    /// <summary>
    /// This works like GetProductBackgroundImage, but ixrerio and the default case use the login
    /// picture, while xr1 reuses its background picture.
    /// </summary>
    public static System.Drawing.Bitmap GetLoginBackgroundImage()
    {
      // The choice follows BD.BuildType.Product at the moment of the call. Each call allocates a
      // new Bitmap from a WaitDisplay-relative manifest resource, and the caller owns and disposes
      // it.
      switch (BD.BuildType.Product)
      {
        case BD.BuildProductEnum.ixrerio:
          return new Bitmap(typeof(WaitDisplay), "xm8Login.png");
        case BD.BuildProductEnum.xr1:
          return new Bitmap(typeof(WaitDisplay), "xrBkground.png");
      }
      return new Bitmap(typeof(WaitDisplay), "xm8Login.png"); ;
    }

    /// <summary>
    /// returns a copy of the image that does not depend on the source image
    /// </summary>
    /// <param name="image"></param>
    /// <returns></returns>
    public static System.Drawing.Image GetIndependentImage(System.Drawing.Image image)
    {  
      // Indexed formats take the raw byte copy, because GDI+ cannot create a Graphics object on an
      // indexed bitmap, so the drawing route in GetImageNonIndexed would throw for them. Other
      // formats are redrawn. Either way the result is a new Bitmap of the same size and pixel
      // format, owned by the caller, that stays valid after the source is disposed. A null image
      // fails on the PixelFormat read.
      switch (image.PixelFormat)  
      {    
        case System.Drawing.Imaging.PixelFormat.Indexed:    
        case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:    
        case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:    
        case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:      
          return GetImageIndexed((Bitmap)image);  
        default:      
          return GetImageNonIndexed(image);                                
      }
    }

    /// <summary>
    /// Creates a blank bitmap with the source's size and pixel format and paints the source onto it
    /// at the origin. The explicit width and height keep the drawing one to one in pixels instead
    /// of scaling by the source's resolution.
    /// </summary>
    private static System.Drawing.Image GetImageNonIndexed(System.Drawing.Image image)
    {
      Bitmap ret = new Bitmap(image.Width, image.Height, image.PixelFormat);

      // The using block releases the Graphics before ret is handed out; ret itself is not disposed
      // and belongs to the caller.
      using (Graphics g_img = Graphics.FromImage(ret))
      {
        g_img.DrawImage(image, 0, 0, image.Width, image.Height);
      }

      return ret;
    }

    private static System.Drawing.Image GetImageIndexed(Bitmap image)
    {
      // Copies pixel data byte for byte. Both bitmaps are locked over the full rectangle with the
      // same format, so their rows have the same stride and the whole buffer moves in one block.
      System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
      Bitmap ret = new Bitmap(image.Width, image.Height, image.PixelFormat);
      System.Drawing.Imaging.BitmapData bmd_org = image.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, image.PixelFormat);
      System.Drawing.Imaging.BitmapData bmd_dst = ret.LockBits(rect, System.Drawing.Imaging.ImageLockMode.WriteOnly, image.PixelFormat);
      // Stride is the byte width of one row, padded to a multiple of 4. For a 16 by 16 image, 8
      // bpp gives stride 16 and len 256, and 4 bpp gives stride 8 and len 128. At 1 bpp, each
      // row's 2 bytes are padded to stride 4, giving len 64.
      int len = bmd_org.Stride * bmd_org.Height;
      byte[] bytes = new byte[len];

      // Marshal.Copy has no unmanaged-to-unmanaged overload, so the bytes go from the locked
      // source memory into the managed array and then into the destination's locked memory.
      Marshal.Copy(bmd_org.Scan0, bytes, 0, len);
      Marshal.Copy(bytes, 0, bmd_dst.Scan0, len);
      // Both bitmaps are unlocked before the palette is set and the result is returned; a bitmap
      // left locked cannot be drawn or locked again.
      ret.UnlockBits(bmd_dst);
      image.UnlockBits(bmd_org);
      // The copied bytes are palette indices, so the source palette is assigned last. Without it,
      // the new bitmap would show those indices against its default palette.
      ret.Palette = image.Palette;
      return ret;
    }

    /// <summary>
    /// The shared list is null until the first GetImageList call. After that, the same instance
    /// lives for the life of the process, since nothing in this class resets it.
    /// </summary>
    private static System.Windows.Forms.ImageList imageList = null;
  }
}
