#pragma warning disable 1591

namespace FensaZa {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;
    
    
    /// <summary>
    /// MdPieChartControl
    /// </summary>
    public partial class MdPieChartControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 26 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
        internal Telerik.Windows.Controls.RadPieChart ChartMain;
        
        #line default
        #line hidden

        #line 50 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
        internal Telerik.Windows.Controls.Label LabelStrategyTitle;
        
        #line default
        #line hidden

        #line 53 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
        internal System.Windows.Controls.RadioButton RadioDisableSmartLabel;
        
        #line default
        #line hidden

        #line 53 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
        internal System.Windows.Controls.RadioButton RadioBasic;
        
        #line default
        #line hidden
        
        #line 53 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
        internal System.Windows.Controls.RadioButton RadioOutside;
        
        #line default
        #line hidden
        
        #line 53 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
        internal System.Windows.Controls.RadioButton RadioSpiderUnaligned;
        
        #line default
        #line hidden
        
        #line 53 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
        internal System.Windows.Controls.RadioButton RadioSpiderAlignedInwards;
        
        #line default
        #line hidden
        
        #line 54 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
        internal System.Windows.Controls.RadioButton RadioSpiderAlignedOutwards;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/FensaZa;component/class/fensaza/mdpiechartcontrol.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ChartMain = ((Telerik.Windows.Controls.RadPieChart)(target));
            return;
            case 2:
            this.LabelStrategyTitle = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 3:
            this.RadioDisableSmartLabel = ((System.Windows.Controls.RadioButton)(target));
            
            #line 55 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
            this.RadioDisableSmartLabel.Click += new System.Windows.RoutedEventHandler(this.RadioButtonDisableSmartLabels_Click);
            
            #line default
            #line hidden
            return;
            case 4:
            this.RadioBasic = ((System.Windows.Controls.RadioButton)(target));
            
            #line 56 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
            this.RadioBasic.Click += new System.Windows.RoutedEventHandler(this.RadioButtonBasic_Click);
            
            #line default
            #line hidden
            return;
            case 5:
            this.RadioOutside = ((System.Windows.Controls.RadioButton)(target));
            
            #line 57 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
            this.RadioOutside.Click += new System.Windows.RoutedEventHandler(this.RadioButtonOutside_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            this.RadioSpiderUnaligned = ((System.Windows.Controls.RadioButton)(target));
            
            #line 58 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
            this.RadioSpiderUnaligned.Click += new System.Windows.RoutedEventHandler(this.RadioButtonSpiderUnaligned_Click);
            
            #line default
            #line hidden
            return;
            case 7:
            this.RadioSpiderAlignedInwards = ((System.Windows.Controls.RadioButton)(target));
            
            #line 59 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
            this.RadioSpiderAlignedInwards.Click += new System.Windows.RoutedEventHandler(this.RadioButtonSpider_Click);
            
            #line default
            #line hidden
            return;
            case 8:
            this.RadioSpiderAlignedOutwards = ((System.Windows.Controls.RadioButton)(target));
            
            #line 60 "..\..\..\..\Class\FensaZa\MdPieChartControl.xaml"
            this.RadioSpiderAlignedOutwards.Click += new System.Windows.RoutedEventHandler(this.RadioButtonSpiderAlignedOutwards_Click);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
