using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Common.DataStruct;
using FuzzyComprehensiveEvaluation.Model;
using Telerik.Windows.Controls.GridView;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
	public partial class MainViewModel : Screen
	{
	}
}
