using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation.Model;
using yaanp.DataStructures;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TesteeSelectionChanged(SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null)
            {
                return;
            }
            if (e.AddedItems.Count != 1)
            {
                return;
            }
            if (!(e.AddedItems[0] is TextPair))
            {
                return;
            }

            // The average list is refreshed before the examiner lookup, even if the lookup later
            // fails.
            PopulateExpertNamesAverage();

            string selectedTestee = ((TextPair)e.AddedItems[0]).Name;
            List<string> examiners = new List<string>();
            List<TextPair> expertPairs = new List<TextPair>();

            foreach (FCEModel fceModel in _model.FceDataImported)
            {
                foreach (Testee testee in fceModel.Testees)
                {
                    string testeeName;
                    try
                    {
                        // Names containing ", " (split so when the testee list is built) are compared
                        // using only the text after it. Other names are compared whole.
                        if (testee.Name.IndexOf(", ") >= 0)
                        {
                            testeeName = testee.Name.Substring(testee.Name.IndexOf(", ") + 2);
                        }
                        else
                        {
                            testeeName = testee.Name;
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("\u0552\u0576\u0579\u0578\u0580 \u054d\u056d\u0561\u056c \u0570\u0565\u0580\u0578\u057d \u0561\u0576\u0578\u0582\u0576", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    if (testeeName == selectedTestee)
                    {
                        foreach (ExaminerScore score in testee.ExaminerScores)
                        {
                            // Each examiner is kept once, even if they scored the same testee in
                            // several imported models.
                            if (!examiners.Contains(score.Name))
                            {
                                examiners.Add(score.Name);
                            }
                        }
                    }
                }
            }

            foreach (string examiner in examiners)
            {
                string first;
                string second;
                int separatorIndex = examiner.IndexOf("-");
                // An examiner name without a hyphen (an online survey's expert) gets "-" as its
                // second part, so the key rebuilt from the pair ends in "--" and is the bare name.
                if (separatorIndex < 0)
                {
                    first = examiner;
                    second = "-";
                }
                else
                {
                    first = examiner.Substring(0, separatorIndex);
                    second = examiner.Substring(separatorIndex + 1);
                }
                expertPairs.Add(new TextPair(first, second));
            }

            ExpertNames = new ObservableCollection<TextPair>(expertPairs);
            _filteredExpert = new CollectionViewSource();
            _filteredExpert.Filter += ExpertFilter;
            _filteredExpert.Source = ExpertNames;
            // Clearing ItemsSource first makes the list box rebind to the new view even when the
            // reference would otherwise look unchanged.
            _listBoxExperts.ItemsSource = null;
            _listBoxExperts.ItemsSource = _filteredExpert.View;

            // With no expert selected, the first expert is selected and the method returns without
            // loading any scores.
            if (_listBoxExperts.SelectedItem == null)
            {
                if (_listBoxExperts.Items != null && _listBoxExperts.Items.Count > 0)
                {
                    _listBoxExperts.SelectedIndex = 0;
                }
                return;
            }

            if (!(_listBoxExperts.SelectedItem is TextPair))
            {
                return;
            }

            TextPair testeePair = (TextPair)e.AddedItems[0];
            // The testee key is rebuilt as Comment, then ":", then Name, as ExpertSelectionChanged
            // builds it. This is the reverse order of the displayed pair, so the lookup key differs
            // from the name shown in the list.
            string testeeKey = testeePair.Comment + ":" + testeePair.Name;
            TextPair expertPair = (TextPair)_listBoxExperts.SelectedItem;
            string expertKey = expertPair.Name + "-" + expertPair.Comment;

            // A leading colon means the key is built from Name alone and the marker form is not
            // used.
            if (testeeKey[0] == ':')
            {
                testeeKey = testeePair.Name;
            }

            int expertKeyLength = expertKey.Length;
            // Two trailing hyphens mean expertKey is built from Name alone instead of the joined
            // pair. The index checks assume expertKey has at least two characters.
            if (expertKey[expertKeyLength - 1] == '-' && expertKey[expertKeyLength - 2] == '-')
            {
                expertKey = expertPair.Name;
            }

            try
            {
                // The grid and the current-selection labels change only if loading succeeds.
                List<FceCriterionDataForGridView> oriData = GetFceOriDataByExpertAndTestee(expertKey, testeeKey);
                FceOriData = new ObservableCollection<FceCriterionDataForGridView>(oriData);
                OriDataCurrentSelectedTestee = testeePair.Name;
                OriDataCurrentSelectedExpert = expertKey;
            }
            catch (Exception ex)
            {
                string caption = Application.Current.Resources["Error_File_Not_Found"].ToString();
                string content;
                try
                {
                    // The exception message is used as a resource key for a localized text. A
                    // missing key makes ToString throw, which falls through to the fixed English
                    // text.
                    content = Application.Current.Resources[ex.Message].ToString();
                }
                catch (Exception)
                {
                    content = "No source file found to display";
                }
                MessageBox.Show(_mainViewWindow, content, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

    }
}
