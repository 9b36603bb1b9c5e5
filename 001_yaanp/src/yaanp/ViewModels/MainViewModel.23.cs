/*
 * Fills judgement matrices from two sources: pairwise ratings read from an AHP spreadsheet, where
 * the chosen ratio in each row is marked by a cell's fill colour, and earlier expert judgements
 * carried into freshly generated matrices by RestoreMatricesData. CheckModelBeforeSwitchTab
 * serializes the model, builds a ModelParser from it and runs the full model check. When parsing
 * fails, it puts the errors in the model message pane and returns a null parser.
 * GenMatrixAndCopyData works from the _modelParser field and the shared _model state. It rebuilds
 * the relation grid and the matrices tree, and it keeps the first expert selected, creating a
 * default expert when the model has no matrices yet.
 */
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

namespace yaanp.ViewModels {

    public partial class MainViewModel : Screen {

        /// <summary>
        /// 采集AHP的XLS格式的源数据中的比率列
        /// </summary>
        /// <param name="upperAndOwnerId">上级和责任元素ID</param>
        /// <param name="jms">判断矩阵集合</param>
        /// <param name="sheet">XLS数据表格</param>
        /// <param name="startRowNumber">进行数据采集的起始行号</param>
        /// <param name="lastRowNumber">进行数据采集的结束行号</param>
        /// <param name="ColumnHiddenHeader">隐藏的列表头</param>
        /// <param name="ColumnHeaderLeftId">左头ID列序号</param>
        /// <param name="ColumnHeaderRightId">右头ID列序号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillMatrixDataFromAhpXls(string upperAndOwnerId, JudgementMatrices jms,
            ISheet sheet, int startRowNumber, int lastRowNumber, int ColumnHiddenHeader, int ColumnHeaderLeftId, int ColumnHeaderRightId) {
            // These hold state for the current row and are reused across rows; isValidId,
            // lessIndex and isPassedMiddle are reset for each row before its column scan.
            string upperId = null;
            string ownerId = null;
            int lessIndex = -1;
            string rId = null;
            string lId = null;
            double value = -1;
            bool isValidId = false;
            bool isPassedMiddle = false;
            int surveyColorCode = -1;

            // 拆分上级和责任元素ID
            int separatorIndex = upperAndOwnerId.IndexOf("--");
            // The export joins the two ids with "--" (MainViewModel.18). With no "--" the whole key
            // is the upper ID and the owner stays null.
            if (separatorIndex >= 0) {
                upperId = upperAndOwnerId.Substring(0, separatorIndex);
                ownerId = upperAndOwnerId.Substring(separatorIndex + 2);
            } else {
                upperId = upperAndOwnerId;
                ownerId = null;
            }

            // lastRowNumber is exclusive. Rows with no hidden header cell, or an empty one, are
            // skipped. The first row carrying another matrix's header ends the scan, so a matrix's
            // rows must be contiguous.
            for (int ri = startRowNumber; ri < lastRowNumber; ri++) {

                IRow row = sheet.GetRow(ri);

                if (row == null) {
                    continue;
                }

                ICell s = row.GetCell(ColumnHiddenHeader);

                // 如果是隐藏的头部信息行就进入下一行
                if (s == null) {
                    continue;
                }

                string hiddenHeader = s.ToString().Trim();

                if (hiddenHeader.Length <= 0) {
                    continue;
                }

                // 如果不是本判断矩阵对应的行就结束采集
                if (hiddenHeader != upperAndOwnerId) {
                    break;
                }

                s = row.GetCell(ColumnHeaderLeftId);

                if (s == null) {
                    // A pair row missing its left or right ID cell aborts the whole import instead
                    // of skipping the row.
                    throw new ImportGetPairwiseDataException("AHP的XLS判断矩阵列表读取错误：行" + ri + "，列" + ColumnHeaderLeftId + "（左顶）的数据为空");
                }

                lId = s.ToString().Trim();

                s = row.GetCell(ColumnHeaderRightId);

                if (s == null) {
                    throw new ImportGetPairwiseDataException("AHP的XLS判断矩阵列表读取错误：行" + ri + "，列" + ColumnHeaderRightId + "（右顶）的数据为空");
                }

                rId = s.ToString().Trim();

                isValidId = false;
                // This 0 never survives: a break always sets lessIndex, and a scan without a break
                // turns it into -1 below.
                lessIndex = 0;

                // 用于列比率值对应顺序的协助控制
                int middleIndex = Const.XlsScaleMiddleIndex19;
                // The ...19 constants are the default for any scale type not matched below.
                int endIndex = Const.XlsScaleEndIndex19;
                int startIndex = Const.XlsScaleStartIndex19;
                int minScale = Const.XlsScaleMinScale19;

                if (_model.PairwiseScaleType.TypeOfScale == ScaleType.XLS_JISUAN2) {
                    middleIndex = Const.XlsScaleMiddleIndex15;
                    endIndex = Const.XlsScaleEndIndex15;
                    startIndex = Const.XlsScaleStartIndex15;
                    minScale = Const.XlsScaleMinScale15;
                } else if (_model.PairwiseScaleType.TypeOfScale == ScaleType.XLS_JISUAN) {
                    middleIndex = Const.XlsScaleMiddleIndex13;
                    endIndex = Const.XlsScaleEndIndex13;
                    startIndex = Const.XlsScaleStartIndex13;
                    minScale = Const.XlsScaleMinScale13;
                } else if (_model.PairwiseScaleType.TypeOfScale == ScaleType.XLS_JISUAN3) {
                    middleIndex = Const.XlsScaleMiddleIndex12;
                    endIndex = Const.XlsScaleEndIndex12;
                    startIndex = Const.XlsScaleStartIndex12;
                    minScale = Const.XlsScaleMinScale12;
                }

                isPassedMiddle = false;

                // Each cell's fill colour shows whether that column was marked. Ori cells are
                // passed over until a non-Ori cell has been seen to the right of the middle
                // column.
                for (int mi = startIndex; mi <= endIndex; mi++) {

                    s = row.GetCell(mi);

                    if (s == null) {
                        throw new ImportGetPairwiseDataException("AHP的XLS判断矩阵列表读取错误：行" + ri + "，列" + mi + "（比率）的数据为空");
                    }

                    surveyColorCode = s.CellStyle.FillForegroundColor;

                    if (surveyColorCode == AhpSurveyColorIndexNumber.Ori) {
                        if (isPassedMiddle) {
                            // This equals middleIndex - mi, which is negative here. With
                            // middleIndex 9 and the first Ori at column 12, after a marked cell at
                            // column 10, lessIndex is -3. Passing the middle needs a non-Ori cell
                            // at middleIndex+1 or later, so the Ori cell is at middleIndex+2 or
                            // beyond. The result is therefore at most -2 and never equals the -1
                            // no-data marker.
                            lessIndex = middleIndex - 1 - (mi - 1);
                            isValidId = true;
                            isPassedMiddle = false;
                            break;
                        }
                        continue;
                    }

                    // A left-side cell that is not coloured Left, or a middle cell not coloured
                    // Center, does not stop the scan.
                    if (mi < middleIndex) {
                        // 判断矩阵的左向评价数据采集
                        if (surveyColorCode == AhpSurveyColorIndexNumber.Left) {
                            // Left marks count down toward the middle. With middleIndex 9, column
                            // 1 gives 9, column 8 gives 2, and the middle column itself gives 1.
                            lessIndex = middleIndex + 1 - mi;
                            isValidId = true;
                            break;
                        }
                    } else if (mi == middleIndex) {
                        // 中间列
                        if (surveyColorCode == AhpSurveyColorIndexNumber.Center) {
                            lessIndex = 1;
                            isValidId = true;
                            break;
                        }
                    } else if (mi != endIndex) {
                        // A non-Ori cell between the middle and the last column is only recorded;
                        // the next Ori cell resolves it.
                        isPassedMiddle = true;
                    } else {
                        // 判断矩阵的右向评价数据采集
                        if (surveyColorCode == AhpSurveyColorIndexNumber.Right) {
                            // Reaching the last column always yields a value unless that column is
                            // Ori: minScale when it is coloured Right, otherwise minScale + 1.
                            lessIndex = minScale;
                        } else {
                            lessIndex = minScale + 1;
                        }
                        isValidId = true;
                        break;
                    }
                }

                // 如果本行没有采集到有效数据
                if (!isValidId) {
                    // This is reached only when the scan ends without a break, for example when
                    // the last column is Ori and no earlier cell resolved the row.
                    lessIndex = -1;
                }

                if (lessIndex == -1) {
                    value = -1;
                } else {
                    value = _model.PairwiseScaleType.GetScaleLevelValueByIndex(lessIndex);
                }

                // Every pair row is written, including unresolved ones with value -1, so the
                // matrix cell is set either way.
                jms.SetMatrixItemRelativeValue(upperId, ownerId, lId, rId, value);
            }

        }



        /// <summary>
        /// 生产判断矩阵集合并拷贝老的判断矩阵集合中的用户的调整后的数据
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GenMatrixAndCopyData() {

            bool ret = false;

            JudgementMatrices jms = null;

            // _modelParser must already hold a parsed model. The result has the new matrix
            // structure but no judgements.
            jms = _modelParser.Calculate(MinimumChangeAdjustPrecise);

            _model.TmpElementId = jms.TmpElementId;

            // The fresh matrices, without judgements, are what a new expert starts from (MainModel.AddExpert).
            _model.JudgementMatricesWithoutData = jms;

            // The relations of the elements across the networks (the relations pane, the alternatives and the
            // calculation's integration) follow the checked model too.
            InitRelationGrid();

            // 如果第一位专家已有判断矩阵，以其作为模型的判断矩阵
            if (_model.Experts != null && _model.Experts.Count >= 1 && _model.Experts[0].JudgementMatrices != null) {
                // The first expert's matrices replace whatever the model held, so the restore
                // below starts from that expert's judgements.
                _model.JudgementMatrices = Experts[0].JudgementMatrices;
            }

            // No earlier matrices exist, so this is the first build for this model. The empty
            // matrices become the model's own, and a default expert is added and selected.
            if (_model.JudgementMatrices == null) {

                _model.JudgementMatrices = jms;

                InitMatricesTree(_modelParser.ModelData,
                                               jms.ControlMatrices,
                                               jms.NetworkClusterMatrices,
                                               jms.NetworkNodeMatrices);

                NewExpert("默认专家-1");

                if (_model.Experts == null || _model.Experts.Count < 1) {
                    // This returns false when NewExpert left the expert list empty.
                    return ret;
                }

                _gridViewExpertList.SelectedItem = _model.Experts[0];

                ret = true;
                return ret;
            }

            // When matrices exist but there is no expert, the restore is skipped and the model
            // keeps its earlier matrices.
            if (_model.Experts != null && _model.Experts.Count >= 1) {

                foreach(var exp in _model.Experts) {
                    // RestoreMatricesData receives the new structure jms and the old matrices. Its
                    // result replaces each expert's matrices and then the model's own.
                    exp.JudgementMatrices = RestoreMatricesData(jms, exp.JudgementMatrices);
                }

                _model.JudgementMatrices = RestoreMatricesData(jms, _model.JudgementMatrices);
            }

            // The tree is rebuilt from the new structure on both paths. On the first-build path
            // this happens before the default expert exists.
            InitMatricesTree(_modelParser.ModelData,
                                           jms.ControlMatrices,
                                           jms.NetworkClusterMatrices,
                                           jms.NetworkNodeMatrices);

            Experts = null;

            if (_model.Experts == null || _model.Experts.Count < 1) {
                // This returns false without selecting anything when there is no expert.
                return ret;
            }

            _gridViewExpertList.SelectedItem = _model.Experts[0];

            // The handler is called directly, with the first expert as the only added item and
            // nothing removed.
            GridViewExpertListSelectionChanged(new SelectionChangeEventArgs(new List<Object>() { _model.Experts[0] }, new List<Object>()));

            ret = true;
            return ret;
        }


        /// <summary>
        /// 检查模型的有效性
        /// </summary>
        /// <param name="parser">AnpLib库的模型解析器</param>       
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<CheckErrorOfModel> CheckModelBeforeSwitchTab(string currentNetworkCriterionId, out ModelParser parser) {

            // result stays empty when parsing throws. Callers must test the out parser for null,
            // not the list for emptiness.
            var result = new List<CheckErrorOfModel>();

            try {

                string modelSerial = _model.GenSerialData();

                // The parser works on the serialized model string and receives the model's limits
                // on control-layer elements, networks, elements per network and experts.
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
                    PaneModelMessageHeader = _paneMessageHeaderBase + "(" + ModelCheckErrors.Count;

                } else {

                    ModelCheckErrors = new ObservableCollection<CheckErrorOfModel>();
                    // A parse exception with no error entries still shows one generic entry, so
                    // the pane is never empty.
                    ModelCheckErrors.Add(new CheckErrorOfModel(null, "", "解析器解析发生其他错误：", ErrorType.NORMAL));
                    IsModelMessageActived = true;
                    PaneModelMessageHeader = _paneMessageHeaderBase + "(" + ModelCheckErrors.Count;
                }

                // The out parameter must be assigned on every path. Each catch sets it to null,
                // which tells the caller the check failed.
                parser = null;
            } catch(Exception ex) {
                // Any other exception becomes a single error entry carrying its message.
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
