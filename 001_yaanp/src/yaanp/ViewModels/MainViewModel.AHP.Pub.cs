/*
 * Builds a protected survey workbook from a template file and saves it to xlsFileName. It first
 * writes hidden identity rows: the survey header, the version id, model and scale tags, and the
 * model diagram data split into blocks. It then writes the visible header: title, date line,
 * expert fields, extra info, optional extra text, summary, optional diagram pictures, notes and an
 * example table. After that comes one section per judgement matrix collected from the model, and
 * finally a thanks row. The int rows is the one cursor every step advances, and helpers return how
 * many rows they filled. Success or failure of the save is left in _surveyWriteDataSuccessed.
 */
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

using System.Collections.Generic;
using System.Reflection;

namespace yaanp.ViewModels
{

	using AnpLib.Common;
	using AnpLib.JudgementMatrix;

	using Common;

	using DataStructures;

	using System;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;

	using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
	using VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment;

	using yaanp.Helper;

	using Jace;

	using Microsoft.Win32;

	using Models;


	using Views;


	using static LogHelper;
	using static Const;
	
	/*xls操作所需要使用的命名空间*/

	using System.Drawing;

	partial class MainViewModel
	{
        /// <summary>
        /// NoInlining makes the JIT keep this as its own call frame. Nothing is returned: the
        /// outcome is the written file plus the _surveyWriteDataSuccessed flag. images is drawn
        /// only when _isSurveyWithModelDiagram is set. jmIds marks matrices that skip the two blank
        /// rows after their section. isCommentReadonly and autoHeightOfRelativeRow are only passed
        /// on to the table helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SurveyExportXLS(string xlsFileName,
			List<ImageNameAndFilepathname> images,
			SurveyExportParas exportParas, List<string> jmIds,
			DateTime customDt, Boolean isCommentReadonly = true,
			Boolean autoHeightOfRelativeRow = false)
		{
			string cultureName = Thread.CurrentThread.CurrentUICulture.Name.ToLower();
			object missingValue = Missing.Value;
			//excel写入的行
			int rows = 0;
			// Column 3 is the first visible column, because columns 0 to 2 are hidden below.
			// Marker strings go into column 0, and all visible text starts here.
			int column = 3;
			// Offset used for full-width merges: column + rowcount2 spans columns 3 to 23, so each
			// full-width row is 21 columns wide.
			int rowcount2 = 20;
			// One value shared by every GetExcelCellAutoHeight call, so all auto-sized rows are
			// measured the same way.
			const int autoHeightTextLength = 65;

			string sheetName = exportParas.TitleAll;

			//open template-excel file
			FileStream file = new FileStream(XlsTemplateFilePathname, FileMode.Open, FileAccess.Read);
			HSSFWorkbook hssfworkbook = new HSSFWorkbook(file);
			file.Close();

			// A title that is empty or only whitespace would give no usable sheet name, so a fixed
			// name is used instead.
			if (sheetName.Trim().Length <= 0)
			{
				sheetName = "Sheet1";
			}
			// A sheet name holds at most 31 characters and none of : \ / ? * [ ]; the title is cut to one.
			sheetName = NPOI.SS.Util.WorkbookUtil.CreateSafeSheetName(sheetName);
			// The template's first sheet is renamed rather than a new sheet being added, so
			// whatever the template already holds stays in place.
			hssfworkbook.SetSheetName(0, sheetName);
			ISheet sheet = hssfworkbook.GetSheet(sheetName);
			// If the sheet cannot be found by the sanitized name, the first sheet is renamed again
			// to a localized default taken from the application resources, and looked up under
			// that name.
			if (sheet == null)
			{
				string sheetName1 = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelDefaultTableName].ToString();
				hssfworkbook.SetSheetName(0, sheetName1);
				sheet = hssfworkbook.GetSheet(sheetName1);
			}

            #region excel各种字体样式

            // These fonts and the styles after them are created on this workbook. A cell style may
            // only reference a font of the same workbook, so they cannot be reused across exports.
            IFont titleFont = hssfworkbook.CreateFont();
            titleFont.FontName = AppResourceStringHeader.ExcelFontNameLight;
            titleFont.FontHeightInPoints = 18;
            titleFont.Boldweight = 0X0009;

            IFont subTitleFont = hssfworkbook.CreateFont();
            subTitleFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
            subTitleFont.FontHeightInPoints = 16;
            subTitleFont.Boldweight = 0X0009;

            IFont subSubTitleFont = hssfworkbook.CreateFont();
            subSubTitleFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
            subSubTitleFont.FontHeightInPoints = 14;
            subSubTitleFont.Boldweight = 0X0009;

            IFont subSubSubTitleFont = hssfworkbook.CreateFont();
            subSubSubTitleFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
            subSubSubTitleFont.FontHeightInPoints = 12;
            subSubSubTitleFont.Boldweight = 0X0009;
            subSubSubTitleFont.Color = HSSFColor.Blue.Index;

            IFont normalFont = hssfworkbook.CreateFont();
            normalFont.FontName = AppResourceStringHeader.ExcelFontNameLight;
            normalFont.Boldweight = 0X0009;

            IFont normalPromptFont = hssfworkbook.CreateFont();
            normalPromptFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
            normalPromptFont.FontHeightInPoints = 12;
            normalPromptFont.Boldweight = 0X0009;

            IFont noteFont = hssfworkbook.CreateFont();
            noteFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
            noteFont.FontHeightInPoints = 12;
            noteFont.Boldweight = 0X0009;
            noteFont.Color = HSSFColor.Grey50Percent.Index;

            IFont extraTextBlue = hssfworkbook.CreateFont();
            extraTextBlue.FontName = AppResourceStringHeader.ExcelFontNameThin;
            extraTextBlue.FontHeightInPoints = 12;
            extraTextBlue.Boldweight = 0X0009;
            extraTextBlue.Color = HSSFColor.Blue.Index;

            IFont valueFont = hssfworkbook.CreateFont();
            valueFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
            valueFont.FontHeightInPoints = 12;
            valueFont.Boldweight = 0X0009;
            valueFont.Color = HSSFColor.Red.Index;

            IFont valueFont1 = hssfworkbook.CreateFont();
            valueFont1.FontName = AppResourceStringHeader.ExcelFontNameLight;
            valueFont1.FontHeightInPoints = 12;
            valueFont1.Boldweight = 0X0009;
            valueFont1.Color = HSSFColor.Red.Index;

            IFont plainFont = hssfworkbook.CreateFont();
            plainFont.FontName = AppResourceStringHeader.ExcelFontNameLight;
            plainFont.Boldweight = 0X0009;
            plainFont.Color = HSSFColor.Grey50Percent.Index;
            #endregion

            #region excel各种格式

            // The title style centers and wraps the title. The title row height is picked later
            // from the title length.
            ICellStyle titleStyle = hssfworkbook.CreateCellStyle();
            titleStyle.Alignment = HorizontalAlignment.Center;
            titleStyle.VerticalAlignment = VerticalAlignment.Center;
            titleStyle.SetFont(titleFont);
			titleStyle.WrapText = true;
            titleStyle.IsLocked = true;

            ICellStyle subTitleStyle = hssfworkbook.CreateCellStyle();
            subTitleStyle.SetFont(subTitleFont);

            ICellStyle subSubTitleStyle = hssfworkbook.CreateCellStyle();
            subSubTitleStyle.SetFont(subSubTitleFont);

            ICellStyle subSubSubTitleStyle = hssfworkbook.CreateCellStyle();
            subSubSubTitleStyle.SetFont(subSubSubTitleFont);

            ICellStyle tableHeaderStyle = hssfworkbook.CreateCellStyle();
            tableHeaderStyle.Alignment = HorizontalAlignment.Center;
            tableHeaderStyle.VerticalAlignment = VerticalAlignment.Center;
            tableHeaderStyle.FillForegroundColor = HSSFColor.LightCornflowerBlue.Index;
            tableHeaderStyle.FillPattern = FillPattern.FineDots;
            tableHeaderStyle.FillBackgroundColor = HSSFColor.LightCornflowerBlue.Index;

            ICellStyle contentStyle = hssfworkbook.CreateCellStyle();
			contentStyle.VerticalAlignment = VerticalAlignment.Center;
			contentStyle.SetFont(normalFont);
            contentStyle.WrapText = true;

            ICellStyle extraTextBlueStyle = hssfworkbook.CreateCellStyle();
            extraTextBlueStyle.VerticalAlignment = VerticalAlignment.Center;
            extraTextBlueStyle.SetFont(extraTextBlue);
            extraTextBlueStyle.WrapText = true;

            ICellStyle valueStyle = hssfworkbook.CreateCellStyle();
			valueStyle.VerticalAlignment = VerticalAlignment.Center;
			valueStyle.SetFont(valueFont);
			valueStyle.WrapText = true;

            ICellStyle valueStyle1 = hssfworkbook.CreateCellStyle();
            valueStyle1.VerticalAlignment = VerticalAlignment.Center;
            valueStyle1.SetFont(valueFont1);
            valueStyle1.WrapText = true;

            ICellStyle noteStyle = hssfworkbook.CreateCellStyle();
            noteStyle.VerticalAlignment = VerticalAlignment.Center;
            noteStyle.SetFont(plainFont);
			noteStyle.WrapText = true;

            ICellStyle plainStyle = hssfworkbook.CreateCellStyle();
            plainStyle.VerticalAlignment = VerticalAlignment.Center;
            plainStyle.SetFont(normalFont);
            plainStyle.WrapText = false;

            ICellStyle plainStyle1 = hssfworkbook.CreateCellStyle();
            plainStyle1.VerticalAlignment = VerticalAlignment.Center;
            plainStyle1.SetFont(normalFont);
            plainStyle1.WrapText = false;
			plainStyle1.IsLocked = false;

            ICellStyle plainStyle2 = hssfworkbook.CreateCellStyle();
            plainStyle2.VerticalAlignment = VerticalAlignment.Center;
            plainStyle2.SetFont(valueFont);
            plainStyle2.WrapText = false;

            ICellStyle plainStyle3 = hssfworkbook.CreateCellStyle();
            plainStyle3.VerticalAlignment = VerticalAlignment.Center;
            plainStyle3.SetFont(subSubSubTitleFont);
            plainStyle3.WrapText = false;
            plainStyle3.Alignment = HorizontalAlignment.Right;

            ICellStyle plainStyle4 = hssfworkbook.CreateCellStyle();
            plainStyle4.Alignment = HorizontalAlignment.Left;
            plainStyle4.VerticalAlignment = VerticalAlignment.Center;
            plainStyle4.FillForegroundColor = HSSFColor.LightGreen.Index;
            plainStyle4.FillPattern = FillPattern.FineDots;
            plainStyle4.FillBackgroundColor = HSSFColor.LightGreen.Index;
            plainStyle4.WrapText = true;
            plainStyle4.SetFont(normalFont);
            plainStyle4.IsLocked = false;

            // The green, thin-bordered, unlocked style marks input boxes: the expert name and info
            // fields and the extra info answers. Because the sheet is protected below, IsLocked =
            // false is what keeps these cells editable.
            ICellStyle plainStyle5 = hssfworkbook.CreateCellStyle();
            plainStyle5.Alignment = HorizontalAlignment.Left;
            plainStyle5.VerticalAlignment = VerticalAlignment.Center;
            plainStyle5.FillForegroundColor = HSSFColor.LightGreen.Index;
            plainStyle5.FillPattern = FillPattern.FineDots;
            plainStyle5.FillBackgroundColor = HSSFColor.LightGreen.Index;
            plainStyle5.WrapText = true;
            plainStyle5.SetFont(normalFont);
            plainStyle5.IsLocked = false;
            plainStyle5.BorderLeft = BorderStyle.Thin;
            plainStyle5.BorderRight = BorderStyle.Thin;
            plainStyle5.BorderTop = BorderStyle.Thin;
            plainStyle5.BorderBottom = BorderStyle.Thin;
            plainStyle5.TopBorderColor = HSSFColor.Grey25Percent.Index;
            plainStyle5.LeftBorderColor = HSSFColor.Grey25Percent.Index;
            plainStyle5.BottomBorderColor = HSSFColor.Grey25Percent.Index;
            plainStyle5.RightBorderColor = HSSFColor.Grey25Percent.Index;

            // plainStyle6 to plainStyle9 are the unlocked, wrapped styles for the extra text row,
            // one per ExtraTextColor value: black, blue, gray and red.
            ICellStyle plainStyle6 = hssfworkbook.CreateCellStyle();
            plainStyle6.VerticalAlignment = VerticalAlignment.Center;
            plainStyle6.SetFont(normalPromptFont);
            plainStyle6.WrapText = true;
            plainStyle6.IsLocked = false;

            ICellStyle plainStyle7 = hssfworkbook.CreateCellStyle();
            plainStyle7.VerticalAlignment = VerticalAlignment.Center;
            plainStyle7.SetFont(extraTextBlue);
            plainStyle7.WrapText = true;
            plainStyle7.IsLocked = false;

            ICellStyle plainStyle8 = hssfworkbook.CreateCellStyle();
            plainStyle8.VerticalAlignment = VerticalAlignment.Center;
            plainStyle8.SetFont(noteFont);
            plainStyle8.WrapText = true;
            plainStyle8.IsLocked = false;

            ICellStyle plainStyle9 = hssfworkbook.CreateCellStyle();
            plainStyle9.VerticalAlignment = VerticalAlignment.Center;
            plainStyle9.SetFont(valueFont);
            plainStyle9.WrapText = true;
            plainStyle9.IsLocked = false;
            #endregion

            //完全保护整个sheet
            sheet.ProtectSheet("");
			// After ProtectSheet, only cells whose style has IsLocked set to false accept edits;
			// every other cell is read-only in the saved file.
			sheet.IsPrintGridlines = true;

			/*省略“类型和场景”两列*/
			sheet.SetColumnHidden(0, true);
			// Columns 0 to 2 keep the marker strings, such as the title, date, expert, extra info,
			// extra text and end markers, written into column 0 of some rows. Hiding them keeps
			// the markers out of view while they stay in the file.
			sheet.SetColumnHidden(1, true);
			sheet.SetColumnHidden(2, true);

			//设置成员列的列宽
			int lengthPerColumn = 1500;
			int columnCount = 21;
			// The last narrowed column depends on the scale: Saaty1To9 gives 21, T1To5 13, T1To3 9
			// and T1To2 7. Any other value falls back to 21.
			switch (_model.PairwiseScaleType.TypeOfScale)
			{
				case ScaleType.Saaty1To9:
					columnCount = 21;
                    break;
				case ScaleType.T1To5:
					columnCount = 13;
                    break;
				case ScaleType.T1To3:
					columnCount = 9;
                    break;
				case ScaleType.T1To2:
					columnCount = 7;
                    break;
				default:
					columnCount = 21;
                    break;
			}
			// The loop runs from column 5 up to and including columnCount. That narrows 17 columns
			// for Saaty1To9, 9 for T1To5, 5 for T1To3 and 3 for T1To2.
			for (int ind = 5; ind <= columnCount; ind++)
			{
				sheet.SetColumnWidth(ind, lengthPerColumn);
			}

			IRow row = null;
			ICell cell = null;

            #region Export ANP model diagram
            // The builder is reused for the subtitle and summary rows further down.
            StringBuilder sb = new StringBuilder();

            // Row 0 holds the survey header constant and is hidden with ZeroHeight, so it is
            // stored in the file but not shown.
            row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			cell.CellStyle = contentStyle;
			cell.SetCellValue(Const.AnpSurveyHeader);
			rows++;
			row.ZeroHeight = true;

			// Hidden row 1 holds the version id in column 3, a model type tag in column 4 and a
			// scale tag in column 5. The tags are written as the constant strings themselves, not
			// resolved through Application resources like the visible texts.
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			cell.CellStyle = contentStyle;
			cell.SetCellValue(_model.VersionId);
			cell = row.CreateCell(column + 1);
			cell.CellStyle = contentStyle;
			string mt = AppResourceStringHeader.FceSurveyExcelRowHideIdentityMt1;
			// An unlisted model type falls back to the Mt4 tag.
			switch (_model.ModelType)
			{
				case ProjectType.Type1:
					mt = AppResourceStringHeader.FceSurveyExcelRowHideIdentityMt1;
					break;
				case ProjectType.Type2:
					mt = AppResourceStringHeader.FceSurveyExcelRowHideIdentityMt2;
					break;
				case ProjectType.Type3:
					mt = AppResourceStringHeader.FceSurveyExcelRowHideIdentityMt3;
					break;
				case ProjectType.Type4:
					mt = AppResourceStringHeader.FceSurveyExcelRowHideIdentityMt4;
					break;
				default:
					mt = AppResourceStringHeader.FceSurveyExcelRowHideIdentityMt4;
					break;
			}
			cell.SetCellValue(mt);
			cell = row.CreateCell(column + 2);
			cell.CellStyle = contentStyle;
			string st = AppResourceStringHeader.FceSurveyExcelRowHideIdentitySt;
			// An unlisted scale type falls back to the same tag as Saaty1To9.
			switch (_model.PairwiseScaleType.TypeOfScale)
			{
				case ScaleType.Saaty1To9:
					st = AppResourceStringHeader.FceSurveyExcelRowHideIdentitySt;
					break;
				case ScaleType.T1To5:
					st = AppResourceStringHeader.FceSurveyExcelRowHideIdentitySt1To5;
					break;
				case ScaleType.T1To3:
					st = AppResourceStringHeader.FceSurveyExcelRowHideIdentitySt1To3;
					break;
				case ScaleType.T1To2:
					st = AppResourceStringHeader.FceSurveyExcelRowHideIdentitySt1To2;
					break;
				default:
					st = AppResourceStringHeader.FceSurveyExcelRowHideIdentitySt;
					break;
			}
			cell.SetCellValue(st);
			rows++;
			row.ZeroHeight = true;

			string modeldata;
			// Type1 serializes only the control layer diagram and Type2 only the main diagram.
			// Every other type writes the control layer, a separator, and then one
			// "criterionId:data" entry plus a separator per matching network diagram.
			if (_model.ModelType == ProjectType.Type1)
			{
				modeldata = DiagramXmlHelper.GetDiagramDataString(_model.DiagramControlLayer);
			}
			else if (_model.ModelType == ProjectType.Type2)
			{
				modeldata = DiagramXmlHelper.GetDiagramDataString(_model.DiagramMain);
			}
			else
			{
				StringBuilder builder = new StringBuilder();
				string control_diagram = DiagramXmlHelper.GetDiagramDataString(_model.DiagramControlLayer);
				builder.Append(control_diagram);
				builder.Append(Const.DiagramSeperateString);

				// The outer loop follows the order of _model.Networks. Each network diagram whose
				// CriterionId equals that network's CtrlCriterionId is appended, so a diagram is
				// appended once for every network that matches it.
				foreach (var network in _model.Networks)
				{
					foreach (var network_diag in _model.NetworkDiagrams)
					{
						if (network_diag.CriterionId.Equals(network.CtrlCriterionId))
						{
							builder.Append(network_diag.CriterionId);
							builder.Append(":");
							builder.Append(network_diag.DiagramData);
							builder.Append(Const.DiagramSeperateString);
						}
					}
				}

				modeldata = builder.ToString();
			}
			// A cell of this file format holds at most 32767 characters, so the diagram text is
			// cut into 30000-character blocks.
			int maxblocklength = 30000;
			// count is Length / 30000 + 1. A 65000-character string gives 3 blocks of 30000, 30000
			// and 5000. Exactly 60000 characters also gives 3, the last block being empty. An
			// empty string gives a single empty block.
			int count = modeldata.Length / maxblocklength + 1;
			List<string> splitdata = new List<string>(count);
			for (int i = 0; i < count; i++)
			{
				string block;
				if (i != count - 1)
				{
					// Every block except the last takes exactly 30000 characters. The last block
					// takes whatever remains from its start offset, so no character is lost or
					// repeated.
					block = modeldata.Substring(i * maxblocklength, maxblocklength);
				}
				else
				{
					block = modeldata.Substring(i * maxblocklength);
				}
				splitdata.Add(block);
			}

			// The blocks go into hidden row 2, one per cell, starting at column 3 (3, 4, 5 and so
			// on). Joining those cells in column order gives back the full diagram string.
			row = sheet.CreateRow(rows);
			for (int i = 0; i < splitdata.Count; i++)
			{
				cell = row.CreateCell(column + i);
				cell.CellStyle = contentStyle;
				cell.SetCellValue(splitdata[i]);
			}
			rows++;
			row.ZeroHeight = true;
			#endregion

			// The merge for the title row is added before the row object exists. A merged region
			// only records cell coordinates, so the order does not matter.
			MergeCells(sheet, rows, column, rows, column + rowcount2);

			//---------------------xls表头标题---------------------------   
			//设置行cells
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(0);
			cell.CellStyle = plainStyle;
			cell.SetCellValue(AhpSurveyExcelHiddenRowIdentityString.Title);
			cell = row.CreateCell(column); cell.SetCellValue(exportParas.TitleAll);
			cell.CellStyle = titleStyle;
			// A title longer than 45 characters gets a 55-point row instead of 36 points, leaving
			// the wrapped title room to show.
			if (exportParas.TitleAll.Length > 45)
				row.HeightInPoints = 55;
			else
				row.HeightInPoints = 36;
			// After the title the cursor moves once and that row is only merged, never given
			// cells, which leaves a blank spacer between the title and the date line.
			rows++;
			MergeCells(sheet, rows, column, rows, column + rowcount2);

			rows++;
			MergeCells(sheet, rows, column, rows, column + rowcount2);
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(0);
			cell.SetCellValue(AhpSurveyExcelHiddenRowIdentityString.GenDate);
			cell = row.CreateCell(column);
			cell.CellStyle = plainStyle;
			string tempStr = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelGenDate].ToString();
			// The date line joins a resource prefix, customDt in the current culture's short date
			// form, a localized version label with _model.VersionId, and a resource sentence
			// ending.
			cell.SetCellValue(tempStr + customDt.ToShortDateString() + " "
				+ AppHelper.AppResourceString(AppResourceStringHeader.ExcelProjectVersion) + " " + _model.VersionId + " " +
				Application.Current.Resources[AppResourceStringHeader.SurveyDateSentenceEnd]);
			//---------------------------------------------------
			//5,6列合并：专家基本信息
			rows++;
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(0);
			cell.SetCellValue(FceExcelHiddenRowIdentityString.ExpertInfo);
			string expertInfoHeaderStr = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelExpertInfoHeader].ToString();
			cell = row.CreateCell(column);
			cell.SetCellValue(expertInfoHeaderStr);
			cell.CellStyle = plainStyle3;
			// Each label or box moves column one step to the right along the row: column 3 gets
			// the info label, 4 the info box, 5 the name label, and the name box starts at 6.
			column++;

			cell = row.CreateCell(column);
			cell.SetCellValue("");
			cell.CellStyle = plainStyle5;
			column++;
			/******************和专家有关**************************/

			string expertNameHeaderStr = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelExpertNameHeader].ToString();
			cell = row.CreateCell(column);
			cell.SetCellValue(expertNameHeaderStr);
			cell.CellStyle = plainStyle3;
			column++;
			// With column at 6, this merges the name box over columns 6 to 23 (6 + 20 - 3), so it
			// ends at the same right edge as the full-width rows.
			MergeCells(sheet, rows, column, rows, column + rowcount2 - 3);

			cell = row.CreateCell(column);
			cell.SetCellValue("");
			cell.CellStyle = plainStyle5;
			// Every cell of the merged range, 7 to 23 here, gets the bordered style too, because a
			// merged region draws its borders from the styles of the cells along its edge.
			for (int ind = column + 1; ind < column + rowcount2 - 2; ind++)
			{
				cell = row.CreateCell(ind);
				cell.SetCellValue("");
				cell.CellStyle = plainStyle5;
			}
			// column is reset to 3 because the expert row moved it to 6, and every later block
			// assumes the first visible column.
			column = 3;

			rows++;
			MergeCells(sheet, rows, column, rows, column + rowcount2);

			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			string thanksterStr = Application.Current.Resources[AppResourceStringHeader.FceSurveyExcelThanks].ToString();

			cell.SetCellValue(thanksterStr);
			cell.CellStyle = plainStyle2;

			rows++;
			// Each extra info row carries its marker in column 0. The label is followed by an
			// input box that always ends at column 23, whatever width the label takes.
			foreach (var item in exportParas.ExtraInfos)
			{
				row = sheet.CreateRow(rows);
				cell = row.CreateCell(0);
				cell.SetCellValue(FceExcelHiddenRowIdentityString.ExtraInfo);
				column = 3;
				// A ColumnNumber of 0 or 1 puts the label in column 3 alone. The input box is then
				// merged over columns 4 to 23, and the loop styles cells 5 to 23.
				if (item.ColumnNumber <= 1)
				{
					cell = row.CreateCell(column);
					cell.SetCellValue(item.Text + ":  ");
					cell.CellStyle = plainStyle3;
					column++;
					MergeCells(sheet, rows, column, rows, column + rowcount2 - 1);
					cell = row.CreateCell(column);
					cell.SetCellValue("");
					cell.CellStyle = plainStyle5;

					for (int ind = column + 1; ind < column + rowcount2; ind++)
					{
						cell = row.CreateCell(ind);
						cell.SetCellValue("");
						cell.CellStyle = plainStyle5;
					}
				}
				else
				{
					// For ColumnNumber 3 the label is merged over columns 3 to 5, and column
					// becomes 6. The box is then merged over 6 to 23 (6 + 20 - 3), and the loop
					// styles cells 7 to 23.
					MergeCells(sheet, rows, column, rows, column + item.ColumnNumber - 1);
					cell = row.CreateCell(column);
					cell.SetCellValue(item.Text + ":  ");
					cell.CellStyle = plainStyle3;
					column += item.ColumnNumber;
					MergeCells(sheet, rows, column, rows, column + rowcount2 - item.ColumnNumber);
					cell = row.CreateCell(column);
					cell.SetCellValue("");
					cell.CellStyle = plainStyle5;
					for (int ind = column + 1; ind < column + rowcount2 - item.ColumnNumber + 1; ind++)
					{
						cell = row.CreateCell(ind);
						cell.SetCellValue("");
						cell.CellStyle = plainStyle5;
					}
				}
				rows++;
			}

			// column goes back to 3 after the extra info rows. Then a full-width blank row
			// separates them from what follows.
			column = 3;

			MergeCells(sheet, rows, column, rows, column + rowcount2);

			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column); cell.SetCellValue("");
			cell.CellStyle = plainStyle2;
			rows++;

			// The extra text row is written only when the text is non-null and not blank. When it
			// is skipped, no spacer row is added for it either.
			if (exportParas.ExtraText != null && exportParas.ExtraText.Trim().Length > 0)
			{
				row = sheet.CreateRow(rows);
				cell = row.CreateCell(0);
				cell.SetCellValue(FceExcelHiddenRowIdentityString.ExtraText);
				column = 3;

				MergeCells(sheet, rows, column, rows, column + rowcount2);
				cell = row.CreateCell(column); cell.SetCellValue(exportParas.ExtraText);
				// The height is computed from the text already in the cell, so long wrapped text
				// gets a taller row.
				row.HeightInPoints = GetExcelCellAutoHeight(cell.ToString(), autoHeightTextLength);

				// An unlisted ExtraTextFontColor value gets the black style.
				switch (exportParas.ExtraTextFontColor)
				{
					case ExtraTextColor.Black: cell.CellStyle = plainStyle6; break;
					case ExtraTextColor.Gray: cell.CellStyle = plainStyle8; break;
					case ExtraTextColor.Blue: cell.CellStyle = plainStyle7; break;
					case ExtraTextColor.Red: cell.CellStyle = plainStyle9; break;
					default: cell.CellStyle = plainStyle6; break;
				}

				rows++;
				column = 3;

				MergeCells(sheet, rows, column, rows, column + rowcount2);
				row = sheet.CreateRow(rows);
				cell = row.CreateCell(column); cell.SetCellValue("");
				cell.CellStyle = plainStyle2;
				rows++;

			}

			//---------------------------xls子标题---------------------------  

			MergeCells(sheet, rows, column, rows, column + rowcount2);

			// The subtitle row is the summary title prefix from resources followed by
			// exportParas.TitleSummary, in the subtitle style.
			string tstStr = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelTS].ToString();
			sb.Append(tstStr + exportParas.TitleSummary);
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			cell.CellStyle = subTitleStyle;
			cell.SetCellValue(sb.ToString());
			rows++;

			string noteTmpStrIpm = AppResourceString("NOTE");
			MergeCells(sheet, rows, column, rows, column + rowcount2);
			// The builder still holds the subtitle text, so it is cleared before the summary row
			// is built from the note prefix and exportParas.Summary.
			sb.Remove(0, sb.Length);
			sb.Append(noteTmpStrIpm + exportParas.Summary);
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			cell.CellStyle = contentStyle;
			cell.SetCellValue(sb.ToString());
			row.HeightInPoints = GetExcelCellAutoHeight(cell.ToString(), autoHeightTextLength);
			rows++;

			// These fonts and styles are instance fields, so other members of this partial class
			// can reach them while this workbook is being built. If any of the five fonts is null,
			// all of them and the styles built on them are recreated on the current workbook. The
			// finally block at the end clears the font fields, so a call that got that far leaves
			// the next call to rebuild everything here.
			if (_titleFont == null || _subTitleFont == null || _subSubTitleFont == null || _normalFont == null ||
				_subSubSubTitleFont == null)
			{
				_titleFont = hssfworkbook.CreateFont();
				_titleFont.FontName = AppResourceStringHeader.ExcelFontNameLight;
				_titleFont.FontHeightInPoints = 24;
				_titleFont.Boldweight = 0X0009;

				_subTitleFont = hssfworkbook.CreateFont();
				_subTitleFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
				_subTitleFont.FontHeightInPoints = 16;
				_subTitleFont.Boldweight = 0X0009;

				_subSubTitleFont = hssfworkbook.CreateFont();
				_subSubTitleFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
				// _subSubTitleFont gets no height, so it keeps the workbook's default font height.
				_subSubTitleFont.Boldweight = 0X0009;

				_normalFont = hssfworkbook.CreateFont();
				_normalFont.FontName = AppResourceStringHeader.ExcelFontNameLight;
				_normalFont.Boldweight = 0X0009;

				_subSubSubTitleFont = hssfworkbook.CreateFont();
				_subSubSubTitleFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
				_subSubSubTitleFont.FontHeightInPoints = 12;
				_subSubSubTitleFont.Boldweight = 0X0009;
				_subSubSubTitleFont.Color = HSSFColor.Blue.Index;

				_titleStyle = hssfworkbook.CreateCellStyle();
				_titleStyle.Alignment = HorizontalAlignment.Center;
				_titleStyle.VerticalAlignment = VerticalAlignment.Center;
				_titleStyle.SetFont(_titleFont);
				_titleStyle.IsLocked = true;

				_subTitleStyle = hssfworkbook.CreateCellStyle();
				_subTitleStyle.SetFont(_subTitleFont);

				_subSubTitleStyle = hssfworkbook.CreateCellStyle();
				_subSubTitleStyle.SetFont(_subSubTitleFont);

				_subSubSubTitleStyle = hssfworkbook.CreateCellStyle();
				_subSubSubTitleStyle.SetFont(_subSubSubTitleFont);

				_includeTableTitleStyle = hssfworkbook.CreateCellStyle();
				_includeTableTitleStyle.Alignment = HorizontalAlignment.Left;
				_includeTableTitleStyle.VerticalAlignment = VerticalAlignment.Center;
				_includeTableTitleStyle.FillForegroundColor = HSSFColor.Grey25Percent.Index;
				_includeTableTitleStyle.FillPattern = FillPattern.FineDots;
				_includeTableTitleStyle.FillBackgroundColor = HSSFColor.Grey25Percent.Index;
				_includeTableTitleStyle.WrapText = true;
				_includeTableTitleStyle.BorderLeft = BorderStyle.Thin;
				_includeTableTitleStyle.BorderRight = BorderStyle.Thin;
				_includeTableTitleStyle.BorderTop = BorderStyle.Thin;
				_includeTableTitleStyle.BorderBottom = BorderStyle.Thin;
				_includeTableTitleStyle.TopBorderColor = HSSFColor.Grey50Percent.Index;
				_includeTableTitleStyle.LeftBorderColor = HSSFColor.Grey50Percent.Index;
				_includeTableTitleStyle.BottomBorderColor = HSSFColor.Grey50Percent.Index;
				_includeTableTitleStyle.RightBorderColor = HSSFColor.Grey50Percent.Index;

				_includeTableCommentStyle = hssfworkbook.CreateCellStyle();
				_includeTableCommentStyle.VerticalAlignment = VerticalAlignment.Center;
				_includeTableCommentStyle.WrapText = true;
				_includeTableCommentStyle.IsLocked = false;

				_wrapTextStyle = hssfworkbook.CreateCellStyle();
				_wrapTextStyle.VerticalAlignment = VerticalAlignment.Center;
				_wrapTextStyle.SetFont(_normalFont);
				_wrapTextStyle.WrapText = true;

				_noWrapTextStyle = hssfworkbook.CreateCellStyle();
				_noWrapTextStyle.VerticalAlignment = VerticalAlignment.Center;
				_noWrapTextStyle.SetFont(_normalFont);
				_noWrapTextStyle.WrapText = false;
			}
			
			#region 团队导出样式

			// The same rebuild rule covers the table fonts and styles: if any one of the thirteen
			// fonts is null, all of them and every style below are created again for this
			// workbook.
			if (_tableTitleFont == null || _tableHeaderFont == null || _tableLeftRightHeaderFont == null || _normalFontInner == null ||
				_scalel1Font == null || _scalel2Font == null || _scalel3Font == null || _scalel4Font == null || _scalel5Font == null ||
				_scalel6Font == null || _scalel7Font == null || _scalel8Font == null || _scalel9Font == null)
			{
				_tableTitleFont = hssfworkbook.CreateFont();
				_tableTitleFont.FontHeightInPoints = 12;
				_tableTitleFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
				_tableTitleFont.Color = HSSFColor.Blue.Index;

				_tableHeaderFont = hssfworkbook.CreateFont();
				_tableHeaderFont.FontName = AppResourceStringHeader.ExcelFontNameLight;
				_tableHeaderFont.FontHeightInPoints = 12;
				_tableHeaderFont.Boldweight = 0X0009;

				_tableLeftRightHeaderFont = hssfworkbook.CreateFont();
				_tableLeftRightHeaderFont.FontName = AppResourceStringHeader.ExcelFontNameThin;
				_tableLeftRightHeaderFont.FontHeightInPoints = 12;
				_tableLeftRightHeaderFont.Boldweight = 0X0009;
				_tableLeftRightHeaderFont.Color = HSSFColor.White.Index;

				_normalFontInner = hssfworkbook.CreateFont();
				_normalFontInner.FontName = AppResourceStringHeader.ExcelFontNameLight;
				_normalFontInner.Boldweight = 0X0009;

				// The nine scale fonts share one font name and rise from 8 to 24 points in steps
				// of 2: _scalel1Font is 8, _scalel5Font is 16 and _scalel9Font is 24.
				_scalel1Font = hssfworkbook.CreateFont();
				_scalel1Font.FontHeightInPoints = 8;
				_scalel1Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_scalel2Font = hssfworkbook.CreateFont();
				_scalel2Font.FontHeightInPoints = 10;
				_scalel2Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_scalel3Font = hssfworkbook.CreateFont();
				_scalel3Font.FontHeightInPoints = 12;
				_scalel3Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_scalel4Font = hssfworkbook.CreateFont();
				_scalel4Font.FontHeightInPoints = 14;
				_scalel4Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_scalel5Font = hssfworkbook.CreateFont();
				_scalel5Font.FontHeightInPoints = 16;
				_scalel5Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_scalel6Font = hssfworkbook.CreateFont();
				_scalel6Font.FontHeightInPoints = 18;
				_scalel6Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_scalel7Font = hssfworkbook.CreateFont();
				_scalel7Font.FontHeightInPoints = 20;
				_scalel7Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_scalel8Font = hssfworkbook.CreateFont();
				_scalel8Font.FontHeightInPoints = 22;
				_scalel8Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_scalel9Font = hssfworkbook.CreateFont();
				_scalel9Font.FontHeightInPoints = 24;
				_scalel9Font.FontName = AppResourceStringHeader.ExcelFontNameMathematicalType;

				_tableTitleStyleInner = hssfworkbook.CreateCellStyle();
				// The table title is centered for the Saaty1To9 scale and left-aligned for every
				// other scale.
				if (_model.PairwiseScaleType.TypeOfScale == ScaleType.Saaty1To9)
				{
					_tableTitleStyleInner.Alignment = HorizontalAlignment.Center;
				}
				else
				{
					_tableTitleStyleInner.Alignment = HorizontalAlignment.Left;
				}
				_tableTitleStyleInner.VerticalAlignment = VerticalAlignment.Center;
				_tableTitleStyleInner.SetFont(_tableTitleFont);
				_tableTitleStyleInner.IsLocked = true;

				_tableHeaderStyleInner = hssfworkbook.CreateCellStyle();
				_tableHeaderStyleInner.Alignment = HorizontalAlignment.Center;
				_tableHeaderStyleInner.VerticalAlignment = VerticalAlignment.Center;
				_tableHeaderStyleInner.SetFont(_tableHeaderFont);
				_tableHeaderStyleInner.WrapText = false;
				_tableHeaderStyleInner.FillForegroundColor = HSSFColor.Grey25Percent.Index;
				_tableHeaderStyleInner.FillPattern = FillPattern.FineDots;
				_tableHeaderStyleInner.FillBackgroundColor = HSSFColor.Grey25Percent.Index;
				_tableHeaderStyleInner.BorderLeft = BorderStyle.Thin;
				_tableHeaderStyleInner.BorderRight = BorderStyle.Thin;
				_tableHeaderStyleInner.BorderTop = BorderStyle.Thin;
				_tableHeaderStyleInner.BorderBottom = BorderStyle.Thin;
				_tableHeaderStyleInner.TopBorderColor = HSSFColor.Grey50Percent.Index;
				_tableHeaderStyleInner.LeftBorderColor = HSSFColor.Grey50Percent.Index;
				_tableHeaderStyleInner.BottomBorderColor = HSSFColor.Grey50Percent.Index;
				_tableHeaderStyleInner.RightBorderColor = HSSFColor.Grey50Percent.Index;
				_tableHeaderStyleInner.IsLocked = true;

				// _tableScale9Style is the full template for the scale cells: centered, green
				// fill, thin light-grey borders, locked.
				_tableScale9Style = hssfworkbook.CreateCellStyle();
				_tableScale9Style.Alignment = HorizontalAlignment.Center;
				_tableScale9Style.VerticalAlignment = VerticalAlignment.Center;
				_tableScale9Style.SetFont(_scalel9Font);
				_tableScale9Style.WrapText = false;
				_tableScale9Style.FillForegroundColor = HSSFColor.LightGreen.Index;
				_tableScale9Style.FillPattern = FillPattern.FineDots;
				_tableScale9Style.FillBackgroundColor = HSSFColor.LightGreen.Index;
				_tableScale9Style.BorderLeft = BorderStyle.Thin;
				_tableScale9Style.BorderRight = BorderStyle.Thin;
				_tableScale9Style.BorderTop = BorderStyle.Thin;
				_tableScale9Style.BorderBottom = BorderStyle.Thin;
				_tableScale9Style.TopBorderColor = HSSFColor.Grey25Percent.Index;
				_tableScale9Style.LeftBorderColor = HSSFColor.Grey25Percent.Index;
				_tableScale9Style.BottomBorderColor = HSSFColor.Grey25Percent.Index;
				_tableScale9Style.RightBorderColor = HSSFColor.Grey25Percent.Index;
				_tableScale9Style.IsLocked = true;

				_tableScale8Style = hssfworkbook.CreateCellStyle();
				// CloneStyleFrom copies every attribute of the template, font included, and
				// SetFont then replaces the font. So the eight scale styles differ from
				// _tableScale9Style only in font size.
				_tableScale8Style.CloneStyleFrom(_tableScale9Style);
				_tableScale8Style.SetFont(_scalel8Font);

				_tableScale7Style = hssfworkbook.CreateCellStyle();
				_tableScale7Style.CloneStyleFrom(_tableScale9Style);
				_tableScale7Style.SetFont(_scalel7Font);

				_tableScale6Style = hssfworkbook.CreateCellStyle();
				_tableScale6Style.CloneStyleFrom(_tableScale9Style);
				_tableScale6Style.SetFont(_scalel6Font);

				_tableScale5Style = hssfworkbook.CreateCellStyle();
				_tableScale5Style.CloneStyleFrom(_tableScale9Style);
				_tableScale5Style.SetFont(_scalel5Font);

				_tableScale4Style = hssfworkbook.CreateCellStyle();
				_tableScale4Style.CloneStyleFrom(_tableScale9Style);
				_tableScale4Style.SetFont(_scalel4Font);

				_tableScale3Style = hssfworkbook.CreateCellStyle();
				_tableScale3Style.CloneStyleFrom(_tableScale9Style);
				_tableScale3Style.SetFont(_scalel3Font);

				_tableScale2Style = hssfworkbook.CreateCellStyle();
				_tableScale2Style.CloneStyleFrom(_tableScale9Style);
				_tableScale2Style.SetFont(_scalel2Font);

				_tableScale1Style = hssfworkbook.CreateCellStyle();
				_tableScale1Style.CloneStyleFrom(_tableScale9Style);
				_tableScale1Style.SetFont(_scalel1Font);

				// The left and right row header styles differ only in fill, light blue on the left
				// and light orange on the right. Both use the white header font.
				_tableRowHeaderLeftContentStyle = hssfworkbook.CreateCellStyle();
				_tableRowHeaderLeftContentStyle.Alignment = HorizontalAlignment.Center;
				_tableRowHeaderLeftContentStyle.VerticalAlignment = VerticalAlignment.Center;
				_tableRowHeaderLeftContentStyle.SetFont(_tableLeftRightHeaderFont);
				_tableRowHeaderLeftContentStyle.WrapText = true;
				_tableRowHeaderLeftContentStyle.FillForegroundColor = HSSFColor.LightBlue.Index;
				_tableRowHeaderLeftContentStyle.FillPattern = FillPattern.FineDots;
				_tableRowHeaderLeftContentStyle.FillBackgroundColor = HSSFColor.LightBlue.Index;
				_tableRowHeaderLeftContentStyle.BorderLeft = BorderStyle.Thin;
				_tableRowHeaderLeftContentStyle.BorderRight = BorderStyle.Thin;
				_tableRowHeaderLeftContentStyle.BorderTop = BorderStyle.Thin;
				_tableRowHeaderLeftContentStyle.BorderBottom = BorderStyle.Thin;
				_tableRowHeaderLeftContentStyle.TopBorderColor = HSSFColor.Grey25Percent.Index;
				_tableRowHeaderLeftContentStyle.LeftBorderColor = HSSFColor.Grey25Percent.Index;
				_tableRowHeaderLeftContentStyle.BottomBorderColor = HSSFColor.Grey25Percent.Index;
				_tableRowHeaderLeftContentStyle.RightBorderColor = HSSFColor.Grey25Percent.Index;
				_tableRowHeaderLeftContentStyle.IsLocked = true;

				_tableRowHeaderRightContentStyle = hssfworkbook.CreateCellStyle();
				_tableRowHeaderRightContentStyle.Alignment = HorizontalAlignment.Center;
				_tableRowHeaderRightContentStyle.VerticalAlignment = VerticalAlignment.Center;
				_tableRowHeaderRightContentStyle.SetFont(_tableLeftRightHeaderFont);
				_tableRowHeaderRightContentStyle.WrapText = true;
				_tableRowHeaderRightContentStyle.FillForegroundColor = HSSFColor.LightOrange.Index;
				_tableRowHeaderRightContentStyle.FillPattern = FillPattern.FineDots;
				_tableRowHeaderRightContentStyle.FillBackgroundColor = HSSFColor.LightOrange.Index;
				_tableRowHeaderRightContentStyle.BorderLeft = BorderStyle.Thin;
				_tableRowHeaderRightContentStyle.BorderRight = BorderStyle.Thin;
				_tableRowHeaderRightContentStyle.BorderTop = BorderStyle.Thin;
				_tableRowHeaderRightContentStyle.BorderBottom = BorderStyle.Thin;
				_tableRowHeaderRightContentStyle.TopBorderColor = HSSFColor.Grey25Percent.Index;
				_tableRowHeaderRightContentStyle.LeftBorderColor = HSSFColor.Grey25Percent.Index;
				_tableRowHeaderRightContentStyle.BottomBorderColor = HSSFColor.Grey25Percent.Index;
				_tableRowHeaderRightContentStyle.RightBorderColor = HSSFColor.Grey25Percent.Index;
				_tableRowHeaderRightContentStyle.IsLocked = true;

				_noWrapTextStyleInner = hssfworkbook.CreateCellStyle();
				_noWrapTextStyleInner.VerticalAlignment = VerticalAlignment.Center;
				_noWrapTextStyleInner.VerticalAlignment = VerticalAlignment.Center;
				_noWrapTextStyleInner.SetFont(_normalFontInner);
				_noWrapTextStyleInner.WrapText = false;
				_noWrapTextStyleInner.IsLocked = true;
			}
			#endregion
			/*2014-7-20添加在一起写：添加最大规模的图到Excel*/
			/*2014-11-11,之前将回答完成之后截图的模型图写成位图到images目录下，此处将模型图写到excel参数命令行中，
			 * 然后在此处读取，并写入excel中。
			 * */
			if (_isSurveyWithModelDiagram && images != null && images.Count > 0)
			{
				// The cursor moves past the row that will hold the picture titles. Row rows - 1
				// receives the titles, and the pictures are anchored at rows, directly below.
				rows++;
				row = sheet.CreateRow(rows - 1);
				// 起始列里边单个方法调用传递的是后台代码的类型列，场景列，层级序号		
				column = 3;

				//定义所插入图片到excelY列方向最大单元格数目，用于增加EndRow值
				int maxRowCountOfAPicture = 0;
				int sequence = 0;
				foreach (ImageNameAndFilepathname imageNameAndPathname in images)
				{
					// Each image file is read completely into memory and added to the workbook as
					// JPEG. The returned index is what the picture shape refers to.
					byte[] bytes = File.ReadAllBytes(imageNameAndPathname.FilePathname);
					//在文件末尾位置新增一张图片，并返回新增图片位置的索引
					int pictureIdx = hssfworkbook.AddPicture(bytes, PictureType.JPEG);
					//创建一个顶级容器patriach
					IDrawing patriarch = sheet.CreateDrawingPatriarch();
					//创建一个锚点(描述一张图片应该放到那里)
					HSSFClientAnchor anhor = new HSSFClientAnchor(0, 0, 0, 0, column, rows, column, rows);
					//创建图片
					IPicture p = patriarch.CreatePicture(anhor, pictureIdx);
					/*自动调整图像的宽度和高度Resize, 指定要调整的层叠系数(Cascade factor)；默认值为1.0，不改变图像的大小,临时确定为1，
					 * 的确是原来的大小，如果要扩大缩小请另行声明成其它数值
					 这样做导致的结果是：第二幅后开始在excel行列方向上是往后推的，交叉了。
					 */
					IClientAnchor anhorOld = p.GetPreferredSize();
					p.Resize();

					// Width in columns, both ends included. A picture running from column 3 to
					// column 9 takes 7 columns, so its title is merged over columns 3 to 9 of the
					// title row.
					int columnCountOfAPiture = anhorOld.Col2 - anhorOld.Col1 + 1;
					MergeCells(sheet, rows - 1, column, rows - 1, column + columnCountOfAPiture - 1);
					// In vertical layout each picture needs its own title row, because rows moves
					// after every picture. In horizontal layout all titles share the one row
					// created before the loop.
					if (_isSurveyModelDiagramVertical)
					{
						row = sheet.CreateRow(rows - 1);
					}
					cell = row.CreateCell(column);
					cell.CellStyle = subSubSubTitleStyle;

					string picTitle = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelModelDiagram].ToString();
					// For Type2 every picture gets the generic diagram title. For other types the
					// first picture shows just its Name, and later ones show the title,
					// Const.Colon and the Name.
					if (_model.ModelType != ProjectType.Type2)
					{
						if (sequence > 0)
						{
							cell.SetCellValue(picTitle + Const.Colon + imageNameAndPathname.Name);
						}
						else
						{
							cell.SetCellValue(imageNameAndPathname.Name);
						}
					}
					else
					{
						cell.SetCellValue(picTitle);
					}
					sequence++;

					// Height in rows, both ends included. It decides where the cursor goes next.
					int rowCountOfAPitrue = anhorOld.Row2 - anhorOld.Row1 + 1;
					if (_isSurveyModelDiagramVertical)
					{
						//图片的纵向展开
						column = 3;
						// Vertically, a picture anchored at row 20 that is 10 rows tall covers
						// rows 20 to 29. rows becomes 31, so the next title lands in row 30 and
						// the next picture at row 31.
						rows += rowCountOfAPitrue + 1;
					}
					else
					{
						//图片的横向展开
						column += columnCountOfAPiture;
						if (rowCountOfAPitrue > maxRowCountOfAPicture)
						{
							maxRowCountOfAPicture = rowCountOfAPitrue;
						}
					}
				}
				if (!_isSurveyModelDiagramVertical)
				{
					// After a horizontal strip, the cursor moves below the tallest picture, so the
					// next content does not overlap any picture.
					rows += maxRowCountOfAPicture;
				}
			}

			// column must return to 3 because horizontal picture layout moved it right. Every
			// block below merges from the first visible column.
			column = 3;

			MergeCells(sheet, rows, column, rows, column + rowcount2);

			// The note header row joins a resource prefix with exportParas.TitleNote in the
			// subtitle style.
			string noteHeaderStr = Application.Current.Resources[AppResourceStringHeader.ExcelNote].ToString();
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column); cell.CellStyle = subTitleStyle;
			cell.SetCellValue(noteHeaderStr + exportParas.TitleNote);
			rows++;

			string noteContentStr = "";
			// Only when the current culture name, upper-cased, equals the simplified or
			// traditional Chinese culture constant does the note get a fixed resource prefix. For
			// any other culture the prefix is empty. This check uses CurrentCulture, not
			// CurrentUICulture.
			if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals(
						 AppResourceStringHeader.SimplifiedChineseCultureName) ||
				System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToUpper().Equals(
						 AppResourceStringHeader.TraditionalChineseCultureName))
			{
				noteContentStr = AppHelper.AppResourceString(AppResourceStringHeader.AppResourceExcelInfo024);
			}
			else
			{
				noteContentStr = "";
			}

			MergeCells(sheet, rows, column, rows, column + rowcount2);
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			cell.CellStyle = contentStyle;
			cell.SetCellValue(noteContentStr + exportParas.Note);
			row.HeightInPoints = GetExcelCellAutoHeight(cell.ToString(), autoHeightTextLength);
			rows++;
			//-----------------------------------------

			noteContentStr = "";
			// A second note row carries exportParas.NoteXls2 with no prefix and is sized from its
			// text like the first.
			MergeCells(sheet, rows, column, rows, column + rowcount2);
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			cell.CellStyle = contentStyle;
			cell.SetCellValue(noteContentStr + exportParas.NoteXls2);
			row.HeightInPoints = GetExcelCellAutoHeight(cell.ToString(), autoHeightTextLength);
			rows++;

			/******在Excel中插入表格        首先初始化表格****/
			//HeaderStr
			string titleText = Application.Current.Resources[AppResourceStringHeader.FceSurveyExcelIncludeTable1stColTitle].ToString();
			//INITSCORE
			string initScoreStr = Application.Current.Resources[AppResourceStringHeader.ScoreHeader].ToString();
			//名称
			string commentStr1 = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelCommentHeader].ToString();
			string utilityStr = Application.Current.Resources[AppResourceStringHeader.FceSurveyExcelIncludeTable1stColTitleUt].ToString();
			string comment1 = Const.SurveyExampleLineUpperElementId;
			string comment2 = null;
			string exampleNameStr = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelExampleNameHeader].ToString();
			string str2 = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelStoredValueHeader].ToString();
			// The example table gets a single RelativeInfo row. Its two ids are both the example
			// upper element id constant, and its texts are the example name and stored value
			// headers from resources.
			RelativeInfo ri = new
				RelativeInfo(Const.SurveyExampleLineUpperElementId, Const.SurveyExampleLineUpperElementId, exampleNameStr, str2);
			List<RelativeInfo> ris = new List<RelativeInfo>();
			ris.Add(ri);
			int temp;

			// InsertXlsTable is given the current cursor and returns how many rows it filled.
			// Adding that return value moves the cursor past the table.
			temp = InsertXlsTable(false, hssfworkbook, sheet, rows, column, rowcount2,
			titleText, initScoreStr, commentStr1, utilityStr, comment1, null, comment2, ris, autoHeightTextLength,
			autoHeightOfRelativeRow);

			rows += temp;

			MergeCells(sheet, rows, column, rows, column + rowcount2);
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			cell.CellStyle = valueStyle1;
			string helpTextStr = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelHelpText].ToString();
			string helpLinkStr = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelHelpLink].ToString();
			cell.SetCellValue(helpTextStr + " " + helpLinkStr);
			// The help row attaches a URL-type hyperlink to its cell, so clicking anywhere in the
			// merged help text opens that address.
			HSSFHyperlink helpLink = new HSSFHyperlink(HyperlinkType.Url);
			helpLink.Address = "https://help.example/";
			cell.Hyperlink = helpLink;
			row.HeightInPoints = GetExcelCellAutoHeight(cell.ToString(), autoHeightTextLength);
			rows++;

			// This row is merged but given no cells, which leaves a blank spacer before the
			// content title row.
			MergeCells(sheet, rows, column, rows, column + rowcount2);
			rows++;

			MergeCells(sheet, rows, column, rows, column + rowcount2);
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(column);
			cell.CellStyle = subTitleStyle;
			string titleContentStr = Application.Current.Resources[AppResourceStringHeader.AhpSurveyExcelTitleContent].ToString();
			cell.SetCellValue(titleContentStr + exportParas.TitleContent);
			rows++;

			/****************结束初始化表格*********************************/
			/*(变量begin区)*/
			List<MatrixInfo4Survey> mis = new List<MatrixInfo4Survey>();


			// Type1, Type3 and Type4 start with the control matrices. Type3 and Type4 then add
			// network cluster matrices and then network node matrices. Every other type, Type2
			// included, goes to the else branch and gets only the two network groups.
			if (_model.ModelType == ProjectType.Type1 || _model.ModelType == ProjectType.Type3 || _model.ModelType == ProjectType.Type4)
			{
				List<MatrixInfo4Survey> misControlClsTmp = new List<MatrixInfo4Survey>();
				foreach (JudgementMatrix tempJudMatrix in _model.JudgementMatricesData.ControlMatrices)
				{
					// If building an entry throws, for example when the upper element cannot be
					// found, that matrix is left out and the loop goes on.
					try
					{
						// Only matrices with more than one lower element are listed, since a
						// single element has nothing to be compared with.
						if (tempJudMatrix.LowerElementsId.Count > 1)
						{
							int sortUpper;
							// The goal is not looked up in the model data; it always gets sort
							// index 0.
							if (tempJudMatrix.UpperElementId.Equals(NetworkElement.Goal.Id))
							{
								sortUpper = 0;
							}
							else
							{
								sortUpper = _model.AnpModelData.GetElementById(tempJudMatrix.UpperElementId).SortIndex;
							}
							MatrixInfo4Survey tempJudMatrixInf = new MatrixInfo4Survey
								(tempJudMatrix.UpperElementId, sortUpper,
							null, tempJudMatrix.OwnerClusterId, tempJudMatrix.LowerElementsId, tempJudMatrix.Uuid, null, null);
							misControlClsTmp.Add(tempJudMatrixInf);
						}
					}
					catch (Exception ex)
					{ }
				}
				// Each group is sorted by MatrixInfo4Survey's default ordering before being
				// appended, so sorting never mixes groups: control entries stay ahead of network
				// cluster entries, which stay ahead of node entries.
				misControlClsTmp.Sort();
				foreach (MatrixInfo4Survey mis4os in misControlClsTmp)
				{
					mis.Add(mis4os);
				}

				List<MatrixInfo4Survey> misNetworkClsTmp = new List<MatrixInfo4Survey>();
				List<MatrixInfo4Survey> misNetworkNodeTmp = new List<MatrixInfo4Survey>();
				if (_model.ModelType != ProjectType.Type1)
				{
					foreach (JudgementMatricesOfANetwork jmsOfN in _model.JudgementMatricesData.NetworkClusterMatrices)
					{
						foreach (JudgementMatrix tempJudMatrix in jmsOfN.Matrices)
						{
							try
							{
								if (tempJudMatrix.LowerElementsId.Count > 1)
								{
									int sortUpper = _model.AnpModelData.GetElementById(tempJudMatrix.UpperElementId).SortIndex;
									MatrixInfo4Survey tempJudMatrixInf = new MatrixInfo4Survey
										(tempJudMatrix.UpperElementId, sortUpper, null, tempJudMatrix.OwnerClusterId,
										 tempJudMatrix.LowerElementsId, tempJudMatrix.Uuid, null, null);
									misNetworkClsTmp.Add(tempJudMatrixInf);
								}
							}
							catch (Exception ex)
							{ }
						}
					}

					misNetworkClsTmp.Sort();
					foreach (MatrixInfo4Survey mis4os in misNetworkClsTmp)
					{
						mis.Add(mis4os);
					}

					foreach (JudgementMatricesOfANetwork jmsOfN in _model.JudgementMatricesData.NetworkNodeMatrices)
					{
						foreach (JudgementMatrix tempJudMatrix in jmsOfN.Matrices)
						{
							try
							{
								if (tempJudMatrix.LowerElementsId.Count > 1)
								{
									int sortUpper = _model.AnpModelData.GetElementById(tempJudMatrix.UpperElementId).SortIndex;
									// Only node matrices pass the value from GetClusterIdOfElement
									// for their upper element as the third argument; cluster and
									// control entries pass null there.
									string networkName = GetClusterIdOfElement(tempJudMatrix.UpperElementId);
									MatrixInfo4Survey tempJudMatrixInf = new MatrixInfo4Survey
										(tempJudMatrix.UpperElementId, sortUpper, networkName, tempJudMatrix.OwnerClusterId,
										 tempJudMatrix.LowerElementsId, tempJudMatrix.Uuid, null, null);
									misNetworkNodeTmp.Add(tempJudMatrixInf);
								}
							}
							catch (Exception ex)
							{ }
						}
					}

					misNetworkNodeTmp.Sort();
					foreach (MatrixInfo4Survey mis4os in misNetworkNodeTmp)
					{
						mis.Add(mis4os);
					}
				}
			}
			else
			{
				// This branch builds the same two network groups as the one above, in the same
				// order, with no control group ahead of them.
				List<MatrixInfo4Survey> misNetworkClsTmp = new List<MatrixInfo4Survey>();
				List<MatrixInfo4Survey> misNetworkNodeTmp = new List<MatrixInfo4Survey>();

				foreach (JudgementMatricesOfANetwork jmsOfN in _model.JudgementMatricesData.NetworkClusterMatrices)
				{
					foreach (JudgementMatrix tempJudMatrix in jmsOfN.Matrices)
					{
						try
						{
							if (tempJudMatrix.LowerElementsId.Count > 1)
							{
								int sortUpper = _model.AnpModelData.GetElementById(tempJudMatrix.UpperElementId).SortIndex;
								MatrixInfo4Survey tempJudMatrixInf = new MatrixInfo4Survey
									(tempJudMatrix.UpperElementId, sortUpper, null, tempJudMatrix.OwnerClusterId,
									 tempJudMatrix.LowerElementsId, tempJudMatrix.Uuid, null, null);
								misNetworkClsTmp.Add(tempJudMatrixInf);
							}
						}
						catch (Exception ex)
						{ }
					}
				}

				misNetworkClsTmp.Sort();
				foreach (MatrixInfo4Survey mis4os in misNetworkClsTmp)
				{
					mis.Add(mis4os);
				}

				foreach (JudgementMatricesOfANetwork jmsOfN in _model.JudgementMatricesData.NetworkNodeMatrices)
				{
					foreach (JudgementMatrix tempJudMatrix in jmsOfN.Matrices)
					{
						try
						{
							if (tempJudMatrix.LowerElementsId.Count > 1)
							{
								int sortUpper = _model.AnpModelData.GetElementById(tempJudMatrix.UpperElementId).SortIndex;
								string networkName = GetClusterIdOfElement(tempJudMatrix.UpperElementId);
								MatrixInfo4Survey tempJudMatrixInf = new MatrixInfo4Survey
									(tempJudMatrix.UpperElementId, sortUpper, networkName, tempJudMatrix.OwnerClusterId,
									 tempJudMatrix.LowerElementsId, tempJudMatrix.Uuid, null, null);
								misNetworkNodeTmp.Add(tempJudMatrixInf);
							}
						}
						catch (Exception ex)
						{ }
					}
				}

				misNetworkNodeTmp.Sort();
				foreach (MatrixInfo4Survey mis4os in misNetworkNodeTmp)
				{
					mis.Add(mis4os);
				}
			}
			/*(变量区结束!!!!!)*/
			/*(遍历miss，每一次开一个新片段)*/

			foreach (MatrixInfo4Survey misGetXlsTmp in mis)
			{
				bool flagCriticalMatrix = false;
				// A matrix is critical when its trimmed Uuid equals any trimmed id in jmIds. With
				// a null jmIds no matrix is critical.
				if (jmIds != null)
				{
					foreach (string id in jmIds)
					{
						if (misGetXlsTmp.Uuid.Trim().Equals(id.Trim()))
						{
							flagCriticalMatrix = true;
							break;
						}
					}
				}
				// AddXlsContentOfShapeID writes the section at the cursor and returns the number
				// of rows it used, which moves the cursor past it.
				temp = AddXlsContentOfShapeID(misGetXlsTmp, flagCriticalMatrix, hssfworkbook, sheet, rows, column,
						  rowcount2, autoHeightTextLength, isCommentReadonly, autoHeightOfRelativeRow);
				rows += temp;

				//2014-7-26，非重要位置留空一格
				if (!flagCriticalMatrix)
				{
					MergeCells(sheet, rows, column, rows, column + rowcount2);
					rows++;
					MergeCells(sheet, rows, column, rows, column + rowcount2);
					rows++;
				}
			}
			MergeCells(sheet, rows, column, rows, column + rowcount2);
			rows++;

			// The last row holds the end marker in hidden column 0 and exportParas.Thanks in the
			// visible area.
			MergeCells(sheet, rows, column, rows, column + rowcount2);
			row = sheet.CreateRow(rows);
			cell = row.CreateCell(0); cell.CellStyle = plainStyle;
			cell.SetCellValue(AhpSurveyExcelHiddenRowIdentityString.End);
			cell = row.CreateCell(column); cell.SetCellValue(exportParas.Thanks);
			cell.CellStyle = subTitleStyle;
			rows++;
			try
			{
				//excel文件完成后写入到文件名中，保存
				FileStream file2 = new FileStream(xlsFileName, FileMode.Create);
				hssfworkbook.Write(file2);
				file2.Close();

				// The flag turns true only after both Write and Close succeed. Any exception in
				// between leaves it false.
				_surveyWriteDataSuccessed = true;
			}
			catch(Exception ex)
			{
                string hintTitle = Application.Current.Resources[AppResourceStringHeader.RemindersCanvassingFilling].ToString();
                string hintStr = Application.Current.Resources[AppResourceStringHeader.SurveyData30].ToString();
                string boxCaption = Application.Current.Resources[AppResourceStringHeader.AppResource102].ToString();
                // A save failure is reported in a message box built from resource texts with the
                // hand icon, and nothing is rethrown to the caller.
                MessageBox.Show(hintTitle + Const.FullComma + hintStr, boxCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
                _surveyWriteDataSuccessed = false;
            }
			finally
			{
				// The font fields are cleared whether or not the save worked. That makes the null
				// checks above rebuild the fonts and their styles for the next workbook. The style
				// fields are not cleared here, but they are recreated whenever the fonts are.
				_tableTitleFont = null;
				_tableHeaderFont = null;
				_tableLeftRightHeaderFont = null;
				_normalFontInner = null;
				_scalel1Font = null;
				_scalel2Font = null;
				_scalel3Font = null;
				_scalel4Font = null;
				_scalel5Font = null;
				_scalel6Font = null;
				_scalel7Font = null;
				_scalel8Font = null;
				_scalel9Font = null;

				_titleFont = null;
				_subTitleFont = null;
				_subSubTitleFont = null;
				_normalFont = null;
				_subSubSubTitleFont = null;
			}
		}
	}
}
