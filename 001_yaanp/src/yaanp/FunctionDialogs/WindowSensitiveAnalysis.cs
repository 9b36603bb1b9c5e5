using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using FensaZa;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs
{
	/// <summary>
	/// WindowSensitiveAnalysis.xaml 的交互逻辑
	/// </summary>
	public partial class WindowSensitiveAnalysis : Window
	{
	}
}
