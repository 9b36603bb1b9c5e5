/*
 * Holds a set of options as bindable properties and derives two flags from them. Assigning
 * FillPartData sets ShowFillOptions from whether the list is empty. Setting IsFillChecked sets
 * CanContinue from ShowFillOptions and the check. The order matters: CanContinue is not recomputed
 * when FillPartData changes, so FillPartData should be assigned before IsFillChecked. The
 * remaining properties only store their value and raise PropertyChanged.
 */
using Telerik.Windows.Controls;
using Caliburn.Micro;
using System.Windows;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using yaanp.DataStructures;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Xml.Serialization;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using FensaZa;
using yaanp.Properties;
using yaanp.Models.CalcRelated;
using Microsoft.Win32;


namespace yaanp.ViewModels
{
    public class WindowCalculatePreprocessViewModel : ViewModelBase
    {
        private ObservableCollection<ProcessDataConsistentPart> _consistentPartData;
        public ObservableCollection<ProcessDataConsistentPart> ConsistentPartData
        {
            get
            {
                return _consistentPartData;
            }
                     
            set
            {
                _consistentPartData = value;
                OnPropertyChanged("ConsistentPartData");
            }
        }

        private ObservableCollection<ProcessDataFillPart> _fillPartData;
        public ObservableCollection<ProcessDataFillPart> FillPartData
        {
            get
            {
                return _fillPartData;
            }

            set
            {
                _fillPartData = value;
                // The value must be non-null because Count is read directly; an empty list hides
                // the fill options, and any entry shows them.
                if (_fillPartData.Count == 0)
                {
                    ShowFillOptions = false;
                }
                else
                {
                    ShowFillOptions = true;
                }
                OnPropertyChanged("FillPartData");
            }
        }

        private bool _canContinue;
        public bool CanContinue
        {
            get
            {
                return _canContinue;
            }

            set
            {
                _canContinue = value;
                OnPropertyChanged("CanContinue");
            }
        }


        private bool _showFillOptions;
        public bool ShowFillOptions
        {
            get
            {
                return _showFillOptions;
            }

            set
            {
                _showFillOptions = value;
                OnPropertyChanged("ShowFillOptions");
            }
        }


        private bool _isFillChecked;
        public bool IsFillChecked
        {
            get
            {
                return _isFillChecked;
            }

            set
            {
                _isFillChecked = value;
                // CanContinue is true unless fill options are shown and fill is unchecked. With
                // three items in FillPartData, setting IsFillChecked to false gives CanContinue
                // false; with an empty FillPartData, it stays true either way.
                if (_showFillOptions == true)
                {
                    if (_isFillChecked == true)
                    { 
                        CanContinue = true;
                    }
                    else
                    { 
                        CanContinue = false;
                    }

                }
                else
                { 
                    CanContinue = true;
                }
               
                OnPropertyChanged("IsFillChecked");
            }
        }


        private bool _isAdjustChecked;
        public bool IsAdjustChecked
        {
            get
            {
                return _isAdjustChecked;
            }

            set
            {
                _isAdjustChecked = value;
                // This code does not couple IsAdjustChecked to IsNoAdjustChecked, so it does not
                // keep the two exclusive.
                OnPropertyChanged("IsAdjustChecked");
            }
        }


        private bool _isNoAdjustChecked;
        public bool IsNoAdjustChecked
        {
            get
            {
                return _isNoAdjustChecked;
            }

            set
            {
                _isNoAdjustChecked = value;
                OnPropertyChanged("IsNoAdjustChecked");
            }
        }


        private int _selectedFillMethod;
        public int SelectedFillMethod
        {
            get
            {
                return _selectedFillMethod;
            }

            set
            {
                _selectedFillMethod = value;
                OnPropertyChanged("SelectedFillMethod");
            }
        }





        public WindowCalculatePreprocessViewModel()
        {            
            // Fields are set directly, so no notifications fire and bindings read these as initial
            // values. Fill and adjust start checked and continuing is allowed, while
            // ShowFillOptions stays false until FillPartData is assigned.
            _isFillChecked = true;

            _isAdjustChecked = true;


            _canContinue = true;
        }

    }
}
