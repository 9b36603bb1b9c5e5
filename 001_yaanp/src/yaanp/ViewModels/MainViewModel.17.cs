using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using yaanp.DataStructures;
using yaanp.Helper;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SurveyCustomInputFieldAddingNewDataItem(GridViewAddingNewEventArgs e)
        {
            // New grid rows start with an empty text and 1 as the second argument.
            Models.CustomInfoOfSurvey ci = new Models.CustomInfoOfSurvey("", 1);
            e.NewObject = ci;
        }

    }
}
