/*
 * Collects AHP weight results, one AhpMatrixResult per upper element, and moves them to and from
 * JSON. Callers fill the list through AddMatrix and the remove methods. Write and GetJsonString
 * serialize the whole object with Json.NET, which reads it through the Matrices property. Read and
 * ReadFromString rebuild it from a file or a string.
 */
using Anp.AHP;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace yaanp.IntegrationEvaluation
{
    public class AhpMatricesResult
    {
        private List<AhpMatrixResult> _matrices;
        /// <summary>
        /// Get returns a fresh array copy, so editing that array leaves the stored list unchanged;
        /// set copies the given array into a new list.
        /// </summary>
        public AhpMatrixResult[] Matrices
        {
            get => _matrices.ToArray();
            set => _matrices = new List<AhpMatrixResult>(value);
        }

        /// <summary>
        /// matrixNum only sets the list's initial capacity; the list starts empty.
        /// </summary>
        public AhpMatricesResult(int matrixNum)
        {
            _matrices = new List<AhpMatrixResult>(matrixNum);
        }

        public void AddMatrix(AhpMatrixResult matrix)
        {
            _matrices.Add(matrix);
        }

        public void RemoveMatrixByIndex(int index)
        {
            _matrices.RemoveAt(index);
        }

        public void ClearMatrix()
        {
            _matrices.Clear();
        }

        public string GetJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public void Write(string filepathname)
        {
            var json = JsonConvert.SerializeObject(this);
            var writer = File.CreateText(filepathname);
            writer.Write(json);
            writer.Close();
        }

        public static AhpMatricesResult Read(string filepathname)
        {
            var reader = new StreamReader(filepathname);
            var json = reader.ReadToEnd();
            reader.Close();
            return JsonConvert.DeserializeObject(json, typeof(AhpMatricesResult)) as AhpMatricesResult;
        }
        public static AhpMatricesResult ReadFromString(string content)
        {
            return JsonConvert.DeserializeObject(content, typeof(AhpMatricesResult)) as AhpMatricesResult;

        }
    }
}
