/*
 * Exposes the main screen's editor state as bindable properties: the change flag, settings-pane
 * enablement and visibility, tool selections, path and pencil colours and line width, and the
 * document name. Setters store into backing fields or the shared _model and raise change
 * notifications so bound controls refresh. They often also notify properties that derive from the
 * changed value. Review mode and sort-index edit modes override the stored pane flags, and setting
 * the document name also refreshes the result chart.
 */
using Caliburn.Micro;
using AnpLib.Common;
using yaanp.Models;
using yaanp.Controls;
using Telerik.Windows.Controls.Diagrams;
using System.Windows;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Drawing;
using yaanp.Views;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Diagrams.Core;
using System.Windows.Interop;
using Telerik.Windows.Controls.GridView;
using System.Windows.Media;
using Telerik.Windows.Controls;
using FensaZa;

namespace yaanp.ViewModels
{
  public partial class MainViewModel : Screen
  {
    /// <summary>
    /// 변경여부
    /// </summary>
    public bool Dirty
    {
      // With no open document, unsaved changes are never reported. For example, a null name with
      // _model.Dirty set to true still yields false.
      get
      {
        // 문서가 없으면 항상 false 
        if (_model.CurrentDocumentName == null)
          return false;

        return _model.Dirty;
      }
      // Assigning false does not clear _model.Dirty; it only re-raises the notifications so the
      // title binding re-reads its value.
      set
      {
        // 변경되었다면 
        if (value == true)
          _model.Dirty = value;
        NotifyOfPropertyChange(() => Dirty);
        NotifyOfPropertyChange(() => AppTitleCurrentDocumentName);
      }
    }

    /// <summary>
    /// Plain pass-through to a second model flag, separate from Dirty, and it raises no change
    /// notification.
    /// </summary>
    public bool ModelDirty
    {
      get { return _model.ModelDirty; }
      set { _model.ModelDirty = value; }
    }

    public string CtrlLayoutHeader
    {
      get
      {
        // Network projects use the KoSuffix resource as the header and every other project type
        // uses KoSuffix2.
        if (ModelType == ProjectType.Network)
          return Application.Current.Resources["KoSuffix"].ToString();

        return Application.Current.Resources["KoSuffix2"].ToString();
      }
    }

    /// <summary>
    /// Diagram 이 Load 된 경우에 Button 의 상태에 영향을 준다.
    /// </summary>
    public bool IsDiagramOk
    {
      get { return _isDiagramOk; }
      set
      {
        _isDiagramOk = value;

        NotifyOfPropertyChange(() => IsDiagramOk);
      }
    }


    public bool SettingPaneStyleEnabled
    {
      get
      {
        // Review mode or either sort-index edit mode forces false without touching the stored
        // flag, so the stored value returns once those modes end.
        if (IsNetworkDiagramReview || IsNetworkSortIndexEditMode || IsCtrlSortIndexEditMode)
          return false;
        return _settingPaneStyleEnabled;
      }
      set
      {
        _settingPaneStyleEnabled = value;
        NotifyOfPropertyChange(() => SettingPaneStyleEnabled);
      }
    }

    public bool SettingPaneSizeEnabled
    {
      get
      {
        if (IsNetworkDiagramReview || IsNetworkSortIndexEditMode || IsCtrlSortIndexEditMode)
          return false;
        return _settingPaneSizeEnabled;
      }
      set
      {
        _settingPaneSizeEnabled = value;
        NotifyOfPropertyChange(() => SettingPaneSizeEnabled);
      }
    }

    public bool IsSettingPaneEnabled
    {
      get
      {
        // Same override as the style and size flags, applied here to the pane as a whole.
        if (IsNetworkDiagramReview || IsNetworkSortIndexEditMode || IsCtrlSortIndexEditMode)
          return false;
        return _isSettingPaneEnabled;
      }
      set
      {
        _isSettingPaneEnabled = value;
        NotifyOfPropertyChange(() => IsSettingPaneEnabled);
      }
    }


    public bool IsNetworkDiagramSettingPaneVisibility
    {
      get {
        
        // Only the network review and network sort-index modes hide this pane; the ctrl sort-index
        // mode does not affect it.
        if (IsNetworkDiagramReview || IsNetworkSortIndexEditMode)
          return false;

        return true;
      }
    }

    public bool IsCtrlDiagramSettingPaneVisibility
    {
      get
      {
        
        // The ctrl pane is hidden during ctrl sort-index editing or while multi-connecting.
        if (IsCtrlSortIndexEditMode || IsCtrlMultiConnecting)
          return false;

        return true;
      }
    }

    public bool IsCtrlMultiConnecting
    {
      get { return _isCtrlMultiConnecting; }
      set
      {
        _isCtrlMultiConnecting = value;
        // The ctrl pane visibility getter reads this flag, so it is notified alongside the flag
        // itself.
        NotifyOfPropertyChange(() => IsCtrlDiagramSettingPaneVisibility);
        NotifyOfPropertyChange(() => IsCtrlMultiConnecting);
      }
    }


    public bool SettingPaneCommentEnabled
    {
      get
      {

        // Same three-mode override as the other pane flags.
        if ( IsNetworkDiagramReview || IsNetworkSortIndexEditMode || IsCtrlSortIndexEditMode)
          return false;
        return _settingPaneCommentEnabled;
      }
      set
      {
        _settingPaneCommentEnabled = value;
        NotifyOfPropertyChange(() => SettingPaneCommentEnabled);
      }
    }


    public bool PointerToolChecked
    {
      get { return _pointerToolChecked; }
      set
      {
        _pointerToolChecked = value;

        NotifyOfPropertyChange(() => PointerToolChecked);
      }
    }

    public bool PanToolSelected
    {
      get { return _panToolSelected; }
      set
      {
        _panToolSelected = value;

        NotifyOfPropertyChange(() => PanToolSelected);
      }
    }

    public System.Windows.Media.SolidColorBrush PathPencileFillBrush
    {
      get
      {
        // A new brush is built on every read from the current fill colour, so it stays in step
        // because the colour setter notifies this property.
        return new System.Windows.Media.SolidColorBrush(_pathPencileFillColor);
      }
    }

    public System.Windows.Media.SolidColorBrush PathPencileLineBrush
    {
      get
      {
        return new System.Windows.Media.SolidColorBrush(_pathPencileLineColor);
      }
    }

    public System.Windows.Media.Color PathPencileFillColor
    {
      get { return _pathPencileFillColor; }
      set
      {
        _pathPencileFillColor = value;
        // The brush is derived from the colour, so it is notified first, then the colour itself.
        NotifyOfPropertyChange(() => PathPencileFillBrush);
        NotifyOfPropertyChange(() => PathPencileFillColor);
      }
    }

    public System.Windows.Media.Color PathPencileLineColor
    {
      get { return _pathPencileLineColor; }
      set
      {
        _pathPencileLineColor = value;
        // Same pairing as the fill colour: the line brush is rebuilt from this colour when next
        // read.
        NotifyOfPropertyChange(() => PathPencileLineBrush);
        NotifyOfPropertyChange(() => PathPencileLineColor);
      }
    }

    public int LineWidthOfPathAndPencil
    {
      get { return _lineWidthOfPathAndPencil; }
      set
      {
        _lineWidthOfPathAndPencil = value;
        NotifyOfPropertyChange(() => LineWidthOfPathAndPencil);
      }
    }

    public bool ConnectorUnidirectToolSelected
    {
      get { return _connectorUnidirectToolSelected; }
      set
      {
        _connectorUnidirectToolSelected = value;

        NotifyOfPropertyChange(() => ConnectorUnidirectToolSelected);
        // The tool settings group's enablement is re-read whenever the unidirectional connector
        // selection changes.
        NotifyOfPropertyChange(() => ToolsSettingGroupEnabled);
      }
    }

    public string CurrentDocumentName
    {
      get { return _model.CurrentDocumentName; }
      set
      {
        _model.CurrentDocumentName = value;

        NotifyOfPropertyChange(() => CurrentDocumentName);
        NotifyOfPropertyChange(() => AppTitleCurrentDocumentName);


        // Result Chart - 문서 이름
        _resultChartMain.SetProjectName(_model.CurrentDocumentName);
        _resultChartMain.SetChartData();
      }
    }

  }
}
