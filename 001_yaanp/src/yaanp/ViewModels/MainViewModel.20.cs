/*
 * Lists the pairwise-comparison questions a survey can include, built from the model's judgement
 * matrices. It also reads AHP survey workbooks (.xls) to find their shared version and their model
 * type, and lets the user pick survey files to import. GetMatrixInfoForSurveySettings gathers
 * control, network-cluster and network-node matrices from `_model` and sorts each group. It then
 * turns each group into question rows, in that order. The two readers work on NPOI's first sheet
 * and report problems as messages through an out list instead of throwing. ImportSurvey only picks
 * the files and passes them to StartSurveyVersionIdCheck.
 */
using AnpLib.Common;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common.DataStruct;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using yaanp.Models;

namespace yaanp.ViewModels {
    public partial class MainViewModel : Screen {

        /// <summary>
        /// アンケート設定用IDTextPairのリスト作成
        /// </summary>
        /// <returns>IDTextPairのリスト作成</returns>
        private List<IdTextPairWithSelection> GetMatrixInfoForSurveySettings() {
            List<IdTextPairWithSelection> idTextPairs = new List<IdTextPairWithSelection>();
            // The network count decides below whether each network-level question is prefixed with
            // its network name.
            int networkNumber = this.GetNetworkNumber();
            List<MatrixInfo4Survey> controlClusterMatrixInfoList = new();
            foreach (var matrix in _model.JudgementMatricesData.ControlMatrices) {
                // Any exception while describing a matrix, such as a failed element lookup, drops
                // that matrix from the list instead of aborting the whole build.
                try {
                    // A matrix with fewer than two lower elements has no pair to compare, so it
                    // never becomes a survey question.
                    if (matrix.LowerElementsId.Count <= 1) {
                        // 比較要素が一つの場合は何もしない
                        continue;
                    }
                    // A matrix under the goal gets control index 0, while one under any other
                    // element takes that element's SortIndex; this index is passed into
                    // MatrixInfo4Survey.
                    int controlId = (matrix.UpperElementId.Equals(_model.AnpModelData.GoalId)) ? 0 : _model.AnpModelData.GetElementById(matrix.UpperElementId).SortIndex;
                    MatrixInfo4Survey matrixInfo = new MatrixInfo4Survey(
                        matrix.UpperElementId, controlId, null,
                        matrix.OwnerClusterId, matrix.LowerElementsId, matrix.Uuid,
                        matrix.RelativeValues);
                    controlClusterMatrixInfoList.Add(matrixInfo);
                } catch (Exception) { }
            }
            // List.Sort without a comparer uses MatrixInfo4Survey's own default comparison, so
            // each group comes out in that type's order before questions are made.
            controlClusterMatrixInfoList.Sort();
            List<MatrixInfo4Survey> networkClusterMatrixInfoList = new();
            List<MatrixInfo4Survey> networkNodeMatrixInfoList = new();
            // For an AHP project both network lists stay empty, so only control-matrix questions
            // are produced.
            if (_model.ModelType != ProjectType.Ahp) {
                //クラスター図要素の行列の記録
                List<JudgementMatricesOfANetwork> networkClusterListList = _model.JudgementMatricesData.NetworkClusterMatrices;
                foreach (var networkClusterList in networkClusterListList) {
                    var matrices = networkClusterList.Matrices;
                    foreach (var matrix in matrices) {
                        try {
                            if (matrix.LowerElementsId.Count <= 1) {
                                // 比較要素が一つの場合は何もしない
                                continue;
                            }
                            // A failed lookup of the upper element throws here and the catch below
                            // skips that matrix.
                            int fromSortIndex = _model.AnpModelData.GetElementById(matrix.UpperElementId).SortIndex;
                            MatrixInfo4Survey matrixInfo = new MatrixInfo4Survey(
                                matrix.UpperElementId, fromSortIndex, null,
                                matrix.OwnerClusterId, matrix.LowerElementsId,
                                matrix.Uuid, matrix.RelativeValues, matrix.NetworkId);
                            networkClusterMatrixInfoList.Add(matrixInfo);
                        } catch (Exception) { }
                    }
                }
                networkClusterMatrixInfoList.Sort();

                //ノード図要素の行列の記録
                List<JudgementMatricesOfANetwork> networkNodeListList = _model.JudgementMatricesData.NetworkNodeMatrices;
                foreach (var networkNodeList in networkNodeListList) {
                    var matrices = networkNodeList.Matrices;
                    foreach (var matrix in matrices) {
                        try {
                            if (matrix.LowerElementsId.Count <= 1) {
                                // 比較要素が一つの場合は何もしない
                                continue;
                            }
                            int fromSortIndex = _model.AnpModelData.GetElementById(matrix.UpperElementId).SortIndex;
                            // Only node-level matrices record the cluster of their upper element;
                            // cluster-level matrices pass null in that slot.
                            string? fromClusterId = GetClusterIdOfElement(matrix.UpperElementId);
                            MatrixInfo4Survey matrixInfo = new MatrixInfo4Survey(
                                matrix.UpperElementId, fromSortIndex, fromClusterId,
                                matrix.OwnerClusterId, matrix.LowerElementsId,
                                matrix.Uuid, matrix.RelativeValues, matrix.NetworkId);
                            networkNodeMatrixInfoList.Add(matrixInfo);
                        } catch (Exception) { }
                    }
                }
                networkNodeMatrixInfoList.Sort();
            }
            if (controlClusterMatrixInfoList != null) {
                foreach (MatrixInfo4Survey matrixInfo in controlClusterMatrixInfoList) {
                    // Only matrices that already hold relative values become questions; the rest
                    // are left out of the survey settings.
                    if ((matrixInfo != null) && (matrixInfo.RelativeValues != null) && (matrixInfo.RelativeValues.Count > 0)) {
                        string question;
                        try {
                            question = _model.AnpModelData.GetElementById(matrixInfo.UpperId).MainText;
                        } catch (Exception) {
                            question = "";
                        }
                        // The count is the number of pairwise comparisons, n(n-1)/2 for n lower
                        // items; for example 4 items give 4*3/2 = 6.
                        int recordNumber;
                        if (matrixInfo.LowerItemIds != null) {
                            recordNumber = matrixInfo.LowerItemIds.Count * (matrixInfo.LowerItemIds.Count - 1) / 2;
                        } else {
                            recordNumber = 0;
                        }
                        // The entry is keyed by the matrix Uuid, shows the upper element's text as
                        // the question and the comparison count as its second text, and is created
                        // with the flag set to true.
                        IdTextPairWithSelection idTextPair = new IdTextPairWithSelection(matrixInfo.Uuid, question, recordNumber.ToString(), true);
                        idTextPairs.Add(idTextPair);
                    }
                }
            }
            if (networkClusterMatrixInfoList != null) {
                foreach (MatrixInfo4Survey matrixInfo in networkClusterMatrixInfoList) {
                    //対象ネットワーク名を取得する
                    string? networkName = null;
                    try {
                        // The network is looked up as an element by NetworkId; if that fails, the
                        // name falls back to an empty string.
                        networkName = _model.AnpModelData.GetElementById(matrixInfo.NetworkId).MainText;
                    } catch (Exception) {
                        networkName = "";
                    }
                    if ((matrixInfo != null) && (matrixInfo.RelativeValues != null) && (matrixInfo.RelativeValues.Count > 0)) {
                        string? question1 = null;
                        try {
                            question1 = _model.AnpModelData.GetElementById(matrixInfo.UpperId).MainText;
                        } catch (Exception) {
                            question1 = "";
                        }
                        // The network name is added only when the model has more than one network,
                        // so a single-network question shows just the element text.
                        if (networkNumber > 1) {
                            question1 = networkName + " " + question1;
                        }
                        int recordNumber;
                        if (matrixInfo.LowerItemIds != null) {
                            recordNumber = matrixInfo.LowerItemIds.Count * (matrixInfo.LowerItemIds.Count - 1) / 2;
                        } else {
                            recordNumber = 0;
                        }
                        IdTextPairWithSelection idTextPair = new IdTextPairWithSelection(matrixInfo.Uuid, question1, recordNumber.ToString(), true);
                        idTextPairs.Add(idTextPair);
                    }
                }
            }
            if (networkNodeMatrixInfoList != null) {
                foreach (MatrixInfo4Survey matrixInfo in networkNodeMatrixInfoList) {
                    if ((matrixInfo != null) && (matrixInfo.RelativeValues != null) && (matrixInfo.RelativeValues.Count > 0)) {
                        //対象ネットワーク名を取得する
                        string? networkName = null;
                        try {
                            networkName = _model.AnpModelData.GetElementById(matrixInfo.NetworkId).MainText;
                        } catch (Exception) {
                            networkName = "";
                        }
                        //対象ネットワークに属するクラスタを取得する
                        string fromClusterId = GetClusterIdOfElement(matrixInfo.UpperId);
                        string? fromClusterText = null;
                        try {
                            fromClusterText = _model.AnpModelData.GetElementById(fromClusterId).MainText;
                        } catch (Exception) {
                            // Unlike the other lookups, a failed cluster lookup leaves null rather
                            // than an empty string, and that null makes the question below omit
                            // the cluster part.
                            fromClusterText = null;
                        }
                        //ノード名を取得する
                        string? fromNodeText = null;
                        try {
                            fromNodeText = _model.AnpModelData.GetElementById(matrixInfo.UpperId).MainText;
                        } catch (Exception) {
                            fromNodeText = "";
                        }
                        // owner名を取得する
                        string? ownerNodeText = null;
                        try {
                            ownerNodeText = _model.AnpModelData.GetElementById(matrixInfo.OwnerId).MainText;
                        } catch (Exception) {
                            ownerNodeText = "";
                        }
                        //質問文を作成する
                        string question1 = null!;
                        // The question joins optional network name, optional cluster text, node
                        // text and owner text; for example cluster "C1", node "N1", owner "O1" in
                        // a single network give "C1 N1 の O1の影響".
                        if (networkNumber > 1) {
                            if (fromClusterText != null) {
                                question1 = networkName + " " + fromClusterText + " " + fromNodeText + " の " + ownerNodeText + "の影響";
                            } else {
                                question1 = networkName + " " + fromNodeText + " の " + ownerNodeText + "の影響";
                            }
                        } else {
                            if (fromClusterText != null) {
                                question1 = fromClusterText + " " + fromNodeText + " の " + ownerNodeText + "の影響";
                            } else {
                                question1 = fromNodeText + " の " + ownerNodeText + "の影響";
                            }
                        }
                        if (matrixInfo.RelativeValues == null) {
                            IdTextPairWithSelection idTextPair = new IdTextPairWithSelection(matrixInfo.Uuid, question1, "値なし", true);
                            idTextPairs.Add(idTextPair);
                        } else if (matrixInfo.RelativeValues.Count > 0) {
                            // For node matrices the second text is the count of stored relative
                            // values, not the n(n-1)/2 pair count used for the other two groups.
                            IdTextPairWithSelection idTextPair = new IdTextPairWithSelection(matrixInfo.Uuid, question1, matrixInfo.RelativeValues.Count.ToString(), true);
                            idTextPairs.Add(idTextPair);
                        }
                    }

                }
            }

            // The rows come in group order: control questions first, then network-cluster, then
            // network-node, each group in its sorted order.
            return idTextPairs;
        }


        /// <summary>
        /// Reads the version from every given file and returns the first one found; a file whose
        /// version differs from that first one is reported and skipped. The result is null when no
        /// file yields a version.
        /// </summary>
        public string GetVersionFromAhpXlsFiles(string[] filenames, out List<string> errorMsgs) {
            string? version = null;
            List<string> errorMsgs_ = new List<string>();
            foreach (string filename in filenames) {
                FileStream? fs = null;
                try {
                    // Each file is opened read-only, and the HSSFWorkbook constructor parses it as
                    // a legacy binary .xls workbook.
                    fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    IWorkbook book = new HSSFWorkbook(fs); //Excel2003まではHSSFWorkbookクラス
                    int col = 3;    // 列番号は３（固定）

                    // Each structural check adds a message and moves on to the next file, so one
                    // bad file does not stop the others from being read.
                    if (book.NumberOfSheets < 1) {
                        string message = Lang.Message.ErrorInvalidSurveyFile.ToString();
                        errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                        continue;
                    }
                    ISheet? sheet = book.GetSheetAt(0);
                    if (sheet == null) {
                        string message = Lang.Message.ErrorInvalidSurveyFile.ToString();
                        errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                        continue;
                    }
                    // Row 0 holds the header cell and row 1 holds the version value, both in
                    // column 3.
                    int row = 0;    // 行番号はゼロから

                    // 「2行目 3列目」を取得   この場合版番号
                    IRow? line = sheet.GetRow(row);
                    if (line == null) {
                        string message = Lang.Message.ErrorInvalidSurveyFile.ToString();
                        errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                        continue;
                    }
                    row++;
                    ICell? cell = line.GetCell(col);
                    if (cell == null) {
                        string message = Lang.Message.ErrorCellIsNotFound.ToString();
                        errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                        continue;
                    }
                    // Row 0 column 3 must match the version header constant after trimming;
                    // otherwise the file is reported and skipped.
                    if (cell.ToString()!.Trim() != SystemConstants.SurveyHeaderVersion) {
                        string message = Lang.Message.ErrorVersionHeaderNameNotMatched.ToString();
                        errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                        continue;
                    }
                    line = sheet.GetRow(row);
                    if (line == null) {
                        string message = Lang.Message.ErrorInvalidSurveyFile.ToString();
                        errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                        continue;
                    }
                    row++;
                    cell = line.GetCell(col);
                    if (cell == null) {
                        string message = Lang.Message.ErrorCellIsNotFound.ToString();
                        errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                        continue;
                    }
                    // The version cell text is trimmed before comparison, so values that differ
                    // only by surrounding spaces count as equal.
                    string defString = cell.ToString()!.Trim();
                    // The first readable version becomes the reference for all files that follow;
                    // a later file with another value is reported but does not change the returned
                    // version.
                    if (version != null) {
                        if (defString != version) {
                            string message = Lang.Message.ErrorDifferentSurveyVersion.ToString();
                            errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                            continue;
                        }
                    } else {
                        version = defString;
                    }
                } catch (Exception e) {
                    // Any exception from opening or parsing a file, for example a file that is not
                    // a valid .xls, is turned into an unexpected-format message that includes the
                    // exception.
                    string message = Lang.Message.ErrorUnexpectedFileFormat.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message, e));
                } finally {
                    // The finally block also runs when a check above uses continue, so every
                    // opened stream is closed before the next file is read.
                    if (fs != null) {
                        try {
                            fs.Close();
                        } catch (Exception) { }
                    }
                }
            }

            // Messages from all files are returned together; the caller must check both the
            // version and the list.
            errorMsgs = errorMsgs_;
            return version;
        }

        /// <summary>
        /// AHP調査ファイル(.xls)から種別を調べる
        /// </summary>
        public ProjectType GetModelTypeFromAhpXlsFiles(string filename, out List<string> errorMsgs) {
            // Row 0 of column index 3 must hold the type header name; row 1 holds the version there
            // and the model type beside it, a number, 1 to 4 mapping to the project types and
            // anything else to Unknown.
            ProjectType type = ProjectType.Ahp;
            List<string> errorMsgs_ = new();
            // Despite its name this value is used as a column index: 3 for the header cell and 4
            // for the type cell.
            int headerRow = 3;
            FileStream? fs = null;
            try {
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                HSSFWorkbook book = new HSSFWorkbook(fs); //Excel2003まではHSSFWorkbookクラス
                // These checks add a message but do not return; when the sheet, row or cell is
                // null, the next dereference throws and the outer catch below adds a second
                // message and sets Unknown.
                if (book.NumberOfSheets < 1) {
                    string message = Lang.Message.ErrorInvalidSurveyFile.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                ISheet? sheet = book.GetSheetAt(0);
                if (sheet == null) {
                    string message = Lang.Message.ErrorInvalidSurveyFile.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                int index = 0;    //項目名の行列を読む
                IRow? line1 = sheet!.GetRow(index);
                if (line1 == null) {
                    string message = Lang.Message.ErrorInvalidSurveyFile.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                index++;    //項目要素数の行列を読む
                IRow? line2 = sheet!.GetRow(index);
                if (line2 == null) {
                    string message = Lang.Message.ErrorInvalidSurveyFile.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                ICell? cell1 = line1!.GetCell(headerRow);
                if (cell1 == null) {
                    string message = Lang.Message.ErrorCellIsNotFound.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                // A header mismatch is recorded, yet the type cell is still read, so the returned
                // type can be valid even though the message list is not empty.
                if (cell1!.ToString()!.Trim() != SystemConstants.SurveyHeaderType) {
                    string message = Lang.Message.ErrorTypeHeaderNameNotMatched.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                ICell? cell2 = line2!.GetCell(headerRow + 1);
                if (cell2 == null) {
                    string message = Lang.Message.ErrorCellIsNotFound.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                string typeString = cell2!.ToString()!.Trim();
                try {
                    // Int32.Parse throws on text that is not a whole number, and the inner catch
                    // maps that to Unknown without adding a message.
                    int typeNumber = Int32.Parse(typeString);
                    switch (typeNumber) {
                        case 1:
                            type = ProjectType.Ahp;
                            break;
                        case 2:
                            type = ProjectType.TwoResultAhp;
                            break;
                        case 3:
                            type = ProjectType.Anp;
                            break;
                        case 4:
                            type = ProjectType.AnpWithoutNodeInfluence;
                            break;
                        default:
                            type = ProjectType.Unknown;
                            break;
                    }
                } catch (Exception) {
                    type = ProjectType.Unknown;
                }
            } catch (Exception e) {
                // Failures outside the number parsing, including the null dereferences noted
                // above, end here with Unknown and a message carrying the exception.
                string message = Lang.Message.ErrorUnexpectedFileFormat.ToString();
                errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message, e));
                type = ProjectType.Unknown;
            }
            // The stream is closed after both the success and the failure path, because this code
            // runs after the try/catch instead of in a finally.
            if (fs != null) {
                try {
                    fs.Close();
                } catch (Exception) { }
            }

            errorMsgs = errorMsgs_;
            return type;
        }


        /// <summary>
        /// AHP 相対評価を回収する
        /// </summary>
        public void ImportSurvey() {
            // バージョン選択
            string importErrorMessage = "指定した相対評価が選択できませんでした。";
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = importErrorMessage + "\n例のデータ(.json)を選択してください";
            // Multiselect lets several survey files be returned in one pick, and all of them go on
            // to the version check together.
            dialog.Multiselect = true;
            dialog.Filter = Lang.Message.SurveyFileFilter.ToString();
            // ShowDialog returns a nullable bool, so comparing with true treats cancel and a null
            // result alike as doing nothing.
            if (dialog.ShowDialog(_model.MainWindow) == true) {
                if ((dialog.FileNames != null) && (dialog.FileNames.Length > 0)) {
                    // The backstage view is closed and the selected index reset to 0 before the
                    // chosen files go to StartSurveyVersionIdCheck, which starts the import by
                    // checking their versions.
                    IsBackstageOpen = false;
                    CurrentSelectedIndex = 0;
                    StartSurveyVersionIdCheck(dialog.FileNames);
                }
            }
        }
}
}
