/*
 * Groups compute their bounds from their children and pass profile settings down the tree without
 * generating toolpaths of their own.
 */
using System;
using System.Linq;

namespace Repetrel
{
    public class ZalnotraGroupElement : ZalnotraElement
    {
        /// <summary>
        /// Each child's UpdateRange runs first, so nested groups refresh bottom-up; with no
        /// children, X and Y stay at the sentinels and Width and Length read 0. ZMin stays 0, and
        /// ZMax becomes the largest child ZMax.
        /// </summary>
        public override void UpdateRange()
        {
            YMax = ZMax = XMax = float.MinValue;
            YMin = XMin = float.MaxValue;
            ZMin = 0;
            foreach (ZalnotraElement element in ChildObjects)
            {
                element.UpdateRange();
                XMin = Math.Min(XMin, element.XMin);
                XMax = Math.Max(XMax, element.XMax);
                YMin = Math.Min(YMin, element.YMin);
                YMax = Math.Max(YMax, element.YMax);
                ZMax = Math.Max(ZMax, element.ZMax);
            }
        }
        /// <summary>
        /// Only children are processed, and the group's own Path, Moves3D and offset lists are left
        /// untouched.
        /// </summary>
        public override void UpdatePathPoints(Point3D scale, Point3D offset, bool IsOffset = true)
        {
            foreach (ZalnotraElement element in ChildObjects)
            {
                element.ProfileDirectionType = ProfileDirectionType;
                element.ProfileDirectionVisible = ProfileDirectionVisible;
                element.LINENUM = LINENUM;
                element.LINESPACE = LINESPACE;
                element.ProfilePreview = ProfilePreview;
                element.ProfileOffsetOnly = ProfileOffsetOnly;
                element.ProfileOptionType = ProfileOptionType;
                element.ProfileFill = ProfileFill;
                element.UpdatePathPoints(scale, offset, IsOffset);
            }
        }
    }
}
