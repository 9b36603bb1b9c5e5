using System;
using System.Reflection;

namespace yaanp.Models
{
    /// <summary>
    /// The program's version, which MainModel.New stamps a new model with.
    /// </summary>
    public static class Utility
    {
        public static Version GetProductVersion() => Assembly.GetExecutingAssembly().GetName().Version;
    }
}
