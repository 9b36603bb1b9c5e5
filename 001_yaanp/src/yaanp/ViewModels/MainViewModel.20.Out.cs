// Out of the build: GetVersionFromAhpXlsFiles and GetModelTypeFromAhpXlsFiles of MainViewModel.20, moved unchanged. Their
// messages come from Lang.Message.* through GetFileMessage and they compare with Common.SystemConstants.SurveyHeaderVersion/
// SurveyHeaderType; nothing declares these and no caller shows their texts. The only caller (.5.Hidden) stays out for the decoder.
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

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Reads the version cell from every file and returns the first one found; a file whose
        /// version differs from it, or that is malformed, adds a message instead of stopping the
        /// loop. Returns null when no file supplied a version.
        /// </summary>
        public string GetVersionFromAhpXlsFiles(string[] filenames, out List<string> errorMsgs) {
            string? version = null;
            List<string> errorMsgs_ = new List<string>();
            foreach (string filename in filenames) {
                FileStream? fs = null;
                try {
                    fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    // HSSFWorkbook reads only the binary .xls format; an .xlsx file throws and is
                    // reported through the catch below as an unexpected format.
                    IWorkbook book = new HSSFWorkbook(fs); //Excel2003まではHSSFWorkbookクラス
                    // Both the header and the value sit in column index 3 of the first sheet: row
                    // 0 holds the version header name, row 1 the version value.
                    int col = 3;    // 列番号は３（固定）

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
                    // The header text must match exactly after trimming, otherwise the file is
                    // rejected before its value is read.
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
                    string defString = cell.ToString()!.Trim();
                    // The first valid file fixes the expected version; files read after it must
                    // match that string exactly.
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
                    string message = Lang.Message.ErrorUnexpectedFileFormat.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message, e));
                } finally {
                    if (fs != null) {
                        try {
                            fs.Close();
                        } catch (Exception) { }
                    }
                }
            }

            errorMsgs = errorMsgs_;
            return version;
        }

        /// <summary>
        /// AHP調査ファイル(.xls)から種別を調べる
        /// </summary>
        public ProjectType GetModelTypeFromAhpXlsFiles(string filename, out List<string> errorMsgs) {
            // Reads the model type from column index 3: row 0 must hold the type header name and
            // row 1 a number, 1 to 4 mapping to the project types and anything else to Unknown.
            ProjectType type = ProjectType.Ahp;
            List<string> errorMsgs_ = new();
            int headerRow = 3;
            FileStream? fs = null;
            try {
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                HSSFWorkbook book = new HSSFWorkbook(fs); //Excel2003まではHSSFWorkbookクラス
                // These checks record a message but do not stop; a missing sheet, row or cell then
                // throws at the next dereference and ends in the outer catch, which adds a second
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
                if (cell1!.ToString()!.Trim() != SystemConstants.SurveyHeaderType) {
                    string message = Lang.Message.ErrorTypeHeaderNameNotMatched.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                ICell? cell2 = line2!.GetCell(headerRow);
                if (cell2 == null) {
                    string message = Lang.Message.ErrorCellIsNotFound.ToString();
                    errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message));
                }
                string typeString = cell2!.ToString()!.Trim();
                try {
                    // A non-numeric value throws here and is mapped to Unknown without adding a
                    // message.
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
                string message = Lang.Message.ErrorUnexpectedFileFormat.ToString();
                errorMsgs_.Add(this.GetFileMessage(filename, Lang.Message.SeeFile, message, e));
                type = ProjectType.Unknown;
            }
            // The stream is closed after the try rather than in a finally; every exception in that
            // block is caught, so this still runs.
            if (fs != null) {
                try {
                    fs.Close();
                } catch (Exception) { }
            }

            errorMsgs = errorMsgs_;
            return type;
        }
    }
}
