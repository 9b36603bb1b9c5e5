// Gaps of the MainViewModel pieces .2 - .30 (helper vm1), written from their callers.
using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// 导入专家数据时的错误代码（MainViewModel.22 writes the number of the code into the import error message）
        /// </summary>
        private enum ErrorCode
        {
            UnknownError,
            NoSurvey,
            BadDataFormat,
            LackNameSurvey,
            NoMatrix,
            ImportGetPaiWDataError
        }
    }
}
