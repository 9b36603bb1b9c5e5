using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.Windows.Diagrams.Core;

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

        /// <summary>
        /// Keys and values of the connection-bridge choice (.42), as LoadSettings reads them back: one
        /// key per style, "True" for the chosen one.
        /// </summary>
        private const string ConnectionBridgeNoneSettingKey = "AnpConnectionBridge";
        private const string ConnectionBridgeBowSettingKey = "AnpConnectionBridgeBow";
        private const string ConnectionBridgeGapSettingKey = "AnpConnectionBridgeGap";
        private const string CheckedSettingValue = "True";
        private const string UncheckedSettingValue = "False";

        /// <summary>
        /// The program's settings file (.42 writes the bridge choice there).
        /// </summary>
        private static string GetSettingsFilePath()
        {
            return Const.ConfigFilePathname;
        }

        /// <summary>
        /// Same size / width / height / angle of the ribbon (.55): the selected shapes of the focused
        /// diagram take the width, height or rotation of the first selected shape.
        /// </summary>
        private void SameSize(bool withWidth, bool withHeight, bool withAngle)
        {
            if (_currentFocusDiagram == null) return;
            var shapes = _currentFocusDiagram.SelectedItems.OfType<IShape>().ToList();
            if (shapes.Count < 2) return;

            var first = shapes[0];
            foreach (var shape in shapes.Skip(1))
            {
                if (withWidth) shape.Width = first.Width;
                if (withHeight) shape.Height = first.Height;
                if (withAngle && shape is ISupportRotation rotated && first is ISupportRotation firstRotated)
                    rotated.RotationAngle = firstRotated.RotationAngle;
            }

            Dirty = true;
        }
    }
}
