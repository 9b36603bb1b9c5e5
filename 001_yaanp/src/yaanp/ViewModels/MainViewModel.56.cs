using AnpLib;
using System.ComponentModel;
using Caliburn.Micro;
using yaanp.Models;
using System.Windows;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.Util;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        #region Methods

        #region 도구 - 캔버스 초기위치로 이동

        public void RibbonMoveToOrigin()
        {
            // 0. 다이어그램 객체가 없다면 리턴
            if (_model.DiagramMain == null)
                return;

            double minLeft = 999999;
            double minTop = 999999;

            // 1. 첫번째 객체의 left, top 값을 기준으로 삼는다
            if (_model.DiagramMain.Items.Count > 0 && _model.DiagramMain.Items[0] is RadDiagramItem)
            {
                // Seeding the minimum from the first item keeps the search correct even when every
                // shape lies beyond the large starting value. With no items, neither loop runs and
                // nothing moves.
                minLeft = YaanpHelper.getLeft((RadDiagramItem)_model.DiagramMain.Items[0]);
                minTop = YaanpHelper.getTop((RadDiagramItem)_model.DiagramMain.Items[0]);
            }

            // 2. 모든 개체의 가장 작은 left, top 값을 구하고
            foreach (var item in _model.DiagramMain.Items)
            {
                // Only RadDiagramItem entries have positions read or shifted. Other entries in
                // Items are ignored in both the minimum search and the move.
                if (item is RadDiagramItem)
                {
                    var diagram_item = (RadDiagramItem)item;

                    if (YaanpHelper.getLeft(diagram_item) < minLeft)
                        minLeft = YaanpHelper.getLeft(diagram_item);
                    if (YaanpHelper.getTop(diagram_item) < minTop)
                        minTop = YaanpHelper.getTop(diagram_item);
                }
            }

            // 3. 절대적인 원점과의 거리만큼 offset값을 계산한다
            double dx_offset = Const.OriginPointLeftForItemMove - minLeft;
            // Each offset is the gap between the fixed origin and the current extreme, so the
            // topmost-leftmost extent lands on the origin and relative positions stay unchanged.
            // For example, with an origin left of 20 and a smallest left of 350, dx_offset is
            // -330, and a shape at 500 moves to 170.
            double dy_offset = Const.OriginPointTopForItemMove - minTop;

            // 4. offset 값을 모든 개체에 적용한다.
            foreach (var item in _model.DiagramMain.Items)
            {
                if (item is RadDiagramItem)
                {
                    var diagram_item = (RadDiagramItem)item;

                    // Left and top are shifted by the same offset for every item, so spacing
                    // between shapes is preserved.
                    YaanpHelper.setLeft(diagram_item, YaanpHelper.getLeft(diagram_item) + dx_offset);
                    YaanpHelper.setTop(diagram_item, YaanpHelper.getTop(diagram_item) + dy_offset);
                }
            }

            // The move changes both the saved document and the model, so both flags are raised.
            Dirty = true;
            ModelDirty = true;
        }
        
        #endregion

        #region Layout



        #endregion

        #region 도구 - 모두 경유점 설정(휘기)

        #endregion

        #region 도구 - 연결선에서 경유점 삭제

        #endregion

        #endregion
    }
}
