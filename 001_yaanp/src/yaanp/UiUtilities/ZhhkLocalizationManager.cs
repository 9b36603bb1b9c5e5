/*
 * Supplies fixed display texts in Traditional Chinese for Telerik controls and for the
 * application's own messages by overriding the base localization lookup with one large string
 * switch. A key that matches a case returns its literal text; any other key, including a null one,
 * drops into the default branch and gets whatever the base LocalizationManager returns. The keys
 * fall into groups by prefix (grid view, pivot grid, chart, shared application prompts, common
 * resources), followed by bare numeric codes that map to error messages. No state is kept, so
 * calls may come in any order and each one is answered on its own.
 */
using System.Linq;
using Telerik.Windows.Controls;

namespace yaanp.UiUtilities
{
    /// <summary>
    /// Derives from Telerik's LocalizationManager so that its string lookup can be replaced; it
    /// declares no fields or constructors of its own, so an instance carries nothing beyond what
    /// the base class holds. Texts not overridden here keep coming from the base class, which means
    /// a partial list of keys is enough and a key left out gets the base text rather than an empty
    /// string.
    /// </summary>
    public class ZhhkLocalizationManager : LocalizationManager
    {
        /// <summary>
        /// Returns the display text for one resource key by exact, case-sensitive comparison
        /// against the case labels; "Gridview_CustomFilterOr" or a key with trailing spaces matches
        /// nothing and goes to the base lookup. Each call evaluates the switch afresh with no
        /// caching, so an edited literal is what the next lookup returns. Every branch other than
        /// default returns a string literal, so a matched key never yields null.
        /// </summary>
        public override string GetStringOverride(string key)
        {
            // The position of a case label within the switch has no effect on matching, so the
            // numeric-code cases placed after default are still reached. C# rejects the same label
            // appearing twice in one switch, so adding a key that already exists elsewhere in this
            // list stops the build until one copy is removed.
            switch (key)
            {

                //Grid
                case "gridview_ColumnFilterOperatorContains":
                    // The filter-operator keys below and the later string- and numeric-column
                    // filter keys are separate keys that often show the same phrase; for example
                    // both "gridview_ColumnFilterOperatorEqualTo" and
                    // "gridview_ColumnFilterOperatorIsEqualTo" return 等於, so rewording one
                    // operator means finding every key that carries it if the menus are to stay
                    // consistent.
                    return "包含";
                case "gridview_ColumnFilterOperatorDoesNotContain":
                    return "不包含";
                case "gridview_ColumnFilterOperatorDoesNotEndWith":
                    return "結束字符不為";
                case "gridview_ColumnFilterOperatorDoesNotStartWith":
                    return "起始字符不為";
                case "gridview_ColumnFilterOperatorEndsWith":
                    return "結束字符為";
                case "gridview_ColumnFilterOperatorEqualTo":
                    return "等於";
                case "gridview_ColumnFilterOperatorGreaterThan":
                    return "大於";
                case "gridview_ColumnFilterOperatorGreaterThanOrEqualTo":
                    return "大於等於";
                case "gridview_ColumnFilterOperatorIsContainedIn":
                    return "包含於";
                case "gridview_ColumnFilterOperatorIsEmpty":
                    return "為空";
                case "gridview_ColumnFilterOperatorIsEqualTo":
                    return "等於";
                case "gridview_ColumnFilterOperatorIsNotContainedIn":
                    return "不包含於";
                case "gridview_ColumnFilterOperatorIsNotEmpty":
                    return "不為空";
                case "gridview_ColumnFilterOperatorIsNotNull":
                    return "不為null";
                case "gridview_ColumnFilterOperatorIsNull":
                    return "為null";
                case "gridview_ColumnFilterOperatorLessThan":
                    return "小於";
                case "gridview_ColumnFilterOperatorLessThanOrEqualTo":
                    return "小於等於";
                case "gridview_ColumnFilterOperatorNoFilter":
                    return "沒有過濾";
                case "gridview_ColumnFilterOperatorNotEqualTo":
                    return "不等於";
                case "gridview_ColumnFilterOperatorNotLike":
                    return "不像";
                case "gridview_ColumnFilterOperatorStartsWith":
                    return "起始字符為";
                // The header filter checkbox captions keep the surrounding parentheses as part of
                // the returned text, so the caller receives them exactly as written here; removing
                // them changes what the caller gets back.
                case "gridview_ColumnHeaderFilterCheckBoxBlanks":
                    return "(空白)";
                case "gridview_ColumnHeaderFilterCheckBoxSelectAll":
                    return "(全選)";
                case "gridview_ColumnHeaderFilterLabel":
                    return "過濾:";
                case "gridview_ColumnHeaderSortTitle":
                    return "排序";
                case "gridview_ColumnHeaderSortTooltipAscending":
                    return "升序";
                case "gridview_ColumnHeaderSortTooltipDescending":
                    return "降序";
                case "gridview_ColumnHeaderSortTooltipNothing":
                    return "不是排序";
                case "gridview_ColumnHeaderSortTooltipTemplate":
                    return "包含";
                case "gridview_CopyTooltipDialog":
                    return "Copy";
                case "gridview_CustomFilterAnd":
                    return "並且";
                case "gridview_CustomFilterButtonCancel":
                    return "取消";
                case "gridview_CustomFilterButtonOk":
                    return "確定";
                case "gridview_CustomFilterDescription":
                    return "顯示行數為:";
                case "gridview_CustomFilterOr":
                    return "或";
                case "gridview_CustomFilterTitle":
                    return "自定義自動過濾:";
                case "gridview_CustomFilterWindowTitle":
                    return "設置";
                // The date filter keys come in two sets, one for column filters and one for
                // filtering checkboxes, with matching texts (現在, 今天, 明天, 年, 昨天); changing a word
                // in one set without the other leaves the two sets returning different labels for
                // the same choice.
                case "gridview_DateTimeColumnFilterNowFilter":
                    return "現在";
                case "gridview_DateTimeColumnFilterTodayFilter":
                    return "今天";
                case "gridview_DateTimeColumnFilterTomorrowFilter":
                    return "明天";
                case "gridview_DateTimeColumnFilterYearToDateFilter":
                    return "年";
                case "gridview_DateTimeColumnFilterYesterdayFilter":
                    return "昨天";
                case "gridview_DateTimeFilteringCheckboxNow":
                    return "現在";
                case "gridview_DateTimeFilteringCheckboxToday":
                    return "今天";
                case "gridview_DateTimeFilteringCheckboxTomorrow":
                    return "明天";
                case "gridview_DateTimeFilteringCheckboxYearToDate":
                    return "年";
                case "gridview_DateTimeFilteringCheckboxYesterday":
                    return "昨天";
                case "gridview_HierarchyDataTemplateSelectorText":
                    return "在這個節點中沒有數據";
                case "gridview_InsertComboBoxText":
                    return "新選項";
                case "gridview_InsertRowControlAddNewRecord":
                    return "新增記錄";
                case "gridview_NumericColumnFilterClear":
                    return "清空";
                case "gridview_NumericColumnFilterEqualToFilter":
                    return "等於";
                case "gridview_NumericColumnFilterGreaterThanFilter":
                    return "大於";
                case "gridview_NumericColumnFilterGreaterThanOrEqualToFilter":
                    return "大於等於";
                case "gridview_NumericColumnFilterLessThanFilter":
                    return "小於";
                case "gridview_NumericColumnFilterLessThanOrEqualToFilter":
                    return "小於等於";
                case "gridview_NumericColumnFilterNotEqualToFilter":
                    return "不等於";
                // The pager entries here cover first, last, previous and refresh; any other pager
                // key reaching this method is not listed, so it is answered by the base class.
                case "gridview_PagerButtonFirstPageTooltip":
                    return "第一頁";
                case "gridview_PagerButtonLastPageTooltip":
                    return "最後一頁";
                case "gridview_PagerButtonPreviousPageTooltip":
                    return "上一頁";
                case "gridview_PagerButtonRefreshTooltip":
                    return "刷新";
                // The all, false and true radio options return 全部, 隱藏 and 顯示; these three keys are
                // the whole set this method overrides for radio-button filtering, and each is
                // matched on its own.
                case "gridview_RadioButtonFilteringAll":
                    return "全部";
                case "gridview_RadioButtonFilteringFalse":
                    return "隱藏";
                case "gridview_RadioButtonFilteringTrue":
                    return "顯示";
                case "gridview_StringColumnFilterButton":
                    return "按鈕";
                case "gridview_StringColumnFilterCustomFilter":
                    return "自定義";
                case "gridview_StringColumnFilterDoesNotContainFilter":
                    return "不包含";
                case "gridview_StringColumnFilterDoesNotEndWithFilter":
                    return "結束字符不為";
                case "gridview_StringColumnFilterDoesNotStartWithFilter":
                    return "起始字符不為";
                case "gridview_StringColumnFilterEndsWithFilter":
                    return "結束字符為";
                case "gridview_StringColumnFilterIsContainedInFilter":
                    return "是包含";
                case "gridview_StringColumnFilterIsEmpty":
                    return "為空";
                case "gridview_StringColumnFilterIsEqualTo":
                    return "等於";
                case "gridview_StringColumnFilterIsNotContainedInFilter":
                    return "不包含";
                case "gridview_StringColumnFilterIsNotEmpty":
                    return "不為空";
                case "gridview_StringColumnFilterIsNotEmptyOrNull":
                    return "不為null或為空";
                case "gridview_StringColumnFilterIsNotEqualTo":
                    return "不等於";
                case "gridview_StringColumnFilterIsNotNull":
                    return "不為null";
                case "gridview_StringColumnFilterIsNull":
                    return "為null";
                case "gridview_StringColumnFilterIsNullOrEmpty":
                    return "為null或為空";
                case "gridview_StringColumnFilterNoFilter":
                    return "沒有過濾";
                case "gridview_StringColumnFilterNotLikeFilter":
                    return "不像";
                case "gridview_StringColumnFilterStartsWithFilter":
                    return "起始字符為";


                //Pivot
                case "pivotGridResources_Calendar_Value":
                    // Several values in the pivot group below are date and time patterns in .NET
                    // custom format syntax, single punctuation marks, a culture name or a type
                    // name rather than captions, so they need to be edited as patterns and
                    // identifiers, not as prose.
                    return "日曆";
                case "pivotGridResources_ClearFilters_Description":
                    return "Useful when you want to clear the filters applied to the Pivot Grid and build the structure from scratch by dragging fields between the zones.";
                case "pivotGridResources_ClearFilters_Title":
                    return "清空過濾";
                case "pivotGridResources_ClearSorting_Description":
                    return "Useful when you want to clear the sorting applied to the Pivot Grid and build the structure from scratch by dragging fields between the zones.";
                case "pivotGridResources_ClearSorting_Title":
                    return "清空排序";
                // The returned text starts with a space before the parenthesis, so appending it
                // directly after another word keeps a gap between them; trimming it would join the
                // two.
                case "pivotGridResources_ClosedText":
                    return " (關閉)";
                case "pivotGridResources_Culture_Value":
                    // Returns zh-HK in the language-region form used by .NET culture names; if
                    // this value is used to build a culture, it must remain a valid culture name
                    // rather than a translated word.
                    return "zh-HK";
                case "pivotGridResources_Currency_Value":
                    return "貨幣";
                case "pivotGridResources_DataHelpText":
                    return "Data";
                case "pivotGridResources_DateService_Value":
                    // The value is a type name followed by a comma and an assembly name, the form
                    // used for assembly-qualified type names, not a display text; translating or
                    // reformatting it would break any code that resolves a type from it.
                    return "T.DynamoX.Service.ZhhkDateService, Telerik.Pivot.Zhhk";
                case "pivotGridResources_Edit_Help":
                    // {0} and {1} are composite format items, so whoever formats this text must
                    // supply at least two arguments; removing either placeholder drops an argument
                    // from the output, and adding {2} without a third argument makes string.Format
                    // throw a FormatException.
                    return "編輯 {0} {1}";
                case "pivotGridResources_Enabled_Help":
                    return "在高度分析模式中打勾此項";
                case "pivotGridResources_FilterHelpText":
                    return "Filter";
                case "pivotGridResources_Finish_Help":
                    return "完成";
                case "pivotGridResources_Finish_Value":
                    return "完成";
                case "pivotGridResources_Finish_Text":
                    return "完成";
                case "pivotGridResources_HundredThousands_Value":
                    return "十萬";
                case "pivotGridResources_ConfigurationUsersPanel_Edit":
                    return "編輯";
                case "pivotGridResources_Hour_Value":
                    return "時";
                case "pivotGridResources_IntervalColon_Value":
                    return ",";
                case "pivotGridResources_LongDateToolTip_Value":
                    // In this pattern d and M print day and month without padding, HH prints a
                    // zero-padded 24-hour hour and the quoted 於 and 小時 are copied literally; day 5
                    // of month 3 at 9:07 gives 5/3/, then the four-digit year, then 於 09:07 小時.
                    return "d/M/yyyy '於' HH:mm '小時'";
                case "pivotGridResources_EditNameYourSet_Description":
                    // Returning an empty string still counts as a match, so the base class is not
                    // consulted and the caller gets nothing to show for this key; deleting the
                    // case instead would bring back the base text.
                    return "";
                case "pivotGridResources_EditNameYourSet_Name":
                    return "名稱:";
                case "pivotGridResources_EditNameYourSet_Title":
                    return "重新命名集合";
                case "pivotGridResources_EditNameYourSetOk":
                    return "完成";
                case "pivotGridResources_EditNameYourSetCancel":
                    return "取消";
                case "pivotGridResources_FilterMembers_Description":
                    return "";
                case "pivotGridResources_NameYourSet_Description":
                    return "";
                case "pivotGridResources_NameYourSet_Title":
                    return "命名這個集合";
                case "pivotGridResources_StartingPoint_Default_Value":
                    return "預設區域";
                case "pivotGridResources_StartingPoint_RetailSample_Value":
                    return "零售示例";
                case "pivotGridResources_StringDateAgeSort_Value":
                    return "最舊到現在";
                case "pivotGridResources_StringDateDaysRemainingSort_Value":
                    return "剩餘";
                case "pivotGridResources_StringDateMonthOfYearSort_Value":
                    return "月";
                case "pivotGridResources_StringDateNewestToOldestSort_Value":
                    return "現在到最舊";
                case "pivotGridResources_StringDateOldestToNewestSort_Value":
                    return "最舊到現在";
                case "pivotGridResources_StringDateQuarterOfYearSort_Value":
                    return "季度";
                case "pivotGridResources_StringDateWeekdaySort_Value":
                    return "星期";
                case "pivotGridResources_StringDateYear_Value":
                    return "n年";
                case "pivotGridResources_StringDecimalPoint_Value":
                    return ".";
                case "pivotGridResources_StringEnd_Value":
                    return "結束";
                case "pivotGridResources_StringExpanded_Value":
                    return "展開";
                // Like the closed text above, this value begins with a space so it can be appended
                // after another word without running into it.
                case "pivotGridResources_StringExpandedText":
                    return " (展開)";
                case "pivotGridResources_StringFalse_Value":
                    return "錯誤";
                case "pivotGridResources_StringFilter_Value":
                    return "過濾";
                case "pivotGridResources_StringFormat_DateErrorMessage_Value":
                    return ".";
                // Keys with a colon inside, such as this one, match only when the caller passes
                // the colon too, since comparison is exact.
                case "pivotGridResources_StringFormat_DateTimeHMS:_Value":
                    return "d/M/yyyy '於' HH:mm '小時'";
                case "pivotGridResources_StringFormat_DayMonthHM:_Value":
                    return "d/M HH:mm '小時'";
                case "pivotGridResources_StringFormat_DayMonthYear_Value":
                    return "d/M/yyyy";
                case "pivotGridResources_StringFormat_DayMonthYearHM:_Value":
                    return "d/M/yyyy HH:mm '小時'";
                case "pivotGridResources_StringFormat_ErrorMessage_Value":
                    return ".";
                case "pivotGridResources_StringFormat_MonthYear_Value":
                    // 月 and 年 are not format specifiers, so .NET copies them unchanged even
                    // without quotes: month 3 renders as 3月, followed by the slash and the
                    // four-digit year with 年 appended.
                    return "M月/yyyy年";
                case "pivotGridResources_StringFormat_MonthYearHM:_Value":
                    // MMM prints the abbreviated month name of whatever culture does the
                    // formatting, so this output differs in form from the M月 pattern above: month
                    // 3 comes out as a name rather than 3月.
                    return "MMM/yyyy HH:mm '小時'";
                case "pivotGridResources_StringFormat_MonthYHM:_Value":
                    return "M月/yyyy年 HH:mm '小時'";
                case "pivotGridResources_StringFormat_QuarterOfYear_Value":
                    return "yyyy '年' 'Q'q";
                case "pivotGridResources_StringFormat_YearHM:_Value":
                    return "yyyy年 HH:mm '小時'";
                case "pivotGridResources_StringFormat_Value":
                    return "";
                case "pivotGridResources_StringFormatTimeDate_Value":
                    return "yyyy年M月d日 '於' HH:mm '小時'";
                case "pivotGridResources_StringFormatTimeMonthYear_Value":
                    return "MMM/yyyy HH:mm '小時'";
                case "pivotGridResources_StringFormatTimeYear_Value":
                    return "d/M/yyyy '於' HH:mm '小時'";
                case "pivotGridResources_StringHelpText":
                    return "滑鼠懸停以獲取詳細信息.";
                case "pivotGridResources_StringLongDateToolTip_Value":
                    return "d/M/yyyy '於' HH:mm '小時'";
                case "pivotGridResources_StringMonthDayTimeMonthYear_Value":
                    return "d/M HH:mm '小時'";
                case "pivotGridResources_StringMonthYear_Value":
                    return "MMM/yyyy";
                case "pivotGridResources_StringName_Value":
                    return "名稱";
                // StringNo and StringNot both return 不 while StringYes returns 是; the keys are
                // independent, so changing one of the first two leaves the other as it was.
                case "pivotGridResources_StringNo_Value":
                    return "不";
                case "pivotGridResources_StringNot_Value":
                    return "不";
                case "pivotGridResources_StringNull_Value":
                    return "null";
                case "pivotGridResources_StringNumbers_Value":
                    // Returns the ten decimal digits in order from 0 to 9 as one string; whatever
                    // reads this value gets exactly those characters in that order.
                    return "0123456789";
                case "pivotGridResources_StringRight_Value":
                    return "右方";
                case "pivotGridResources_StringSet_Value":
                    return "設置";
                case "pivotGridResources_StringSortAZ_Value":
                    return "A到Z排序";
                case "pivotGridResources_StringSortZA_Value":
                    return "Z到A排序";
                case "pivotGridResources_StringStart_Value":
                    return "始";
                case "pivotGridResources_StringTrue_Value":
                    return "真";
                case "pivotGridResources_StringYes_Value":
                    return "是";
                case "pivotGridResources_StringYearOnly_Value":
                    return "yyyy年";
                case "pivotGridResources_StringFormat_DateShortTime_Value":
                    // These three patterns differ only in the hour and minute parts: HH:mm pads
                    // the hour, so hour 9 with minute 5 prints 09:05; H:mm prints 9:05; and the
                    // third drops the minutes and prints just 9 before 小時.
                    return "d/M/yyyy HH:mm '小時'";
                case "pivotGridResources_StringFormat_DateShortTimeFullMinute_Value":
                    return "d/M/yyyy H:mm '小時'";
                case "pivotGridResources_StringFormat_DateShortTimeZero_Value":
                    return "d/M/yyyy H '小時'";
                case "pivotGridResources_StringFormat_WeekMonthYear_Value":
                    return "yyyy年MM月wwww";
                case "pivotGridResources_StringFormat_WeekMonthYearAbbreviated_Value":
                    return "yyyy年MM月ww";
                case "pivotGridResources_StringFormat_WeekMonthYearHM_Value":
                    return "yyyy年MM月wwww  HH:mm '小時'";
                case "pivotGridResources_StringFormat_TimeYear_Value":
                    return "yyyy年d/M HH:mm '小時'";
                case "pivotGridResources_StringFormat_TimeYearMonth_Value":
                    return "yyyy年d/M HH:mm '小時'";
                case "pivotGridResources_StringNameYourSetDescription_Value":
                    return "";
                case "pivotGridResources_StringRenameYourSetDescription_Value":
                    return "";
                case "pivotGridResources_Time_Value":
                    return "時間";
                case "pivotGridResources_TwoDigitDay_Value":
                    // The TwoDigit values are bare format specifiers: dd pads day 5 to 05, HH pads
                    // hour 9 to 09, MM pads month 3 to 03, mm and ss pad minutes and seconds, and
                    // yy keeps the last two digits of the year; q and ww are returned as written.
                    return "dd";
                case "pivotGridResources_TwoDigitHour_Value":
                    return "HH";
                case "pivotGridResources_TwoDigitMinute_Value":
                    return "mm";
                case "pivotGridResources_TwoDigitMonth_Value":
                    return "MM";
                case "pivotGridResources_TwoDigitQuarter_Value":
                    return "q";
                case "pivotGridResources_TwoDigitSecond_Value":
                    return "ss";
                case "pivotGridResources_TwoDigitWeek_Value":
                    return "ww";
                case "pivotGridResources_TwoDigitYear_Value":
                    return "yy";
                case "pivotGridResources_UndoButton_Value":
                    return "前一條";
                case "pivotGridResources_Value_StringEmpty_Value":
                    return "空的";
                case "pivotGridResources_Value_StringNull_Value":
                    return "null";
                case "pivotGridResources_Zero_Help":
                    return "打開或關閉";

                //Chart
                case "chartResources_StringErrorMessage":
                    // The chart group overrides this single key, so every other chart text still
                    // comes from the base class.
                    return "Zero data source error";

                //Localizer commonly
                case "localizerCommonly_Reset_Content":
                    // The localizerCommonly keys are application prompts and dialog captions
                    // rather than control texts; a caller that passes one of them with different
                    // spelling or case gets the base result instead of these words.
                    return "重新";
                case "localizerCommonly_Remind_ControlLostFocus":
                    return "你失去的焦點。但您是否仍願意再作進一步的操作。若不，請沿行前操作步驟。";
                case "localizerCommonly_Remind_InitialPmElementAutoNumber_DialogTitle":
                    return "款項類別自動加[1]";
                case "localizerCommonly_Remind_InitialPmElementAutoNumber_DialogContents":
                    // The bracketed [0] and [1] are plain text, not composite format items, so
                    // string formatting would leave them untouched and substitute no argument into
                    // them.
                    return "系統散發全新款項類別過程須自動把編號由[0]修改為[1]，是否繼續?";
                case "localizerCommonly_Remind_UserHaveNoRightToFix_DialogTitle":
                    return "您沒有權限作修改";
                case "localizerCommonly_Remind_UserHaveNoRightToFix_DialogContents":
                    return "您沒有權限作修改,若要解決,請聯絡系統管理員.";


                // Several common resources, such as this cancel text and the message-box cancel
                // caption, return the same word, so they need changing together to keep the
                // buttons consistent.
                case "localResources_Common_Cancel":
                    return "取消";
                case "localResources_Common_DependentModuleUpdateError":
                    return "你選擇的貨品,已被占用,已被鎖定,無法操作";
                case "localResources_Common_Message":
                    return "Message";
                case "localResources_Common_MessageParam":
                    return "為確保資料正確及防止資料同時被多個使用者更新，若此程序有進行中之更新，而該程序與您現在作出之更新指令為關聯時，系統將不能進行更新。請先確定沒有其他人正進行編修及已關閉其他任何已開啟之關聯程序，然後再試一遍。";
                case "localResources_Common_MsgTextBlock_Caption":
                    return "程序結束警告";
                case "localResources_Common_MsgTextBlock_CancelButtonContent":
                    return "取消";
                case "localResources_Common_NonBodyHasTakenDataException":
                    return "目前並未做上線資料，暫時無法使用";
                case "localResources_Common_Ok":
                    return "OK";
                case "localResources_Common_Save":
                    return "Save";
                // This label has no statements of its own, so it shares the default branch that
                // follows: the Warning key is answered by the base lookup, not by a literal here.
                case "localResources_Common_Warning":

                // Any key not matched above or below, including null and numeric codes absent from
                // this list, is passed unchanged to the base implementation, and its answer is
                // returned as is.
                default:
                    return base.GetStringOverride(key);

                // From here on the keys are numeric codes written as strings; matching is textual,
                // so a caller holding a number must convert it without padding or separators: 2067
                // becomes "2067", while "02067" or "2,067" falls to the default branch.
                case "200": { return "未經授權的操作。"; }
                case "408": { return "伺服器無法讀取修改版本的資訊。"; }
                case "503": { return "伺服器無法處理相關請求。"; }
                case "201": { return "伺服器執行錯誤。"; }
                case "2067": { return "已存在相同或相似資料，違反 Unique Keys 的條件。"; }
                case "2416": { return "此程序已被鎖定，目前無法操作。"; }
                case "3617": { return "執行期間發生錯誤，並被指示捨棄。"; }
                case "4060": { return "無法使用指名的資料庫。"; }
                case "4182": { return "先前的剖析錯誤，因此無法執行。"; }
                case "6522": { return "與預存程序相關的 .NET Framework 錯誤。"; }
                case "8585": { return "查詢有不明確的欄參考資訊。"; }
                // The codes from 50000 up map to application messages; the sequence has gaps, and
                // a missing code such as 50001 or 50007 gets the base result rather than a message
                // from this list.
                case "50002": { return "新增單位主檔紀錄時，找不到指定的客戶 ID。"; }
                case "50003": { return "新增租賃單主檔時，找不到指定的客戶 ID。"; }
                case "50004": { return "新增租賃單主檔時，找不到指定的單位 ID。"; }
                case "50005": { return "新增租賃單主檔時，找不到指定的店鋪類別 ID。"; }
                case "50006": { return "新增租賃單主檔時，找不到指定的法人客戶 ID。"; }
                case "50008": { return "付款單所列之應收或暫收項目於其左側之來源欄位呈現填白，網頁顯示「請輸入有效的應收或暫收ID」，經查該項目原為空白，推測係為其他付款單作廢後之結果。"; }
                case "50009": { return "新增租賃單主檔時，找不到指定的客戶 ID。"; }
                case "50010": { return "新增租賃單歷史紀錄主檔時，找不到租賃單 ID。"; }
                case "50016": { return "發現此應收明細資料已有其他付款單使用中，無法取消收取!"; }
                case "50020": { return "[原幣總收訂金] 和 [原幣總收預收租金] 不可為負數。"; }
                case "50021": { return "祇能修改非系統自動新增的項目記錄。"; }
                case "50022": { return "新增租賃單明細紀錄主檔時，找不到指定的計算公式識別碼。"; }
                case "50023": { return "新增租賃單明細紀錄主檔時，找不到指定的租賃店鋪類別識別碼。"; }
                case "50024": { return "伺服器無租賃設定參數主檔。"; }
                case "50025": { return "租金佣金計算表參數「單位類型」為「停車位」的租金計算公式識別碼與「租金日期」有誤。"; }
                case "50026": { return "使用佣金表之租金日期早於系統參數日期，佣金已被鎖定調整。"; }
                case "50027": { return "應收款項控制主檔的「帳款總額」應大於 0，方可和應收記錄明細檔的帳款總額加總值做比對。"; }
                case "50028": { return "租賃單主檔中之「調整計算起始日期」應不得為空值。"; }
                case "50029": { return "應收款項中各欄位值不為負值。"; }
                case "50030": { return "應收款項控制主檔的[應收調整原因]必須輸入。"; }
                case "50032": { return "此契約已為封存狀態，不可修改。"; }
                case "50035": { return "作廢付款單時，應收/暫收已經全數收取。"; }
                case "50036": { return "新增租賃單主檔時，此單位已有生效中之租賃單存在。"; }
                case "50037": { return "新增租賃單主檔時，找不到指定的租賃主檔識別碼。"; }
                case "50038": { return "刪除租賃單主檔時，找不到指定的租賃單識別碼。"; }
                case "50039": { return "此租賃單明細識別碼已被修改，要進行更新動作前，必須先重新讀取。"; }
                case "50044": { return "依指定之授權服務參數設定之狀態，本次組『我公司資料詳情』已超過組數限制，無法再新增或更新。"; }
                case "50045": { return "租賃單中的合併收費計算標準值在租賃設定檔的合併收費計算標準值中找不到。"; }
                case "50046": { return "在作生效前，請先設[管理費收費計算層數]或[租金收費計算層數]為「2」。"; }
                case "50047": { return "發現其伴同單狀態異常，請洽系統管理員！"; }
                case "50048": { return "已有記錄於此年月, 系統不可刪除此筆月份記錄。"; }
                case "50049": { return "未能取消應收調整中的未領取之代收款; 請先將之領取和退回, 方可取消應收調整。"; }
                case "50050": { return "租金日期必須大於租賃生效日期。"; }
                case "50056": { return "最後識別碼如有數字欄位時，其數字值必需大於或等於「起始值」且小於或等於「結束值」範圍之間。"; }
                case "50060": { return "收款單流程在結束時核對金額會有出入。"; }
                case "50064": { return "此單位不在租賃期間。"; }
                case "50065": { return "不可進行生效；此租賃生效日已找到相同單位且在租賃期間的電子出單，抑或已存在區間重疊的租賃。"; }
                case "50066": { return "取消預付租金中的未領取之代收款; 請先將之領取和退回，方可取消或鎖定預付租金。"; }
                case "50067": { return "合併租賃店鋪時, [合併租賃店鋪對象] 至少要有一項。"; }
                case "50068": { return "合併租賃店鋪時, [取得店鋪對象] 只可有兩項。"; }
                case "50069": { return "合併租賃店鋪時, [被合併店鋪對象] 至少要有一項。"; }
                // The message for 50070 repeats its own code inside the text, so renumbering this
                // case also means editing the literal.
                case "50070": { return "數據不完整 #50070, 請與系統組聯絡。"; }
                case "50071": { return "不可在此租賃之新店落成日期起至釋回日期前有生效中的其他租賃單存在。"; }
                case "50073": { return "不可在此合併租賃前日起至合併租賃生效日前，有生效的租賃停車位存在。"; }
                case "50078": { return "租賃單明細的起始日已經大於 '釋回日期', 請修改租賃單明細日期或取消生效后, 修改租賃單主檔的 '釋回日期'."; }
                case "50079": { return "更新租賃單明細時, 租賃單明細的起始日已經大於 [釋回日期], 請先修改[單位狀態檔]的[釋回日期]或取消生效租賃單."; }
                case "50080": { return "輸入此釋回日期必須大於或等於此租賃最後一筆租金明細的日期。"; }
                case "50081": { return "更新此釋回日期後會導致某些租賃單明細資料變成不正確, 請先修改那些日期完畢才行."; }
                case "50082": { return "如果已用此金額付款, 必須先取消某些付款單."; }
                case "50083": { return "應收的 [已收取的金額] 不可為負數！."; }
                case "50084": { return "此收費之付款單不必進行作廢！"; }
                case "50085": { return "金額不可為負數！"; }
                case "50087": { return "找不到指定的付款單識別碼。"; }
                case "50089": { return "參數設定檔資料可能已遭異常刪除，請聯絡系統管理員!"; }
                case "50091": { return "應收記錄明細檔的[原幣未付金額]不可為負數。"; }
                case "50092": { return "如果已用此受款單匯出, 必須先[收款作廢]."; }
                case "50099": { return "新增租賃單時，找不到指定的租賃店鋪類別 ID。"; }
                case "50100": { return "新增租賃單時，指定的租賃店鋪類別內有單位已被租出。"; }
                case "50101": { return "新增租賃單時，找不到指定的單位 ID。"; }
                case "50104": { return "租金單價已被凍結不可在生效前修改。"; }
                case "50105": { return "解除生效前，變更過的租金單價無法回復。"; }
                case "50108": { return "無法轉回非固定金額項目租金。"; }
                case "50119": { return "成交日期必須介於成交起始日期與成交結束日期之間。"; }
                case "50125": { return "請依照租賃終止單取消付款。"; }
                case "50133": { return "如已委託帳單代繳, 必須先取消帳單代繳."; }
                case "50144": { return "電子出單不可手動作廢."; }
                case "50147": { return "[法幣天數]欄位的值必須大於或等於「零」。"; }
                case "50148": { return "[原幣未付金額]欄位的值必須大於或等於「零」，且必須小於或等於[原幣收入金額]欄位的值。"; }
                case "50149": { return "找不到[法幣兌原幣轉換率]欄位的值。"; }
                case "50150": { return "啟用【租金免稅金額計入收益表】不可撤銷。"; }
                case "50151": { return "應收性質不可修改。"; }
                case "50152": { return "計入租金及收益計算表標記錯誤。"; }
                case "50153": { return "應收性質與計入收益表標記不匹配。"; }
                case "50154": { return "佣金會計項目錯誤。"; }
                case "50155": { return "租賃單已有「成功註冊」之電子出單，禁止選擇註冊類型為空白。"; }
                case "50300": { return "租賃單異常：內部收費初值與主檔或明細不一致。"; }
                case "50301": { return "無法操作；公司及有關「店」的歸屬類型已有實際營運數據，應轉往「商場」配置營運設施及商戶。"; }
                case "50302": { return "無法操作；公司及有關「店」的歸屬類型已進行開售作業，應轉往「商場」配置營運設施及商戶。"; }
                case "50303": { return "警告：公司及有關「店」的歸屬類型已進行開售作業。溫馨提示：在使用本功能前，應先按會計服務合約及物業管理服務合約的要求，做好相應的處理措施，例如填妥回條、向會計核數師通報單位佔用狀況的更改，以及填妥檢查清單等行政措施，以維持營運設施與會計記錄的一致性。"; }
                case "50304": { return "無法操作；屬於公司及有關「店」的歸屬類型已有實際營運數據，無法修改歸屬類型。"; }
                // This literal packs a numbered list into one string, with semicolons between
                // items; it is returned whole, and no line breaks are added here.
                case "50306": { return "1.列印合同-『隱藏』『空出』『酬金』『訂金』『租金增長率』；2.租金及佣金的調整-『租金』『按金』『租金的累積減免』『租金的一次性特別折扣』'佣金';'租金_租金調整後';3.應收_租金：'租金累積/一次性特別折扣';4.租賃單歷史：隨租賃單調整而變更的"; }
                case "50307": { return "1.註冊-『租賃資料』修改；2.租賃單歷史-自動影響『平均佣金/租金』『租賃面積_銷售』；3.租賃調整-『內部收費』"; }
                case "50308": { return "[客戶所屬集團] 不可以是他自己。"; }
                case "50309": { return "如有歸屬客戶時, 情況必須為 [集團]."; }
                case "50401": { return "該應收已存在於應收調整單中！"; }
                case "50403": { return "應收不存在或已被刪除！"; }
                case "50404": { return "不能指定代替自己！"; }
                case "50405": { return "[付款單ID] 參數值是錯誤的！"; }
                case "50406": { return "應收調整單內存在相關連值，請一次過輸入或回寫！"; }
                case "50408": { return "應收調整單內已發生變更，請重新整理！"; }
                case "50409": { return "找不到指定的後擔保人主檔資料！"; }
                case "50413": { return "發現該客戶已經被其他付款單收取，不可以被取消 [屬於客戶]"; }
                case "50414": { return "未能成功開立扣帳憑單。"; }
                case "50415": { return "加接第三期租酬影響日期不可小於服務計劃電腦開賬日期。"; }
                // Codes 50500 to 50504 form a run of posting-failure messages; the first three
                // differ only in the cause they name, so the caller picks the code and this method
                // only maps it to words.
                case "50500": { return "應收記賬失敗，因為登入到財務系統出現問題。"; }
                case "50501": { return "應收記賬失敗，因為連通到財務系統出現問題。"; }
                case "50502": { return "應收記賬失敗，因為根據文檔的資料，在財務服務上未能執行記賬。"; }
                case "50503": { return "不正確的文件格式，未能執行記賬。"; }
                case "50504": { return "應收記賬失敗，因為在應收系統內列出的應收無法被享有者與界別、或未記賬的條件找到。"; }
                // The 50600 run continues up to 50622 with gaps; each code returns one fixed
                // sentence, and none of them takes format arguments, since none contains a brace
                // placeholder.
                case "50600": { return "系統找不到 Fabrikam.TransmitSetting 或 OmiServiceArea.SoGn 的設定值。"; }
                case "50601": { return "未能成功開立扣帳單。"; }
                case "50602": { return "發現不正確銀行戶口，有可能是解約或被刪除。"; }
                case "50603": { return "發現不正確宣傳攤款合約，有可能是待確認(徵求)或被刪除。"; }
                case "50604": { return "發現不正確銷售項目，有可能是被終止或被刪除。"; }
                case "50605": { return "發現不正確的租賃主檔，有可能不具有費用明細記錄或已被刪除。"; }
                case "50606": { return "費用明細記錄不等於0（零）非固定金額的記錄。"; }
                case "50607": { return "費用明細記錄的最大單價不等於0（零），未能處理調整後租金為0（零）。"; }
                case "50608": { return "契約類別沒有預設處理方式，或者超出安全參數範圍。"; }
                case "50609": { return "在預選天數，發現可用累積 app 途徑計價中，尚有未記錄的在途個人恆常轉帳的客戶資料。"; }
                case "50610": { return "只限以最大金額應收款設定為固定應收款類別。"; }
                case "50611": { return "根據文檔內的額滿日期應該在前一個月,或開戶日期不正確。"; }
                case "50612": { return "發生錯誤 - 從文件抽取「記帳月份」並轉換成日期。"; }
                case "50613": { return "戶口唯一編號屬未知。"; }
                case "50614": { return "發現已重設(Reset)銀行戶口，有可能是被刪除。"; }
                case "50615": { return "未能成功開立扣帳單，因為存在更多交易頁。"; }
                case "50616": { return "無法處理此付款單，查詢匯出 MII 款項類別費用記錄 XML 文件錯誤。"; }
                case "50617": { return "【代訂】  參照碼[ ]在修改或刪除時沒有找到. （請確認該單位沒有發生暫收轉應收作業。如果有，請聯絡系統管理員）"; }
                case "50618": { return "【請在[應收歷代調整表]中作「租金不調整」後,再做此操作】"; }
                case "50619": { return "應收調整單-檢查[應收調整原因]輸入之金額，是否已更新至[應收記錄明細檔]。"; }
                case "50620": { return "無法再引用電子匯款XML, 因為[帳本年度]+[帳型]+[銀行]+[建立日期]有重複, 請刪除相關資料檔."; }
                case "50621": { return "無法再引用電子匯款XML, 現有[銀行XML檔]的記錄, 與此XML檔的[收款期限截數日]完全重複, 請刪除相關資料檔且重新產生XML."; }
                case "50622": { return "鎖定已確認(有簽核姓名和末次已核實的電腦開賬日期)的租金單價之銀行戶口及轉帳戶的資訊不可再修改。"; }
                // This is the highest code handled; any larger or unlisted code, such as 50701,
                // reaches the default branch and gets the base result.
                case "50700": { return "基本法律阻礙：請聯絡系統管理員解決。"; }
            }
        }
    }
}
