/*
 * Wraps one sketch Document, SktDoc, for a host application. It prepares a loaded document,
 * imports third-party floor plans and roofs into it, answers the host's grouping queries and
 * edits, supplies takeoff, flooring, roof and water mitigation report data, and renders levels,
 * groups and views to PDF, DXF, XAML, VRML and image bytes. Typical methods find a level by its
 * SktID, or a group by its grouping ID through GetGroupByGrpID, and then read it or call into it;
 * the host is reached through SktDoc.Host. Rendering goes through Hook: GetEngine picks an engine
 * by type and GetPrinter supplies the print module, and many print methods do nothing when no
 * print module is returned. Two pieces of state last across calls: propAttrCache is rebuilt at
 * index 0 and reused for later indices, and GetExteriorAddlImgsPrintPDF changes the default print
 * view only until it returns.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Sketch.Busi
{
    [Serializable]
    public partial class WrapDocument
    {
        /// <summary>
        /// Margin in sketch units that SetupDisplayParams adds on X and Y around a level's bounding
        /// cube before fitting it to the output rect, so the drawn plan does not reach the viewport
        /// edge.
        /// </summary>
        private const uint IMAGE_PADDING = 762u;
        // Extended view-word bits only this class sets, read by no code: their values are assigned here,
        // from the bits Sketch.Sys's SysCore.DisplayFlagsExt leaves free (27 on).
        private const uint EXT_SKETCH_TOO = 1u << 27;
        /// <summary>
        /// Set on the default print view only while exterior images print; the finally block of
        /// GetExteriorAddlImgsPrintPDF copies the saved view back, which clears it again.
        /// </summary>
        private const uint EXT_WALL_MERGE_LINES = 1u << 28;
        /// <summary>
        /// Column count of the flooring cuts report grid; the cut lookups pass it to
        /// GetColumnMajorFlooringIndex to turn a grid cell into a cut position.
        /// </summary>
        private const int NUM_COLUMNS_IN_CUTS_REPORT = 3;

        /// <summary>
        /// Source of render engines, chosen by engine type, and of the print module. Each
        /// constructor creates one, and as the field is readonly it is never replaced afterwards.
        /// </summary>
        internal readonly BusiHook Hook;

        /// <summary>
        /// The wrapped document that nearly every instance method reads or changes; the setter is
        /// private, so only this class can point the wrapper at another document.
        /// </summary>
        public Document SktDoc
        {
            get;
            private set;
        }

        /// <summary>
        /// Builds a new Document: an ObjectsManager made from the unit system, state variables and
        /// host creates a container with CreateRealContainer, and the document is created inside
        /// that container, so it belongs to the new manager.
        /// </summary>
        public WrapDocument(bool isMetric, StateVariables sv, IHost iHost)
        {
            this.HasConverted = false;

            ObjectsContainer ctnr = new ObjectsManager(isMetric, sv, iHost).CreateRealContainer();

            SktDoc = ctnr.CreateObject<Document>();

            Hook = new BusiHook();
        }

        /// <summary>
        /// Wraps an existing Document as it is, without creating a container or copying anything.
        /// </summary>
        public WrapDocument(Document pDoc)
        {
            this.HasConverted = false;
            this.SktDoc = pDoc;
            Hook = new BusiHook();
        }

        /// <summary>
        /// Creates a new Document in a fresh container whose ObjectsManager is built from the other
        /// wrapper's manager; only that manager is taken from doc, none of its objects.
        /// HasConverted keeps its default of false.
        /// </summary>
        public WrapDocument(WrapDocument doc)
        {
            ObjectsContainer ctnr = new ObjectsManager(doc.SktDoc.Manager).CreateRealContainer();
            SktDoc = ctnr.CreateObject<Document>();

            Hook = new BusiHook();
        }

        /// <summary>
        /// Readies a loaded document in a fixed order: feature flags are cached, print view fonts
        /// follow the report preferences when the host prints single levels, wall surfaces are
        /// fully recalculated, an elevation working view gets its wall transforms, and every level
        /// sets up cached materials before flooring is updated on the first level alone. The result
        /// is true in every case.
        /// </summary>
        public bool InitializeDocument( bool newLevel )
        {
            IHost iHost = SktDoc.Manager.Host;

            SktDoc.SetCachedFeatureFlags( newLevel );

            // Only hosts with the single-level print feature copy the report font sizes from the
            // user preferences into the default level print view; a document without that view is
            // left as it is.
            if( iHost.HasFeature( ClientFeature.CpPrintSingleLevel ) )
            {
                View printView = SktDoc.GetDefaultLevelPrintView();

                if( printView != null )
                {
                    UserPreferences docPrefs = SktDoc.Manager.GetUserPrefs();
                    printView.BaseFontPoints = docPrefs.ReportBaseFontSize;
                    printView.MsrFontPoints = docPrefs.ReportMsrFontSize;
                }
            }

            // Full surface recalculation for the whole document (fullRecalc true, SktID.None for
            // no single wall), done before any of the level-based updates below.
            var updateWallSurfacesProcessor = new UpdateWallSurfacesProcessor( true /*fullRecalc*/, SktID.None );
            updateWallSurfacesProcessor.Process( SktDoc );

            // The working view is found by this fixed name; the elevation setup runs only when the
            // view exists and is an elevation view whose wall can be found.
            View view = SktDoc.GetView( "--Internal Working View--" );
            if( view != null && view.Type == View.ViewType.Elevation )
            {
                WallBase wall = SktDoc.GetByID<WallBase>( view.ElevationWallID );
                if( wall != null )
                {
                    // Fresh transforms are filled by GetElevationTransforms for the surface the
                    // view shows, then stored on the wall together with that surface index and the
                    // elevation flag, so the wall carries the same state the view expects.
                    Transform elevTrans = new Transform();
                    Transform elevRevTrans = new Transform();

                    int visibleSurface = view.ElevationWallSurface;
                    wall.GetElevationTransforms( elevTrans, elevRevTrans, visibleSurface );

                    wall.ViewedSurface = visibleSurface;
                    wall.ViewedInElevation = true;

                    wall.ElevationTrans = elevTrans;
                    wall.ElevationRevTrans = elevRevTrans;

                    // VIEW_UNSET is cleared only once the wall is found and set up; a view whose
                    // wall ID matches no wall keeps the flag.
                    view.SetDisplayFlag( (uint)DisplayFlags.VIEW_UNSET, false );
                }
            }

            IEnumerable<Level> levels = SktDoc.GetAllLevels();

            // Remembers the first level GetAllLevels yields while every level sets up its cached
            // materials, so flooring can be updated once after the loop instead of once per level.
            Level firstLevel = null;

            foreach( Level level in levels )
            {
                if( firstLevel == null )
                {
                    firstLevel = level;
                }

                // to set up the cached materials 
                level.UpdateMaterialAlgorithms( true );
            }

            if( firstLevel != null )
            {
                // Flooring runs for the first level only, after all levels have their materials; a
                // document with no levels skips it.
                firstLevel.UpdateFlooring( false, false );
            }

            return true;
        }

        public bool UsingExistingProposed()
        {
            return false;
        }

        public void SyncGroupingWithSketchObjects()
        {
            SktDoc.AddDocToGrouping();
        }

        public void InsertSketchDocIntoGrouping()
        {
            SktDoc.InsertDocIntoGrouping( true, true );
        }

        public bool Modified()
        {
            return SktDoc.IsModified();
        }

        public void SetModified( bool mod )
        {
            SktDoc.SetModified( mod );
        }

        public void ClearModified()
        {
            SktDoc.SetModified( false );
        }

        /// <summary>
        /// True only when IsPrintableProcessor returns RC_OK after running over the whole document;
        /// any other result code means the document is not printable.
        /// </summary>
        public bool IsPrintable()
        {
            return new IsPrintableProcessor().Process( SktDoc ) == ResultCodes.RC_OK;
        }

        /// <summary>
        /// The uint is cast to DocumentFeatures; only CheckMediaAssocations and
        /// EnableRestrictedDiagramming reach the document, with its result returned. Any other flag
        /// changes nothing and still reports true.
        /// </summary>
        public bool SetFeatureFlag( uint flag, bool state )
        {
            DocumentFeatures flg = (DocumentFeatures) flag;

            switch( flg )
            {
                case DocumentFeatures.CheckMediaAssocations:
                case DocumentFeatures.EnableRestrictedDiagramming:
                    return SktDoc.SetFeatureFlag( flag, state );
            }

            return true;
        }

        /// <summary>
        /// Writes a VRML scene through a temporary camera view. With SktID.None the whole document
        /// is drawn with roofs shown; otherwise only the level with that ID. False only when the
        /// engine cannot start on filename; an ID matching no level still finishes the file and
        /// returns true.
        /// </summary>
        public bool SaveVRML( string filename, SktID levelID )
        {
            // A temporary view, so the export adds no view to the document; its code comes from
            // the resource string table.
            View docView = new ObjectsManager( this.SktDoc.Manager ).CreateTempObject<View>();
            docView.Code = RC.GetStr( "SKAPDOC_VRML_VIEW" );
            docView.Type = View.ViewType.Camera;
            docView.LevelID = levelID;

            RendVrml engine = new RendVrml();
            // The view configures the engine before Start opens the file, so the engine holds the
            // camera settings when output begins.
            docView.ConfigureRenderEngine( engine );

            bool ret = true;

            if( engine.Start( filename ) )
            {
                Level level = SktDoc.GetLevelByID( levelID );

                // One set of display params, for display depth 0 with this view and engine, serves
                // both drawing paths below.
                DisplayParams dp = new DisplayParams( 0, docView, engine );
                if( levelID.IsNone() )
                {
                    // Roofs are switched on only for the whole-document export; a single level is
                    // drawn with the temporary view's default flags.
                    docView.SetDisplayFlag( (uint)ViewDisplayFlags.SHOW_ROOF, true );

                    ( this.SktDoc ).CameraDisplay( dp );
                }
                else if( level != null )
                {
                    ( level ).CameraDisplay( dp );
                }

                // Finish runs whenever Start succeeded, whether or not anything was drawn.
                engine.Finish();
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Fetches the DXF engine from Hook and hands it to the overload that does the drawing.
        /// </summary>
        public bool SaveDXF( SketchRect rect, string filename, SktID levelID )
        {
            RenderBase2d engine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_DXF );
            return this.SaveDXF( rect, engine, filename, levelID );
        }

        /// <summary>
        /// Draws one level into a DXF engine with PLAN_OUTLINE and measurements on. A missing level
        /// or a null engine returns false before StartDocument; EndDocument runs only when
        /// SaveVectorImage reports success.
        /// </summary>
        public bool SaveDXF( SketchRect rect, RenderBase2d engine, string filename, SktID levelID )
        {
            Level level = SktDoc.GetLevelByID( levelID );

            if( level == null )
                return false;

            if( engine == null )
                return false;

            engine.StartDocument();

            bool ret = false;

            Rect r = new Rect( rect );

            if( this.SaveVectorImage( engine, r, level, true, true ) )
            {
                engine.EndDocument();
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Draws a level with the XAML engine, then writes the engine's ToString text to filename
        /// through File.WriteAllText, which creates or overwrites the file. A missing level returns
        /// false before any engine is fetched; once one is, CleanUp runs whether the drawing
        /// succeeded or not.
        /// </summary>
        public bool SaveXaml( SketchRect rect, string filename, SktID levelID )
        {
            Level level = SktDoc.GetLevelByID( levelID );

            if( level == null )
                return false;

            RenderBase2d engine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_XAML );

            bool ret = false;

            Rect r = new Rect( rect );

            if( this.SaveVectorImage( engine, r, level, false, true ) )
            {
                engine.Finish();

                File.WriteAllText( filename, engine.ToString() );

                ret = true;
            }

            engine.CleanUp();

            return ret;
        }

        /// <summary>
        /// One level to one PDF file. False for a missing level or one without children; otherwise
        /// the page is written and true is returned, whatever SaveOneLevel reports.
        /// </summary>
        public bool SavePDF( SketchRect rect, string filename, SktID levelID )
        {
            Level level = SktDoc.GetLevelByID( levelID );

            if( level == null || !level.HasChildren() )
                return false;

            Rect adjRect = new Rect(rect);
            RenderBase2d engine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );

            // The major object count goes to the engine before Start; SaveOneLevel sets it again
            // from the same call.
            int numMajors = level.GetNumMajorObject( int.MaxValue );
            engine.SetNumMajorObjs( numMajors );

            engine.Start( filename );

            // After Start, GetRect adjusts adjRect (passed by ref) for the engine, and the
            // adjusted rect is the one drawn into.
            engine.GetRect( ref adjRect, false );

            this.SaveOneLevel( engine, level, adjRect, true );

            engine.EndDocument();
            engine.CleanUp();

            return true;
        }

        /// <summary>
        /// Several levels in one PDF, taken in the dictionary's enumeration order; only the keys
        /// are read, the string values are not. True when at least one level produced a page.
        /// </summary>
        public bool SavePDF( SketchRect rect, string filename, Dictionary< SktID, string > levels )
        {
            Rect adjRect = new Rect(rect);
            RenderBase2d engine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );

            engine.Start( filename );

            engine.GetRect( ref adjRect, false );

            bool ret = this.SaveOnbrimeRel( engine, levels, adjRect );

            engine.EndDocument();
            engine.CleanUp();

            return ret;
        }

        /// <summary>
        /// Draws each listed level that exists onto its own page through SaveOneLevel. After a
        /// found level a new page is started unless count has reached the number of entries, so
        /// three found levels give three pages with no blank page after the last.
        /// </summary>
        public bool SaveOnbrimeRel( RenderBase2d engine, Dictionary< SktID, string > levels, Rect rect )
        {
            bool ret = false;

            int count = 0;
            foreach( KeyValuePair< SktID, string > pair in levels )
            {
                Level level = SktDoc.GetLevelByID( pair.Key );
                if( level != null )
                {
                    if( this.SaveOneLevel( engine, level, rect, true ) )
                        ret = true;

                    // do not create a new page after the last level.
                    if( ++count < levels.Count )
                        engine.CreateNewPage();
                }
            }

            return ret;
        }

        /// <summary>
        /// Draws one level as a PDF page with header and footer data, followed by a roof annotation
        /// page when the level has a roof and doRoofAnnot is set. The level is skipped with false
        /// when it has no children or when every child is an excavator reach or an aerial
        /// AnnoRectNew; otherwise the result is true.
        /// </summary>
        public bool SaveOneLevel( RenderBase2d engine, Level level, Rect rect, bool doRoofAnnot )
        {
            if( !level.HasChildren() )
                return false;

            bool ret = false;

            // Searches for one child that counts as content, meaning anything but an excavator
            // reach or an aerial annotation rect; the first such child ends the search.
            foreach( Base child in level.AllChildren() )
            {
                if( child.SketchType != TypeID.EXCAVATORREACH )
                {
                    AnnoRectNew anno = child as AnnoRectNew;
                    if( anno == null || !anno.IsAerial )
                    {
                        ret = true;
                        break;
                    }
                }
            }

            if( !ret )
                return false;

            // The engine learns how many major objects to expect before the drawing starts.
            engine.SetNumMajorObjs( level.GetNumMajorObject( int.MaxValue ) );

            // Full plan with measurements: outlineOnly false, displayMeasurements true.
            this.SaveVectorImage( engine, rect, level, false, true );

            IHost iHost = SktDoc.Host;

            // Header and footer data come from the host: insured and claim strings, the level name
            // as the host displays it, and the company logo with footer text.
            iHost.GetInsuredAndClaimNumberForPrint( out string insuredStr, out string claimStr );

            string levelName = iHost.TranslateGroupNameToDisplay( level.Name );

            iHost.GetCompanyLogoAndFooterText( out object logo, out string footerText );

            // The final argument is false here, while GetLevelPrintPDF passes true to the same
            // call.
            engine.FinishOnePage( SktDoc.Name, levelName, insuredStr, claimStr, logo, footerText, false );

            if( level.HasRoof() && doRoofAnnot )
            {
                // DoRoofAnnotation builds the roof report as XML, which the engine renders on a
                // new page after the plan page, with the same logo and footer.
                RoofAnnotation.DoRoofAnnotation( level, false, out string roofReportXml );
                engine.CreateNewPage();
                engine.RenderRoofAnnotation( SktDoc.Name, levelName, roofReportXml, level.GetIsMetric(), logo, footerText );
            }

            return true;
        }

        /// <summary>
        /// Draws a level's plan into any engine through a temporary plan view, then draws
        /// measurements on their own layer. The view starts from printing defaults; with the
        /// single-level print feature and a working view present, those are replaced by the working
        /// view's flags, rounding and fonts. The result is always true, and starting or ending the
        /// engine's document is left to the caller.
        /// </summary>
        public bool SaveVectorImage( RenderEngine engine, Rect rect, Level level, bool outlineOnly, bool displayMeasurements )
        {
            SktID lvlID = level.ID;

            View view = new ObjectsManager( level.Manager ).CreateTempObject<View>();
            view.Code = "VIEW";
            view.Type = View.ViewType.Plan;
            view.LevelID = lvlID;
            view.SetDisplayFlag( (uint)DisplayFlags.VIEW_UNSET, false );
            view.SetDisplayFlag( (uint)DisplayFlags.DF_SHOWALL_MEASUREMENTS, displayMeasurements );
            view.SetDisplayFlag( (uint)ViewDisplayFlags.PRINTING, true );
            view.SetDisplayFlag( (uint)ViewDisplayFlags.PLAN_OUTLINE, outlineOnly );
            view.SetDisplayFlag( (uint)ViewDisplayFlags.PRINTING, true);
            // EXT_SKETCH_TOO is on only while this method draws; it is cleared again just before
            // returning.
            view.SetExtDisplayFlag( EXT_SKETCH_TOO, true );

            if( SktDoc.Host.HasFeature( ClientFeature.CpPrintSingleLevel ) )
            {
                View curView = SktDoc.GetView( "--Internal Working View--" );
                if( curView != null )
                {
                    // This copy replaces every display flag set above, the extended ones and
                    // EXT_SKETCH_TOO included, with the working view's values.
                    view.DisplayFlagsValue = curView.DisplayFlagsValue;
                    view.ExtDisplayFlags = curView.ExtDisplayFlags;
                    view.MsrRounding = curView.MsrRounding;
                    view.RoofMsrRounding = curView.RoofMsrRounding;

                    // override font sizes using user prefs   
                    PrintOptionsData ipo = SktDoc.Host.PrintOptions;
                    // Host print options take precedence over the working view's font sizes
                    // whenever the host supplies them.
                    if( ipo != null)
                    {
                        view.BaseFontPoints = ipo.BaseFontPts;
                        view.MsrFontPoints = ipo.MsrFontPts;
                    }
                    else
                    {
                        // font sizes - have to set otherwise sizes are huge
                        view.MsrFontPoints = curView.MsrFontPoints;
                        view.BaseFontPoints = curView.BaseFontPoints;
                    }
                }
            }

            // Measurements are gathered from the level before the plan is drawn but displayed only
            // after it, in their own pass on a separate layer.
            Measurements measurements = new Measurements();
            level.GetMeasurements( measurements, uint.MaxValue, false );
            measurements.StandardInit();

            // The display params fit the level's padded bounding cube into rect and configure the
            // engine from the view.
            DisplayParams dp = this.SetupDisplayParams( lvlID, rect, view, engine );
            level.PlanDisplay( dp );

            // Per-level hiding applies only when the AllowHidePerLevelMeasurements spec is on for
            // the level; then HideLevelMeasurements alone suppresses the measurement pass.
            bool isLevelMeasurementsHidden = level.IsOn( Spec.AllowHidePerLevelMeasurements ) && level.HideLevelMeasurements;
            if (displayMeasurements && !isLevelMeasurementsHidden)
            {
                // The measurement pass runs with DF_SHOWALL_MEASUREMENTS set in dp.dispFlags as
                // well as on the view.
                SktMath.SetFlag(ref dp.dispFlags, (uint)DisplayFlags.DF_SHOWALL_MEASUREMENTS);
                engine.SetLayer(1u); // the measurement layer (value assigned here: no engine in the tree keeps layers)
                measurements.Display(dp);
                measurements.Clear();
            }

            view.SetExtDisplayFlag( EXT_SKETCH_TOO, false );

            return true;
        }

        /// <summary>
        /// Fits a level into the output rect. SktID.None means the structure's first level; with no
        /// level at all, the whole document's bounding cube is used. The cube is padded by
        /// IMAGE_PADDING on X and Y (not Z), set as the view's projection, turned into a viewport
        /// by BusiCore.CalculateViewPort, and the engine is configured last from the finished view.
        /// </summary>
        private DisplayParams SetupDisplayParams( SktID levelID, Rect rect, View view, RenderEngine engine )
        {
            DisplayParams dp = new DisplayParams( 0, view, engine );

            Level level = this.SktDoc.GetLevelByID( levelID );
            if( levelID.IsNone() )
                level = this.SktDoc.GetStructure().GetFirstChildOfType< Level >();

            BoundingCube bcLevel = level != null ? level.GetBoundingCube() : SktDoc.GetBoundingCube();

            bcLevel = bcLevel.Expand( IMAGE_PADDING, IMAGE_PADDING, 0 );
            view.SetProj( ref bcLevel );

            Rect portRect = default;
            BusiCore.CalculateViewPort( ref bcLevel, rect, out portRect );

            view.SetViewPort( portRect, false );

            view.ConfigureRenderEngine( dp.engine );
            return dp;
        }

        /// <summary>
        /// Reports a level's X and Y extent in sketch units. A missing level gives -1 for both and
        /// false. An empty bounding cube, or an extent under 1524 on either axis, gives 152400 for
        /// both, a hundred times that threshold. Example: a 3000 by 1000 level is under the
        /// threshold on Y, so both sizes come back as 152400.
        /// </summary>
        public bool GetLevelSizeInSktUnits( SktID levelID, out int xSize, out int ySize )
        {
            xSize = ySize = -1;

            Level level = this.SktDoc.GetLevelByID( levelID );
            if( level != null )
            {
                BoundingCube bc = level.GetBoundingCube();

                if( bc.IsEmpty() )
                {
                    xSize = ySize = 152400;
                    return true;
                }

                // The casts truncate the double extents toward zero.
                xSize = (int)bc.DeltaX;
                ySize = (int)bc.DeltaY;

                if( xSize < 1524 || ySize < 1524 )//0.5 feet expressed in sketch units
                {
                    xSize = ySize = 152400;
                    return true;
                }
                else
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Lazily yields one new document per import entry: it walks the root's children and,
        /// inside each section named TAG_FILES, picks children named as a sketch document or a roof
        /// import. Nothing is read until the caller enumerates, and each entry is yielded before
        /// the next one is looked for.
        /// </summary>
        public static IEnumerable< SketchXMLDocument > Get3rdPartyImportDocs( ISketchXMLDocument doc )
        {
            ISketchXMLElement nextSection;
            for( ISketchXMLElement importSection = doc.DocumentElement.FirstChild; importSection != null; importSection = nextSection )
            {
                // The next section is taken before the current one is handled, so the walk does
                // not depend on the current node staying where it is.
                nextSection = importSection.NextSibling;

                if( !( importSection.LocalName == VendorExchangeSchema.TAG_FILES ) )
                    continue;

                ISketchXMLElement nextChild;
                for( ISketchXMLElement child = importSection.FirstChild; child != null; child = nextChild )
                {
                    // The child's sibling is read before the child is appended to another
                    // document, so the walk carries on from the right node whatever the append
                    // does to the child's place.
                    nextChild = child.NextSibling;

                    if( child.LocalName == VendorExchangeSchema.TAG_SKETCH_DOC || child.LocalName == RoofImport.TAG_SKETCH_IMPORT )
                    {
                        SketchXMLDocument ret = new SketchXMLDocument();
                        // A native element is appended directly; if AppendChild rejects it with
                        // ArgumentException, or the element is another ISketchXMLElement type, the
                        // helper copies it from a reparsed document instead.
                        if( child is SketchXMLElement )
                        {
                            try
                            {
                                ret.AppendChild( child );
                            }
                            catch( ArgumentException )
                            {
                                Get3rdPartyImportDocHelper( doc, ret, child );
                            }
                        }
                        else
                        {
                            Get3rdPartyImportDocHelper( doc, ret, child );
                        }

                        yield return ret;
                    }
                }
            }
        }

        /// <summary>
        /// Reparses the whole source document from its OuterXml into a new XmlDocument and lets
        /// destDoc append elem from it, so every entry that takes this path reparses the full
        /// source once.
        /// </summary>
        private static void Get3rdPartyImportDocHelper( ISketchXMLDocument srcDoc, SketchXMLDocument destDoc, ISketchXMLElement elem )
        {
            XmlDocument doc = new XmlDocument();
            // With a null XmlResolver, LoadXml resolves no external entities or DTDs.
            doc.XmlResolver = null;
            doc.LoadXml( srcDoc.OuterXml );
            destDoc.AppendChildFromDifferentDoc( doc, elem );
        }

        /// <summary>
        /// Imports one third-party document. A root named TAG_SKETCH_DOC is a floor plan merged
        /// into SktDoc; any other root is read as a roof. Both paths add an audit trail item for
        /// providerName before the error check, so a failed floor plan import is still logged. Only
        /// the roof path hands the source document to the host as a measurement.
        /// </summary>
        public bool Import( SketchXMLDocument measureDoc, string providerName, int importID, bool useDefaultMinVer, out SketchAuditType importedType,
                            out Dictionary< string, long > idToGroupMap, out List< string > errorMsg, out List< string > warningMsg )
        {
            // The outputs are set before branching so every return leaves them non-null; the floor
            // plan branch replaces idToGroupMap and errorMsg with ImportToSketch's results.
            idToGroupMap = new Dictionary< string, long >();

            errorMsg = new List< string >();
            warningMsg = new List< string >();

            IHost iHost = SktDoc.Host;

            bool addToAuditTrail;

            ISketchXMLDocument roofDoc = null;

            MeasurementType roofMeasurementType = MeasurementType.Unknown;

            if( measureDoc.DocumentElement.LocalName == VendorExchangeSchema.TAG_SKETCH_DOC )
            {
                importedType = SketchAuditType.ImportThirdPartyFloorPlan;
                roofMeasurementType = MeasurementType.Interior;

                List< string > warningStrings;
                // useDefaultMinVer becomes ImportToSketch's isFIF, which sets the reader's default
                // minimum document version and FIF import mode.
                idToGroupMap = ImportToSketch( measureDoc, importID, useDefaultMinVer, out errorMsg, out warningStrings );
                if( warningStrings != null )
                {
                    warningMsg.AddRange( warningStrings );
                }

                iHost.AddAuditTrailItem( SketchAuditType.ImportThirdPartyFloorPlan, providerName );
                addToAuditTrail = true;
            }
            else
            {
                importedType = SketchAuditType.ThirdPartyRoof;
                roofMeasurementType = MeasurementType.Roof;

                SktID levelIDInUse;
                List< string > badVars;
                List< object > allTotals;
                // providerName is passed as the level name, with the default level chosen and
                // autoImport false.
                ImportRoof( measureDoc, 0, providerName, true, out levelIDInUse, out badVars, false, out allTotals, false );
                // Variables the roof import could not use become a single warning, listed by
                // FormatBadVars inside the resource message.
                if( badVars != null && badVars.Count > 0 )
                {
                    string badVarsString = FormatBadVars( badVars );
                    string warningString = string.Format( RC.GetStr( "THIRD_PARTY_ROOF_IMPORT_MESSAGE" ), badVarsString );
                    warningMsg.Add( warningString );
                }

                // A new view on the document with an 800 by 800 viewport, zoomed to the whole
                // document and pointed at the level the roof went into.
                View view = View.CreateView( this.SktDoc );
                view.SetViewPort( new Rect( 0, 0, 800, 800 ), false );

                BoundingCube docBc = SktDoc.GetBoundingCube();
                view.ZoomTo( ref docBc, false, true );
                view.LevelID = levelIDInUse;

                roofDoc = measureDoc;

                iHost.AddAuditTrailItem( SketchAuditType.ThirdPartyRoof, providerName );
                addToAuditTrail = true;
            }

            // Both branches set addToAuditTrail, so this check always runs; the roof branch never
            // fills errorMsg, so only floor plan errors make Import return false.
            if( addToAuditTrail )
            {
                if( errorMsg.Count > 0 )
                    return false;
            }

            // roofDoc is set only in the roof branch, so floor plans are never added as
            // measurements and the type passed here is always Roof.
            if(roofDoc != null)
                iHost.AddMeasurement( roofDoc, providerName, roofMeasurementType );

            return true;
        }

        /// <summary>
        /// Joins names in double quotes as an English list. Examples: [a] gives "a"; [a, b] gives
        /// "a" and "b"; [a, b, c] gives "a", "b", and "c". A null or empty list gives the empty
        /// string.
        /// </summary>
        public static string FormatBadVars( List< string > badVars )
        {
            string badVarsString = "";

            if( badVars != null )
            {
                int nVars = badVars.Count;
                for( int i = 0; i < badVars.Count; i++ )
                {
                    string quotedVar = "\"" + badVars[i] + "\"";
                    if( nVars > 1 )
                    {
                        // Every name but the last gets a separator: a comma and space with three
                        // or more names, a plain space with exactly two, and the last is prefixed
                        // with "and ".
                        if( i != nVars - 1 )
                        {
                            if( nVars != 2 )
                            {
                                badVarsString += quotedVar + ", ";
                            }
                            else
                            {
                                badVarsString += quotedVar + " ";
                            }
                        }
                        else
                        {
                            badVarsString += "and " + quotedVar;
                        }
                    }
                    else
                    {
                        badVarsString += quotedVar;
                    }
                }
            }

            return badVarsString;
        }

        /// <summary>
        /// Zeroes the grouping ID and grouping parent ID of a group and, recursively, of every
        /// nested group, so an imported document brings no grouping IDs from its source file.
        /// </summary>
        private void ClearGroupIDs( Group group )
        {
            group.GrpID = 0;
            group.GroupParentID = 0;

            foreach( Group subGroup in group.ChildrenOfType<Group>() )
            {
                ClearGroupIDs( subGroup );
            }
        }

        /*!
         * \brief
         * Imports XML document to the Sketch(); window
         * 
         * \param floorDoc
         * The XML document for the floor plan containing all the sector information
         * 
         * \param errorMsg
         * Error message in case something goes wrong
         * 
         * \returns
         * Map from the imported object keys to their grouping IDs
         */
        public Dictionary< string, long > ImportToSketch( ISketchXMLDocument floorDoc, int importID, bool isFIF, out List< string > errorMsg, out List< string > warningMsg )
        {
            // Reads the XML into a temporary container, reshapes the read Document (grouping IDs
            // cleared, header taken from SktDoc, format blocks removed, levels under one
            // Structure, room walls ordered, blank level names filled, wall center polys derived),
            // then copies it into SktDoc with new IDs and updates surfaces and grouping. A failed
            // read adds a warning, not an error, and returns an empty map.
            Dictionary< string, long > idToGroupMap = new Dictionary< string, long >();

            errorMsg = new List< string >();
            warningMsg = new List< string >();

            XInStream io = new XInStream( floorDoc );
            // SimpleFormat and the FIF settings below are set before Read, so they govern the
            // whole read.
            io.SimpleFormat = true;
            // The temporary container holds the read objects apart from SktDoc until they are
            // copied in with new IDs.
            ObjectsContainer ctnr = this.SktDoc.Document.Manager.CreateTempContainer();

            if( isFIF )
            {
                io.SetUseDefaultMinDocVer( true, /*minSketchVersion =*/27 );  // 27.1 - deprecated vars introduced
                io.IsFIFImport = true;
            }

            Base xmlBase = io.Read( ctnr );

            // An unreadable document only warns; errorMsg stays empty, so Import still returns
            // true for it.
            if( xmlBase == null )
            {
                string str = RC.GetStr( "XML_READ_ERROR_MESSAGE" );
                warningMsg.Add( str );
            }
            else if( xmlBase.IsA( TypeID.Document ) )
            {
                Document doc = (Document)xmlBase;

                ClearGroupIDs( doc );

                // The header fields are set to SktDoc's own values before the copy below.
                doc.Name = SktDoc.Name;
                doc.Code = SktDoc.Code;
                doc.GroupDesc = SktDoc.GroupDesc;
                doc.GroupParentID = SktDoc.GroupParentID;
                doc.GrpID = SktDoc.GrpID;

                // Format blocks from the imported file are removed before the copy.
                doc.DeleteChildrenByType( TypeID.FORMAT_BLOCK );

                // A file without a Structure gets one, and the document's direct Level children
                // are moved under it; the Levels collection is filled before any level is moved.
                Structure structure = doc.GetFirstChildOfType< Structure >();
                if( structure == null )
                {
                    structure = doc.AddChildObject< Structure >();

                    foreach( Level level in new Levels( doc.ChildrenOfType< Level >() ) )
                    {
                        level.MoveUnder( structure );
                    }
                }

                IEnumerable< Level > levels = structure.GetLevels();

                foreach( Level level in levels )
                {
                    // set level importID
                    if( importID >= 0 )
                    {
                        level.ImportID = importID;
                    }

                    // order walls in rooms, required for gyp wall placement
                    Rooms rooms = new Rooms(level.GetRooms( false ));
                    foreach( Room room in rooms )
                    {
                        try
                        {
                            // Exceptions from ordering a room's walls are caught and dropped, so
                            // one room that fails does not stop the import.
                            room.OrderWallsRoomIDs();
                        }
                        catch( Exception ) { }
                    }
                }

                // loop through levels and assign empty level name, otherwise bugs happen in merge (defect 95256)
                int ilevel = 0;
                // Only levels with blank names get one, and ilevel counts only those: the first
                // gets FIRST_LEVEL_NAME, later ones the LEVEL text plus a space and the count.
                // Example: names [blank, Main, blank] become [first-level name, Main, LEVEL 1].
                foreach( Level level in levels )
                {
                    if( string.IsNullOrWhiteSpace( level.Name ) )
                    {
                        if( ilevel == 0 )
                        {
                            level.Name = RC.GetStr( "FIRST_LEVEL_NAME" );
                        }
                        else
                        { 
                            level.Name = RC.GetStr( "LEVEL" ) + " " + ilevel.ToString();
                        }
                        ++ilevel;
                    }

                    // UpdateMergeCenterPolyZ
                    foreach( Wall wall in level.GetWalls(false) )
                    {
                        // Walls and sector walls whose first center poly point is zero get a
                        // center poly derived from their vertices at the level's floor elevation.
                        if( wall.CenterPoly[0].IsZero() )
                        {
                            wall.DeriveCenterPolyFromVerts( level.FloorElev );
                        }
                    }
                    foreach( SectorWall wall in level.ChildrenOfType< SectorWall >() )
                    {
                        if( wall.CenterPoly[0].IsZero() )
                        {
                            wall.DeriveCenterPolyFromVerts( level.FloorElev );
                        }
                    }
                    foreach( Doodad doodad in level.ChildrenOfType< Doodad >() )
                    {
                        // Sets the floor elevation as Z on the poly that GetControlPointsAsPoly
                        // returns for each doodad.
                        GeomD wallPoly = doodad.GetControlPointsAsPoly();
                        wallPoly.SetZs( level.FloorElev );
                    }
                }

                Document docSkt = SktDoc;
                // The fixup gathers ID pairs while CopyFromWithNewIDs copies the imported content
                // into SktDoc; FixupIDs then rewrites references with them, and the same pairs
                // build the returned map.
                Fixup< SktID > fixup = new Fixup< SktID >();
                docSkt.CopyFromWithNewIDs( doc, fixup );
                docSkt.FixupIDs( fixup );

                // Update takeoff model after load from xml string
                var updateWallSurfacesProcessor = new UpdateWallSurfacesProcessor( true /*fullRecalc*/, SktID.None, true );
                updateWallSurfacesProcessor.Process( docSkt );

                // Grouping is filled in order: the document, then each level, then each level's
                // top-level groups with no grouping ID yet, except staircases and water mitigation
                // zones, before each level's codes are made unique.
                docSkt.InsertDocIntoGrouping( true /*fastAdd*/ );

                foreach( Level level in docSkt.GetAllLevels() )
                {
                    level.InsertLevelIntoGrouping();

                    foreach( Group group in level.ChildrenOfType< Group >() )
                    {
                        if( !group.IsSubGroup() && group.GrpID == (int)SktID.None && !group.IsA( TypeID.Staircase ) && !group.IsA( TypeID.WaterMitigationZone ) )
                        {
                            level.InsertGroupingElement( group );
                        }
                    }

                    level.UniquifyCodes( false );
                }

                foreach( KeyValuePair< SktID, SktID > kp in fixup )
                {
                    // Example: a fixup pair 42 to 97, where 97 is a Group with grouping ID 7, adds
                    // SKT42 mapped to 7; pairs whose value is not a Group are skipped, and a
                    // repeated key keeps the last value.
                    string key = "SKT" + kp.Key.ToString();
                    SktID grpId = kp.Value;

                    Group objSkt = docSkt.GetByID<Group>( grpId );
                    if( objSkt != null )
                    {
                        long val = objSkt.GrpID;
                        idToGroupMap[key] = val;
                    }
                }

                // ConvertChildren runs last, after grouping and the map are complete.
                docSkt.ConvertChildren();
            }

            return idToGroupMap;
        }

        /// <summary>
        /// Same as the full overload with autoImport false.
        /// </summary>
        public bool ImportRoof( ISketchXMLDocument doc, int importID, string levelName, bool useDefaultLevel, out SktID levelID, out List< string > badVars, bool testMode, out List< Object > allTotals )
        {
            return ImportRoof( doc, importID, levelName, useDefaultLevel, out levelID, out badVars, testMode, out allTotals, false );
        }

        // called from Third Party Roof Import             
        public bool ImportRoof( ISketchXMLDocument doc, int importID, string levelName, bool useDefaultLevel, out SktID levelID, out List< string > badVars, bool testMode, out List< Object > allTotals, bool autoImport )
        {
            // Picks the target level. With useDefaultLevel and autoImport, the exterior level when
            // there is one. With useDefaultLevel alone and at most two levels, the first
            // non-exterior level, renamed to levelName when that is not blank. Every other case
            // falls through to the RoofImport overload that takes levelName.
            if( useDefaultLevel )
            {
                if( autoImport )
                {
                    Level exteriorLevel = SktDoc.GetExteriorLevel();
                    if( exteriorLevel != null )
                    {
                        return RoofImport.ImportRoof( SktDoc, exteriorLevel, doc, importID, out levelID, out badVars, testMode, out allTotals, SysCore.IsPortalMode );
                    }
                }
                else
                {
                    Levels levels = new Levels( SktDoc.GetAllLevels() );
                    // Only documents with one or two levels reuse an existing level; a document
                    // with more falls through.
                    if( levels.Count <= 2 )
                    {
                        Level lev = null;

                        // need to consider if exterior level already exists
                        foreach( Level level in levels )
                        {
                            if( !level.IsExteriorLevel )
                            {
                                lev = level;
                                break;
                            }
                        }

                        if( lev != null )
                        {
                            if( !string.IsNullOrWhiteSpace( levelName ) )
                            {
                                lev.Name = levelName;

                                IHost iHost = SktDoc.Host;
                                // The level's code is rebuilt from the new name through
                                // GetValidCodeFromName with the host.
                                lev.Code = Dimensioned.GetValidCodeFromName( iHost, levelName );
                            }
                            return RoofImport.ImportRoof( lev.Document, lev, doc, importID, out levelID, out badVars, testMode, out allTotals, SysCore.IsPortalMode );
                        }
                    }
                }
            }

            return RoofImport.ImportRoof( SktDoc, doc, importID, levelName, out levelID, out badVars, testMode, out allTotals, SysCore.IsPortalMode );
        }

        public SktID ImportRoofAsWireframe( ISketchXMLDocument doc, string levelName )
        {
            return RoofImport.ImportRoofAsWireFrame( SktDoc, doc, null /*externalTransform*/, SysCore.IsPortalMode );
        }

        public SktID ImportRoofAsLines( ISketchXMLDocument doc, string levelName )
        {
            return RoofImport.ImportRoofAsLines( SktDoc, doc, levelName, false );
        }

        public uint GetStructureCount()
        {
            return 1;
        }

        /// <summary>
        /// Wraps the Structure with that ID, or returns null when the document has none with it.
        /// </summary>
        public IStructure GetStructureByID( SktID id )
        {
            WrapStructureNew structure = null;
            Structure convStructure = SktDoc.GetByID< Structure >( id );
            if( convStructure != null )
            {
                structure = new WrapStructureNew( convStructure );
            }

            return structure;
        }

        /// <summary>
        /// A one-element list wrapping SktDoc's structure, matching the fixed count
        /// GetStructureCount reports.
        /// </summary>
        public List< IStructure > GetStructures()
        {
            List< IStructure > list = new List< IStructure >();

            var convStruct = SktDoc.GetStructure();
            var structure = new WrapStructureNew( convStruct );

            list.Add( structure );
            return list;
        }

        public uint GetViewList( out string views )
        {
            return SktDoc.GetViewList( out views );
        }

        public void ConvertSectorsToShapes()
        {
            SktDoc.ConvertSectorsToShapes();
        }

        /// <summary>
        /// Refreshes takeoff data level by level: surfaces first, flooring only for the first
        /// level, then material and line item algorithms for every level.
        /// </summary>
        public void UpdateTakeOff()
        {
            IEnumerable< Level > levels = SktDoc.GetAllLevels();

            bool first = true;
            foreach( Level level in levels )
            {
                level.UpdateSurfaces();
                if( first )
                {
                    level.UpdateFlooring( false, false );
                    first = false;
                }

                // to set up the cached materials 
                level.UpdateMaterialAlgorithms( false );
                level.UpdateLinIDsAlgorithms();
            }
        }

        /// <summary>
        /// Updates surfaces and then flooring on the structure's first level alone, with
        /// modifyItems as UpdateFlooring's second argument; no level means nothing happens.
        /// </summary>
        public void UpdateFlooring( bool modifyItems )
        {
            Level levelOne = SktDoc.GetStructure().GetFirstChildOfType<Level>();
            if( levelOne != null )
            {
                levelOne.UpdateSurfaces();
                levelOne.UpdateFlooring( false, modifyItems );
            }
        }

        /// <summary>
        /// Appends the items of one takeoff kind to takeOff and returns true; an empty result or an
        /// unlisted kind returns false and leaves takeOff as it was. Items already in takeOff are
        /// kept.
        /// </summary>
        public bool GetTakeOff( TakeOff type, TakeOffItemCollection takeOff )
        {
            switch( type )
            {
                case TakeOff.FramingWall:
                case TakeOff.FramingFloor:
                case TakeOff.Foundation:
                case TakeOff.Flooring:
                case TakeOff.Deck:
                case TakeOff.Staircase:
                    {
                        // This empty collection is replaced by whichever getter matches type.
                        var items = new TakeOffItemCollection();
                        if( type == TakeOff.FramingWall )
                        {
                            items = SktDoc.GetWallFramerItems();
                        }
                        else if( type == TakeOff.FramingFloor )
                        {
                            items = SktDoc.GetFloorFramerItems();
                        }
                        else if( type == TakeOff.Foundation )
                        {
                            items = SktDoc.GetFoundationItems();
                        }
                        else if( type == TakeOff.Flooring )
                        {
                            items = SktDoc.GetFlooringEstimator().GetTakeOffItems();
                        }
                        else if( type == TakeOff.Deck )
                        {
                            items = SktDoc.GetDeckFramerItems();
                        }
                        else if( type == TakeOff.Staircase )
                        {
                            items = SktDoc.GetStaircaseFramerItems();
                        }
                        if( items.Count == 0 )
                        {
                            return false;
                        }
                        {
                            //copy items into result
                            takeOff.AddRange( items );
                        }
                        break;
                    }

                case TakeOff.FramingRoof:
                    {
                        // Roof framing merges stick and truss items and returns false only when
                        // both are empty.
                        var items = SktDoc.GetStickFramingItems();
                        var items2 = SktDoc.GetTrussFramingItems();
                        if( items.Count == 0 && items2.Count == 0 )
                        {
                            return false;
                        }

                        var allItems = new TakeOffItemCollection();
                        allItems.AddRange( items );
                        allItems.AddRange( items2 );
                        takeOff.AddRange( allItems );
                    }
                    break;

                default:
                    return false;
            }

            return true;
        }

        public void TestingSnapShot( ISnapShot snapShotDoc )
        {
            SktDoc.TestingSnapShot( snapShotDoc );
        }

        public void CreatbrimeRelXMLData( XmlDocument doc, XmlElement parent, bool roofAnnot, bool wireAreas )
        {
            SktDoc.CreatbrimeRelXMLData( doc, parent, roofAnnot, wireAreas );
        }

        /// <summary>
        /// These grouping checks and actions accept every request and change nothing, returning
        /// Status.OK.
        /// </summary>
        public Status IsGroupingNameValid(GroupingElement element)
        {
            return Status.OK;
        }

        public Status CanWeInsertGroupingElement(GroupingElement element)
        {
            return Status.OK;
        }

        public Status InsertGroupingElement(GroupingElement element)
        {
            return Status.OK;
        }

        public Status Group(GroupingElementCollection list, GroupingElement element)
        {
            return Status.OK;
        }

        /// <summary>
        /// Applies the new element to the group with that grouping ID and tells the caller which
        /// tab to refresh: LevelTabNeedsUpdate for a level, DocTabNeedsUpdate for the document.
        /// Fences are refused with ErrorUnknown before any change, and an unknown ID returns OK
        /// with nothing changed.
        /// </summary>
        public Status RenameGroupingElement(GroupingElement newElement)
        {
            Status ret = Status.OK;
            var object1 = SktDoc.GetGroupByGrpID( newElement.ID ); //documents only have one group so this should work
            if( object1 != null )
            {
                if( object1.IsA( TypeID.Fence ) )
                {
                    ret = Status.ErrorUnknown;
                    return ret;
                }

                object1.UpdateSelf( newElement );
                if( object1.IsA( TypeID.Level ) )
                {
                    ret = Status.LevelTabNeedsUpdate;
                }
                else if( object1.IsA( TypeID.Document ) )
                {
                    ret = Status.DocTabNeedsUpdate;
                }
            }
            return ret;
        }

        /// <summary>
        /// Deletes a group through CopyGroupsAndSectors, then updates grouping on its level and
        /// marks the document modified. The document's own grouping ID returns OK without deleting
        /// anything. Only a Group under a Level or a RailingWall is deleted; anything else, or a
        /// failed delete, returns ErrorUnknown.
        /// </summary>
        public Status DeleteGroupingElement(GroupingElement element)
        {
            if( element.ID != (int)SktID.None && element.ID == SktDoc.GrpID )
            {
                return Status.OK;
            }

            var object1 = SktDoc.GetGroupByGrpID( element.ID );//documents only have one group so this should work

            if( object1 == null || !object1.IsA( TypeID.Group ) || ( !object1.Parent.IsA( TypeID.Level ) && !object1.Parent.IsA( TypeID.RailingWall ) ) )
            {
                return Status.ErrorUnknown;
            }

            Level level = object1.GetLevel();

            CopyGroupsAndSectors processor = new CopyGroupsAndSectors( level );
            if( !processor.DeleteGroupCallback( object1.ID ) )
            {
                return Status.ErrorUnknown;
            }

            Property.UpdateAfterSetProperty( SktDoc, level, UpdateType.GROUPING );
            SktDoc.SetModified( true );

            return Status.OK;
        }

        /// <summary>
        /// The parent is set only when the group found has exactly the element's grouping ID;
        /// otherwise false and nothing changes.
        /// </summary>
        public bool UpdateGroupParent(GroupingElement element)
        {
            Group parentGroup = SktDoc.GetGroupByGrpID( element.ID ); //documents only have one group so this should work
            if (parentGroup != null && parentGroup.GrpID == element.ID)
            {
                parentGroup.GroupParentID = element.ParentID;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Given a Grouping element, this will get all child grouping elements of the 
        /// Grouping element with their type.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="objList"></param>
        /// <returns>True if the group was found, false otherwise</returns>
        public bool GetObjectList(GroupingElement element, out Dictionary<string, string> objList)
        {
            // Lists code and abbreviation pairs starting with MAIN mapped to 0. Groups whose
            // MainGroupID is this group come first, then every other group found below it; a code
            // already present keeps its first abbreviation, and dimensioned objects that are not
            // groups are skipped. An unknown ID gives a null list and false.
            Dimensioneds dims = new Dimensioneds();
            Dimensioneds subGroupDims = new Dimensioneds();
            Dimensioned dim;


            Group group = SktDoc.GetGroupByGrpID( element.ID ); //documents only have one group so this should work
            if (group == null)
            {
                objList = null;
                return false;
            }

            group.GetAllDimensioned(dims);

            // 30 is only the initial capacity; the dictionary grows past it as needed.
            objList = new Dictionary<string, string>(30);
            objList.Add("MAIN", "0");
            int i;
            for (i = 0; i < dims.Count; i++)
            {
                dim = dims[i];
                if (dim.IsA(TypeID.Group))
                {
                    if (((Group)dim).MainGroupID == group.ID)
                    {
                        string dummy;
                        if (!objList.TryGetValue(dim.Code, out dummy))
                        {
                            objList.Add(dim.Code, dim.GetAbbrev());
                        }
                    }
                    else
                    {
                        subGroupDims.Add(dim);
                    }
                }
            }
            
            //  to handle fencing groups that are the edges of subrooms - level 3 but not 2
            //  repeated for each subsection of LEVEL2 entries...so may have duplicates (but not with current usage)
            if (subGroupDims.Count > 0)
            {
                for (i = 0; i < subGroupDims.Count; i++)
                {
                    dim = subGroupDims[i];
                    string dummy;
                    if (!objList.TryGetValue(dim.Code, out dummy))
                    {
                        objList.Add(dim.Code, dim.GetAbbrev());
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Only rooms, standard roofs and fences fill element with their dimensions; other groups
        /// and unknown IDs return false and leave element unchanged.
        /// </summary>
        public bool GetDimensions(GroupingElement element)
        {
            bool ret = false;

            Group group = SktDoc.GetGroupByGrpID( element.ID ); //documents only have one group so this should work
            if( group != null )
            {
                if( group.IsA( TypeID.Room ) || group.IsA( TypeID.StdRoof2 ) || group.IsA( TypeID.Fence ) )
                {
                    group.GetDimensions( element );
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// True for roofs of both kinds, staircases and fences; a null element or an unknown group
        /// gives false.
        /// </summary>
        public bool ShouldUseNonCachedVariablesInEstimateItems(GroupingElement element)
        {
            if (element == null)
            {
                return false;
            }

            Group group = SktDoc.GetGroupByGrpID( element.ID ); //documents only have one group so this should work
            return group != null && ( 
                group.IsA(TypeID.StdRoof2) || 
                group.IsA(TypeID.Roof2) || 
                group.IsA(TypeID.Staircase) || 
                group.IsA( TypeID.Fence ) );
        }

        /// <summary>
        /// Fills element's dimensions only for the group kinds
        /// ShouldUseNonCachedVariablesInEstimateItems accepts; that check looks the group up again
        /// by the same ID.
        /// </summary>
        public bool GetAllVariables(GroupingElement element)
        {
            // Sacred32 is not nice and adds 64, while Portal is like add 0
            // for that matter we allow the clients to call this only with items and decks in mind
            bool ret = false;

            var group = SktDoc.GetGroupByGrpID( element.ID ); //documents only have one group so this should work

            if( group != null && ShouldUseNonCachedVariablesInEstimateItems( element ) )
            {
                group.GetDimensions( element );
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Returns the variable's description with unit text built from its definition's unit and
        /// degree; an unknown group or variable gives an empty description and empty units.
        /// </summary>
        public string GetVarDesc( GroupingElement element, string var, out string units )
        {
            var group = SktDoc.GetGroupByGrpID( element.ID ); //documents only have one group so this should work

            if( group != null && group.GetVariableDef( var, out VariableDef varDef ) )
            {
                units = SKT_DIM_FORMAT_NEW.MakeDimUnitStr( unit: varDef.unit, degree: varDef.degree );
                return varDef.desc;
            }

            units = string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Builds an item's default sketch calc from the group's variable candidates. A throwaway
        /// view and a DummyRenderEngine give GetVariableCandidates display params without drawing,
        /// at the origin. No item definition or no group gives the empty string.
        /// </summary>
        public string GetItemDefaultSketchCalc( ISketchTransferItemDoc item, int grpID )
        {
            if( item.ItemDef == null )
            {
                return string.Empty;
            }

            Group group = SktDoc.GetGroupByGrpID( grpID );
            if( group != null )
            {
                View view = new ObjectsManager( group.Manager ).CreateTempObject<View>();
                DisplayParams  dp = new DisplayParams ( 0, view, new DummyRenderEngine() );
                PointD pos = PointD.Origin;

                VariableRefs varRefs = new VariableRefs();
                group.GetVariableCandidates( dp, pos, varRefs, true, true );

                return ScopePrim.GetItemDefaultSketchCalc( item, varRefs );
            }

            return string.Empty;
        }

        /// <summary>
        /// Iterates through groups, materialsketchgroups, and sketch items to determine if item is being used in calcs,
        /// returns dontdoit if permission denied (used in muglas). If no code is tied to the line items,
        /// delete the one that was removed.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public Status LineItemDeleted( ISketchTransferItemDoc item )
        {
            if( item == null )
            {
                return Status.ErrorUnknown;
            }

            // Get material groups
            var parentGroup = SktDoc.GetGroupByGrpID( item.RefGrpID );
            if( parentGroup == null )
            {
                return Status.ErrorUnknown;
            }

            // Material groups hear of the deletion before any calc check, so they are told even
            // when the calc holds no dotted variable.
            foreach( MaterialGroupSketchObject materialGroup in new MaterialGroupSketchObjects( parentGroup.Document.GetMaterialGroupSketchObjects() ) )
            {
                materialGroup.OnLineItemDeleted( item );
            }

            // Check for calcs - excludes some constants.
            if( item.Calc.IndexOf( '.' ) < 0 )
            {
                return Status.OK;
            }

            // From here the calc contains a dot. items are the host's line items for the group;
            // varDims maps the codes of available line-item objects in the same grouping to those
            // objects, and Dictionary.Add throws ArgumentException if two of them share a code.
            Status ret = Status.OK;
            List < ISketchTransferItemDoc > items = new List< ISketchTransferItemDoc >();
            this.SktDoc.Host.GetLinItems( parentGroup.GrpID, items /*result*/, false );

            Dictionary < string, Dimensioned > varDims = new Dictionary < string, Dimensioned >();
            foreach( Dimensioned dim in parentGroup.Document.AllRecursive< Dimensioned >() )
            {
                if( dim.Available && dim.IsLineItem && dim.GetGroup().GrpID == parentGroup.GrpID )
                {
                    varDims.Add( dim.Code, dim );
                }
            }

            // Each identifier of the form NAME.FIELD names a variable object by NAME, upper-cased;
            // identifiers with no dot or with more than one are skipped. Example: the calc
            // BOX1.AREA*2 yields the key BOX1.
            Tokenizer tokenizer = new Tokenizer( item.Calc );

            Tokenizer.TOKEN token = tokenizer.GetNext();
            while( token != Tokenizer.TOKEN.TK_END )
            {
                if( token != Tokenizer.TOKEN.TK_IDENTIFIER )
                {
                    token = tokenizer.GetNext();
                    continue;
                }

                var tokenValues = tokenizer.TokenAsStr.ToUpper().Split( '.' );
                if( tokenValues.Length != 2 )
                {
                    token = tokenizer.GetNext();
                    continue;
                }

                string variableKey = tokenValues[0];

                // noItems turns true when any of the group's line items still mentions the key in
                // its calc; Contains is case-sensitive and the key is upper case. Only when none
                // does, and the key names an object in varDims, is that object deleted.
                bool noItems = false;
                foreach( ISketchTransferItemDoc tpItem in items )
                {
                    if( tpItem.Calc.Contains( variableKey ) )
                    {
                        noItems = true;
                        break;
                    }
                }

                if( !noItems && varDims.TryGetValue( variableKey, out var varDim ) )
                {
                    // Avoid an Accept call to create a transaction, simple Deleting the  item works better.
                    uint editPropID = 0;
                    // Deleting through Copy fills editPropID, which chooses the kind of update run
                    // afterwards.
                    Copy copy = new Copy( varDim );
                    if( copy.Delete( ref editPropID ) )
                    {
                        ret = Status.VarsChanged;

                        List < View > views = new List< View >();

                        // The update runs on the level of the first view GetViews returns for
                        // argument 2; with no view or no such level, the object stays deleted
                        // without it. Each deletion sets the result to VarsChanged.
                        this.SktDoc.GetViews( views, 2 );
                        if( views.Count > 0 )
                        {
                            Level lev = this.SktDoc.GetByID< Level >( views[0].LevelID );
                            if( lev != null )
                            {
                                Property.UpdateAfterSetProperty( this.SktDoc, lev, editPropID );
                            }
                        }
                    }
                }

                token = tokenizer.GetNext();
            }

            return ret;
        }

        public void ChangeLinID( uint grpID, uint oldLinID, uint newLinID )
        {
            // Do nothing for now.
        }

        public void FinishedDeletingItems()
        {
            // Do nothing for now.
        }

        /// <summary>
        /// Calls FinishedDeletingItems only when the host has no item modification in progress,
        /// then reports true in every case.
        /// </summary>
        public bool DeletbrimeRelItem( uint grpID, uint itemID )
        {
            if( !this.SktDoc.Host.ItemModificationInProgress )
            {
                FinishedDeletingItems();
            }

            return true;
        }

        public void FinishedDeletingItems( nint parentWin )
        {
            FinishedDeletingItems();
        }

        /// <summary>
        /// SW and LW are refused by exact, case-sensitive match with value 0; other names are read
        /// from the group with that ID. An unknown group or a failed read returns ErrorUnknown.
        /// </summary>
        public Status GetVariable( uint groupID, ISketchTransferItemDoc item, string name, out double value )
        {
            // got the SW and LW var fromo the application, just return invalid object for those.
            value = 0.0;
            if( name.Equals( "SW" ) || name.Equals( "LW" ) )
            {
                return Status.ErrorUnknown;
            }

            Group group = SktDoc.GetGroupByGrpID( (int)groupID );
            if( group == null )
            {
                return Status.ErrorUnknown;
            }

            Status ret = Status.ErrorUnknown;
            if( group.GetVariable( name, out value, item, false ) )
            {
                ret = Status.OK;
            }

            return ret;
        }

        /// <summary>
        /// Copies each top-level group's filtered state from the host: every group fills a grouping
        /// element, the host completes it through ExtractElement, and IsFiltered is taken only when
        /// that returns OK.
        /// </summary>
        public void InitializeGroupFilter()
        {
            IHost iHost = SktDoc.Host;

            foreach( Level level in SktDoc.GetAllLevels() )
            {
                foreach( Group group in level.ChildrenOfType<Group>() )
                {
                    GroupingElement element = new GroupingElement();
                    group.InitializeGrpElem( element );

                    if( iHost.ExtractElement( ref element ) == Status.OK )
                    {
                        group.IsFiltered = element.IsFiltered;
                    }
                }
            }
        }

        /// <summary>
        /// Hands the changed grouping IDs to GroupFilterProcessor, which runs over the whole
        /// document.
        /// </summary>
        public void GroupFilterModified( List< int > grpIDs )
        {
            var groupFilterProcessor = new GroupFilterProcessor( grpIDs );
            groupFilterProcessor.Process( SktDoc );
        }

        /// <summary>
        /// Decides whether the group childID may be placed under parentID. Fences never may, and an
        /// unknown child is refused. When the child has a container, it is allowed if the host
        /// already lists parentID as its parent; otherwise the rule depends on sketchParent.
        /// Without a container, parentID must lie on the child's grouping path.
        /// </summary>
        public bool AllowGroupUnder( uint parentID, uint childID, bool sketchParent )
        {
            bool ret = false;
            IHost iHost = SktDoc.Host;

            Group childGroup = SktDoc.GetGroupByGrpID( (int)childID );
            if( childGroup != null )
            {
                if( childGroup.IsA(TypeID.Fence))
                {
                    return false;
                }

                Group doc1;

                // Staircases are judged by their level, every other group by its direct parent.
                if( childGroup.IsA( TypeID.Staircase ) )
                {
                    doc1 = childGroup.GetLevel();
                }
                else
                {
                    doc1 = (Group)childGroup.Parent;
                }

                if( doc1 != null )
                {
                    GroupingElement element = new GroupingElement( (int)childID );
                    // The host fills the element for the child, so ParentID is the parent the host
                    // holds now.
                    iHost.ExtractElement( ref element );
                    // to keep the some things tidy, do not list parent 
                    ret = element != null && element.ParentID == (int)parentID;

                    // this may take a performance hit on large jobs
                    if( !ret )
                    {
                        if( !sketchParent )
                        {
                            // For a parent outside the sketch: allowed when the host has no sketch
                            // grouping parent for parentID, or when parentID's grouping path
                            // contains the child's container.
                            List< int > ls = Sketch.Busi.Group.GetGrpPath( (int)parentID, iHost );

                            return !iHost.HasSketchGroupingParent( parentID ) || ls.Contains( doc1.GrpID );
                        }
                        else
                        {
                            // For a sketch parent, allowed pairs are a document over a structure
                            // container or structure child in that same document, a structure over
                            // a level in that structure, and a level over a non-level child whose
                            // GetLevel is the same. The last case needs IsRoom false, which with
                            // the document excluded leaves only a Level parent. Example: level A
                            // may take a group on level A, not one on level B.
                            Group doc2 = SktDoc.GetGroupByGrpID( (int)parentID );
                            if( doc2 != null )
                            {
                                if( doc2.IsA( TypeID.Document ) && doc1.IsA( TypeID.Structure ) )
                                {
                                    Document doc3 = doc1.Document;
                                    ret = doc2.ID == doc3.ID;
                                }
                                else if( doc2.IsA( TypeID.Document ) && childGroup.IsA( TypeID.Structure ) )
                                {
                                    Document doc3 = childGroup.Document;
                                    ret = doc2.ID == doc3.ID;
                                }
                                else if( doc2.IsA( TypeID.Structure ) && childGroup.IsA( TypeID.Level ) )
                                {
                                    Structure doc3 = childGroup.GetStructure();
                                    ret = doc2.ID == doc3.ID;
                                }
                                // Room items of a level level should be allowed as a child of walls (simplest example - Levels)
                                else if( !this.IsRoom( parentID ) && !childGroup.IsA( TypeID.Level ) &&
                                    !doc2.IsA( TypeID.Document ) && !doc2.IsA( TypeID.Structure ) )
                                {
                                    Level level2 = doc2.GetLevel();
                                    Level level3 = childGroup.GetLevel();
                                    ret = level2.ID == level3.ID;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No container: the child's grouping path from the host must contain parentID.
                    var ls = Sketch.Busi.Group.GetGrpPath( (int)childID, iHost );
                    ret = ls.Contains( (int)parentID );
                }
            }

            return ret;
        }

        /// <summary>
        /// Every group other than a level or a document counts as a room, and so does an unknown
        /// grouping ID.
        /// </summary>
        public bool IsRoom( uint grpID )
        {
            bool ret;
            Group group = SktDoc.GetGroupByGrpID( (int)grpID ); //documents only have one group so this should work
            if( group != null )
                ret = (!group.IsA(TypeID.Level) && !group.IsA(TypeID.Document));
            else
                ret = true;

            return ret;
        }

        /// <summary>
        /// Groups may change type unless they are levels, Roof2 roofs or staircases; unknown IDs
        /// may not.
        /// </summary>
        public bool AllowTypeChange( uint grpID )
        {
            bool ret = false;
            Group group = SktDoc.GetGroupByGrpID( (int)grpID );
            if (group != null) 
            {
                ret = true;
                if (group.IsA(TypeID.Level) || group.IsA(TypeID.Roof2) || group.IsA(TypeID.Staircase)) 
                {
                    ret = false;
                }
            }
            return ret;
        }

        public bool GetSketchObjectName( uint grpID, out string name )
        {
            Group group = SktDoc.GetGroupByGrpID( (int)grpID ); //documents only have one group so this should work
            if( group == null )
            {
                name = "";
                return false;
            }

            name = group.PersistName;
            return true;
        }

        /// <summary>
        /// An unknown grouping ID gives -1 and false; the type checks below build on this.
        /// </summary>
        public bool GetSketchObjectType( uint grpID, out int typeID )
        {
            Group group = SktDoc.GetGroupByGrpID( (int)grpID ); //documents only have one group so this should work
            if( group == null )
            {
                typeID = -1;
                return false;
            }

            typeID = (int)group.SketchType;
            return true;
        }

        /// <summary>
        /// Collects the roof type of a Roof2 group and of its Roof2 subgroups, the group's own
        /// first and without repeats. roofTypes is always a new list, left empty for other groups,
        /// and the method returns false in every case.
        /// </summary>
        public bool GetSketchObjectRoofTypes( uint grpID, out List< RoofType > roofTypes )
        {
            roofTypes = new List< RoofType >();
            Group group = SktDoc.GetGroupByGrpID( (int)grpID ); //documents only have one group so this should work
            if( group != null )
            {
                if( group.IsA(TypeID.Roof2))
                {
                    Roof2 sketchRoof = (Roof2)group;
                    roofTypes.Add( sketchRoof.RoofType );
                    Groups soubGroups = new Groups();
                    group.GetSubGroups( soubGroups );
                    foreach(Group subgroup in soubGroups )
                    {
                        if(subgroup.IsA(TypeID.Roof2))
                        {
                            Roof2 sketchSubRoof = (Roof2)subgroup;
                            if( !roofTypes.Contains( sketchSubRoof.RoofType ) )
                            {
                                roofTypes.Add( sketchSubRoof.RoofType );
                            }
                        }
                    }
                }
            }
            // Not used
            return false;
        }

        /// <summary>
        /// These checks go through GetSketchObjectType, so an unknown grouping ID is never a
        /// staircase, a level or a roof.
        /// </summary>
        public bool IsSketchStaircaseType( uint grpID )
        {
            int type;
            if ( GetSketchObjectType( grpID, out type ) ) 
            {
                if ( type == (int)TypeID.Staircase ) 
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsLevelOrRoof( uint grpID )
        {
            int type;
            if( GetSketchObjectType( grpID, out type ) )
            {
                if( type == (int)TypeID.Level ||
                    type == (int)TypeID.StdRoof2 ||
                    type == (int)TypeID.Roof2 )
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsLevel( uint grpID )
        {
            int type;
            if( GetSketchObjectType( grpID, out type ) )
            {
                if( type == (int)TypeID.Level )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Levels, documents, structures and fences cannot be deleted; anything else can, unknown
        /// IDs included.
        /// </summary>
        public bool IsDeleteable( uint grpID )
        {
            int type;
            if( GetSketchObjectType( grpID, out type ) )
            {
                if( type == (int)TypeID.Level ||
                    type == (int)TypeID.Document ||
                    type == (int)TypeID.Structure ||
                    type == (int)TypeID.Fence
                    )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Repoints every annotation rect, on every level, whose underlay image ID is oldId to
        /// newId.
        /// </summary>
        public void UnderlayImageModified( SktID oldId, SktID newId )
        {
            foreach( Level level in SktDoc.GetAllLevels() )
            {
                
                foreach( AnnoRectNew anno in level.GetAnnoRectNews() )
                {
                    if( anno.HasUnderLayImage && anno.UnderLayImageID == oldId )
                    {
                        anno.UnderLayImageID = newId;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes annotation rects whose underlay came from any listed provider, one level at a
        /// time; IDs are gathered during the loop and deleted after it. A null or empty provider
        /// list does nothing.
        /// </summary>
        public void DeleteUnderlayImageByProvider( List< string > providerIDs )
        {
            if( providerIDs == null || providerIDs.Count == 0 )
            {
                return;
            }

            foreach( Level level in SktDoc.GetAllLevels() )
            {
                var deleteUnderlayList = new SktIDs( new SktID[] { } );
                
                foreach( AnnoRectNew anno in level.GetAnnoRectNews() )
                {
                    if( anno.HasUnderLayImage && providerIDs.Contains( anno.UnderlayImgProviderID ) )
                    {
                        deleteUnderlayList.Add( anno.ID );
                    }
                }

                level.DeleteByIDs( deleteUnderlayList );
            }
        }

        /// <summary>
        /// Moves photos from one image type index to another. newIdx 0 deletes the matching photos
        /// instead; any other newIdx needs a type code from the host, and an unknown index changes
        /// nothing. Each level touches only its first photo with Lk equal to oldIdx. Example:
        /// oldIdx 3 and newIdx 5 give each level's first type-3 photo the host's code and Lk 5.
        /// </summary>
        public void ImageModified( int oldIdx, int newIdx )
        {
            var code = "";
            var photoList = new PhotoList();

            bool deleteWoHost;
            if( newIdx == 0 )
            {
                deleteWoHost = true;
            }
            else
            {
                deleteWoHost = false;

                // look up a name with the newIdx.
                if( !SktDoc.Host.GetImageTypeByID( newIdx, out code ) )
                {
                    return;
                }
            }

            // Deletions from all levels are gathered here and done in one call on the document
            // after the loop.
            SktIDs deleteList = new SktIDs( new SktID[] { } );

            foreach( Level level in SktDoc.GetAllLevels() )
            {
                PhotoList lvlPhotos = new PhotoList(level.GetPhotos());
                foreach( Photo photo in lvlPhotos )
                {
                    if( photo.Lk == oldIdx )
                    {
                        if( deleteWoHost )
                        {
                            deleteList.Add( photo.ID );
                            break;                            
                        }

                        photo.PhotoCode = code;
                        photo.Lk = (uint) newIdx;
                        break;
                    }
                }
            }

            this.SktDoc.DeleteByIDs( deleteList );
        }

        //Update images when a change is made
        public void UpdateImages( string name, uint localKey )
        {
            // Only when the host knows localKey as an image type: each level's first photo with
            // that key takes name as its code.
            if (SktDoc.Host.GetImageTypeByID((int)localKey, out _)) 
            {
                foreach (Level level in SktDoc.GetAllLevels())
                {
                    PhotoList lvlPhotos = new PhotoList(level.GetPhotos());
                    foreach (Photo photo in lvlPhotos)
                    {
                        if (photo.Lk == localKey)
                        {
                            photo.PhotoCode = name;
                            break;
                        }
                    }
                }
            }
        }

        public void UpdateGroupingBecauseHasConverted()
        {
            // Regrouping over the whole document with no set of modified IDs.
            var updateGroupingProcessor = new UpdateGroupingProcessor( null /*modifiedSktIDs*/ );
            updateGroupingProcessor.Process( SktDoc );
        }

        public void UpdateGroupingForMerge()
        {
            SktDoc.UpdateGroupingFromMerge();
        }

        /// <summary>
        /// Backing field of HasConverted; it starts false in every constructor, in the copy
        /// constructor by default.
        /// </summary>
        bool hasConverted;

        public bool HasConverted
        {
            get
            {
                return this.hasConverted;
            }
            private set
            {
                this.hasConverted = value;
            }
        }

        /// <summary>
        /// Renders one group, by grouping ID and subroom number, to bitmap bytes with the 2D
        /// engine; null without a print module. The last PrintRoom argument is true here and false
        /// in GetSketchGroupingPDF.
        /// </summary>
        public byte[] GetSketchGroupingImage(SketchRect rect, int grpID, int subroomNum, uint displayFlags)
        {
            Rect wxRect = new Rect( rect );
            byte[] image = null;
            IPrint iPrint = Hook.GetPrinter();
            if (iPrint != null)
            {
                RenderBase2d rendEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_2D );
                rendEngine.Start( wxRect );
                iPrint.PrintRoom( SktDoc, rendEngine, wxRect, grpID, subroomNum, displayFlags, 1.0, true );
                image = rendEngine.GetRenderOutput( RenderBase2d.RenderOutputType.Bmp ) as byte[];
            }

            return image;
        }

        /// <summary>
        /// Same drawing as GetSketchGroupingImage, through the RENDER_2D_WIN engine (GetEngine's
        /// second argument true), returned as the engine's UIElement output.
        /// </summary>
        public object GetSketchGroupingImageUIElement( SketchRect rect, int grpID, int subroomNum, uint displayFlags )
        {
            Rect wxRect = new Rect( rect );
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d rendEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_2D_WIN, true );
                rendEngine.Start( wxRect );
                iPrint.PrintRoom( SktDoc, rendEngine, wxRect, grpID, subroomNum, displayFlags, 1.0, true );

                return rendEngine.GetRenderOutput( RenderBase2d.RenderOutputType.UIElement );
            }

            return null;
        }

        /// <summary>
        /// Draws the group into the caller's PDF content objects; both go to Start, and nothing is
        /// returned or finished here.
        /// </summary>
        public void GetSketchGroupingPDF( SketchRect rect, int grpID, int subroomNum, uint displayFlags, object directContent, object directContentUnder )
        {
            Rect wxRect = new Rect( rect );
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d rendEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
                rendEngine.Start( directContent, directContentUnder );
                iPrint.PrintRoom( SktDoc, rendEngine, wxRect, grpID, subroomNum, displayFlags, 1.0, false );
            }
        }

        /// <summary>
        /// Prints a saved view into PDF content: camera views through PrintView3DPDF, others
        /// through the PDF engine and PrintView2D. forScreen is on when displayFlags has
        /// DF_SHOWALL_MEASUREMENTS. A missing print module or view does nothing.
        /// </summary>
        public void GetViewPrintPDF( SketchRect rect, SktID viewID, uint displayFlags, object directContent, object directContentUnder )
        {
            Rect wxRect = new Rect( rect );

            bool forScreen = SktMath.IsFlagOn( displayFlags, (uint)DisplayFlags.DF_SHOWALL_MEASUREMENTS );

            IPrint iPrint = Hook.GetPrinter();
            if( iPrint == null )
                return;

            View view = SktDoc.GetView( viewID );

            if( view == null )
                return;

            if( view.Type == View.ViewType.Camera )
            {
                // The second argument is true for hosts that are not of the online type.
                iPrint.PrintView3DPDF( SktDoc, !SktDoc.Host.IsOnlineType, wxRect, view, forScreen, 1.0, directContent, directContentUnder );
                return;
            }

            RenderBase2d rendEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
            rendEngine.Start( directContent, directContentUnder );
            iPrint.PrintView2D( SktDoc, rendEngine, wxRect, viewID, forScreen, 1.0 );
        }

        public void AddImageToPDF( object directContent, object directContentUnder, byte[] image, float x1, float y1, float x2, float y2, float parentBounds_Width, float parentBounds_Height )
        {
            IPrint iPrint = Hook.GetPrinter();
            if (iPrint != null)
            {
                iPrint.AddImageToPDF( directContent, directContentUnder, image, x1, y1, x2, y2, parentBounds_Width, parentBounds_Height );
            }
        }

        /// <summary>
        /// Bitmap counterpart of GetViewPrintPDF: null without a print module or view; camera views
        /// return PrintView3D's bytes, other views a 2D render read back as Bmp.
        /// </summary>
        public byte[] GetViewPrintImage( SketchRect rect, SktID viewID, uint displayFlags )
        {
            Rect wxRect = new Rect( rect );

            byte[] image = null;

            bool forScreen = SktMath.IsFlagOn( displayFlags, (uint)DisplayFlags.DF_SHOWALL_MEASUREMENTS );

            IPrint iPrint = Hook.GetPrinter();
            if( iPrint == null )
                return image;

            View view = SktDoc.GetView( viewID );

            if( view == null )
                return image;

            if( view.Type == View.ViewType.Camera )
            {
                image = iPrint.PrintView3D( SktDoc, !SktDoc.Host.IsOnlineType, wxRect, view, forScreen, 1.0 );
                return image;
            }

            RenderBase2d renderEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_2D );

            renderEngine.Start( wxRect );
            iPrint.PrintView2D( SktDoc, renderEngine, wxRect, viewID, forScreen, 1.0 );

            image = renderEngine.GetRenderOutput( RenderBase2d.RenderOutputType.Bmp ) as byte[];

            return image;
        }

        /// <summary>
        /// Renders one symbol as bitmap bytes: loads a default-object document for symbolID with
        /// DocLoader, takes the first Sector in its paste container, hides its label, and prints
        /// its level through a copy of SktDoc's default print view. Null when loading fails.
        /// </summary>
        public byte[] GetSymbolPrintImage( SketchRect rect, int symbolID )
        {
            Document symDoc = DocLoader.LoadDefaultObject( 60116u, SktDoc, symbolID, -1 );
            if( symDoc == null )
                return null;

            Base blk = symDoc.GetByID< Base >( symDoc.GetPasteInfo().ContainerID );
            var sector = blk.GetFirstChildOfType< Sector >();
            sector.SymbolID = symbolID;

            // these are hidden by preference.ShowSymbolLabels=False
            sector.ShowLabel = false;

            // The copy gets new IDs and moves under the symbol document; its display flags, with
            // VIEW_UNSET cleared, are passed to the print call.
            var view = SktDoc.GetDefaultLevelPrintView().CloneWithNewIDs<View>(null);
            view.SetDisplayFlag( (uint)DisplayFlags.VIEW_UNSET, false );
            view.MoveUnder( symDoc );

            return GetLevelPrintImage( rect, symDoc, sector.GetLevel().ID, view.DisplayFlagsValue, false /*forReport*/, RenderBase2d.RenderOutputType.Bmp);
        }

        /// <summary>
        /// Same as the next overload with types null.
        /// </summary>
        public void PrintLevelToDisplay( Document pDoc, RenderBase2d engine, Rect clipRect, SktID levelID, uint displayFlags, double scale, double printScale, bool multiPage, out uint pageCount, uint pageNum, bool aciMode, LevelPrintData pLevData, ref XDocument scopeData, bool forReport )
        {
            PrintLevelToDisplay( pDoc, engine, clipRect, levelID, displayFlags, scale, printScale, multiPage, out pageCount, pageNum, aciMode, pLevData, ref scopeData, forReport, null );
        }

        /// <summary>
        /// Same as the full overload with sketchObjects null.
        /// </summary>
        public void PrintLevelToDisplay( Document pDoc, RenderBase2d engine, Rect clipRect, SktID levelID, uint displayFlags, double scale, double printScale, bool multiPage, out uint pageCount, uint pageNum, bool aciMode, LevelPrintData pLevData, ref XDocument scopeData, bool forReport, TypeIDs types)
        {
            PrintLevelToDisplay( pDoc, engine, clipRect, levelID, displayFlags, scale, printScale, multiPage, out pageCount, pageNum, aciMode, pLevData, ref scopeData, forReport, types, null );
        }

        /// <summary>
        /// The drawing is the print module's (IPrint, as Hook.GetPrinter gives it); with no print module
        /// nothing is drawn and the page count is 0.
        /// </summary>
        public void PrintLevelToDisplay( Document pDoc, RenderBase2d engine, Rect clipRect, SktID levelID, uint displayFlags, double scale, double printScale, bool multiPage, out uint pageCount, uint pageNum, bool aciMode, LevelPrintData pLevData, ref XDocument scopeData, bool forReport, TypeIDs types, SktIDs sketchObjects )
        {
            pageCount = 0;
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
                iPrint.PrintLevelToDisplay( pDoc, engine, clipRect, levelID, displayFlags, scale, printScale, multiPage, out pageCount, pageNum, aciMode, pLevData, ref scopeData, forReport, types, sketchObjects );
        }

        /// <summary>
        /// Sets a print view's font, DPI and projection and returns the page count. The base font
        /// is the normal font size times scale, rounded. Without a printScale (0 or less) the view
        /// zooms to the whole cube and the count stays 0; with one, the cube is measured in pixels
        /// at that scale, and a multi-page print that overflows the clip rect becomes a grid of
        /// pages with the 1-based pageNum choosing the tile.
        /// </summary>
        private static uint SetPrintScale( DisplayParams dp, int dpiX, int dpiY, in BoundingCube bc, Rect clipRect, double scale, double printScale, bool multiPage, uint pageNum )
        {
            uint adjustedPageCount = 0;

            var fnt = scale * dp.view.GetFontPoints( SKT_FONT_SIZE.SKT_NORMAL_FONT, false );
            dp.view.BaseFontPoints = SktMath.RoundDoubleToInt( fnt );
            dp.view.PixelsPerInchX = (uint)dpiX;
            dp.view.PixelsPerInchY = (uint)dpiY;

            bool printScaleUsed = printScale > 0;
            if( printScaleUsed )
            {
                dp.view.PrintScale = printScale;
            }

            dp.view.SetViewPort( clipRect, printScaleUsed );

            if( !printScaleUsed )
            {
                dp.view.SetProj( bc );
                dp.view.ZoomTo( bc, false, true );
            }
            else
            {
                dp.view.SetProjCenter( bc.CenterPoint );

                bool recenter = false;
                double deltaY = bc.DeltaY;
                double deltaX = bc.DeltaX;
                // Both pixel sizes are computed with dpiX, the height too.
                int pixelsHeight = SysCore.SKUToPixels( deltaY, dpiX, printScale );
                int pixelsWidth = SysCore.SKUToPixels( deltaX, dpiX, printScale );

                // multi page is only in effect when using printScale
                if( multiPage && ( pixelsHeight > clipRect.Height || pixelsWidth > clipRect.Width ) )
                {
                    // a page can only hold a fixed amount of sketch unit, the size of the clip rect.
                    // The image size can be larger than the clip rect, so multi pages could be needed.
                    // when multi page is supported, assume we begin our print with page 1, 
                    // if there are multiple pages we will print pages 2, 3, etc.

                    // figure out number of pages for each dimension.
                    int numPagesWidth = ( pixelsWidth / (int)clipRect.Width ) + 1;
                    // Example: a clip of 800 by 600 and an image of 2000 by 500 pixels give
                    // 2000/800+1 = 3 pages across and 500/600+1 = 1 down, 3 pages in all.
                    int numPagesHeight = ( pixelsHeight / (int)clipRect.Height ) + 1;

                    adjustedPageCount = (uint)( numPagesWidth * numPagesHeight );

                    // particular page for the image to print and display.
                    uint curPageIndex = ( pageNum - 1 );

                    // Pages run left to right, then down: pageRowIndex is the tile's place across
                    // and pageColIndex its place down. Example with 3 across: pageNum 5 is index
                    // 4, so across 1 and down 1.
                    int pageRowIndex = (int)curPageIndex % numPagesWidth;
                    int pageColIndex = (int)curPageIndex / numPagesWidth;

                    // map between the pixel size of a page and a sketch unit.
                    double skuPerPageWidth = SysCore.PixelsToSKU( (int)clipRect.Width, dpiX, printScale );
                    double skuPerPageHeight = SysCore.PixelsToSKU( (int)clipRect.Height, dpiX, printScale );

                    // the whole 3d image size, that is sketch unit size of the whole pages.
                    int printSkuWidth = (int)( skuPerPageWidth * numPagesWidth );
                    int printSkuHeight = (int)( skuPerPageHeight * numPagesHeight );

                    // Offset of this tile from the cube's low X and high Y, less half the grid's
                    // surplus over the cube, which centres the cube across all pages. Example: 3
                    // pages of 1000 units over a 2500-wide cube leave a surplus of 500, so tile 0
                    // starts 250 units left of LoX.
                    int displayedSkuWidth = (int)( skuPerPageWidth * pageRowIndex - ( printSkuWidth - deltaX ) / 2.0 );
                    int displayedSkuHeight = (int)( skuPerPageHeight * pageColIndex - ( printSkuHeight - deltaY ) / 2.0 );

                    // Setup the projection using the correct feet and inches range for this particular sub-image being printed.
                    dp.view.SetProjTopLeft( bc.HiY - displayedSkuHeight, bc.LoX + displayedSkuWidth );
                }
                else
                {
                    // A single page is centred on the cube, and SetZoom gets false as its second
                    // argument; tiles keep the top-left set above and pass true.
                    adjustedPageCount = 1;
                    recenter = true;
                }

                // initially we center to get the projection, then we recenter based on which section is printed
                if (recenter)
                    dp.view.SetProjCenter( bc.CenterPoint );
                dp.view.SetZoom( 1, !recenter );

            }

            return adjustedPageCount;
        }

        /// <summary>
        /// Adds one Root element to scopeData listing every room and every roof face of the level:
        /// grouping ID and name, label, label position in engine pixels, and each variable
        /// candidate with its value. scopeData is created when null; it must not already hold a
        /// root element, as an XDocument takes only one.
        /// </summary>
        public void UpdateScopeLabelText( DisplayParams dp, RenderBase2d prtEngine, Level pLevel, ref XDocument scopeData )
        {
            if (scopeData == null)
            {
                scopeData = new XDocument();
            }

            var root = new XElement( "Root" );


            // write out Room data
            foreach( Room room in pLevel.GetRooms( true ) )
            {
                PointD labelSU = room.GetAutoLabelPosition();
                // Project turns the label position from sketch units into the engine's pixel
                // coordinates.
                PointD labelPixel = prtEngine.Project( labelSU );

                var vars = new XElement( "Vars" );

                var varRefs = new VariableRefs();
                room.GetVariableCandidates( dp, labelSU, varRefs, false /*inRenderer*/, false /*applyFilter*/ );

                foreach( var varRef in varRefs )
                {
                    this.AddVarToList( vars, room, varRef );
                }

                root.Add( new XElement( "Room",
                    new XElement( "GroupID", room.GetGroup().GrpID.ToString() ),
                    new XElement( "GroupName", room.GetGroup().Name ),
                    new XElement( "Type", "Room" ),
                    new XElement( "Name", room.GetLabel().Text ),
                    new XElement( "X", labelPixel.X.ToString() ),
                    new XElement( "Y", labelPixel.Y.ToString() ),
                    new XElement( vars )) );
            }

            // write out Roof data
            foreach( StdRoof2 roof in pLevel.ChildrenOfType< StdRoof2 >() )
            {
                var varRefs = new VariableRefs();
                foreach( Roof2.Face face in roof.GetFaces() )
                {
                    PointD labelSU = face.labelPos;
                    PointD labelPixel = prtEngine.Project( labelSU );

                    var vars = new XElement( "Vars" );

                    // varRefs is shared by all faces of a roof, so it is emptied before each face
                    // fills it.
                    varRefs.Clear();
                    roof.GetVariableCandidates( dp, labelSU, varRefs, false /*inRenderer*/, false /*applyFilter*/ );

                    foreach( var varRef in varRefs )
                    {
                        this.AddVarToList( vars, roof, varRef );
                    }

                    root.Add( new XElement( "Face",
                        new XElement( "GroupID", roof.GetGroup().GrpID.ToString() ),
                        new XElement( "GroupName", roof.GetGroup().Name ),
                        new XElement( "Type", "Face" ),
                        new XElement( "Name", "F" + face.GetFaceSharedID().ConvertToString() ),                        
                        new XElement( "X", labelPixel.X.ToString() ),
                        new XElement( "Y", labelPixel.Y.ToString() ),
                        new XElement( vars ) ) );
                }
            }

            scopeData.Add(root);
        }

        /// <summary>
        /// Outlines each room's area polygons in gray dashes and letters them at their centres in
        /// drawing order: A to Z, then A1 to Z1, A2 and so on. Only the first DisplayCount polygons
        /// of each room are drawn. The line style is restored at the end; font, width and pen
        /// colour stay as set here.
        /// </summary>
        private static void DrawLevelData( DisplayParams dp, LevelPrintData pLevData )
        {
            RenderLineStyle prev = dp.engine.GetLineStyle();

            string fontName = "Arial";

            dp.engine.SetFont( fontName, dp.view.GetFontPoints( SKT_FONT_SIZE.SKT_NORMAL_FONT, false ), RenderFontStyle.REGULAR, 0 );
            dp.engine.SetLineWidth( 0.25 );
            dp.engine.SetLineStyle( RenderLineStyle.RLS_DASH );
            dp.engine.SetPenColor( SysCore.STDCOLOR_GRAY );

            int count = 0;
            int numRooms = pLevData.Rooms.Count;

            for( int roomIdx = 0; roomIdx < numRooms; roomIdx++ )
            {
                RoomPrintData rd = pLevData.Rooms[roomIdx];
                int numRoomAreaPolys = rd.DisplayCount;
                for( int sectIdx = 0; sectIdx < numRoomAreaPolys; sectIdx++ )
                {
                    Polygon poly = rd.AreaPolys[sectIdx];
                    dp.engine.Polygon( poly, RenderFillType.RFT_NONE );

                    // Example: count 0 gives A, 25 gives Z, 26 gives A1, 53 gives B2.
                    string label = Char.ToString( (char)( ( count % 26 ) + 65 ) );
                    if( count >= 26 )
                    {
                        int setNum = count / 26;
                        label = string.Format( "{0}{1}", label, setNum );

                    }

                    PointD ptCenter = poly.GetCenterPoint();

                    dp.engine.Text( label, ptCenter, out double width, out double height, SK_TEXT_JUSTIFY.SK_TEXT_CENTER );
                    count++;
                }
            }

            dp.engine.SetLineStyle( prev );
        }

        /// <summary>
        /// Appends a Var element named by the variable, with a VarValue child holding the value
        /// GetVariable writes out for the object, whether or not the read succeeded.
        /// </summary>
        public void AddVarToList( XElement ele, Dimensioned dim, VariableRef varRef )
        {
            var varEle = new XElement( "Var", varRef.var );
            dim.GetVariable( varRef.var, out double varVal, null, false );

            var varValEle = new XElement( "VarValue", varVal );

            varEle.Add( varValEle );
            ele.Add( varEle );
        }

        /// <summary>
        /// The level drawn as a UI element, as GetSketchGroupingImageUIElement draws a group: the
        /// windows 2D engine and PrintLevelToDisplay as in GetLevelPrintImage. Named by
        /// AppDocument; no version held it. forPITab is taken for the interface's signature; no
        /// version says what it changes, so it changes nothing here.
        /// </summary>
        public object GetLevelPrintImageUIElement( SketchRect rect, SktID levelID, uint displayFlags, bool forReport, bool forPITab )
        {
            Rect wxRect = new Rect( rect );
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d rendEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_2D_WIN, true );
                rendEngine.Start( wxRect );
                XDocument scopeData = new XDocument();
                iPrint.PrintLevelToDisplay( SktDoc, rendEngine, wxRect, levelID, displayFlags, 1.0, 0.0, false, out uint pageCount, 1, false, null, ref scopeData, forReport );

                return rendEngine.GetRenderOutput( RenderBase2d.RenderOutputType.UIElement );
            }

            return null;
        }

        public byte[] GetLevelPrintImage(SketchRect rect, SktID levelID, uint displayFlags, bool forReport)
        {
            return GetLevelPrintImage( rect, this.SktDoc, levelID, displayFlags, forReport, RenderBase2d.RenderOutputType.Bmp );
        }

        /// <summary>
        /// Renders the level at levelIndex, in GetAllLevels order, through the caller's engine as
        /// PNG bytes at 800 by 800 with the default print view's flags, inside a Begin and
        /// EndImageContext pair. An index at or past the level count returns null with an empty
        /// filename; otherwise filename is built from the level ID.
        /// </summary>
        public byte[] GetLevelPrintImage( int levelIndex, out string filename, object engine )
        {
            RenderBase2d renderEngine = engine as RenderBase2d;
            filename = string.Empty;
            var rect = new SketchRect( 0, 0, 800, 800 );
            var levels = SktDoc.GetAllLevels().ToList();
            if( levelIndex >= levels.Count )
                return null;
            Level level = levels[levelIndex];
            var levelId = level.ID;
            filename = "SketchImage" + levelId.ToString() + ".jpg";

            var displayFlags = SktDoc.GetDefaultLevelPrintView().DisplayFlagsValue;

            renderEngine.BeginImageContext( rect.Height, rect.Width );
            Rect wxRect = new Rect( rect );
            XDocument scopeData = new XDocument();
            this.PrintLevelToDisplay( this.SktDoc, renderEngine, wxRect, level.ID, displayFlags, 1.0, 0.0, false, out uint pageCount, 1, false, null, ref scopeData, false /*forReport*/ );
            byte[] image = renderEngine.GetRenderOutput( RenderBase2d.RenderOutputType.Png ) as byte[];
            renderEngine.EndImageContext();
            return image;
        }

        /// <summary>
        /// As above at 800 by 600, but through the static renderer with its own hook and engine.
        /// </summary>
        public byte[] GetLevelPrintImage( int levelIndex, out string filename )
        {
            filename = string.Empty;
            var rect = new SketchRect( 0, 0, 800, 600 );
            var levels = this.SktDoc.GetAllLevels().ToList();
            if( levelIndex >= levels.Count )
                return null;
            Level level = levels[levelIndex];
            var levelId = level.ID;
            filename = "SketchImage" + levelId.ToString() + ".jpg";

            var displayFlags = this.SktDoc.GetDefaultLevelPrintView().DisplayFlagsValue;

            return GetLevelPrintImage( rect, this.SktDoc, levelId, displayFlags, false /*forReport*/, RenderBase2d.RenderOutputType.Png );
        }

        /// <summary>
        /// Static, so it makes its own BusiHook rather than using Hook; null without a print
        /// module. Draws at scale 1 with no print scale as single page 1, and returns the engine
        /// output of the requested type as bytes.
        /// </summary>
        public static byte[] GetLevelPrintImage(SketchRect rect, Document doc, SktID levelID, uint displayFlags, bool forReport, RenderBase2d.RenderOutputType imageOutputType)
        {
            Rect wxRect = new Rect( rect );

            byte[] image = null;

            BusiHook hook = new BusiHook();
            IPrint iPrint = hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d renderEngine = hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_2D );

                renderEngine.Start( wxRect );
                XDocument scopeData = new XDocument();
                iPrint.PrintLevelToDisplay( doc, renderEngine, wxRect, levelID, displayFlags, 1.0, 0.0, false, out uint pageCount, 1, false, null, ref scopeData, forReport );
                image = renderEngine.GetRenderOutput( imageOutputType ) as byte[];
            }

            return image;
        }

        public void GetLevelPrintPDF(SketchRect rect, SktID levelID, uint displayFlags, bool forReport, object directContent, object directContentUnder)
        {
            GetLevelPrintPDF( rect, levelID, displayFlags, forReport, directContent, directContentUnder, null );
        }

        /// <summary>
        /// Prints a level into the caller's PDF content, passing sketchObjects on with types null;
        /// a missing print module does nothing.
        /// </summary>
        public void GetLevelPrintPDF( SketchRect rect, SktID levelID, uint displayFlags, bool forReport, object directContent, object directContentUnder, SktIDs sketchObjects )
        {
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d renderEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
                Rect wxRect = new Rect( rect );
                renderEngine.Start( directContent, directContentUnder );
                XDocument scopeData = new XDocument();
                iPrint.PrintLevelToDisplay( SktDoc, renderEngine, wxRect, levelID, displayFlags, 1.0, 0.0, false, out uint pageCount,
                    1, false, null, ref scopeData, forReport, null, sketchObjects );
            }
        }

        /// <summary>
        /// Prints a level into an open PDF engine, one PrintLevelToDisplay call per page: the first
        /// call reports pageCount, and each later page starts with CreateNewPage and a fresh
        /// scopeData. A positive printScale adds a scale caption at the bottom left, and a found
        /// level adds header and footer data through FinishOnePage.
        /// </summary>
        public void GetLevelPrintPDF(SketchRect rect, RenderBase2d engine, SktID levelID, uint displayFlags, double printScale, bool multiPage, bool forReport)
        {
            Rect wxRect = new Rect( rect);
            // The engine adjusts the rect before any drawing, as in SavePDF.
            engine.GetRect( ref wxRect, false );
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                uint pageNum = 1;
                XDocument scopeData = new XDocument();
                iPrint.PrintLevelToDisplay( SktDoc, engine, wxRect, levelID, displayFlags, 1.0, printScale, multiPage, out uint pageCount, pageNum, false, null, ref scopeData, forReport );
                pageNum++;
                while (pageNum <= pageCount)
                {
                    engine.CreateNewPage();
                    scopeData = new XDocument();
                    iPrint.PrintLevelToDisplay( SktDoc, engine, wxRect, levelID, displayFlags, 1.0, printScale, multiPage, out uint pageCountDummy, pageNum, false, null, ref scopeData, forReport );
                    pageNum++;
                }
                 // Add the plot scale to the pdf
                if( printScale > 0 )
                {
                    string scaleString;
                    var scaleEnum = PrintHelper.GetScaleEnum( printScale );
                    // Custom scales are spelled out: metric as 1 = N with printScale rounded,
                    // imperial as inches to feet. Example: printScale 96 gives 96/12 = 8 and the
                    // text 1"= 8'. Named scales use their resource string.
                    if( scaleEnum == PlotScaleEnum.Custom )
                    {
                        if( SktDoc.GetIsMetric() )
                        {
                            int scale = SktMath.RoundDoubleToInt(printScale);
                            scaleString =  " 1 = " + scale.ToString( CultureInfo.InvariantCulture );
                        }
                        else
                        {
                            double newPrintscale = printScale / 12.0;
                            int scale = SktMath.RoundDoubleToInt( newPrintscale );
                            scaleString = " 1\"= " + scale.ToString( CultureInfo.InvariantCulture ) + "\'";
                        }
                    }
                    else 
                    { 
                        scaleString = RC.GetStr( scaleEnum.GetSketchResID() );
                    }
                    string scaleText = RC.GetStr("SCALE")  + scaleString;

                    engine.DrawTextDirect( scaleText, 12, RenderBase2d.TextPosition.BottomLeft );
                }

                IHost iHost = SktDoc.Host;
                Level level = SktDoc.GetLevelByID( levelID );
                if( level != null )
                {
                    iHost.GetInsuredAndClaimNumberForPrint( out string insuredStr, out string claimStr );

                    string levelName = iHost.TranslateGroupNameToDisplay( level.Name );

                    iHost.GetCompanyLogoAndFooterText( out object logo, out string footerText );

                    engine.FinishOnePage( SktDoc.Name, levelName, insuredStr, claimStr, logo, footerText, true );
                }
            }
        }

        /// <summary>
        /// A fixed 5 when the document has an exterior level, 0 when it has none.
        /// </summary>
        public int GetExteriorAddlImgsCount()
        {
            var exteriorLevel = SktDoc.GetExteriorLevel();
            if( exteriorLevel == null )
                return 0;

            return 5;
        }

        /// <summary>
        /// imageIdx -1 prints the exterior level's plan.
        /// </summary>
        public void GetExteriorPrintPDF(SketchRect rect, object directContent, object directContentUnder)
        {
            GetExteriorAddlImgsPrintPDF( rect, directContent, directContentUnder, -1 );
        }

        /// <summary>
        /// Prints one image of the exterior level into PDF content: -1 the level plan, 0 its
        /// main-structure roof wire frames, any other index a 3D camera view in the direction
        /// GetCameraForwardDirection picks. The default print view is changed for the print and
        /// copied back from a clone in the finally block, so every return path restores it.
        /// </summary>
        public void GetExteriorAddlImgsPrintPDF( SketchRect rect, object directContent, object directContentUnder, int imageIdx )
        {
            Level exteriorLevel = SktDoc.GetExteriorLevel();
            if( exteriorLevel == null )
                return;

            View view = SktDoc.GetDefaultLevelPrintView();

            if( view == null )
                return;

            // The clone keeps IDs so CopyFromKeepIDs can restore the view in place afterwards.
            View viewClone = view.CloneKeepIDs< View >();

            // cache state before changing
            view.SetDisplayFlag( (uint)DisplayFlags.DF_SHOWALL_MEASUREMENTS, false );
            view.SetExtDisplayFlag( EXT_WALL_MERGE_LINES, true );
            view.BaseFontPoints = 6;

            try
            {
                if( imageIdx == -1 )
                {
                    // The plan is printed with displayFlags 0 and forReport true.
                    this.GetLevelPrintPDF( rect, exteriorLevel.ID, 0, true, directContent, directContentUnder );
                    return;
                }

                if (imageIdx == 0)
                {
                    //only wire frame group containing main structure
                    var wireFrames = exteriorLevel.GetRoofWireFrameGroups();                    
                    // Wire frame groups marked MainStructure are printed together; when none is
                    // marked, the first wire frame group alone. A level with no wire frames prints
                    // nothing.
                    if ( wireFrames.Any() )
                    {
                        var ids = new SktIDs(new SktID[] { });
                        foreach(var wireGroup in wireFrames)
                        {
                            if( wireGroup.MainStructure )
                            {
                                ids.AppendUnique( wireGroup.ID );
                            }
                        }

                        if( ids.Count > 0)
                        {
                            this.GetLevelPrintPDF( rect, exteriorLevel.ID, 0, true, directContent, directContentUnder, ids );
                        }
                        else 
                        {
                            //default to top level
                            this.GetLevelPrintPDF( rect, exteriorLevel.ID, 0, true, directContent, directContentUnder, new SktIDs( new SktID[] { wireFrames.First().ID } ) );                        
                        }
                    }
                    return;
                }

                // The default print view becomes a camera view aimed along the chosen direction
                // and is printed with the same online-type test as GetViewPrintPDF.
                SetupViewForExteriorStuff( view, exteriorLevel, new Rect( rect ), GetCameraForwardDirection( imageIdx ) );

                // PrintView3DPDF() creates the right IPrintProcessor. In this particular case it is PdfExteriorPrintProcessor.
                Hook.GetPrinter().PrintView3DPDF( this.SktDoc, !this.SktDoc.Host.IsOnlineType, new Rect( rect ), view, false, 1.0, directContent, directContentUnder );
            }
            finally
            {
                view.CopyFromKeepIDs( viewClone );
            }
        }

        /// <summary>
        /// Turns view into an opaque camera view of level: the camera keeps its distance from the
        /// focus point but moves to look along camDirection with Z up, then zooms to the level's
        /// bounding cube. Example: distance 100 and the default direction, about (0, 0.958, -0.287)
        /// once normalised, put the camera at focus plus (0, -95.8, 28.7), on the low-Y side and
        /// above, looking toward +Y and down.
        /// </summary>
        private static void SetupViewForExteriorStuff( View view, Level level, Rect rect, PointD camDirection )
        {
            if( view == null || level == null )
                return;

            view.Type = View.ViewType.Camera;
            view.NoTransparency = true;

            view.LevelID = level.ID;
            view.SetViewPort( rect, false );

            BoundingCube bc = level.GetBoundingCube();

            view.GetCamera( out PointD camPos, out PointD focusPos, out PointD upDir );
            upDir = new PointD( 0, 0, 1 );

            double dist = ( focusPos - camPos ).Magnitude;
            camPos = focusPos - camDirection * dist;

            view.SetCamera( camPos, focusPos, upDir );
            view.ZoomTo3d( bc );

            view.SetDisplayFlag( (uint)DisplayFlags.VIEW_UNSET, false );
            view.SetDisplayFlag( (uint)ViewDisplayFlags.PRINTING, true );
        }

        /// <summary>
        /// Every direction tilts down by the same -0.3 in Z before normalising; indices other than
        /// 2, 3 and 4 get the default.
        /// </summary>
        private static PointD GetCameraForwardDirection( int camDirection )
        {
            PointD fwd;

            switch( camDirection )
            {
                case 2:
                    fwd = new PointD( 0.0, -1.0, -0.3 ); // north view
                    break;

                case 3:
                    fwd = new PointD( 1.0, 0.0, -0.3 ); // west view
                    break;

                case 4:
                    fwd = new PointD( -1.0, 0.0, -0.3 ); // east view
                    break;

                default:
                    fwd = new PointD( 0.0, 1.0, -0.3 ); // south view
                    break;
            }

            return fwd.Normalize();
        }

        /// <summary>
        /// Draws the level with SaveOneLevel, without a roof annotation page, into the caller's PDF
        /// content; an unknown level leaves the started engine with nothing drawn.
        /// </summary>
        public void RenderLevelPDF(SketchRect rect, SktID levelID, uint displayFlags, bool forReport, object directContent, object directContentUnder)
        {
            RenderBase2d engine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
            Rect wxRect = new Rect( rect );

            engine.Start( directContent, directContentUnder );

            Level level = SktDoc.GetLevelByID( levelID );
            if( level != null)
                SaveOneLevel( engine, level, wxRect, false );
        }

        /// <summary>
        /// Display flags of the view named --Internal Working View--, or 0 when there is no such
        /// view.
        /// </summary>
        public uint GetSketchWorkingViewDisplayFlags()
        {
            View view = SktDoc.GetView( "--Internal Working View--" );
            if( view != null )
            {
                return view.DisplayFlagsValue;
            }

            return 0;
        }

        /// <summary>
        /// Renders one roof report image, picked by imageIdx, as PNG bytes. areaView fills the
        /// first two flag slots of RoofReportParams, lengthsView the next four, faceNameView the
        /// seventh. Null without a print module.
        /// </summary>
        public byte[] GetRoofReport( SketchRect rect, double clipRectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView, bool faceNameView )
        {
            Rect wxRect = new Rect( rect );
            byte[] image = null;
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d renderEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_2D );
                renderEngine.Start( wxRect );
                XDocument scopeData = new XDocument();

                var oldRoofReportFlags = new RoofReportParams( areaView, areaView, lengthsView, lengthsView, lengthsView, lengthsView, faceNameView );
                iPrint.PrintRoofReport( SktDoc, renderEngine, wxRect, clipRectScale, levelID, group, oldRoofReportFlags, out uint pages, (uint)imageIdx, ref scopeData );
                image = renderEngine.GetRenderOutput( RenderBase2d.RenderOutputType.Png ) as byte[];
            }

            return image;
        }

        public void GetRoofReportPDF(SketchRect rect, double clipRectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView, bool faceNameView, object directContent, object directContentUnder)
        {
            GetRoofReportPDF( rect, clipRectScale, levelID, group, imageIdx, areaView, lengthsView, faceNameView, false, true, directContent, directContentUnder );
        }

        /// <summary>
        /// Adds terse and customCompass after the same seven flags; the shorter overload passes
        /// false and true for them.
        /// </summary>
        public void GetRoofReportPDF(SketchRect rect, double clipRectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, bool areaView, bool lengthsView, bool faceNameView, bool terse, bool customCompass, object directContent, object directContentUnder)
        {
            Rect wxRect = new Rect( rect );
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d rendEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
                rendEngine.Start( directContent, directContentUnder );
                XDocument scopeData = new XDocument();
                var roofReportFlags = new RoofReportParams( areaView, areaView, lengthsView, lengthsView, lengthsView, lengthsView, faceNameView, terse, customCompass );
                iPrint.PrintRoofReport( SktDoc, rendEngine, wxRect, clipRectScale, levelID, group, roofReportFlags, out uint pages, (uint)imageIdx, ref scopeData );
            }
        }

        public void GetGutterRoofReportPDF( SketchRect rect, double clipRectScale, SktID levelID, RoofGroupAnnotationInfo group, int imageIdx, object directContent, object directContentUnder )
        {
            Rect wxRect = new Rect( rect );
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d rendEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
                rendEngine.Start( directContent, directContentUnder );
                XDocument scopeData = new XDocument();
                // Gutter reports pass false for the first nine flags and true for the tenth.
                var roofReportFlags = new RoofReportParams( false, false, false, false, false, false, false, false, false, true );
                iPrint.PrintRoofReport( SktDoc, rendEngine, wxRect, clipRectScale, levelID, group, roofReportFlags, out uint pages, (uint)imageIdx, ref scopeData );
            }
        }

        /// <summary>
        /// Counts roof report images with a throwaway render and null report params: -1 without a
        /// print module, 1 for a zero-sized rect or when the print reports 0 pages, otherwise the
        /// reported page count.
        /// </summary>
        public int GetRoofReportImagesCount( SketchRect rect, double rectScale, SktID levelID, RoofGroupAnnotationInfo group )
        {
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint == null )
                return -1;

            if( rect.Width == 0 || rect.Height == 0 )
                return 1;

            XDocument scopeData = new XDocument();

            RenderBase2d renderEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_2D );
            renderEngine.Start( new Rect( rect ) );

            iPrint.PrintRoofReport( this.SktDoc, renderEngine, new Rect( rect ), rectScale, levelID, group, null, out uint pages, 1, ref scopeData );

            if (pages == 0)
            {
                return 1;
            }

            return (int)pages;
        }

        /// <summary>
        /// pageNum is 0-based: with 3 report pages, 0 to 2 give true and 3 gives false. No exterior
        /// level gives false.
        /// </summary>
        public bool HasExteriorWallDisplay( uint pageNum )
        {
            Level exteriorLevel = SktDoc.GetExteriorLevel();
            if( exteriorLevel != null )
            {
                uint pageCount = (uint)exteriorLevel.GetExteriorSurfaceReport().Pages.Count;
                return pageNum < pageCount;
            }

            return false;
        }

        public bool GetPIExtWallInfo( int pageIndex, int blockIndex, int rowIndex, int colIndex, out string strValue, out bool isTotal )
        {
            Level exteriorLevel = SktDoc.GetExteriorLevel();
            if( exteriorLevel == null )
            {
                strValue = string.Empty;
                isTotal = false;
                return false;
            }

            return exteriorLevel.GetExtWallInfo( pageIndex, blockIndex, rowIndex, colIndex, out strValue, out isTotal );
        }

        public void PIExtWallReportPDF( SketchRect clipRect, out uint pageCount, uint pageNum, object directContent, object directContentUnder )
        {
            pageCount = 0;

            Rect wxClipRect = new Rect( clipRect );

            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d renderEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
                renderEngine.Start( directContent, directContentUnder );
                iPrint.PIExtWallReportPDF( SktDoc, renderEngine, wxClipRect, out pageCount, pageNum, directContent, directContentUnder );
            }
        }

        /// <summary>
        /// False with empty output when there is no exterior level or its report has no PI summary.
        /// </summary>
        public bool GetPISummaryInfo( int sectionID, int rowIndex, int colIndex, out string strValue, out bool isTotal )
        {
            isTotal = false;
            strValue = string.Empty;

            Level exteriorLevel = SktDoc.GetExteriorLevel();
            if( exteriorLevel == null )
                return false;

            var exteriorSurfaceReport = exteriorLevel.GetExteriorSurfaceReport();
            if( exteriorSurfaceReport.PISummary == null )
                return false;

            return exteriorSurfaceReport.PISummary.GetPISummaryInfo( sectionID, rowIndex, colIndex, out strValue, out isTotal );
        }

        public void PIReportPage2PDF( SketchRect clipRect, object directContent, object directContentUnder )
        {
            Rect wxClipRect = new Rect( clipRect );

            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d renderEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
                renderEngine.Start( directContent, directContentUnder );
                iPrint.PIReportPage2PDF( SktDoc, renderEngine, wxClipRect, directContent, directContentUnder );
            }
        }

        /// <summary>
        /// Property attributes in print order, from BuildRoofAttributeCache; rebuilt whenever index
        /// 0 is asked for or it is null, and reused for the other indices.
        /// </summary>
        List< KeyValuePair< string, string > > propAttrCache;
        public bool GetPropertyAttribute( int idx, out string displayName, out string value, out bool isOddRow )
        {
            if( idx == 0 || this.propAttrCache == null )
                this.propAttrCache = this.BuildRoofAttributeCache();

            // Rows are 3 items wide: indices 0 to 2 are row 0 (even), 3 to 5 row 1 (odd), 6 to 8
            // row 2 (even).
            isOddRow = ( ( idx / 3 ) % 2 ) != 0;
            if( ( this.propAttrCache != null ) && ( idx < this.propAttrCache.Count ) && ( idx >= 0 ) )
            {
                KeyValuePair< string, string > kp = this.propAttrCache[idx];
                displayName = kp.Key;
                value = kp.Value;
                return true;
            }

            displayName = "";
            value = "";
            return false;
        }

        /// <summary>
        /// Reorders the host's attributes so a 3-column grid read row by row shows them column by
        /// column. The list is cut into three runs, the first runs each taking one more when the
        /// count does not divide by 3, then rebuilt by taking one item from each run in turn.
        /// Example: items 0 to 6 split into [0,1,2], [3,4], [5,6] and become 0,3,5,1,4,6,2. The
        /// list from GetPIPropInfo is cleared, refilled in place and returned; null stays null.
        /// </summary>
        private List< KeyValuePair< string, string > > BuildRoofAttributeCache()
        {
            var attrList = Sketch.Interface.PIData.GetPIPropInfo( this.SktDoc.Host );
            if( attrList == null )
                return null;

            var attr1 = new List< KeyValuePair< string, string > >();
            var attr2 = new List< KeyValuePair< string, string > >();
            var attr3 = new List< KeyValuePair< string, string > >();

            int increment = attrList.Count / 3;
            int remainder = attrList.Count % 3;

            var length1 = increment + ( remainder > 0 ? 1 : 0 );
            attr1.AddRange( attrList.GetRange( 0, length1 ) );

            var length2 = increment + ( remainder > 1 ? 1 : 0 );
            attr2.AddRange( attrList.GetRange( length1, length2 ) );

            var length3 = increment + ( remainder > 2 ? 1 : 0 );
            attr3.AddRange( attrList.GetRange( length1 + length2, length3 ) );

            attrList.Clear();

            for( int i = 0; i < attr1.Count; ++i )
            {
                attrList.Add( attr1[i] );

                if( attr2.Count > i )
                    attrList.Add( attr2[i] );

                if( attr3.Count > i )
                    attrList.Add( attr3[i] );
            }

            return attrList;
        }

        #region macro
        //IDocument
        public List< Int64 > GetLevelsWithRoofs( bool aerialOnly )
        {
            // IDs of levels holding at least one standard roof; with aerialOnly, only those whose
            // AerialRoofsCreated is set.
            List< Int64 > ret = new List< Int64 >();
            foreach( Level level in this.SktDoc.GetAllLevels() )
            {
                if( level.ChildrenOfType< StdRoof2 >().Any() ) // Has roofs
                {
                    if( !aerialOnly || level.AerialRoofsCreated ) // either aerial roofs not requested, or level was generated with aerial roof tools
                        ret.Add( (long)level.ID );
                }
            }

            return ret;
        }

        /// <summary>
        /// True as soon as one level has AerialRoofsCreated set; false for a document with none.
        /// </summary>
        public bool UsedAerialSketch
        {
            get
            {
                foreach( Level level in this.SktDoc.GetAllLevels() )
                {
                    if( level.AerialRoofsCreated )
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the DisplayFlooringCutMmts extended flag of the default print view; false when
        /// there is no such view.
        /// </summary>
        public bool GetFlooringMaterialUseEnlargedCutDisplay()
        {
            View printView = SktDoc.GetDefaultLevelPrintView();
            return ( printView != null && printView.IsExtDisplayFlagOn( (uint)SysCore.DisplayFlagsExt.DisplayFlooringCutMmts ) );
        }

        /// <summary>
        /// Counts material groups whose item definition exists and is flooring.
        /// </summary>
        public int GetFlooringMaterialCount()
        {
            MaterialGroups matList  = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups();
            int count = 0;
            foreach( MaterialGroup group in matList )
            {
                var item = group.MaterialItem.ItemDef;
                if( item != null && item.IsFlooring )
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// A material's cuts are its roll cuts followed by its fill cuts, and the cut lookups below
        /// number them in that order.
        /// </summary>
        public int GetFlooringMaterialCutCount( int materialIdx )
        {
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[materialIdx];

            return matGroup.GetNumCuts( CoveringCut.CutType.Roll ) + matGroup.GetNumCuts( CoveringCut.CutType.Fill );
        }

        public string GetFlooringMaterialCode( int materialIdx )
        {
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[materialIdx];

            return matGroup.ReportName();
        }

        public double GetFlooringMaterialSqFeet( int materialIdx )
        {
            bool isMetric = SktDoc.GetIsMetric();
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[materialIdx];
            return matGroup.GetSqFeetOrSqMM( isMetric );
        }

        public double GetFlooringMaterialSqYardsOrMeters( int materialIdx )
        {
            bool isMetric = SktDoc.GetIsMetric();
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[materialIdx];
            return matGroup.GetSqYardsOrSqM( isMetric );
        }

        public double GetFlooringMaterialWasteRate( int materialIdx )
        {
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[materialIdx];
            return matGroup.GetTotalWaste();
        }

        public string GetFlooringMaterialRollSize( int materialIdx )
        {
            bool isMetric = SktDoc.GetIsMetric();
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[materialIdx];
            return matGroup.RollDimensionOfMaterial( isMetric );
        }

        /// <summary>
        /// Page count from the print module for the given feet per page, or 0 without a print
        /// module.
        /// </summary>
        public int GetFlooringPagesForMaterial( int materialIdx, int feetPerPage )
        {
            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                return iPrint.PrintFlooringGetNumPagesMaterial( SktDoc, materialIdx, feetPerPage, true );
            }

            return 0;
        }

        /// <summary>
        /// Maps a report cell, counted row by row, to the cut shown there when cuts fill the report
        /// column by column, the first columns one cut taller when the count does not divide
        /// evenly. Bad input gives -1; a cell at or past the cut count is returned unchanged and
        /// then matches no cut in the callers.
        /// </summary>
        private int GetColumnMajorFlooringIndex( MaterialGroup pMatGroup, int rowMajorCutIndex, int numColumns )
        {
            if( pMatGroup == null || rowMajorCutIndex < 0 || numColumns <= 0 )
                return -1;

            int maxCutIdx = pMatGroup.GetNumCuts( CoveringCut.CutType.Roll );
            int numExtCuts = pMatGroup.GetNumCuts( CoveringCut.CutType.Fill );
            int numCuts = maxCutIdx + numExtCuts;

            if( rowMajorCutIndex >= numCuts )
                return rowMajorCutIndex;

            int restRows = numCuts % numColumns;
            int numRows = (int)Math.Floor( numCuts / (double)numColumns );

            int colMajorIdx = rowMajorCutIndex * numRows;

            // Uneven count: the heights of the columns left of the cell's column are summed, then
            // the cell's row is added. Example: 7 cuts in 3 columns hold 3, 2 and 2; cell 4 is row
            // 1, column 1, giving 3 + 1 = 4, and cell 6 is row 2, column 0, giving 2.
            if( restRows > 0 )
            {
                int curRowIdx = (int)Math.Floor( rowMajorCutIndex / (double)numColumns );
                int curColumnIdx = rowMajorCutIndex % numColumns;

                colMajorIdx = 0;
                for( int columnIdx = 0; columnIdx < numColumns; ++columnIdx )
                {
                    int numCurColumnItems = ( columnIdx < restRows ) ? numRows + 1 : numRows;
                    colMajorIdx += ( columnIdx < curColumnIdx ) ? numCurColumnItems : curRowIdx;

                    if( columnIdx == curColumnIdx )
                        break;
                }
            }
            else
            {
                //everything on report seems to be shifted left by a single index. correcting here
                int prevRowIdx = (int)Math.Floor( rowMajorCutIndex / (double)numColumns );
                // Even count: cell r gives r times numRows, less its row times (numRows times
                // numColumns minus 1). Example: 6 cuts in 3 columns of 2 map cells 0 to 5 to 0, 2,
                // 4, 1, 3, 5.
                colMajorIdx -= prevRowIdx * ( ( numRows * numColumns ) - 1 );
            }

            return colMajorIdx;
        }

        /// <summary>
        /// Names the cut at a report cell by Base26.ConvertFrom of its position, roll cuts first,
        /// then fill cuts; name is left as it was when the cell holds no cut.
        /// </summary>
        public void GetFlooringMaterialCutLetter( int matIdx, int cutIdx, ref string name )
        {
            int cutCntr = 0;
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[matIdx];
            // Have to special case the print report because it's not in matCutlist order
            cutIdx = GetColumnMajorFlooringIndex( matGroup, cutIdx, NUM_COLUMNS_IN_CUTS_REPORT );

            for( int mainCut = 0; mainCut < matGroup.GetNumCuts( CoveringCut.CutType.Roll ); mainCut++ )
            {
                if( cutIdx == cutCntr )
                {
                    name = Base26.ConvertFrom( cutCntr );
                    return;
                }

                ++cutCntr;
            }

            for( int extCut = 0; extCut < matGroup.GetNumCuts( CoveringCut.CutType.Fill ); extCut++ )
            {
                if( cutIdx == cutCntr )
                {
                    name = Base26.ConvertFrom( cutCntr );
                    return;
                }

                ++cutCntr;
            }
        }

        /// <summary>
        /// Same walk as GetFlooringMaterialCutLetter, returning the cut's dimension text in the
        /// document's unit system.
        /// </summary>
        public void GetFlooringMaterialCutDimensions( int matIdx, int cutIdx, ref string name )
        {
            int cutCntr = 0;
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[matIdx];

            bool isMetric = SktDoc.GetIsMetric();

            // Have to special case the print report because it's not in matCutlist order
            cutIdx = GetColumnMajorFlooringIndex( matGroup, cutIdx, NUM_COLUMNS_IN_CUTS_REPORT );

            for( int mainCut = 0; mainCut < matGroup.GetNumCuts( CoveringCut.CutType.Roll ); mainCut++ )
            {
                CoveringCut cut = matGroup.GetCut( mainCut, CoveringCut.CutType.Roll );
                if( cutIdx == cutCntr )
                {
                    name = cut.GetCutDimensionString( isMetric );
                    return;
                }

                ++cutCntr;
            }

            for( int extCut = 0; extCut < matGroup.GetNumCuts( CoveringCut.CutType.Fill ); extCut++ )
            {
                CoveringCut cut = matGroup.GetCut( extCut, CoveringCut.CutType.Fill );
                if( cutIdx == cutCntr )
                {
                    name = cut.GetCutDimensionString( isMetric );
                    return;
                }

                ++cutCntr;
            }
        }

        /// <summary>
        /// Same walk again, returning the room the cut is associated with.
        /// </summary>
        public void GetFlooringMaterialCutRoom( int matIdx, int cutIdx, ref string name )
        {
            int cutCntr = 0;
            MaterialGroup matGroup = ((CoverFloor)SktDoc.GetFlooringEstimator()).MaterialGroups()[matIdx];

            // Have to special case the print report because it's not in matCutlist order
            cutIdx = GetColumnMajorFlooringIndex( matGroup, cutIdx, NUM_COLUMNS_IN_CUTS_REPORT );

            for( int mainCut = 0; mainCut < matGroup.GetNumCuts( CoveringCut.CutType.Roll ); mainCut++ )
            {
                CoveringCut cut = matGroup.GetCut( mainCut, CoveringCut.CutType.Roll );
                if( cutIdx == cutCntr )
                {
                    name = cut.GetAssociatedRoom();
                    return;
                }

                ++cutCntr;
            }

            for( int extCut = 0; extCut < matGroup.GetNumCuts( CoveringCut.CutType.Fill ); extCut++ )
            {
                CoveringCut cut = matGroup.GetCut( extCut, CoveringCut.CutType.Fill );
                if( cutIdx == cutCntr )
                {
                    name = cut.GetAssociatedRoom();
                    return;
                }

                ++cutCntr;
            }
        }

        /// <summary>
        /// Bitmap bytes of one page of a material's flooring plan; null without a print module.
        /// </summary>
        public byte[] GetFlooringPagePrintImage( SketchRect rect, int materialIdx, int page, int feetPerPage )
        {
            Rect wxRect = new Rect( rect );

            byte[] image = null;

            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d renderEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_2D );

                renderEngine.Start( wxRect );
                iPrint.PrintFlooring( SktDoc, renderEngine, wxRect, true, materialIdx, page, 1.0, feetPerPage );
                image = renderEngine.GetRenderOutput( RenderBase2d.RenderOutputType.Bmp ) as byte[];
            }

            return image;
        }

        /// <summary>
        /// The material's plan unpaged: one page as long as all of its pages together at the
        /// report's page length (180 ft, as the estimate report prints flooring pages).
        /// </summary>
        private const int FLOORING_PLAN_FEET_PER_PAGE = 180;

        public void GetFlooringMatFtgPlanPrintPDF( SketchRect rect, int materialIdx, object directContent, object directContentUnder )
        {
            // Example: 3 pages at 180 ft print as one page of 540 ft, and a count of 0 still gives
            // 180 ft through Math.Max.
            int pages = GetFlooringPagesForMaterial( materialIdx, FLOORING_PLAN_FEET_PER_PAGE );
            GetFlooringPagePrintPDF( rect, materialIdx, 0, Math.Max( 1, pages ) * FLOORING_PLAN_FEET_PER_PAGE, directContent, directContentUnder );
        }

        public void GetFlooringPagePrintPDF( SketchRect rect, int materialIdx, int page, int feetPerPage, object directContent, object directContentUnder )
        {
            Rect wxRect = new Rect( rect );

            IPrint iPrint = Hook.GetPrinter();
            if( iPrint != null )
            {
                RenderBase2d renderEngine = Hook.GetEngine< RenderBase2d >( SysCore.EngineType.RENDER_PDF );
                renderEngine.Start( directContent, directContentUnder );
                iPrint.PrintFlooring( SktDoc, renderEngine, wxRect, true, materialIdx, page /*1-based*/, 1.0, feetPerPage );
            }
        }

        // IDocument2
        public bool RunMacro( IMacroData macroData, int[] markedGrpIDs, bool fromSketch )
        {
            // Applies a macro to a set of objects grouped by level: auto placement (electrical,
            // plumbing, insulation, HVAC) runs per level, then construction options per object.
            // Objects come from markedGrpIDs, or, when fromSketch is set, from the selection of
            // the first displayed view on its current level. True when anything was placed or
            // initialised.
            Bases objList;
            Dictionary< Level, Bases > levelToRoom = new Dictionary< Level, Bases >();

            if( !fromSketch )
            {
                objList = new Bases( markedGrpIDs.Length );

                foreach( int id in markedGrpIDs )
                {
                    Base grp = SktDoc.GetGroupByGrpID( id );
                    if( grp != null )
                    {
                        objList.Add( grp );
                    }
                }

                // A marked document or level rejects the whole macro with false before anything
                // changes; every other object is filed under its level.
                foreach( Base b in objList )
                {
                    if( b.IsA( TypeID.Document ) )
                    {
                        return false;
                    }
                    else if( b.IsA( TypeID.Level ) )
                    {
                        return false;
                    }
                    else
                    {
                        Level grandParent = b.GetLevel();
                        if( !levelToRoom.ContainsKey( grandParent ) )
                        {
                            levelToRoom.Add( grandParent, new Bases() );
                        }

                        levelToRoom[grandParent].Add( b );
                    }
                }
            }
            else
            {
                objList = new Bases();

                List< View > viewList = new List< View >();
                SktDoc.GetViews( viewList, 2 ); // Get displayed

                if( viewList.Count > 0 )
                {
                    Level curLev = viewList[0].GetCurrentLevel();

                    if( curLev != null )
                    {
                        //Loop through all selected objects in the main Sketch(); window
                        foreach( SktID objId in viewList[0].GetSelectedObjIDs() )
                        {
                            Base obj = curLev.GetByID< Base >( objId );
                            if( obj != null )
                            {
                                objList.Add( obj );
                            }
                        }

                        levelToRoom.Add( curLev, objList );
                    }
                }
            }

            bool ret = false;

            // No objects means nothing runs and the result is false.
            if( objList.Count > 0 )
            {
                IHost iHost = SktDoc.Host;

                foreach( Level tempLevel in levelToRoom.Keys )
                {
                    DoMacroAutoPlacement( levelToRoom[tempLevel], macroData, iHost, tempLevel, ref ret );
                }

                // Construction runs per object by type; the algorithm and grouping updates at the
                // end sit inside this branch, so a run with placements alone returns true without
                // them.
                if( macroData.HasConstruction )
                {
                    foreach( Base b in objList )
                    {
                        bool wallConstruction = macroData.HasWallConstruction;
                        bool footingConstruction = macroData.HasFootingConstruction;
                        bool staircaseConstruction = macroData.HasStaircaseConstruction;

                        //Room & Deck
                        if( b.IsA( TypeID.Room ) && !b.IsA(TypeID.Staircase) && !b.IsA(TypeID.Deck) )
                        {
                            // Plain rooms only here; decks are excluded and taken by the Deck
                            // branch below.
                            Room curRoom = (Room)b;

                            //Floor Construction will apply for Deck and Staircase
                            if( macroData.HasFloorConstruction )
                            {
                                curRoom.InitializeFromOpts( macroData.FloorConstructionOpts );

                                ret = true; // else, no processing
                            }
                            //Wall, Footing, Staircase Wall, & RailingWall Construction
                            if( wallConstruction || footingConstruction || staircaseConstruction )
                            {
                                // Room walls that are Wall or StaircaseWall take wall and footing
                                // options when the macro has them, and staircase walls also take
                                // staircase options.
                                Walls roomWalls = new Walls(curRoom.GetWalls());
                                foreach( Wall w in roomWalls )
                                {
                                    //Wall & Footing applies for Wall, Staircase Wall, & Railing Wall
                                    if( w.IsA( TypeID.Wall, false ) || w.IsA( TypeID.StaircaseWall ) )
                                    {
                                        //Wall Construction
                                        if( wallConstruction )
                                        {
                                            w.InitializeFromOpts( macroData.WallConstructionOpts );

                                            ret = true; // else, no processing
                                        }

                                        if( footingConstruction )
                                        {
                                            w.InitializeFromOpts( macroData.FootingConstructionOpts );

                                            ret = true; // else, no processing
                                        }

                                        //Staircase Wall Construction
                                        if( w.IsA( TypeID.StaircaseWall ) && staircaseConstruction )
                                        {
                                            ( (StaircaseWall)w ).InitializeSCWFromOpts( macroData.StaircaseConstructionOpts );

                                            ret = true; // else, no processing
                                        }
                                    }
                                }
                            }

                            //Staircase
                            if( b.IsA( TypeID.Staircase ) && staircaseConstruction )
                            {
                                Staircase curStaircase = (Staircase)b;
                                curStaircase.InitializeFromOpts( macroData.StaircaseConstructionOpts );

                                ret = true; // else, no processing
                            }
                        }

                        if( b.IsA( TypeID.StdRoof2 ) )
                        {
                            StdRoof2 curRoof = (StdRoof2)b;
                            // Roof
                            if( macroData.HasRoofConstruction )
                            {
                                curRoof.InitializeFromOpts( macroData.RoofConstructionOpts );
                                ret = true; // else, no processing
                            }

                            // Roof Wall
                            if( macroData.HasRoofWallConstruction )
                            {
                                // Each roof wall takes the roof wall options when the macro has
                                // them.
                                RoofWalls roofWalls = new RoofWalls(curRoof.GetWalls());
                                foreach( RoofWall rw in roofWalls )
                                {
                                    rw.InitializeFromOpts( macroData.RoofWallConstructionOpts );

                                    ret = true; // else, no processing
                                }
                            }
                        }

                        if (b.IsA(TypeID.Deck))
                        {
                            Deck curDeck = (Deck)b;
                            //Deck
                            if (macroData.HasDeckConstruction)
                            {
                                // A deck takes the deck options, each railing wall among its walls
                                // takes the same options, and the deck's framing is updated
                                // afterwards.
                                curDeck.InitializeFromOpts(macroData.DeckConstructionOpts);

                                //Railing Wall
                                Walls rmwalls = new Walls(curDeck.GetWalls());
                                foreach (Wall wall in rmwalls)
                                {
                                    if (wall.IsA(TypeID.RailingWall, false))
                                    {
                                        ((RailingWall)wall).InitializeRWFromOpts(macroData.DeckConstructionOpts);
                                        ret = true;
                                    }
                                }
                                
                                // this could be due to new railing things - may need to do proper object weight update here.
                                curDeck.UpdateFraming();
                            }
                        }

                        //Individual walls that don't belong to a room
                        if( b.IsA( TypeID.Wall, false ) ) 
                        {
                            //Wall & Footing applies for standalone Wall
                            if( wallConstruction )
                            {
                                ( (Wall)b).InitializeFromOpts( macroData.WallConstructionOpts );

                                ret = true; // else, no processing
                            }

                            if( footingConstruction )
                            {
                                ( (Wall)b ).InitializeFromOpts( macroData.FootingConstructionOpts );

                                ret = true; // else, no processing
                            }                       
                        } 

                        //StaircaseWall
                        if( b.IsA( TypeID.StaircaseWall, false ) ) 
                        {
                            // A selected staircase wall takes wall, footing and staircase options,
                            // each only when the macro has it.
                            if( wallConstruction )
                            {
                                ((StaircaseWall)b).InitializeFromOpts( macroData.WallConstructionOpts );

                                ret = true; // else, no processing
                            }

                            if( footingConstruction )
                            {
                                 ((Wall)b).InitializeFromOpts( macroData.FootingConstructionOpts );

                                ret = true; // else, no processing
                            }

                            if( staircaseConstruction )
                            {
                                ( (StaircaseWall)b ).InitializeSCWFromOpts( macroData.StaircaseConstructionOpts );

                                ret = true; // else, no processing
                            }
                        }

                        //RailingWall
                        if( macroData.HasDeckConstruction && b.IsA( TypeID.RailingWall, false ) )
                        {
                            ((RailingWall)b).InitializeRWFromOpts( macroData.DeckConstructionOpts );

                            ret = true; // else, no processing
                        }

                        //Fence
                        if (macroData.HasFenceConstruction && b.IsA(TypeID.Fence, false))
                        {
                            ((Fence)b).InitializeFromOpts(macroData.FenceConstructionOpts);

                            ret = true; // else, no processing
                        }
                    }

                    if( ret )
                    {
                        // Algorithms are updated over the whole document before grouping is
                        // refreshed.
                        new UpdateAlgorithmProcessor().Process( SktDoc );

                        // Update grouping data.
                        var updateGroupingProcessor = new UpdateGroupingProcessor( null /*modifiedSktIDs*/ );
                        updateGroupingProcessor.Process( SktDoc );
                    }
                }
            }

            return ret;
        }

        // There are five features - Electrical, Plumbing, Insulation, HVAC, and Macro construction, of which HVAC was added in Sacred4
        // Sacred4 joins the auto placement calls, leaving construction different. note it will be different in Portal/Mobile
        // That's the Sketch desktop client functionality
        private static void DoMacroAutoPlacement( Bases objs, IMacroData macroData, IHost iHost, Level currentLevel, ref bool ran )
        {
            // Runs each requested placement on the level's valid groups among objs; each placement
            // that finds groups places items, logs its audit trail item and sets ran. A feature
            // that finds no groups does not stop the ones after it.
            if( macroData.HasElectrical )
            {
                var autoProc = new AutoElectricPlacement( currentLevel, macroData.ElectricalOpts );
                List < Room > activeRooms = autoProc.GetValidGroups( objs );
                if( activeRooms.Count > 0 )
                {
                    autoProc.PlaceItems( activeRooms );
                    iHost.AddAuditTrailItem( SketchAuditType.ElectricalWizard, "" );
                    ran = true;
                }
            }

            if( macroData.HasPlumbing )
            {
                var autoProc = new AutoPlumbingPlacementNew( currentLevel, macroData.PlumbingOpts );
                var activeRooms = autoProc.GetValidGroups( objs );
                if( activeRooms.Count > 0 )
                {
                    autoProc.PlaceItems( (Rooms)activeRooms );
                    iHost.AddAuditTrailItem( SketchAuditType.PlumbingWizard, "" );
                    ran = true;
                }
            }

            if( macroData.HasInsulation )
            {
                var autoProc = new AutoInsulationPlacementNew( currentLevel, macroData.InsulationOpts );
                var activeRooms = autoProc.GetValidGroups( objs );
                if( activeRooms.Count > 0 )
                {
                    // for insulation, filter out decks
                    var activeRoomsNoDecks = new Rooms();
                    // Decks are dropped from the insulation set; when only decks were valid,
                    // nothing is placed or logged.
                    foreach( var room in activeRooms )
                    {
                        if (!room.IsA( TypeID.Deck))
                        {
                            activeRoomsNoDecks.Add( room );
                        }
                    }
                    if( activeRoomsNoDecks.Count > 0)
                    {
                        autoProc.PlaceItems( activeRoomsNoDecks );
                        iHost.AddAuditTrailItem( SketchAuditType.InsulationWizard, "" );
                        ran = true;
                    }
                }
            }

            if( macroData.HasHVAC )
            {
                var autoProc = new AutoHVACPlacementNew( currentLevel, macroData.HVACOpts );
                var activeRooms = autoProc.GetValidGroups( objs );
                if( activeRooms.Count > 0 )
                {
                    autoProc.PlaceItems( (Rooms)activeRooms );
                    iHost.AddAuditTrailItem( SketchAuditType.HVACWizard, "" );
                    ran = true;
                }
            }
        }

        /// <summary>
        /// errors and warnings stay null when the host has no price list; otherwise the list's
        /// check fills them.
        /// </summary>
        public void CheckPriceList( out List< string > errors, out List< string > warnings )
        {
            errors = null;
            warnings = null;

            IPriceList list = this.SktDoc.Host.GetIPriceList( false );
            if( list != null )
            {
                list.CheckSketchItems( out errors, out warnings );
            }
        }

        /// <summary>
        /// Full wall surface recalculation over the whole document.
        /// </summary>
        public void UpdateSurfaces()
        {
            var updateWallSurfacesProcessor = new UpdateWallSurfacesProcessor( true /*fullRecalc*/ );
            updateWallSurfacesProcessor.Process( SktDoc );
        }

        //============================================
        // Added in Sacred32 - to enable live re-setting of prefs
        //============================================
        public void UpdateDocPrefsFromUserPrefs()
        {
            // low level - not sure whether component user prefs exist and if so not sure how to update them.
            UserPreferences userPrefs = SktDoc.Manager.GetUserPrefs();
            // Copies the user preferences into the document's preferences.
            this.SktDoc.DocPrefs.Set( userPrefs );
        }

        #endregion

        /// <summary>
        /// Roof annotation info of every level from GetRoofAnnotationInfoNested(true), concatenated
        /// in level order.
        /// </summary>
        public List< LevelRoofAnnotationInfo > GetRoofAnnotationInfo()
        {
            var ret = new List< LevelRoofAnnotationInfo >();
            foreach( Level level in SktDoc.GetAllLevels() )
            {
                ret.AddRange( level.GetRoofAnnotationInfoNested( true ) );
            }

            return ret;
        }

        /// <summary>
        /// Renumbers object IDs, returning an empty string on success or a resource message when it
        /// refuses. A total of 0 does nothing, and a negative lowest ID or a total above
        /// Int32.MaxValue is refused. When the total is at least the lowest ID, IDs are first moved
        /// past the current highest, then everything is numbered from SktID.First. Example: min 5,
        /// max 104, total 100 gives a first pass from 105; min 1000 with total 100 skips it.
        /// </summary>
        public string ResequenceAllIDs()
        {
            // FIRST -- Resequence IDs that are out of range.
            long total = SktDoc.GetIDRange(out SktID min, out SktID max);

            if( total == 0 )
            {
                return string.Empty;
            }

            // Sanity check the number again - DataLib will check again
            if ( (long)min < 0 )
            {
                // Would  really like to preserve some Ids when this happens rather than resequencing everything( especially ones that are stored )
                return RS.RESEQUENCE_IDS_UNSAFE_WRAPPED;
            }

            if( total > Int32.MaxValue )
            {
                // Not reasonable to expect to ever have these over a billion
                return RS.RESEQUENCE_IDS_TOTAL_TOO_LARGE;
            }

            if( total >= (long)min ) 
            {
                // Using 0 for 'start' here could cause Ids that are stored to be uninitialized,
                // so start at just past the max Id
                ObjectsManager.ResequenceDoc( SktDoc, max + 1 );
            }

            // SECOND -- Resequence everything from the first valid Id we can get.
            ObjectsManager.ResequenceDoc(SktDoc, SktID.First);

            return string.Empty;
        }

        /// <summary>
        /// One entry per level, with or without zones, since GetWaterMitigation returns null only
        /// for a null level.
        /// </summary>
        public List< WaterMitigationLevel > GetWaterMitigationData()
        {
            List< WaterMitigationLevel > answer = new List< WaterMitigationLevel >();
            foreach( Level level in SktDoc.GetAllLevels() )
            {
                var levelDatum = GetWaterMitigation( level );
                if( levelDatum != null )
                {
                    answer.Add( levelDatum );
                }
            }

            return answer;
        }

        private WaterMitigationLevel GetWaterMitigation( Level level )
        {
            if( level == null )
                return null;

            // The level's ID and name head the entry even when the level has no zones.
            var answer = new WaterMitigationLevel();
            answer.LevelID = level.ID;
            answer.LevelName = level.Name;
            foreach( var zoneData in GetWaterMitigationZones( level ) )
            {
                answer.ZoneDatas.Add( zoneData );
            }

            return answer;
        }

        /// <summary>
        /// Lazily yields data for each water mitigation zone of the level, skipping zones marked
        /// IsNone.
        /// </summary>
        private IEnumerable< ZoneData > GetWaterMitigationZones( Level level )
        {
            if( level == null )
                 yield break;
            
            foreach( var zone in level.ChildrenOfType< WaterMitigationZone >() )
            {
                if( zone.IsNone )
                    continue;

                var zoneData = GetWaterMitigationZoneData( level, zone );
                if(zoneData != null)
                    yield return zoneData;
            }
        }

        private ZoneData GetWaterMitigationZoneData( Level level, WaterMitigationZone zone )
        {
            if( zone == null )
                return null;

            // Attributes, equipment, then the readings of the sectors in the zone are gathered
            // into one ZoneData.
            var answer = new ZoneData();
            answer.ZoneID = zone.ID;
            answer.ZoneName = zone.ZoneName;

            answer.Attributes = this.GetZoneAttributes( level, zone );
            answer.Equipment = this.GetZoneEquipment( level, zone );
            this.GetZoneReadingsAndPopulate( level, zone, answer );

            return answer;
        }

        private Dictionary< string, string > GetZoneAttributes( Level level, WaterMitigationZone zone )
        {
            // Get Zone Attributes
            //  |- Total affected area
            //  |- Total Cubic Feet
            //  |- Rooms in the zone
            //  |- Floor Affected area
            //  |- Walls Affected area 
            //  |- Ceiling Affected area
            Dictionary< string, string > answer = new Dictionary< string, string >();

            double floorAreaRaw = zone.GetFloorAffectedArea();
            double ceilingAreaRaw = zone.GetCeilingAffectedArea();
            double wallAreaRaw = zone.GetWallAffectedArea();
            // The raw areas are summed before conversion, so Total Area equals the three converted
            // areas added together, up to rounding.
            double affectedAreaRaw = floorAreaRaw + ceilingAreaRaw + wallAreaRaw;

            double conversionFactorCubicFeetSketchUnit = 4.305564166683889e-07;
            // The volume factor is the area factor divided by 1524. Every value is formatted with
            // two decimals (f2) in the current culture.
            double conversionFactorFeetSketchUnit = conversionFactorCubicFeetSketchUnit / 1524;

            double floorArea = floorAreaRaw * conversionFactorCubicFeetSketchUnit;
            double ceilingArea = ceilingAreaRaw * conversionFactorCubicFeetSketchUnit;
            double wallArea = wallAreaRaw * conversionFactorCubicFeetSketchUnit;
            double affectedArea = affectedAreaRaw * conversionFactorCubicFeetSketchUnit;

            answer.Add( "Category", zone.Category.ToString() );
            answer.Add( "Class", zone.Class.ToString() );
            answer.Add( "Total Area", affectedArea.ToString( "f2" ) );
            answer.Add( "Total cubic ft", (zone.GetVolume() * conversionFactorFeetSketchUnit ).ToString( "f2" ) );
            answer.Add( "Rooms in the Zone", zone.GetRoomCount().ToString() );
            answer.Add( "Floor Affected area sf", floorArea.ToString( "f2" ) );
            answer.Add( "Wall Affected area sf", wallArea.ToString( "f2" ) );
            answer.Add( "Ceiling Affected area sf", ceilingArea.ToString( "f2" ) );

            return answer;
        }

        private Dictionary< string, Dictionary< string, string > > GetZoneEquipment( Level level, WaterMitigationZone zone )
        {
            // Area Type
            //  |- Air Movers Placed
            //  |- Air Movers Days of Operation

            Dictionary< string, Dictionary< string, string > > answer = new Dictionary< string, Dictionary< string, string > >(  );
            // Each Populate method adds one entry under a different blank key of one, two or three
            // spaces, so the three keys never collide; the mock equipment uses the same keys.
            this.PopulateZoneEquipmentMovers( level, zone, answer );
            this.PopulateZoneEquipmentDehumidifier( level, zone, answer );
            this.PopulateZoneEquipmentScrubber( level, zone, answer );

            return answer;
        }

        private void PopulateZoneEquipmentMovers( Level level, WaterMitigationZone zone, Dictionary< string, Dictionary< string, string > > answer )
        {
            List< Sector > movers = new List< Sector >();

            // Five mover kinds are pooled; the placed count is the pooled count and the days of
            // operation their sum. Example: movers with 2.5, 3 and 4 days give 3 placed and 9.50
            // days.
            movers.AddRange( zone.GetAirMovers() );
            movers.AddRange( zone.GetMiniAirMovers() );
            movers.AddRange( zone.GetAxialFans() );
            movers.AddRange( zone.GetLargeAxialFans() );
            movers.AddRange( zone.GetWallCavityAirMovers() );

            int placedCount = movers.Count;
            double daysOfOperation = 0.0;


            foreach(Sector item in movers )
            {
          
                daysOfOperation += item.GetDaysOfOperation();
            }

            // Fill in the answer.
            answer.Add(" ", new Dictionary< string, string >()  // Yes, the big box.
            {
                { "Air Movers Placed", placedCount.ToString() },
                { "Air Movers Days of Operation", daysOfOperation.ToString( "f2" ) },
            } );
        }

        private void PopulateZoneEquipmentDehumidifier( Level level, WaterMitigationZone zone, Dictionary< string, Dictionary< string, string > > answer )
        {
            List< Sector > dehumidifiers = new List< Sector >();

            // Thirteen dehumidifier kinds are pooled and counted the same way.
            dehumidifiers.AddRange( zone.Get2KDesiccantDehumidifiers() );
            dehumidifiers.AddRange( zone.Get3KDesiccantDehumidifiers() );
            dehumidifiers.AddRange( zone.Get5KDesiccantDehumidifiers() );
            dehumidifiers.AddRange( zone.Get9KDesiccantDehumidifiers() );
            dehumidifiers.AddRange( zone.GetBoosterDehumidifiers() );
            dehumidifiers.AddRange( zone.GetDehumidifiers() );
            dehumidifiers.AddRange( zone.GetDesiccantDehumidifiers() );
            dehumidifiers.AddRange( zone.GetEnvControlDehumidifiers() );
            dehumidifiers.AddRange( zone.GetLargeDehumidifiers() );
            dehumidifiers.AddRange( zone.GetLargeDesiccantDehumidifiers() );
            dehumidifiers.AddRange( zone.GetSmallDesiccantDehumidifiers() );
            dehumidifiers.AddRange( zone.GetXLargeDehumidifiers() );
            dehumidifiers.AddRange( zone.GetXXLargeDehumidifiers() );


            int placedCount = dehumidifiers.Count;
            double daysOfOperation = 0.0;

            foreach(Sector item in dehumidifiers )
            {          
                daysOfOperation += item.GetDaysOfOperation();
            }

            // Fill in the answer.
            answer.Add( "  ", new Dictionary< string, string >()  // Yes, the big box.
            {
                { "Dehumidifier Placed", placedCount.ToString() },
                { "Dehumidifier Days of Operation", daysOfOperation.ToString( "f2" ) },
            } );
        }
        
        private void PopulateZoneEquipmentScrubber( Level level, WaterMitigationZone zone, Dictionary< string, Dictionary< string, string > > answer )
        {
            List< Sector > scrubbers = new List< Sector >();

            // Three scrubber kinds are pooled and counted the same way.
            scrubbers.AddRange( zone.GetAirScrubbers() );
            scrubbers.AddRange( zone.GetLargeAirScrubbers() );
            scrubbers.AddRange( zone.GetXLargeAirScrubbers() );

            int placedCount = scrubbers.Count;
            double daysOfOperation = 0.0;

            foreach( Sector item in scrubbers )
            {
                daysOfOperation += item.GetDaysOfOperation();
            }

            // Fill in the answer.
            answer.Add( "   ", new Dictionary< string, string >()  // Yes, the big box.
            {
                { "Air Scrubber Placed", placedCount.ToString() },
                { "Air Scrubber Days of Operation", daysOfOperation.ToString( "f2" ) },
            } );
        }

        private void GetZoneReadingsAndPopulate( Level level, WaterMitigationZone zone, ZoneData answer )
        {
            // A sector is in the zone when its containing group is one of the zone's member rooms;
            // Where is lazy, so IsSectorInZone runs as the loop goes.
            var zoneSectors = level.GetSectors().Where( ( s ) => this.IsSectorInZone( s, zone ) );

            foreach( Sector sec in zoneSectors )
            {
                this.GetZoneReadingsAndPopultate( level, sec, answer );
            }

            return;
        }

        //Get sector readings and populate
        private void GetZoneReadingsAndPopultate( Level level, Sector sector, ZoneData answer )
        {
            // Get the readings type.
            Sector.Readings readData = sector.ReadingsData;
            // Sectors without readings, or whose reading type is None, add nothing; each other
            // type adds its own series.
            if( readData == null )
            {
                return;
            }

            // Do nothing for invalid readings.
            if( readData.ReadingType == Sector.Readingtype.None )
            {
                return;
            }

            if( readData.ReadingType == Sector.Readingtype.Climate )
            {
                this.GetReadingsForCli( level, sector, readData, answer );
            }

            if( readData.ReadingType == Sector.Readingtype.Saturation )
            {
                this.GetReadingsForSat( level, sector, readData, answer );
            }

            if( readData.ReadingType == Sector.Readingtype.Equipment )
            {
                this.GetReadingsForEqu( level, sector, readData, answer );
            }
        }

        /// <summary>
        /// Reading type names, used both as each series' ReadingType and as the key passed to
        /// AddWaterMitigationReading.
        /// </summary>
        private const string TEMPERATURE_READING_TYPE = "Temperature";
        private const string HUMIDITY_READING_TYPE = "Relative Humidity";
        private const string GPP_READING_TYPE = "GPP";
        private const string SATURATION_READING_TYPE = "Saturation";
        private const string HOURS_OF_OP_READING_TYPE = "Hours Of Operation";
        private const string WATER_EXTRACTED_READING_TYPE = "Water Extracted";

        private void GetReadingsForCli( Level level, Sector sector, Sector.Readings readings, ZoneData answer )
        {
            string objName = sector.Name;

            // A climate sector gives three series, temperature, humidity and GPP, each named by
            // the sector name and climate type. Non-empty readings fill them by day, and a
            // repeated day keeps the last value.
            WaterMitigationReadings temp = new WaterMitigationReadings();
            temp.ReadingType = WrapDocument.TEMPERATURE_READING_TYPE;
            temp.ObjectName = objName + " " + readings.ClimateType;

            WaterMitigationReadings humidity = new WaterMitigationReadings();
            humidity.ReadingType = WrapDocument.HUMIDITY_READING_TYPE;
            humidity.ObjectName = objName + " " + readings.ClimateType;

            WaterMitigationReadings gpp = new WaterMitigationReadings();
            gpp.ReadingType = WrapDocument.GPP_READING_TYPE;
            gpp.ObjectName = objName + " " + readings.ClimateType;

            foreach( Sector.ReadingClimate climate in readings.ReadingsForClimate )
            {
                // to skip empty
                if( climate.IsEmpty() )
                    continue;

                temp.DayReadingPairs[climate.Day.ToString()] = climate.Temperature;
                humidity.DayReadingPairs[climate.Day.ToString()] = climate.Humidity;
                // GPP is not stored on the reading; GetGPPDerived computes it.
                gpp.DayReadingPairs[climate.Day.ToString()] = climate.GetGPPDerived();
            }

            answer.AddWaterMitigationReading( temp.ReadingType, temp );
            answer.AddWaterMitigationReading( humidity.ReadingType, humidity );
            answer.AddWaterMitigationReading( gpp.ReadingType, gpp );
        }

        private void GetReadingsForSat( Level level, Sector sector, Sector.Readings readings, ZoneData answer )
        {
            string objName = sector.Name;

            // One saturation series, named by the sector and its saturation material.
            WaterMitigationReadings sat = new WaterMitigationReadings();
            sat.ReadingType = WrapDocument.SATURATION_READING_TYPE;
            sat.ObjectName = objName + " " + readings.SaturationMaterial;

            foreach( Sector.ReadingSaturation read in readings.ReadingsForSaturation )
            {
                // to skip empty
                if( read.IsEmpty() )
                    continue;

                sat.DayReadingPairs[read.Day.ToString()] = read.Saturation;
            }

            answer.AddWaterMitigationReading( sat.ReadingType, sat );
        }

        private void GetReadingsForEqu( Level level, Sector sector, Sector.Readings readings, ZoneData answer )
        {
            string objName = sector.Name;

            // Two equipment series, hours of operation and water extracted, named by the sector
            // alone.
            WaterMitigationReadings hours = new WaterMitigationReadings();
            hours.ReadingType = WrapDocument.HOURS_OF_OP_READING_TYPE;
            hours.ObjectName = objName;

            WaterMitigationReadings extract = new WaterMitigationReadings();
            extract.ReadingType = WrapDocument.WATER_EXTRACTED_READING_TYPE;
            extract.ObjectName = objName;

            foreach( Sector.ReadingEquipment equip in readings.ReadingsForEquipment )
            {
                // to skip empty
                if( equip.IsEmpty() )
                    continue;

                hours.DayReadingPairs[equip.Day.ToString()] = equip.HoursOfOperation;
                extract.DayReadingPairs[equip.Day.ToString()] = equip.Extracted;
            }

            answer.AddWaterMitigationReading( hours.ReadingType, hours );
            answer.AddWaterMitigationReading( extract.ReadingType, extract );
        }

        /// <summary>
        /// Compares the zone's member room IDs with the sector's ContainGroupID; false for a zone
        /// with no members.
        /// </summary>
        private bool IsSectorInZone( Sector sector, WaterMitigationZone zone )
        {
            foreach( Room next in zone.GetAllMembers() )
            {
                if( next.ID == sector.ContainGroupID )
                {
                    return true;
                }
            }
            return false;
        }

        // For revit demo.
        private List< WaterMitigationLevel > GetWaterMitigationDataMock()
        {
            // Seed the random number generator.
            Random rand = new Random(  );
            List< WaterMitigationLevel > answer = new List< WaterMitigationLevel >(  );

            // Faked levels
            var level1 = new WaterMitigationLevel();
            level1.LevelID = SktID.None;
            level1.LevelName = "FakeLevel1";
            level1.ZoneDatas = this.GetMockZoneData( rand, 1 );

            var level2 = new WaterMitigationLevel();
            level2.LevelID = SktID.None;
            level2.LevelName = "FakeLevel2";
            level2.ZoneDatas = this.GetMockZoneData( rand, 2 );


            answer.Add( level1 );
            answer.Add( level2 );

            return answer;
         }

        private List< ZoneData > GetMockZoneData( Random ran, int levelSeed )
        {
            var testing1 = new List< ZoneData >();
            var zone1 = this.GetMockZoneData( ran, levelSeed, 1 );
            var zone2 = this.GetMockZoneData( ran, levelSeed, 2 );


            testing1.Add(zone1);
            testing1.Add(zone2);
            return testing1;
        }

        private ZoneData GetMockZoneData( Random ran, int levelSeed, int zoneSeed )
        {
            // Fake zone: names built from the seeds, random attributes and equipment, and three
            // reading tables. Temperature and humidity rows use the five climate names, GPP rows
            // the eleven saturation names, each over ten days.
            var zdata = new ZoneData();
            zdata.ZoneID = SktID.None;
            zdata.ZoneName = "Level" + levelSeed + " zone" + zoneSeed;

            zdata.Attributes = this.GetMockZoneAttributes( ran, levelSeed, zoneSeed );
            zdata.Equipment = this.GetMockZoneEquipment( ran, levelSeed, zoneSeed );


            // Faking readings.
            string zone1TempName = "Temp Readings";
            string zone1HumidName = "RH Readings";
            string zone1GPPName = "Zone " + zoneSeed + " GPP Readings";
            string zone1SatName = "Zone " + zoneSeed + " Moisture Readings";


            List< string > zoneClimSectorNames = new List< string >
            {
                "Outside",
                "None Affected",
                "Affected Room 1",
                "Affected Room 2",
                "Affected Room 3"
            };

            List< string > zoneSatSectorNames = new List< string >
            {
                "Baseline",
                "Room 1",
                "Room 2",
                "Room 3",
                "Room 4",
                "Room 5",
                "Room 6",
                "Room 7",
                "Room 8",
                "Room 9",
                "Room 10"
            };


            List< string > zoneSatMaterialList = new List< string >();
            zoneSatMaterialList.Add( "RM 1 FR | Laminate" );
            zoneSatMaterialList.Add( "RM 1 W1 | Drywall" );
            zoneSatMaterialList.Add( "RM 1 W2.1 | Drywall" );
            zoneSatMaterialList.Add( "RM 1 W2.2 | Drywall" );
            zoneSatMaterialList.Add( "RM 1 W3 | Paneling" );
            zoneSatMaterialList.Add( "RM 1 W4 | Paneling" );
            zoneSatMaterialList.Add( "RM 2 C | Drywall" );
            zoneSatMaterialList.Add( "RM 2 FR | Plywood" );
            zoneSatMaterialList.Add( "RM 2 W2 | Drywall" );
            zoneSatMaterialList.Add( "RM 2 W3 | Drywall" );
            zoneSatMaterialList.Add( "RM 2 W4 | Drywall" );

            List< string > zoneDays = new List< string >
            {
                "Day 1",
                "Day 2",
                "Day 3",
                "Day 4",
                "Day 5",
                "Day 6",
                "Day 7",
                "Day 8",
                "Day 9",
                "Day 10"
            };

            // Random.Next excludes its upper bound: temperatures fall in 10 to 999, humidity 1 to
            // 99, GPP 1 to 4999.
            var zone1Temps = this.GetMockMitigationReadings( ran, levelSeed, zoneSeed, zone1TempName, zoneClimSectorNames, zoneDays, 10, 1000 );
            var zone1Humids =
                this.GetMockMitigationReadings( ran, levelSeed, zoneSeed, zone1HumidName, zoneClimSectorNames, zoneDays, 1, 100 ); 
            var zone1GPPs =
                this.GetMockMitigationReadings( ran, levelSeed, zoneSeed, zone1GPPName, zoneSatSectorNames, zoneDays, 1, 5000 ); 

            foreach( var item in zone1Temps )
            {
                zdata.AddWaterMitigationReading( item.ReadingType, item );
            }

            foreach( var item in zone1Humids )
            {
                zdata.AddWaterMitigationReading( item.ReadingType, item );
            }

            foreach( var item in zone1GPPs )
            {
                zdata.AddWaterMitigationReading( item.ReadingType, item );
            }

            return zdata;
        }

        private Dictionary< string, string > GetMockZoneAttributes( Random ran, int levelSeed, int zoneSeed )
        {
            return new Dictionary< string, string >()
                {
                    { "Category", "CatValue" + levelSeed + zoneSeed },
                    { "Class", "ClassValue" + levelSeed + zoneSeed },
                    { "Total Area", (ran.NextDouble() * 500).ToString("f2") },
                    { "Total cubic ft", (ran.NextDouble() * 1500).ToString("f2") },
                    { "Rooms in the Zone", ran.Next(2,20).ToString() },
                    { "Floor Affected area sf", (ran.NextDouble() * 500).ToString("f2") },
                    { "Wall Affected area", (ran.NextDouble() * 500).ToString("f2") },
                    { "Ceiling Affected area", (ran.NextDouble() * 500).ToString("f2") },
                    // Remove when the meader is stable.
                    { "Floor Affected Area", (ran.NextDouble() * 500).ToString("f2") }
                };
        }

        private Dictionary< string, Dictionary< string, string > > GetMockZoneEquipment( Random ran, int levelSeed, int zoneSeed )
        {
            // The same three blank keys as GetZoneEquipment, with random integers as strings.
            Dictionary< string, Dictionary< string, string > > ans = new Dictionary< string, Dictionary< string, string > >(  );

            Dictionary< string, string > areaAir = new Dictionary< string, string >
            {
                {"Air Movers Suggested", ran.Next(1,10).ToString()},
                {"Air Movers Placed", ran.Next(1,10).ToString()},
                {"Air Movers Type (Total days)", ran.Next(30,100).ToString()},
                {"Air Movers Type (days)", ran.Next(10,50).ToString()},
            };

            Dictionary< string, string > areaDehu = new Dictionary< string, string >
            {
                {"Dehumidifier suggested", ran.Next(1,10).ToString()},
                {"Dehumidifier Placed", ran.Next(1,10).ToString()},
                {"Dehumidifier Days (Total)", ran.Next(20,100).ToString()},
                {"Dehumidifier Days", ran.Next(10,20).ToString()},
            };

            Dictionary< string, string > areaAirScrub = new Dictionary< string, string >
            {
                {"Air Scrubber CFM suggested", ran.Next(1,10).ToString()},
                {"Air Scrubber CFM Placed", ran.Next(1,10).ToString()},
                {"Air Scrubber Days (Total)", ran.Next(20,100).ToString()},
                {"Air Scrubber Days", ran.Next(10,20).ToString()},
            };

            ans.Add( " ", areaAir );
            ans.Add( "  ", areaDehu );
            ans.Add( "   ", areaAirScrub );

            return ans;
        }

        private List< WaterMitigationReadings > GetMockMitigationReadings(
            Random ran,
            int levelSeed,
            int zoneSeed,
            string tableName,
            List< string > sectors,
            List< string > days,
            int min,
            int max )
        {
            // One readings object per sector name, each day given a random integer from min up to
            // but not including max.
            List< WaterMitigationReadings > ans = new List< WaterMitigationReadings >();
            foreach( string sectorName in sectors )
            {
                WaterMitigationReadings mitData = new WaterMitigationReadings();
                mitData.ReadingType = tableName;
                mitData.ObjectName = sectorName;

                foreach( string day in days )
                {
                    int iter = ran.Next( min, max );
                    mitData.DayReadingPairs.Add( day, iter );
                }

                ans.Add( mitData );
            }

            return ans;
        }

        private List< WaterMitigationReadings > GetMockMitigationReadingsGoal(
            Random ran,
            int levelSeed,
            int zoneSeed,
            string tableName,
            List< string > sectors,
            List< string > days )
        {
            // Doubles from 0 up to but not including 51: one NextDouble plus 50 times another.
            List< WaterMitigationReadings > ans = new List< WaterMitigationReadings >();
            foreach( string sectorName in sectors )
            {
                WaterMitigationReadings mitData = new WaterMitigationReadings();
                mitData.ReadingType = tableName;
                mitData.ObjectName = sectorName;

                foreach( string day in days )
                {
                    // limiting it cause doubles with random is all wonky
                    double reading = ran.NextDouble() + ran.NextDouble() * 50;
                    mitData.DayReadingPairs.Add( day, reading );
                }

                ans.Add( mitData );
            }


            return ans;
        }
    }
}
