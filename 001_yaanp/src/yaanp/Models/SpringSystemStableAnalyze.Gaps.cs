using System;
using System.Collections.Generic;
using System.Linq;

namespace yaanp.Models
{
    /// <summary>
    /// Written from its caller (MainViewModel.87 ExecDrivePoint, run after a drive point is dragged): the network's
    /// structure as a system of springs of equal stiffness, one for each link with a drive point. A dragged drive
    /// point pulls the link's source by its displacement and its target the other way; an element is in balance when
    /// the pulls at it cancel, and the system is stable when every element is.
    /// </summary>
    public class SpringSystemStableAnalyze
    {
        private readonly NetWorkModel _network;

        public SpringSystemStableAnalyze(NetWorkModel network)
        {
            _network = network;
        }

        /// <summary>
        /// The resulting pull at each element, by its text.
        /// </summary>
        public Dictionary<string, double> Forces { get; } = new Dictionary<string, double>();

        public bool IsStable { get; private set; }

        public void ExecAnalyze()
        {
            Forces.Clear();
            foreach (var point in _network.DrivePoints)
            {
                AddForce(point.Source, point.DisplacementLength);
                AddForce(point.Target, -point.DisplacementLength);
            }
            IsStable = Forces.Values.All(force => Math.Abs(force) < 1e-9);
        }

        private void AddForce(string element, double force)
        {
            Forces.TryGetValue(element ?? string.Empty, out double sum);
            Forces[element ?? string.Empty] = sum + force;
        }
    }
}
