using AnpLib.Algorithm;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using Common.DataStruct;
using Microsoft.Win32;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using yaanp.Models;
using yaanp.Views;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public string SurveySummaryText { get { return _surveySummaryText; } set { _surveySummaryText = value; NotifyOfPropertyChange(() => SurveySummaryText); } }
        public string SurveyDescriptSubTitle { get { return _surveyDescriptSubTitle; } set { _surveyDescriptSubTitle = value; NotifyOfPropertyChange(() => SurveyDescriptSubTitle); } }
        public string SurveyDescript { get { return _surveyDescript; } set { _surveyDescript = value; NotifyOfPropertyChange(() => SurveyDescript); } }
        public string SurveyContentSubTitle { get { return _surveyContentSubTitle; } set { _surveyContentSubTitle = value; NotifyOfPropertyChange(() => SurveyContentSubTitle); } }
        public string SurveyThanksText { get { return _surveyThanksText; } set { _surveyThanksText = value; NotifyOfPropertyChange(() => SurveyThanksText); } }
        public string SurveyCustomCommentText { get { return _surveyCustomCommentText; } set { _surveyCustomCommentText = value; NotifyOfPropertyChange(() => SurveyCustomCommentText); } }

        public bool BlackSurveyCustomCommentTextColor { get { return _blackSurveyCustomCommentTextColor; } set { _blackSurveyCustomCommentTextColor = value; NotifyOfPropertyChange(() => BlackSurveyCustomCommentTextColor); } }
        public bool GraySurveyCustomCommentTextColor { get { return _graySurveyCustomCommentTextColor; } set { _graySurveyCustomCommentTextColor = value; NotifyOfPropertyChange(() => GraySurveyCustomCommentTextColor); } }
        public bool BlueSurveyCustomCommentTextColor { get { return _blueSurveyCustomCommentTextColor; } set { _blueSurveyCustomCommentTextColor = value; NotifyOfPropertyChange(() => BlueSurveyCustomCommentTextColor); } }
        public bool RedSurveyCustomCommentTextColor { get { return _redSurveyCustomCommentTextColor; } set { _redSurveyCustomCommentTextColor = value; NotifyOfPropertyChange(() => RedSurveyCustomCommentTextColor); } }

        public ObservableCollection<CustomInfoOfSurvey> CustomInfosOfSurvey { get { return _customInfosOfSurvey; } set { _customInfosOfSurvey = value; NotifyOfPropertyChange(() => CustomInfosOfSurvey); } }
        public DateTime? SurveyCreateDate { get { return _surveyCreateDate; } set { _surveyCreateDate = value; NotifyOfPropertyChange(() => SurveyCreateDate); } }

    }
}
