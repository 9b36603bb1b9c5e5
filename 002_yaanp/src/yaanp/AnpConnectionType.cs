/*
 * Defines integer codes for connection kinds; each value is distinct, and Unknown is zero, an
 * int's default.
 */
namespace yaanp
{
    public class AnpConnectionType
    {
        public const int Unknown = 0;
        public const int Nodirection = 900;
        public const int Unidirection = 901;
        public const int Bidirection = 902;

        public const int Cluster2ClusterHidden = 910;

        public const int CtrlMultiTempConnection = 920;
    }
}
