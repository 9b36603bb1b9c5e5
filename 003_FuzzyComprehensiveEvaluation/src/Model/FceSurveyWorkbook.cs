using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace FuzzyComprehensiveEvaluation.Model
{
    /// <summary>
    /// 问卷调查表（V2 格式）：问卷向导生成的 Excel 表，专家填写后由导入（GetFceInfoFromExcel）读回。
    /// 每个单元格所在的行、列就是读取时的行、列：第 2 列依次是版本标记、方法名（不带 AHP 矩阵时为 WithoutAHP）、
    /// 需求、权重 JSON、矩阵、等级类型文字（类型;等级;等级#…）、三层标记、被评对象；第 10 行第 11 列是表头；
    /// 第 11 行第 4、6 列是专家编号与专家信息；第 12 行第 3 列是被评对象说明；第 13 行第 1 列“评分人”后空一行，
    /// 其后每个指标一行（第 1 列等级类型，第 3 列指标，第 11 列由专家填写评价等级），最后一行第 1 列是 END。
    /// </summary>
    public static class FceSurveyWorkbook
    {
        /// <summary>
        /// 写出问卷表；levelTypeOfCriterion 与 weights.WeightVectors 一一对应，是每个指标所用等级类型的名称；
        /// 给出 AHP 矩阵时方法名为 AHP，矩阵单元格是其 JSON（权重 JSON 中带目标与中间层）
        /// </summary>
        public static void Write(string filename, string header, string sheetName, string title, string testee,
            AHPWeights weights, List<EvalLevelTypes> levelTypes, string[] levelTypeOfCriterion, AhpMatricesResult matrices = null)
        {
            IWorkbook wk = new XSSFWorkbook();
            ISheet sheet = wk.CreateSheet(sheetName);
            var levelText = string.Concat(levelTypes.Select(t => t.Name + ";" + string.Join(";", t.Levles.Select(l => l.Text)) + "#"));

            SetCell(sheet, 0, 2, header);
            SetCell(sheet, 1, 2, matrices == null ? "WithoutAHP" : "AHP");
            SetCell(sheet, 2, 2, title);
            SetCell(sheet, 3, 2, weights.GetJsonString());
            SetCell(sheet, 4, 2, matrices?.GetJsonString());
            SetCell(sheet, 5, 2, levelText);
            SetCell(sheet, 6, 2, "False");
            SetCell(sheet, 7, 1, "被评对象");
            SetCell(sheet, 7, 2, testee);
            SetCell(sheet, 9, 1, "专家");
            SetCell(sheet, 9, 11, "评价等级");
            SetCell(sheet, 10, 3, "编号");
            SetCell(sheet, 10, 4, "");
            SetCell(sheet, 10, 5, "姓名");
            SetCell(sheet, 10, 6, "");
            SetCell(sheet, 11, 2, "说明");
            SetCell(sheet, 11, 3, "");
            SetCell(sheet, 12, 1, "评分人");
            SetCell(sheet, 12, 2, title);
            SetCell(sheet, 13, 1, "等级类型");
            SetCell(sheet, 13, 3, "评价指标");
            SetCell(sheet, 13, 11, "评价等级");

            // The reader turns '-' into '_' in the weights' names, so the criterion cells carry the same names.
            var vectors = weights.WeightVectors;
            int rowIndex = 14;
            for (int i = 0; i < vectors.Length; i++, rowIndex++)
            {
                SetCell(sheet, rowIndex, 1, levelTypeOfCriterion[i]);
                SetCell(sheet, rowIndex, 3, vectors[i].Text.Replace("-", "_"));
            }
            SetCell(sheet, rowIndex, 1, "END");

            using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                wk.Write(fs);
            }
        }

        private static void SetCell(ISheet sheet, int rowIndex, int colIndex, string text)
        {
            IRow row = sheet.GetRow(rowIndex) ?? sheet.CreateRow(rowIndex);
            row.CreateCell(colIndex).SetCellValue(text ?? "");
        }
    }
}
