using System;
using System.Linq;

namespace Sketch.CoreEnumerations
    {
    /// <summary>
    /// PropGroup
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class PropGroupAttribute : Attribute
      {
      private readonly string _rcID;
      private readonly bool _isCollapsedByDefault;

      /// <summary>
      /// Both values are stored in private fields only; this class exposes no getter for them.
      /// </summary>
      public PropGroupAttribute(string rcID, bool isCollapsedByDefault)
        {
        _rcID = rcID;
        _isCollapsedByDefault = isCollapsedByDefault;
        }
      }
}
