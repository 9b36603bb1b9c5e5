/*
 * Overrides diagram paste so that, when the canvas already holds more items than
 * Const.ItemCountToDisablePasteSelection, an internal flag is raised for the duration of the base
 * paste and cleared right after it.
 */
using Telerik.Windows.Controls;
using System.Windows;


namespace yaanp
{
    /// <inheritdoc />
    /// <summary>
    /// 重新实现Paste方法： 画布上的项数量超过阈值时， 在粘贴期间设置 IsPasteInPrrogress 标记， 粘贴结束后清除。
    /// </summary>
    public class YaanpDiagram : RadDiagram
    {
        bool _isPasteInProgress;    // 对被信息系统是否正在Paste项到diagram作唯一性标记
        internal bool IsPasteInPrrogress
        {
            get { return _isPasteInProgress; }
            set { _isPasteInProgress = value; }
        }

        public override void Paste()
        {
            int itemCount = Items.Count;
            if (itemCount > Const.ItemCountToDisablePasteSelection)
                IsPasteInPrrogress = true;           //信息系统开始粘贴
            base.Paste();

            // Cleared without a check, so the flag reads false after every paste that returns.
            IsPasteInPrrogress = false;  //信息系统结束粘贴
        }
    }
}
