/*
 * Holds measurement data for a grouping: missing walls, subrooms, sketch variables and a printable
 * ceiling height. The containers start null and are created lazily, the missing wall list on the
 * first add and subrooms and variables on the first read. Counts and lookups therefore have to
 * handle the uncreated state. Copy takes another object's data, making new containers, and keeps
 * this object's own container wherever the source never created one.
 */
using System;
using System.Collections.Generic;

using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public class DimensionsElement
    {

        /// <summary>
        /// Don't like the way this is done, but dictionary is bad for xml caching, as is a list that is not part of a class
        /// </summary>
        private List<MissingWallElement> _missingWalls;

        private GroupingElementCollection _subrooms = null;

        private SketchVars _variables = null;

        private string _printableCeilingHeight = null;

        public DimensionsElement()
        {
        }

        public void AddMissingWall(MissingWallElement missingWall)
        {
            if (_missingWalls == null)
            {
                _missingWalls = new List<MissingWallElement>();
            }

            _missingWalls.Add(missingWall);
        }

        public MissingWallElement GetMissingWall(int index)
        {
            // Returns null before any wall is added and for an index at or past the end; a
            // negative index on a non-empty list reaches the indexer and throws.
            if ((_missingWalls == null) || (_missingWalls.Count == 0) || (_missingWalls.Count <= index))
            {
                return null;
            }
            return _missingWalls[index];
        }

        public int MissingWallCount
        {
            get
            {
                // Reports 0 while the list is uncreated, without creating it.
                if (_missingWalls == null)
                {
                    return 0;
                }
                else
                {
                    return _missingWalls.Count;
                }
            }
        }

        public string PrintableCeilingHeight
        {
            get
            {
                return _printableCeilingHeight;
            }
            set
            {
                _printableCeilingHeight = value;
            }
        }

        public GroupingElementCollection Subrooms
        {
            get
            {
                // Reading always yields a collection, so callers can add to it without a null
                // check.
                if (_subrooms == null)
                {
                    _subrooms = new GroupingElementCollection();
                }

                return _subrooms;
            }
        }

        public SketchVars Variables
        {
            get
            {
                // The setter can store null, but the next read replaces it with an empty
                // SketchVars.
                if (_variables == null)
                {
                    _variables = new SketchVars();
                }

                return _variables;
            }
            set
            {
                _variables = value;
            }
        }


        public void Copy(DimensionsElement copyFromDims)
        {
            // Overwritten even when the source value is null.
            _printableCeilingHeight = copyFromDims._printableCeilingHeight;

            if (copyFromDims._variables != null)
            {
                Variables = new SketchVars(copyFromDims._variables);
            }

            if (copyFromDims._subrooms != null)
            {
                // A new list over the same GroupingElement objects, so later adds or removes stay
                // separate while edits to a shared subroom show in both.
                _subrooms = new GroupingElementCollection(copyFromDims._subrooms);
            }

            if (copyFromDims._missingWalls != null)
            {
                // Same sharing as subrooms: a separate list, with the same MissingWallElement
                // instances.
                _missingWalls = new List<MissingWallElement>(copyFromDims._missingWalls);
            }
        }
    }
}
