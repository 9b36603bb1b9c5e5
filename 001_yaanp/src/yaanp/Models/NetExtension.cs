using System;
using System.Windows;

namespace yaanp.Models
{
    /// <summary>
    /// Used by MainViewModel.87 ConnectionPointChanged: the angle, in degrees, of the line from one
    /// point to another against the horizontal at the bottom of the diagram (the y axis runs down the screen).
    /// </summary>
    public static class NetExtension
    {
        public static double AngleToBottomHorizontal(Point from, Point to)
        {
            return Math.Atan2(to.Y - from.Y, to.X - from.X) * 180.0 / Math.PI;
        }
    }
}
