using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The export of the network diagram to the CSV files of a SuperDecisions model (MainViewModel.85
    /// ExportToSupperDecision_Csvs): the diagram's weight matrix (a link from element j to element i weighs in
    /// column j), scaled so that each column sums to one, and the diagram's elements.
    /// </summary>
    public static class Ahpmodule
    {
        public static double[,] NormalizeWeightMatrix(this RadDiagram diagram, bool normalize)
        {
            var shapes = diagram.Shapes.ToList();
            var matrix = new double[shapes.Count, shapes.Count];
            foreach (var connection in diagram.Connections)
            {
                int from = shapes.IndexOf(connection.Source), to = shapes.IndexOf(connection.Target);
                if (from >= 0 && to >= 0)
                    matrix[to, from] = 1;
            }
            return normalize ? Matrix_CBR_Scaling(matrix) : matrix;
        }

        public static double[,] Matrix_CBR_Scaling(double[,] matrix)
        {
            int n = matrix.GetLength(0), m = matrix.GetLength(1);
            var scaled = new double[n, m];
            for (int j = 0; j < m; j++)
            {
                double sum = 0;
                for (int i = 0; i < n; i++)
                    sum += matrix[i, j];
                for (int i = 0; i < n; i++)
                    scaled[i, j] = sum == 0 ? 0 : matrix[i, j] / sum;
            }
            return scaled;
        }

        public static SuperDecisionCsvs PromptCBR(double[,] matrix, ref MainModel model)
        {
            return new SuperDecisionCsvs(matrix, model.NetWorkDiagram.Shapes.Select(s => s.Content?.ToString() ?? s.Id).ToList());
        }
    }

    /// <summary>
    /// Writes cluster.csv (the network's one cluster and its elements), element.csv (the elements) and case.csv
    /// (the weight matrix, a row per element) into a folder.
    /// </summary>
    public class SuperDecisionCsvs
    {
        private readonly double[,] _matrix;
        private readonly List<string> _elements;

        public SuperDecisionCsvs(double[,] matrix, List<string> elements)
        {
            _matrix = matrix;
            _elements = elements;
        }

        public void ExportToSuperDecision_v3(string path)
        {
            File.WriteAllLines(Path.Combine(path, "cluster.csv"), new[] { "Network," + string.Join(",", _elements) });
            File.WriteAllLines(Path.Combine(path, "element.csv"), _elements);
            File.WriteAllLines(Path.Combine(path, "case.csv"), _elements.Select((name, i) =>
                name + "," + string.Join(",", Enumerable.Range(0, _matrix.GetLength(1)).Select(j => _matrix[i, j]))));
        }
    }
}
