/*
 * Handles the diagram's additional-content event. It loads view properties into _model, using
 * sub-diagram loading for the diagram named "SPECIAL_DIAGRAM" and an initial load otherwise, and
 * sets IsDiagramOk. Then it resets tool state.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.ViewModels {
  /// <summary>
  /// 與事件相關的方法.  
  /// </summary>
  public partial class MainViewModel : Caliburn.Micro.Screen {

    /// <summary>
    /// 當整個 RadDiagram 控件呈現時, 載入圖表相關資訊並重設滑鼠工具.
    /// </summary>
    public void DiagramAdditionalContentActivated(AdditionalContentActivatedEventArgs e) {
      YaanpDiagram diagram = (YaanpDiagram)e.DiagramHost;

      //** (1) 依圖表名稱載入相關資訊
      if (diagram.Name == "SPECIAL_DIAGRAM") {
        // Reloads unless exactly one item is selected and MDSubDiagramClen is already set.
        if (!H.IsOneItemSelected || _model.MDSubDiagramClen == null) {
          _model.LoadSubDiagramViewProperties(diagram);
          IsDiagramOk = true;
        }
      }
      //** (2) 當 len == null --> 從新檔案開啟 --> (*) 只有一次
      else if (_model.MDFocusDiagramClen == null) {
        _model.InitiallyLoadDiagramViewProperties(diagram);
        IsDiagramOk = true;
      }

      //** (3) 每次重繪元件時的共同元件操作
      if (diagram.ActiveTool == MouseTool.PathTool) {
        IsPathDrawing = false;

        // The outline is refreshed only when a focused diagram exists.
        if (_currentFocusDiagram != null)
          UpdateDiagramOutlineByCluster(_currentFocusDiagram, false);
      }

      if (diagram.ActiveTool == MouseTool.TextTool) {
        // Reverts the text tool to the pointer and keeps the bound tool flags in step.
        diagram.ActiveTool = MouseTool.PointerTool;
        PointerToolChecked = true;
        TextToolSelected = false;
      }
    }

  }//public class

}//namespace
