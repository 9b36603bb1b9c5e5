using AnpLib.Algorithm;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using Caliburn.Micro;
using Common.Anp;
using FensaZa;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using yaanp.Controls;
using yaanp.Helper;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        /// <summary>
        /// The diagram must be a RadDiagram. Any other control type throws InvalidCastException
        /// before the helper runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDiagramDataString(object diagram)
        {
            return DiagramXmlHelper.GetDiagramDataString((RadDiagram)diagram);
        }

    }
}
