/*
 * Compile-time default limits on control elements, networks, elements per network and experts;
 * callers hold inlined copies.
 */
namespace AnpLib
{
    public class LicenseParas
    {

        #region 受限制的参数

        public const int DefaultCtrlElementNumber = 18;       // 原始的准则数量，=18*18=324
        public const int DefaultNetworkNumber = 2;           // 原始的网络数量，=2层。以关联矩阵来决定网络数量
        public const int DefaultElementNumberOfNetwork = 18;  // 原始的各个网络元素数量
        public const int DefaultExpertNumber = 2;            // 原始的专家数量


        #endregion
    }
}
