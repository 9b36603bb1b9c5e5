// Out of the build: ContextMenuCheckCtrlModelText of MainViewModel.46, moved unchanged. Its texts come from
// EXTENDWORD.GetInstance().GetMemberName(...) keywords and MainModel.GetIsTemplateModel(), which nothing declares.
using AnpLib.Common;
using Caliburn.Micro;
using Common;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using yaanp.Controls;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// The hint always starts with the undone-operation keyword; wps projects append the
        /// area-split keyword, other projects the no-undone keyword.
        /// </summary>
        public string ContextMenuCheckCtrlModelText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each keyword object is converted with ToString, so the lookup is expected to
                // return a non-null member for every key.
                string hasUndoneText = EXTENDWORD.GetInstance().GetMemberName("KEYWORD_HAS_UNDONE_OPERATION").ToString();
                string noUndoneText = EXTENDWORD.GetInstance().GetMemberName("KEYWORD_NO_UNDONE_OPERATION").ToString();
                string nonAreaSplitText = EXTENDWORD.GetInstance().GetMemberName("KEYWORD_NON_AREA_SPLIT_IN_PRESPACE").ToString();
                if (this.ModelType == ProjectType.wps)
                {
                    // Template models put the second keyword on its own line; non-template models
                    // join both keywords directly with no separator.
                    if (this._model.GetIsTemplateModel())
                    {
                        this._contextMenuCheckCtrlModelText = hasUndoneText + System.Environment.NewLine + nonAreaSplitText;
                    }
                    else
                    {
                        this._contextMenuCheckCtrlModelText = hasUndoneText + nonAreaSplitText;
                    }
                }
                else
                {
                    if (this._model.GetIsTemplateModel())
                    {
                        this._contextMenuCheckCtrlModelText = hasUndoneText + System.Environment.NewLine + noUndoneText;
                    }
                    else
                    {
                        this._contextMenuCheckCtrlModelText = hasUndoneText + noUndoneText;
                    }
                }
                // The computed text is cached in the backing field but rebuilt on every get, so
                // changes to model type or template state show on the next read.
                return this._contextMenuCheckCtrlModelText;
            }
        }

    }
}
