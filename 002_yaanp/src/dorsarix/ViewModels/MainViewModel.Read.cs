/*
 * Loads one fuzzy-evaluation project from the last sheet of an Excel workbook into an FCEModel,
 * reading a fixed layout cell by cell with NPOI. A version tag in the first row chooses one of two
 * layouts. Both layouts read a rule text, a weight string, a matrix string, a level list and a
 * flag from consecutive rows. They then fill the model's weights, middle layers and matrices and
 * walk the rater rows until a cell reads "END". The row cursor iRowIndex moves forward after each
 * read, so the order of the reads has to follow the sheet layout. Every exit sets all three out
 * parameters, and every failure returns null with a message in errorMsg.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using FuzzyComprehensiveEvaluation;
using FuzzyComprehensiveEvaluation.Model;
using Common.Utilities;

namespace yaanp.ViewModels
{
	public partial class MainViewModel
	{

		/// <summary>
		/// 从制定的文件中得到正确形式的结构化数据
		/// </summary>
		private FCEModel GetFceInfoFromExcel(string filename, out string errorMsg, out bool withoutAhp, out bool isFceFormatV1)
		{
			// These are declared outside the try so that the catch and the final return can report
			// whatever was decided before a failure.
			bool isV1 = false;
			bool isWithoutAhp = false;
			FCEModel fceModel = null;

			// These are zero-based sheet positions. rowIndexOfFceProject is used as a column
			// index, column 2, for every header value.
			int rowIndexOfFceProject = 2;
			int colIndexOfRuleInWord = 2;
			int colIndexToStartInExcel = 2;
			int rowIndexOfTestee = 11;
			int colIndexOfExaminers = 1;
			int irIndex = 6;
			int infoIndex = 3;
			int adressIndex = 4;
			int ctIndex = 3;
			int fIndex = 11;
			int examinerIndex = 1;

			// Any name where ".xls" appears after the first character passes, so ".xlsx" passes
			// too. A name without it returns null before any file is opened.
			if (filename.IndexOf(".xls") <= 0)
			{
				errorMsg = "文件无法访问，请检查用户权限。";
				withoutAhp = isWithoutAhp;
				isFceFormatV1 = false;
				return null;
			}
			// fs is declared outside the try so that finally can close it even when
			// WorkbookFactory.Create or a later read throws.
			FileStream fs = null;
			try
			{
				fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
				IWorkbook wk = WorkbookFactory.Create(fs);

				if (wk.NumberOfSheets < 1)
				{
					errorMsg = "文件中没有任何工作簿，请检查文件。";
					withoutAhp = isWithoutAhp;
					isFceFormatV1 = false;
					return null;
				}

				// Only the last sheet is read, and any earlier sheets are ignored.
				ISheet sheet = wk.GetSheetAt(wk.NumberOfSheets - 1);
				if (sheet == null)
				{
					errorMsg = "文件中没有数据，请检查文件。";
					withoutAhp = isWithoutAhp;
					isFceFormatV1 = false;
					return null;
				}

				IRow row;
				ICell cell;
				// Each block reads row iRowIndex and then increments it. If a row or cell is
				// missing, GetRow or GetCell gives null, the next member access throws, and the
				// outer catch turns that into a read-failure message.
				int iRowIndex = 0; //文件中的实际行索引
				row = (IRow)sheet.GetRow(iRowIndex);
				iRowIndex++;
				// Row 0, column 2 holds the version tag that picks the layout.
				cell = (ICell)row.GetCell(rowIndexOfFceProject);
				string fceVersion = cell.ToString();
				// Only these exact tags (each layout's own tag or the program's survey header) are accepted,
				// after trimming. Any other text ends the load before the layout-specific rows are touched.
				if (fceVersion.Trim() == "GALSAVAN_FCE_V1_V1.3.0.0" || fceVersion.Trim() == Const.FceSurveyHeaderV1)
				{
					isV1 = true;
				}
				else if (fceVersion.Trim() == "GALSAVAN_FCE_PROJECT_V1.3.1.1" || fceVersion.Trim() == Const.FceSurveyHeaderV2)
				{
					isV1 = false;
				}
				else
				{
					errorMsg = "文件格式不正确，请确认文件是否来自模糊综合评判系统。";
					withoutAhp = isWithoutAhp;
					isFceFormatV1 = isV1;
					return null;
				}

				if (isV1)
				{
					row = (IRow)sheet.GetRow(iRowIndex);
					iRowIndex++;
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					string fceProjectName = cell.ToString();
					StringBuilder sb = new StringBuilder();

					//读取需求
					row = (IRow)sheet.GetRow(iRowIndex);
					// The rule text can span several cells of one row, starting at column 2. The
					// loop stops at a missing cell, where ToString on null throws and is caught,
					// or at an empty cell. For example, cells "A", "B", "" give "AB".
					for (int i = 0; ; i++)
					{
						cell = (ICell)row.GetCell(colIndexOfRuleInWord + i);
						string ruleItem;
						try
						{
							ruleItem = cell.ToString();
						}
						catch
						{
							break;
						}
						if (ruleItem.Length <= 0)
						{
							break;
						}

						sb.Append(ruleItem);
					}
					string ruleStr = sb.ToString();
					// In this layout, a blank rule text is what marks a project without AHP
					// matrices.
					if (ruleStr.Trim().Length <= 0)
					{
						isWithoutAhp = true;
					}
					else
					{
						isWithoutAhp = false;
					}
					// The rule row was read without advancing the cursor, so this step moves past
					// it.
					iRowIndex++;

					//读取权值
					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					string weightString = cell.ToString();
					iRowIndex++;

					// The counts of the parsed top-level weight vectors and middle weights size
					// the FCEModel below.
					AHPWeights ahpWeights = AHPWeights.ReadFromString(weightString);
					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					string matricString = cell.ToString();
					AhpMatricesResult ahpMatrices = null;
					// The matrix string is always read but only parsed for AHP projects. Otherwise
					// ahpMatrices stays null, and the AddMatrix loop is guarded by the same flag.
					if (!isWithoutAhp)
					{
						ahpMatrices = AhpMatricesResult.ReadFromString(matricString);
					}
					iRowIndex++;

					//读取评判等级数据
					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					string strLevels = cell.ToString();
					List<string> levels = GetLevelsFromText(strLevels);
					iRowIndex++;

					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					// Text that Convert.ToBoolean cannot parse as true or false throws, and the
					// load ends through the outer catch.
					bool isThreeLevel = Convert.ToBoolean(cell.ToString());
					iRowIndex++;

					//创建模糊评判类实例
					fceModel = new FCEModel(ahpWeights.WeightVectors.Length,
						ahpWeights.MiddleWeights.Length,
						levels.Count,
						1,
						weightString,
						matricString);
					fceModel.ModelType = fceProjectName;
					fceModel.ProjectName = ruleStr;
					// Two levels get values 1 and 0. Any other count gets values that fall from
					// the count down to 1. For example, levels A, B, C, D get ids 1 to 4 and
					// values 4, 3, 2, 1.
					if (levels.Count == 2)
					{
						fceModel.AddLevelValue(1, levels[0], 1);
						fceModel.AddLevelValue(2, levels[1], 0);
					}
					else
					{
						for (int i = 0; i < levels.Count; i++)
						{
							fceModel.AddLevelValue(i + 1, levels[i], levels.Count - i);
						}
					}

					//填写权初始值
					fceModel.InitWeightVectors(ahpWeights.ItemNames);
					foreach (WeightVector wVector in ahpWeights.WeightVectors)
					{
						fceModel.SetWeight(wVector.ID,
							wVector.Text,
							wVector.Value);
					}

					//初始化事件比对等级
					for (int i = 0; i < ahpWeights.MiddleWeights.Length; i++)
					{
						fceModel.AddMiddleLay(i);
					}

					//初始化层次分析法计算结果
					for (int i0 = 0; i0 < ahpWeights.MiddleWeights.Length; i0++)
					{
						for (int i1 = 0; i1 < ahpWeights.MiddleWeights[i0].WeightVectors.Length; i1++)
						{
							fceModel.AddWeightVectorToMiddleLay(i0,
								ahpWeights.MiddleWeights[i0].WeightVectors[i1].ID,
								ahpWeights.MiddleWeights[i0].WeightVectors[i1].Text,
								ahpWeights.MiddleWeights[i0].WeightVectors[i1].Value);
						}
					}
					if (!isWithoutAhp)
					{
						foreach (AhpMatrixResult oneAhpMatrix in ahpMatrices.Matrices)
						{
							fceModel.AddMatrix(oneAhpMatrix);
						}
					}

					//获取评议人数量
					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(colIndexToStartInExcel);
					string examinerNumberStr = cell.ToString();
					fceModel.ExaminerNumber = examinerNumberStr.Trim();
					iRowIndex++;
					iRowIndex++;

					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfTestee);
					cell.ToString();
					iRowIndex++;

					//读取被评测对象基本信息
					row = (IRow)sheet.GetRow(iRowIndex);
					ICell cellScreenee_Number = (ICell)row.GetCell(adressIndex);
					string sceeneeNumber;
					if (cellScreenee_Number == null)
					{
						sceeneeNumber = "";
					}
					else
					{
						sceeneeNumber = cellScreenee_Number.ToString();
					}
					ICell cellScreenee_Information = (ICell)row.GetCell(irIndex);
					string sceeneeInformation;
					if (cellScreenee_Information == null)
					{
						sceeneeInformation = "";
					}
					else
					{
						sceeneeInformation = cellScreenee_Information.ToString();
					}
					iRowIndex++;

					string sceeneeAddress = "";
					// Only layouts without three levels have an address row. In three-level files
					// the cursor does not move here, and the testee name leaves out the address.
					if (!isThreeLevel)
					{
						row = (IRow)sheet.GetRow(iRowIndex);
						ICell cellScreenee_Address = (ICell)row.GetCell(ctIndex);
						if (cellScreenee_Address == null)
						{
							sceeneeAddress = "";
						}
						else
						{
							sceeneeAddress = cellScreenee_Address.ToString();
						}
						iRowIndex++;
					}

					//跳空行
					int iMovePoint = iRowIndex;
					row = (IRow)sheet.GetRow(iMovePoint);
					ICell cellMove = (ICell)row.GetCell(colIndexOfExaminers);
					if (cellMove == null)
					{
						iRowIndex = iMovePoint + 1;
					}
					else
					{
						if (cellMove.ToString() == "评分人")
						{
							cell = (ICell)row.GetCell(colIndexToStartInExcel);
							cell.ToString();
							iRowIndex = iMovePoint + 2;
						}
						else
						{
							iRowIndex = iMovePoint + 1;
						}
					}

					// This blocks the calling thread for 50 ms before the ratings are read.
					System.Threading.Thread.Sleep(50);

					//构建被评测对象
					Testee testee;
					// The testee is named by the trimmed examiner number, with a space and the
					// address added when the address row exists.
					if (isThreeLevel)
					{
						testee = new Testee(Guid.NewGuid().ToString(),
							examinerNumberStr.Trim(),
							3);
					}
					else
					{
						testee = new Testee(Guid.NewGuid().ToString(),
							string.Concat(examinerNumberStr.Trim(), " ", sceeneeAddress.Trim()),
							3);
					}

					//遍历所有评分人节点
					ExaminerScore examinerItem = new ExaminerScore(Guid.NewGuid().ToString(), string.Concat(sceeneeNumber, "-", sceeneeInformation), fceModel.LevelValues.Length, 6);
					bool breakFlag = false;
					// The loop stops only when column 1 reads exactly "END". A sheet without that
					// marker runs on until a missing row throws into the outer catch.
					while (!breakFlag)
					{
						row = (IRow)sheet.GetRow(iRowIndex);
						cell = (ICell)row.GetCell(examinerIndex);
						string examiner = cell.ToString();
						if (examiner == "END")
						{
							breakFlag = true;
							break;
						}

						cell = (ICell)row.GetCell(infoIndex);
						cell.ToString();
						cell = (ICell)row.GetCell(fIndex);
						string examinerLevel;
						if (cell == null)
						{
							examinerLevel = "";
						}
						else
						{
							examinerLevel = cell.ToString();
						}
						// This layout turns the grade text into a number with
						// GetLevelNumberByString against the level list, and keys the score by the
						// rater name.
						examinerItem.AddScore(examiner, GetLevelNumberByString(levels, examinerLevel), null, false, 0d);

						iRowIndex++;
					}

					testee.AddExaminerScore(examinerItem);
					fceModel.AddTestee(testee);
				}
				else
				{
					row = (IRow)sheet.GetRow(iRowIndex);
					iRowIndex++;
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					string fceProjectName = cell.ToString();
					StringBuilder sb = new StringBuilder();

					//读取需求
					row = (IRow)sheet.GetRow(iRowIndex);
					for (int i = 0; ; i++)
					{
						cell = (ICell)row.GetCell(colIndexOfRuleInWord + i);
						string ruleItem;
						try
						{
							ruleItem = cell.ToString();
						}
						catch
						{
							break;
						}
						if (ruleItem.Length <= 0)
						{
							break;
						}

						sb.Append(ruleItem);
					}
					string ruleStr = sb.ToString();
					// This layout sets the no-AHP flag from the project-name cell equalling
					// "WITHOUTAHP" in any case, not from the rule text.
					if (fceProjectName.Trim().ToUpper() == "WITHOUTAHP")
					{
						isWithoutAhp = true;
					}
					else
					{
						isWithoutAhp = false;
					}
					iRowIndex++;

					//读取权值
					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					string weightString = cell.ToString();
					iRowIndex++;

					AHPWeights ahpWeights = AHPWeights.ReadFromString(weightString);
					// Every '-' becomes '_' in the item names, in the top and middle vector texts,
					// and below in the matrix upper and lower ids. This keeps the ids the same
					// across weights and matrices.
					ahpWeights.ItemNames = ahpWeights.ItemNames.Replace("-", "_");
					for (int i = 0; i < ahpWeights.WeightVectors.Length; i++)
					{
						ahpWeights.WeightVectors[i].Text = ahpWeights.WeightVectors[i].Text.Replace("-", "_");
					}
					for (int i0 = 0; i0 < ahpWeights.MiddleWeights.Length; i0++)
					{
						for (int i1 = 0; i1 < ahpWeights.MiddleWeights[i0].WeightVectors.Length; i1++)
						{
							ahpWeights.MiddleWeights[i0].WeightVectors[i1].Text = ahpWeights.MiddleWeights[i0].WeightVectors[i1].Text.Replace("-", "_");
						}
					}

					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					string matricString = cell.ToString();
					AhpMatricesResult ahpMatrices = null;
					if (!isWithoutAhp)
					{
						ahpMatrices = AhpMatricesResult.ReadFromString(matricString);
						if (ahpMatrices != null)
						{
							for (int i = 0; i < ahpMatrices.Matrices.Length; i++)
							{
								ahpMatrices.Matrices[i].UpperId = ahpMatrices.Matrices[i].UpperId.Replace("-", "_");
								string[] rowNames = new string[ahpMatrices.Matrices[i].LowerIds.Length];
								for (int j = 0; j < ahpMatrices.Matrices[i].LowerIds.Length; j++)
								{
									rowNames[j] = ahpMatrices.Matrices[i].LowerIds[j].Replace("-", "_");
								}
								ahpMatrices.Matrices[i].LowerIds = rowNames;
							}
						}
					}
					iRowIndex++;

					//读取评判等级数据
					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					string strLevels = cell.ToString();
					List<EvalLevelTypes> levels;
					try
					{
						// A parse failure in the level text is returned with its own message, not
						// wrapped in the generic read-failure text.
						levels = Common.Utilities.TextUtilities.GetLevelsFromTextV2(strLevels);
					}
					catch (Exception exp)
					{
						errorMsg = exp.Message;
						withoutAhp = isWithoutAhp;
						isFceFormatV1 = isV1;
						return null;
					}

					// The ExaminerScore is sized by the largest level count of the types, not by how many
					// level types there are. For example, types with 3 and 5 levels give a size of 5.
					int maxLevelCount = 0;
					foreach (var level in levels)
					{
						if (level.Levles.Count > maxLevelCount)
						{
							maxLevelCount = level.Levles.Count;
						}
					}
					iRowIndex++;

					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfFceProject);
					// The flag row's value is discarded, but text that is not a boolean still ends
					// the load through the outer catch.
					Convert.ToBoolean(cell.ToString());
					iRowIndex++;

					//创建模糊评判类实例
					fceModel = new FCEModel(ahpWeights.WeightVectors.Length,
						ahpWeights.MiddleWeights.Length,
						levels.Count,
						1,
						weightString,
						matricString);
					fceModel.ModelType = fceProjectName;
					fceModel.ProjectName = ruleStr;
					// LevelTypes keeps every parsed level type. The rater grades below are mapped
					// through the model rather than through a local list.
					fceModel.LevelTypes = levels;
					// The weights' goal is the upper id of the goal's matrix, so it takes the same '_' for '-'.
					fceModel.GoalId = ahpWeights.GoalId?.Replace("-", "_");

					//填写权初始值
					fceModel.InitWeightVectors(ahpWeights.ItemNames);
					foreach (WeightVector wVector in ahpWeights.WeightVectors)
					{
						// For AHP projects the '-' to '_' replacement runs again before each
						// weight is stored.
						if (!isWithoutAhp)
						{
							wVector.Text = wVector.Text.Replace("-", "_");
						}
						fceModel.SetWeight(wVector.ID,
							wVector.Text,
							wVector.Value);
					}

					//初始化事件比对等级
					for (int i = 0; i < ahpWeights.MiddleWeights.Length; i++)
					{
						fceModel.AddMiddleLay(i);
					}

					//初始化层次分析法计算结果
					for (int i0 = 0; i0 < ahpWeights.MiddleWeights.Length; i0++)
					{
						for (int i1 = 0; i1 < ahpWeights.MiddleWeights[i0].WeightVectors.Length; i1++)
						{
							fceModel.AddWeightVectorToMiddleLay(i0,
								ahpWeights.MiddleWeights[i0].WeightVectors[i1].ID,
								ahpWeights.MiddleWeights[i0].WeightVectors[i1].Text,
								ahpWeights.MiddleWeights[i0].WeightVectors[i1].Value);
						}
					}
					if (!isWithoutAhp)
					{
						foreach (AhpMatrixResult oneAhpMatrix in ahpMatrices.Matrices)
						{
							fceModel.AddMatrix(oneAhpMatrix);
						}
					}

					//获取评议人数量
					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(colIndexToStartInExcel);
					string examinerNumberStr = cell.ToString();
					fceModel.ExaminerNumber = examinerNumberStr.Trim();
					iRowIndex++;
					iRowIndex++;

					row = (IRow)sheet.GetRow(iRowIndex);
					cell = (ICell)row.GetCell(rowIndexOfTestee);
					cell.ToString();
					iRowIndex++;

					//读取被评测对象基本信息
					row = (IRow)sheet.GetRow(iRowIndex);
					ICell cellScreenee_Number = (ICell)row.GetCell(adressIndex);
					string sceeneeNumber;
					if (cellScreenee_Number == null)
					{
						sceeneeNumber = "";
					}
					else
					{
						sceeneeNumber = cellScreenee_Number.ToString();
					}
					// Unlike the V1 branch, a blank screenee number, information or address is
					// replaced by a default string from the application resources.
					if (sceeneeNumber.Trim().Length == 0)
					{
						sceeneeNumber = Application.Current.Resources["DefaultScreeneeNumber"].ToString();
					}
					ICell cellScreenee_Information = (ICell)row.GetCell(irIndex);
					string sceeneeInformation;
					if (cellScreenee_Information == null)
					{
						sceeneeInformation = "";
					}
					else
					{
						sceeneeInformation = cellScreenee_Information.ToString();
					}
					if (sceeneeInformation.Trim().Length == 0)
					{
						sceeneeInformation = Application.Current.Resources["DefaultScreeneeInformation"].ToString();
					}

					iRowIndex++;

					string sceeneeAddress = "";
					row = (IRow)sheet.GetRow(iRowIndex);
					ICell cellScreenee_Address = (ICell)row.GetCell(ctIndex);
					if (cellScreenee_Address == null)
					{
						sceeneeAddress = "";
					}
					else
					{
						sceeneeAddress = cellScreenee_Address.ToString();
					}
					if (sceeneeAddress.Trim().Length == 0)
					{
						sceeneeAddress = Application.Current.Resources["DefaultScreeneeAddress"].ToString();
					}
					iRowIndex++;

					//跳空行
					int iMovePoint = iRowIndex;
					row = (IRow)sheet.GetRow(iMovePoint);
					ICell cellMove = (ICell)row.GetCell(colIndexOfExaminers);
					if (cellMove == null)
					{
						iRowIndex = iMovePoint + 1;
					}
					else
					{
						if (cellMove.ToString() == "评分人")
						{
							cell = (ICell)row.GetCell(colIndexToStartInExcel);
							cell.ToString();
							iRowIndex = iMovePoint + 2;
						}
						else
						{
							iRowIndex = iMovePoint + 1;
						}
					}

					System.Threading.Thread.Sleep(50);

					//构建被评测对象
					Testee testee = new Testee(Guid.NewGuid().ToString(),
						string.Concat(examinerNumberStr.Trim(), " ", sceeneeAddress.Trim()),
						3);

					//遍历所有评分人节点
					ExaminerScore examinerItem = new ExaminerScore(Guid.NewGuid().ToString(), string.Concat(sceeneeNumber, "-", sceeneeInformation), maxLevelCount, 6);
					bool breakFlag = false;
					while (!breakFlag)
					{
						row = (IRow)sheet.GetRow(iRowIndex);
						cell = (ICell)row.GetCell(examinerIndex);
						string examiner = cell.ToString();
						if (examiner == "END")
						{
							breakFlag = true;
							break;
						}

						cell = (ICell)row.GetCell(infoIndex);
						// Column 3 supplies the key for each score, where the V1 branch keys by
						// rater name.
						string idCard = cell.ToString();
						cell = (ICell)row.GetCell(fIndex);
						string examinerLevel;
						if (cell == null)
						{
							examinerLevel = "";
						}
						else
						{
							examinerLevel = cell.ToString();
						}
						int levelNumber = 0;
						bool isAssume = false;
						try
						{
							// A row with no rater name gets level -1 and no name. A name without a
							// grade gets -1 and keeps the name. Only rows that have both are
							// mapped through GetLevelValByLevelNameFromLevelType, and an error from that mapping
							// aborts the whole load with its own message.
							if (examiner.Trim().Length == 0)
							{
								levelNumber = -1;
							}
							else if (examinerLevel.Trim().Length == 0)
							{
								levelNumber = -1;
								isAssume = true;
							}
							else
							{
								levelNumber = fceModel.GetLevelValByLevelNameFromLevelType(examinerLevel, examiner);
							}
						}
						catch (Exception exp)
						{
							errorMsg = exp.Message;
							withoutAhp = isWithoutAhp;
							isFceFormatV1 = isV1;
							return null;
						}

						// A nameless row is stored with a null name and a true flag. A named row
						// without a grade keeps its name with a false flag. A mapped grade also
						// keeps the name with a false flag.
						if (levelNumber < 0)
						{
							if (isAssume)
							{
								examinerItem.AddScore(idCard, levelNumber, examiner, false, 0d);
							}
							else
							{
								examinerItem.AddScore(idCard, levelNumber, null, true, 0d);
							}
						}
						else
						{
							examinerItem.AddScore(idCard, levelNumber, examiner, false, 0d);
						}

						iRowIndex++;
					}

					testee.AddExaminerScore(examinerItem);
					fceModel.AddTestee(testee);
				}
			}
			catch (Exception exp)
			{
				// Any exception not handled earlier, including null cells and parse errors, ends
				// the load here with the read-failure prefix followed by its message.
				errorMsg = string.Format("读取文件失败：{0}", exp.Message);
				withoutAhp = isWithoutAhp;
				isFceFormatV1 = isV1;
				return null;
			}
			finally
			{
				// Errors from Close are swallowed so that they cannot replace the result or error
				// already decided.
				if (fs != null)
				{
					try
					{
						fs.Close();
					}
					catch
					{
					}
				}
			}

			// On success errorMsg is empty, and the flags carry the detected layout and AHP state.
			errorMsg = "";
			withoutAhp = isWithoutAhp;
			isFceFormatV1 = isV1;
			return fceModel;
		}

	}
}
