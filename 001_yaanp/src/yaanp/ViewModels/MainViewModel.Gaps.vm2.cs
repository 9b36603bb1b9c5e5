using System.Runtime.CompilerServices;

namespace yaanp.ViewModels
{
    /// <summary>
    /// MainViewModel members that pieces .31-.60 use and no piece declares, written from their callers.
    /// </summary>
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// Switches the current judgement matrix between direct and inverse order (.43 IsScaleDirect /
        /// IsScaleInverse); the matrix regenerates its relative values when the order changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeCurrentJudgementMatrixInitDirectOrInverse(bool isInverse)
        {
            _currentJudgementMatrix.IsInversely = isInverse;
        }

        /// <summary>
        /// Ctrl+Shift+C in the main window (MainView.4, guarded by CanCopy): copies the selection of the
        /// diagram that has the focus.
        /// </summary>
        public void Copy()
        {
            _currentFocusDiagram?.Copy();
        }
    }
}
