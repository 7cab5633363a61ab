/*
 * Builds a '|'-delimited roof area table for a level and writes it to every roof-annotation label
 * there, also returning it. Rows come from wire-frame groups and standard roofs and are sorted by
 * face ID between a header and a total row. Columns are face name, area, squares (area/100,
 * imperial only), and slope as rise per 12 (imperial) or degrees (metric).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{

	public static class RoofAnnotation
	{
		public const char SKT_ROOF_ANNOTATION_COL_DELIM = '|';
		public const char EXL_ROOF_ANNOTATION_COL_DELIM = ',';
		public const string SKT_ROOF_ANNOTATION_LINE_DELIM = "$$";

		/// <summary>
		/// Orders rows by the face ID parsed from the text before the first '|'. A row without '|'
		/// would make Substring throw.
		/// </summary>
		private static int Compare( string face1, string face2 )
		{
			var face1Name = face1.Substring( 0, face1.IndexOf( '|' ) );
			var face2Name = face2.Substring( 0, face2.IndexOf( '|' ) );
			var face1Id = IDMethods.FaceIDFromFaceName( face1Name );
			var face2Id = IDMethods.FaceIDFromFaceName( face2Name );
			return face1Id - face2Id;
		}

		public static void DoRoofAnnotation( Level pLevel, bool isDelete, out string roofAnnotation )
		{
			var roofs = pLevel.ChildrenOfType<StdRoof2>();
			DoRoofAnnotation( pLevel, isDelete, roofs, out roofAnnotation );
		}
		/// <summary>
		/// A null level returns an empty string, and null roofs count as none. With nothing to
		/// annotate and isDelete false, labels are left alone. A delete still writes the header and
		/// a zero total.
		/// </summary>
		public static void DoRoofAnnotation( Level pLevel, bool isDelete, IEnumerable<StdRoof2> roofs, out string roofAnnotation )
		{
			roofAnnotation = "";
			if( pLevel == null )
				return;
			if( roofs == null )
				roofs = new StdRoof2s();
			var primGroups = pLevel.GetRoofWireFrameGroups();
			if( !primGroups.Any() && !roofs.Any() && !isDelete )
				return;
			// A face ID shared by several roofs is reported only once, on the first roof that
			// reaches it.
			var uniqueFaceIds = new HashSet<SktFaceID>();
			var strAnnot = new StringBuilder( RC.GetStr( "FACE" ) );
			strAnnot.Append( '|' );
			bool isMetric = pLevel.GetIsMetric();
			if( isMetric )
			{
				strAnnot.Append( RC.GetStr( "SQUARE_METERS" ) );
				strAnnot.Append( '|' );
				strAnnot.Append( RC.GetStr( "SKPROPDEF_SLOPE_RISE_12" ) );
			}
			else
			{
				strAnnot.Append( RC.GetStr( "SQ_FT_UPPERCASE" ) );
				strAnnot.Append( '|' );
				strAnnot.Append( RC.GetStr( "NUM_SQS" ) );
				strAnnot.Append( '|' );
				strAnnot.Append( RC.GetStr( "SKPROPDEF_SLOPE_RISE_12" ) );
			}
			strAnnot.Append( "\n" );
			double total = 0;
			List<string> linesUnsorted = new List<string>();
			foreach( var primGrp in primGroups )
			{
				linesUnsorted.AddRange( DoWireFrameRoofAnnotation( pLevel, primGrp, ref total ) );
			}
			foreach( var roof in roofs )
			{
				var faces = roof.GetUniqueFaces();

				bool isHip = roof.RoofType == RoofType.Hip;
				bool isFirstHipFace = true;
				// Starts at int.MaxValue so that any real face ID is lower.
				var roofLowestFaceId = (SktFaceID)int.MaxValue;

				if( isHip )
				{
					for( int ii = 0; ii < faces.Count; ++ii )
					{
						if( faces[ii].GetFaceSharedID() < roofLowestFaceId )
							roofLowestFaceId = faces[ii].GetFaceSharedID();
					}
				}
				for( int ii = 0; ii < faces.Count; ++ii )
				{
					string strLine = "";
					var face = faces[ii];
					var faceId = face.GetFaceSharedID( );
					if( uniqueFaceIds.Contains( faceId ) )
						continue;
					// A hip roof yields a single row: its first face not already reported, named
					// and valued under the roof's lowest face ID with a blank slope. For example,
					// faces 4 to 7 give one row named for face 4.
					if( isHip && !isFirstHipFace )
						continue;
					isFirstHipFace = false;
					uniqueFaceIds.Add( faceId );
					var faceName = isHip ? IDMethods.ToFaceName( roofLowestFaceId ) : IDMethods.ToFaceName( faceId );
					// The area is read from a roof variable named after the face with an M2 or SF
					// suffix.
					var metricSfName = faceName + (isMetric ? "M2" : "SF");
					double area;
					roof.GetVariable( metricSfName, out area, null, false );
					var slopeRise = face.eq.GetSlopeInches();
					strLine += faceName;
					strLine += '|';
					var areaStr = String.Format( "{0}", area.ToString( "N2" ) );
					strLine += areaStr;
					// Stays empty for metric, so metric rows have three columns, matching the
					// metric header.
					string oneHundredth = "";
					if( !isMetric )
					{
						strLine += '|';
						// Squares are hundreds of square feet, so 1530 square feet gives 15.30. N2
						// formats with the current culture's group separator, for example
						// 1,530.00.
						oneHundredth = String.Format( "{0}", (area * .01).ToString( "N2" ) );
					}
					strLine += oneHundredth;
					strLine += '|';
					if( !isMetric )
					{
						if( !isHip )
							strLine += slopeRise.ToString( "N2" ) + "\n";
						else
							strLine += " " + "\n"; // just a place-holder string
					}
					else
					{
						if( !isHip )
						{
							// Converts rise per 12 to degrees: a rise of 6 gives atan(0.5), about
							// 26.57.
							var slopeAngle = Angle.RadToDeg( Math.Atan( slopeRise / 12 ) );
							strLine += slopeAngle.ToString( "N2" ) + "\n";
						}
						else
							strLine += " " + "\n"; // just a place-holder string
					}

					linesUnsorted.Add( strLine );
					total += area;
				}
			}

			// Array.Sort is not stable, so rows with equal face IDs may come out in any order.
			var lines = new string[linesUnsorted.Count];
			linesUnsorted.CopyTo( lines );
			Array.Sort( lines, Compare );
			linesUnsorted.Clear();
			linesUnsorted.AddRange( lines );

			for( int ii = 0; ii < linesUnsorted.Count; ++ii )
			{
				var line = linesUnsorted[ii];
				strAnnot.Append( line );
			}

			strAnnot.Append( RC.GetStr( "ESTIMATED_TOTAL" ) );
			strAnnot.Append( '|' );
			// The total row ends without a newline, and only imperial output adds a total in
			// squares.
			var areaStrTotal = SktUnitConvert.RndDoubleToString( total, SktMetricRounding.Hundredths );
			strAnnot.Append( areaStrTotal );
			if( !isMetric )
			{
				strAnnot.Append( '|' );
				var totalSq = SktUnitConvert.RndDoubleToString( total / 100, SktMetricRounding.Hundredths );
				strAnnot.Append( totalSq );
			}
			foreach( var lbl in pLevel.ChildrenOfType<Lbl>() )
			{
				if( lbl.IsRoofAnnotation )
					lbl.Text = strAnnot.ToString();
			}
			roofAnnotation = strAnnot.ToString();
		}

		/// <summary>
		/// Adds one row per face of the group with no duplicate or hip handling, in the same column
		/// layout as standard roof rows. Each area is added to the caller's running total.
		/// </summary>
		public static List<string> DoWireFrameRoofAnnotation( Level pLevel, RoofWireFrameGroup roofs, ref double subtotal )
		{
			List<string> roofAnnotation = new List<string>();
			bool isMetric = pLevel.GetIsMetric();
			foreach( var roof in roofs.GetFaces() )
			{
				string strLine = "";
				var faceName = IDMethods.ToFaceName( roof.FaceID );
				var metricSfName = faceName + (isMetric ? "M2" : "SF");
				double area;
				roofs.GetVariable( metricSfName, out area, null, false );
				var slopeRise = roof.FacePlaneEq.GetSlopeInches();
				strLine += faceName;
				strLine += '|';
				var areaStr = String.Format( "{0}", area.ToString( "N2" ) );
				strLine += areaStr;
				string oneHundredth = "";
				if( !isMetric )
				{
					strLine += '|';
					oneHundredth = String.Format( "{0}", (area * .01).ToString( "N2" ) );
				}
				strLine += oneHundredth;
				strLine += '|';
				if( !isMetric )
				{
					strLine += slopeRise.ToString( "N2" ) + "\n";
				}
				else
				{
					var slopeAngle = Angle.RadToDeg( Math.Atan( slopeRise / 12 ) );
					strLine += slopeAngle.ToString( "N2" ) + "\n";
				}
				roofAnnotation.Add( strLine );
				subtotal += area;
			}

			return roofAnnotation;
		}
	}
}
