/*
 * Keeps a set of sketch objects addressable by ID. It builds concrete objects from a TypeID
 * through a factory switch, registers each one in an ID dictionary and a tag index, and keeps
 * parentless objects in an ordered top-level list, while children hang off their parents. New IDs
 * come from the shared ObjectsManager, and explicitly supplied IDs are reported back to it as
 * used. While IsReading is set, a repeated ID is parked in a side table instead of throwing, and
 * ResolveDuplicateIDs afterwards gives each parked holder either the shared ID or a fresh one. The
 * move and delete methods update the parent links, the top-level list, the ID dictionary and the
 * tag index together, also across two containers.
 */
using Sketch.Sys;
using System;
using System.Collections;
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.Interface;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Sketch.Busi;

[Serializable]
public class ObjectsContainer
{
    /// <summary>
    /// Maps each registered ID to its object, for children as well as top-level objects. While
    /// reading, a null value marks an ID held by several objects, whose list lives in
    /// _duplicateIDSketchObjects, so GetByID on that ID yields null.
    /// </summary>
    private readonly Dictionary<SktID, Base> _sketchObjectLookup = [];
    /// <summary>
    /// Objects without a parent, in insertion order; Count, the indexer, Top and GetTopElements
    /// read only this list.
    /// </summary>
    private readonly List<Base> _topLayerSktObjects = [];
    /// <summary>
    /// Created on the first duplicate ID and set back to null by ResolveDuplicateIDs; each entry
    /// lists every object sharing that ID, the first registered one included.
    /// </summary>
    private Dictionary<SktID, Bases>? _duplicateIDSketchObjects;
    /// <summary>
    /// Countdown of placeholder values handed to parked duplicates, restarted at int.MaxValue - 1
    /// whenever the side table is created.
    /// </summary>
    private SktID _placeHolderID;
    /// <summary>
    /// Tag index keyed by "type:value" strings from CreateKey, each holding the IDs that carry that
    /// tag; created on the first tag added and dropped by the MoveTo methods.
    /// </summary>
    private Dictionary<string, SktIDs>? _lookupTags;

    public ObjectsManager Manager { get; }
    public bool Temporary { get; }
    public bool IsReading { get; set; }
    /// <summary>
    /// Duplicate IDs are tolerated only while reading; otherwise Dictionary.Add on the lookup
    /// throws ArgumentException for a repeated ID.
    /// </summary>
    public bool AllowDuplicatesID => IsReading;
    public Base? Top => _topLayerSktObjects.Count > 0 ? _topLayerSktObjects[0] : null;

    public ObjectsContainer (ObjectsManager manager, bool temporary=false)
    {
        Manager = manager;
        Temporary = temporary;
    }

    public int Count => _topLayerSktObjects.Count;

    public Base this[int pos] => _topLayerSktObjects[pos];

    public Base? GetByID (SktID id)
    {
        _sketchObjectLookup.TryGetValue(id, out Base? sktObj);
        return sktObj;
    }

    public bool ObjectWithIDExists (SktID id)
    {
        return _sketchObjectLookup.ContainsKey(id);
    }

    /// <summary>
    /// Creates a fresh top-level object: takes an unused ID from the manager, resolves the TypeID
    /// from T's class name and registers with a direct Add, so no duplicate handling applies. If
    /// T's name is not mapped, GetSketchType yields None and CreateDerivedObject throws.
    /// </summary>
    public T CreateObject<T> () where T : Base
    {
        SktID id = Manager.GetUnusedID();
        TypeID ln = GetSketchType(typeof(T));
        T? ret = CreateDerivedObject(ln, id) as T;
        _sketchObjectLookup.Add(id, ret);
        _topLayerSktObjects.Add(ret);
        AddLookupTagsFromObj(ret);
        return ret;
    }

    public T CreateObject<T> (TypeID typeID) where T : Base
    {
        SktID id = Manager.GetUnusedID();
        T? ret = CreateDerivedObject(typeID, id) as T;
        _sketchObjectLookup.Add(id, ret);
        _topLayerSktObjects.Add(ret);
        AddLookupTagsFromObj(ret);
        return ret;
    }

    /// <summary>
    /// Reading path with a known ID: marks it used in the manager and goes through AddToLookup, so
    /// while IsReading a repeated ID is parked as a duplicate instead of throwing. The object joins
    /// the top-level list either way.
    /// </summary>
    internal T CreateObject<T> (SktID id) where T : Base
    {
        Manager.SetIDUsed(id);
        TypeID ln = GetSketchType(typeof(T));
        T? ret = CreateDerivedObject(ln, id) as T;
        AddToLookup(ret);
        _topLayerSktObjects.Add(ret);
        return ret;
    }

    internal T CreateObject<T> (TypeID typeID, SktID id) where T : Base
    {
        Manager.SetIDUsed(id);
        T? ret = CreateDerivedObject(typeID, id) as T;
        AddToLookup(ret);
        _topLayerSktObjects.Add(ret);
        return ret;
    }

    /// <summary>
    /// Creates a child under parent; it is attached through AddChildInternal and so never enters
    /// the top-level list.
    /// </summary>
    public T CreateObject<T> (TypeID typeID, Base parent) where T : Base
    {
        SktID id = Manager.GetUnusedID();
        T? ret = CreateDerivedObject(typeID, id) as T;
        _sketchObjectLookup.Add(id, ret);
        parent.AddChildInternal(ret, false);
        AddLookupTagsFromObj(ret);
        return ret;
    }

    public T CreateObject<T> (Base parent) where T : Base
    {
        SktID id = Manager.GetUnusedID();
        TypeID ln = GetSketchType(typeof(T));
        T? ret = CreateDerivedObject(ln, id) as T;
        _sketchObjectLookup.Add(id, ret);
        parent.AddChildInternal(ret, false);
        return ret;
    }

    /// <summary>
    /// Loading path for a child with a known ID. While reading, CheckForDuplicate first drops an
    /// earlier object with the same ID under the same parent, so re-reading a child replaces it
    /// instead of parking a duplicate.
    /// </summary>
    public T CreateObject<T> (Base parent, SktID id) where T : Base
    {
        Manager.SetIDUsed(id);
        TypeID ln = GetSketchType(typeof(T));
        if (AllowDuplicatesID)
        {
            CheckForDuplicate<T>(ln, parent, id);
        }
        T? ret = CreateDerivedObject(ln, id) as T;
        // False when AddToLookup parked the object as a duplicate; that result is passed on to
        // AddChildInternal as its second argument.
        bool added;
        // If registration throws, as a repeated ID does outside reading mode, the IDs of any
        // children the new object already has are pulled from the lookup before rethrowing; the
        // object itself was never added.
        try
        {
            added = AddToLookup(ret);
        }
        catch
        {
            foreach (Base child in ret.AllChildren())
            {
                RemoveFromLookupRecursive(child);
            }
            throw;
        }
        parent.AddChildInternal(ret, !added);
        return ret;
    }

    /// <summary>
    /// Same flow as the overload above with an explicit TypeID, but the result of AddToLookup is
    /// not forwarded, so AddChildInternal gets false.
    /// </summary>
    public T CreateObject<T> (TypeID typeID, Base parent, SktID id) where T : Base
    {
        Manager.SetIDUsed(id);
        if (AllowDuplicatesID)
        {
            CheckForDuplicate<T>(typeID, parent, id);
        }
        T? ret = CreateDerivedObject(typeID, id) as T;
        try
        {
            AddToLookup(ret);
        }
        catch
        {
            foreach (Base child in ret.AllChildren())
            {
                RemoveFromLookupRecursive(child);
            }
            throw;
        }
        parent.AddChildInternal(ret, false);
        return ret;
    }

    /// <summary>
    /// Removes an earlier holder of id under the same parent, so a re-read replaces it. RoofRidge
    /// and RoofWall are exempt and go straight on to AddToLookup, which parks them if the ID is
    /// taken.
    /// </summary>
    private void CheckForDuplicate<T> (TypeID typeID, Base parent, SktID id) where T : Base
    {
        switch(typeID)
        {
        case TypeID.RoofRidge:
        case TypeID.RoofWall:
            break;
        default:
        {
            if (_sketchObjectLookup.TryGetValue(id, out Base? sktObj))
            {
                // A null slot means id is already shared: the first duplicate with the same parent
                // is removed from the list and detached from that parent. The loop returns at
                // once, so removing from the list mid-enumeration does no harm.
                if ( sktObj is null )
                {
                    if (_duplicateIDSketchObjects!.TryGetValue(id, out Bases? dupObjs))
                    {
                        foreach (Base dup in dupObjs)
                        {
                            if (dup.Parent == parent)
                            {
                                dupObjs.Remove(dup);
                                dup.Parent?.DisconnectChildInternal(dup, false);
                                return;
                            }
                        }
                    }
                }
                else if (sktObj.Parent == parent)
                {
                    // A single holder under the same parent is deleted with DeleteObject, which
                    // frees its slot, so AddToLookup then stores the new object normally.
                    DeleteObject(sktObj);
                }
            }
        }
        break;
        }
    }

    /// <summary>
    /// Factory mapping each concrete TypeID to its class; every object is constructed with this
    /// container and its ID. Abstract TypeIDs and any unlisted value, None included, throw a plain
    /// Exception.
    /// </summary>
    private Base CreateDerivedObject (TypeID typeID, SktID objID)
    {
        switch(typeID)
        {
        case TypeID.Document: return new Document(this, objID );
        case TypeID.Structure: return new Structure(this, objID );
        case TypeID.Level: return new Level(this, objID );
        case TypeID.Room: return new Room(this, objID );
        case TypeID.Wall: return new Wall(this, objID );
        case TypeID.ExteriorSurface: return new ExteriorSurface(this, objID );
        case TypeID.LevelVertex: return new LevelVertex(this, objID );
        case TypeID.Staircase: return new Staircase(this, objID );
        case TypeID.WallOpening: return new WallOpening(this, objID );
        case TypeID.PeakedCeiling: return new PeakedCeiling(this, objID );
        case TypeID.SlopedCeiling: return new SlopedCeiling(this, objID );
        case TypeID.AtticCeiling: return new AtticCeiling(this, objID );
        case TypeID.Roof2FP: return new Roof2FP(this, objID );
        case TypeID.StdRoof2: return new StdRoof2(this, objID );
        case TypeID.Lbl: return new Lbl(this, objID );
        case TypeID.Sector : return new Sector(this, objID );
        case TypeID.SectorWall : return new SectorWall(this, objID );
        case TypeID.AnnoLineNew : return new AnnoLineNew(this, objID );
        case TypeID.AnnoArrow : return new AnnoArrow(this, objID );
        case TypeID.AnnoRectNew : return new AnnoRectNew(this, objID );
        case TypeID.AnnoRectImageInspection : return new AnnoRectImageInspection(this, objID );
        case TypeID.AnnoEllipse : return new AnnoEllipse(this, objID );
        case TypeID.AnnoFreeForm : return new AnnoFreeForm(this, objID );
        case TypeID.Photo : return new Photo(this, objID );
        case TypeID.RefPoint : return new RefPoint(this, objID );
        case TypeID.RefLine : return new RefLine(this, objID );
        case TypeID.RefLineGeom : return new RefLineGeom(this, objID );
        case TypeID.ObjectBuilder : return new ObjectBuilder(this, objID );
        case TypeID.ObjectBuilderGeom : return new ObjectBuilderGeom(this, objID );
        // The SView TypeID builds the View class; GetSketchType maps the name "View" back to
        // SView.
        case TypeID.SView : return new View(this, objID );
        case TypeID.DocumentPrefsOld: return new DocumentPrefsOld(this, objID );
        case TypeID.PasteInfo: return new PasteInfo(this, objID );
        case TypeID.SnapLine: return new SnapLine(this, objID );
        case TypeID.RoofRidge: return new RoofRidge(this, objID );
        case TypeID.Roof2HipEnd: return new Roof2HipEnd(this, objID );
        case TypeID.LineItemPasteInfo: return new LineItemPasteInfo(this, objID);
        case TypeID.Item: return new Item(this, objID);
        case TypeID.WallSurface: return new WallSurface(this, objID);
        case TypeID.RoofWall: return new RoofWall(this, objID);
        case TypeID.Deck: return new Deck(this, objID);
        case TypeID.RailingWall: return new RailingWall(this, objID);
        case TypeID.StaircaseWall: return new StaircaseWall(this, objID);
        case TypeID.Fence: return new Fence(this, objID);
        case TypeID.SharedHandrailProps: return new SharedHandrailProps(this, objID);
        case TypeID.SharedBalusterProps: return new SharedBalusterProps(this, objID);
        case TypeID.RoofWireFrameGroup: return new RoofWireFrameGroup(this, objID);
        case TypeID.RoofWireFrame2: return new RoofWireFrame2(this, objID);
        case TypeID.RoofWireFrame: return new RoofWireFrame(this, objID);
        case TypeID.RoofWireLine: return new RoofWireLine(this, objID);
        case TypeID.RoofWirePoint: return new RoofWirePoint(this, objID);
        case TypeID.RoofWireCorrespondence: return new RoofWireCorrespondence(this, objID);
        case TypeID.RoofWireCorrespondencePoint: return new RoofWireCorrespondencePoint(this, objID);
        case TypeID.RoofWireFace: return new RoofWireFace(this, objID);
        case TypeID.RoofWireHole: return new RoofWireHole(this, objID);
        case TypeID.WireArea: return new WireArea(this, objID);
        case TypeID.LevelSlice: return new LevelSlice(this, objID);
        case TypeID.RoofLine: return new RoofLine(this, objID);
        case TypeID.MaterialGroupSketchObject: return new MaterialGroupSketchObject(this, objID);
        case TypeID.CoveringCutSketchObject: return new CoveringCutSketchObject(this, objID);
        case TypeID.CoveringCutPolyOnRollDoodad: return new CoveringCutPolyOnRollDoodad(this, objID);
        case TypeID.CoveringCutPolyInRoomDoodad: return new CoveringCutPolyInRoomDoodad(this, objID);
        case TypeID.ExteriorLoop: return new ExteriorLoop(this, objID);
        case TypeID.CustomShape: return new CustomShape(this, objID);
        case TypeID.DamagedAreaShape: return new DamagedAreaShape(this, objID);
        case TypeID.MaterialShape: return new MaterialShape(this, objID);
        case TypeID.RefShape: return new RefShape(this, objID);
        case TypeID.CustomReportGroup: return new CustomReportGroup(this, objID);
        case TypeID.AffectedArea: return new AffectedArea(this, objID);
        case TypeID.WaterMitigationZone: return new WaterMitigationZone(this, objID);

        case TypeID.Base:
        case TypeID.Dimensioned:
        case TypeID.Group:
        case TypeID.Roof2:
        case TypeID.Labeled:
        case TypeID.EditableDoodad:
        case TypeID.Doodad:
        case TypeID.DoodadLines:
        case TypeID.WallBase:
        case TypeID.CoveringCutDoodad:
            throw new Exception ("Unable to construct abstract base class type");

        default:
            throw new Exception ("Unable to construct Unknown type");
        }
    }

    /// <summary>
    /// Maps a CLR type to its TypeID by the bare class name, ignoring the namespace. For example,
    /// typeof(Room) gives "Room" and so TypeID.Room; any name not listed, a subclass with its own
    /// name included, yields TypeID.None.
    /// </summary>
    public static TypeID GetSketchType (Type type)
    {
        switch(type.Name)
        {
        case "Document": return TypeID.Document;
        case "Structure": return TypeID.Structure;
        case "Level": return TypeID.Level;
        case "Room": return TypeID.Room;
        case "Wall": return TypeID.Wall;
        case "ExteriorSurface": return TypeID.ExteriorSurface;
        case "LevelVertex": return TypeID.LevelVertex;
        case "Staircase": return TypeID.Staircase;
        case "WallOpening": return TypeID.WallOpening;
        case "PeakedCeiling": return TypeID.PeakedCeiling;
        case "SlopedCeiling": return TypeID.SlopedCeiling;
        case "AtticCeiling": return TypeID.AtticCeiling;
        case "Roof2FP": return TypeID.Roof2FP;
        case "StdRoof2": return TypeID.StdRoof2;
        case "Lbl": return TypeID.Lbl;
        case "Sector": return TypeID.Sector ;
        case "SectorWall": return TypeID.SectorWall ;
        case "AnnoLineNew": return TypeID.AnnoLineNew ;
        case "AnnoArrow": return TypeID.AnnoArrow ;
        case "AnnoRectNew": return TypeID.AnnoRectNew ;
        case "AnnoRectImageInspection": return TypeID.AnnoRectImageInspection ;
        case "AnnoEllipse": return TypeID.AnnoEllipse ;
        case "AnnoFreeForm": return TypeID.AnnoFreeForm ;
        case "Photo": return TypeID.Photo ;
        case "RefPoint": return TypeID.RefPoint ;
        case "RefLine": return TypeID.RefLine ;
        case "RefLineGeom": return TypeID.RefLineGeom ;
        case "ObjectBuilder": return TypeID.ObjectBuilder ;
        case "ObjectBuilderGeom": return TypeID.ObjectBuilderGeom;
        case "View": return TypeID.SView;
        case "PasteInfo" : return TypeID.PasteInfo;
        case "SnapLine" : return TypeID.SnapLine;
        case "RoofRidge" : return TypeID.RoofRidge;
        case "Roof2HipEnd" : return TypeID.Roof2HipEnd;
        case "LineItemPasteInfo": return TypeID.LineItemPasteInfo;
        case "Item": return TypeID.Item;
        case "WallSurface" : return TypeID.WallSurface;
        case "RoofWall": return TypeID.RoofWall;
        case "Deck": return TypeID.Deck;
        case "RailingWall": return TypeID.RailingWall;
        case "StaircaseWall": return TypeID.StaircaseWall;
        case "Fence": return TypeID.Fence;
        case "SharedHandrailProps": return TypeID.SharedHandrailProps;
        case "SharedBalusterProps": return TypeID.SharedBalusterProps;
        case "RoofWireFrameGroup": return TypeID.RoofWireFrameGroup;
        case "RoofWireFrame2": return TypeID.RoofWireFrame2;
        case "RoofWireFrame": return TypeID.RoofWireFrame;
        case "RoofWireLine": return TypeID.RoofWireLine;
        case "RoofWirePoint": return TypeID.RoofWirePoint;
        case "RoofWireCorrespondence": return TypeID.RoofWireCorrespondence;
        case "RoofWireCorrespondencePoint": return TypeID.RoofWireCorrespondencePoint;
        case "RoofWireFace": return TypeID.RoofWireFace;
        case "RoofWireHole": return TypeID.RoofWireHole;
        case "WireArea": return TypeID.WireArea;
        case "LevelSlice": return TypeID.LevelSlice;
        case "RoofLine": return TypeID.RoofLine;
        case "MaterialGroupSketchObject": return TypeID.MaterialGroupSketchObject;
        case "CoveringCutSketchObject": return TypeID.CoveringCutSketchObject;
        case "CoveringCutPolyOnRollDoodad": return TypeID.CoveringCutPolyOnRollDoodad;
        case "CoveringCutPolyInRoomDoodad": return TypeID.CoveringCutPolyInRoomDoodad;
        case "ExteriorLoop": return TypeID.ExteriorLoop;
        case "CustomShape": return TypeID.CustomShape;
        case "DamagedAreaShape": return TypeID.DamagedAreaShape;
        case "Shape": return TypeID.Shape;
        case "RefShape": return TypeID.RefShape;
        case "MaterialShape": return TypeID.MaterialShape;
        case "CustomReportGroup": return TypeID.CustomReportGroup;
        case "AffectedArea": return TypeID.AffectedArea;
        case "WaterMitigationZone": return TypeID.WaterMitigationZone;

        case "Base": return TypeID.Base;
        case "Dimensioned": return TypeID.Dimensioned;
        case "Group": return TypeID.Group;
        case "Roof2": return TypeID.Roof2;
        case "Labeled": return TypeID.Labeled;
        case "EditableDoodad": return TypeID.EditableDoodad;
        case "Doodad": return TypeID.Doodad;
        case "DoodadLines": return TypeID.DoodadLines;
        case "WallBase": return TypeID.WallBase;
        case "CoveringCutDoodad": return TypeID.CoveringCutDoodad;

        default:
            return TypeID.None;
        }
    }

    /// <summary>
    /// Hands every top-level object to parent as a child and registers it, with its whole subtree,
    /// in parent's container, which also reassigns their container and marks their IDs used.
    /// Afterwards this container's list, lookup and tag index are cleared, children's entries
    /// included. If parent belongs to this same container, re-adding an ID still present throws.
    /// </summary>
    public void MoveTo (Base parent)
    {
        foreach (Base child in _topLayerSktObjects)
        {
            parent.AddChildInternal(child, false);
            parent.Container.AddToLookupRecursive(child);
        }
        _topLayerSktObjects.Clear();
        _sketchObjectLookup.Clear();
        _lookupTags = null;
    }

    /// <summary>
    /// Same hand-over, but the objects stay top-level in peer instead of gaining a parent.
    /// </summary>
    public void MoveTo (ObjectsContainer peer)
    {
        foreach (Base child in _topLayerSktObjects)
        {
            peer._topLayerSktObjects.Add(child);
            peer.AddToLookupRecursive(child);
        }
        _topLayerSktObjects.Clear();
        _sketchObjectLookup.Clear();
        _lookupTags = null;
    }

    /// <summary>
    /// Moves one object and its subtree under a new parent: it is taken off the top-level list or
    /// detached from its old parent with a false flag, then attached.
    /// </summary>
    public static void MoveTo (Base sktObject, Base parent)
    {
        if (sktObject.Parent is null)
        {
            sktObject.Container._topLayerSktObjects.Remove(sktObject);
        }
        else
        {
            sktObject.Parent.DisconnectChildInternal(sktObject, false);
        }
        parent.AddChildInternal(sktObject, false);
        // Lookup entries move only across containers. Removal from the old container runs first
        // because AddToLookupRecursive reassigns sktObject.Container, after which the old
        // container is no longer reachable through it.
        if (sktObject.Container != parent.Container)
        {
            sktObject.Container.RemoveFromLookupRecursive(sktObject);
            parent.Container.AddToLookupRecursive(sktObject);
         }
    }

    /// <summary>
    /// Deletes through the object's own container, captured up front; the object is unhooked first,
    /// then the IDs and tags of its subtree are dropped.
    /// </summary>
    public static void DeleteObject (Base sktObject)
    {
        ObjectsContainer container = sktObject.Container;
        if (sktObject.Parent is null)
        {
            container._topLayerSktObjects.Remove(sktObject);
            sktObject.DisconnectSelfInternal();
        }
        else
        {
            // The move paths pass false here; deletion passes true.
            sktObject.Parent.DisconnectChildInternal(sktObject, true);
        }
        container.RemoveFromLookupRecursive(sktObject);
    }

    /// <summary>
    /// Unknown IDs are ignored, and so are IDs currently shared by duplicates, because their slot
    /// holds null.
    /// </summary>
    public void Delete (SktID id)
    {
        Base sktObject = GetByID(id);
        if (sktObject is not null)
        {
            Delete(sktObject);
        }
    }

    /// <summary>
    /// Instance variant: clears IDs and tags in this container's lookup first, whichever container
    /// the object names, then detaches it.
    /// </summary>
    public void Delete (Base sktObject)
    {
        RemoveFromLookupRecursive(sktObject);
        if (sktObject.Parent is null)
        {
            _topLayerSktObjects.Remove(sktObject);
            sktObject.DisconnectSelfInternal();
        }
        else
        {
            sktObject.Parent.DisconnectChildInternal(sktObject, true);
        }
    }

    /// <summary>
    /// Deletes children one at a time, re-reading the first child on each pass because Delete
    /// detaches it; the loop ends when no child is left.
    /// </summary>
    public void DeleteAllChildren (Base sktObject)
    {
        for (;;)
        {
            Base? child = sktObject.GetFirstChildInternal();
            if (child is null) return;
            Delete(child);
        }
    }

    /// <summary>
    /// Registers one object without its children. While reading, a taken ID, including a null slot
    /// for an already shared ID, parks the object as a duplicate and returns false with no tags
    /// indexed. Otherwise it stores the object, indexes its tags and returns true; outside reading
    /// mode a taken ID makes Add throw.
    /// </summary>
    private bool AddToLookup (Base sktObject)
    {
        SktID id = sktObject.ID;
        if (AllowDuplicatesID)
        {
            if (_sketchObjectLookup.TryGetValue(id, out Base? existing))
            {
                AddDuplicateToLookup(sktObject, existing, id);
                return false;
            }
            else
            {
                _sketchObjectLookup.Add(id, sktObject);
            }
        }
        else
        {
            _sketchObjectLookup.Add(id, sktObject);
        }

        AddLookupTagsFromObj(sktObject);
        return true;
    }

    /// <summary>
    /// existingSktObj is the current slot value. Example with A, B and C all read with ID 42: A
    /// fills the slot; B sets the slot to null, creates the list [A, B] and gets placeholder
    /// int.MaxValue - 1; C finds the null slot, is appended as [A, B, C] and gets int.MaxValue - 2.
    /// </summary>
    private void AddDuplicateToLookup (Base sktObject, Base? existingSktObj, SktID id)
    {
        if (_duplicateIDSketchObjects is null)
        {
            _duplicateIDSketchObjects = new Dictionary<SktID, Bases>();
            _placeHolderID = (SktID)int.MaxValue - 1;
        }

        Bases? dupObjs;
        if (existingSktObj is not null)
        {
            dupObjs = new Bases();
            dupObjs.Add(existingSktObj);
            dupObjs.Add(sktObject);
            _duplicateIDSketchObjects.Add(id, dupObjs);
            _sketchObjectLookup[id] = null;
        }
        else
        {
            if (!_duplicateIDSketchObjects.TryGetValue(id, out dupObjs))
            {
                // A null slot without a list means the two tables disagree.
                throw new Exception ("Mismatch in the duplicate ID storage list");
            }
            dupObjs.Add(sktObject);
        }
        sktObject.SetPlaceholderID(_placeHolderID--);
    }

    /// <summary>
    /// Registers an object and its whole subtree here: each ID goes in with Add, so an ID already
    /// present throws; each object's container is pointed at this one, its tags are indexed and its
    /// ID is marked used in the manager.
    /// </summary>
    private void AddToLookupRecursive (Base sktObject)
    {
        _sketchObjectLookup.Add(sktObject.ID, sktObject);
        sktObject.SetContainerInternal(this);
        AddLookupTagsFromObj(sktObject);
        Manager.SetIDUsed(sktObject.ID);
        foreach (Base child in sktObject.AllChildren())
        {
            AddToLookupRecursive(child);
        }
    }

    /// <summary>
    /// Unregisters an object and its subtree. While reading, a null slot means the ID is shared:
    /// the object is taken out of its duplicate list, and once one holder remains it goes back into
    /// the slot and the list entry is dropped. For example, removing B from [A, B] under 42 puts A
    /// back in the slot.
    /// </summary>
    private void RemoveFromLookupRecursive (Base sktObject)
    {
        if (AllowDuplicatesID)
        {
            if (_sketchObjectLookup.TryGetValue(sktObject.ID, out Base? existing))
            {
                if (existing is not null)
                {
                    _sketchObjectLookup.Remove(sktObject.ID);
                }
                else if (_duplicateIDSketchObjects!.TryGetValue(sktObject.ID, out Bases? dups))
                {
                    _ = dups.Remove(sktObject);
                    if (dups.Count == 1)
                    {
                        _sketchObjectLookup[sktObject.ID] = dups[0];
                        _ = _duplicateIDSketchObjects.Remove(sktObject.ID);
                    }
                }
            }
        }
        else
        {
            // Dictionary.Remove on an absent key returns false without throwing, so an
            // unregistered object passes through.
            _sketchObjectLookup.Remove(sktObject.ID);
        }
        RemoveLookupTagsFromObj(sktObject);
        foreach (Base child in sktObject.AllChildren())
        {
            RemoveFromLookupRecursive(child);
        }
    }

    /// <summary>
    /// Ends duplicate mode: for each shared ID one holder keeps the ID and every other holder gets
    /// a fresh ID from the manager, with its tag entries moved along. Returns at once when no
    /// duplicate was seen.
    /// </summary>
    public void ResolveDuplicateIDs ()
    {
        // Objects of these types, including any Doodad subclass through the is test, are passed
        // over when choosing the holder that keeps the original ID.
        bool UnreferencedIDType (Base sketchObj)
        {
            return sketchObj is WallSurface
                    || sketchObj is Lbl
                    || sketchObj is RoofRidge
                    || sketchObj is Roof2HipEnd
                    || sketchObj is SharedBalusterProps
                    || sketchObj is RoofWall
                    || sketchObj is View
                    || sketchObj is Doodad;
        }

        if (_duplicateIDSketchObjects is null)
        {
            return;
        }
		foreach (KeyValuePair<SktID, Bases> kvp in _duplicateIDSketchObjects)
        {
            SktID id = kvp.Key;
            Bases dups = kvp.Value;
            bool found = false;
            for (int cnt = 0; cnt < dups.Count; ++cnt)
            {
                Base dup = dups[cnt];
                // The first holder in registration order that is not one of those types wins.
                // Example: [Lbl L, Wall W, Room R] under 42 gives W the ID 42, while L and R each
                // get an unused ID.
                if (!UnreferencedIDType(dup))
                {
                    // Tags are removed before SetResolvedID and re-added after it, because the tag
                    // index stores whatever sktObj.ID reads at each call.
                    RemoveLookupTagsFromObj(dup);
                    dup.SetResolvedID(id);
                    _sketchObjectLookup[id] = dup;
                    AddLookupTagsFromObj(dup);
                    dups.RemoveAt(cnt);
                    found = true;
                    break;
                }
            }
            // If every holder is of an excluded type, the first one registered keeps the ID.
            if (!found)
            {
                Base keep = dups[0];
                RemoveLookupTagsFromObj(keep);
                keep.SetResolvedID(id);
                _sketchObjectLookup[id] = dups[0];
                AddLookupTagsFromObj(keep);
                dups.RemoveAt(0);
            }
            // Each remaining holder becomes a normal lookup entry under its new ID.
            foreach (Base toOrphan in dups)
            {
                RemoveLookupTagsFromObj(toOrphan);
                SktID replacement = Manager.GetUnusedID();
                toOrphan.SetResolvedID(replacement);
                _sketchObjectLookup.Add(replacement, toOrphan);
                AddLookupTagsFromObj(toOrphan);
            }
        }
        // Clearing the table also restarts the placeholder countdown for the next duplicate.
        _duplicateIDSketchObjects = null;
    }

    /// <summary>
    /// Iterates by index and re-reads Count on each step, so the list may change during enumeration
    /// without the exception a List enumerator raises; items added meanwhile are yielded too.
    /// </summary>
    public IEnumerable<Base> GetTopElements ()
    {
        for (int index = 0; index < _topLayerSktObjects.Count; ++index)
        {
            yield return _topLayerSktObjects[index];
        }
    }

    /// <summary>
    /// Casts with as rather than filtering: an object that is not a T comes out as null, keeping
    /// positions aligned with the indexer.
    /// </summary>
    public IEnumerable<T> GetTopElements<T> () where T : Base
    {
        for (int index = 0; index < _topLayerSktObjects.Count; ++index)
        {
            yield return _topLayerSktObjects[index] as T;
        }
    }

    /// <summary>
    /// Builds the tag-index key; for example, type "Name" and value "Kitchen" give "Name:Kitchen".
    /// </summary>
    string CreateKey (string type, string value)
    {
        return type + ":" + value;
    }

    /// <summary>
    /// Moves one ID from an old tag value to a new one: a null oldValue only adds, and a null
    /// newValue only removes. A set left empty is removed from the index, and the index is created
    /// on the first add.
    /// </summary>
    public void UpdateLookupTagsInternal (SktID id, string type, string? oldValue, string? newValue)
    {
        if (oldValue is not null && _lookupTags is not null)
        {
            string oldLookupKey = CreateKey(type, oldValue);
            if (_lookupTags.TryGetValue(oldLookupKey, out SktIDs? ids))
            {
                ids.RemoveID(id);
                if (ids.Count == 0)
                {
                    _ = _lookupTags.Remove(oldLookupKey);
                }
            }
        }
        if (newValue is not null)
        {
            if (_lookupTags is null)
            {
                _lookupTags = [];
            }
            string newLookupKey = CreateKey(type, newValue);
            SktIDs? ids;
            if (!_lookupTags.TryGetValue(newLookupKey, out ids))
            {
                ids = new SktIDs();
                _lookupTags.Add(newLookupKey, ids);
            }
            ids.Add(id);
        }
    }

    /// <summary>
    /// Returns the set stored in the index itself, or null when no tag with that key is stored or
    /// none was ever added.
    /// </summary>
    public SktIDs? GetIDsFromLookupTags (string type, string value)
    {
        if (_lookupTags is not null)
        {
            string lookupKey = CreateKey(type, value);
            if (_lookupTags.TryGetValue(lookupKey, out SktIDs? ids))
            {
                return ids;
            }
        }
        return null;
    }

    /// <summary>
    /// Indexes every tag of the object under its current ID; tags with a null value are skipped by
    /// UpdateLookupTagsInternal.
    /// </summary>
    private void AddLookupTagsFromObj (Base sktObj)
    {
        Dictionary<string, string?>? lookupTags = sktObj.GetLookupTagsInternal();
        if (lookupTags is not null)
        {
            foreach (KeyValuePair<string, string?> kvp in lookupTags)
            {
                UpdateLookupTagsInternal(sktObj.ID, kvp.Key, null, kvp.Value);
            }
        }
    }

    /// <summary>
    /// Mirror of AddLookupTagsFromObj; it must run while the object still has the ID its tags were
    /// indexed under.
    /// </summary>
    private void RemoveLookupTagsFromObj (Base sktObj)
    {
        Dictionary<string, string?>? lookupTags = sktObj.GetLookupTagsInternal();
        if (lookupTags is not null)
        {
            foreach (KeyValuePair<string, string?> kvp in lookupTags)
            {
                UpdateLookupTagsInternal(sktObj.ID, kvp.Key, kvp.Value, null);
            }
        }
    }
}

/// <summary>
/// Typed container, always created as temporary, whose default TypeID comes from T's class name;
/// the forwarding CreateObject overloads spare callers the generic argument.
/// </summary>
public class ObjectsContainer<T> : ObjectsContainer where T : Base
{
    /// <summary>
    /// Resolved once in the constructor; it stays TypeID.None when T's name is not mapped, and the
    /// overloads that use it then throw in CreateDerivedObject.
    /// </summary>
    private TypeID _defTypeID;

    public ObjectsContainer (ObjectsManager manager) : base(manager, true)
    {
        SetDefaultType();
    }

    private void SetDefaultType ()
    {
        Type type = typeof(T);
        _defTypeID = GetSketchType(type);
    }

    /// <summary>
    /// Hides the base indexer and casts with as, giving null for an element that is not a T.
    /// </summary>
    public new T? this[int pos] => base[pos] as T;

    public T CreateObject (TypeID typeID)
    {
        return CreateObject<T>(typeID);
    }

    public T CreateObject ()
    {
        return CreateObject<T>(_defTypeID);
    }

    /// <summary>
    /// The ID overloads without a parent forward to the internal base methods, so they use
    /// duplicate-aware registration and put the object on the top-level list.
    /// </summary>
    public T CreateObject (TypeID typeID, SktID id)
    {
        return CreateObject<T>(typeID, id);
    }

    public T CreateObject (SktID id)
    {
        return CreateObject<T>(_defTypeID, id);
    }

    public T CreateObject (TypeID typeID, Base parent)
    {
        return CreateObject<T>(typeID, parent);
    }

    public T CreateObject (Base parent)
    {
        return CreateObject<T>(_defTypeID, parent);
    }

    /// <summary>
    /// With a parent and an ID, the base method also runs CheckForDuplicate while reading.
    /// </summary>
    public T CreateObject (TypeID typeID, Base parent, SktID id)
    {
        return CreateObject<T>(typeID, parent, id);
    }

    public T CreateObject (Base parent, SktID id)
    {
        return CreateObject<T>(_defTypeID, parent, id);
    }
}

/// <summary>
/// Plain holder pairing a set of sector IDs with a set of room IDs; nothing in this class fills or
/// reads them.
/// </summary>
public class SectorInfo
{
    public SktIDs sectorIDs = new ();
    public SktIDs roomIDs = new ();
}
