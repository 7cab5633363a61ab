// Stand-in written for this project: the delegate types of the ZipEvents events, which the tree
// lacks. Each takes the event args the event raises.
namespace FenraTor
{
  public delegate void ReadingZipItemProgressionEventHandler( object sender, Xceed.FileSystem.ItemProgressionEventArgs e );

  public delegate void BuildingZipItemProgressionEventHandler( object sender, Xceed.FileSystem.ItemProgressionEventArgs e );

  public delegate void BuildingZipByteProgressionEventHandler( object sender, Xceed.FileSystem.ByteProgressionEventArgs e );

  public delegate void CopyingZipByteProgressionEventHandler( object sender, Xceed.FileSystem.ByteProgressionEventArgs e );

  public delegate void GatheringZipContentByteProgressionEventHandler( object sender, Xceed.FileSystem.ByteProgressionEventArgs e );

  public delegate void DiskRequiredEventHandler( object sender, DiskRequiredEventArgs e );
}
