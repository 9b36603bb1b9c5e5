/*
 * Holds the colours and shadow state bound to the time-since-last-save button, and merges a
 * freshly built set of judgement matrices with the previous set. RestoreMatricesData clones the
 * new set and walks its control, cluster and node matrices, pairing each one with an old matrix by
 * node or cluster name. For each pair, IsJudgementMatriceDataChanged decides between two paths:
 * the old comparison values are carried across by option names, or only the old lower element ids
 * are kept. Each matrix handled is then recalculated, given its changed flag with notifications
 * off, and refreshed. Setting the shadow flag also drives the shadow opacity property, so views
 * bound to either stay in step.
 */
using System;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using System.Runtime.CompilerServices;
using yaanp.Models;
using AnpLib.JudgementMatrix;
using System.Windows.Media;
using System.Windows.Threading;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        private Brush _timeToLastSaveButtonForeground;

        //在上一次保存参数之后的时间的按钮的前景色
        public Brush TimeToLastSaveButtonForeground
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]

            get { return _timeToLastSaveButtonForeground; }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                _timeToLastSaveButtonForeground = value;
                // Raises the property change through the Screen base so the bound button repaints
                // with the new brush.
                NotifyOfPropertyChange(() => TimeToLastSaveButtonForeground);
            }
        }

        private Brush _timeToLastSaveButtonBackground;

        //在上一次保存参数之后的时间的按钮的背景色
        public Brush TimeToLastSaveButtonBackground
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]

            get { return _timeToLastSaveButtonBackground; }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                _timeToLastSaveButtonBackground = value;
                NotifyOfPropertyChange(() => TimeToLastSaveButtonBackground);
            }
        }

        private bool _showTimeToLastSaveButtonShadow;

        //在上一次保存参数之后的时间的按钮的是否显示阴影
        public bool ShowTimeToLastSaveButtonShadow
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]

            get { return _showTimeToLastSaveButtonShadow; }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // The opacity is derived from the flag, true giving 1 and false giving 0, and its
                // own notification fires before the flag's.
                _showTimeToLastSaveButtonShadow = value;
                if (_showTimeToLastSaveButtonShadow)
                    TimeToLastSaveButtonShadowOpacity = 1;
                else
                    TimeToLastSaveButtonShadowOpacity = 0;
                NotifyOfPropertyChange(() => ShowTimeToLastSaveButtonShadow);
            }
        }


        private int _timeToLastSaveButtonShadowOpacity;

        //在上一次保存参数之后的时间的按钮的阴影不透明度
        public int TimeToLastSaveButtonShadowOpacity
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]

            get { return _timeToLastSaveButtonShadowOpacity; }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                _timeToLastSaveButtonShadowOpacity = value;
                // Notifies on every assignment, even when the value is unchanged.
                NotifyOfPropertyChange(() => TimeToLastSaveButtonShadowOpacity);
            }
        }


        /// <summary>
        /// Supplies the scale whose GetReciprocal turns a comparison entered in the opposite
        /// direction into the value for this direction.
        /// </summary>
        private MainModel _model;

        /// <summary>
        /// Returns a clone of newData merged with oldData; the loops change only the clone's
        /// matrices, and oldData is only read.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]

        private JudgementMatrices RestoreMatricesData(JudgementMatrices newData, JudgementMatrices oldData)
        {

            // All later assignments go to this clone, which is what the caller receives.
            var jms = ((JudgementMatrices)newData.Clone()); 

            // Control matrices are paired by OneNodeName alone, and the first old matrix with that
            // name wins.
            foreach (var itemsOfNewMatrices in jms.ControlMatrices)
            {
                JudgementMatrix itemOfOldMatrices = null;
                foreach (var item1 in oldData.ControlMatrices)
                {
                    if (item1.OneNodeName == itemsOfNewMatrices.OneNodeName)
                    {
                        itemOfOldMatrices = item1;
                        break;
                    }
                }

                // Stays false when there is no old match or when the data are judged unchanged, so
                // such matrices end up marked as not changed.
                bool isChanged = false;
                if (itemOfOldMatrices != null)
                {
                    // When ids or values differ, the old matrix's changed flag is kept and each
                    // comparison is filled from the old one by option names; otherwise only the
                    // old lower element ids are copied onto the new matrix.
                    if (IsJudgementMatriceDataChanged(itemsOfNewMatrices, itemOfOldMatrices))
                    {
                            isChanged = itemOfOldMatrices.IsChanged;


                            foreach (var relv in itemsOfNewMatrices.RelativeValues)
                            {
                                RelativeValue relv1 = null;
                                foreach (var relv2 in itemOfOldMatrices.RelativeValues)
                                    if (relv.NameOfOptionOne == relv2.NameOfOptionOne && relv.NameOfOptionAnother == relv2.NameOfOptionAnother)
                                    {
                                        relv1 = relv2;
                                        break;
                                    }

                                // Only a positive old value counts as entered, so a zero leaves
                                // the clone's value and falls through to the reversed search.
                                if (relv1 != null && relv1.RelativeValueNumeric > 0)
                                    relv.RelativeValueNumeric = relv1.RelativeValueNumeric;
                                else
                                {
                                    // Looks for the same two options stored the other way round,
                                    // for example an old entry of B against A when the new entry
                                    // is A against B.
                                    RelativeValue relv2 = null;
                                    foreach (var relv3 in itemOfOldMatrices.RelativeValues)
                                    {
                                        if (relv.NameOfOptionOne == relv3.NameOfOptionAnother && relv.NameOfOptionAnother == relv3.NameOfOptionOne)
                                        {
                                            relv2 = relv3;
                                            break;
                                        }
                                    }

                                    // If the old B against A was 3, the new A against B gets the
                                    // scale's reciprocal of 3; with no positive match either way
                                    // the clone's value stays.
                                    if (relv2 != null && relv2.RelativeValueNumeric > 0)
                                        relv.RelativeValueNumeric = _model.Scale.GetReciprocal(relv2.RelativeValueNumeric);
                                }
                            }


                    }
                    else
                        itemsOfNewMatrices.SetLowerElementsId(itemOfOldMatrices.LowerElementsId);
                }

                // Runs for every control matrix, matched or not, so derived results reflect the
                // merged values.
                itemsOfNewMatrices.Calculate();
                // Notifications are switched off while IsChanged is set, and Refresh afterwards
                // lets bound views pick up the whole recalculated matrix.
                itemsOfNewMatrices.IsNotifying = false;
                itemsOfNewMatrices.IsChanged = isChanged;
                itemsOfNewMatrices.IsNotifying = true;
                itemsOfNewMatrices.Refresh();
            }

            // Cluster matrices are grouped by ClusterName; itemsOfNewMatrices here holds the
            // matching group from oldData.
            foreach (var items in jms.NetworkClusterMatrices)
            {
                JudgementMatricesOfANetwork itemsOfNewMatrices = null;
                foreach (var items1 in oldData.NetworkClusterMatrices)
                {
                    if (items.ClusterName == items1.ClusterName)
                    {
                        itemsOfNewMatrices = items1;
                        break;
                    }
                }

                // A cluster group with no old counterpart is left as cloned, neither recalculated
                // nor refreshed here.
                if (itemsOfNewMatrices != null)
                {
                    foreach (var item in items.Matrices)
                    {
                        // Despite its name, itemOfNewMatrices is the old matrix with the same
                        // OneNodeName inside the matched old group.
                        JudgementMatrix itemOfNewMatrices = null;
                        foreach (var item1 in itemsOfNewMatrices.Matrices)
                        {
                            if (item1.OneNodeName == item.OneNodeName)
                            {
                                itemOfNewMatrices = item1;
                                break;
                            }
                        }

                        bool isChanged = false;
                        if (itemOfNewMatrices != null)
                        {
                            // Same rule as for control matrices: differing data keeps the old flag
                            // and merges values, equal data copies the old lower element ids.
                            if (IsJudgementMatriceDataChanged(item, itemOfNewMatrices))
                            {
                                    isChanged = itemOfNewMatrices.IsChanged;


                                    foreach (var relv in item.RelativeValues)
                                    {
                                        RelativeValue relv1 = null;
                                        foreach (var relv2 in itemOfNewMatrices.RelativeValues)
                                            if (relv.NameOfOptionOne == relv2.NameOfOptionOne && relv.NameOfOptionAnother == relv2.NameOfOptionAnother)
                                            {
                                                relv1 = relv2;
                                                break;
                                            }

                                        // A positive value stored in the same option order is
                                        // copied as it is.
                                        if (relv1 != null && relv1.RelativeValueNumeric > 0)
                                            relv.RelativeValueNumeric = relv1.RelativeValueNumeric;
                                        else
                                        {
                                            RelativeValue relv2 = null;
                                            foreach (var relv3 in itemOfNewMatrices.RelativeValues)
                                            {
                                                if (relv.NameOfOptionOne == relv3.NameOfOptionAnother && relv.NameOfOptionAnother == relv3.NameOfOptionOne)
                                                {
                                                    relv2 = relv3;
                                                    break;
                                                }
                                            }

                                            // Otherwise a positive value stored in reverse order
                                            // is converted through the scale's reciprocal.
                                            if(relv2 != null &&  relv2.RelativeValueNumeric > 0)
                                            relv.RelativeValueNumeric = _model.Scale.GetReciprocal(relv2.RelativeValueNumeric);
                                        }
                                    }


                            }
                            else
                                item.SetLowerElementsId(itemOfNewMatrices.LowerElementsId);
                        }

                        // Every matrix in a matched cluster group is recalculated and refreshed,
                        // whether or not an old matrix was found for it.
                        item.Calculate();
                        item.IsNotifying = false;
                        item.IsChanged = isChanged;
                        item.IsNotifying = true;
                        item.Refresh();
                    }
                }
            }


            // Node matrices follow the cluster pattern, again grouped by ClusterName against
            // oldData.
            foreach (var items in jms.NetworkNodeMatrices)
            {
                JudgementMatricesOfANetwork itemsOfNewMatrices = null;
                foreach (var items1 in oldData.NetworkNodeMatrices)
                {
                    if (items.ClusterName == items1.ClusterName)
                    {
                        itemsOfNewMatrices = items1;
                        break;
                    }
                }

                if (itemsOfNewMatrices != null)
                {
                    foreach (var item in items.Matrices)
                    {
                        JudgementMatrix itemOfNewMatrices = null;
                        foreach (var item1 in itemsOfNewMatrices.Matrices)
                        {
                            // Node matrices link two nodes, so both OneNodeName and
                            // AnotherNodeName must match.
                            if (item1.OneNodeName == item.OneNodeName && item1.AnotherNodeName == item.AnotherNodeName)
                            {
                                itemOfNewMatrices = item1;
                                break;
                            }
                        }

                        bool isChanged = false;
                        if (itemOfNewMatrices != null)
                        {
                            // On differing data the old changed flag is carried over before the
                            // values are merged.
                            if (IsJudgementMatriceDataChanged(item, itemOfNewMatrices))
                            {
                                    isChanged = itemOfNewMatrices.IsChanged;
                                    foreach (var relv in item.RelativeValues)
                                    {
                                        RelativeValue relv1 = null;
                                        foreach (var relv2 in itemOfNewMatrices.RelativeValues)
                                        {
                                            if (relv.NameOfOptionOne == relv2.NameOfOptionOne &&
                                                relv.NameOfOptionAnother == relv2.NameOfOptionAnother)
                                            {
                                                relv1 = relv2;
                                                break;
                                            }
                                        }

                                        if (relv1 != null && relv1.RelativeValueNumeric > 0)
                                            relv.RelativeValueNumeric = relv1.RelativeValueNumeric;
                                        else
                                        {
                                            RelativeValue relv2 = null;
                                            foreach (var relv3 in itemOfNewMatrices.RelativeValues)
                                            {
                                                if (relv.NameOfOptionOne == relv3.NameOfOptionAnother &&
                                                relv.NameOfOptionAnother == relv3.NameOfOptionOne)
                                                {
                                                    relv2 = relv3;
                                                    break;
                                                }
                                            }

                                            // The reversed entry only counts when its value is
                                            // positive, the same test used for the direct entry.
                                            if (relv2 != null && relv2.RelativeValueNumeric > 0)
                                                relv.RelativeValueNumeric = _model.Scale.GetReciprocal(relv2.RelativeValueNumeric);
                                        }
                                    }



                            }
                            else
                                item.SetLowerElementsId(itemOfNewMatrices.LowerElementsId);
                        }

                        // As with the other kinds, the flag is set with notifications off and a
                        // single Refresh follows.
                        item.Calculate();
                        item.IsNotifying = false;
                        item.IsChanged = isChanged;
                        item.IsNotifying = true;
                        item.Refresh();
                    }
                }
            }

            // Groups without an old counterpart keep the values they had in newData.
            return jms;
        }

        /// <summary>
        /// Reports true when the lower element ids differ in count or order, or when any relative
        /// value differs at the same position; returns false when either matrix is null.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool IsJudgementMatriceDataChanged(JudgementMatrix matrix, JudgementMatrix oldMatrix)
        {
            bool isDataChanged = false;
            int i = 0, j;
            if (matrix == null || oldMatrix == null)
                return false;

            // A different number of lower elements is enough to count as changed, so the
            // element-wise checks below never see lists of unequal length.
            if (matrix.LowerElementsId.Count == oldMatrix.LowerElementsId.Count)
                isDataChanged = false;
            else
                return true;

            // Ids are compared position by position, so the same ids in another order count as a
            // change.
            for (j = 0; j < matrix.LowerElementsId.Count; j++)
                if (matrix.LowerElementsId[j] != oldMatrix.LowerElementsId[j])
                {
                    isDataChanged = true;
                    break;
                }

            if (isDataChanged)
                return isDataChanged;

            // Relative values are paired by index only, so the old matrix is read at each position
            // the new one has.
            for (i = 0; i < matrix.RelativeValues.Count; i++)
            {
                // The tolerance of 1e-100 makes almost any difference count, for example 3 against
                // 3.0000001 is treated as changed.
                if (Math.Abs(matrix.RelativeValues[i].RelativeValueNumeric - oldMatrix.RelativeValues[i].RelativeValueNumeric) > 1e-100)
                {
                    isDataChanged = true;
                    break;
                }
            }


            return isDataChanged;
        }
    }
}
