using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace FuzzyComprehensiveEvaluation.Model
{
    /// <summary>
    /// This holds the judgement matrix results in insertion order; the list is never exposed
    /// directly.
    /// </summary>
    public class AhpMatricesResult
    {
        private List<AhpMatrixResult> _matrices;

        /// <summary>
        /// 判断矩阵集，由权重集。
        /// </summary>
        public AhpMatrixResult[] Matrices
        {
            // Each get returns a new array, so changing its elements' slots does not change this
            // list; use AddMatrix or RemoveMatrixByIndex instead.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._matrices.ToArray(); }
            // The list is copied from the given array; a null value throws here, including during
            // deserialization.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._matrices = new List<AhpMatrixResult>(value); }
        }

        /// <summary>
        /// initialize
        /// </summary>
        /// <param name="matrixNum"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AhpMatricesResult(int matrixNum)
        {
            // matrixNum is only the starting capacity; the list starts empty and a negative value
            // throws.
            this._matrices = new List<AhpMatrixResult>(matrixNum);
        }

        /// <summary>
        /// add a new matrix
        /// </summary>
        /// <param name="matrix"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddMatrix(AhpMatrixResult matrix)
        {
            this._matrices.Add(matrix);
        }

        /// <summary>
        /// remove one matrix from the list by index
        /// </summary>
        /// <param name="index"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveMatrixByIndex(int index)
        {
            // An index outside 0..Count-1 throws, and later matrices shift down by one.
            this._matrices.RemoveAt(index);
        }

        /// <summary>
        /// remove all elements
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearMatrix()
        {
            this._matrices.Clear();
        }

        /// <summary>
        /// Serialize current object to json string using newtonsoft json library
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetJsonString()
        {
            // The JSON is built through the Matrices property, so it holds the array copy.
            string s = JsonConvert.SerializeObject(this);
            return s;
        }

        /// <summary>
        /// to json string and write to specified file
        /// </summary>
        /// <param name="filepathname"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(string filepathname)
        {
            string s = JsonConvert.SerializeObject(this);
            // Any existing file is overwritten, and the writer is not closed if Write throws.
            var tw = System.IO.File.CreateText(filepathname);
            tw.Write(s);
            tw.Close();
        }

        /// <summary>
        /// read from the file
        /// </summary>
        /// <param name="filepathname"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AhpMatricesResult Read(string filepathname)
        {
            var sr = new System.IO.StreamReader(filepathname);
            string content = sr.ReadToEnd();
            sr.Close();
            // This returns null when the content does not deserialize to AhpMatricesResult.
            return JsonConvert.DeserializeObject(content, typeof(AhpMatricesResult)) as AhpMatricesResult;
        }

        /// <summary>
        /// read from the json string
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AhpMatricesResult ReadFromString(string content)
        {
            return JsonConvert.DeserializeObject(content, typeof(AhpMatricesResult)) as AhpMatricesResult;
        }
    }
}
