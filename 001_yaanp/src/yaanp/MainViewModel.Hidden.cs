#pragma warning disable 1591
#pragma warning disable 436

namespace yaanp
{
    namespace ViewModels
    {
        
        /// <summary>
        /// MainViewModel
        /// </summary>
        public partial class MainViewModel : Caliburn.Micro.Screen
        {
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                // Runs a static initialisation routine. It takes no arguments and returns nothing.
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetLicenseStatus()
            {
                // The returned status object is untyped here. Callers cast it to whatever type
                // they expect.
                return License.Status.I8k3AJP1C();
            }
            
        }
    }
}
#pragma warning restore 1591
