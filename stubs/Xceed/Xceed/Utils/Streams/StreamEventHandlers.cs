// Stand-in written for this project: the delegate types of the stream events of the zip
// library's stream utilities (MemoryHandlerStream, NotifyStream), which the tree lacks.
using System;

namespace Xceed.Utils.Streams
{
  internal delegate void ClosingStreamEventHandler( object sender, EventArgs e );

  internal delegate void ClosingStreamEventHandler2( object sender, NotifyStreamArgs e );

  internal delegate void ReadingFromStreamEventHandler( object sender, DataNotifyStreamArgs e );

  internal delegate void WritingToStreamEventHandler( object sender, DataNotifyStreamArgs e );
}
