using System;

namespace yaanp
{
    /// <summary>
    /// The members of Const that the FCE side reads.
    /// </summary>
    public partial class Const
    {
        public static string RangeSlider4FuzzyNamePrefix = "FuzzyWeight";
        public static double LowBoundFceObjectiveOriValue = -99999999.0;
        public static double MinFceObjectiveOriValue = -99999999.9;
        public static int UpdateCriteriaGridViewSecond = 1;

        public static string NaString => "N/A";
        public static string FceSurveyHeaderV1 => "2018-05-23 00：49：04";
        public static string FceSurveyHeaderV2 => "2019-05-23 00：49：04";

        public static string FceLvlsConfigFilePathnameWithYaanp =>
                System.Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData).Trim() +
                @"\Metadec_Decision_science\yaanp\config";
    }
}
