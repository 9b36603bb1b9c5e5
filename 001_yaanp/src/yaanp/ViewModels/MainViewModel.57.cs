/*
 * Part of the main view model that handles diagram selection commands, clearing connection points,
 * remembering the chosen toolbox gallery, and opening the About, license and start-wizard dialogs.
 * Selection commands act on _currentFocusDiagram. DeleteAllPointersOfConnection always works on
 * the model's main diagram. Every command updates the status bar's left text only while
 * _isChangeStatusText is set. ToolboxLoaded restores the gallery saved under the "User Gallery"
 * settings key, and ToolboxSelectionChanged writes it back. _isLoadingGallery keeps that restore
 * from being handled as a user choice.
 */
using yaanp.Utilities;
using System;
using Telerik.Windows.Diagrams.Core;
using AnpLib.Utilities;
using Caliburn.Micro;
using LicenseHelper;
using FensaZa;
using Telerik.Windows.Controls;
using Screen = Caliburn.Micro.Screen;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.Views;
using MenuItem = Telerik.Windows.Controls.RadMenuItem;
using MessageBox = Telerik.Windows.Controls.RadWindow;
using Size = System.Windows.Size;
using Telerik.Documents.SpreadsheetStreaming;

#pragma warning disable 169

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Gates every status-bar message in this part; when false, commands run without changing
        /// StatusLeftText.
        /// </summary>
        private bool       _isChangeStatusText;
        private Window _mainViewWindow;
        private RadRibbonView _ribbonViewMain;
        /// <summary>
        /// True only while ToolboxLoaded is restoring the saved gallery; the finally block there
        /// resets it even after an exception.
        /// </summary>
        private bool _isLoadingGallery;










        /// <summary>
        /// Removes intermediate points from every connection in DiagramMain, not the focused
        /// diagram, and marks both the view and the model as changed.
        /// </summary>
        public void DeleteAllPointersOfConnection()
        {
            foreach (var i in _model.DiagramMain.Items)
            {
                // Update(true) after clearing makes each connection recompute its route without
                // the removed points.
                if (i is IConnection)
                {
                    ((IConnection) i).ConnectionPoints.Clear();
                    ((IConnection) i).Update(true);
                }
            }
            // Selection is cleared afterward, so nothing stays selected after the reset.
            _model.DiagramMain.ClearSelection();
            Dirty = true;
            ModelDirty = true;
            if (_isChangeStatusText)
            {
                _model.StatusLeftText = "Delete all connection points";
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        public void SelectAll()
        {
            // With no focused diagram the command does nothing, including no status text.
            if (_currentFocusDiagram == null) return;
            _currentFocusDiagram.SelectAll();
            if (_isChangeStatusText)
            {
                _model.StatusLeftText = "Select all";
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        public void SelectNone()
        {
            if (_currentFocusDiagram == null) return;
            _currentFocusDiagram.ClearSelection();

            if (_isChangeStatusText)
            {
                _model.StatusLeftText = "Select none";
                ApplyChangeToLeftTextOfStatusBar();
            }
        }

        /// <summary>
        /// Leaves only shapes selected: each IShape is selected and any other RadDiagramItem, such
        /// as a connection, is deselected. Items that are neither keep their state.
        /// </summary>
        public void SelectAllShapes()
        {
            if (_currentFocusDiagram == null) return;
            if (_currentFocusDiagram.Items == null) return;
            foreach (var i in _currentFocusDiagram.Items)
            {
                if (i is IShape)
                {
                    ((IShape) i).IsSelected = true;
                }
                else if (i is RadDiagramItem)
                {
                    ((RadDiagramItem) i).IsSelected = false;
                }
            }
            if (_isChangeStatusText)
            {
                _model.StatusLeftText = "Select all shapes";
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        
        /// <summary>
        /// Mirror of SelectAllShapes: connections are selected and other diagram items are
        /// deselected.
        /// </summary>
        public void SelectAllConnections()
        {
            if (_currentFocusDiagram == null) return;
            if (_currentFocusDiagram.Items == null) return;
            foreach (var i in _currentFocusDiagram.Items)
            {
                if (i is IConnection)
                {
                    ((IConnection)i).IsSelected = true;
                }
                else if (i is RadDiagramItem)
                {
                    ((RadDiagramItem)i).IsSelected = false;
                }
            }
            if (_isChangeStatusText)
            {
                _model.StatusLeftText = "Select all connections";
                ApplyChangeToLeftTextOfStatusBar();
            }
        }
        public void ToolboxSelectionChanged(RadDiagramToolbox sender, RadSelectionChangedEventArgs e)
        {
            // Ignores the selection changes that ToolboxLoaded makes while restoring the saved
            // gallery, so a restore is not checked against the edition or written back to
            // settings.
            if (_isLoadingGallery)
                return;
            ToolboxGallery s = (ToolboxGallery)sender.SelectedGallery;
            if (s == null)
                return;
            // In the free edition a user gallery is allowed the first time, after moving the
            // toolbox back to index 0. Later it shows the professional-edition window and disables
            // the gallery.
            if (s.IsUserGallery && IsFree)
            {
                if (IsFirstTimeSelectUserGallery)
                {
                    sender.SelectedIndex = 0;
                    IsEnableCurrentGallery = true;
                }
                else
                {
                    WindowProfessional window=new WindowProfessional(2);
                    window.SetDefaultWindowSettings();
                    if (window.ShowDialog()==true)
                    {
                        MessageBox.Alert("The professional edition is required for the user gallery.");
                    }
                    IsEnableCurrentGallery = false;
                }
            }
            else
                IsEnableCurrentGallery = true;
            // The header comes from s, read before any SelectedIndex reset above, so the saved
            // value is the gallery that raised this event.
            string gName= s.Header;
            // A failure to write settings is swallowed; the gallery change still takes effect for
            // this session.
            try
            {
                new Common.Settings.Settings(Const.ConfigFilePathname).SetValueByKey("User Gallery", gName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selects the gallery whose Header equals the saved "User Gallery" value, or the first
        /// gallery when none matches.
        /// </summary>
        public void ToolboxLoaded(RadDiagramToolbox sender, RoutedEventArgs e)
        {
            try
            {
                _isLoadingGallery = true;
                bool hasGallery = false;
                // Any exception while reading the key, including from ToString, lands in the catch
                // and leaves the toolbox selection as it was.
                string galleryCheck = new Common.Settings.Settings(Const.ConfigFilePathname).GetValueByKey("User Gallery").ToString();
                foreach (ToolboxGallery i in sender.Galleries)
                {
                    if (i.Header == galleryCheck)
                    {
                        sender.SelectedItem = i;
                        hasGallery = true;
                        break;
                    }
                }

                if (!hasGallery)
                {
                    sender.SelectedIndex = 0;
                }
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                _isLoadingGallery = false;
            }
        }

        /// <summary>
        /// Caliburn.Micro uses a Can-prefixed member as the guard for the action of the same name;
        /// returning true keeps About always enabled.
        /// </summary>
        public bool CanAbout()
        {
            return true;
        }

        public void About()
        {
            _ribbonViewMain.IsBackstageOpen=true;
            // Index 6 selects a fixed backstage page, the About page, so reordering backstage items
            // changes what About shows.
            _ribbonViewMain.Backstage.SelectedIndex = 6;
        }

        public bool CanStartWizard()
        {
            return true;
        }



        public bool CanLicense()
        {
            return true;
        }

        /// <summary>
        /// If the serial-number dialog reports that a restart is needed, the view model closes
        /// before Restart runs.
        /// </summary>
        public void LicenseClicked()
        {
            WindowSnInput window = new WindowSnInput();
            window.SetDefaultWindowSettings();
            window.ShowDialog();
            if (window.IsRestart)
            {
                TryCloseAsync();
                Restart();
            }
        }




        /// <summary>
        /// Shows the start wizard and acts only when ShowDialog returns true; false or null, as
        /// from a closed window, returns before any scale flag changes.
        /// </summary>
        public void StartWizard()
        {
            // Show window for user selection
            WindowStartWizard window = new WindowStartWizard(ColorOfAccentBrush);
            window.ShowOnCenter(AppWindowMain);
            var resultDialog = window.ShowDialog();
            var resultBool = true;
            if (resultDialog != resultBool)
                return;

            // Setting one scale flag clears the other three (see their setters), so the flags
            // follow the wizard choice.
            switch (window.ScaleType)
            {
                case AnpLib.JudgementMatrix.ScaleType.Scale19:
                    Scale19Checked = true;
                    break;
                case AnpLib.JudgementMatrix.ScaleType.Scale15:
                    Scale15Checked = true;
                    break;
                case AnpLib.JudgementMatrix.ScaleType.Scale13:
                    Scale13Checked = true;
                    break;
                case AnpLib.JudgementMatrix.ScaleType.Scale12:
                    Scale12Checked = true;
                    break;
                // An unlisted scale type falls back to the 1-9 scale.
                default:
                    Scale19Checked = true;
                    break;
            }

            switch (window.FunctionSelection)
            {
                case StartWizardSelection.NewAhp:
                    NewAhp();
                    return;
                case StartWizardSelection.NewFullAnp:
                    NewFullTemplate();
                    return;
                case StartWizardSelection.NewSimpleAnp:
                    NewSimpleNetworkTemplate();
                    return;
                // The flags were just set from window.ScaleType, so the BOCR template gets the
                // wizard's scale. For example, Scale13 sets Scale13Checked and passes Scale13. The
                // last else covers no flag being set and uses 1-9.
                case StartWizardSelection.NewBocr:
                    if (Scale19Checked)
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.Scale19);
                    else if (Scale15Checked)
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.Scale15);
                    else if (Scale13Checked)
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.Scale13);
                    else if (Scale12Checked)
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.Scale12);
                    else
                        NewBocrTemplate(AnpLib.JudgementMatrix.ScaleType.Scale19);
                    return;
                // Open and any unknown choice open the backstage at page index 1 instead of
                // creating a model.
                case StartWizardSelection.Open:
                default:
                    _ribbonViewMain.IsBackstageOpen=true;
                    _ribbonViewMain.Backstage.SelectedIndex = 1;
                    return;
            }
        }

    }
}
