/*
 * Holds survey export titles, notes and extra info in public fields. The empty constructor sets
 * nothing, so every string field and ExtraInfos start null until assigned.
 */
using System.Collections.Generic;

namespace yaanp.Models
{
    public class SurveyExportParas
    {
        public string TitleAll;
        public string TitleSummary;
        public string Summary;
        public string TitleNote;
        public string Note;
        public string NoteXls1;
        public string NoteXls2;
        public string TitleContent;
        public string Thanks;
        public List<CustomInfoOfSurvey> ExtraInfos;
        public string ExtraText;
        public ExtraTextColor ExtraTextFontColor;
        public SurveyExportParas()
        {

        }
    }
}
