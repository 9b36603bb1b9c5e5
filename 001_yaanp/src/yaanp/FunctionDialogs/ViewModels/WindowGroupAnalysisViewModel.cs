/*
 * Builds, for a dialog, a table of how far a group of experts agree on each pairwise judgement of
 * a shared model, and exposes it through change-notifying properties for WPF binding. Bind runs
 * GenData once. GenData walks the first expert's control, network-cluster and network-node
 * matrices as a template and, for every compared pair, asks GetAPwValueOfExpert for each expert's
 * value. From those values it derives the Na count, a sign-disagreement flag, average, population
 * standard deviation, coefficient of variation and largest gap between experts. The full result
 * list is cached together with two filtered copies, and later Bind calls only switch which cached
 * list is shown in ExpertsOfViewByExpert. The three count-text properties rebuild their labels
 * from the cached list sizes on every read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using yaanp.DataStructures;
using yaanp.Exceptions;
using yaanp.Models;

namespace yaanp.FunctionDialogs.ViewModels
{
    /// <summary>
    /// Holds the generated lists between Bind calls, so one instance has to stay alive across
    /// filter changes for the cache to be reused; GenData runs only while _dataAll is still null.
    /// </summary>
    public class WindowGroupAnalysisViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Rows currently shown by the view; this class only replaces it with a new collection in
        /// Bind and never edits it in place.
        /// </summary>
        private ObservableCollection<GropuDataAnalysisResult> _expertsOfViewByExpert;
        /// <summary>
        /// Backing text for the three count labels; each is returned as stored only while its
        /// matching list is null, after which the getters overwrite it.
        /// </summary>
        private string _allDataText;
        private string _inverseDataText;
        private string _naDataText;

        /// <summary>
        /// Every analysed pair produced by GenData; null means nothing has been generated yet, and
        /// once set it is kept, so later Bind calls never read the model they are given.
        /// </summary>
        private List<GropuDataAnalysisResult> _dataAll;
        /// <summary>
        /// Subset of _dataAll whose IsInverse flag is set, kept in the same order as _dataAll.
        /// </summary>
        private List<GropuDataAnalysisResult> _dataInverse;
        /// <summary>
        /// Subset of _dataAll with a NaCount above zero, kept in the same order as _dataAll.
        /// </summary>
        private List<GropuDataAnalysisResult> _dataEmpty;

        #region Methods

        #region Public Methods
        /// <summary>
        /// Raised with plain string names, so the names passed in Bind and the setters must match
        /// the property names exactly or bound labels will not refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes the handlers synchronously on the calling thread, with this view model as the
        /// sender.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// The text fields start as empty strings so bound labels read a non-null value before the
        /// first Bind.
        /// </summary>
        public WindowGroupAnalysisViewModel()
        {
            _allDataText = "";
            _inverseDataText = "";
            _naDataText = "";
        }
        /// <summary>
        /// The first call with a non-null model generates and caches all three lists; every call
        /// then shows the list picked by filterType. If _dataAll is still null and the model is
        /// null, the method returns before the switch and leaves ExpertsOfViewByExpert untouched.
        /// </summary>
        public void Bind(MainModel model, GroupAnalysisFilterType filterType = GroupAnalysisFilterType.All)
        {
            if (_dataAll == null)
            {
                // Without a model there is nothing to analyse, and nothing below could run because
                // _dataAll would stay null.
                if (model == null)
                    return;
                else
                {
                    // GenData must finish before the two filtered lists are built, since both are
                    // taken from _dataAll.
                    _dataAll = GenData(model);
                    // Raised after _dataAll is assigned so the getter computes the count instead
                    // of returning the stored text.
                    OnPropertyChanged("AllDataText");

                    // Collects pairs where at least two experts answered with opposite signs, as
                    // decided by GenData.
                    _dataInverse = new List<GropuDataAnalysisResult>();
                    foreach (var item in _dataAll)
                    {
                        if (!item.IsInverse)
                            continue;
                        _dataInverse.Add(item);
                    }
                    OnPropertyChanged("InverseDataText");

                    // Collects pairs where at least one expert's read raised PwValueNaException; a
                    // NaCount of zero or below is skipped.
                    _dataEmpty = new List<GropuDataAnalysisResult>();
                    foreach (var item in _dataAll)
                    {
                        if (item.NaCount <= 0)
                            continue;
                        _dataEmpty.Add(item);
                    }
                    OnPropertyChanged("NaDataText");

                }
            }

            // At this point _dataAll is never null, because the null-model case returned above and
            // any other first call has just generated it.
            switch (filterType)
            {
                case GroupAnalysisFilterType.All:
                // Any filter value not listed below also falls through to showing every pair.
                default:
                    {
                        // The constructor copies the cached items into a new collection, so the
                        // view never holds the cached list itself.
                        ExpertsOfViewByExpert = new ObservableCollection<GropuDataAnalysisResult>(_dataAll);
                    }
                    break;
                case GroupAnalysisFilterType.Inversed:
                    {
                        // The first pass fills this list together with _dataAll, so the null check
                        // matters only if that pass did not finish.
                        if (_dataInverse == null)
                        {
                            _dataInverse = new List<GropuDataAnalysisResult>();
                            foreach (var item in _dataAll)
                            {
                                if (!item.IsInverse)
                                    continue;
                                _dataInverse.Add(item);
                            }
                        }
                        // A new collection is assigned even when the same filter is chosen twice,
                        // which raises notification and makes the view rebind.
                        ExpertsOfViewByExpert = new ObservableCollection<GropuDataAnalysisResult>(_dataInverse);
                    }
                    break;
                case GroupAnalysisFilterType.Empty:
                    {
                        // Same lazy rebuild as the inverse branch, using the NaCount test.
                        if (_dataEmpty == null)
                        {
                            _dataEmpty = new List<GropuDataAnalysisResult>();
                            foreach (var item in _dataAll)
                            {
                                if (item.NaCount <= 0)
                                    continue;
                                _dataEmpty.Add(item);
                            }
                        }
                        ExpertsOfViewByExpert = new ObservableCollection<GropuDataAnalysisResult>(_dataEmpty);
                    }
                    break;
            }
        }
        #region Private Methods
        /// <summary>
        /// The first expert is used only to enumerate matrices and pairs; each pair's values are
        /// then read from every expert by matching ids. Rows are appended in a fixed order: control
        /// pairs, then cluster pairs, then node pairs. An empty list comes back when AnpModelData
        /// or Experts is null or there are no experts.
        /// </summary>
        private List<GropuDataAnalysisResult> GenData(MainModel model)
        {
            List<GropuDataAnalysisResult> retValue = new List<GropuDataAnalysisResult>();

            // Localised prefixes for row labels: the first goes into cluster-matrix labels, the
            // second into node-matrix labels; control-matrix labels use the upper element text
            // alone.
            string textTControl = Application.Current.Resources["gson_Obj_TControl"].ToString();
            string textTNetwork = Application.Current.Resources["genl_Txt_TANetwork"].ToString();

            if (model.AnpModelData != null && model.Experts != null && model.Experts.Count > 0)
            {
                // A pair that appears only in another expert's matrices never gets a row, because
                // enumeration follows this expert alone.
                AnpLib.DataStructure.Expert someExpert = model.Experts[0];
                if (someExpert.Matrices != null)
                {
                    if (someExpert.Matrices.ControlMatrices != null && someExpert.Matrices.ControlMatrices.Count > 0)
                    {
                        foreach (var controlMatrix in someExpert.Matrices.ControlMatrices)
                        {
                            // matrixId is the upper element id, and GetAPwValueOfExpert uses it to
                            // find the same control matrix in each expert.
                            string matrixId = controlMatrix.UpperElementId;
                            string matrixUpperElementText = null;
                            // Any exception while resolving the upper element text drops the whole
                            // matrix, including all its pairs.
                            try
                            {
                                matrixUpperElementText = model.AnpModelData.GetElementById(controlMatrix.UpperElementId).MainText;
                            }
                            catch (Exception ex)
                            {
                                continue;
                            }

                            // Each relative value is one compared element pair of this matrix, and
                            // each one can produce at most one row.
                            foreach (var rv in controlMatrix.RelativeValues)
                            {
                                string element1Id = rv.Element1Id;
                                string element2Id = rv.Element2Id;

                                string  element1Text = null;
                                string element2Text = null;
                                // If either element's text cannot be resolved, only this pair is
                                // skipped and the loop moves on.
                                try
                                {
                                    element1Text = model.AnpModelData.GetElementById(rv.Element1Id).MainText;
                                    element2Text = model.AnpModelData.GetElementById(rv.Element2Id).MainText;
                                }
                                catch (Exception ex)
                                {
                                    continue;
                                }

                                // maxDiff stays 0 when fewer than two values are found or when all
                                // values are equal.
                                double maxDiff = 0;
                                int expertNumberAll = 0;
                                int expertNumberNa = 0;

                                double sum = 0;
                                bool isInverse = false;
                                // -999999 marks "no reference value yet"; the test below
                                // recognises it by checking for anything below -988888.
                                double lastElement = -999999;
                                foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                {
                                    // value and valueGetted are reset per expert, so a caught
                                    // exception leaves value at 0 and the flag false.
                                    double value = 0;
                                    bool valueGetted = false;

                                    try
                                    {
                                        // Values come back already converted by GetEvenFrom129,
                                        // and their sign is what the inverse test compares.
                                        value = GetAPwValueOfExpert(expert, matrixId, null, MatrixTypeOfQuery.Control, rv);
                                        // The reference is the first non-zero value read, because
                                        // the sentinel or a zero is replaced by the current value
                                        // and later values are compared against it. For example,
                                        // answers 0, 2, 0, -3 set the reference to 0 and then 2;
                                        // the second 0 changes nothing, and -3 against 2 sets
                                        // isInverse.
                                        if (lastElement < -988888 || lastElement == 0)
                                            lastElement = value;
                                        else
                                        {
                                            // Once isInverse is true it stays true. A zero value
                                            // never triggers it, because both tests need strictly
                                            // opposite signs.
                                            if (!isInverse)
                                            {
                                                if (lastElement > 0 && value < 0)
                                                    isInverse = true;

                                                if (lastElement < 0 && value > 0)
                                                    isInverse = true;
                                            }
                                        }

                                        // Only successful reads count towards the divisor of the
                                        // average. PwValueGetFailedException is counted in neither
                                        // tally, so such an expert simply drops out.
                                        expertNumberAll++;
                                        valueGetted = true;
                                    }
                                    catch (PwValueNaException ex)
                                    {
                                        // An Na read is counted but adds nothing to sum.
                                        expertNumberNa++;
                                    }
                                    catch (PwValueGetFailedException ex)
                                    {
                                    }

                                    // The flag keeps failed and Na reads out of sum even though
                                    // value still holds 0 after a catch.
                                    if (valueGetted)
                                        sum += value;
                                }

                                // average holds the raw-scale mean until it is converted further
                                // down.
                                double average = 0;
                                double averageNumeric = 0;
                                double stdv = 0;
                                double CoefficientOfVariation;
                                // With no successful read, the mean becomes the -888888 sentinel.
                                // The check below then skips the pair, so a pair where every
                                // expert was Na or failed produces no row and never appears in any
                                // list.
                                if (expertNumberAll > 0)
                                    average = sum / expertNumberAll;
                                else
                                    average = -888888;

                                // Everything that builds and adds a row sits inside this check, so
                                // a skipped pair leaves no trace in the result.
                                if (!(average < -666666))
                                {
                                    // sum is reused to add up squared deviations from the mean,
                                    // and each expert's value is read again to do so.
                                    sum = 0;
                                    foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                    {
                                        double value = 0;
                                        bool valueGetted = false;
                                        try
                                        {
                                            value = GetAPwValueOfExpert(expert, matrixId, null, MatrixTypeOfQuery.Control, rv);
                                            valueGetted = true;
                                        }
                                        catch (PwValueNaException ex)
                                        {
                                        }
                                        catch (PwValueGetFailedException ex)
                                        {
                                        }

                                        if (valueGetted)
                                            sum += (value - average) * (value - average);
                                    }
                                    // This is the population standard deviation, dividing by the
                                    // count of values rather than one less. For example, values 2
                                    // and 4 give mean 3, squared deviations 1 + 1 = 2, 2 / 2 = 1,
                                    // so stdv = 1. The divisor is above zero here because the
                                    // sentinel check passed.
                                    stdv = Math.Sqrt(sum / expertNumberAll);

                                    // averageNumeric must be taken from the raw mean before the
                                    // next line overwrites average with its Get129FromEven form;
                                    // swapping the two lines would feed the converted value into
                                    // this conversion.
                                    averageNumeric = AnpLib.JudgementMatrix.EvenAnd129Converter.TransFromEvenTo0To17(average);
                                    average = AnpLib.JudgementMatrix.EvenAnd129Converter.Get129FromEven(average);
                                    

                                    // Guards the division. A numeric mean at or near zero yields a
                                    // coefficient of 0 rather than infinity or NaN. stdv stays on
                                    // the raw scale while the divisor is the TransFromEvenTo0To17
                                    // form.
                                    if (Math.Abs(averageNumeric) < 1e-100)

                                        CoefficientOfVariation = 0;
                                    else
                                        CoefficientOfVariation = stdv / averageNumeric;



                                    // Compares every ordered pair of experts that both have values
                                    // and keeps the largest absolute gap on the raw scale. For
                                    // example, values 2, -1 and 3 give a largest gap of |3 - (-1)|
                                    // = 4. With n experts this loop calls GetAPwValueOfExpert up
                                    // to n + n*n times.
                                    foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                    {
                                        double value = 0;
                                        bool valueGetted = false;
                                        try
                                        {
                                            value = GetAPwValueOfExpert(expert, matrixId, null, MatrixTypeOfQuery.Control, rv);
                                            valueGetted = true;
                                        }
                                        catch (PwValueNaException ex)
                                        {
                                        }
                                        catch (PwValueGetFailedException ex)
                                        {
                                        }

                                        if (valueGetted)
                                        {
                                            // The inner loop also compares an expert with itself;
                                            // that gap is 0 and cannot raise maxDiff.
                                            foreach (AnpLib.DataStructure.Expert expert1 in model.Experts)
                                            {
                                                double value1 = 0;

                                                try
                                                {
                                                    value1 = GetAPwValueOfExpert(expert1, matrixId, null, MatrixTypeOfQuery.Control, rv);

                                                    if (valueGetted)
                                                    {
                                                        double diff = Math.Abs(value - value1);

                                                        if (diff > maxDiff)
                                                            maxDiff = diff;
                                                    }
                                                }
                                                catch (PwValueNaException ex)
                                                {
                                                }
                                                catch (PwValueGetFailedException ex)
                                                {
                                                }
                                            }
                                        }


                                    }



                                    // Average and AverageNumeric hold the converted forms, while
                                    // MaxDiff and Std stay on the raw scale returned by
                                    // GetAPwValueOfExpert.
                                    GropuDataAnalysisResult newData = new GropuDataAnalysisResult()
                                    {
                                        MatrixId = matrixId,
                                        MatrixElement1Id = element1Id,
                                        MatrixElement2Id = element2Id,

                                        MatrixUpperElementText = matrixUpperElementText,
                                        MatrixElementVersusText = element1Text + "   >>   " + element2Text,


                                        NaCount = expertNumberNa,

                                        IsInverse = isInverse,
                                        MaxDiff = maxDiff,

                                        Average = average,
                                        AverageNumeric =averageNumeric,

                                        Std = stdv,
                                        CoefficientOfVariation = CoefficientOfVariation,

                                    };

                                    // Per-expert data keyed by expert name. Every expert gets an
                                    // entry, including those with no usable value, so the list
                                    // length equals the expert count.
                                    List<Common.DataStruct.StringDoublePair> expertsData = new List<Common.DataStruct.StringDoublePair>();
                                    foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                    {
                                        double value = 0;
                                        try
                                        {


                                            value = GetAPwValueOfExpert(expert, matrixId, null, MatrixTypeOfQuery.Control, rv);
                                        }
                                        catch (PwValueNaException ex)
                                        {
                                            // -888888 marks an Na read and -999999 a failed read.
                                            // Neither is above -666666, so both pass through
                                            // unconverted, and anything reading ExpertsData has to
                                            // test for them.
                                            value = -888888;
                                        }
                                        catch (PwValueGetFailedException ex)
                                        {
                                            value = -999999;
                                        }
                                        double valueInners;
                                        if (value > -666666)
                                        {
                                            // Real values get the same Get129FromEven conversion
                                            // as Average, so the row average and the per-expert
                                            // values share one form.
                                            valueInners = AnpLib.JudgementMatrix.EvenAnd129Converter.Get129FromEven(value);
                                        }
                                        else
                                        {
                                            valueInners = value;
                                        }
                                        Common.DataStruct.StringDoublePair oneData = new Common.DataStruct.StringDoublePair(expert.Name, valueInners);
                                        expertsData.Add(oneData);
                                    }
                                    newData.ExpertsData = expertsData;

                                    // Row order follows the template expert's matrix order, then
                                    // its pair order within each matrix.
                                    retValue.Add(newData);
                                }
                            }
                        }
                    }

                    // The cluster pass mirrors the control pass, but it walks the matrices nested
                    // inside each network entry and queries with MatrixTypeOfQuery.Cluster.
                    if (someExpert.Matrices.NetworkClusterMatrices != null && someExpert.Matrices.NetworkClusterMatrices.Count > 0)
                    {
                        foreach (var networkMatrix in someExpert.Matrices.NetworkClusterMatrices)
                        {
                            // A null entry, or one with no nested matrices, is skipped instead of
                            // stopping the pass.
                            if (networkMatrix == null || networkMatrix.Matrices == null || networkMatrix.Matrices.Count <= 0)
                                continue;

                            foreach (var clusterMatrix in networkMatrix.Matrices)
                            {
                                string matrixId = clusterMatrix.UpperElementId;
                                string matrixUpperElementText = null;
                                try
                                {
                                    // The network's own text goes into the label only when more
                                    // than one network has clusters. With one such network, the
                                    // label is the bracketed prefix followed by the upper element
                                    // text. GetNetworkNumber is recounted for every matrix.
                                    if (GetNetworkNumber(model) > 1)
                                    {
                                        string networkText = model.AnpModelData.GetElementById(clusterMatrix.NetworkId).MainText;
                                        matrixUpperElementText = "[" + textTControl + "["
                                            + model.AnpModelData.GetElementById(clusterMatrix.UpperElementId).MainText + "/" + networkText + "]";
                                    }
                                    else
                                    {
                                        string networkText = null;
                                        matrixUpperElementText = "[" + textTControl + "["
                                            + model.AnpModelData.GetElementById(clusterMatrix.UpperElementId).MainText;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure resolving either the upper element text or the
                                    // network text skips the whole cluster matrix.
                                    continue;
                                }

                                // Each pair below repeats the control statistics unchanged; only
                                // the query type passed to GetAPwValueOfExpert differs.
                                foreach (var rv in clusterMatrix.RelativeValues)
                                {
                                    string element1Id = rv.Element1Id;
                                    string element2Id = rv.Element2Id;

                                    string element1Text = null;
                                    string element2Text = null;
                                    try
                                    {
                                        element1Text = model.AnpModelData.GetElementById(rv.Element1Id).MainText;
                                        element2Text = model.AnpModelData.GetElementById(rv.Element2Id).MainText;
                                    }
                                    catch (Exception ex)
                                    {
                                        // If either element's text cannot be resolved, only this
                                        // pair is dropped.
                                        continue;
                                    }

                                    double maxDiff = 0;
                                    int expertNumberAll = 0;
                                    int expertNumberNa = 0;

                                    double sum = 0;
                                    bool isInverse = false;
                                    // The reference-sign tracking starts again for each pair, so
                                    // isInverse describes only this pair's answers.
                                    double lastElement = -999999;
                                    foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                    {
                                        double value = 0;
                                        bool valueGetted = false;

                                        try
                                        {
                                            // Cluster lookups match on upper element id only;
                                            // ownerClusterId is passed as null and is not read for
                                            // this type.
                                            value = GetAPwValueOfExpert(expert, matrixId, null, MatrixTypeOfQuery.Cluster, rv);
                                            if (lastElement < -988888 || lastElement == 0)
                                                lastElement = value;
                                            else
                                            {
                                                if (!isInverse)
                                                {
                                                    if (lastElement > 0 && value < 0)
                                                        isInverse = true;

                                                    if (lastElement < 0 && value > 0)
                                                        isInverse = true;
                                                }
                                            }

                                            expertNumberAll++;
                                            valueGetted = true;
                                        }
                                        catch (PwValueNaException ex)
                                        {
                                            // An Na read raises NaCount, which later puts the row
                                            // into the Na list.
                                            expertNumberNa++;
                                        }
                                        catch (PwValueGetFailedException ex)
                                        {
                                        }

                                        if (valueGetted)
                                            sum += value;
                                    }

                                    {
                                        double average = 0;
                                        double averageNumeric = 0;
                                        double stdv = 0;
                                        double CoefficientOfVariation = 0;
                                        // With no successful read, the -888888 mean makes the
                                        // following check drop the pair entirely.
                                        if (expertNumberAll > 0)
                                            average = sum / expertNumberAll;
                                        else
                                            average = -888888;

                                        if (!(average < -666666))
                                        {
                                            // sum now collects squared deviations, re-reading each
                                            // expert with the same cluster query.
                                            sum = 0;
                                            foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                            {
                                                double value = 0;
                                                bool valueGetted = false;
                                                try
                                                {
                                                    value = GetAPwValueOfExpert(expert, matrixId, null, MatrixTypeOfQuery.Cluster, rv);
                                                    valueGetted = true;
                                                }
                                                catch (PwValueNaException ex)
                                                {
                                                }
                                                catch (PwValueGetFailedException ex)
                                                {
                                                }

                                                if (valueGetted)
                                                    sum += (value - average) * (value - average);
                                            }
                                            // expertNumberAll is above zero here, so the division
                                            // is defined.
                                            stdv = Math.Sqrt(sum / expertNumberAll);

                                            // The raw mean is converted for averageNumeric first,
                                            // and only then is average replaced by its
                                            // Get129FromEven form.
                                            averageNumeric = AnpLib.JudgementMatrix.EvenAnd129Converter.TransFromEvenTo0To17(average);
                                            average = AnpLib.JudgementMatrix.EvenAnd129Converter.Get129FromEven(average);
                                            

                                            // A near-zero numeric mean gives a coefficient of 0
                                            // instead of dividing by it.
                                            if (Math.Abs(averageNumeric) < 1e-100)

                                                CoefficientOfVariation = 0;
                                            else
                                                CoefficientOfVariation = stdv / averageNumeric;

                                            // Largest absolute gap between any two experts with
                                            // cluster values, on the raw scale.
                                            foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                            {
                                                double value = 0;
                                                bool valueGetted = false;
                                                try
                                                {
                                                    value = GetAPwValueOfExpert(expert, matrixId, null, MatrixTypeOfQuery.Cluster, rv);
                                                    valueGetted = true;
                                                }
                                                catch (PwValueNaException ex)
                                                {
                                                }
                                                catch (PwValueGetFailedException ex)
                                                {
                                                }

                                                if (valueGetted)
                                                {
                                                    foreach (AnpLib.DataStructure.Expert expert1 in model.Experts)
                                                    {
                                                        double value1 = 0;

                                                        try
                                                        {
                                                            value1 = GetAPwValueOfExpert(expert1, matrixId, null, MatrixTypeOfQuery.Cluster, rv);

                                                            if (valueGetted)
                                                            {
                                                                double diff = Math.Abs(value - value1);

                                                                if (diff > maxDiff)
                                                                    maxDiff = diff;
                                                            }
                                                        }
                                                        catch (PwValueNaException ex)
                                                        {
                                                        }
                                                        catch (PwValueGetFailedException ex)
                                                        {
                                                        }
                                                    }
                                                }


                                            }

                                            // The row shares its layout with control rows, but its
                                            // upper-element text is the bracketed cluster label
                                            // built above.
                                            GropuDataAnalysisResult newData = new GropuDataAnalysisResult()
                                            {
                                                MatrixId = matrixId,
                                                MatrixElement1Id = element1Id,
                                                MatrixElement2Id = element2Id,

                                                MatrixUpperElementText = matrixUpperElementText,
                                                MatrixElementVersusText = element1Text + "   >>   " + element2Text,

                                                NaCount = expertNumberNa,

                                                IsInverse = isInverse,
                                                MaxDiff = maxDiff,

                                                Average = average,
                                                AverageNumeric = averageNumeric,

                                                Std = stdv,
                                                CoefficientOfVariation = CoefficientOfVariation,

                                            };

                                            // One entry per expert, with the two sentinels marking
                                            // Na and failed reads.
                                            List<Common.DataStruct.StringDoublePair> expertsData = new List<Common.DataStruct.StringDoublePair>();
                                            foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                            {
                                                double value = 0;
                                                try
                                                {


                                                    value = GetAPwValueOfExpert(expert, matrixId, null, MatrixTypeOfQuery.Cluster, rv);
                                                }
                                                catch (PwValueNaException ex)
                                                {
                                                    // Sentinels stay below -666666, so the check that
                                                    // follows leaves them unconverted.
                                                    value = -888888;
                                                }
                                                catch (PwValueGetFailedException ex)
                                                {
                                                    value = -999999;
                                                }
                                                double valueInners;
                                                if (value > -666666)
                                                {
                                                    valueInners = AnpLib.JudgementMatrix.EvenAnd129Converter.Get129FromEven(value);
                                                }
                                                else
                                                {
                                                    valueInners = value;
                                                }
                                                Common.DataStruct.StringDoublePair oneData = new Common.DataStruct.StringDoublePair(expert.Name, valueInners);
                                                expertsData.Add(oneData);
                                            }
                                            newData.ExpertsData = expertsData;

                                            // Cluster rows follow all control rows in the result.
                                            retValue.Add(newData);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The node pass walks node matrices nested per network. Each nested matrix is
                    // identified by its upper element together with its owner cluster.
                    if (someExpert.Matrices.NetworkNodeMatrices != null && someExpert.Matrices.NetworkNodeMatrices.Count > 0)
                    {
                        foreach (var networkMatrix in someExpert.Matrices.NetworkNodeMatrices)
                        {
                            if (networkMatrix == null || networkMatrix.Matrices == null || networkMatrix.Matrices.Count <= 0)
                                continue;

                            foreach (var clusterMatrix in networkMatrix.Matrices)
                            {
                                string matrixId = clusterMatrix.UpperElementId;
                                string matrixUpperElementText = null;
                                // The owner cluster id goes into every node lookup, so a matrix is
                                // matched only when both the upper element and the owner cluster
                                // agree.
                                string matrixOwnerClstId = clusterMatrix.OwnerClusterId;
                                try
                                {
                                    // The owner cluster's text is required; if it cannot be
                                    // resolved, the whole matrix is skipped by the catch below.
                                    string ownerClusterText = model.AnpModelData.GetElementById(clusterMatrix.OwnerClusterId).MainText;

                                    // With several clustered networks, the network text is
                                    // appended in its own bracket after the upper element and
                                    // owner cluster texts; otherwise it is left out.
                                    if (GetNetworkNumber(model) > 1)
                                    {
                                        string networkText = model.AnpModelData.GetElementById(clusterMatrix.NetworkId).MainText;
                                        matrixUpperElementText = "[" + textTNetwork + "["
                                            + model.AnpModelData.GetElementById(clusterMatrix.UpperElementId).MainText + "/" + ownerClusterText + "]"
                                            + "[" + networkText + "]";
                                    }
                                    else
                                    {
                                        matrixUpperElementText = "[" + textTNetwork + "["
                                            + model.AnpModelData.GetElementById(clusterMatrix.UpperElementId).MainText + "/" + ownerClusterText + "]";
                                    }

                                }
                                catch (Exception ex)
                                {
                                    continue;
                                }

                                // Each pair of this node matrix goes through the same statistics
                                // as the other two passes.
                                foreach (var rv in clusterMatrix.RelativeValues)
                                {
                                    string element1Id = rv.Element1Id;
                                    string element2Id = rv.Element2Id;

                                    string element1Text = null;
                                    string element2Text = null;
                                    try
                                    {
                                        element1Text = model.AnpModelData.GetElementById(rv.Element1Id).MainText;
                                        element2Text = model.AnpModelData.GetElementById(rv.Element2Id).MainText;
                                    }
                                    catch (Exception ex)
                                    {
                                        // If either element's text cannot be resolved, only this
                                        // pair is skipped.
                                        continue;
                                    }

                                    double maxDiff = 0;
                                    int expertNumberAll = 0;
                                    int expertNumberNa = 0;

                                    double sum = 0;
                                    bool isInverse = false;
                                    // The sentinel resets the sign reference for each node pair.
                                    double lastElement = -999999;
                                    foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                    {
                                        double value = 0;
                                        bool valueGetted = false;

                                        try
                                        {
                                            // matrixOwnerClstId is passed so GetAPwValueOfExpert
                                            // can compare owner clusters for node matrices.
                                            value = GetAPwValueOfExpert(expert, matrixId, matrixOwnerClstId, MatrixTypeOfQuery.Node, rv);
                                            if (lastElement < -988888 || lastElement == 0)
                                                lastElement = value;
                                            else
                                            {
                                                if (!isInverse)
                                                {
                                                    if (lastElement > 0 && value < 0)
                                                        isInverse = true;

                                                    if (lastElement < 0 && value > 0)
                                                        isInverse = true;
                                                }
                                            }

                                            expertNumberAll++;
                                            valueGetted = true;
                                        }
                                        catch (PwValueNaException ex)
                                        {
                                            // Na reads are counted here and kept out of the mean.
                                            expertNumberNa++;
                                        }
                                        catch (PwValueGetFailedException ex)
                                        {
                                        }

                                        if (valueGetted)
                                            sum += value;
                                    }

                                    {
                                        double average = 0;
                                        double averageNumeric = 0;
                                        double stdv = 0;
                                        double CoefficientOfVariation = 0;
                                        // A pair with no successful node read gets the sentinel
                                        // mean and is dropped below.
                                        if (expertNumberAll > 0)
                                            average = sum / expertNumberAll;
                                        else
                                            average = -888888;

                                        if (!(average < -666666))
                                        {
                                            sum = 0;
                                            foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                            {
                                                double value = 0;
                                                bool valueGetted = false;
                                                try
                                                {
                                                    // The second read of each expert feeds the squared
                                                    // deviations around the mean just computed.
                                                    value = GetAPwValueOfExpert(expert, matrixId, matrixOwnerClstId, MatrixTypeOfQuery.Node, rv);
                                                    valueGetted = true;
                                                }
                                                catch (PwValueNaException ex)
                                                {
                                                }
                                                catch (PwValueGetFailedException ex)
                                                {
                                                }

                                                if (valueGetted)
                                                    sum += (value - average) * (value - average);
                                            }
                                            // Population deviation again, divided by a count known
                                            // to be above zero at this point.
                                            stdv = Math.Sqrt(sum / expertNumberAll);

                                            // The order matters here too: the numeric form comes
                                            // from the raw mean before average is overwritten.
                                            averageNumeric = AnpLib.JudgementMatrix.EvenAnd129Converter.TransFromEvenTo0To17(average);
                                            average = AnpLib.JudgementMatrix.EvenAnd129Converter.Get129FromEven(average);
                                            

                                            // Zero or near-zero numeric means give a coefficient
                                            // of 0.
                                            if (Math.Abs(averageNumeric) < 1e-100)

                                                CoefficientOfVariation = 0;
                                            else
                                                CoefficientOfVariation = stdv / averageNumeric;

                                            // Every ordered pair of node values is compared, and
                                            // the largest absolute gap is kept.
                                            foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                            {
                                                double value = 0;
                                                bool valueGetted = false;
                                                try
                                                {
                                                    value = GetAPwValueOfExpert(expert, matrixId, matrixOwnerClstId, MatrixTypeOfQuery.Node, rv);
                                                    valueGetted = true;
                                                }
                                                catch (PwValueNaException ex)
                                                {
                                                }
                                                catch (PwValueGetFailedException ex)
                                                {
                                                }

                                                if (valueGetted)
                                                {
                                                    foreach (AnpLib.DataStructure.Expert expert1 in model.Experts)
                                                    {
                                                        double value1 = 0;

                                                        try
                                                        {
                                                            value1 = GetAPwValueOfExpert(expert1, matrixId, matrixOwnerClstId, MatrixTypeOfQuery.Node, rv);

                                                            if (valueGetted)
                                                            {
                                                                double diff = Math.Abs(value - value1);

                                                                if (diff > maxDiff)
                                                                    maxDiff = diff;
                                                            }
                                                        }
                                                        catch (PwValueNaException ex)
                                                        {
                                                        }
                                                        catch (PwValueGetFailedException ex)
                                                        {
                                                        }
                                                    }
                                                }


                                            }

                                            // Node rows carry the owner-cluster label built above,
                                            // so rows with the same upper element stay
                                            // distinguishable.
                                            GropuDataAnalysisResult newData = new GropuDataAnalysisResult()
                                            {
                                                MatrixId = matrixId,
                                                MatrixElement1Id = element1Id,
                                                MatrixElement2Id = element2Id,

                                                MatrixUpperElementText = matrixUpperElementText,
                                                MatrixElementVersusText = element1Text + "   >>   " + element2Text,

                                                NaCount = expertNumberNa,

                                                IsInverse = isInverse,
                                                MaxDiff = maxDiff,

                                                Average = average,
                                                AverageNumeric = averageNumeric,

                                                Std = stdv,
                                                CoefficientOfVariation = CoefficientOfVariation,

                                            };

                                            // Per-expert data for the node pair, with one entry
                                            // per expert in model order.
                                            List<Common.DataStruct.StringDoublePair> expertsData = new List<Common.DataStruct.StringDoublePair>();
                                            foreach (AnpLib.DataStructure.Expert expert in model.Experts)
                                            {
                                                double value = 0;
                                                try
                                                {


                                                    value = GetAPwValueOfExpert(expert, matrixId, matrixOwnerClstId, MatrixTypeOfQuery.Node, rv);
                                                }
                                                catch (PwValueNaException ex)
                                                {
                                                    // The Na and failed sentinels are kept as they are
                                                    // rather than converted.
                                                    value = -888888;
                                                }
                                                catch (PwValueGetFailedException ex)
                                                {
                                                    value = -999999;
                                                }
                                                double valueInners;
                                                if (value > -666666)
                                                {
                                                    valueInners = AnpLib.JudgementMatrix.EvenAnd129Converter.Get129FromEven(value);
                                                }
                                                else
                                                {
                                                    valueInners = value;
                                                }
                                                Common.DataStruct.StringDoublePair oneData = new Common.DataStruct.StringDoublePair(expert.Name, valueInners);
                                                expertsData.Add(oneData);
                                            }
                                            newData.ExpertsData = expertsData;

                                            // Node rows come last in the result.
                                            retValue.Add(newData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The result is never null; it is empty when there are no experts or no usable
            // matrices.
            return retValue;
        }
        /// <summary>
        /// 获取某个专家在某个层次结构下的判断针对起相对重要度，获取失败将抛出相应异常<see cref="PwValueNaException"/><see cref="PwValueGetFailedException"/>
        /// </summary>
        /// <param name="expert"></param>
        /// <param name="matrixUpperId"></param>
        /// <param name="matrixType"></param>
        /// <param name="rv"></param>
        /// <returns></returns>
        private double GetAPwValueOfExpert(AnpLib.DataStructure.Expert expert, string matrixUpperId, string ownerClusterId, MatrixTypeOfQuery matrixType, AnpLib.JudgementMatrix.RelativeValue rv)
        {
            // Returns 0 without throwing when the expert has no matrix of the requested type
            // matching the ids, and GenData then counts that expert as a value of 0. When several
            // matrices match, each is read in turn, and the last match's value is returned unless
            // an earlier one throws first.
            double retValue = 0;

            if (matrixType == MatrixTypeOfQuery.Control) //Query control matrices
            {
                //Find it in control matrices
                if (expert.Matrices != null && expert.Matrices.ControlMatrices != null && expert.Matrices.ControlMatrices.Count > 0)
                {
                    foreach (var matrix in expert.Matrices.ControlMatrices)
                    {
                        // For control matrices only the upper element id is compared;
                        // ownerClusterId is not read.
                        if (matrix != null && matrix.UpperElementId.Equals(matrixUpperId))
                        {
                            try
                            {
                                // Any exception from GetRelative becomes
                                // PwValueGetFailedException, which GenData counts as neither a
                                // value nor an Na.
                                retValue = matrix.GetRelative(rv.Element1Id, rv.Element2Id);
                            }
                            catch (Exception ex)
                            {
                                throw new PwValueGetFailedException("");
                            }

                            // A negative stored value is reported as PwValueNaException; zero and
                            // positive values go on to conversion.
                            if (retValue < 0)
                            {
                                throw new PwValueNaException("");
                            }

                            // Conversion happens only after the negative check, so that check
                            // applies to the stored form, not the converted one.
                            retValue = AnpLib.JudgementMatrix.EvenAnd129Converter.GetEvenFrom129(retValue);
                        }
                    }
                }
            }
            else if (matrixType == MatrixTypeOfQuery.Cluster) //Query cluster matrices
            {
                // Searches cluster matrices in every network entry of this expert.
                if (expert.Matrices != null && expert.Matrices.NetworkClusterMatrices != null && expert.Matrices.NetworkClusterMatrices.Count > 0)
                {
                    foreach (var networkMatrix in expert.Matrices.NetworkClusterMatrices)
                    {
                        if (networkMatrix != null && networkMatrix.Matrices != null && networkMatrix.Matrices.Count > 0)
                        {
                            foreach (var clusterMatrix in networkMatrix.Matrices)
                            {
                                // Matching is by upper element id across all networks, so if two
                                // networks hold the same id, the later match's value wins.
                                if (clusterMatrix != null && clusterMatrix.UpperElementId.Equals(matrixUpperId))
                                {
                                    try
                                    {
                                        retValue = clusterMatrix.GetRelative(rv.Element1Id, rv.Element2Id);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new PwValueGetFailedException("");
                                    }

                                    if (retValue < 0)
                                    {
                                        throw new PwValueNaException("");
                                    }

                                    retValue = AnpLib.JudgementMatrix.EvenAnd129Converter.GetEvenFrom129(retValue);
                                }
                            }
                        }
                    }
                }
            }
            else if (matrixType == MatrixTypeOfQuery.Node) //Query node matrices
            {
                // Searches node matrices in every network entry of this expert.
                if (expert.Matrices != null && expert.Matrices.NetworkNodeMatrices != null && expert.Matrices.NetworkNodeMatrices.Count > 0)
                {
                    foreach (var networkMatrix in expert.Matrices.NetworkNodeMatrices)
                    {
                        if (networkMatrix != null && networkMatrix.Matrices != null && networkMatrix.Matrices.Count > 0)
                        {
                            foreach (var clusterMatrix in networkMatrix.Matrices)
                            {
                                // A node matrix must match both the upper element id and the owner
                                // cluster id.
                                if (clusterMatrix != null && clusterMatrix.UpperElementId.Equals(matrixUpperId) && clusterMatrix.OwnerClusterId.Equals(ownerClusterId))
                                {
                                    try
                                    {
                                        retValue = clusterMatrix.GetRelative(rv.Element1Id, rv.Element2Id);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new PwValueGetFailedException("");
                                    }

                                    // The same negative-value rule as the other matrix types
                                    // applies here.
                                    if (retValue < 0)
                                    {
                                        throw new PwValueNaException("");
                                    }

                                    retValue = AnpLib.JudgementMatrix.EvenAnd129Converter.GetEvenFrom129(retValue);
                                }
                            }
                        }
                    }
                }
            }

            // A 0 here can also mean that no matching matrix was found.
            return retValue;
        }
        /// <summary>
        /// Get simple network number. Contain at least one cluster will be counted.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private int GetNetworkNumber(MainModel model)
        {
            // GenData uses this count to decide whether row labels include the network text. For
            // example, three networks of which one has no clusters give 2.
            int retValue = 0;
            foreach (var network in model.AnpModelData.Networks)
            {
                if (network.Clusters == null || network.Clusters.Count <= 0)
                    continue;

                retValue++;
            }
            return retValue;
        }

        #endregion
        #region Public Properties
        /// <summary>
        /// Always reads the current Telerik Office2016 palette accent. The setter discards the
        /// assigned value and only raises notification, so bindings re-read the palette.
        /// </summary>
        public Color AccentColor
        {
            get
            {
                return Office2016Palette.Palette.AccentColor;
            }
            set
            {
                OnPropertyChanged("AccentColor");
            }
        }
        /// <summary>
        /// Replaced on every Bind, and assigning a new collection raises notification so the grid
        /// rebinds to the new rows.
        /// </summary>
        public ObservableCollection<GropuDataAnalysisResult> ExpertsOfViewByExpert
        {
            get
            {
                return _expertsOfViewByExpert;
            }
            set
            {
                _expertsOfViewByExpert = value;
                OnPropertyChanged("ExpertsOfViewByExpert");
            }
        }
        /// <summary>
        /// Returns the stored text until _dataAll exists. From then on, each read rebuilds it as
        /// the count resource string, "/", the row count and "]"; for example, 12 rows give the
        /// resource text followed by "/12]". A value set through the setter is therefore replaced
        /// on the next read once data exists.
        /// </summary>
        public string AllDataText
        {
            get
            {
                if (_dataAll == null)
                    return _allDataText;
                // The resource is looked up on every read, so the label follows the current
                // application resources.
                _allDataText = (Application.Current.Resources["genl_TNText_Count"].ToString())
                    + "/"
                    + _dataAll.Count.ToString()
                    + "]";
                return _allDataText;
            }
            set
            {
                _allDataText = value;
                OnPropertyChanged("AllDataText");
            }
        }
        /// <summary>
        /// Same pattern as AllDataText, but counting _dataInverse, the rows with opposite-signed
        /// answers.
        /// </summary>
        public string InverseDataText
        {
            get
            {
                if (_dataInverse == null)
                    return _inverseDataText;
                _inverseDataText = (Application.Current.Resources["genl_TNText_Count"].ToString())
                    + "/"
                    + _dataInverse.Count.ToString()
                    + "]";
                return _inverseDataText;
            }
            set
            {
                _inverseDataText = value;
                OnPropertyChanged("InverseDataText");
            }
        }

        /// <summary>
        /// Counts rows in _dataEmpty. A pair where every expert was Na or failed never reaches this
        /// list, because GenData drops such pairs.
        /// </summary>
        public string NaDataText
        {
            get
            {
                if (_dataEmpty == null)
                    return _naDataText;

                _naDataText = (Application.Current.Resources["genl_TNText_Count"].ToString())
                    + "/"
                    + _dataEmpty.Count.ToString()
                    + "]";
                return _naDataText;
            }
            set
            {
                _naDataText = value;
                OnPropertyChanged("NaDataText");
            }
        }

        #endregion
        #endregion
    }
}
