/*
 * Holds a topic row and derives image file names from its code, e.g. "T1" gives "T1-thum.jpg" and
 * "T1.jpg".
 */
using System;

namespace Shared.RefSearch
{
    public class RSTopic
    {
        public long Id { get; set; }
        public string Code { get; set; }
        public string Type { get; set; }
        public string Thumbnail { get { return Code + "-thum.jpg"; } }
        public string FullImage { get { return Code + ".jpg"; } }
    }
}
