/*
 * Declares what an output sink must provide to serialize sketch objects: each value goes under a
 * string tag, and the overload is picked by the value's compile-time type, from scalars and IDs to
 * points, polygons, byte arrays, collections and dictionaries. Most writers return a bool, and
 * most field writers take an optional simpleExport flag that defaults to false.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System.Collections;
using System;
using Sketch.Interface;
using System.Collections.Generic;

namespace Sketch.Busi
{
    public interface OutStream
    {
        bool SimpleFormat { get; set; }
        /// <summary>
        /// Whole objects go through Write or WriteObject, which both take a Base and return a bool.
        /// </summary>
        bool Write(Base skObj);
        bool WriteEditorText(string name, string str, bool simpleExport = false);
        bool WriteBool(string tag, bool value, bool simpleExport = false);
        bool WriteField(string tag, int value, bool simpleExport = false);
        bool WriteField(string tag, long value, bool simpleExport = false);
        bool WriteField(string tag, SktID value, bool simpleExport = false);
        bool WriteField(string tag, SktFaceID value, bool simpleExport = false);
        bool WriteField(string tag, double value, bool simpleExport = false);
        bool WriteField(string tag, UInt32 value, bool simpleExport = false);
        bool WriteField(string tag, string str, bool simpleExport = false);
        bool WriteField(string tag, PointD point, bool simpleExport = false);
        bool WriteField(string tag, GeomD polygon, bool simpleExport = false);
        /// <summary>
        /// These variants pass a prefix string as a separate argument next to the tag for long and
        /// UInt32 values.
        /// </summary>
        bool WriteField(string tag, string prefix, long value, bool simpleExport = false);
        bool WriteField(string tag, string prefix, UInt32 value, bool simpleExport = false);
        /// <summary>
        /// Unlike the other field writers, the byte array and PlaneEq overloads return void, so
        /// callers get no result from them.
        /// </summary>
        void WriteField(string tag, byte[] val, bool simpleExport = false);
        void WriteField(string tag, PlaneEq value, bool simpleExport = false);
        bool WriteObject(Base obj);
        /// <summary>
        /// Both key and value types must implement IConvertible, and the whole dictionary is
        /// written under one tag.
        /// </summary>
        bool WriteDictionary<tKey, tVal>(string tag, Dictionary<tKey, tVal> kvps)
            where tKey : IConvertible where tVal : IConvertible;

        /// <summary>
        /// Collection overloads are chosen by element type at compile time, while SktIDs and
        /// SktIDPath have their own overloads.
        /// </summary>
        bool WriteField(string tag, ICollection<int> values, bool simpleExport = false);
        bool WriteField(string tag, ICollection<UInt32> values, bool simpleExport = false);
        bool WriteField(string tag, ICollection<long> values, bool simpleExport = false);
        bool WriteField(string tag, ICollection<SktFaceID> ids, bool simpleExport = false);
        bool WriteField(string tag, ICollection<SktID> path, bool simpleExport = false);
        bool WriteField(string tag, SktIDPath idPath, bool simpleExport = false);
        bool WriteField(string tag, ICollection<double> values, bool simpleExport = false);
        bool WriteField(string tag, SktIDs ids, bool simpleExport = false);
    };
}
