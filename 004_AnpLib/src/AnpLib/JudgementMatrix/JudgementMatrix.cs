using System;
using System.Collections.Generic;
using System.Linq;
using AnpLib.Exceptions;

namespace AnpLib.JudgementMatrix
{
    /// <summary>
    /// 判断矩阵生成模式
    /// </summary>
    public partial class JudgementMatrix
    {
        #region 属性
        /// <summary>
        /// 矩阵计算权重向量的方法
        /// </summary>
        public EmMethod MatrixEmMethod { get; set;} = EmMethod.Power;

        /// <summary>
        /// 特征向量计算精度 
        /// </summary>
        public double EmPrecise { get; set;} = 0.00000001;

        /// <summary>
        /// 矩阵唯一ID
        /// </summary>
        public String Uuid { get;set;}

        /// <summary>
        /// 网络层判断矩阵时存储网络ID
        /// </summary>
        public String NetworkId { get;set;}

        /// <summary>
        /// 矩阵中上层元素ID
        /// </summary>
        public String UpperElementId { get;set;}

        /// <summary>
        /// 矩阵中下层元素ID
        /// </summary>
        public List<String> LowerElementsId { get; set;}= new List<string>();

        /// <summary>
        /// 矩阵所属元素群ID
        /// </summary>
        public String OwnerClusterId { get;set;}

        /// <summary>
        /// 矩阵状态
        /// </summary>
        public MatrixStatus Status { get;set;}

        /// <summary>
        /// 判断矩阵类型
        /// </summary>
        public MatrixType MatrixType { get;set;}

        /// <summary>
        /// 总目标判断矩阵相对的抽象值是否反序
        /// </summary>
        private bool _isInversely = false;
        /// <summary>
        /// Changing the direction swaps which element of each pair is the numerator in
        /// GenRelativesByAbsolutes, so when IsGenRelativesByAbsolutes is true the pair values are
        /// regenerated at once; assigning the current value again does nothing. The regeneration
        /// runs on whatever RelativeValues and AbsolutValues hold at the moment of assignment.
        /// </summary>
        public bool IsInversely {
            get => _isInversely;
            set {
                if (_isInversely != value) {
                    _isInversely = value;
                    if (IsGenRelativesByAbsolutes)
                        GenRelativesByAbsolutes();
                }
            }
        }

        /// <summary>
        /// 成组判断填写判断矩阵时,是否全局填写模式
        /// </summary>
        public Boolean IsGlobalFillWhenGroupDecision { get; set; } = false;

        /// <summary>
        /// 是否需要调整判断矩阵
        /// </summary>
        public Boolean IsAdjustMatrix { get; set; } = false;

        /// <summary>
        /// 调整后判断矩阵是否可接受
        /// </summary>
        public Boolean IsAcceptable { get; set; } = false;

        /// <summary>
        /// 判断矩阵是否一权重数组
        /// </summary>
        public Boolean IsOneDimense { get; set;} = false;

        /// <summary>
        /// 判断矩阵的相对重要度是否由抽象值简便生成
        /// </summary>
        public Boolean IsGenRelativesByAbsolutes { get; set;} = true;

        /// <summary>
        /// 判断矩阵的相对重要度集合
        /// </summary>
        public List<RelativeValue> RelativeValues { get; set; } = new List<RelativeValue>();

        /// <summary>
        /// 判断矩阵中的各元素关于上层元素的抽象值
        /// </summary>
        public List<AbsolutValue> AbsolutValues { get; set;} = new List<AbsolutValue>();


        /// <summary>
        /// 判断矩阵的空数据值个数
        /// </summary>
        public int NaCount
        {
            // Counts pair values equal to the -1.0 unfilled marker within 1e-8; for 4 lower
            // elements with 6 pairs of which 2 are still -1.0, the result is 2. A matrix built by
            // the constructor as one-dimensional has no pair values and yields 0.
            get
            {
                var re = 0;
                foreach (var relativeValue in RelativeValues)
                    if (Math.Abs(relativeValue.Value + 1) < 0.00000001)
                        re++;
                return re;
            }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 判断矩阵默认构造函数
        /// </summary>
        public JudgementMatrix()
        {
            // Repeats the property initializer defaults; this constructor creates no pair or
            // element values, so both lists start empty and IsOneDimense stays false until a
            // reader or caller fills them.
            MatrixEmMethod = EmMethod.Power;
            EmPrecise = 0.00000001;
            LowerElementsId = new List<String>();
            Uuid = Guid.NewGuid().ToString();
            // Default optimisation arguments passed on whenever this matrix asks
            // JudgementMatrix4Calc to adjust itself; AdjustPrecise 3 matches the Low setting that
            // the other constructor picks by default.
            PsoArguments = new Utilities.PsoArgs
            {
                AdjustRange = 0.1,
                AdjustStepLength = 0.1,
                C1 = 2.2,
                C2 = 1.9,
                MaxGenerations = 0,
                MaxGensNoImprove = 0,
                MaxSpeed = 1.2,
                PopulationSize = 20,
                PrecisionForCalculate = 0.0001,
                WeightForConsistence = 10,
                MaxAdjustTimes = 9,
                MaxConsistenceScale = 0.1,
                AdjustPrecise = 3
            };
        }

        /// <summary>
        /// 判断矩阵构造函数
        /// </summary>
        /// <param name="networkId">判断矩阵所属网络层的ID</param>
        /// <param name="upperElementId">判断矩阵上层元素的ID</param>
        /// <param name="ownerClusterId">判断矩阵所属上层元素群的ID</param>
        /// <param name="lowerElementsId">判断矩阵的下层元素ID数组</param>
        /// <param name="isInversely">判断矩阵是否反序，true表示抽象值较小的下层元素更重要，false表示抽象值较大的更重要</param>
        /// <param name="mType">判断矩阵类型</param>
        public JudgementMatrix(String networkId, string upperElementId, string ownerClusterId, List<String> lowerElementsId, bool isInversely, MatrixType mType, EmMethod emMethod = EmMethod.Power, double emPrecise = 0.00000001, Utilities.PsoArgs psoArgs = null, MinimumChangePrecise precise = MinimumChangePrecise.Low)
        {
            // IsInversely is assigned while RelativeValues is still the empty initial list, so
            // even when the setter triggers regeneration it loops over nothing here.
            NetworkId = networkId;
            UpperElementId = upperElementId;
            OwnerClusterId = ownerClusterId;
            IsInversely = isInversely;
            MatrixType = mType;

            MatrixEmMethod = emMethod;
            EmPrecise = emPrecise;

            Uuid = Guid.NewGuid().ToString();

            // Without caller arguments a fresh PsoArgs is built and its AdjustPrecise follows the
            // requested precision: Low 3, Medium 4, High 5, and 3 for any other value. A supplied
            // psoArgs is stored by reference, so changes made through either holder are seen by
            // both, and precise has no effect in that case.
            if (psoArgs == null) {
                PsoArguments = new Utilities.PsoArgs
                {
                    AdjustRange = 0.1,
                    AdjustStepLength = 0.1,
                    C1 = 2.2,
                    C2 = 1.9,
                    MaxGenerations = 0,
                    MaxGensNoImprove = 0,
                    MaxSpeed = 1.2,
                    PopulationSize = 20,
                    PrecisionForCalculate = 0.0001,
                    WeightForConsistence = 10,
                    MaxAdjustTimes = 9,
                    MaxConsistenceScale = 0.1
                };
                switch (precise) {
                    case MinimumChangePrecise.Low:
                        PsoArguments.AdjustPrecise = 3;
                        break;
                    case MinimumChangePrecise.Medium:
                        PsoArguments.AdjustPrecise = 4;
                        break;
                    case MinimumChangePrecise.High:
                        PsoArguments.AdjustPrecise = 5;
                        break;
                    default:
                        PsoArguments.AdjustPrecise = 3;
                        break;
                }
            }
            else {
                PsoArguments = psoArgs;
            }

            // Every lower element starts with an equal share; with 4 lower elements each gets
            // 0.25. The -1.0 passed to the AbsolutValue constructor is replaced at once by the
            // initializer, so no element value starts unfilled here. Duplicate IDs in
            // lowerElementsId each get their own entry.
            var elfPower = 1.0 / lowerElementsId.Count;

            foreach (var strLowerId in lowerElementsId) {
                LowerElementsId.Add(strLowerId);
                var element = new AbsolutValue(strLowerId, -1.0) { Value = elfPower};
                AbsolutValues.Add(element);
            }

            // Enumerates 2-element combinations of the lower element positions; when RCombination
            // returns false the matrix is treated as a single weight row and no pair values are
            // created.
            var com = new Algorithm.Combination(LowerElementsId.Count, 2);
            if (com.RCombination())
            {
                IsOneDimense = false;
            }
            else
            {
                IsOneDimense = true;
            }

            var n = IsOneDimense ? 1: com.CombinationResult.Count;
            RelativeValues = new List<RelativeValue>(n);
            var iIndex = 0;
            var jIndex = 0;

            // A one-dimensional matrix keeps an empty RelativeValues list, so NaCount returns 0
            // and RefreshStatus takes its full-matrix branch for it.
            if (IsOneDimense)
                return;
            // Each combination holds 1-based positions, hence the -1: the pair [1,3] compares
            // LowerElementsId[0] with LowerElementsId[2]. Every pair starts at the -1.0 unfilled
            // marker and is stored in one direction only.
            for (var i = 0; i < n; i++)
            {
                iIndex = com.CombinationResult[i][0] -1;
                jIndex = com.CombinationResult[i][1] - 1;
                RelativeValue relativeValue = new RelativeValue(LowerElementsId[iIndex], LowerElementsId[jIndex], -1.0);
                RelativeValues.Add(relativeValue);
            }
        }

        #endregion

        /// <summary>
        /// 获取矩阵中指定强/弱影响要素的传递强度（不能删除！）
        /// </summary>
        /// <param name="elementId1">强/弱影响要素的ID</param>
        /// <param name="elementId2">被强/弱影响要素的ID</param>
        /// <exception cref="MatrixCalcException">指定元素在当前矩阵中不存在</exception>
        public double GetRelative(string elementId1, string elementId2)
        {
            // Looks the pair up in stored order only: the entry created for (A, B) is not found by
            // asking for (B, A), which throws MatrixCalcException instead of returning a
            // reciprocal. The first match wins, and an unfilled pair returns -1.0 rather than
            // throwing.
            var pnFlag = false;
            double reValue = 0;
            foreach (var element in RelativeValues)
                if (element.Element1Id.Equals(elementId1) && element.Element2Id.Equals(elementId2))
                {
                    reValue = element.Value;
                    pnFlag = true;
                    break;
                }

            if (pnFlag)
                return reValue;
            throw new Exceptions.MatrixCalcException(Constants.ExceptioMatrixNotFound);
        }

        /// <summary>
        /// 指定矩阵元素的传递强度
        /// </summary>
        /// <param name="elementId1">强/弱影响要素的ID</param>
        /// <param name="elementId2">被强/弱影响要素的ID</param>
        /// <exception cref="MatrixCalcException">指定元素在当前矩阵中不存在</exception>
        public void SetRelative(String elementId1, string elementId2, double value)
        {
            // Writes to the first pair entry matching (elementId1, elementId2) in that order, with
            // no range check, so -1.0 can be written back to mark a pair unfilled. A successful
            // write replaces Uuid, which makes the ID change with the matrix content; no match
            // throws and leaves Uuid as it was.
            var pnFlag = false;
            foreach (var element in RelativeValues)
                if (element.Element1Id.Equals(elementId1) && element.Element2Id.Equals(elementId2))
                {
                    element.Value = value;
                    pnFlag = true;
                    break;
                }

            if (pnFlag)
                Uuid = Guid.NewGuid().ToString();
            else
                throw new Exceptions.MatrixCalcException(Constants.ExceptioMatrixNotFound);
        }

        /// <summary>
        /// 获取矩阵中指定要素的抽象值
        /// </summary>
        /// <param name="elementId">要素的ID</param>
        /// <exception cref="MatrixCalcException">指定元素在当前矩阵中不存在</exception>
        public double GetAbsolute(string elementId)
        {
            // Linear search of AbsolutValues by element ID; the first match is returned, and an ID
            // absent from the matrix throws MatrixCalcException rather than returning the -1.0
            // marker.
            var isFind = false;
            var re = 0.0;
            foreach (var element in AbsolutValues)
                if (element.ElementId.Equals(elementId))
                {
                    re = element.Value;
                    isFind = true;
                    break;
                }

            if (isFind)
                return re;
            throw new Exceptions.MatrixCalcException(Constants.ExceptioMatrixNotFound);
        }

        /// <summary>
        /// 指定矩阵中指定要素的抽象值
        /// </summary>
        /// <param name="elementId">要素的ID</param>
        /// <exception cref="MatrixCalcException">指定元素在当前矩阵中不存在</exception>
        public void SetAbsolute(string elementId, double value)
        {
            // Negative values are rejected before the search, so this setter can never write the
            // -1.0 unfilled marker, while zero is allowed. A successful write replaces Uuid; pair
            // values are not regenerated here, so GenRelativesByAbsolutes has to run before they
            // reflect the new value.
            if (value < 0)
                throw new Exceptions.MatrixCalcException(Constants.ExceptionNegtive);
            var isFind = false;
            foreach (var element in AbsolutValues)
                if (element.ElementId.Equals(elementId))
                {
                    element.Value = value;
                    isFind = true;
                    break;
                }

            if (isFind)
                Uuid = Guid.NewGuid().ToString();
            else
                throw new Exceptions.MatrixCalcException(Constants.ExceptioMatrixNotFound);
        }

        /// <summary>
        /// 判断并生成矩阵元素的相对关系（除特殊情况如直射矩阵等）
        /// </summary>
        public void GenRelativesByAbsolutes()
        {
            // Derives every pair value from its two element values: with element values 0.6 and
            // 0.2 the pair becomes 0.6 / 0.2 = 3, or 0.2 / 0.6 ≈ 0.333 when IsInversely is set.
            // Pairs where either element still holds -1.0 keep their current value, and a pair
            // naming an element that has no element value makes GetAbsolute throw.
            double iValue;
            double jValue;

            foreach (var element in RelativeValues)
            {
                iValue = GetAbsolute(element.Element1Id);
                jValue = GetAbsolute(element.Element2Id);

                if (Math.Abs(iValue + 1) < 0.00000001 || Math.Abs(jValue + 1) < 0.00000001)
                    continue;
                if (IsInversely)
                    element.Value = jValue / iValue;
                else
                    element.Value = iValue / jValue;
            }
        }



        /// <summary>
        /// 按照指定的方法根据矩阵的相对重要度来生成矩阵元素的抽象值
        /// </summary>
        public void GenAbsolutesByRelatives()
        {
            // The existing non-negative element values set the total that the new weights are
            // multiplied by, skipping -1.0 entries: with a total of 2 and weights [0.5, 0.3, 0.2]
            // the values become [1.0, 0.6, 0.4]. A total of 0, as when every value is unfilled,
            // falls back to 1 so the plain weights are stored.
            double sum = 0.0;
            JudgementMatrix4Calc mWeight;
            foreach (var abVal in AbsolutValues)
                if (abVal.Value >= 0)
                    sum += abVal.Value;
            if (Math.Abs(sum - 0) < 0.00000001)
            {
                sum = 1;
            }

            // The calc object is stored in CalcResultMatrix before the result is checked, so when
            // CalWeightiness returns a negative value the element values stay unchanged but the
            // failed calculation can still be read there.
            mWeight = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
            var weiValue = mWeight.CalWeightiness(MatrixEmMethod, EmPrecise);
            CalcResultMatrix = mWeight;
            if (weiValue < 0)
                return;

            // Weights are matched to AbsolutValues by position, so both must have the same length;
            // a mismatch throws before any element value is written.
            if (AbsolutValues.Count != mWeight.Weights.Length)
            {
                throw new Exceptions.MatrixCalcException(Constants.ErrorAbsoluts);
            }

            // In inverse mode a smaller weight must give a larger value, so the reciprocals of the
            // weights are normalised: weights [0.5, 0.25, 0.25] give reciprocals 2, 4, 4 with p =
            // 10, hence orders 0.2, 0.4, 0.4, each then multiplied by sum.
            if (IsInversely)
            {
                var p = 0.0;
                for (var j = 0; j < mWeight.Weights.Length; j++) p += 1 / mWeight.Weights[j];

                var orders = new double[mWeight.Weights.Length];

                for (var i = 0; i < mWeight.Weights.Length; i++) orders[i] = 1 / mWeight.Weights[i] / p;

                for (var i = 0; i < AbsolutValues.Count; i++)
                {
                    AbsolutValues[i].Value = sum * orders[i];
                }
            }
            else
            {
                for (var i = 0; i < AbsolutValues.Count; i++)
                {
                    AbsolutValues[i].Value = sum * mWeight.Weights[i];
                }
            }
        }

        /// <summary>
        /// 初始化时采用的计算矩阵权重的模型
        /// </summary>
        public JudgementMatrix4Calc CalcResultMatrix { get; set; }

        /// <summary>
        /// 矩阵智能调整模式参数
        /// </summary>
        public Utilities.PsoArgs PsoArguments { get; set; }


        /// <summary>
        /// 检查判断矩阵的可达性，各元素间均可达时判断矩阵可接受
        /// </summary>
        /// <returns>判断矩阵可接受时返回true,否则返回false</returns>
        public bool CheckMatrixAcceptable()
        {
            // Builds a calc object from the current data and reads its InnerMatrix; cells equal to
            // -1.0 become missing edges in the adjacency matrix. The matrix is accepted only when
            // every element reaches every element, itself included, so the reachability matrix is
            // 1 everywhere. With 3 elements and only the pair A–B filled, the row for C stays 0
            // and the result is false. IsAcceptable is set to match the result.
            var calResult = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
            var m4check = calResult.InnerMatrix;
            var adjacencyMatrix = GenAdjacencyMatrix(m4check);
            var reachabilityMatrix = GenReachabilityMatrix(adjacencyMatrix);
            var rowCount = reachabilityMatrix.GetLength(0);
            for (var i = 0; i < rowCount; i++)
            for (var j = 0; j < rowCount; j++)
                if (reachabilityMatrix[i][j] != 1) {
                    IsAcceptable = false;
                    return false;
                }

            IsAcceptable = true;
            return true;
        }


        /// <summary>
        /// 生成矩阵以存储相对重要度计算出的权重/特征向量
        /// </summary>
        public void GenEmptyCalcResultMatrix()
        {

            // Runs the weight calculation on a fresh calc object and keeps it in CalcResultMatrix;
            // the returned value is discarded, and neither Status nor the element values change.
            var cal = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
            cal.CalWeightiness(MatrixEmMethod, EmPrecise);

            CalcResultMatrix = cal;
        }

        /// <summary>
        /// 刷新判断矩阵状态，根据判断矩阵对应数据（相对重要度和根据抽象值生成的相对重要度)得出判断矩阵的状态
        /// </summary>
        public void RefreshStatus()
        {
            // Classifies the matrix in three branches from its pair values: all -1.0 gives Empty,
            // none -1.0 goes to the full-matrix checks, and a mix goes to the partial-matrix
            // checks. With no pair values at all both loops find nothing, so fullFlag stays true
            // and a one-dimensional matrix is treated as full.
            bool emptyFlag = true;
            bool fullFlag = true;

            for (var i = 0; i < RelativeValues.Count; i++)
            {
                if (Math.Abs(RelativeValues[i].Value + 1) < 0.00000001)
                {
                    fullFlag = false;
                    break;
                }
            }

            if (!fullFlag)
            {
                for (var i = 0; i < RelativeValues.Count; i++)
                {
                    if (Math.Abs(RelativeValues[i].Value + 1) > 0.00000001)
                    {
                        emptyFlag = false;
                        break;
                    }
                }
                if (emptyFlag) {
                    Status = MatrixStatus.Empty;
                    return;
                }
            }

            // For a full matrix the value returned by CalWeightiness decides the status: -1.0
            // means NA, below 0.1 consistent, and 0.1 or more inconsistent, split by whether
            // IsAdjustMatrix requests automatic adjustment. IsAcceptable is reset to false on this
            // path whatever the outcome, and the reachability check is not run here.
            if (fullFlag)
            {
                IsAcceptable = false;
                var cal = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
                var weiLeft = cal.CalWeightiness(MatrixEmMethod, EmPrecise);
                CalcResultMatrix = cal;

                if (weiLeft == -1.0) {
                    Status = MatrixStatus.NA;
                    return;
                }

                if (weiLeft < 0.1) {
                    Status = MatrixStatus.FullFilledAndConsistent;
                    return;
                }

                if (IsAdjustMatrix) {
                    Status = MatrixStatus.FullFilledNoConsistentSetToAutoAdjust;
                    return;
                }

                Status = MatrixStatus.FullFilledNoConsistent;
                return;
            }

            // A partly filled matrix must first connect all its elements through filled pairs;
            // when it does not, no weights are computed and CalcResultMatrix keeps its previous
            // value.
            var consis4Init = CheckMatrixAcceptable();
            if (!consis4Init)
            {
                IsAcceptable = false;
                Status = MatrixStatus.PartFilledNotAccepted;
                return;
            }

            IsAcceptable = true;
            // Accepted partial matrices get weights too, with the same -1.0 and 0.1 thresholds as
            // the full branch, and CalcResultMatrix is replaced by this calculation.
            var calPart = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
            var weiRight = calPart.CalWeightiness(MatrixEmMethod, EmPrecise);
            CalcResultMatrix = calPart;
            if (weiRight == -1.0) {
                Status = MatrixStatus.NA;
                return;
            }

            if (weiRight >= 0.1)
            {
                Status = MatrixStatus.PartFilledAcceptedNoConsistent;
                return;
            }

            Status = MatrixStatus.PartFilledAcceptedConsistent;
        }


        /// <summary>
        /// 根据当前矩阵生成一个经过一致化调整的矩阵
        /// </summary>
        /// <param name="adjustMethod">当矩阵不具备按序一致性时的调整方式</param>
        /// <returns>经过调整的矩阵</returns>
        public JudgementMatrix4Calc AdjustMatrix(AdjustMethod adjustMethod = AdjustMethod.Auto)
        {
            // Adjustment runs on a new calc object built from this matrix, using PsoArguments and
            // the matrix's weight method and precision, and that adjusted object is returned; this
            // method does not assign CalcResultMatrix or Status.
            var newMatrix = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
            newMatrix.AdjustMatrix(adjustMethod, -1.0, PsoArguments, MatrixEmMethod, EmPrecise);
            return newMatrix;
        }

        /// <summary>
        /// 利用当前矩阵计算权重
        /// </summary>
        /// <param name="matrix4Calc">用于计算权重的临时矩阵，如果是null，表示设置到当前矩阵以供后续计算</param>
        /// <param name="adjustMethod">当矩阵不具备按序一致性时的调整方式</param>
        /// <param name="isAdjust">是否调整不一致的矩阵，仅在matrix4Calc为null时有效</param>
        /// <returns>判断矩阵的计算结果</returns>
        public double Calculate(JudgementMatrix4Calc matrix4Calc = null, AdjustMethod adjustMethod = AdjustMethod.Auto, bool isAdjust = false)
        {
            // Two modes: with no matrix4Calc the status is refreshed first and an Empty matrix
            // returns -1.0 without computing; with a supplied object RefreshStatus is skipped, the
            // work runs on a clone of that object, and isAdjust is ignored.
            JudgementMatrix4Calc cal;
            if (matrix4Calc == null)
            {
                RefreshStatus();
                if (Status == MatrixStatus.Empty)
                    return -1.0;
            }

            var needAdjust = isAdjust;
            if (matrix4Calc == null)
                cal = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
            else
            {
                cal = (JudgementMatrix4Calc)matrix4Calc.Clone();
                needAdjust = false;
            }

            // Only a calc object freshly built from this matrix is adjusted before weighting; the
            // clone of a supplied object is weighted as it is, and either way it becomes
            // CalcResultMatrix.
            if (needAdjust)
            {
                cal.AdjustMatrix(adjustMethod, -1.0, PsoArguments, MatrixEmMethod , EmPrecise);
            }

            var reValue = cal.CalWeightiness(MatrixEmMethod, EmPrecise);
            CalcResultMatrix = cal;
            return reValue;
        }

        /// <summary>
        /// 检查判断矩阵的按序一致性
        /// </summary>
        /// <returns>如果按序一致性，返回true,否则返回false</returns>

        public bool CheckOrderConsistency()
        {
            // Marks a 1 wherever a cell is strictly greater than 1, meaning the row element is
            // preferred to the column element; cells of 1 or less, the -1.0 marker included,
            // become 0. For A vs B = 3 and B vs A = 1/3 only cell [A][B] is 1. MatrixPower3 then
            // rewrites the matrix in place, and a 1 on any diagonal cell afterwards makes the
            // result false.
            var bReFlag = true;
            var calResult = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
            var mat = calResult.InnerMatrix;
            var rowCount = mat.GetLength(0);

            int[][] m4check;
            m4check = new int[rowCount][];
            for (var r = 0; r < rowCount; r++)
                m4check[r] = new int[rowCount];

            for (var r = 0; r < rowCount; r++)
            for (var c = 0; c < rowCount; c++)
            {
                if (mat[r][c] > 1)
                    m4check[r][c] = 1;
                else
                    m4check[r][c] = 0;
            }

            Algorithm.MatrixCalculator.MatrixPower3(ref m4check);

            for (var r = 0; r < rowCount; r++)
            {
                if (m4check[r][r] == 1)
                {
                    bReFlag = false;
                    break;
                }
            }

            return bReFlag;
        }

        /// <summary>
        /// 根据相对重要度求最大流程的影响，以计算判断矩阵的一致性比例
        /// </summary>
        public double GetMaxInfluenceItemPostion(out int row1, out int col1, out int row2, out int col2, out int row3, out int col3, EmMethod matrixCalcMethod = EmMethod.Power, double emPrecise = 0.00000001)
        {
            // Delegates to a fresh calc object built from the current data, passing MatrixEmMethod
            // and EmPrecise, and copies its six out positions into the caller's out parameters
            // along with its return value.
            int row1V, col1V, row2V, col2V, row3V, col3V;
            var calResult = new JudgementMatrix4Calc(this, Common.RiUtil.RiList);
            var reValue = calResult.GetMaxInfluenceItemPostion(out row1V, out col1V, out row2V, out col2V, out row3V, out col3V, MatrixEmMethod, EmPrecise);

            row1 = row1V;
            col1 = col1V;
            row2 = row2V;
            col2 = col2V;
            row3 = row3V;
            col3 = col3V;

            return reValue;
        }

        #region private function
        /// <summary>
        /// 生成判断矩阵的邻接矩阵
        /// </summary>
        /// <param name="m4check">用来生成邻接矩阵的相对重要度矩阵，矩阵元素为空值表示没有影响</param>
        private int[][] GenAdjacencyMatrix(double[][] m4check)
        {
            // Every cell that is not the -1.0 marker becomes an edge, diagonal cells and zeros
            // included; the tolerance here is 1e-5, looser than the 1e-8 used for the marker
            // elsewhere in this class. GetLength(0) on the jagged array is the row count, so each
            // row must have at least that many entries.
            int rowCount;
            int[][] m5adjacencyMatrix;

            rowCount = m4check.GetLength(0);

            m5adjacencyMatrix = new int[rowCount][];
            for (var r = 0; r < rowCount; r++)
                m5adjacencyMatrix[r] = new int[rowCount];

            for (var r = 0; r < rowCount; r++)
            for (var c = 0; c < rowCount; c++)
            {
                if (Math.Abs(m4check[r][c] + 1) < 0.00001)
                    m5adjacencyMatrix[r][c] = 0;
                else
                    m5adjacencyMatrix[r][c] = 1;
            }

            return m5adjacencyMatrix;
        }


        /// <summary>
        ///  计算邻接矩阵传递闭包
        /// </summary>
        /// <param name="matrixAdjacency">按序一致化矩阵的邻接矩阵</param>
        /// <returns>邻接矩阵结果矩阵</returns>
        private int[][] GenReachabilityMatrix(int[][] matrixAdjacency)
        {
            // Collects A and MatrixCalculator.Power(A, r) for r = 2 to n in rm, then ORs rm[1]
            // through rm[n-1] into a copy of A, so a cell is nonzero when some path of 1 to n
            // steps joins the two elements. For edges a→b and b→c only, the second power adds a→c.
            // With n = 1 no powers are added and the copy of A is returned.
            var rowCount = matrixAdjacency.GetLength(0);

            var rm = new List<int[][]>(rowCount);

            int[][] m;
            int[][] sumMatrix;
            int r, c;

            // The sum starts as its own copy because MatrixRelationSum writes into its first
            // argument; summing into matrixAdjacency or rm[0] directly would alter them.
            sumMatrix = (int[][])Algorithm.MatrixCalculator.MatrixClone(matrixAdjacency);
            m = (int[][])Algorithm.MatrixCalculator.MatrixClone(matrixAdjacency);
            rm.Add(m);
            for (r = 2; r <= rowCount; r++)
            {
                m = (int[][])Algorithm.MatrixCalculator.Power(matrixAdjacency, r);
                rm.Add(m);
            }

            for (c = 1; c < rowCount; c++)
                sumMatrix = MatrixRelationSum(sumMatrix, rm[c]);

            return sumMatrix;
        }

        /// <summary>
        /// 判断矩阵传递性相加
        /// </summary>
        /// <param name="matrixResult">结果矩阵</param>
        /// <param name="mi">被加矩阵</param>
        private int[][] MatrixRelationSum(int[][] matrixResult, int[][] mi)
        {
            // Acts as an element-wise logical OR: a cell becomes 1 if it is nonzero in
            // matrixResult or in mi, so counts above 1 from matrix powers collapse to 1.
            // matrixResult is changed in place and also returned, and mi must be at least as large
            // in both dimensions.
            int rowCount;
            int r, c;

            rowCount = matrixResult.GetLength(0);

            for (r = 0; r < rowCount; r++)
            for (c = 0; c < rowCount; c++)
                if (matrixResult[r][c] == 0)
                {
                    if (mi[r][c] == 0)
                        matrixResult[r][c] = 0;
                    else
                        matrixResult[r][c] = 1;
                }
                else
                {
                    matrixResult[r][c] = 1;
                }

            return matrixResult;
        }
        #endregion

        #region writeXml
        /// <summary>
        /// 将判断矩阵写入XML元素
        /// </summary>
        /// <param name="xmlDoc"></param>
        public System.Xml.XmlElement Write(System.Xml.XmlDocument xmlDoc)
        {
            // Builds one matrix element with attributes for the IDs, status, type and direction
            // plus three child containers for lower IDs, pair values and element values, the
            // layout Read consumes. Null Uuid, NetworkId and OwnerClusterId are written as
            // Constants.AnpCoreId, which Read turns back into null, while UpperElementId is
            // written as it is.
            var re = (System.Xml.XmlElement)xmlDoc.CreateElement(Constants.TagMatrix);
            System.Xml.XmlAttribute attrib;
            System.Xml.XmlElement sub;
            string stringValue;
            System.Xml.XmlElement node;

            attrib = (System.Xml.XmlAttribute)xmlDoc.CreateAttribute(Constants.AttribUuid);
            attrib.Value = Uuid == null ? Constants.AnpCoreId : Uuid;
            re.Attributes.Append(attrib);

            attrib = (System.Xml.XmlAttribute)xmlDoc.CreateAttribute(Constants.AttribNetId);
            attrib.Value = NetworkId == null ? Constants.AnpCoreId : NetworkId;
            re.Attributes.Append(attrib);

            attrib = (System.Xml.XmlAttribute)xmlDoc.CreateAttribute(Constants.AttribElementId);
            attrib.Value = UpperElementId;
            re.Attributes.Append(attrib);

            attrib = (System.Xml.XmlAttribute)xmlDoc.CreateAttribute(Constants.AttribOwnerClusterId);
            attrib.Value = OwnerClusterId == null ? Constants.AnpCoreId : OwnerClusterId;
            re.Attributes.Append(attrib);

            sub = (System.Xml.XmlElement)xmlDoc.CreateElement(Constants.TagMatirxLower);
            if (LowerElementsId != null && LowerElementsId.Count > 0)
            {
                foreach (var itm in LowerElementsId)
                {
                    node = (System.Xml.XmlElement)xmlDoc.CreateElement(Constants.TagMatirxLowerId);
                    node.InnerText = itm;
                    sub.AppendChild(node);
                }
            }

            re.AppendChild(sub);

            // Each status is written as its own constant string; a status outside these cases is
            // written as the Empty string and so reads back as Empty.
            switch (Status)
            {
                case MatrixStatus.ClusterTreeRoot:
                    stringValue = Constants.MatrixClusterTreeRoot;
                    break;
                case MatrixStatus.FullFilledAndConsistent:
                    stringValue = Constants.MatrixFullFilledAndConsistent;
                    break;
                case MatrixStatus.Empty:
                    stringValue = Constants.MatrixEmpty;
                    break;
                case MatrixStatus.PartFilledNotAccepted:
                    stringValue = Constants.MatrixPartFilledNotAccepted;
                    break;
                case MatrixStatus.NA:
                    stringValue = Constants.MatrixNa;
                    break;
                case MatrixStatus.TreeNode:
                    stringValue = Constants.MatrixTreeNode;
                    break;
                case MatrixStatus.FullFilledNoConsistentSetToAutoAdjust:
                    stringValue = Constants.MatrixFullFilledNoConsistentSetToAutoAdjust;
                    break;
                case MatrixStatus.NetworkRoot:
                    stringValue = Constants.MatrixNetworkRoot;
                    break;
                case MatrixStatus.PartFilledAcceptedNoConsistent:
                    stringValue = Constants.MatrixPartFilledAcceptedNoConsistent;
                    break;
                case MatrixStatus.PartFilledAcceptedConsistent:
                    stringValue = Constants.MatrixPartFilledAcceptedConsistent;
                    break;
                case MatrixStatus.NodeTreeRoot:
                    stringValue = Constants.MatrixNodeTreeRoot;
                    break;
                case MatrixStatus.CtrlTreeRoot:
                    stringValue = Constants.MatrixCtrlTreeRoot;
                    break;
                case MatrixStatus.FullFilledNoConsistent:
                    stringValue = Constants.MatrixFullFilledNoConsistent;
                    break;
                default:
                    stringValue = Constants.MatrixEmpty;
                    break;
            }

            attrib = (System.Xml.XmlAttribute)xmlDoc.CreateAttribute(Constants.AttribStatus);
            attrib.Value = stringValue;
            re.Attributes.Append(attrib);

            // Unlisted matrix types are written as the node-layer string and so read back as
            // NetworkNode.
            switch (MatrixType)
            {
                case MatrixType.Control:
                    stringValue = Constants.MatrixType4CtrlLayer;
                    break;
                case MatrixType.NetworkNode:
                    stringValue = Constants.MatrixType4NodeLayer;
                    break;
                case MatrixType.NetworkCluster:
                    stringValue = Constants.MatrixType4ClusterLayer;
                    break;
                default:
                    stringValue = Constants.MatrixType4NodeLayer;
                    break;
            }

            attrib = (System.Xml.XmlAttribute)xmlDoc.CreateAttribute(Constants.AttribMatrixType);
            attrib.Value = stringValue;
            re.Attributes.Append(attrib);

            attrib = (System.Xml.XmlAttribute)xmlDoc.CreateAttribute(Constants.AttribNetShareMode);
            // The direction flag is stored under the AttribNetShareMode attribute as
            // bool.ToString(), giving "True" or "False", which Read parses back with
            // Convert.ToBoolean.
            var strInverse = IsInversely;
            attrib.Value = strInverse.ToString();
            re.Attributes.Append(attrib);

            // Each pair and element value writes itself through its own Write; an empty or null
            // list still produces its container element, so the tag Read looks up is present.
            sub = (System.Xml.XmlElement)xmlDoc.CreateElement(Constants.TagMatrixRelative);
            if (RelativeValues != null && RelativeValues.Count > 0)
            {
                foreach (var itm in RelativeValues)
                {
                    node = (System.Xml.XmlElement)itm.Write(xmlDoc);
                    sub.AppendChild(node);
                }
            }

            re.AppendChild(sub);

            sub = (System.Xml.XmlElement)xmlDoc.CreateElement(Constants.TagMatrixAbsolut);
            if (AbsolutValues != null && AbsolutValues.Count > 0)
            {
                foreach (var itm in AbsolutValues)
                {
                    node = (System.Xml.XmlElement)itm.Write(xmlDoc);
                    sub.AppendChild(node);
                }
            }

            re.AppendChild(sub);

            return re;
        }
        #endregion

        #region readAhpfile
        /// <summary>
        /// Translates an ID from the AHP file, matched against each pair's Uid, into that pair's Id
        /// by linear search; the first match wins and an unknown ID returns null, which ReadAhp
        /// turns into an exception.
        /// </summary>
        private String GetIdBuAhpId(String ahpId, List<AnpLib.DataStructure.IdUidPair> idUidPairs)
        {
            foreach(var idPair in idUidPairs) {
                if (idPair.Uid.Equals(ahpId))
                    return idPair.Id;
            }
            return null;
        }
        /// <summary>
        /// 读取ahp文件的判断矩阵数据并填充到当前判断矩阵
        /// </summary>
        /// <param name="dataNode"></param>
        /// <param name="idUidPairs"></param>
        public void ReadAhp(System.Xml.XmlElement dataNode, List<AnpLib.DataStructure.IdUidPair> idUidPairs)
        {
            /* 属性 */
            String uuid, networkId, elementId, ownerClusterId;
            MatrixStatus matrixStatus;
            MatrixType matrixType;
            bool bValue;
            string sValue;
            System.Collections.Generic.List<string> lowers;
            System.Collections.Generic.List<RelativeValue> relatives;
            System.Collections.Generic.List<AbsolutValue> absolutes;

            // Only the upper element, the lower elements and the pair values come from the node
            // here; the matrix always gets a new Uuid, no network or owner cluster, Control type
            // and non-inverse direction, and its status is recomputed at the end.
            uuid = Guid.NewGuid().ToString();
            networkId = null;
            sValue = dataNode.GetAttribute("id");
            elementId = GetIdBuAhpId(sValue, idUidPairs);
            // An id with no matching pair stops the read with a plain Exception; as with the other
            // failures in this method before the assignments below, no property of this matrix has
            // been changed yet.
            if (elementId == null) {
                throw new Exception("判断矩阵上层IDuid无效"); 
            }
            ownerClusterId = null;

            bool isInverseR2A = false;
            matrixStatus = MatrixStatus.Empty;
            matrixType = MatrixType.Control;


            sValue = dataNode.GetAttribute("ncount");
            try {
                System.Convert.ToInt32(sValue);
            }
            catch (Exception) {

            }
            sValue = dataNode.GetAttribute("scount");
            try {
                System.Convert.ToInt32(sValue);
            }
            catch (Exception) {

            }

            /* 节点集合 */
            lowers = new System.Collections.Generic.List<string>();
            relatives = new System.Collections.Generic.List<RelativeValue>();
            absolutes = new System.Collections.Generic.List<AbsolutValue>();
            // Children are handled by trimmed name: each lower child adds a translated ID plus an
            // element value set to the -1.0 marker, and each relatives child becomes one pair
            // value; children with any other name are skipped.
            foreach (System.Xml.XmlElement node in dataNode.ChildNodes) {
                if (node.Name.Trim().Equals("lower")) {
                    sValue = node.InnerText;
                    var id = GetIdBuAhpId(sValue,idUidPairs);
                    if(id == null) {
                        throw new Exception("判断矩阵上层IDuid无效");
                    }
                    lowers.Add(id);
                    var absolut = new AbsolutValue(id, -1.0);
                    absolutes.Add(absolut);
                    continue;
                }

                if (node.Name.Trim().Equals("relatives")) {
                    // The direct attribute chooses between RelativeValue.ReadAhp and
                    // ReadAhpDirect; an absent attribute comes back as an empty string, which
                    // Convert.ToBoolean rejects, so absent or malformed values fall back to the
                    // non-direct reader.
                    sValue = node.GetAttribute("direct");
                    bValue = false;
                    try {
                        bValue = System.Convert.ToBoolean(sValue);
                    }
                    catch (Exception) {
                        bValue = false;
                    }
                    if (!bValue) {
                        var relVal = new RelativeValue();
                        relVal.ReadAhp(node, idUidPairs);
                        relatives.Add(relVal);
                    }
                    else{
                        var relVal = new RelativeValue();
                        relVal.ReadAhpDirect(node, idUidPairs);
                        relatives.Add(relVal);
                    }
                    continue;
                }
            }

            /* 设置基本属性 */
            if (uuid == null)
                Uuid = Guid.NewGuid().ToString();
            else
                Uuid = uuid;

            NetworkId = networkId;
            UpperElementId = elementId;
            LowerElementsId = lowers;
            OwnerClusterId = ownerClusterId;
            Status = matrixStatus;
            MatrixType = matrixType;
            // IsInversely is set while RelativeValues and AbsolutValues still hold the previous
            // lists, so if the flag changes from true to false with IsGenRelativesByAbsolutes set,
            // the regeneration it triggers runs over the old data before the new lists replace
            // them.
            IsInversely = isInverseR2A;
            RelativeValues = relatives;
            AbsolutValues = absolutes;
            

            // Element values are all -1.0 at this point, so GenAbsolutesByRelatives uses a total
            // of 1 and stores the weights computed from the pair values, unless CalWeightiness
            // returns a negative value and they stay -1.0; RefreshStatus then replaces the Empty
            // status set above.
            GenAbsolutesByRelatives();
            RefreshStatus();

        }

        #endregion

        #region readfile
        /// <summary>
        /// 从XML中读取判断矩阵的数据并填充到当前判断矩阵的数据中
        /// </summary>
        /// <param name="dataNode">XmlElement格式</param>
        public void Read(System.Xml.XmlElement dataNode) {

            //属性
            String uuid = null, networkId, elementId, ownerClusterId;
            // Restores the state written by Write without recomputing anything: stored status,
            // pair values and element values are kept as read, and neither GenAbsolutesByRelatives
            // nor RefreshStatus is called.
            MatrixStatus matrixStatus = MatrixStatus.Empty;
            MatrixType matrixType = MatrixType.NetworkNode;
            //节点集合
            System.Collections.Generic.List<string> lowers;
            System.Collections.Generic.List<RelativeValue> relatives;
            System.Collections.Generic.List<AbsolutValue> absolutes;

            uuid = (string)dataNode.GetAttribute(Constants.AttribUuid);
            if (Constants.AnpCoreId.Equals(uuid))
                uuid = null;
            var matrixStatusString = dataNode.GetAttribute(Constants.AttribStatus);

            // The NA comparison sets the starting value and each later test overwrites it when its
            // string matches, so a status string matching none of the constants leaves Empty.
            matrixStatus = Constants.MatrixNa.Equals(matrixStatusString) ? MatrixStatus.NA : MatrixStatus.Empty;
            if (Constants.MatrixPartFilledNotAccepted.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.PartFilledNotAccepted;
            if (Constants.MatrixPartFilledAcceptedConsistent.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.PartFilledAcceptedConsistent;
            if (Constants.MatrixPartFilledAcceptedNoConsistent.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.PartFilledAcceptedNoConsistent;
            if (Constants.MatrixFullFilledNoConsistent.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.FullFilledNoConsistent;
            if (Constants.MatrixFullFilledAndConsistent.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.FullFilledAndConsistent;
            if (Constants.MatrixFullFilledNoConsistentSetToAutoAdjust.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.FullFilledNoConsistentSetToAutoAdjust;
            if (Constants.MatrixTreeNode.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.TreeNode;
            if (Constants.MatrixCtrlTreeRoot.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.CtrlTreeRoot;
            if (Constants.MatrixClusterTreeRoot.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.ClusterTreeRoot;
            if (Constants.MatrixNodeTreeRoot.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.NodeTreeRoot;
            if (Constants.MatrixNetworkRoot.Equals(matrixStatusString))
                matrixStatus = MatrixStatus.NetworkRoot;

            var matrixTypeString = dataNode.GetAttribute(Constants.AttribMatrixType);
            // An unknown or missing type string falls back to NetworkNode, the same value the
            // node-layer string gives.
            matrixType = MatrixType.NetworkNode;
            if (Constants.MatrixType4CtrlLayer.Equals(matrixTypeString))
                matrixType = MatrixType.Control;
            if (Constants.MatrixType4NodeLayer.Equals(matrixTypeString))
                matrixType = MatrixType.NetworkNode;
            if (Constants.MatrixType4ClusterLayer.Equals(matrixTypeString))
                matrixType = MatrixType.NetworkCluster;

            var netShareString = dataNode.GetAttribute(Constants.AttribNetShareMode);
            // Convert.ToBoolean accepts "True" or "False" in any letter case; a missing attribute
            // comes back as an empty string and makes it throw FormatException, so the read fails
            // before any property is assigned.
            var isInverseR2A = Convert.ToBoolean(netShareString);

            // AnpCoreId is the placeholder Write uses for a null ID, so it is mapped back to null
            // here; UpperElementId has no placeholder and is read as written.
            networkId = (string)dataNode.GetAttribute(Constants.AttribNetId);
            if (Constants.AnpCoreId.Equals(networkId))
                networkId = null;
            elementId = (string)dataNode.GetAttribute(Constants.AttribElementId);
            ownerClusterId = (string)dataNode.GetAttribute(Constants.AttribOwnerClusterId);
            if (Constants.AnpCoreId.Equals(ownerClusterId))
                ownerClusterId = null;

            //集合 lowers
            var objIteratorLower = dataNode[Constants.TagMatirxLower].ChildNodes.GetEnumerator();
            // Each child of the lower-ID container adds its text as one lower element ID in
            // document order; a missing container tag makes the indexer return null and the read
            // throw.
            lowers = new System.Collections.Generic.List<string>();
            while (objIteratorLower.MoveNext())
            {
                var node = (System.Xml.XmlElement)objIteratorLower.Current;
                var data = (String)node.InnerText;
                lowers.Add(data);
            }

            //集合 relatives
            var objIteratorR = dataNode[Constants.TagMatrixRelative].GetEnumerator();
            relatives = new System.Collections.Generic.List<RelativeValue>();
            while (objIteratorR.MoveNext())
            {

                // Enumerating the container element walks its child nodes; each is cast to
                // XmlElement and read into a new RelativeValue, which is already in the list when
                // its Read fills it.
                var node = (System.Xml.XmlElement)objIteratorR.Current;
                var relativeValue = new RelativeValue();

                relatives.Add(relativeValue);
                relativeValue.Read(node);
            }

            //集合 absolutes
            var objIteratorA = dataNode[Constants.TagMatrixAbsolut].GetEnumerator();
            absolutes = new System.Collections.Generic.List<AbsolutValue>();
            while (objIteratorA.MoveNext())
            {
                var node = (System.Xml.XmlElement)objIteratorA.Current;
                var absolutValue = new AbsolutValue();

                absolutes.Add(absolutValue);
                absolutValue.Read(node);
            }

            // Uuid is null here only when the stored value was the AnpCoreId placeholder, in which
            // case a new GUID is issued.
            if (uuid == null)
                Uuid = Guid.NewGuid().ToString();
            else
                Uuid = uuid;

            NetworkId = networkId;
            UpperElementId = elementId;
            LowerElementsId = lowers;
            OwnerClusterId = ownerClusterId;
            Status = matrixStatus;
            MatrixType = matrixType;
            // As in ReadAhp, the direction is set before the new lists replace the old ones, so a
            // change of direction may regenerate pair values on the previous lists; the loaded
            // pair values are then assigned as stored.
            IsInversely = isInverseR2A;
            RelativeValues = relatives;
            AbsolutValues = absolutes;

        }
        #endregion


        /// <summary>
        /// 复制判断矩阵数据（深度复制）
        /// </summary>
        /// <returns>新的判断矩阵</returns>
        public JudgementMatrix Clone()
        {
            // The constructor copies the lower IDs into a new list and recreates default pair and
            // element entries, which are replaced below by copies of the current values.
            // PsoArguments is passed through, so when it is set the clone holds the same PsoArgs
            // object.
            var re = new JudgementMatrix(NetworkId, UpperElementId, OwnerClusterId,
                LowerElementsId, IsInversely, MatrixType, this.MatrixEmMethod, EmPrecise, PsoArguments, MinimumChangePrecise.Low);
            // The clone keeps the original's Uuid, so both carry the same ID until a setter on
            // either one issues a new one.
            re.Uuid = Uuid;
            re.Status = Status;
            re.IsGlobalFillWhenGroupDecision = IsGlobalFillWhenGroupDecision;
            re.IsAcceptable = IsAcceptable;
            re.IsOneDimense = IsOneDimense;
            RelativeValue relativeValue;
            AbsolutValue absolutValue;

            // New RelativeValue and AbsolutValue objects are built from each entry's IDs and
            // value, so later SetRelative or SetAbsolute calls on either matrix leave the other
            // unchanged.
            re.RelativeValues =
                new System.Collections.Generic.List<RelativeValue>(RelativeValues.Count);
            foreach (var relativeIte in RelativeValues)
            {
                relativeValue = new RelativeValue(relativeIte.Element1Id,
                    relativeIte.Element2Id, relativeIte.Value);
                re.RelativeValues.Add(relativeValue);
            }

            re.AbsolutValues = new System.Collections.Generic.List<AbsolutValue>(AbsolutValues.Count);
            foreach (var absolutIte in AbsolutValues)
            {
                absolutValue = new AbsolutValue(absolutIte.ElementId, absolutIte.Value);
                re.AbsolutValues.Add(absolutValue);
            }

            return re;
        }
    }
}
