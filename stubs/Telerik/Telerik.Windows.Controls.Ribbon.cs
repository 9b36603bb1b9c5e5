// Stand-in for Telerik UI for WPF: the ribbon, ribbon window and docking types that live in
// namespace Telerik.Windows.Controls itself (a control suite no served package provides). Each
// control derives from the nearest WPF type; members are plain properties, events and empty
// methods, only those the program calls. The xmlns for this namespace is declared in
// Telerik.Windows.Controls.cs.
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Telerik.Windows.Controls
{
    public class RadRibbonWindow : Window
    {
        public static bool IsWindowsThemeEnabled { get; set; }
    }

    public class RadRibbonView : ItemsControl
    {
        public int SelectedIndex { get; set; }

        public static readonly DependencyProperty BackstageProperty =
            DependencyProperty.Register(nameof(Backstage), typeof(RadRibbonBackstage), typeof(RadRibbonView),
                new PropertyMetadata(null, OnBackstageChanged));

        public RadRibbonBackstage Backstage
        {
            get => (RadRibbonBackstage)GetValue(BackstageProperty);
            set => SetValue(BackstageProperty, value);
        }

        public static readonly DependencyProperty IsBackstageOpenProperty =
            DependencyProperty.Register(nameof(IsBackstageOpen), typeof(bool), typeof(RadRibbonView));

        public bool IsBackstageOpen
        {
            get => (bool)GetValue(IsBackstageOpenProperty);
            set => SetValue(IsBackstageOpenProperty, value);
        }

        public bool ShowBackstage
        {
            get => IsBackstageOpen;
            set => IsBackstageOpen = value;
        }

        // The backstage is listed beside the tabs as a logical child, so the DataContext set on the window reaches
        // its pages.
        protected override System.Collections.IEnumerator LogicalChildren => RadDocking.ListFirst(Backstage, base.LogicalChildren);

        // The backstage joins the logical tree, so its named elements are found through the view.
        private static void OnBackstageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ribbon = (RadRibbonView)d;
            if (e.OldValue != null)
                ribbon.RemoveLogicalChild(e.OldValue);
            if (e.NewValue != null)
                ribbon.AddLogicalChild(e.NewValue);
        }
    }

    public class RadRibbonTab : HeaderedItemsControl { }

    public class RadRibbonGroup : HeaderedItemsControl { }

    public class RadRibbonButton : Button { }

    public class RadRibbonToggleButton : System.Windows.Controls.Primitives.ToggleButton { }

    public class RadRibbonRadioButton : RadioButton { }

    public class RadRibbonSplitButton : Button
    {
        private object _dropDownContent;

        // The drop-down content is a logical child listed before the button's content, so its menu items take
        // the window's view model.
        public object DropDownContent
        {
            get => _dropDownContent;
            set
            {
                RemoveLogicalChild(_dropDownContent);
                AddLogicalChild(_dropDownContent = value);
            }
        }

        protected override System.Collections.IEnumerator LogicalChildren => RadDocking.ListFirst(DropDownContent, base.LogicalChildren);
    }

    public class RadRibbonBackstage : TabControl
    {
        /// <summary>
        /// The backstage reports its selection with Telerik's selection arguments, as its handlers read them.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e as RadSelectionChangedEventArgs
                ?? new RadSelectionChangedEventArgs(e.RoutedEvent, e.RemovedItems, e.AddedItems));
        }
    }

    public class RadRibbonBackstageItem : TabItem { }

    public class RadDocking : ItemsControl
    {
        public static readonly DependencyProperty DocumentHostProperty =
            DependencyProperty.Register(nameof(DocumentHost), typeof(object), typeof(RadDocking),
                new PropertyMetadata(null, OnDocumentHostChanged));

        public object DocumentHost
        {
            get => GetValue(DocumentHostProperty);
            set => SetValue(DocumentHostProperty, value);
        }

        // The document host is listed beside the panes as a logical child, so the DataContext set on the window
        // reaches its content.
        protected override System.Collections.IEnumerator LogicalChildren => ListFirst(DocumentHost, base.LogicalChildren);

        // A content property's child, when there is one, listed before the control's own logical children.
        internal static System.Collections.IEnumerator ListFirst(object first, System.Collections.IEnumerator rest)
        {
            var children = new System.Collections.ArrayList();
            if (first != null)
                children.Add(first);
            while (rest != null && rest.MoveNext())
                children.Add(rest.Current);
            return children.GetEnumerator();
        }

        public void SaveLayout(Stream destination) { }

        public void LoadLayout(Stream source) { }

        private static void OnDocumentHostChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var docking = (RadDocking)d;
            if (e.OldValue != null)
                docking.RemoveLogicalChild(e.OldValue);
            if (e.NewValue != null)
                docking.AddLogicalChild(e.NewValue);
        }
    }

    public class RadSplitContainer : ItemsControl
    {
        public Docking.DockState InitialPosition { get; set; }
    }

    public class RadPaneGroup : TabControl { }

    public class RadPane : HeaderedContentControl { }
}
