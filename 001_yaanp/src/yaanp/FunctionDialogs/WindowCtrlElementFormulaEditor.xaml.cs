/*
 * Lets the user build an arithmetic formula over control-criterion variables in a WPF dialog,
 * validate it with the Jace parser, test-evaluate it, and return it as a
 * CtrlCriteriaIntegerFormula when the dialog closes with a true result. Every button and the list
 * double-click append text to the view model's BaseFormulaString and then call CheckFormula, whose
 * return value becomes FullFormulaString. CheckFormula runs IsFormulaLegal, expands each criterion
 * name with GenFullFormula, and rebuilds the weight and alternative variable lists through
 * GenVariables, which ends by computing a test result with TestingCalc. The legality flag set
 * there decides what the OK button does. Each handler reads its state from a
 * WindowCtrlElementFormulaEditorViewModel in DataContext and does nothing when that is absent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Globalization;
using Telerik.Windows.Controls;

using AnpLib.Common;
using AnpLib.DataStructures;
using AnpLib.FormulaRelated;
using yaanp.ViewModels;
using Jace;
using Jace.Execution;
using Jace.Operations;
using Jace.Tokenizer;
namespace yaanp.FunctionDialogs
{
    public partial class WindowCtrlElementFormulaEditor : Window
    {
        /// <summary>
        /// Set only by CheckFormula, and true only when the last checked base formula passed
        /// IsFormulaLegal. RadButtonOk_Click reads it to choose between saving the formula and
        /// asking whether to discard it.
        /// </summary>
        private bool _isCurrentFormulaLegal;
        /// <summary>
        /// Result handed back to the caller. It holds the incoming formula when that formula
        /// matched the criteria. RadButtonOk_Click replaces it with a new instance built from the
        /// edited text, or with null when the accepted formula has no variable list.
        /// </summary>
        private CtrlCriteriaIntegerFormula _formulaInfo = null;
        public CtrlCriteriaIntegerFormula FormulaInfo
        {
            get
            {
                return _formulaInfo;
            }
            set
            {
                _formulaInfo = value;
            }
        }
        /// <summary>
        /// Leaves DataContext unset, so every handler's view-model type check fails and the window
        /// does nothing; FormulaInfo keeps its null default.
        /// </summary>
        public WindowCtrlElementFormulaEditor()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// The view model is attached before anything else, because CheckFormulaWithCtrlCriteria's
        /// caller and CheckFormula both read it from DataContext. An existing formula is loaded
        /// only when its variables match the supplied criteria by element id. Otherwise, if a
        /// formula was given, the user is told it must be re-entered and the editor starts empty.
        /// </summary>
        public WindowCtrlElementFormulaEditor(List<IdTextPair> ctrlCriteria, CtrlCriteriaIntegerFormula formula)
        {
            InitializeComponent();
            var vm = new WindowCtrlElementFormulaEditorViewModel();
            this.DataContext = vm;
            vm.ControlCriteria = ctrlCriteria;
            // The view collection is passed, so any renaming done by the check changes the very
            // items the list shows and that later Prefix lookups use. A null formula makes this
            // false, and the else branch then skips the message.
            if (CheckFormulaWithCtrlCriteria(vm.ControlCriteria4View, formula))
            {
                FormulaInfo = formula;
                vm.BaseFormulaString = formula.BaseFormula;
                vm.FullFormulaString = formula.FullFormula;
                // The returned text is not stored here, so the saved FullFormula stays on display.
                // The call still sets the legality flag, rebuilds the variable lists and computes
                // the test result.
                CheckFormula(vm.BaseFormulaString);
            }
            else if (formula != null)
            {
                string msgMismatch = Application.Current.Resources["WindowCtrlElementFormulaEditorFormulaMismatch"].ToString();
                string msgReedit = Application.Current.Resources["WindowCtrlElementFormulaEditorFormulaReedit"].ToString();
                string msgCaption = Application.Current.Resources["WindowCtrlElementFormulaEditorInfoCaption"].ToString();
                MessageBox.Show(msgMismatch + "\n" + msgReedit, msgCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            // Colours the testing header with the accent colour of the current Office 2016
            // palette.
            LabelTestingHeader.Background = new SolidColorBrush(Office2016Palette.Palette.AccentColor);
        }

        /// <summary>
        /// 当formula中的变量名与Criteria中变量名集合不对应时，将formula.VariableNames中变量名按照formula中的变量名符号进行更改
        /// , 进而是的criteria集合中的变量名与formula.VariableNames中变量名对应，然后返回true，
        /// 如果formula值一一对应，则不做改变，返回true，
        /// 否格返回false
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="formula"></param>
        /// <returns></returns>
        private bool CheckFormulaWithCtrlCriteria(ObservableCollection<IdTextPair> criteria, CtrlCriteriaIntegerFormula formula)
        {
            // Either argument missing means there is nothing to match, and the constructor then
            // starts with an empty editor.
            if (criteria == null || formula == null)
            {
                return false;
            }
            // A formula built for a different number of criteria is rejected outright, before any
            // names are compared.
            if (criteria.Count != formula.VariableNames.Count)  //指标变量数不相同
            {
                return false; 
            }
            // Each formula variable's ElementId must equal the part of some criterion Id after its
            // first underscore. For example, Id "W1_abc" gives lastIndex 2 and element id "abc".
            // An Id without an underscore gives lastIndex -1, so the whole Id is compared.
            foreach(var item in formula.VariableNames)
            {
                bool found = false;
                foreach(var idtext in criteria)
                {
                    int lastIndex = idtext.Id.IndexOf('_');
                    if (idtext.Id.Substring(lastIndex + 1).Equals(item.ElementId))  //element Id相同
                    {
                        found = true;
                        break;
                    }
                }
                // A single variable whose element is missing from the criteria makes the whole
                // formula a mismatch, and no renaming happens.
                if(found == false)  //如果这个变量的elementId没有找出一致的，就返回false
                {
                    return false;
                }
            }
            
            //下面判断变量名称是否也一致，如果一直就不改变criteria，否则，改变criteria的名称
            foreach(var idtext in criteria)
            {
                int lastIndex = idtext.Id.IndexOf('_');
                string currName = idtext.Id.Substring(0, lastIndex);
                string elementId = idtext.Id.Substring(lastIndex + 1);
                foreach(var item in formula.VariableNames)
                {
                    if(elementId.Equals(item.ElementId))
                    {
                        // When the names already agree the criterion is left untouched, and the
                        // inner loop stops at the first variable with this element id.
                        if(currName.Equals(item.NameInFormula))  //一致就退出
                        {
                            break ;
                        }else  //不一致就将criteria的名称改为item.NameInFormula
                        {
                            idtext.Prefix = item.NameInFormula;
                            // string.Replace changes every occurrence of the old name in Id and
                            // Text, not only the prefix position.
                            idtext.Id = idtext.Id.Replace(currName, item.NameInFormula);
                            idtext.Text = idtext.Text.Replace(currName, item.NameInFormula);
                            break;
                        }
                    }
                }
            }
            // Reaching here means every variable found its element, whether or not any names were
            // changed.
            return true;

        }
        /// <summary>
        /// 双击CtrlCriteria-List上某一个元素时，将该元素插入到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                if (sender is RadListBox)
                {
                    RadListBox lb = ((RadListBox)sender);
                    if (lb.SelectedItem != null && lb.SelectedItem is IdTextPair)
                    {
                        IdTextPair itp = lb.SelectedItem as IdTextPair;
                        // Only the name part before the first underscore is inserted, e.g. "W1"
                        // from "W1_abc". A selected Id without an underscore appends an empty
                        // string, but the formula is still rechecked.
                        string varNameInFormula = GetCtrlVarNameFromString(itp.Id);
                        vm.BaseFormulaString += varNameInFormula;
                        string res = CheckFormula(vm.BaseFormulaString);
                        // The check result is stored even when illegal, so the full-formula box
                        // then shows the illegal-formula message instead of an expansion.
                        vm.FullFormulaString = res;
                    }
                }

            }
        }
        #region 键盘事件
        /// <summary>
        /// 插入一个加号到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                // Text is only ever appended at the end; there is no caret position, so editing
                // happens strictly at the tail. Rechecking after each press keeps the legality
                // flag, the variable lists, the test result and the full formula in step with the
                // text.
                vm.BaseFormulaString += "+";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入一个减号到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnSub_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "-";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入一个乘到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnMulti_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "*";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入一个除到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnDiv_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "/";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入一个左括号到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnLeftBracket_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                // Brackets are appended unpaired, so the formula checks as illegal until the
                // matching bracket is added and the text parses again.
                vm.BaseFormulaString += "(";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入一个右括号到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnRightBracket_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += ")";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入一个缺省的求和公式，即所有指标变量相加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnSumDefaultFormula_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                var sb = new StringBuilder();
                // Joins every criterion prefix with plus signs, e.g. prefixes W1, W2, W3 give
                // "W1+W2+W3". The existing text is replaced, not extended. An empty criteria list
                // yields "", which CheckFormula treats as blank.
                for (int i = 0; i < vm.ControlCriteria4View.Count; i++)
                {
                    if(i > 0)
                    {
                        sb.Append("+");
                    }
                    sb.Append(vm.ControlCriteria4View[i].Prefix);
                }
                vm.BaseFormulaString = sb.ToString();
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入一个. 到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnDot_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is  WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                // The tokenizer reads numbers with the invariant culture, so '.' is the decimal
                // separator whatever the system locale is.
                vm.BaseFormulaString += ".";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入0到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnZero_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                // Digit buttons follow the same append-and-recheck pattern; intermediate text may
                // check as illegal until it forms a complete expression.
                vm.BaseFormulaString += "0";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入3到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnThree_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "3";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入2到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnTwo_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "2";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入1到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnOne_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "1";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入6到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnSix_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "6";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入5到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnFive_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "5";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入4到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnFour_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "4";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入 9到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnNine_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "9";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入8到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnEight_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "8";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        /// <summary>
        /// 插入7到formula中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnSeven_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                vm.BaseFormulaString += "7";
                string res = CheckFormula(vm.BaseFormulaString);
                vm.FullFormulaString = res;
            }
        }
        #endregion
        
        /// <summary>
        /// 退格键，即清除formula末尾的一个字符
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnBackspace_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                // The trimmed length is tested, so text made only of whitespace is left as it is.
                if (vm.BaseFormulaString.Trim().Length > 0)
                {
                    // Removes exactly one character, so a multi-character variable name needs one
                    // press per character.
                    vm.BaseFormulaString = vm.BaseFormulaString.Substring(0, vm.BaseFormulaString.Length - 1);
                    string res = CheckFormula(vm.BaseFormulaString);
                    vm.FullFormulaString = res;
                }
            }
        }
        /// <summary>
        /// “清除”， 清除整个formula中的内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BnClean_Click(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                // An empty formula needs no confirmation, so the prompt is skipped.
                if(string.IsNullOrEmpty(vm.BaseFormulaString) )
                {
                    return;
                }
                if(MessageBox.Show(Application.Current.Resources["WindowCtrlElementFormulaEditorCleanConfirming"] + "", 
                        Application.Current.Resources["WindowCtrlElementFormulaEditorMessageCaption"] + "", 
                        MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes )
                {
                    // Clearing goes through CheckFormula so the blank state is applied: grey
                    // background, variable lists dropped, test result 0.
                    vm.BaseFormulaString = "";
                    string res = CheckFormula(vm.BaseFormulaString);
                    vm.FullFormulaString = res;
                }
            }
        }
        /// <summary>
        /// 对于权重编辑的情况进行响应（有的时候单纯一个按键还不能产生编辑效果）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridViewAlternativeWeights_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            if(this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                // Runs after a weight cell edit so the test result follows the new value.
                // FullFormulaString holds the illegal message when the formula is illegal, but
                // CheckFormula has then nulled the variable lists, and TestingCalc returns 0.
                double result = TestingCalc(vm.FullFormulaString);
                vm.ResultOfTesting = result;
            }
        }
        /// <summary>
        /// 对于权重编辑的情况进行响应（有的时候单纯一个按键还不能产生编辑效果）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridViewCtrlWeights_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                // Same recomputation after an edit in the control-weights grid.
                double result = TestingCalc(vm.FullFormulaString);
                vm.ResultOfTesting = result;
            }
        }
        /// <summary>
        /// Cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing with false tells the caller to ignore FormulaInfo.
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// ok button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // For an illegal formula, answering No keeps the dialog open for more editing. Yes
            // closes it with a false result, so the caller's formula is not replaced.
            if (!_isCurrentFormulaLegal)
            {
                if (MessageBox.Show(Application.Current.Resources["WindowCtrlElementFormulaEditorEditSaveConfirm"] + "", 
                    Application.Current.Resources["WindowCtrlElementFormulaEditorMessageCaption"] + "", 
                    MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) {
                    return;
                }
                this.DialogResult = false;
                this.Close();
                return;
            }
            if (this.DataContext is WindowCtrlElementFormulaEditorViewModel)
            {
                var vm = (WindowCtrlElementFormulaEditorViewModel)this.DataContext;
                var newVarOfFormula = new List<VariableOfFormula>();
                if (vm.VariablesOfFormula != null)
                {
                    foreach(var vf in vm.VariablesOfFormula)
                    {
                        string elementId = null;
                        // Maps each formula variable back to an element id through the criterion
                        // whose Prefix equals its name. Prefix "W2" with Id "W2_abc" gives "abc".
                        // The comparison is case-sensitive, and the names in VariablesOfFormula
                        // had 'w' turned into 'W' by GenVariables.
                        foreach(var item in vm.ControlCriteria4View)
                        {
                            if(vf.NameInFormula.Equals(item.Prefix)){
                                int index = item.Id.IndexOf('_');
                                elementId = item.Id.Substring(index + 1);
                                break;
                            }
                        }
                        // One name without a matching criterion aborts the save: an error is
                        // shown, the dialog stays open and _formulaInfo is unchanged.
                        if(elementId == null)
                        {
                            System.Windows.MessageBox.Show(Application.Current.Resources["WindowCtrlElementFormulaEditorEditSaveError"] + "",
                                Application.Current.Resources["WindowCtrlElementFormulaEditorMessageCaption"] + "",
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                        // Test weights are not carried over; every saved variable starts with
                        // value 0.0.
                        var newItem = new VariableOfFormula(vf.NameInFormula, elementId, 0.0);
                        newVarOfFormula.Add(newItem);

                    }
                    // Stores the base text, the expanded text and the name-to-element list, the
                    // same shape that CheckFormulaWithCtrlCriteria matches when the dialog is
                    // opened again.
                    _formulaInfo = new CtrlCriteriaIntegerFormula(vm.BaseFormulaString, vm.FullFormulaString, newVarOfFormula);
                }
                else
                {
                    // A legal formula whose variable lists were not built is saved as null while
                    // the dialog still returns true.
                    _formulaInfo = null;
                }
                this.DialogResult = true;

                this.Close();
                
            }else
            {
                System.Windows.MessageBox.Show(Application.Current.Resources["WindowCtrlElementFormulaEditorEditSaveError"] + "",
                    Application.Current.Resources["WindowCtrlElementFormulaEditorMessageCaption"] + "",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Help 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            string msgCaption = Application.Current.Resources["WindowMainRibbonUtilHelpMenu"] + "";
            // The help window is anchored to the owner window when one is set, otherwise to this
            // dialog.
            if (Owner!= null)
            {
                PdfHelpWndHelper.ShowHelpWnd(Owner, msgCaption, Const.DocumentsFolderPath+ Urls.HelpFilenameOfIntegerFormula, Urls.HelpPageOfIntegerFormula);
            }
            else
            {
                PdfHelpWndHelper.ShowHelpWnd(this, msgCaption, Const.DocumentsFolderPath + Urls.HelpFilenameOfIntegerFormula, Urls.HelpPageOfIntegerFormula);
            }
        }



        /// <summary>
        /// 获取变量名称：提取Id中第一个'_'之前的部分，没有'_'时返回空串
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string GetCtrlVarNameFromString(string text)
        {
            // A null Id is treated like one without an underscore, so inserting it adds nothing.
            if(text == null)
            {
                return "";
            }
            int ind = text.IndexOf('_');
            if(ind < 0)
            {
                return "";
            }
            return text.Substring(0, ind);
        }

        /// <summary>
        /// 退格处理：formula末尾是运算符或括号时去掉该字符，
        /// 否则去掉末尾的指标变量
        /// </summary>
        /// <param name="textFormula"></param>
        /// <returns></returns>
        private string FormulaBackspace(string textFormula)
        {
            if (textFormula == null)
            {
                return "";
            }
            // Trailing whitespace is ignored when choosing which character to look at.
            string formula = textFormula.Trim();
            // Every path in the loop body returns, so it runs at most once and acts as an if.
            // Empty or whitespace-only input skips it and gives "".
            while (formula.Length != 0)
            {
                string lastCh = formula.Substring(formula.Length - 1, 1);
                // An operator or bracket at the end is removed as a single character.
                if (lastCh.Equals("+"))
                {
                    return textFormula.Substring(0, formula.Length - 1);
                }
                if (lastCh.Equals("-")) {
                    return textFormula.Substring(0, formula.Length - 1);
                }
                if (lastCh.Equals("*")) {
                    return textFormula.Substring(0, formula.Length - 1);
                }
                if (lastCh.Equals("/")) {
                    return textFormula.Substring(0, formula.Length - 1);
                }
                if (lastCh.Equals("(")) {
                    return textFormula.Substring(0, formula.Length - 1);
                }
                if (lastCh.Equals(")")) {
                    return textFormula.Substring(0, formula.Length - 1);
                }
                // Otherwise the tail from the last criterion-prefix character onward is cut off,
                // removing a whole variable name. If that prefix is 'W', "W1+W12" becomes "W1+".
                // Text without the prefix loses just its last character.
                int lastIndex = textFormula.LastIndexOf(Const.PrefixCharOfCtrlCriterionVar);
                if (lastIndex == -1)
                {
                    return textFormula.Substring(0, formula.Length - 1);
                }
                return textFormula.Substring(0, lastIndex);
            }
            return "";
        }
        /// <summary>
        /// 判别公式的合法性
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        private bool IsFormulaLegal(string formula, out List<string> varNames)
        {
            var vm = this.DataContext as WindowCtrlElementFormulaEditorViewModel ;
            if (vm == null) {
                varNames = null;
                return false;
            }
            try
            {
                // The invariant culture keeps '.' as the decimal point. Any tokenizer, AST builder
                // or interpreter exception is caught below and makes the formula illegal.
                var tokens = new TokenReader(CultureInfo.InvariantCulture).Read(formula);
                Operation operation = new AstBuilder(new FunctionRegistry(false), true).Build(tokens);
                Dictionary<string, double> parameters = new Dictionary<string, double>();
                var variables = AnpLib.FormulaRelated.FormulaHelper.GetVariablesFromOperation(operation);
                
                // Every distinct name is bound to the same sample value 0.6 so the interpreter has
                // a value for each variable and can run the formula once.
                foreach (var item in variables)
                {
                    double res;
                    if (!parameters.TryGetValue(item.Name, out res))
                    {
                        const double rndDouble = 0.6;
                        parameters.Add(item.Name, rndDouble);
                    }
                }
                Interpreter pretter = new Interpreter();
                // The result is not used; executing only proves the formula can be evaluated with
                // all of its variables bound.
                double result = pretter.Execute(operation, null, null, parameters);
                // Any name containing the criterion prefix character twice makes the formula
                // illegal, so such names cannot be typed into the base formula.
                foreach (var varItem in parameters)
                {
                    if (IsCtrlVarPrefixLargeThanOne(varItem.Key))
                    {
                        varNames = null;
                        return false;
                    }
                }
                
                //formula中出现的变量，必须是指标列指标中存在才合法，否则不合法；
                varNames = new List<string>();
                // The list takes the parameter keys, so each variable name appears once, in the
                // order it was first met.
                foreach (var item in parameters)
                {
                    varNames.Add(item.Key);
                }
                foreach (var varname in varNames)
                {
                    bool found = false;
                    foreach (var item in vm.ControlCriteria4View)
                    {
                        // The name is upper-cased before comparing, so a criterion Prefix must be
                        // upper case to match; "w1" matches Prefix "W1". A single unknown name
                        // makes the whole formula illegal.
                        if (item.Prefix.Equals(varname.ToUpper()))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        varNames = null;
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                varNames = null;
                return false;
            }
            return true;
            

        }

        /// <summary>
        /// 变量名称为W_number 或者 W_碳排放6中是否含有多于一个前缀，以判断是否为指标变量
        /// 有多于一个前缀的不是指标变量，是方案的计算权重，其他是指标变量
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool IsCtrlVarPrefixLargeThanOne(string text)
        {
            // Upper-casing makes the search match the prefix character whatever case the user
            // typed.
            string index = text.ToUpper();         //防止类似W_次量指标第4的出现，受到后面的指标编号的干扰
            // When the prefix is absent, first is -1 and the second search starts at 0. It finds
            // nothing there either, so the result is false. A name with one prefix character is
            // false; a name with two is true.
            int first = index.IndexOf(Const.PrefixCharOfCtrlCriterionVar);
            if (index.IndexOf(Const.PrefixCharOfCtrlCriterionVar, first + 1) >= 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 将公式中的每个指标变量替换为 指标变量*方案变量,生成fullformula;
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="varNames"></param>
        /// <returns></returns>
        private string GenFullFormula(string formulaText, List<string> vars)
        {
            // Works on a copy of the text, and each call to Regex.Replace returns a new string.
            string res = formulaText.Clone().ToString();
            foreach(var item in vars)
            {
                // The upper-cased name is what gets replaced, so only upper-case occurrences in
                // the text are expanded.
                string cvar = item.ToUpper();
                string avar = cvar.Replace(Const.PrefixCharOfCtrlCriterionVar, Const.PrefixCharOfAlternativeVar);
                // A criterion name C becomes C, then the multiplication operator from Urls, then C
                // with its criterion prefix swapped for the alternative prefix, giving a
                // criterion-times-alternative product.
                string fullvar = cvar + Urls.OpCharOfMulti + avar;
                // Only whole names are expanded: an occurrence inside a longer name (W1 in W12)
                // is left for that name's own turn.
                res = System.Text.RegularExpressions.Regex.Replace(res, @"(?<!\w)" + System.Text.RegularExpressions.Regex.Escape(cvar) + @"(?!\w)", fullvar);
            }
            return res;
        }

        /// <summary>
        /// 检查公式：合法时生成fullformula及其变量，并以绿色显示；
        /// 不合法时清除变量并返回不合法的提示，以红色显示；空公式以灰色显示。
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        private string CheckFormula(string formula)
        {
            var vm = this.DataContext as WindowCtrlElementFormulaEditorViewModel;
            if (vm == null)
            {
                return "";
            }
            // A blank formula is neither legal nor an error. It is shown grey, clears the variable
            // lists and test result, and returns an empty full formula.
            if (string.IsNullOrWhiteSpace(formula))
            {
                TextboxFullFormulaText.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
                _isCurrentFormulaLegal = false;
                vm.VariablesOfFormula = null;
                vm.VariablesOfAlternative = null;
                vm.ResultOfTesting = 0.0;
                return "";
            }
            List<string> varNames;
            // varNames is filled only when the formula is legal; on the illegal path it is null
            // and is not used.
            bool isLegal = IsFormulaLegal(formula, out varNames);
            if (isLegal)
            {
                _isCurrentFormulaLegal = true;
                // The expansion must run before GenVariables, which computes the test result from
                // the expanded text.
                var fullFormula = GenFullFormula(formula, varNames);
                TextboxFullFormulaText.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkGreen);
                // Variable names are read from the base formula, and the test evaluation uses the
                // full formula.
                GenVariables(formula, fullFormula);
                return fullFormula;
            }
            else
            {
                _isCurrentFormulaLegal = false;
                vm.VariablesOfFormula = null;
                vm.VariablesOfAlternative = null;
                // The illegal-formula message is returned in place of a full formula, so callers
                // storing the result show it in the red box.
                string res = Application.Current.Resources["WindowCtrlElementFormulaEditorEditIllegal"] + "";
                TextboxFullFormulaText.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkRed);
                return res;
            }
        }

        /// <summary>
        /// 生成W变量和V变量，W变量的权重平均分配，V变量的值为1，并计算测试结果
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="fullFormula"></param>
        private void GenVariables(string formula, string fullFormula)
        {
            var vm = this.DataContext as WindowCtrlElementFormulaEditorViewModel;
            if (vm == null)
            {
                return ;
            }
            var vfList = new List<VariableOfFormula>();
            var vvfList = new List<VariableOfFormula>();
            try
            {
                var tokens = new TokenReader(CultureInfo.InvariantCulture).Read(formula);
                Operation operation = new AstBuilder(new FunctionRegistry(false), true).Build(tokens);
                Dictionary<string, double> parameters = new Dictionary<string, double>();
                Dictionary<string, double> parametersUnique = new Dictionary<string, double>();
                // num counts distinct variable names; the first pass exists only to get this count
                // before any weight is assigned.
                int num = 0;
                var variables = AnpLib.FormulaRelated.FormulaHelper.GetVariablesFromOperation(operation);
                foreach (var item in variables)
                {
                    double existing;
                    if (parametersUnique.TryGetValue(item.Name, out existing))
                    {
                        continue;
                    }
                    else
                    {
                        parametersUnique.Add(item.Name, 0);
                        num++;
                    }
                }
                variables = AnpLib.FormulaRelated.FormulaHelper.GetVariablesFromOperation(operation);
                foreach (var item in variables)
                {
                    double res;
                    if (!parameters.TryGetValue(item.Name, out res))
                    {
                        // Each distinct name gets an equal starting weight of 1/num; "w1+w2*w1"
                        // has two names, so each gets 0.5. num is at least 1 whenever this line
                        // runs, so the division is safe from zero.
                        double rndDouble = 1.0 / num;
                        parameters.Add(item.Name, rndDouble);
                    }
                }
                foreach (var item in parameters)
                {
                    // The weight entry renames every 'w' in the name to 'W', and the alternative
                    // entry renames it to 'v' with value 1.0. "w1" gives "W1" and "v1".
                    // TestingCalc reverses the 'W' renaming when it looks the weights up.
                    VariableOfFormula vf = new VariableOfFormula(item.Key.Replace('w', 'W'), "", item.Value);
                    vfList.Add(vf);
                    VariableOfFormula vvf = new VariableOfFormula(item.Key.Replace('w', 'v'), "", 1.0);
                    vvfList.Add(vvf);
                }
                vm.VariablesOfFormula = new ObservableCollection<VariableOfFormula>(vfList);
                vm.VariablesOfAlternative = new ObservableCollection<VariableOfFormula>(vvfList);
            }
            catch (Exception)
            {
                // A parse failure leaves the previous lists in place and skips the test
                // computation.
                return;
            }
            // The test result uses the freshly built lists, so it reflects the equal weights and
            // alternative values of 1.0.
            double result = TestingCalc(fullFormula);
            vm.ResultOfTesting = result;
        }
        /// <summary>
        /// 测试计算：以w开头的变量取W变量的权重值，以v开头的变量取方案变量的值，
        /// 找不到对应变量或计算出错时返回0
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        private double TestingCalc(string formula)
        {
            var vm = this.DataContext as WindowCtrlElementFormulaEditorViewModel;
            if (vm == null)
            {
                return 0.0;
            }
            // Nothing can be computed before GenVariables has built both lists; an illegal or
            // blank formula leaves them null, giving 0.
            if (vm.VariablesOfFormula == null || vm.VariablesOfAlternative == null)
            {
                return 0.0;
            }
            // The stored FullFormulaString is checked here, not the formula argument.
            if (string.IsNullOrEmpty(vm.FullFormulaString))
            {
                return 0.0;
            }

            try
            {
                var tokens = new TokenReader(CultureInfo.InvariantCulture).Read(formula);
                Operation operation = new AstBuilder(new FunctionRegistry(false), true).Build(tokens);
                Dictionary<string, double> parameters = new Dictionary<string, double>();
                var variables = AnpLib.FormulaRelated.FormulaHelper.GetVariablesFromOperation(operation);
                // Each distinct name gets its value once. A name starting with 'w' takes the
                // weight stored under its 'W' form, and a name starting with 'v' takes the
                // alternative value with the same name. A name missing from its list makes the
                // whole test result 0. With weights 0.5 and 0.5 and alternative values 1.0,
                // "w1*v1+w2*v2" evaluates to 1.0.
                foreach (var item in variables)
                {
                    double res;
                    if(!parameters.TryGetValue(item.Name, out res))
                    {
                        double value = 0.0;
                        bool found = false;
                        // Names with any other first letter get no parameter; if execution then
                        // throws, the catch returns 0.
                        if (item.Name[0] == 'w')
                        {
                            var innerName = item.Name.Replace('w', 'W');
                            foreach (var idItem in vm.VariablesOfFormula)
                            {
                                if (idItem.NameInFormula.Equals(innerName))
                                {
                                    found = true;
                                    value = idItem.Value4Testing;
                                    break;
                                }
                            }
                            if (found)
                            {
                                parameters.Add(item.Name, value);
                            }
                            else
                            {
                                return 0.0;
                            }
                        }else if (item.Name[0] == 'v')
                        {
                            foreach (var idItem in vm.VariablesOfAlternative)
                            {
                                if (idItem.NameInFormula.Equals(item.Name))
                                {
                                    found = true;
                                    value = idItem.Value4Testing;
                                    break;
                                }
                            }
                            if (found)
                            {
                                parameters.Add(item.Name, value);
                            }
                            else
                            {
                                return 0.0;
                            }
                        }
             
                    }
                   
                }
                Interpreter pretter = new Interpreter();
                // Any tokenizer, builder or interpreter exception falls through to the catch, so
                // the grids show 0 instead of an error.
                double result = pretter.Execute(operation, null, null, parameters);
                return result;
            }catch (Exception)
            {
                return 0.0;
            }
            

        }



    }


}
