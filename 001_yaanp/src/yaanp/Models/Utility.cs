using System;
using System.Reflection;

namespace yaanp.Models
{
    /// <summary>
    /// Written from its caller (MainModel.New, which stamps a new model with the program's version); declared nowhere
    /// in the first commit.
    /// </summary>
    public static class Utility
    {
        public static Version GetProductVersion() => Assembly.GetExecutingAssembly().GetName().Version;
    }
}
