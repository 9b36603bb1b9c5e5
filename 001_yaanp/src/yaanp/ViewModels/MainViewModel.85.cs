/*
 * The partial MainViewModel runs the document lifecycle of the editor. It creates new models,
 * opens and saves network-diagram files and .yaanp project files, clears diagrams, and exports
 * diagrams as images or as SuperDecision CSV files. The new and open paths share one order: _model
 * loads or creates the content, MainWindowViewModel.Instance re-enables the UI,
 * _model.SaveCommand() runs, and _model is pushed onto _viewModelstack. Save state lives in
 * _model.CurrentFileSaveStatus, which these methods set after new, open and save. The project
 * methods first check that MultiObjects.GetInstance().Projects is not empty, and successful opens
 * are recorded through ProgramRecentFiles.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using Common.Anp;
using Common.Settings;
using LicenseHelper;
using FensaZa;
using Microsoft.Win32;
using NPOI.SS.Formula.Functions;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Diagrams.Core;
using yaanp.FunctionDialogs;
using yaanp.Models;
using yaanp.UiUtilities;
using Control = System.Windows.Controls.Control;
using Cursors = System.Windows.Input.Cursors;
using MessageBox = Telerik.Windows.Controls.RadWindow;
using MouseButton = System.Windows.Input.MouseButton;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;
using RecentFiles = yaanp.ViewModels.ProgramRecentFiles;
using Shape = Telerik.Windows.Diagrams.Core.IShape;
using UIElement = System.Windows.UIElement;
using Window = Telerik.Windows.Controls.RadWindow;
using WindowStartupLocation = System.Windows.WindowStartupLocation;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region New

        #endregion

        #region Delete

        /// <summary>
        /// The ribbon's delete runs the focused diagram's delete command, as its keyboard binding does.
        /// </summary>
        public void Delete()
        {
            // The diagram with focus is passed as the command target to both CanExecute and
            // Execute, so the command's own enablement rules apply. Nothing happens when no
            // diagram has focus.
            if (_currentFocusDiagram != null && yaanp.Views.DiagramControlCommands.Delete.CanExecute(null, _currentFocusDiagram))
                yaanp.Views.DiagramControlCommands.Delete.Execute(null, _currentFocusDiagram);
        }
        #endregion

        #region Open

        #endregion

        #region MyRegion

        #endregion

        #region Save

        /// <summary>
        /// Hover handler that ToExportImageInDiagram attaches to the source diagram; it expects the
        /// sender to be a RadDiagram and resets its background to white on leave.
        /// </summary>
        private void Diagram_ShapeDefaultMouseLeave(object sender, Telerik.Windows.Diagrams.Core.ShapeMouseEventArgs e)
        {
            (sender as RadDiagram).BackgroundBrush = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Counterpart of the leave handler: it turns the sender diagram's background red while the
        /// pointer is over a shape.
        /// </summary>
        private void Diagram_ShapeDefaultMouseEnter(object sender, Telerik.Windows.Diagrams.Core.ShapeMouseEventArgs e)
        {
            (sender as RadDiagram).BackgroundBrush = new SolidColorBrush(Colors.Red);
        }

        #endregion

        #region Yaanp to SuperDecision

        #endregion

        #region IO

        private void SaveToLog()
        {
        }
        #endregion

        #region 

        #endregion

        #region  Package ARG

        #endregion








        #region
        public void TranslateApp()
        {
        }
        #endregion

        /// <summary>
        ///     新建anp模型图
        /// </summary>
        private void FunctionNew(ScaleType scaleType)
        {
            // Existing diagrams are undone and removed before _model.New builds the new model, so
            // no shapes from the old document remain.
            ClearDiagrams();
            _model.New(scaleType);

            // A null name marks the document as untitled, so FunctionSave's dialog suggests no
            // file name.
            CurrentDocumentName = null;
            // The main view may not be attached yet, in which case focusing is skipped.
            if (_windowMainView != null)
                _windowMainView.mainDiagram.Focus();
            MainWindowViewModel.Instance.EnableUiControlByCintent();
            // SaveCommand runs before _model is pushed onto _viewModelstack, the same order
            // FunctionOpenInner and AhpNew use.
            _model.SaveCommand();
            _viewModelstack.Push(_model);

            // The network diagram becomes the current criterion diagram, and its criterion id is
            // set to Const.OneNetworkDiagramId.
            _model.CurrentCriterionDiagram = _model.NetWorkDiagram;
            _model.UpdateTheOneNetWorkDiagramCriterionId(Const.OneNetworkDiagramId);

            _model.CurrentFileSaveStatus = MainModel.FileSaveStatuses.Saved;      //新建文件后认为保存
            _model.OpenRecentFigure = null;   //关闭最近的图片
        }


        /// <summary>
        ///     清空图纸
        /// </summary>
        public void ClearDiagrams()
        {
            // The selection is cleared first, so no selected items from the old diagram linger
            // after removal.
            if (_model.NetWorkDiagram != null)
                _model.NetWorkDiagram.SelectedItems.Clear();
            var diagrams = _model.NetWorkDiagramList;
            // The loop walks backwards so that RemoveAt never shifts an index that has not been
            // visited yet. Each diagram is undone before it is removed.
            for (var i = diagrams.Count - 1; i >= 0; i--)
            {
                diagrams[i].Undo();
                diagrams.RemoveAt(i);
            }
            // Index 1 is deleted repeatedly until one entry is left, so the first md diagram is
            // always kept. On a list of three, two deletions leave only index 0.
            while (_model.MdDiagramList.Count > 1)
            {
                DeleteTheMdCriterion(1);
            }
        }


        private void BlockMatrixDelete()
        {
            // Requires the selected item in src to be a ShapeSuperMatrixCriterion; any other
            // selection makes shape null and the next line throws.
            var shape = src.SelectedItem as ShapeSuperMatrixCriterion;
            var id = shape.DisplayId;
            // The prefix length is measured by calling Const.BlockMatrixCriterionId(null) and
            // stripped from DisplayId. The remainder is passed back through
            // BlockMatrixCriterionId, parsed as an int and reduced by one to give a zero-based
            // block index, so a parsed 1 gives index 0.
            var indexblock = int.Parse(Const.BlockMatrixCriterionId(id.Substring(Const.BlockMatrixCriterionId(null).Length))) - 1;

            //删除块对角线的那个小矩阵块，会自动删除对应的ElementCluster矩阵
            if (indexblock == 0 && _model.MdDiagramList.Count == 2)
            {
                if (MessageBoxResult.No == MessageBoxResult.Yes)
                {
                    return;
                }

                //防止抠图窗口回调报空引用
                var instance = MainWindowViewModel.Instance;
                // The expand control's content is captured as CurrentMdUserControl before Content
                // is set to null; in the reverse order the reference would already be lost.
                instance.mdUserControlDiagramViewModel = null;
                instance.mdUserControlMatrixViewModel = null;
                instance.CurrentMdUserControl = instance.UserControlWithExpandDiagram.Content as IMdUserControl;
                instance.UserControlWithExpandDiagram.Content = null;
            }
            else
            {
                if (MessageBoxResult.No == MessageBoxResult.Yes)
                {
                    return;
                }

                // Any block other than the first one (while exactly two md diagrams exist) is
                // removed by its zero-based index.
                RemoveBlockMatrix(indexblock);
            }
        }


        /// <summary>
        ///     打开文档
        /// </summary>
        private bool FunctionOpen()
        {
            var alertDialog = new OpenFileDialog
            {
                Title = "请选择文件路径...",
                Filter = Const.OpenFileFilter,
                RestoreDirectory = true,
                CheckFileExists = true
            };
            // Records whether the user saved from the prompt, so the status can be set back to
            // Unsaved if the open dialog is then cancelled. It is set even when FunctionSave
            // returns early because its own dialog was cancelled.
            var statusChanged = false;
            if (_model.CurrentFileSaveStatus == MainModel.FileSaveStatuses.Unsaved)
            {
                if (System.Windows.MessageBox.Show("文件已修改, 是否保存？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    FunctionSave();
                    statusChanged = true;
                }
            }

            if (alertDialog.ShowDialog() == true)
            {
                // The open flag is set on the model before loading starts.
                _model.IsOpenOrLoadOrImportFile = true;
                var filedata = alertDialog.FileName;
                // The path goes into the recent-file list after FunctionOpenInner, whatever that
                // call returns.
                RecentFiles _recentFiles = new RecentFiles();
                FunctionOpenInner(filedata);
                _recentFiles.InsertRecentFile(filedata);
                _model.CurrentFileSaveStatus = MainModel.FileSaveStatuses.Saved;      //打开文件后认为保存
                _model.OpenRecentFigure = null;   //关闭最近的图片
                return true;
            }

            if (statusChanged)
            {
                _model.CurrentFileSaveStatus = MainModel.FileSaveStatuses.Unsaved;
            }

            // The method returns true whether or not a file was chosen.
            return true;
        }


        /// <summary>
        ///     执行打开Ahp文件
        /// </summary>
        /// <param name="filedata"></param>
        public bool FunctionOpenInner(string filedata)
        {
            // A null path returns false without showing any warning. A path that OpenAhp rejects
            // shows a warning and returns false.
            if (filedata != null)
            {
                if (_model.OpenAhp(filedata))
                {
                    // Only the bare file name is kept as the document name, so "C:\m\plan.anp"
                    // becomes "plan".
                    CurrentDocumentName = System.IO.Path.GetFileNameWithoutExtension(filedata);
                    src.Focus();
                    MainWindowViewModel.Instance.EnableUiControlByCintent();
                    _model.SaveCommand();
                    _viewModelstack.Push(_model);

                    return true;
                }
                else
                {
                    Alert.Warning("打开文件错误");
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        ///     执行典径打开Ahp文件
        /// </summary>
        public bool FunctionOpenInner()
        {
            // Reopens MainModel.LastUsedFilePath without a dialog. A null or empty path returns
            // false.
            if (string.IsNullOrEmpty(MainModel.LastUsedFilePath))
            {
                return false;
            }
            else
            {
                return FunctionOpenInner(MainModel.LastUsedFilePath);
            }
        }


        /// <summary>
        ///     保存文档
        /// </summary>
        private void FunctionSave()
        {
            // A model with no file name gets a save dialog that suggests CurrentDocumentName.
            // Cancelling returns before the success message and before SaveCommand.
            if (_model.CurrentFileName == null)
            {
                var alertDialog = new SaveFileDialog
                {
                    Title = "请选择文件保存路径...",
                    Filter = Const.SaveAndSaveAsFileFilter,
                    FileName = CurrentDocumentName
                };
                if (alertDialog.ShowDialog() == true)
                {
                    _model.Save(alertDialog.FileName);
                    _model.CurrentFileSaveStatus = MainModel.FileSaveStatuses.Saved;      //保存文件后认为保存
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Null is passed instead of a path, so the model picks the target of a file that
                // was already saved.
                _model.Save(null);
                _model.CurrentFileSaveStatus = MainModel.FileSaveStatuses.Saved;          //保存文件后认为保存
            }

            // The success alert and SaveCommand run after either branch has saved.
            MessageBox.Alert(new DialogParameters
            {
                Content = "保存成功！"
            });

            _model.SaveCommand();
        }


        /// <summary>
        ///     导出无差异图
        /// </summary>
        /// <param name="path"></param>
        /// <param name="filetype"></param>
        /// <param name="filedata"></param>
        public void ToExportImage(string path, string filetype, object filedata)
        {
            //new出一个只含无差异图的diagram
            var newDiagram = new RadDiagram();
            // A throwaway diagram holds the export, so the live diagram's selection and layout are
            // left untouched. Copying src.Zoom makes the image scale match the on-screen view.
            newDiagram.CopyFormat = RadDiagramCopyFormat.Bitmap;
            newDiagram.CopyPastePreview = RadDiagramCopyPastePreview.Both;
            newDiagram.Zoom = src.Zoom;
            // Every item of the network diagram is added, so the image always covers the whole
            // model and ignores the selection.
            newDiagram.AddShape(_model.NetWorkDiagram.Items, true);
            var copy = newDiagram.Copy();
            newDiagram.Paste(copy);

            //export image
            newDiagram.ExportToImage(new ExportArgument
            {
                ExportTo = path,
                ImageType = filetype,
                FileData = filedata,
                Padding = new Thickness(0),
                DpiX = _model.CopyImageDpi,
                DpiY = _model.CopyImageDpi
            });
        }


        /// <summary>
        ///     导出模型为图片
        /// </summary>
        public void ToExportImageInDiagram(RadDiagram diagram, string path, string filetype, object filedata, bool exportAll)
        {
            //new出一个只含无差异图的diagram
            var newDiagram = new RadDiagram();
            newDiagram.CopyFormat = RadDiagramCopyFormat.Bitmap;
            newDiagram.CopyPastePreview = RadDiagramCopyPastePreview.Both;
            // Like ToExportImage, a separate diagram is used, but here the zoom comes from the
            // diagram passed in.
            newDiagram.Zoom = diagram.Zoom;

            // Each call subscribes both hover handlers again on the source diagram's inner
            // Diagram; this method never removes them.
            diagram.Diagram.ShapeDefaultMouseEnter += Diagram_ShapeDefaultMouseEnter;
            diagram.Diagram.ShapeDefaultMouseLeave += Diagram_ShapeDefaultMouseLeave;
            Shape sourceShape = null;
            Shape targetShape = null;
            List<IShape> shapes = new List<IShape>();
            // With exportAll every item is taken; otherwise the selection is used. With neither,
            // shapes stays empty and an empty diagram is exported.
            if (exportAll)
                shapes.AddRange(diagram.Items);
            else if (diagram.SelectedItems.Count > 0)
            {
                // Selected shapes are added directly. A selected connection adds its two endpoint
                // shapes instead, and any other non-shape item is skipped by the continue.
                foreach (IDiagramItem item in diagram.SelectedItems)
                {
                    if (!(item is Shape))
                    {
                        if (item is RadDiagramConnection)
                        {
                            var connection = item as RadDiagramConnection;
                            sourceShape = connection.Source as Shape;
                            // A connection attached to a port has a DiagramPort as its Source, not
                            // a shape. The owning shape is then found through the port's
                            // ParentShape, its ShapeValueProvider Id and GetShapeById.
                            if (sourceShape == null)
                            {
                                var ds = (connection.Source as DiagramPort).ParentShape as DiagramNodeShape;
                                sourceShape = diagram.GetShapeById((ds.ValueProvider as ShapeValueProvider).Id);
                            }
                            targetShape = connection.Target as Shape;
                            if (targetShape == null)
                            {
                                var td = (connection.Target as DiagramPort).ParentShape as DiagramNodeShape;
                                targetShape = diagram.GetShapeById((td.ValueProvider as ShapeValueProvider).Id);
                            }
                            // The IndexOf checks stop an endpoint shared by several selected
                            // connections from being added more than once.
                            if (shapes.IndexOf(sourceShape) < 0)
                                shapes.Add(sourceShape);
                            if (shapes.IndexOf(targetShape) < 0)
                                shapes.Add(targetShape);
                        }

                        continue;
                    }

                    shapes.Add(item as Shape);
                }
            }

            newDiagram.AddShape(shapes, true);
            newDiagram.LayoutUpdated += Diagram_LayoutUpdated;
            var copy = newDiagram.Copy();
            newDiagram.Paste(copy);

            //export image
            newDiagram.ExportToImage(new ExportArgument
            {
                ExportTo = path,
                ImageType = filetype,
                FileData = filedata,
                Padding = new Thickness(Const.ExportBitmapMargin),
                DpiX = _model.CopyImageDpi,
                DpiY = _model.CopyImageDpi
            });
        }


        /// <summary>
        ///     用于Anp模型到SuperDecision版本的转换 -- 导出cluster.csv, element.csv, case.csv
        /// </summary>
        /// <param name="path"></param>
        public void ExportToSupperDecision_Csvs(string path)
        {
            try
            {
                // The pipeline runs NormalizeWeightMatrix(true), then Matrix_CBR_Scaling, then
                // PromptCBR, which receives _model by ref, and finally ExportToSuperDecision_v3
                // writes the CSV files.
                var result = Ahpmodule.PromptCBR(
                    Ahpmodule.Matrix_CBR_Scaling(_model.NetWorkDiagram.NormalizeWeightMatrix(true)), ref _model);
                result.ExportToSuperDecision_v3(path);
                NotificationService.ShowSuccess("数据导出成功!");
            }
            catch (Exception ex)
            {
                // Exceptions are logged and shown with their stack trace but not rethrown, so the
                // caller gets no signal that the export failed.
                LogHelper.Error("", ex);
                NotificationService.ShowError("Error:\n" + ex.StackTrace);
            }
        }


        /// <summary>
        ///     新建AHP模型或工程
        /// </summary>
        private void AhpNew()
        {
            // Clears the pairwise matrices, every project and the whole recent-file list before
            // building a fresh model on the one-to-nine scale. Unlike FunctionNew, it neither
            // calls ClearDiagrams nor sets the save status.
            if (_model.AhpPairwiseMatrixes.Count > 0)
            {
                _model.AhpPairwiseMatrixes.Clear();
            }

            MultiObjects.GetInstance().Projects.Clear();
            var ru = new RecentFiles();
            ru.CleanRecentFileList();
            CurrentDocumentName = null;

            //新建anp模型图
            _model.New(ScaleType.OneNine);
            var executationService = _model.NetWorkDiagram.UndoRedoService;
            MainWindowViewModel.Instance.EnableUiControlByCintent();
            _model.SaveCommand();
            _viewModelstack.Push(_model);
        }


        public void AhpAroundPackage()
        {
            if (graph == null)
            {
                LogHelper.Error("graph对象为空!");
                return;
            }
        }


        /// <summary>
        /// 执行导出
        /// </summary>
        public void ExportToFileSyncARG()
        {
            if (graph == null)
            {
                Alert.Warning("AHP模型不存在,请建立AHP模型");
                return;
            }
        }


        /// <summary>
        /// 刷新数据
        /// </summary>
        public void UpdateAll()
        {
            // With an empty project set only a warning is shown; otherwise every user control is
            // refreshed.
            if (MultiObjects.GetInstance().Projects.Count == 0)
            {
                Alert.Warning("项目集为空, 请单击[新建模块]");
            }
            else
            {
                UserControlHelper.UpdateAllUserControl();
            }
        }


        /// <summary>
        ///     保存工程（.yaanp文件）
        /// </summary>
        private void YaanpSave()
        {
            //判断当前是否有工作台
            if (MultiObjects.GetInstance().Projects.Count == 0)
            {
                Alert.Warning("当前不存在工作台模型,请检查后再操作");
                return;
            }

            // The first save of a project asks for a path, and cancelling does nothing. After that
            // the model's YaanpSave(null) is used. The success message appears only when the model
            // returns true; a false result shows nothing here.
            if (_model.CurrentYaanpFilePath == null)
            {
                var alertDialog = new SaveFileDialog
                {
                    Title = "请选择文件保存路径...",
                    Filter = Const.YaanpSaveFileFilter
                };
                if (alertDialog.ShowDialog() == true)
                {
                    if (_model.YaanpSave(alertDialog.FileName))
                    {
                        Alert.Success("保存成功");
                    }
                }
            }
            else
            {
                if (_model.YaanpSave(null))
                {
                    Alert.Success("保存成功");
                }
            }
        }


        /// <summary>
        /// Overload for callers that already hold a path. It shows no dialog and no message, and it
        /// ignores the model's result.
        /// </summary>
        private void YaanpSave(string path)
        {
            //判断当前是否有工作台
            if (MultiObjects.GetInstance().Projects.Count == 0)
            {
                Alert.Warning("当前不存在工作台模型,请检查后再操作");
                return;
            }

            _model.YaanpSave(path);
        }


        /// <summary>
        /// Same guard as YaanpSave(string), but it saves through the model's YaanpSave_other.
        /// </summary>
        private void YaanpSave_Other(string path)
        {
            //判断当前是否有工作台
            if (MultiObjects.GetInstance().Projects.Count == 0)
            {
                Alert.Warning("当前不存在工作台模型,请检查后再操作");
                return;
            }

            _model.YaanpSave_other(path);
        }


        /// <summary>
        ///     加载工程（.yaanp文件）
        /// </summary>
        private void YaanpOpen(int anpType)
        {
            var alertDialog = new OpenFileDialog
            {

                Title = "请选择文件路径...",
                Filter = Const.OpenFileFilter
            };
            // The path is added to the recent files only when the model reports a successful open.
            if (alertDialog.ShowDialog() == true)
            {
                _model.IsOpenOrLoadOrImportFile = true;
                var flag = _model.YaanpOpen(alertDialog.FileName);
                if (flag)
                {
                    new RecentFiles().InsertRecentFile(alertDialog.FileName);
                }
            }
        }


        /// <summary>
        ///     加载工程（.yaanp文件）
        /// </summary>
        private void YaanpOpen(string path)
        {
            // Path-based open. It records the file in the recent files only when YaanpOpen
            // succeeds.
            _model.IsOpenOrLoadOrImportFile = true;
            var flag = _model.YaanpOpen(path);
            if (flag)
            {
                new RecentFiles().InsertRecentFile(path);
            }
            //flag事flase的情况下，报错信息已经在外面导入函数中输出了，在这里要去掉报错信息
        }


        /// <summary>
        ///     加载未汇总工程（.yaanp文件）
        /// </summary>
        private void YaanpOpen_Other(string path)
        {
            _model.IsOpenOrLoadOrImportFile = true;
            // The result is not used, so files opened this way are never added to the recent
            // files.
            var flag = _model.YaanpOpen_other(path);

            //flag事flase的情况下，报错信息已经在外面导入函数中输出了，在这里要去掉报错信息
        }


        /// <summary>
        ///     加载工程（.yaanp文件），并且为每一个判断矩阵增加一个空的判断矩阵
        /// </summary>
        private void YaanpOpenWithOneNullCriterionMatrix()
        {
            var alertDialog = new OpenFileDialog
            {
                Title = "请选择文件路径...",
                Filter = Const.OpenFileFilter
            };
            if (alertDialog.ShowDialog() == true)
            {
                _model.IsOpenOrLoadOrImportFile = true;
                var filedata = alertDialog.FileName;
                // The model's result is not checked, so the path is added to the recent files even
                // if loading failed.
                _model.YaanpOpenWithOneNullCriterionMatrix(filedata);
                new RecentFiles().InsertRecentFile(filedata);
            }
        }


        /// <summary>
        ///     加载工程（.yaanp文件），并且为每一个判断矩阵增加一个空的判断矩阵
        /// </summary>
        private void YaanpOpenWithOneNullCriterionMatrix(string path)
        {
            _model.IsOpenOrLoadOrImportFile = true;
            // Path-based variant of the open above. It also adds the path to the recent files
            // unconditionally.
            _model.YaanpOpenWithOneNullCriterionMatrix(path);
            new RecentFiles().InsertRecentFile(path);
        }
    }
}
