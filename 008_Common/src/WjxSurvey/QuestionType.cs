namespace Common.WjxSurvey
{
    /// <summary>
    /// 问卷题型：a pairwise comparison is asked as a free ratio (Proportion), as a rating of both
    /// elements on a 1..n scale (AbsoluteMatrix), or as one choice among graded preferences
    /// (SingleChoice). SurveyTextGenerator writes each kind, WjxConsts names it.
    /// </summary>
    public enum QuestionType
    {
        Proportion,
        AbsoluteMatrix,
        SingleChoice,
        // names the view-model pieces use for the kinds above
        percentage_number = Proportion,
        ChoiceOrConsist = AbsoluteMatrix,
        Single = SingleChoice,
        // column kinds of an imported survey sheet (MainViewModel.26)
        WjxSingle,
        WjxMultiple,
        MutasiPairwise
    }
}
