using AnpLib.Algorithm;
using AnpLib.DataStructure;
using AnpLib.Common;
using AnpLib.Exceptions;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;

using NPOI.SS.UserModel;
using Telerik.Windows.Controls;

using yaanp.Exceptions;
using yaanp.Helpers;
using yaanp.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace yaanp.ViewModels {

    public partial class MainViewModel : Screen {

        /// <summary>
        /// 检查模型的有效性
        /// </summary>
        /// <param name="parser">AnpLib库的模型解析器</param>       
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<CheckErrorOfModel> CheckModelBeforeSwitchTab(string currentNetworkCriterionId, out ModelParser parser) {

            var result = new List<CheckErrorOfModel>();

            try {

                // The model is serialised and parsed again so that the check always runs on the
                // current state, not on an earlier parser.
                string modelSerial = _model.GenSerialData();

                parser = new ModelParser(ModelType, modelSerial, false,
                    _model.MaxElementNumberOfCtrlLayer,
                    _model.MaxNetworkNumber,
                    _model.MaxElementNumberOfNetwork,
                    _model.MaxExpertNumber);

                result = CheckModelAll(parser);

            } catch(AnpModelParseException ex) {

                // 如果网络结构模型保存失败则提示失败信息
                if(ex.Errors.Count > 0) {

                    ModelCheckErrors = new ObservableCollection<CheckErrorOfModel>(ex.Errors);
                    IsModelMessageActived = true;
                    // The header deliberately shows only "(" followed by the count, with no
                    // closing bracket added.
                    PaneModelMessageHeader = _paneMessageHeaderBase + "(" + ModelCheckErrors.Count;

                } else {

                    ModelCheckErrors = new ObservableCollection<CheckErrorOfModel>();
                    // The parser failed without reporting any errors, so a generic entry is added
                    // to keep the message pane from being empty.
                    ModelCheckErrors.Add(new CheckErrorOfModel(null, "", "解析器解析发生其他错误：", ErrorType.NORMAL));
                    IsModelMessageActived = true;
                    PaneModelMessageHeader = _paneMessageHeaderBase + "(" + ModelCheckErrors.Count;
                }

                // On any failure, parser is null and the returned list is empty. The errors appear
                // only in ModelCheckErrors, so callers must check parser for null.
                parser = null;
            } catch(Exception ex) {
                ModelCheckErrors = new ObservableCollection<CheckErrorOfModel>();
                ModelCheckErrors.Add(new CheckErrorOfModel(null, "", "分析器解析发生未知错误：" + ex.Message, ErrorType.NORMAL));
                IsModelMessageActived = true;
                PaneModelMessageHeader = _paneMessageHeaderBase + "(" + ModelCheckErrors.Count;

                parser = null;
            }        

            return result;
        }

    }

}
