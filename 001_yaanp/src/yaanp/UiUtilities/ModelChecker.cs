/*
 * Stores two YaanpDiagram references passed to its constructor, the first as the control diagram
 * and the second as the network diagram, and offers one public check method for each.
 */
namespace yaanp.UiUtilities
{
    public class ModelChecker
    {
        //用于检查一致性

        private YaanpDiagram _ctrlDiagram;
        private YaanpDiagram _networkDiagram;
        /// <summary>
        /// 构造参数
        /// </summary>
        public ModelChecker(YaanpDiagram ctrlDia,YaanpDiagram networkDia)
        {
            // Argument order matters: the first argument fills the control field and the second
            // the network field.
            _ctrlDiagram = ctrlDia;
            _networkDiagram = networkDia;
        }

        //检查控制指标图
        public void CheckControlDiagram()
        {

        }

        //检查网络指标图
        public void CheckNetworkDiagram()
        {

        }
    }
}
