/*
 * Builds an octree histogram of an image's colors and groups its densest cells into color
 * clusters. The constructor puts every pixel's three color coordinates into an octant tree
 * spanning the given bounds, then computes the mean and standard deviation of all octant counts
 * once. GetConcentrations picks the octants whose counts reach the mean plus a multiple of the
 * deviation. GetConcentrationClusters grows each such seed outward through its 26 neighboring
 * octants, claiming neighbors that pass a second threshold, and can merge clusters that meet. Each
 * cluster is returned as the set of colors it gathered.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Sys
{
    public class RgbCube
    {
        /// <summary>
        /// State of one growing cluster: the colors gathered so far, the components it will examine
        /// on its next turn, and the octant ids it has claimed.
        /// </summary>
        private class CubeCluster
        {
            public readonly HashSet<FloatColor> Colors;
            public Queue<IRgbCubeComponent> PotentialNeighbors;
            public readonly HashSet<string> MemberComponentIds;
            public CubeCluster(HashSet<FloatColor> colors, Queue<IRgbCubeComponent> potentialNeighbors, HashSet<string> memberComponentsIds)
            {
                Colors = colors;
                PotentialNeighbors = potentialNeighbors;
                MemberComponentIds = memberComponentsIds;
            }
        }

        /// <summary>
        /// Tree depth passed to every AddColor and used to size the neighbor step.
        /// </summary>
        private readonly int _depth;
        private readonly IRgbCubeComponent _octants;
        /// <summary>
        /// Passed by reference into the root's AddColor, which may update it.
        /// </summary>
        private int _subcubeCount;
        /// <summary>
        /// Set once in the constructor, so colors added later through AddColor do not move either
        /// threshold.
        /// </summary>
        private readonly double _countMean;
        private readonly double _countStdDev;

        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double ZMin { get; set; }
        public double ZMax { get; set; }

        public RgbCube(float[][] image, int imageWidth, int imageHeight, int depth, double xMin, double xMax, double yMin, double yMax, double zMin, double zMax)
        {
            _depth = depth;
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
            ZMin = zMin;
            ZMax = zMax;
            // Root octant at level 1 covering the whole bounded color range.
            _octants = new Octants(1, XMin, XMax, YMin, YMax, ZMin, ZMax);
            LoadImageIntoCube(image, imageWidth, imageHeight);

            // The statistics are taken only after the whole image has been loaded.
            double[] counts = GetOctantCounts();
            _countMean = ASV2Statistics.Mean(counts);
            _countStdDev = ASV2Statistics.StandardDeviation(counts, _countMean);
        }


        /// <summary>
        /// Each row holds width pixels of three consecutive floats, so pixel col starts at index
        /// col*3.
        /// </summary>
        private void LoadImageIntoCube(float[][] image, int width, int height)
        {
            for (int row = 0; row < height; row++)
            {
                for (int col = 0, pixel = 0; col < width; col++, pixel += 3)
                {
                    float cc1 = image[row][pixel];
                    float cc2 = image[row][pixel + 1];
                    float cc3 = image[row][pixel + 2];
                    AddColor(ref cc1, ref cc2, ref cc3);
                }
            }
        }

        /// <summary>
        /// Concatenates the counts reported by the root's eight children, in child order.
        /// </summary>
        public double[] GetOctantCounts()
        {
            List<double> counts = new List<double>();
            for (int i = 0; i < 8; i++)
            {
                IRgbCubeComponent subComponent = _octants.GetComponentAt(i);
                counts.AddRange(subComponent.GetOctantCounts());
            }
            return counts.ToArray();
        }

        public IRgbCubeComponent LookupOctantContainingColor(ref float labL, ref float labA, ref float labB)
        {
            return _octants.LookupOctantContainingColor(ref labL, ref labA, ref labB);
        }


        /// <summary>
        /// This is written to be called by an external process which already has a byte array    
        /// of the raw LAB values.
        /// </summary>
        /// <param name="cc1">first color cord (x)</param>
        /// <param name="cc2">second color cord (y)</param>
        /// <param name="cc3">third color cord (z)</param>
        public void AddColor(ref float cc1, ref float cc2, ref float cc3)
        {
            _octants.AddColor(ref cc1, ref cc2, ref cc3, ref _subcubeCount, _depth);
        }

       

        public List<IRgbCubeComponent> GetConcentrations(double concentrationThresholdMultiplier)
        {
            // The cast truncates toward zero: with mean 12.5, deviation 4 and multiplier 1.5 the
            // threshold is (int)18.5 = 18.
            int countThreshold = (int)(_countMean + concentrationThresholdMultiplier * _countStdDev);

            List<IRgbCubeComponent> concentrations = new List<IRgbCubeComponent>();
            for (int i = 0; i < 8; i++)
            {
                IRgbCubeComponent subComponent = _octants.GetComponentAt(i);
                concentrations.AddRange(subComponent.GetConcentrations(countThreshold));
            }
            return concentrations;
        }

        public List<HashSet<FloatColor>> GetConcentrationClusters(List<IRgbCubeComponent> concentrations, double clusterThresholdMultiplier, bool isRgb, bool combineAdjacentClusters)
        {
            // Same formula as GetConcentrations but with its own multiplier, so a cluster can take
            // in octants sparser than its seeds.
            var clusterCountThreshold = (int)(_countMean + clusterThresholdMultiplier * _countStdDev);
            List<HashSet<FloatColor>> colorClusters = GetColorClusters(concentrations, clusterCountThreshold, isRgb, combineAdjacentClusters);
            return colorClusters;
        }

        /// <summary>
        /// Breadth-first region growth shared among all clusters. Each seed starts with its own
        /// colors and itself as the one pending component. Clusters take turns from a queue: on its
        /// turn a cluster examines the components pending since its last turn, claims those at or
        /// above the threshold and queues their neighbors. It then goes back on the queue if
        /// anything new is pending, or counts as finished otherwise. An octant claimed by one
        /// cluster is never claimed by another.
        /// </summary>
        private List<HashSet<FloatColor>> GetColorClusters(IEnumerable<IRgbCubeComponent> initialConcentrations, int clusterCountThreshold, bool isRgb, bool combineAdjacentClusters)
        {
            // Ids claimed by any cluster, so each octant joins at most one cluster.
            var memberComponentIds = new HashSet<string>();
            var clusterQ = new Queue<CubeCluster>();
            var allClusters = new List<CubeCluster>();

            foreach (IRgbCubeComponent concentration in initialConcentrations)
            {
                // The seed's colors are in the cluster from the start, even if the seed itself
                // later fails the cluster threshold.
                var colors = new HashSet<FloatColor>(concentration.GetColors());
                var neighbors = new Queue<IRgbCubeComponent>();
                neighbors.Enqueue(concentration);
                var initialMemberComonentIds = new HashSet<string>();
                var cluster = new CubeCluster(colors, neighbors, initialMemberComonentIds);
                clusterQ.Enqueue(cluster);
            }

            while (clusterQ.Count > 0)
            {
                CubeCluster curCluster = clusterQ.Dequeue();
                // Works on a copy and empties the original, so neighbors queued during this pass
                // wait for the cluster's next turn.
                var curNeighbors = new Queue<IRgbCubeComponent>(curCluster.PotentialNeighbors);
                curCluster.PotentialNeighbors.Clear();

                while (curNeighbors.Count > 0)
                {
                    IRgbCubeComponent curNeighbor = curNeighbors.Dequeue();

                    //if we already found this one, ignore it
                    if (curNeighbor == null || curCluster.MemberComponentIds.Contains(curNeighbor.OctantId))
                        continue;

                    string curOctantId = curNeighbor.OctantId;

                    //    determine if its a candidate for the cluster (above the count threshold)
                    if (memberComponentIds.Contains(curOctantId))
                    {
                        //If we already used this one,     
                        if (combineAdjacentClusters)
                        {
                            //    - if the node is in the queue, merge the current cluster into the node
                            bool foundExtantCluster = false;
                            // The octant belongs to another cluster; if that cluster is still
                            // waiting in the queue, its colors, ids and pending neighbors move
                            // into the current cluster and it is taken out of the queue.
                            foreach (var cluster in clusterQ)
                            {
                                if (cluster.MemberComponentIds.Contains(curOctantId))
                                {
                                    foreach (var color in cluster.Colors)
                                    {
                                        curCluster.Colors.Add(color);
                                    }

                                    foreach (var id in cluster.MemberComponentIds)
                                    {
                                        curCluster.MemberComponentIds.Add(id);
                                    }

                                    foreach (var neighbor in cluster.PotentialNeighbors)
                                    {
                                        curCluster.PotentialNeighbors.Enqueue(neighbor);
                                    }

                                    foundExtantCluster = true;
                                    break;
                                }
                            }

                            if (foundExtantCluster)
                            {
                                // Rebuilds the queue without the absorbed cluster, keeping the
                                // rest in order.
                                var newClusterQ = new Queue<CubeCluster>(clusterQ.Count - 1);
                                foreach (var cluster in clusterQ)
                                {
                                    if (!cluster.MemberComponentIds.Contains(curOctantId))
                                        newClusterQ.Enqueue(cluster);
                                }
                                clusterQ.Clear();
                                clusterQ = newClusterQ;
                            }
                            else
                            {
                                // Otherwise the owner has already finished and has nothing
                                // pending, so only its colors and ids move over before it leaves
                                // the finished list.
                                CubeCluster extantCluster = null;
                                foreach (CubeCluster cluster in allClusters)
                                {
                                    if (cluster.MemberComponentIds.Contains(curOctantId))
                                    {
                                        foreach (var color in cluster.Colors)
                                        {
                                            curCluster.Colors.Add(color);
                                        }

                                        foreach (var id in cluster.MemberComponentIds)
                                        {
                                            curCluster.MemberComponentIds.Add(id);
                                        }
                                        extantCluster = cluster;
                                        foundExtantCluster = true;
                                        break;
                                    }
                                }
                                if (foundExtantCluster)
                                    allClusters.Remove(extantCluster);
                            }
                        }
                        //    - else skip it
                        continue;
                    }


                    // Only the first count is compared with the threshold; an empty list means no
                    // pixel fell in this octant.
                    List<double> curCounts = curNeighbor.GetOctantCounts();

                    //    Don't bother with empty ones (e.g. where image doesn't sample)
                    if (curCounts.Count == 0 || ((int)curCounts[0]) < clusterCountThreshold)
                        continue;

                    //    Add it to the list of cluster members
                    memberComponentIds.Add(curOctantId);
                    curCluster.MemberComponentIds.Add(curOctantId);
                    // A claimed octant adds its colors and, through GetNeighborsQueue, its 26
                    // neighbor lookups for the cluster's next turn.
                    foreach (FloatColor color in curNeighbor.GetColors())
                    {
                        curCluster.Colors.Add(color);
                    }

                    //    Find its neighbors, add them to the queue, and add them to the list of new-neighbor-cluster ids
                    foreach (IRgbCubeComponent neighbor in GetNeighborsQueue(curNeighbor, isRgb))
                        curCluster.PotentialNeighbors.Enqueue(neighbor);
                }

                //    Add the current cluster back to the queue (if any non-cluster-member neighbors found)
                if (curCluster.PotentialNeighbors.Count > 0)
                    clusterQ.Enqueue(curCluster);
                else
                    allClusters.Add(curCluster);
            }

            // Only finished clusters are returned; clusters merged into others have left both
            // lists by this point.
            var result = new List<HashSet<FloatColor>>(allClusters.Count);
            foreach (CubeCluster cluster in allClusters)
            {
                result.Add(cluster.Colors);
            }
            return result;
        }

       
        /// <summary>
        /// A neighbor center that no octant contains gives a null lookup and is dropped.
        /// </summary>
        private Queue<IRgbCubeComponent> GetNeighborsQueue(IRgbCubeComponent cubeComponent, bool isRgb)
        {
            List<FloatColor> neighborCenterColors = GetNeighborCenterColors(cubeComponent, isRgb);
            var neighborQueue = new Queue<IRgbCubeComponent>();
            foreach (FloatColor color in neighborCenterColors)
            {
                // The three channels are passed in as the lookup coordinates whether the cube
                // holds RGB or Lab values.
                var labL = color.Red;
                var labA = color.Green;
                var labB = color.Blue;

                IRgbCubeComponent cube = LookupOctantContainingColor(ref labL, ref labA, ref labB);
                if (cube != null)
                {
                    neighborQueue.Enqueue(cube);
                }
            }
            return neighborQueue;
        }

        /// <summary>
        /// Returns the set 26 colors that surround an rgb cube's center, within a cube at the next 
        /// higher depth (using the center of the cube as the ulb of the output cube)     
        ///     
        /// With respect to our model, every rgb cube has exactly 26 neighbors. (for the non-edge ones anyway). 
        /// Some times those neighbors contain 1-24 fewer cubes, ones which do not actually exist b/c 
        /// they had no pixels mapping to them. We forego dealing with these cubes (which for all time purposes
        /// can exist, but currently don't) and simply look at the neighborhood colors.
        /// </summary>
        /// <returns></returns>
        private List<FloatColor> GetNeighborCenterColors(IRgbCubeComponent rgbCubeComponent, bool isRgb)
        {
            // Steps one domain/2^depth away from the component's center on each axis and lists the
            // 26 points around it, leaving out the center; for RGB at depth 4 the step is 1/16 =
            // 0.0625, so a center at 0.5 gives neighbors at 0.4375 and 0.5625 on that axis.
            float cX = (float)GetRangeMid(rgbCubeComponent.XMin, rgbCubeComponent.XMax);
            float cY = (float)GetRangeMid(rgbCubeComponent.YMin, rgbCubeComponent.YMax);
            float cZ = (float)(GetRangeMid(rgbCubeComponent.ZMin, rgbCubeComponent.ZMax));
            float xDomain, yDomain, zDomain;
            // For Lab the call passes zDomain before yDomain, so the x, y and z steps come from
            // 100, 211 and 184.
            if (isRgb)
                GetRgbDomains(out xDomain, out yDomain, out zDomain);
            else
                GetLabDomains(out xDomain, out zDomain, out yDomain);

            float size = (float)(System.Math.Pow(2, _depth));
            float xShift = xDomain / size;
            float yShift = yDomain / size;
            float zShift = zDomain / size;

            float lX = cX - xShift;
            float lY = cY - yShift;
            float lZ = cZ - zShift;

            float uX = cX + xShift;
            float uY = cY + yShift;
            float uZ = cZ + zShift;

            // not super elegant but this is a little easier to debug and a litte more self descriptive. (and it works)
            var cs = new List<FloatColor>
            {
                new FloatColor(lX, lY, lZ, isRgb),
                new FloatColor(cX, lY, lZ, isRgb),
                new FloatColor(uX, lY, lZ, isRgb),

                new FloatColor(lX, cY, lZ, isRgb),
                new FloatColor(cX, cY, lZ, isRgb),
                new FloatColor(uX, cY, lZ, isRgb),

                new FloatColor(lX, uY, lZ, isRgb),
                new FloatColor(cX, uY, lZ, isRgb),
                new FloatColor(uX, uY, lZ, isRgb),



                new FloatColor(lX, lY, cZ, isRgb),
                new FloatColor(cX, lY, cZ, isRgb),
                new FloatColor(uX, lY, cZ, isRgb),

                new FloatColor(lX, cY, cZ, isRgb),
                new FloatColor(uX, cY, cZ, isRgb),

                new FloatColor(lX, uY, cZ, isRgb),
                new FloatColor(cX, uY, cZ, isRgb),
                new FloatColor(uX, uY, cZ, isRgb),


                new FloatColor(lX, lY, uZ, isRgb),
                new FloatColor(cX, lY, uZ, isRgb),
                new FloatColor(uX, lY, uZ, isRgb),

                new FloatColor(lX, cY, uZ, isRgb),
                new FloatColor(cX, cY, uZ, isRgb),
                new FloatColor(uX, cY, uZ, isRgb),

                new FloatColor(lX, uY, uZ, isRgb),
                new FloatColor(cX, uY, uZ, isRgb),
                new FloatColor(uX, uY, uZ, isRgb)
            };

            return cs;
        }

        /// <summary>
        /// RGB coordinates span a range of one on each axis.
        /// </summary>
        private static void GetRgbDomains(out float xDomain, out float yDomain, out float zDomain)
        {
            xDomain = 1;
            yDomain = 1;
            zDomain = 1;
        }

        /// <summary>
        /// Lab range widths per axis, used only for the neighbor step.
        /// </summary>
        private static void GetLabDomains(out float xDomain, out float yDomain, out float zDomain)
        {
            xDomain = 100;
            yDomain = 184;
            zDomain = 211;
        }

        /// <summary>
        /// Midpoint of the range; 0 and 1 give 0.5.
        /// </summary>
        public static double GetRangeMid(double min, double max)
        {
            return (min + (max - min) / 2);
        }
    }
}
