/*
 * Records which gable faces of two RIPrimGableHip primitives are shared, across all four A/B
 * pairings, and decides whether the two connect. GetReverse gives the same record as seen from the
 * second primitive.
 */
using Sketch.Interface.Extras;
using Sketch.Sys;
namespace Sketch.Busi
{
	public struct CombineConnections
	{
		/// <summary>
		/// A means A-with-A and B means B-with-B. A1B2 is face A of the first primitive with face B
		/// of the second, and B1A2 is the other way round.
		/// </summary>
		private bool A;
		private bool A1B2;
		private bool B1A2;
		private bool B;

		public bool Set( RIPrimGableHip prim1, RIPrimGableHip prim2, bool testOppFaceSlopes )
		{
         A = RIFace.AreSharedFaces( prim1.GableFaceA, prim2.GableFaceA );
         A1B2 = RIFace.AreSharedFaces( prim1.GableFaceA, prim2.GableFaceB );
         B1A2 = RIFace.AreSharedFaces( prim1.GableFaceB, prim2.GableFaceA );
         B = RIFace.AreSharedFaces( prim1.GableFaceB, prim2.GableFaceB );

			bool hasMatchingFaces = A || A1B2 || B1A2 || B;

			// With slope testing on, the first shared pair in the order A, B, A1B2, B1A2 picks the
			// two faces opposite it, and only their slopes decide the result. For example, when A
			// is shared, both B faces are compared.
			if( hasMatchingFaces && testOppFaceSlopes )
			{
				RIFace faceB1 = null;
				RIFace faceB2 = null;
				if( A )
				{
					faceB1 = prim1.GableFaceB;
					faceB2 = prim2.GableFaceB;
				}
				else if( B )
				{
					faceB1 = prim1.GableFaceA;
					faceB2 = prim2.GableFaceA;
				}
				else if( A1B2 )
				{
					faceB1 = prim1.GableFaceB;
					faceB2 = prim2.GableFaceA;
				}
				else if( B1A2 )
				{
					faceB1 = prim1.GableFaceA;
					faceB2 = prim2.GableFaceB;
				}
				if( faceB1 != null && faceB2 != null )
					return SktMathExt.EQ( faceB1.PlaneEq.GetSlopeInches(), faceB2.PlaneEq.GetSlopeInches() );
				return false;
			}
			return hasMatchingFaces;
		}

      public CombineConnections GetReverse()
      {
         var revConn = new CombineConnections();
         // Assigning this copies every flag. Only the cross pairings are then swapped, because
         // A1B2 seen from the second primitive is B1A2, while A and B read the same either way.
         revConn = this;
         bool swapVal = revConn.A1B2;
         revConn.A1B2 = revConn.B1A2;
         revConn.B1A2 = swapVal;
         return revConn;

      }
   }

}
