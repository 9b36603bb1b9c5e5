namespace Common
{
    /// <summary>
    /// The check text of a survey workbook (MainViewModel.5's version check reads it in the first row's cell D): the
    /// survey header that the survey export (MainViewModel.AHP.Pub) writes there.
    /// </summary>
    public static class ConstantValues
    {
        public static string FILENAME_CHECK_STRING_1 => yaanp.Const.AnpSurveyHeader;
    }
}
