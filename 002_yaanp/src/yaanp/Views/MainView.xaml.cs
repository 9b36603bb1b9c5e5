using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Fce.Jace;
using yaanp.Controls;
using yaanp.Models;
using yaanp.ViewModels;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;


namespace yaanp.Views
{
    public partial class MainView : ILayoutSerializableView
    {
        private bool _withYaanp;


        private bool _dataContextLoaded;

        private DispatcherTimer _delayOpenFileTimer;

        private string _delayOpenFilename;




        #region wndMain maximized and minimized effect bug fix

        private bool _isMouseLeftButtonDown;

        private double _mainWindowWidth;
        private double _mainWindowHeight;
        #endregion


        public MainView()
        {
            this.InitializeComponent();

            // Empty context menus replace the spreadsheet's built-in ones, so right-clicking there
            // shows no commands.
            SpreadsheetAllData.SheetSelectorContextMenu = new RadContextMenu();
            SpreadsheetAllData.WorksheetEditorContextMenu    = new RadContextMenu();
            SpreadsheetAllData.MessageShowing += SpreadsheetAllDataOnMessageShowing;

            // The same shortcuts are blocked on both key down and key up, so neither event reaches
            // the spreadsheet's own commands. Keep the two key lists identical.
            SpreadsheetAllData.PreviewKeyDown += SpreadsheetAllDataOnPreviewKeyDown;
            SpreadsheetAllData.PreviewKeyUp += SpreadsheetAllDataOnPreviewKeyUp;
        }

        /// <summary>
        /// Starts a drag only when the source is exactly a RadListBoxItem, not a subclass. The
        /// first diagram shape inside it is serialized as the drop data.
        /// </summary>
        private void OnDragInitialize(object sender, Telerik.Windows.DragDrop.DragInitializeEventArgs args)
        {
            args.AllowedEffects = DragDropEffects.All;
            if (args.OriginalSource.GetType() != typeof(RadListBoxItem))
            {
                return;
            }

            var sourceItem = (args.OriginalSource as RadListBoxItem).ChildrenOfType<RadDiagramShapeBase>().FirstOrDefault();
            if (sourceItem!=null)
            {
                Size size = new Size(sourceItem.ActualWidth, sourceItem.ActualHeight);

                // Shapes that have not been laid out yet (zero size) are not dragged, because the
                // bitmap and the offset need a real size.
                if (size.Width > 0 && size.Height > 0)
                {
                    var data = new DiagramDropInfo(size, SerializationService.Default.SerializeItems(new List<IDiagramItem>(new IDiagramItem[] {sourceItem})));

                    args.Data = data;

                    // Centers the drag image on the pointer. For example, a start point of (50,30)
                    // on a 100×40 shape gives an offset of (0,10).
                    args.DragVisualOffset = new Point(args.RelativeStartPoint.X - size.Width/2, args.RelativeStartPoint.Y - size.Height/2);
                    var image = new Image {Source = new Telerik.Windows.Media.Imaging.RadBitmap(sourceItem).Bitmap, Width = size.Width, Height = size.Height};
                    args.DragVisual = image;
                }
            }
        }


        /// <summary>
        /// Runs when the view model is attached. It hands the named controls to the view model,
        /// loads settings, schedules any file given on the command line and starts the update
        /// check. It assumes DataContext is a MainViewModel; any other type makes the cast throw.
        /// </summary>
        private void RadRibbonWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            string fn;

            _dataContextLoaded = true;

            var ctx = (MainViewModel)DataContext;

            _withYaanp = ctx.WithYaanp;
            ctx.AppWindowMain = this;
            ctx.MainViewWindow = this;

            ctx.WatermarkTextBoxFilterBoxTesteeListResult = FilterBoxTesteeListResult;
            ctx.WatermarkTextBoxFilterBoxTesteeList = FilterBoxTesteeList;
            ctx.RibbonViewMain = RibbonViewMain;


            ctx.ListBoxTestee = ListBoxTestee;
            ctx.ListBoxTesteeResult = ListBoxTesteeResult;
            ctx.ListBoxExperts = ListBoxExperts;

            ctx.GridViewOriData = GridViewFceOriData;
            ctx.GridViewFceLevelValue = GridViewFceLevelValue;
            ctx.GridViewResultList = GridViewResultList;
            ctx.TabItemDiagramOfResult= TabItemDiagramOfResult;
            ctx.TabItemMembershipOfResult = TabItemMembershipOfResult;
            ctx.VirtualGridMaxMembership = VirtualGridMaxMembership;
            ctx.RadTabControlResultMain = RadTabControlResultMain;

            ctx.TabControlResultLevelValue = TabControlResultLevelValue;

            ctx.SpreadsheetAllData = SpreadsheetAllData;
            ctx.DiagramAhpCtrl = DiagramAhpCtrl;
            ctx.Diagram4Report= Diagram4Report;

            DiagramAhpCtrl.MainWnd = this;
            DiagramAhpCtrl.HighDpi = !((MainViewModel) DataContext).IsFree;

            ((MainViewModel)DataContext).LoadSettings();


            // Element 0 is the executable path, so the file to open is at index 1. Any further
            // arguments are ignored.
            string[] strArray = Environment.GetCommandLineArgs();
            int nArgLen = strArray.Length;
            if (nArgLen > 1)
            {
                fn = strArray[1];
                var ext = Path.GetExtension(fn);

                // The extension is upper-cased before the comparison, so Const.ExtOfExcelBigOne
                // must be written in upper case or no command-line file will ever match.
                if (ext != null && ext.ToUpper().Equals(Const.ExtOfExcelBigOne))
                {
                    // The open is delayed by a timer instead of run here, so the window and
                    // settings finish loading before the file is read.
                    _delayOpenFileTimer = new DispatcherTimer();
                    _delayOpenFileTimer.Tick += OpenCmdParaFileTimerOnTick;
                    _delayOpenFilename = fn;
                    // The constant is read as whole seconds, because the TimeSpan arguments are
                    // hours, minutes, seconds.
                    _delayOpenFileTimer.Interval = new TimeSpan(0,0,Const.OpenCmdParaFileTimer);
                    _delayOpenFileTimer.Start();

                }
            }

            // The update check runs on a worker thread so startup is not blocked. Its result comes
            // back through UpdateInfoInvokeFun.
            var bw = new BackgroundWorker();
            bw.DoWork += ((MainViewModel) DataContext).UpdateCheckBackgroundWorker_DoWork;
            var p = new OtherWorkerThreadPara(((MainViewModel) DataContext).UpdateInfoInvokeFun);
            bw.RunWorkerAsync(p);
        }


        /// <summary> 
        /// 执行器计时器超时时间 
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e"></param> 
        private void OpenCmdParaFileTimerOnTick(object sender, EventArgs e)
        {
            // The timer is stopped and dropped after its first tick, so the command-line file is
            // opened only once.
            try
            {
                if (_delayOpenFilename!=null)
                {
                   ((MainViewModel)DataContext).OpenInner(_delayOpenFilename);
                }



                if (_delayOpenFileTimer != null)
                {
                    _delayOpenFileTimer.Stop();
                    _delayOpenFileTimer = null;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// FileMode.Create overwrites any earlier layout. Each docking area has its own file, and
        /// LoadLayout must read them back into the same docking controls.
        /// </summary>
        public void SaveLayout()
        {
            // Open / Save application settings here:
            using (var fs = new FileStream(Const.LayoutDataFilePathname, FileMode.Create))
            {

                DockingMain.SaveLayout(fs);
            }

            // Open / Save application settings here:
            using (var fs = new FileStream(Const.LayoutResultFilePathname, FileMode.Create))
            {
                DockingResult.SaveLayout(fs);
            }
        }



        /// <summary>
        /// FileMode.Open throws when a layout file does not exist yet, so callers must handle a
        /// first run with no saved layout.
        /// </summary>
        public void LoadLayout()
        {
            // Open / Save application settings here:
            using (var fs = new FileStream(Const.LayoutDataFilePathname, FileMode.Open))
            {

                DockingMain.LoadLayout(fs);
            }


            // Open / Save application settings here:
            using (var fs = new FileStream(Const.LayoutResultFilePathname, FileMode.Open))
            {
                DockingResult.LoadLayout(fs);
            }
        }



        /// <summary>
        /// 响应键盘按键 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadRibbonWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Space and Escape are dropped while the backstage is open or before a view model
                // exists. Other keys go on to the Ctrl checks.
                if (e.Key == Key.Space || e.Key == Key.Escape)
                {
                    if (CannotUseShortcutsKey()) return;

                    if (DataContext == null) return;
                }

                var ctrlKeyPressed = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

                // 打开后台视图
                if (ctrlKeyPressed && e.Key == Key.O)
                {

                    // Backstage index 1 is the recent-file list and index 0 is the survey wizard,
                    // following the item order in the XAML. Reordering the backstage items changes
                    // what these shortcuts open.
                    RibbonViewMain.IsBackstageOpen = true;
                    RibbonViewMain.Backstage.SelectedIndex = 1;
                }
                if (ctrlKeyPressed && e.Key == Key.N)
                {
                    RibbonViewMain.IsBackstageOpen = true;
                    RibbonViewMain.Backstage.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// 窗口尺寸改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadRibbonWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The size is stored before the view-model check, so it is recorded even before the
            // DataContext is set.
            _mainWindowWidth = e.NewSize.Width;
            _mainWindowHeight = e.NewSize.Height;


            if (!(DataContext is MainViewModel))
            {
                return;
            }

            ((MainViewModel)DataContext).RecentFileListHeight = 0;
        }

        private bool CannotUseShortcutsKey()
        {
            if (((MainViewModel) DataContext).IsBackstageOpen == true)
            {
                return true;
            }

            return false;
        }
        #region startup

        /// <summary>
        /// 窗口加载完成
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A RoutedEventArgs that contains the event data.</param>
        private void MainView_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is MainViewModel)
            {
                this.FceSurveyWizard.ParentWnd = this;
                this.FceSurveyWizard.ThemeColor = ((MainViewModel)DataContext).ColorOfAccentBrush;
                this.FceSurveyWizard.WithYaanp=_withYaanp;
            }

            // The window closes when no settings file was found. The wizard above is already set
            // up, but nothing after this point runs.
            if (!((MainViewModel)DataContext).SettingFileFounded)
            {
                Close();
                return;
            }

            // ApplicationIdle priority defers the lookup until layout and templates are applied.
            // Otherwise the tab control may have no visual child yet.
            Dispatcher?.BeginInvoke(new Action(HideFceSetGuideCtrl), DispatcherPriority.ApplicationIdle);


            // On a primary screen smaller than 1280 by 880, the window fills the whole screen from
            // the top-left corner.
            var screenWid = SystemParameters.FullPrimaryScreenWidth;
            var screenHei = SystemParameters.FullPrimaryScreenHeight;

            //窗体
            if (screenHei < 880 || screenWid < 1280)
            {
                Height = screenHei;
                Width = screenWid;

                Top = 0;
                Left = 0;
            }
        }

        private void HideFceSetGuideCtrl()
        {

            try
            {
                // Child 0 is the tab control's template root. FindName searches that root's name
                // scope, where the guide grid is declared.
                var child = System.Windows.Media.VisualTreeHelper.GetChild(this.TabMain, 0) as FrameworkElement;

                if (child != null)
                {
                    var itemInstance = child.FindName(Const.GridFceSetGuideCtrl) as UIElement;
                    if (itemInstance!=null)
                    {
                        itemInstance.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion



        /// <summary>
        /// 电子表格命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsheetAllDataOnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+S, N, O, P, V, F, H and Delete are swallowed here. The spreadsheet stays
            // read-only for paste and delete, and the window handles the Ctrl+N and Ctrl+O
            // shortcuts itself.
            bool bCancel = false;

            var ctrlKeyPressed = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

            if (ctrlKeyPressed && e.Key == Key.S)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.N)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.O)
            {
                bCancel = true;
            }


            if (ctrlKeyPressed && e.Key == Key.P)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.V)
            {
                bCancel = true;
            }


            if (ctrlKeyPressed && e.Key == Key.F)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.H)
            {
                bCancel = true;
            }

            if (e.Key == Key.Delete)
            {
                bCancel = true;
            }

            if (bCancel)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 电子表格响应按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsheetAllDataOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool bCancel = false;

            var ctrlKeyPressed = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

            if (ctrlKeyPressed && e.Key == Key.S)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.N)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.O)
            {
                bCancel = true;
            }


            if (ctrlKeyPressed && e.Key == Key.P)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.V)
            {
                bCancel = true;
            }


            if (ctrlKeyPressed && e.Key == Key.F)
            {
                bCancel = true;
            }

            if (ctrlKeyPressed && e.Key == Key.H)
            {
                bCancel = true;
            }

            if (e.Key == Key.Delete)
            {
                bCancel = true;
            }

            if (bCancel)
            {
                e.Handled = true;
            }
        }

        private void SpreadsheetAllDataOnMessageShowing(object sender, Telerik.Windows.Controls.Spreadsheet.MessageShowingEventArgs e)
        {
            // Only these two notification types are suppressed. All other spreadsheet messages are
            // still shown.
            if (e.NotificationType == (Telerik.Windows.Controls.Spreadsheet.Dialogs.MessageBoxNotificationType)1
                || e.NotificationType == (Telerik.Windows.Controls.Spreadsheet.Dialogs.MessageBoxNotificationType)34)
            {
                e.IsHandled = true;
            }
        }


        #region NavigateUri



        void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Handing the URI to the shell opens the default handler for it, such as the browser
            // for http or the mail client for mailto.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        #endregion // NavigateUri


    }
}
