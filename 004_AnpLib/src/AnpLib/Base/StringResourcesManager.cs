using System.Collections.Generic;

namespace AnpLib.Base
{
    /// <summary>
    /// 按错误键取得AnpLib的错误信息文本
    /// </summary>
    public static class StringResourcesManager
    {
        private static readonly Dictionary<string, string> errors = new Dictionary<string, string>
        {
            { "matrix_data_error", "The matrix data is invalid or empty." },
            { "matrix_has_no_inverse_matrix", "The matrix has no inverse matrix." },
            { "matrix_multicols_rows_not_equal", "The column count of the first matrix differs from the row count of the second." },
            { "matrix_square_matrix_required", "A square matrix is required." }
        };

        /// <summary>
        /// An unknown key is returned as it is.
        /// </summary>
        public static string GetStringFromError(string key)
        {
            string text;
            return errors.TryGetValue(key, out text) ? text : key;
        }
    }
}
