/*
 * Pairs a roof's display name with its ID, measurement type, import time and wireframe flag, or
 * pairs its name with its code.
 */
using System;

namespace Sketch.Interface
{
    public class RoofNameAndId
    {
        public int ID { get; set; }
        public string DisplayName { get; set; }
        public MeasurementType Type { get; set; }

        public DateTime DateImported { get; set; }

        public bool RoofAsWireFrame { get; set; }

        /// <summary>
        /// Formatting the object as text shows DisplayName, which may be null.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }

    public class RoofNameAndCode
    {
        public string Name { get; }
        public string Code { get; }

        public RoofNameAndCode(string name, string code)
        {
            Name = name;
            Code = code;
        }
    }
}
