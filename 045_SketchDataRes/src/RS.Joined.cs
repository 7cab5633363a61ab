/*
 * Each member is a one-line expression-bodied accessor that hands its fixed key to RC.GetStr every
 * time it is read, so nothing is cached and a read returns whatever RC.GetStr answers at that
 * moment. Sixty-nine members are read-only properties. The two members whose names end in _OF_FACE
 * are methods that also pass an argument along for RC.GetStr to fill into the stored text. Because
 * RS is partial, every name here must be unique across all of the class's parts, or the build
 * fails.
 */
namespace Sketch.Data.Res
{
	/// <summary>
	/// The members of RS that Sketch.Busi and Sketch.UI.Logic read and that only the other copy of
	/// this class declares (264_SketchDataRes/src/RS.cs, kept out of the build). Same keys and forms
	/// as there.
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// The key string is what finds the resource entry. Renaming a property only affects C#
		/// callers, but editing the quoted key makes the lookup miss.
		/// </summary>
		public static string ALL_FILES => Sketch.Data.Res.RC.GetStr("ALL_FILES");
		public static string EAVE => Sketch.Data.Res.RC.GetStr("EAVE");
		public static string EDGE_AUTO => Sketch.Data.Res.RC.GetStr("EDGE_AUTO");
		/// <summary>
		/// The long key is written out in full, the same as the property name. If the name is ever
		/// shortened, the quoted string must still match the entry exactly.
		/// </summary>
		public static string VALBENIX_ITEMS_MENU_AFFECTED_AREA_FLOOD_LINE_NOT_ALLOWED => Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_MENU_AFFECTED_AREA_FLOOD_LINE_NOT_ALLOWED");
		public static string VALBENIX_ITEMS_SCRIPT_VERSION_NEWER_THAN_ENGINE => Sketch.Data.Res.RC.GetStr("VALBENIX_ITEMS_SCRIPT_VERSION_NEWER_THAN_ENGINE");
		public static string IMAGE_FILE_FORMAT => Sketch.Data.Res.RC.GetStr("IMAGE_FILE_FORMAT");
		/// <summary>
		/// The mesh filter and the point-cloud filter are separate keys. Rewording one leaves the
		/// other unchanged, so keep them consistent by hand.
		/// </summary>
		public static string MESH_ONLY_FILE_FILTER => Sketch.Data.Res.RC.GetStr("MESH_ONLY_FILE_FILTER");
		public static string POINT_CLOUD_ONLY_FILE_FILTER => Sketch.Data.Res.RC.GetStr("POINT_CLOUD_ONLY_FILE_FILTER");
		public static string RAKE => Sketch.Data.Res.RC.GetStr("RAKE");
		/// <summary>
		/// The default and wireframe render-mode captions are two separate keys, and nothing here
		/// links them. A caller that lists both modes reads each one on its own.
		/// </summary>
		public static string RENDER_MODE_DEFAULT => Sketch.Data.Res.RC.GetStr("RENDER_MODE_DEFAULT");
		public static string RENDER_MODE_WIREFRAME => Sketch.Data.Res.RC.GetStr("RENDER_MODE_WIREFRAME");
		/// <summary>
		/// Both resequence messages take no argument. Any number they mention has to be part of the
		/// stored text, because this member fills nothing in.
		/// </summary>
		public static string RESEQUENCE_IDS_TOTAL_TOO_LARGE => Sketch.Data.Res.RC.GetStr("RESEQUENCE_IDS_TOTAL_TOO_LARGE");
		public static string RESEQUENCE_IDS_UNSAFE_WRAPPED => Sketch.Data.Res.RC.GetStr("RESEQUENCE_IDS_UNSAFE_WRAPPED");
		public static string ROOFS_OVERLAP => Sketch.Data.Res.RC.GetStr("ROOFS_OVERLAP");
		public static string ROOMS_VOLUME => Sketch.Data.Res.RC.GetStr("ROOMS_VOLUME");
		public static string SKETCH_ROOF_AS_WIREFRAME => Sketch.Data.Res.RC.GetStr("SKETCH_ROOF_AS_WIREFRAME");
		/// <summary>
		/// The first key here is the general render-material caption, and each following
		/// SKPROPDEF_RENDER_MATERIAL_ member has its own key for one surface kind. A new surface
		/// kind needs both a resource entry and a property here.
		/// </summary>
		public static string SKPROPDEF_RENDER_MATERIAL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL");
		public static string SKPROPDEF_RENDER_MATERIAL_CEILING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_CEILING");
		public static string SKPROPDEF_RENDER_MATERIAL_FACIA => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_FACIA");
		public static string SKPROPDEF_RENDER_MATERIAL_FLOOR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_FLOOR");
		public static string SKPROPDEF_RENDER_MATERIAL_RISER => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_RISER");
		public static string SKPROPDEF_RENDER_MATERIAL_ROOF => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_ROOF");
		public static string SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY");
		public static string SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY_CAP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY_CAP");
		public static string SKPROPDEF_RENDER_MATERIAL_SOFFIT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_SOFFIT");
		public static string SKPROPDEF_RENDER_MATERIAL_SURFACE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_SURFACE");
		public static string SKPROPDEF_RENDER_MATERIAL_TREAD => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_TREAD");
		public static string SKPROPDEF_RENDER_MATERIAL_WIRE_FACE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_RENDER_MATERIAL_WIRE_FACE");
		/// <summary>
		/// The SECTOR_READING members each fetch one caption per reading field. The _GROUP key is a
		/// separate entry from the day caption itself.
		/// </summary>
		public static string SKPROPDEF_SECTOR_READING_DAY => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_DAY");
		public static string SKPROPDEF_SECTOR_READING_DAY_GROUP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_DAY_GROUP");
		public static string SKPROPDEF_SECTOR_READING_EQUIP_HOURS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_EQUIP_HOURS");
		public static string SKPROPDEF_SECTOR_READING_EQUIP_VALUE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_EQUIP_VALUE");
		public static string SKPROPDEF_SECTOR_READING_GPP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_GPP");
		public static string SKPROPDEF_SECTOR_READING_HUMIDITY => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_HUMIDITY");
		public static string SKPROPDEF_SECTOR_READING_NOTE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_NOTE");
		public static string SKPROPDEF_SECTOR_READING_SATURATION => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_SATURATION");
		public static string SKPROPDEF_SECTOR_READING_TEMPERATURE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_SECTOR_READING_TEMPERATURE");
		public static string THEME_DEFAULT => Sketch.Data.Res.RC.GetStr("THEME_DEFAULT");
		/// <summary>
		/// Each UNDERLAY_OBJECT label is its own key with no argument. Counts or positions shown
		/// next to these labels are supplied by the caller, not filled in by this text.
		/// </summary>
		public static string UNDERLAY_OBJECT_FACE_COUNT => Sketch.Data.Res.RC.GetStr("UNDERLAY_OBJECT_FACE_COUNT");
		public static string UNDERLAY_OBJECT_LINE_COUNT => Sketch.Data.Res.RC.GetStr("UNDERLAY_OBJECT_LINE_COUNT");
		public static string UNDERLAY_OBJECT_MESH => Sketch.Data.Res.RC.GetStr("UNDERLAY_OBJECT_MESH");
		public static string UNDERLAY_OBJECT_POINT_CLOUD => Sketch.Data.Res.RC.GetStr("UNDERLAY_OBJECT_POINT_CLOUD");
		public static string UNDERLAY_OBJECT_POINT_COUNT => Sketch.Data.Res.RC.GetStr("UNDERLAY_OBJECT_POINT_COUNT");
		public static string UNDERLAY_OBJECT_POS_Z => Sketch.Data.Res.RC.GetStr("UNDERLAY_OBJECT_POS_Z");
		public static string UNDERLAY_OBJECT_RELATION_TO_LEVEL => Sketch.Data.Res.RC.GetStr("UNDERLAY_OBJECT_RELATION_TO_LEVEL");
		public static string UNDERLAY_OBJECT_RENDERING_MODE => Sketch.Data.Res.RC.GetStr("UNDERLAY_OBJECT_RENDERING_MODE");
		/// <summary>
		/// The VAR_ members fetch captions only; no value is computed here. The unit shown beside a
		/// number is not part of these members.
		/// </summary>
		public static string VAR_ARC_RADIUS => Sketch.Data.Res.RC.GetStr("VAR_ARC_RADIUS");
		public static string VAR_CONTAINMENT_BARRIER_HEIGHT => Sketch.Data.Res.RC.GetStr("VAR_CONTAINMENT_BARRIER_HEIGHT");
		public static string VAR_CONTAINMENT_BARRIER_LENGTH => Sketch.Data.Res.RC.GetStr("VAR_CONTAINMENT_BARRIER_LENGTH");
		public static string VAR_DIST_ABOVE_GROUND => Sketch.Data.Res.RC.GetStr("VAR_DIST_ABOVE_GROUND");
		public static string VAR_FLOOR_AFFECTED_AREA => Sketch.Data.Res.RC.GetStr("VAR_FLOOR_AFFECTED_AREA");
		public static string VAR_FOOTER_LEN => Sketch.Data.Res.RC.GetStr("VAR_FOOTER_LEN");
		public static string VAR_HEADER_LEN => Sketch.Data.Res.RC.GetStr("VAR_HEADER_LEN");
		public static string VAR_LEGS_LEN => Sketch.Data.Res.RC.GetStr("VAR_LEGS_LEN");
		public static string VAR_LENGTH_OVERLAPPING_AFFECTED_AREA => Sketch.Data.Res.RC.GetStr("VAR_LENGTH_OVERLAPPING_AFFECTED_AREA");
		public static string VAR_LINEAR_AFFECTED_AREA => Sketch.Data.Res.RC.GetStr("VAR_LINEAR_AFFECTED_AREA");
		public static string VAR_OPENING_HEIGHT => Sketch.Data.Res.RC.GetStr("VAR_OPENING_HEIGHT");
		public static string VAR_OVERHANG => Sketch.Data.Res.RC.GetStr("VAR_OVERHANG");
		public static string VAR_PERIMETER_WALL => Sketch.Data.Res.RC.GetStr("VAR_PERIMETER_WALL");
		/// <summary>
		/// VAR_RAWHEIGHT is the plain caption. The face-specific wording comes from a different
		/// key, reached through the method below.
		/// </summary>
		public static string VAR_RAWHEIGHT => Sketch.Data.Res.RC.GetStr("VAR_RAWHEIGHT");
		/// <summary>
		/// The argument is passed on as an object, and where it lands in the text is decided by the
		/// resource entry through RC.GetStr. For example, a face name passed as arg0 is filled into
		/// the VAR_RAWHEIGHT_OF_FACE text.
		/// </summary>
		public static string VAR_RAWHEIGHT_OF_FACE(object arg0) => Sketch.Data.Res.RC.GetStr("VAR_RAWHEIGHT_OF_FACE", arg0);
		public static string VAR_SLOPE => Sketch.Data.Res.RC.GetStr("VAR_SLOPE");
		/// <summary>
		/// This works the same way as VAR_RAWHEIGHT_OF_FACE, but under the slope key. Changing one
		/// of these two texts does not change the other.
		/// </summary>
		public static string VAR_SLOPE_OF_FACE(object arg0) => Sketch.Data.Res.RC.GetStr("VAR_SLOPE_OF_FACE", arg0);
		public static string VAR_TACKLESS_STRIP_GUARD => Sketch.Data.Res.RC.GetStr("VAR_TACKLESS_STRIP_GUARD");
		public static string VAR_TACKLESS_STRIP_LEN => Sketch.Data.Res.RC.GetStr("VAR_TACKLESS_STRIP_LEN");
		public static string VAR_TOTAL_AFFECTED_AREA => Sketch.Data.Res.RC.GetStr("VAR_TOTAL_AFFECTED_AREA");
		public static string VAR_VERTICAL_AREA_HEIGHT => Sketch.Data.Res.RC.GetStr("VAR_VERTICAL_AREA_HEIGHT");
		public static string VAR_VERTICAL_AREA_WIDTH => Sketch.Data.Res.RC.GetStr("VAR_VERTICAL_AREA_WIDTH");
		public static string VAR_WALL_AFFECTED_AREA => Sketch.Data.Res.RC.GetStr("VAR_WALL_AFFECTED_AREA");
		/// <summary>
		/// Both zone-validation messages are argument-free. The invalid name or category itself is
		/// not inserted by these members.
		/// </summary>
		public static string WATER_MITIGATION_ZONE_VALIDATION_INVALID_CATEGORY => Sketch.Data.Res.RC.GetStr("WATER_MITIGATION_ZONE_VALIDATION_INVALID_CATEGORY");
		public static string WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME => Sketch.Data.Res.RC.GetStr("WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME");
	}
}
