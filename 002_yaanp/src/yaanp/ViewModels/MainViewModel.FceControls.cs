using Caliburn.Micro;
using FuzzyComprehensiveEvaluation.Model;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region pseudo properties

        /// <summary>
        /// Read only; its value is set only through the backing field, to true in the constructor.
        /// </summary>
        public bool WithYaanp { 
            get => withYaanp; 
        }

        public Telerik.Windows.Controls.RadGridView GridViewOriData { set => _gridViewOriData = value; }

        public Telerik.Windows.Controls.RadGridView GridViewFceLevelValue { set => _gridViewFceLevelValue = value; }

        public Telerik.Windows.Controls.RadGridView GridViewResultList { set => _gridViewResultList = value; }

        public Telerik.Windows.Controls.RadVirtualGrid VirtualGridMaxMembership { set => _virtualGridMaxMembership = value; }

        public Telerik.Windows.Controls.RadTabControl RadTabControlResultMain { set => _radTabControlResultMain = value; }

        public Telerik.Windows.Controls.RadTabControl TabControlResultLevelValue { set => _tabControlResultLevelValue = value; }

        public Telerik.Windows.Controls.RadTabItem TabItemMembershipOfResult { set => _tabItemMembershipOfResult = value; }

        public Telerik.Windows.Controls.RadTabItem TabItemDiagramOfResult { set => _tabItemDiagramOfResult = value; }

        public Telerik.Windows.Controls.RadSpreadsheet SpreadsheetAllData { set => _spreadsheetAllData = value; }

        public Telerik.Windows.Controls.RadDiagram Diagram4Report { set => _diagram4Report = value; }

        public yaanp.Controls.WeightDistributionDiagramCtrl DiagramAhpCtrl { set => _diagramAhpCtrl = value; }

        public Telerik.Windows.Controls.RadWatermarkTextBox WatermarkTextBoxFilterBoxTesteeList { set => _watermarkTextBoxFilterBoxTesteeList = value; }

        public Telerik.Windows.Controls.RadWatermarkTextBox WatermarkTextBoxFilterBoxTesteeListResult { set => _watermarkTextBoxFilterBoxTesteeListResult = value; }

        public Telerik.Windows.Controls.RadListBox ListBoxExperts { set => _listBoxExperts = value; }

        public Telerik.Windows.Controls.RadListBox ListBoxTestee { set => _listBoxTestee = value; }

        public Telerik.Windows.Controls.RadListBox ListBoxTesteeResult { set => _listBoxTesteeResult = value; }

        #endregion

    }
}
