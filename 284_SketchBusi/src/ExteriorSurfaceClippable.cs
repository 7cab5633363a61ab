/*
 * Defers a document-wide fetch of roof types until it is first needed: CollectIfNecessary fills
 * the three public roof lists from the document once and does nothing on later calls.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.Busi
              {
              public class ExteriorSurfaceClippable
                 {
                 private bool _hasBeenCollected;
                 readonly private Document _document;
                 public StdRoof2s Roofs;
                 public RoofWireFrames RoofWireFrameList;
                 public List<RoofWireFrame2> RoofWireFrame2List;

                 public ExteriorSurfaceClippable(Document doc)
                    {
                    _hasBeenCollected = false;
                    _document = doc;
                    }

                 public bool HasBeenCollected
                    {
                    get { return _hasBeenCollected; }
                    }

                 //----

                 public void CollectIfNecessary()
                    {
                    // With a null document nothing is collected and the flag stays false, so the
                    // roof fields stay null.
                    if(_hasBeenCollected || _document == null)
                       return;

                    // The flag is set before the fetch, so later calls do not retry a
                    // GetAllRoofTypes call that fails.
                    _hasBeenCollected = true;
                    _document.GetAllRoofTypes(out Roofs, out RoofWireFrameList, out RoofWireFrame2List);
                    }
                 }
              }
