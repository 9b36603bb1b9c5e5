namespace AnpLib
{
    /// <summary>
    /// 矩阵的标度系统类型
    /// </summary>
    public class ScaleTypeOfMatrix
    {

        #region 本类的标度类型
        /// <summary>
        /// These values are assigned at run time rather than declared const, so they cannot be used
        /// as switch case labels.
        /// </summary>
        static ScaleTypeOfMatrix()
        {
            Complementation = 1;   // 互补
            Reciprocal = 2;        // 倒数
            // Value 3 is a plain static int and not an enum member, so it does not appear when
            // enum values are listed.
            EqualsNotOne = 3;      // 不判定为1，而是判定为等于。枚举遍历时，无法遍历此值。
        }


        /// <summary>
        /// 互补矩阵。对应的上三角矩阵为互补判断矩阵，属性3，9/1，9/2，...，1/9。显式定义。
        /// </summary>
        public static int Complementation;

        /// <summary>
        /// 倒数矩阵。   对应的上三角矩阵为9，9/2，...，1/9的倒数矩阵，其属性3，9/2，...。不显式定义。但注意判定1-9标度时，9/2 = 4.5，后面是9/3，，有重大区别。
        /// </summary>
        public static int Reciprocal;

        // 判定值为等于1的时候
        /// <summary>
        /// 判定值为等于，默认权重为1
        /// </summary>
        public static int EqualsNotOne;

        #endregion
    }
}
