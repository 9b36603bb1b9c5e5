using System.Configuration;

#pragma warning disable 1591

namespace yaanp.ViewModels
{
    /// <summary>
    /// Members that the MainViewModel pieces use and no piece declares, written from their callers
    /// (issue 8). The accessors keep the style of the NoInlining helpers in yaanp/MainViewModel.cs.
    /// </summary>
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Separator between the words of a result caption (MainViewModel_workerCalc: expert text,
        /// expert name and group/decision text).
        /// </summary>
        private const string textSpace = " ";

        /// <summary>
        /// The invalidated licence file that InvalidateLicense reads and InvalidateLicenseDeleteFile
        /// removes (.71). The path is the one the 002 copy of InvalidateLicenseDeleteFile reads from
        /// the application settings.
        /// </summary>
        private readonly string _invalidLicenseFileName = ConfigurationManager.AppSettings[@"LicenseLocalFileName"];

        /// <summary>
        /// Id of the element that owns the judgement matrix (the model object looked up by name in .31).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetIdOfElement(object c)
        {
            return ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).UpperElementId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNetworkIdOfElement(object c)
        {
            return ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).NetworkId;
        }

        /// <summary>
        /// The cluster of the compared (lower) elements, the other cluster than the owner element's.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTheOtherClusterId(object c)
        {
            return ((AnpLib.JudgementMatrix.JudgementMatrix)(c)).OwnerClusterId;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLeftElementIdForRelativeValue(object c)
        {
            return ((AnpLib.JudgementMatrix.RelativeValue)(c)).Element1Id;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRightElementIdForRelativeValue(object c)
        {
            return ((AnpLib.JudgementMatrix.RelativeValue)(c)).Element2Id;
        }
    }
}
