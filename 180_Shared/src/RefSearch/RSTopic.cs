/*
 * Reference search topic whose image file names derive from Code, e.g. Code "T1" gives
 * "T1-thum.jpg" and "T1.jpg".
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
