// Out of the build: OpenButtonClicked of MainViewModel.52, moved unchanged. It calls OpenInner, which is out
// (MainViewModel.53.Out.cs: MainModel has no open). Cuts: the open button.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AnpLib.DataStructure;
using yaanp.Models;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Microsoft.Win32;
using Newtonsoft.Json.Converters;
using Point = System.Windows.Point;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using AnpLib;
using AnpLib.Common;
using Jace;
using FormsClipboard = System.Windows.Forms.Clipboard;
using System.Security.Cryptography;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Opens by way of OpenInner with no path and both flags false.
        /// </summary>
        public void OpenButtonClicked()
        {
            OpenInner(null, false, false);
        }

    }
}
