/*
 * Holds bindable state for a view: a criteria list, a derived list of numbered variable entries,
 * two strings, two variable collections and a numeric result. Assigning ControlCriteria rebuilds
 * ControlCriteria4View in one step. Setting ResultOfTesting also announces its formatted text, so
 * views bound to either derived value refresh with their source. Every other property just stores
 * its value and raises PropertyChanged by name, and those names must match the property names
 * exactly.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using System.Windows;
using AnpLib.Common;
using AnpLib.DataStructures;

namespace yaanp.ViewModels
{
    public class WindowCtrlElementFormulaEditorViewModel : ViewModelBase
    {
        private List<IdTextPair> _ctrlCriteria ;  // All criterion id and text for control elcement.
        /// <summary>
        /// Derived from _ctrlCriteria by the ControlCriteria setter; it is replaced wholesale, not
        /// edited in place, each time criteria are assigned.
        /// </summary>
        private ObservableCollection<IdTextPair> _ctrlCriteria4View;

        private string _baseFormulaString;

        private string _fullFormulaString;

        private ObservableCollection<VariableOfFormula> _variables;

        private ObservableCollection<VariableOfFormula> _variablesOfAlternative;

        private double _resultOfTesting;


        public List<IdTextPair> ControlCriteria
        {
            get
            {
                return _ctrlCriteria;
            }

            // Builds the view list from the criteria: each gets a 1-based variable name of the
            // prefix plus its position. For the second criterion with id "c7" and text "Cost", id
            // is prefix+"2_c7", text prefix+"2(Cost)", and the third value prefix+"2".
            set
            {
                _ctrlCriteria = value;
                // A null list clears the view list as well, rather than leaving entries numbered
                // from earlier criteria.
                if (_ctrlCriteria != null)
                {
                    // Numbering starts at 1 and follows enumeration order, so reordering the
                    // criteria renames every variable from the first moved position onward.
                    int index = 1;
                    ObservableCollection<IdTextPair> tmpCollection = new ObservableCollection<IdTextPair>();
                    foreach (IdTextPair idtext in _ctrlCriteria)
                    {
                        string prv = Const.PrefixCharOfCtrlCriterionVar + index.ToString() + "_";
                        string left = Const.PrefixCharOfCtrlCriterionVar + index.ToString() + "(";
                        string right = idtext.Text + ")";
                        var itxt = new IdTextPair(prv + idtext.Id, left + right, Const.PrefixCharOfCtrlCriterionVar + index.ToString());
                        tmpCollection.Add(itxt);
                        index ++;
                    }

                    // Assigned through the property so that one PropertyChanged fires for the
                    // whole list; the ControlCriteria property itself raises no notification.
                    ControlCriteria4View = tmpCollection;
                }
                else
                { 
                    this.ControlCriteria4View = null;
                }



            }
        }

        public ObservableCollection<IdTextPair> ControlCriteria4View
        {
            get
            {
                return _ctrlCriteria4View;
            }

            set
            {
                _ctrlCriteria4View = value;
                OnPropertyChanged("ControlCriteria4View");
            }
        }


        public string BaseFormulaString
        {
            get
            {
                return _baseFormulaString;
            }

            set
            {
                this._baseFormulaString = value;
                OnPropertyChanged("BaseFormulaString");
            }
        }

        public string FullFormulaString
        {
            get
            {
                return _fullFormulaString;
            }

            set
            {
                this._fullFormulaString = value;
                OnPropertyChanged("FullFormulaString");
            }
        }

        public ObservableCollection<VariableOfFormula> VariablesOfFormula
        {
            get
            {
                return _variables;
            }

            set
            {
                _variables = value;
                OnPropertyChanged("VariablesOfFormula");
            }
        }

        public ObservableCollection<VariableOfFormula> VariablesOfAlternative
        {
            get
            {
                return _variablesOfAlternative;
            }

            set
            {
                _variablesOfAlternative = value;
                OnPropertyChanged("VariablesOfAlternative");
            }
        }

        public string ResultOfTestingString
        {
            get
            {
                // F4 gives four decimals in the current culture's format, so 0.123456 displays as
                // 0.1235.
                return _resultOfTesting.ToString("F4");
            }
            
        }

        public double ResultOfTesting
        {
            get { return _resultOfTesting; }
            set
            {
                _resultOfTesting = value;
                OnPropertyChanged("ResultOfTesting");
                // ResultOfTestingString has no field or setter, so its change must be announced
                // here, or bound text would keep showing the previous result.
                OnPropertyChanged("ResultOfTestingString");
            }
        }

        public WindowCtrlElementFormulaEditorViewModel()
        {
            // Set to empty rather than null so bound text starts blank; the variable collections
            // and criteria stay null until assigned.
            _fullFormulaString = "";

            _baseFormulaString = "";
        }
    }
}
