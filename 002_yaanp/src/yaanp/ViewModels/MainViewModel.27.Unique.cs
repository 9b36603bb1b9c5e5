using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using Common.Settings;
using Fce.Common;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Commands

        #endregion
        #region EventHandlers

#endregion
    }
}
