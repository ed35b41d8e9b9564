/*
 * Fits a saved map onto the current one and copies over the saved cells the current map lacks.
 * CompareMaps slides the saved map across every offset at which the two maps overlap. At each
 * offset, CompareMapOffset scores it in a MapCompare record, using the first three layers of each
 * overlapping cell. The best valid offset wins, unless two offsets both match fully, which is
 * treated as ambiguous. MergeMap then adds the saved cells, shifted by an offset, into empty
 * places of the current map.
 */
using Common.Utility;
using CrossfireCore.ManagedObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Crossfire.GameWindows.MiniMap
{
    public static class MapObjectMerger
    {
        /// <summary>
        /// Tries every horizontal and vertical offset at which at least one cell overlaps. For
        /// example, a saved map 3 wide and a current map 4 wide give offsets -2 to 3, six
        /// positions, per axis. Returns false when no offset matches any cell, when the top two are
        /// both valid at 100 percent, or when none is valid. In those cases the out values are left
        /// past the last offset tried and are not a fit.
        /// </summary>
        public static bool CompareMaps(MapObject currentMap, MapObject savedMap, out int offsetX, out int offsetY)
        {
            List<MapCompare> results = new List<MapCompare>();

            // starting offsetX/Y position is set so that bottom right corner of saved map overlaps top left corner of current map
            offsetX = 1 - savedMap.Width;
            offsetY = 0;

            for (int x = 0; x < savedMap.Width + currentMap.Width - 1; x++)
            {
                offsetY = 1 - savedMap.Height;
                for (int y = 0; y < savedMap.Height + currentMap.Height - 1; y++)
                {
                    results.Add(CompareMapOffset(currentMap, savedMap, offsetX, offsetY));
                    offsetY++;
                }
                offsetX++;
            }

            // Offsets with no matching cells are dropped, which also ensures checkedCells is above
            // zero for the percentage. Ties in match rate go to the offset that compared more
            // cells.
            List<MapCompare> ordered = results
                .Where(x => x.matchedCells > 0)
                .OrderByDescending(x => x.matchedPercent)
                .ThenByDescending(x => x.checkedCells)
                .ToList();

            if (ordered.Count == 0)
            {
                return false; // no maps have matches
            }
            else if (ordered.Count > 1 && ordered[0].IsValid && ordered[0].matchedPercent == 100 && ordered[1].IsValid && ordered[1].matchedPercent == 100)
            {
                return false; // too suspicious, probably one map is included in another
            }

            // The first entry may be invalid, for example a 100 percent match on only a few cells,
            // so the search moves down to the first entry that passes IsValid.
            MapCompare best = ordered.FirstOrDefault(x => x.IsValid);
            if (best == null)
            {
                return false;
            }

            offsetX = best.offsetX;
            offsetY = best.offsetY;

            return true;
        }

        /// <summary>
        /// Holds the tally for one trial offset. The counters are filled by CompareMapOffset, and
        /// IsValid applies the fixed thresholds to them.
        /// </summary>
        public class MapCompare
        {
            // min percent of checked tiles which must match
            private const int ValidMatchPercent = 90;
            // min count of tiles which are compared
            private const int ValidChecked = 15;
            // valid number of different face pictures, ignoring faces with no pictures
            private const int ValidUniqueFaces = 5;

            public int offsetX;
            public int offsetY;

            public int totalCount;

            /// <summary>
            /// Count of checks where both maps didn't contain any tile
            /// </summary>
            public int bothNull;

            /// <summary>
            /// Count of checks where only one map contained any tile
            /// </summary>
            public int oneNull;

            /// <summary>
            /// Count of checked tiles old map had
            /// </summary>
            public int validSaved;

            /// <summary>
            /// Count of checked tiles current map had
            /// </summary>
            public int validCurrent;

            /// <summary>
            /// Count of checked existing tiles
            /// </summary>
            public int checkedCells;

            /// <summary>
            /// Count of checked matching existing tiles
            /// </summary>
            public int matchedCells;

            /// <summary>
            /// Count of checked non matching existing tiles
            /// </summary>
            public int mismatched;

            /// <summary>
            /// Count of checked tiles accepted because their faces were in the list of exchangeable backgrounds
            /// </summary>
            public int pairmatch;

            public List<Tuple<int, int>> facemismatches = new List<Tuple<int, int>>();

            /// <summary>
            /// Only meaningful when checkedCells is above zero; otherwise the division gives NaN.
            /// The two percentages below are used only in ToString.
            /// </summary>
            public float matchedPercent { get { return (matchedCells / (float)checkedCells) * 100f; } }

            public float savedPercent { get { return (checkedCells / (float)validSaved) * 100f; } }

            public float currentPercent { get { return (checkedCells / (float)validCurrent) * 100f; } }

            public int UniqueFaces { get { return searchedFaces.Count; } }

            /// <summary>
            /// For example, 18 cells compared with 17 matched gives about 94.4 percent. That passes
            /// the 90 percent and 15 cell minimums if at least 5 distinct positive faces were seen.
            /// </summary>
            public bool IsValid
            {
                get
                {
                    return matchedPercent >= ValidMatchPercent &&
                        checkedCells >= ValidChecked &&
                        !(UniqueFaces < ValidUniqueFaces);
                }
            }

            public List<int> searchedFaces = new List<int>();

            public override string ToString()
            {
                return
                    $"{offsetX} x {offsetY} ->" +
                    $" IsValid:{IsValid}" +
                    $" Checked:{checkedCells}" +
                    $" Matched:{matchedCells} ({matchedPercent:F2}%)" +
                    $" UniqueFaces:{UniqueFaces}" +
                    $" UsedPairs:{pairmatch}" +
                    $" CheckedInCurrent: {checkedCells}/{validCurrent} ({currentPercent:F2}%)" +
                    $" CheckedInSaved: {checkedCells}/{validSaved} ({savedPercent:F2}%)";
            }
        }

        /// <summary>
        /// Compares saved cell (ix, iy), counted from the saved map's minimum corner, with the
        /// current cell at the current map's minimum corner plus (ix + offsetX, iy + offsetY).
        /// Cells present on only one side are counted but not compared.
        /// </summary>
        public static MapCompare CompareMapOffset(MapObject currentMap, MapObject savedMap, int offsetX, int offsetY)
        {
            // Face pairs in this list are accepted as equal in either order. They are counted in
            // pairmatch instead of as a mismatch.
            var backgroundsToMatch = new List<Tuple<int, int>>()
            {
                Tuple.Create(2119, 2118),
                Tuple.Create(4647, 2118),
                Tuple.Create(2119, 4647)
            };
            MapCompare compare = new MapCompare { offsetX = offsetX, offsetY = offsetY };

            var faceList = new List<int>();

            for (int ix = 0; ix < savedMap.Width; ix++)
            {
                for (int iy = 0; iy < savedMap.Height; iy++)
                {
                    compare.totalCount++;

                    MapCell mapCell2 = savedMap.GetCell(savedMap.MinX + ix, savedMap.MinY + iy); // saved
                    MapCell mapCell1 = currentMap.GetCell(currentMap.MinX + ix + offsetX, currentMap.MinY + iy + offsetY); // new

                    if (mapCell1 == null && mapCell2 == null)
                    {
                        compare.bothNull++;
                        continue;
                    }

                    if (mapCell1 != null)
                    {
                        compare.validCurrent++;
                    }

                    if (mapCell2 != null)
                    {
                        compare.validSaved++;
                    }

                    if (mapCell1 == null || mapCell2 == null)
                    {
                        compare.oneNull++;
                        continue;
                    }

                    compare.checkedCells++;

                    bool matched = true;

                    // A cell matches only if, in each of its first three layers, the animation
                    // flag, smooth level and face agree. The first difference that is not an
                    // accepted pair stops the check for that cell.
                    for (int iLayer = 0; iLayer < 3; iLayer++)
                    {
                        var c1 = mapCell1.Layers[iLayer];
                        var c2 = mapCell2.Layers[iLayer];

                        if (c1.IsAnimation != c2.IsAnimation)
                        {
                            matched = false;
                            break;
                        }
                        if (c1.SmoothLevel != c2.SmoothLevel)
                        {
                            matched = false;
                            break;
                        }
                        // Faces are recorded only for layers reached before any break, so
                        // UniqueFaces reflects what was actually compared.
                        faceList.Add(c1.Face);
                        faceList.Add(c2.Face);

                        if (c1.Face != c2.Face)
                        {
                            bool listMatch = false;
                            foreach (var pair in backgroundsToMatch)
                            {
                                if ((c1.Face == pair.Item1 && c2.Face == pair.Item2) || (c1.Face == pair.Item2 && c2.Face == pair.Item1))
                                {
                                    compare.pairmatch++;
                                    listMatch = true;
                                    break;
                                }
                            }
                            // An accepted pair ends the layer loop with matched still true, so the
                            // remaining layers of that cell are not checked.
                            if (listMatch)
                                break;

                            // A mismatch where either side has face 0 still fails the cell, but it
                            // is not logged in facemismatches.
                            if (c1.Face != 0 && c2.Face != 0)
                            {
                                compare.facemismatches.Add(Tuple.Create(c1.Face, c2.Face));
                            }
                            matched = false;
                            break;
                        }
                    }

                    if (matched)
                    {
                        compare.matchedCells++;
                    }
                    else
                    {
                        compare.mismatched++;
                    }
                }
            }

            // Keeps the distinct faces above 0, so empty layers do not count toward the
            // unique-face threshold.
            compare.searchedFaces = faceList.OrderBy(x => x).Distinct().Where(x => x > 0).ToList();

            return compare;
        }

        /// <summary>
        /// Shifts each saved cell by the given offset from its world coordinates. It sets the cell
        /// into the current map only where no cell exists yet, so cells already in the current map
        /// are kept. Always returns true.
        /// </summary>
        public static bool MergeMap(MapObject currentMap, MapObject savedMap, int offsetX, int offsetY)
        {
            foreach (var item in savedMap.Cells)
            {
                int new_x = item.WorldX + offsetX;
                int new_y = item.WorldY + offsetY;

                if (currentMap.GetCell(new_x, new_y) == null)
                {
                    // The cell returned by SaveCell gets the shifted coordinates before it is
                    // stored.
                    var cell = item.SaveCell();
                    cell.WorldX = new_x;
                    cell.WorldY = new_y;

                    currentMap.SetCell(cell);
                }
            }

            return true;
        }
    }
}
