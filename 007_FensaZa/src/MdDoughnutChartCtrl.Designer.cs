namespace FensaZa
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;

    /// <summary>
    /// MdDoughnutChartCtrl
    /// </summary>
    public partial class MdDoughnutChartCtrl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        internal Telerik.Windows.Controls.RadPieChart ChartMain;

        internal Telerik.Windows.Controls.Label LabelStrategyTitle;

        internal System.Windows.Controls.RadioButton RadioDisableSmartLabel;

        internal System.Windows.Controls.RadioButton RadioBasic;

        internal System.Windows.Controls.RadioButton RadioOutside;

        internal System.Windows.Controls.RadioButton RadioSpiderUnaligned;

        internal System.Windows.Controls.RadioButton RadioSpiderAlignedInwards;

        internal System.Windows.Controls.RadioButton RadioSpiderAlignedOutwards;

        private bool _contentLoaded;

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }

            this._contentLoaded = true;
            Uri uri = new Uri("/FensaZa;component/controls/mddoughnutchartctrl.xaml", UriKind.Relative);
            Application.LoadComponent(this, uri);
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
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

                    #line 59 "..\..\..\Controls\MdDoughnutChartCtrl.xaml"
                    this.RadioDisableSmartLabel.Click += new System.Windows.RoutedEventHandler(this.RadioButtonDisableSmartLabels_Click);

                    #line default
                    #line hidden
                    return;
                case 4:
                    this.RadioBasic = ((System.Windows.Controls.RadioButton)(target));

                    #line 63 "..\..\..\Controls\MdDoughnutChartCtrl.xaml"
                    this.RadioBasic.Click += new System.Windows.RoutedEventHandler(this.RadioButtonBasic_Click);

                    #line default
                    #line hidden
                    return;
                case 5:
                    this.RadioOutside = ((System.Windows.Controls.RadioButton)(target));

                    #line 71 "..\..\..\Controls\MdDoughnutChartCtrl.xaml"
                    this.RadioOutside.Click += new System.Windows.RoutedEventHandler(this.RadioButtonOutside_Click);

                    #line default
                    #line hidden
                    return;
                case 6:
                    this.RadioSpiderUnaligned = ((System.Windows.Controls.RadioButton)(target));

                    #line 79 "..\..\..\Controls\MdDoughnutChartCtrl.xaml"
                    this.RadioSpiderUnaligned.Click += new System.Windows.RoutedEventHandler(this.RadioButtonSpiderUnaligned_Click);

                    #line default
                    #line hidden
                    return;
                case 7:
                    this.RadioSpiderAlignedInwards = ((System.Windows.Controls.RadioButton)(target));

                    #line 83 "..\..\..\Controls\MdDoughnutChartCtrl.xaml"
                    this.RadioSpiderAlignedInwards.Click += new System.Windows.RoutedEventHandler(this.RadioButtonSpider_Click);

                    #line default
                    #line hidden
                    return;
                case 8:
                    this.RadioSpiderAlignedOutwards = ((System.Windows.Controls.RadioButton)(target));

                    #line 97 "..\..\..\Controls\MdDoughnutChartCtrl.xaml"
                    this.RadioSpiderAlignedOutwards.Click += new System.Windows.RoutedEventHandler(this.RadioButtonSpiderAlignedOutwards_Click);

                    #line default
                    #line hidden
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
