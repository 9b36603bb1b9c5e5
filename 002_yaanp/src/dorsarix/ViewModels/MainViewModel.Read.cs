using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Common.Utilities;

namespace yaanp.ViewModels
{
	public partial class MainViewModel
	{
	}
}
