using AnpLib.Algorithm;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using yaanp.Models;
using Application = System.Windows.Application;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        /// <summary>
        /// 主进度环的进度
        /// </summary>
        public int ProgressValue
        {
            get
            {
                return _progressValue;
            }
            set
            {
                _progressValue = value;
                // Notification is raised without comparing against the old value, so writing the
                // same progress value still refreshes the bound progress ring.
                NotifyOfPropertyChange(() => ProgressValue);
            }
        }


        /// <summary>
        /// 子进度环的进度
        /// </summary>
        public int ProgressValueSub
        {
            get
            {
                return _progressValueSub;
            }
            set
            {
                _progressValueSub = value;
                NotifyOfPropertyChange(() => ProgressValueSub);
            }
        }



        /// <summary>
        /// 主进度环是否显示不确定进度
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return _isIndeterminate;
            }
            set
            {
                _isIndeterminate = value;
                NotifyOfPropertyChange(() => IsIndeterminate);
            }
        }



        /// <summary>
        /// 是否处于工作中
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                // The change notification is raised on every assignment, even when the value is
                // unchanged, so bindings refresh each time IsBusy is set.
                if (value != _isBusy)
                {
                    _isBusy = value;
                }
                NotifyOfPropertyChange(() => IsBusy);
            }
        }


        /// <summary>
        /// 根据ID获取元素名称
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetElementName(string upperId, string ownerId)
        {
            string beforeName;
            string behindName;

            // 获取元素名称
            try
            {
                // Blank or whitespace-only ids are treated like null and give an empty name
                // without querying the model.
                if (upperId != null && upperId.Trim().Length > 0)
                {
                    beforeName = _model.AnpModelData.GetElementById(upperId).MainText;
                }
                else
                {
                    beforeName = "";
                }
            }
            catch (Exception)
            {
                beforeName = "";
            }

            try
            {
                if (ownerId != null && ownerId.Trim().Length > 0)
                {
                    behindName = _model.AnpModelData.GetElementById(ownerId).MainText;
                }
                else
                {
                    behindName = "";
                }
            }
            catch (Exception)
            {
                behindName = "";
            }

            // 合成名称
            if (behindName.Trim().Length > 0)
            {
                return beforeName + Const.PrefixStringOfElementAndCluster + behindName + Const.SuffixStringOfElementAndCluster;
            }
            else
            {
                return beforeName;
            }
        }



        /// <summary>
        /// 将所有节点的子节点全部挂接到父节点上
        /// </summary>
        /// <param name="ahpTree"></param>
        /// <param name="dateTreeNode"></param>
        /// <param name="matrixTreeNode"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddMatrixTreeChildrenToParentNode(AhpTree ahpTree, AhpTreeNode dateTreeNode, MatrixItemOfTree matrixTreeNode)
        {
            // 查找数据树的所有子项
            var children = ahpTree.GetChildren(dateTreeNode);


            // 没有子项则返回
            if (children.Count == 0)
            {
                return;
            }

            // 若矩阵树没有子树，则新建子树列表引用
            var childTreeList = default(List<MatrixItemOfTree>);
            if (childTreeList == null)
            {
                childTreeList = new List<MatrixItemOfTree>(children.Count);
            }

            // 循环
            foreach (var child in children)
            {

                // 添加矩阵树节点
                var subMatrixNode = new MatrixItemOfTree(null, child.Element.Id, child.Element.MainText, 1, MatrixStatus.elementNode);

                // 如果有孙结点，继续递归
                if (child.IsLeaf == false)
                {
                    AddMatrixTreeChildrenToParentNode(ahpTree, child, subMatrixNode);
                }


                // 若为矩阵结点，添加到子树列表中
                if (child.IsLeaf == true)
                {
                    childTreeList.Add(subMatrixNode);
                }

            }


            // 排序
            childTreeList.Sort();

            // 将子列表按照顺序插入判断矩阵树此数据树节点下的 Children 属性中
            foreach (var item in childTreeList)
            {
                matrixTreeNode.Children.Add(item);
            }
            
        }




        #region 极限超矩阵计算方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixCalcCalculusClick()
        {
            // These handlers only store the chosen limit-matrix method; nothing is recomputed at
            // this point.
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.Calculus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixCalcHierarchyWithLimitClick()
        {
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.HierarchyWithLimit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixHierarchyWithoutLimitClick()
        {
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.HierarchyWithoutLimit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixCalcSinksFormulaStraightNormalizeClick()
        {
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.SinksFormulaStraightNormalize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonLimitSupermatrixCalcSinksFormulaNormalizeLimitBClick()
        {
            CalcMethodOfLimitMatrix = LimitMatrixCalcMethod.SinksFormulaNormalizeLimitB;
        }

        #endregion

        #region 判断矩阵计算工具功能

        /// <summary>
        /// 按方根法计算特征根与特征向量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixCalcRootMethodClick()
        {
            // Only the selected eigenvector method is stored here, and later calculations read it
            // from MatrixCalcMethod.
            MatrixCalcMethod = EmMethod.Root;
        }

        /// <summary>
        /// 按和积法计算特征根与特征向量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixCalcSumMethodClick()
        {
            MatrixCalcMethod = EmMethod.Sum;
        }

        /// <summary>
        /// 按幂法计算特征根与特征向量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixCalcPowerMethodClick()
        {
            MatrixCalcMethod = EmMethod.Power;
        }




        /// <summary>
        /// 使用自动方法调整不一致矩阵
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustAutoClick()
        {
            MatrixAdjustAlgorithm = AdjustMethod.AutoAdjust;
        }

        /// <summary>
        /// 使用最小变动法调整不一致矩阵
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustMinChangeClick()
        {
            MatrixAdjustAlgorithm = AdjustMethod.AlgorithmBasedOnMinimumChange;
        }

        /// <summary>
        /// 使用最大方向法调整不一致矩阵
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustMaxChangeDirectionClick()
        {
            MatrixAdjustAlgorithm = AdjustMethod.AlgorithmBasedOnMaxChangeDirection;
        }

        /// <summary>
        /// 设置自动调整精度为高
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustPreciseHighClick()
        {
            // These precision settings are named for the minimum-change adjustment; they are
            // stored whatever adjustment algorithm is currently selected.
            MinimumChangeAdjustPrecise = MinimumChangePrecise.High;
        }

        /// <summary>
        /// 设置自动调整精度为中
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustPreciseMiddleClick()
        {
            MinimumChangeAdjustPrecise = MinimumChangePrecise.Middle;
        }

        /// <summary>
        /// 设置自动调整精度为低
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonMatrixAdjustPreciseLowClick()
        {
            MinimumChangeAdjustPrecise = MinimumChangePrecise.Low;
        }

        #endregion

    }
}
