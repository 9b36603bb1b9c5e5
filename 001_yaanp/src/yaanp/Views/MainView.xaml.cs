/*
 * Main ribbon window that sets up two diagram canvases and dragging shapes onto them from two
 * palettes. The constructor hooks the global serialization service. It adds drag-start handlers to
 * both shape lists and drop handlers to the network and control diagrams. It maps Ctrl+D to Delete
 * on both diagrams and registers clipboard, delete, undo and redo command bindings at class level
 * for every YaanpDiagram. OnDragInitialize packs the dragged palette shape as serialized diagram
 * data with its size, for the drop handlers to use, and adds a bitmap preview under the cursor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.DragDrop;
using Telerik.Windows.Diagrams.Core;
using Telerik.Windows.Media.Imaging;
using yaanp.Controls;
using yaanp.Helper;
using yaanp.Models;

namespace yaanp.Views
{
    public partial class MainView : RadRibbonWindow, ILayoutSerializableView
    {
        private bool _dataContextLoaded;

        private System.Windows.Threading.DispatcherTimer _delayOpenFileTimer;
        private string _delayOpenFilename;

        private bool _isMouseLeftButtonDown;
        private bool _isFirstActive = true;
        private double _mainWindowWidth;
        private double _mainWindowHeight;
        private double _lastCtrlDiagramHeigh = 229d;
        private bool _isOpenFileByCmdParas;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainView()
        {
            // Must run first, because the registrations below use named elements such as
            // ListBoxAnpShapes and DiagramMain, which it creates.
            InitializeComponent();
            InitFceSpreadsheet();

            //序列化：文件存储
            SerializationService.Default.ItemSerializing += Default_ItemSerializing;

            //控制网络层和控制层画布的工具栏设置
            DragDropManager.AddDragInitializeHandler(ListBoxAnpShapes, OnDragInitialize);
            //左侧画布分区的放置区绑定拖拽
            DragDropManager.AddDragInitializeHandler(ListBoxControlLayerShapes, OnDragInitialize);
            //网络层画布拖拽工具的事件绑定
            DragDropManager.AddDropHandler(DiagramMain, OnDiagramNetworkDrop);
            //左侧画布
            DragDropManager.AddDropHandler(DiagramControlLayer, OnDiagramControlDrop);

            //将Ctrl+D键绑定到指定命令
            DiagramMain.InputBindings.Add(new KeyBinding(DiagramControlCommands.Delete, Key.D, ModifierKeys.Control));
            DiagramControlLayer.InputBindings.Add(new KeyBinding(DiagramControlCommands.Delete, Key.D,
                ModifierKeys.Control));

            //画布命令行为绑定
            CommandManager.RegisterClassCommandBinding(typeof(YaanpDiagram),
                new CommandBinding(ClipboardCommands.Copy, this.OnDiagramCopyCommandExecute,
                    this.OnDiagramCopyCommandCanExecute));
            // Class-level bindings apply to every YaanpDiagram instance, so the network and
            // control canvases share these handlers.
            CommandManager.RegisterClassCommandBinding(typeof(YaanpDiagram),
                new CommandBinding(ClipboardCommands.Cut, this.OnDiagramCutCommandExecute,
                    this.OnDiagramCutCommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(YaanpDiagram),
                new CommandBinding(ClipboardCommands.Paste, this.OnDiagramPasteCommandExecute,
                    this.OnDiagramPasteCommandCanExecute));
        
            //Delete
            CommandManager.RegisterClassCommandBinding(typeof(YaanpDiagram),
                new CommandBinding(DiagramControlCommands.Delete, this.OnDiagramDeleteCommandExecute,
                    this.OnDiagramDeleteCommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(YaanpDiagram),
                new CommandBinding(DiagramControlCommands.Undo, this.OnDiagramUndoCommandExecute,
                    this.OnDiagramUndoCommandCanExecute));
            CommandManager.RegisterClassCommandBinding(typeof(YaanpDiagram),
                new CommandBinding(DiagramControlCommands.Redo, this.OnDiagramRedoCommandExecute,
                    this.OnDiagramRedoCommandCanExecute));
        }

        #region 拖拽相关设置

        #region 网络画布拖拽设置

        //拖拽初始化（content数据为序列化的Shape数据）
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDragInitialize(object sender, DragInitializeEventArgs args)
        {
            // Set before any early return, so a drag that is rejected below still allows all
            // effects but carries no Data.
            args.AllowedEffects = DragDropEffects.All;

            // Exact type comparison: the method goes on only when the drag source is itself a
            // RadListBoxItem, not a subclass or an inner element.
            if (args.OriginalSource.GetType() != typeof(RadListBoxItem)) return;
            // Uses the first diagram shape found inside the item's visual tree.
            var shape = (args.OriginalSource as RadListBoxItem).ChildrenOfType<RadDiagramShapeBase>().FirstOrDefault();
            if (shape == null) return;
            var size = new Size(shape.ActualWidth, shape.ActualHeight);

            // A shape with zero size, for example one not yet laid out, gives no payload, because
            // the offset and preview need a real size.
            if (size.Height <= 0) return;
            if (size.Width <= 0) return;

            // The payload bundles the shape's size with its serialized form, so a drop handler can
            // rebuild a copy without touching the palette instance.
            args.Data = new DiagramDropInfo(size, SerializationService.Default.SerializeItems(new List<IDiagramItem>() { shape }));
            // Centers the preview on the cursor, e.g. start point (30,20) with size 100x40 gives
            // offset (-20,0).
            args.DragVisualOffset =
                new Point(args.RelativeStartPoint.X - size.Width / 2, args.RelativeStartPoint.Y - size.Height / 2);

            // Renders the palette shape to a bitmap at its own size to serve as the drag visual.
            var preview = new Image();
            preview.Source = new RadBitmap(shape).Bitmap;
            preview.Width = size.Width;
            preview.Height = size.Height;
            args.DragVisual = preview;
        }

        #endregion

        #endregion
    }
}
