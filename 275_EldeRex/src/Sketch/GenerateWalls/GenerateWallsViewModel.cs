/*
 * Runs exterior wall generation for a set of levels and reports progress through two observable
 * values. One holds a busy flag, and the other is a one-shot event that signals completion.
 */
using Android.Arch.Lifecycle;
using System.Collections.Generic;
using Ixdalor.Helpers;
using Sketch.Interface;
using EldeRex.AndroidShared.LiveData;

namespace EldeRex.Sketch.GenerateWalls
{
    public class GenerateWallsViewModel : Android.Arch.Lifecycle.ViewModel
    {
        public ILiveData<bool> WallsGenerated => _wallsGenerated;

        public ILiveData<bool> GeneratingWalls => _generatingWalls;

        private SingleLiveEvent<bool> _wallsGenerated = new SingleLiveEvent<bool>();
        private MutableLiveData<bool> _generatingWalls = new MutableLiveData<bool>();

        public GenerateWallsViewModel() : base()
        {
        }

        /// <summary>
        /// Generation runs on the calling thread. `PostValue` only queues updates, so observers see
        /// busy, then idle, then the completion event after this method returns.
        /// </summary>
        public void GenerateWalls(IEnumerable<LevelData> levels, IGenerateWallsHelper generateWallsHelper)
        {
            _generatingWalls.PostValue(true);

            generateWallsHelper.GenerateExteriorWalls(levels);

            _generatingWalls.PostValue(false);
            _wallsGenerated.PostValue(true);
        }
    }
}
