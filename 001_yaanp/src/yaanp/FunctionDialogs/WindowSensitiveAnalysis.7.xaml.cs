using FensaZa;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using yaanp.DataStructures;
using yaanp.Models;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Interaktionslogik für WindowSensitiveAnalysis.xaml
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
        
    }
}
