/*
 * Holds one room's share of multi-room input: a symbol tree document, a square-foot portion and a
 * room document. The value constructors pass the given objects through the copy constructors of
 * ABSymbolTree3Doc and XVRoomDoc instead of keeping the references handed in.
 */
using Core.Sys;
using Core.Data;


namespace XV
{
	public class MultiRoomInfo
	{
		/// <summary>
		/// Leaves _pRoom null and SFPortion at 0.
		/// </summary>
		public MultiRoomInfo()
		{
			InputData = new ABSymbolTree3Doc();
		}

		public MultiRoomInfo([NotNull] ABSymbolTree3Doc pInputData, double sfPortion, [NotNull] XVRoomDoc pRoom)
		{
			InputData = new ABSymbolTree3Doc(pInputData);
			SFPortion = sfPortion;
			_pRoom = new XVRoomDoc(pRoom);
		}

		public MultiRoomInfo([NotNull] MultiRoomInfo peer)
		{
			InputData = new ABSymbolTree3Doc(peer.InputData);
			SFPortion = peer.SFPortion;
			_pRoom = new XVRoomDoc(peer._pRoom);
		}

		///////////////////////////////////////
		// Properties
		///////////////////////////////////////

		[NotNull]
		public ABSymbolTree3Doc InputData { get; private set; }

		/// <summary>
		/// Private setter: the portion is fixed by whichever constructor ran.
		/// </summary>
		public double SFPortion { get; private set; }

		///////////////////////////////////////
		// Data Members
		///////////////////////////////////////

		private XVRoomDoc _pRoom;
	}
}
