using Caliburn.Micro;
using System.Windows;
using Const;
using Fce.Common;
using Microsoft.WindowsAPICodePack.Dialogs;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions.IndexAndLookup;
using dorsarix.FunctionDialogs;
using dorsarix.Models;

namespace dorsarix.ViewModels
{
    public partial class MainViewModel : Screen
    {
    }
}
