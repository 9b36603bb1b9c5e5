// Out of the build: the new-model mouse-over texts (NewAhpMouseEnter, NewSimpleNetworkTemplateMouseEnter, NewBocrTemplateMouseEnter,
// NewFullTemplateMouseEnter), NewBocrTemplateCommand, NewBocrTemplate and CheckCanBeginCalc of MainViewModel.2, moved unchanged.
// They read yaanp's Strings (TextBlockNewModel..., BocrTemplate1-3 and BocrTemplateCulture1-3, TextLabelDesk, TextFatalError ...), which
// nothing declares; the template files and resource keys they name can't be worked out. CheckCanBeginCalc's callers are in .58.Hidden.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using FensaZa;
using Microsoft.Win32;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using yaanp.Models;
using AnpLib.Common;
using Telerik.Windows.Controls;
using yaanp.MultiThreadCalc;
using yaanp.UiUtilities;
using yaanp.Views;
using DataFormats = System.Windows.Forms.DataFormats;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Caliburn.Micro.Screen
    {
        /// <summary>
        /// 创建AHP递阶层次模型
        /// </summary>
        public void NewAhpMouseEnter()
        {
            // Each MouseEnter handler shows the template's description and a preview image. If the
            // image cannot be loaded, the preview is cleared instead of letting the exception
            // escape the UI event.
            NewModelTemplateCommentText = ((TextBlock)Application.Current.MainWindow.Resources[Strings.TextBlockNewModelHirarchyComment]).Text;
            try
            {
                ImageSource imgSource = new BitmapImage(new Uri("/yaanp;component/Resources/Images/hirarchy_landscape.png", UriKind.Relative));
                ModelTypePreview = imgSource;
            }
            catch (Exception)
            {
                ModelTypePreview = null;
            }
        }

        public void NewSimpleNetworkTemplateMouseEnter()
        {
            NewModelTemplateCommentText = ((TextBlock) Application.Current.MainWindow.Resources[Strings.TextBlockNewModelFullNetworkOfSps]).Text;
            try
            {
                ImageSource imgSource =
                    new BitmapImage(new Uri("/yaanp;component/Resources/Images/complete_network_of_sps_landscape.png",
                        UriKind.Relative));
                ModelTypePreview = imgSource;
            }
            catch (Exception)
            {
                ModelTypePreview = null;
            }
        }

        public void NewBocrTemplateMouseEnter()
        {
            NewModelTemplateCommentText =
                ((TextBlock) Application.Current.MainWindow.Resources[Strings.TextBlockNewModelBocrAnp]).Text;
            try
            {
                ImageSource imgSource =
                    new BitmapImage(new Uri("/yaanp;component/Resources/Images/bocr_anp_landscape.png",
                        UriKind.Relative));
                ModelTypePreview = imgSource;
            }
            catch (Exception)
            {
                ModelTypePreview = null;
            }
        }

        public void NewFullTemplateMouseEnter()
        {
            NewModelTemplateCommentText =
                ((TextBlock) Application.Current.MainWindow.Resources[Strings.TextBlockNewModelFull]).Text;
            try
            {
                ImageSource imgSource = new BitmapImage(new Uri("/yaanp;component/Resources/Images/full_landscape.png",
                    UriKind.Relative));
                ModelTypePreview = imgSource;
            }
            catch (Exception)
            {
                ModelTypePreview = null;
            }
        }

        /// <summary>
        /// 创建BOCR ANP模型
        /// </summary>
        public void NewBocrTemplateCommand()
        {
            // The checked options are tested in the order 1–9, 1–5, 1–3, 1–2. If none is checked,
            // the 1–9 scale is used.
            if (Scale19Checked)
            {
                NewBocrTemplate(ScaleType.ScaleType19);
            }
            else if (Scale15Checked)
            {
                NewBocrTemplate(ScaleType.ScaleType15);
            }
            else if (Scale13Checked)
            {
                NewBocrTemplate(ScaleType.ScaleType13);
            }
            else if (Scale12Checked)
            {
                NewBocrTemplate(ScaleType.ScaleType12);
            }
            else
            {
                NewBocrTemplate(ScaleType.ScaleType19);
            }
        }

        /// <summary>
        /// 创建BOCR ANP模型
        /// </summary>
        public void NewBocrTemplate(ScaleType scaleType)
        {
            // The template file is chosen by the exact UI culture name. Any culture not listed
            // falls back to the first template.
            string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            if (cultureName == Strings.BocrTemplateCulture1)
            {
                // The template is loaded first, and the scale is set afterward, so the chosen
                // scale replaces whatever scale the template file carries.
                OpenInner(Strings.BocrTemplate1, true, false);
            }
            else if (cultureName == Strings.BocrTemplateCulture2)
            {
                OpenInner(Strings.BocrTemplate2, true, false);
            }
            else if (cultureName == Strings.BocrTemplateCulture3)
            {
                OpenInner(Strings.BocrTemplate3, true, false);
            }
            else
            {
                OpenInner(Strings.BocrTemplate1, true, false);
            }
            switch (scaleType)
            {
                case ScaleType.ScaleType19:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType19);
                    break;
                case ScaleType.ScaleType15:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType15);
                    break;
                case ScaleType.ScaleType13:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType13);
                    break;
                case ScaleType.ScaleType12:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType12);
                    break;
                default:
                    _model.Scale = new PairwiseScale(ScaleType.ScaleType19);
                    break;
            }
            // Clearing the document name and marking the model dirty makes the next save ask for a
            // new file instead of overwriting the template.
            CurrentDocumentName = null;
            Dirty = true;
            ModelDirty = true;
            GridSplitterEnabled = true;
            ShowDiagramSizeButton = true;
            CheckHierarchyEnabled = true;
            CheckNetworkEnabled = true;
            NormalizeCtrlAndNetworkArea();
        }

        /// <summary>
        /// 检查判断矩阵是否已经具备计算条件了
        /// </summary>
        /// <returns>true为可以开始计算，false为不能计算</returns>
        private bool CheckCanBeginCalc()
        {
            // A null error list and an empty error list both mean the matrices are ready. Any
            // exception thrown during the check returns false, so a calculation never starts after
            // a failed check.
            try
            {
                // The current expert's name is read here, so CurrentExpert must be non-null even
                // when the check is not for a group calculation.
                List<CheckErrorOfMatrix> errList = Preprocess.IsMatricesReadyForCalculate(CheckBaseConsistent, _isGroupCalc, CurrentExpert.Name, _model);
                if (errList != null)
                {
                    if (errList.Count > 0)
                    {
                        MatrixCheckErrors = new ObservableCollection<CheckErrorOfMatrix>(errList);
                        // The header ends with the error count. For example, three errors give the
                        // base header, then the information text, then 3.
                        PaneMatrixMessageHeader = _paneMessageHeaderBase + Strings.TextMatrixMessageInformation + errList.Count;
                        IsMatrixMessageActived = true;
                        // When _isChangeStatusText is false, the error pane is still filled, but
                        // the status bar and the desktop alert are left alone.
                        if (_isChangeStatusText)
                        {
                            _model.TextOnStatusBarOfResults = Strings.TextCannotCalcPlzCheckMatrixData;
                            ApplyChangeToLeftTextOfStatusBar();
// ReSharper disable once PossibleNullReferenceException
                            UiUtilities.UiUtilities.ShowDesktopAlert(Application.Current.Resources[Strings.TextLabelDesk].ToString(), Application.Current.Resources[Strings.TextCannotCalcPlzCheckMatrixData].ToString(), 5000, Urls.CannotCalcPlzCheckMatrixData, MessageLevel.Information, true, true, _model.MainWindow, _popAlterInfoPosition);
                        }
                        return false; ;
                    }
                    else { return true; }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // With _isChangeStatusText false, the exception is swallowed silently and the
                // caller only sees false.
                if (_isChangeStatusText)
                {
                    _model.TextOnStatusBarOfResults = Strings.TextFatalError;
                    ApplyChangeToLeftTextOfStatusBar();
                    string title = Application.Current.Resources[Strings.TextLabelDesk].ToString();
                    MessageBox.Show(Application.Current.Resources[Strings.TextFatalError].ToString(), title, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                return false;
            }
        }
    }
}
