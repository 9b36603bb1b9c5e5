/*
 * Deletes one expert's imported evaluation records for the selected testee group once the user
 * confirms, then rebuilds the visible expert list from the records that remain. The expert name
 * comes from the clicked ribbon button and the group from the selected item in the testee list
 * box. Matching records are removed from _model.FceDataImported, and _listBoxExperts is rebound to
 * a new CollectionViewSource filtered by ExpertFilter. All user-facing texts are read from
 * application resources.
 */
using Caliburn.Micro;
using FuzzyComprehensiveEvaluation.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Docking;
using yaanp.DataStructures;
using yaanp.Models;
using yaanp.UiUtilities;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveExpert(object sender)
        {
            // Removal is refused while fewer than two experts are listed; the warning's format
            // string receives a line break and the application name as its two arguments.
            if (ExpertNames is null || ExpertNames.Count <= 1)
            {
                string caption = Application.Current.FindResource("StrMessage").ToString();
                string messageOnlyOneExpert = Application.Current.FindResource("StrWarning_OnlyOneExpertRemain").ToString();
                string applicationName = Application.Current.FindResource("StrApplication").ToString();
                MessageBox.Show(string.Format(messageOnlyOneExpert, "\r\n", applicationName),
                        caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // The expert name is the button's Name, so any sender that is not a named
            // RadRibbonButton makes the call do nothing.
            if (sender == null)
                return;

            var paramString = sender as RadRibbonButton;
            if (paramString == null)
                return;

            if (paramString.Name == null)
                return;

            var expertName = paramString.Name.ToString();

            string removeExpertTitle = Application.Current.FindResource("StrDeleteExpertTitle").ToString();
            string messageRemoveExpert = Application.Current.FindResource("StrDeleteExpertConfirmation").ToString();
            string messageRemoveExpertName = Application.Current.FindResource("StrDeleteExpert_Expert").ToString();
            string messageRemoveExpertAsk = Application.Current.FindResource("StrDeleteExpert_Question").ToString();

            string selectedGroup = null;
            // The group is the Name of the selected TextPair; with no selection the user is asked
            // to pick a group and nothing is changed.
            if (_listBoxTestee.SelectedItem != null && _listBoxTestee.SelectedItem is TextPair)
                selectedGroup = ((TextPair)_listBoxTestee.SelectedItem).Name;

            if (selectedGroup is null)
            {
                string noTesteeExceptionTitle = Application.Current.FindResource("StrNoTesteeExceptionTitle").ToString();
                string message = Application.Current.FindResource("StrAlert_SelectAGroup").ToString();
                MessageBox.Show(message, noTesteeExceptionTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            string separator = "\r\n";
            // The confirmation shows the group and the expert on separate lines, and only a No
            // answer cancels.
            var message2 = string.Concat(new string[] { messageRemoveExpert, separator, selectedGroup, separator, messageRemoveExpertName, separator, expertName, separator, messageRemoveExpertAsk });
            MessageBoxResult result = MessageBox.Show(message2, removeExpertTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.No)
                return;

            // Matches are gathered first and removed in a second loop, so FceDataImported is not
            // modified while it is being enumerated.
            List<FCEModel> fces_1 = new List<FCEModel>();
            string fceGroup;
            string testeeName = "";

            foreach (var item in _model.FceDataImported)
            {
                // Only records holding exactly one testee scored by exactly one examiner are
                // removal candidates; all other records are kept.
                if (item.Testees is null || item.Testees.Length != 1)
                    continue;

                var testees = item.Testees[0];
                if (testees == null || testees.ExaminerScores is null || testees.ExaminerScores.Length != 1)
                    continue;
                try
                {
                    // The group is everything after the first "(" plus the single character that
                    // follows it, so "x(_g" gives "g"; a name without "(" is used whole.
                    var index = testees.Name.IndexOf("(");

                    if (index >= 0)
                        fceGroup = testees.Name.Substring(index + 2);
                    else
                        fceGroup = testees.Name;

                    testeeName = testees.ExaminerScores[0].Name.ToString();
                    if (fceGroup == selectedGroup)
                    {
                        // An examiner matches either the full expert name or that name without its
                        // last two characters, so button name "E1_x" matches examiner "E1". A name
                        // shorter than two characters makes Substring throw, and the empty catch
                        // then keeps the record.
                        if (expertName == testeeName)
                            fces_1.Add(item);
                        else if (expertName.Substring(0, expertName.Length - 2) == testeeName)
                            fces_1.Add(item);
                    }
                }
                catch (Exception) { }
            }

            foreach (var item in fces_1)
                _model.FceDataImported.Remove(item);

            // The distinct examiner names of the selected group are collected from every remaining
            // record, including records with several testees.
            List<string> remainingNames = new List<string>();

            foreach (var fce in _model.FceDataImported)
            {
                foreach (var item in fce.Testees)
                {
                    string name1;

                    try
                    {
                        // A testee name that cannot be parsed ends the method here, before the
                        // expert list is rebuilt, but records already removed stay removed.
                        var index = item.Name.IndexOf("(");
                        if (index >= 0)
                            name1 = item.Name.Substring(index + 2);
                        else
                            name1 = item.Name;
                    } catch (Exception) {
                        MessageBox.Show("The data file has a wrong format.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return; }

                    if (name1 == selectedGroup)
                    {
                        foreach (var i in item.ExaminerScores)
                        {
                            if (!remainingNames.Contains(i.Name.ToString()))
                                remainingNames.Add(i.Name.ToString());
                        }
                    }
                }
            }

            List<TextPair> newExpNames = new List<TextPair>();
            string name;
            string newExpName;
            foreach (var i in remainingNames)
            {
                // Each name is split into a TextPair of the text before "(" and the text after "("
                // plus one character, so "Kim(_A" gives ("Kim", "A"). Without "(" the second part
                // is empty.
                var index = i.IndexOf("(");
                name = "";
                newExpName = "";
                if (index >= 0)
                {
                    name = i.Substring(0, index);
                    newExpName = i.Substring(index + 2);
                }
                else
                    name = i;

                var ePair = new TextPair(name, newExpName);

                newExpNames.Add(ePair);
            }
            ExpertNames = new ObservableCollection<TextPair>(newExpNames);

            // A fresh view is built over the new collection, and ItemsSource is cleared before the
            // new view is assigned to it.
            _filteredExpert = new CollectionViewSource();
            _filteredExpert.Filter += ExpertFilter;
            _filteredExpert.Source = ExpertNames;
            _listBoxExperts.ItemsSource = null;
            _listBoxExperts.ItemsSource = _filteredExpert.View;

            string title = Application.Current.FindResource("StrMessage").ToString();
            string removedHead = Application.Current.FindResource("StrExpertRemoved").ToString();
            string removedExpert = Application.Current.FindResource("StrExpertRemoved_Expert").ToString();
            string removedTail = Application.Current.FindResource("StrExpertRemoved_Done").ToString();
            var message3 = string.Concat(new string[] { removedHead, separator, selectedGroup, separator, removedExpert, separator, expertName, separator, removedTail });
            // The completion alert repeats the confirmation's line-separated layout of group and
            // expert.
            UiUtilities.UiUtilities.ShowDesktopAlert(
                    title, message3, 3000,
                    null, MessageLevel.Information, true, true);
        }
    }
}
