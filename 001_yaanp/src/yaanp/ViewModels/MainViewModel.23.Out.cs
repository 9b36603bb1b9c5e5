// Out of the build: GenMatrixAndCopyData of MainViewModel.23, moved unchanged. It copies JudgementMatrices.TmpElementId
// into MainModel.TmpElementId and calls ModelParser.Calculate; nothing declares TmpElementId, and what it holds can't be
// worked out. Its only callers (.16.Hidden, .21.Hidden) stay out for the decoder.
using AnpLib.Algorithm;
using AnpLib.DataStructure;
using AnpLib.Common;
using AnpLib.Exceptions;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using NPOI.SS.UserModel;
using Telerik.Windows.Controls;
using yaanp.Exceptions;
using yaanp.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 生产判断矩阵集合并拷贝老的判断矩阵集合中的用户的调整后的数据
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GenMatrixAndCopyData() {

            bool ret = false;

            JudgementMatrices jms = null;

            // The fresh matrices are rebuilt from the current model so that they follow any change
            // to its structure.
            jms = _modelParser.Calculate(MinimumChangeAdjustPrecise);

            _model.TmpElementId = jms.TmpElementId;

            // 如果第一位专家已有判断矩阵，以其作为模型的判断矩阵
            if (_model.Experts != null && _model.Experts.Count >= 1 && _model.Experts[0].JudgementMatrices != null) {
                // Once this assignment is made, the first expert's matrices and the model's
                // matrices are the same object until RestoreMatricesData replaces them.
                _model.JudgementMatrices = Experts[0].JudgementMatrices;
            }

            // A null here means there are no earlier matrices to keep. In that case the fresh set
            // becomes the model's and a default expert is created.
            if (_model.JudgementMatrices == null) {

                _model.JudgementMatrices = jms;

                InitMatricesTree(_modelParser.ModelData,
                                               jms.ControlMatrices,
                                               jms.NetworkClusterMatrices,
                                               jms.NetworkNodeMatrices);

                NewExpert("默认专家-1");

                if (_model.Experts == null || _model.Experts.Count < 1) {
                    return ret;
                }

                _gridViewExpertList.SelectedItem = _model.Experts[0];

                ret = true;
                return ret;
            }

            if (_model.Experts != null && _model.Experts.Count >= 1) {

                foreach(var exp in _model.Experts) {
                    // Each expert's earlier adjustments are carried into the new structure built
                    // from jms.
                    exp.JudgementMatrices = RestoreMatricesData(jms, exp.JudgementMatrices);
                }

                _model.JudgementMatrices = RestoreMatricesData(jms, _model.JudgementMatrices);
            }

            InitMatricesTree(_modelParser.ModelData,
                                           jms.ControlMatrices,
                                           jms.NetworkClusterMatrices,
                                           jms.NetworkNodeMatrices);

            // Setting Experts to null goes through the property setter. The code below reads
            // _model.Experts, not this property.
            Experts = null;

            if (_model.Experts == null || _model.Experts.Count < 1) {
                return ret;
            }

            _gridViewExpertList.SelectedItem = _model.Experts[0];

            // The selection handler is called directly so that the first expert's matrices are
            // loaded even when SelectedItem did not change.
            GridViewExpertListSelectionChanged(new SelectionChangeEventArgs(new List<Object>() { _model.Experts[0] }, new List<Object>()));

            ret = true;
            return ret;
        }
    }
}
