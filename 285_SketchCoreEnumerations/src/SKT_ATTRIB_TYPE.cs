namespace Sketch.CoreEnumerations
  {
  public enum SKT_ATTRIB_TYPE
    {
      /// <summary>
      /// The members are numbered 0 to 3 in the order listed.
      /// </summary>
      ATTRIB_BOOLEAN = 0,
      ATTRIB_OPTION, 		 // ATTRIB_OPTION:	the attribute has a fixed list of options (sk2ir)
      ATTRIB_QUALITY,		 // ATTRIB_QUALITY:	the attribute is a simple unitless amount (sk2priv)
      ATTRIB_MEASUREMENT // ATTRIB_MEASUREMENT: the attribute is a measurement (sk2priv)
    };
  }
