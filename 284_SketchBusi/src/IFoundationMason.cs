/*
 * Foundation framer that is given separate footing, concrete and CMU wall sets, plus slab rooms.
 */
using Sketch.Data;

namespace Sketch.Busi
{
    public interface IFoundationMason : IFramer, IAlgorithm
    {
        void SetFootingWalls(Walls footingWalls);
        void SetConcreteFoundationWalls(Walls concreteFoundationWalls);
        void SetCmuFoundationWalls(Walls cmuFoundationWalls);

        void SetSlabs(Rooms slabs);
    }
}
