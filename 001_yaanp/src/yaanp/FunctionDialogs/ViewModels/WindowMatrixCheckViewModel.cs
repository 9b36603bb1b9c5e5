/*
 * Holds the bindable state of the matrix consistency check window. This covers the display
 * switches, the texts and tab header strings shown under the by-expert and by-problem-type views,
 * and the collections of expert choices, disabled experts and matrix entries those views list.
 * Every property except AccentColor keeps a private backing field, and its setter stores the value
 * and then calls OnPropertyChanged with the property's own name so bound controls re-read it. The
 * constructor turns on fraction display, abnormal-only filtering and the by-expert view, then
 * calls LoadStringTable.
 */
using AnpLib.Common;
using System.Windows;
using System.ComponentModel;
using Telerik.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using yaanp.DataStructures;

namespace yaanp.FunctionDialogs.ViewModels
{
    /// <summary>
    /// 矩阵一致性检查窗口的ViewModel.
    /// </summary>
    public partial class WindowMatrixCheckViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Accent colour for bindings, read from the Telerik Office2016 palette instead of a
        /// backing field.
        /// </summary>
        public Color AccentColor
        {
            // Reads the palette on each get, so whatever accent the palette holds at that moment
            // is returned, not a value cached here.
            get { return Office2016Palette.Palette.AccentColor; }
            // The assigned value is discarded; assigning anything only raises the notification,
            // which makes bound elements call the getter again and pick up the palette's current
            // accent.
            set { OnPropertyChanged("AccentColor"); }
        }

        /// <summary>
        /// 是否仅显示异常矩阵，默认为“是”
        /// </summary>
        private bool _onlyShowAbnormalMatrix;

        /// <summary>
        /// 是否仅显示异常矩阵，默认为“是”
        /// </summary>
        public bool OnlyShowAbnormalMatrix
        {
            // The field starts as false like any bool field, so the default of true described
            // above only holds once the constructor has run.
            get { return _onlyShowAbnormalMatrix; }
            set
            {
                // The field is written before the notification so that handlers reacting to
                // PropertyChanged already read the new value through the getter.
                _onlyShowAbnormalMatrix = value;
                // There is no equality check, so assigning true twice raises two PropertyChanged
                // events named "OnlyShowAbnormalMatrix"; the same holds for every setter below.
                OnPropertyChanged("OnlyShowAbnormalMatrix");
            }
        }

        /// <summary>
        /// Backing field for the by-expert view switch; the constructor sets it to true.
        /// </summary>
        private bool _viewByExpert;
        /// <summary>
        /// 按专家查看
        /// </summary>
        public bool ViewByExpert
        {
            get { return _viewByExpert; }
            set
            {
                // Setting this does not touch _viewByType, so both switches can be true or false
                // at once as far as this class is concerned.
                _viewByExpert = value;
                OnPropertyChanged("ViewByExpert");
            }
        }

        /// <summary>
        /// Backing field for the by-problem-type view switch; the constructor leaves it false, so a
        /// new instance starts with only the by-expert view on.
        /// </summary>
        private bool _viewByType;

        /// <summary>
        /// 按问题类型查看
        /// </summary>
        public bool ViewByType
        {
            get { return _viewByType; }
            set
            {
                // Like the by-expert setter, this writes only its own field and leaves
                // _viewByExpert unchanged.
                _viewByType = value;
                OnPropertyChanged("ViewByType");
            }
        }

        #region 按专家查看的分页控件内容
        /// <summary>
        /// The by-expert texts below stay null until something assigns them; none of them is set in
        /// the constructor.
        /// </summary>
        private string _handlingSuggestionsViewByExpert;
        /// <summary>
        /// 处理建议
        /// </summary>
        public string HandlingSuggestionsViewByExpert
        {
            get { return _handlingSuggestionsViewByExpert; }
            set
            {
                _handlingSuggestionsViewByExpert = value;
                OnPropertyChanged("HandlingSuggestionsViewByExpert");
            }
        }
        /// <summary>
        /// Each by-expert text has a by-type counterpart with the same role, so a view switch can
        /// keep both sets filled without one overwriting the other.
        /// </summary>
        private string _consistencyTextOfViewByExpert;
        /// <summary>
        /// 一致性显示文本
        /// </summary>
        public string ConsistencyTextOfViewByExpert
        {
            get { return _consistencyTextOfViewByExpert; }
            set
            {
                _consistencyTextOfViewByExpert = value;
                OnPropertyChanged("ConsistencyTextOfViewByExpert");
            }
        }

        /// <summary>
        /// Text for the adjustment algorithm shown on the by-expert page; like its neighbours it is
        /// only stored and announced, never derived here.
        /// </summary>
        private string _adjustAlgorithmTextOfViewByExpert;
        /// <summary>
        /// 调整算法显示文本
        /// </summary>
        public string AdjustAlgorithmTextOfViewByExpert
        {
            get { return _adjustAlgorithmTextOfViewByExpert; }
            set
            {
                _adjustAlgorithmTextOfViewByExpert = value;
                OnPropertyChanged("AdjustAlgorithmTextOfViewByExpert");
            }
        }

        /// <summary>
        /// Text for the largest eigenvalue on the by-expert page; any number formatting has already
        /// happened by the time it reaches this field.
        /// </summary>
        private string _lambdaMaxTextOfViewByExpert;
        /// <summary>
        /// 最大特征值显示文本
        /// </summary>
        public string LambdaMaxTextOfViewByExpert
        {
            get { return _lambdaMaxTextOfViewByExpert; }
            set
            {
                _lambdaMaxTextOfViewByExpert = value;
                OnPropertyChanged("LambdaMaxTextOfViewByExpert");
            }
        }
        #endregion

        #region 按问题类型查看的分页控件内容
        /// <summary>
        /// The by-type texts mirror the by-expert ones field for field, and the two groups share no
        /// storage.
        /// </summary>
        private string _handlingSuggestionsViewByType;
        /// <summary>
        /// 处理建议
        /// </summary>
        public string HandlingSuggestionsViewByType
        {
            get { return _handlingSuggestionsViewByType; }
            set
            {
                _handlingSuggestionsViewByType = value;
                OnPropertyChanged("HandlingSuggestionsViewByType");
            }
        }
        /// <summary>
        /// Consistency text for the by-type page, independent of ConsistencyTextOfViewByExpert.
        /// </summary>
        private string _consistencyTextOfViewByType;
        /// <summary>
        /// 一致性显示文本
        /// </summary>
        public string ConsistencyTextOfViewByType
        {
            get { return _consistencyTextOfViewByType; }
            set
            {
                _consistencyTextOfViewByType = value;
                OnPropertyChanged("ConsistencyTextOfViewByType");
            }
        }

        private string _adjustAlgorithmTextOfViewByType;
        /// <summary>
        /// 调整算法显示文本
        /// </summary>
        public string AdjustAlgorithmTextOfViewByType
        {
            get { return _adjustAlgorithmTextOfViewByType; }
            set
            {
                _adjustAlgorithmTextOfViewByType = value;
                OnPropertyChanged("AdjustAlgorithmTextOfViewByType");
            }
        }

        private string _lambdaMaxTextOfViewByType;
        /// <summary>
        /// 最大特征值显示文本
        /// </summary>
        public string LambdaMaxTextOfViewByType
        {
            get { return _lambdaMaxTextOfViewByType; }
            set
            {
                _lambdaMaxTextOfViewByType = value;
                OnPropertyChanged("LambdaMaxTextOfViewByType");
            }
        }

        #region 问题类型
        /// <summary>
        /// Tab header strings, one per problem category, each paired with a matrix collection of
        /// the same category below; all are null until assigned.
        /// </summary>
        private string _viewByTypeTabHeaderStringMinChangeConsistence;
        /// <summary>
        /// 最小变动完全一致问题
        /// </summary>
        public string ViewByTypeTabHeaderStringMinChangeConsistence
        {
            get { return _viewByTypeTabHeaderStringMinChangeConsistence; }
            set
            {
                _viewByTypeTabHeaderStringMinChangeConsistence = value;
                OnPropertyChanged("ViewByTypeTabHeaderStringMinChangeConsistence");
            }
        }
        private string _viewByTypeTabHeaderStringMinChangeInconsistence;
        /// <summary>
        /// 最小变动后仍不一致问题
        /// </summary>
        public string ViewByTypeTabHeaderStringMinChangeInconsistence
        {
            get { return _viewByTypeTabHeaderStringMinChangeInconsistence; }
            set
            {
                _viewByTypeTabHeaderStringMinChangeInconsistence = value;
                OnPropertyChanged("ViewByTypeTabHeaderStringMinChangeInconsistence");
            }
        }

        /// <summary>
        /// The One and Multi headers split the chain-adjustment category by how many experts are
        /// involved: one expert, or two and more.
        /// </summary>
        private string _viewByTypeTabHeaderStringMaxOptimalDirectionChangeOne;
        /// <summary>
        /// 链式传递调整问题（1名专家）
        /// </summary>
        public string ViewByTypeTabHeaderStringMaxOptimalDirectionChangeOne
        {
            get { return _viewByTypeTabHeaderStringMaxOptimalDirectionChangeOne; }
            set
            {
                _viewByTypeTabHeaderStringMaxOptimalDirectionChangeOne = value;
                OnPropertyChanged("ViewByTypeTabHeaderStringMaxOptimalDirectionChangeOne");
            }
        }
        private string _viewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti;
        /// <summary>
        /// 链式传递调整问题（2名及以上专家）
        /// </summary>
        public string ViewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti
        {
            get { return _viewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti; }
            set
            {
                _viewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti = value;
                OnPropertyChanged("ViewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti");
            }
        }

        /// <summary>
        /// Header for matrices that stay inconsistent after the chain adjustment.
        /// </summary>
        private string _viewByTypeTabHeaderStringMaxOptimalDirectionChangeInconsistence;
        /// <summary>
        /// 链式传递调整不一致问题
        /// </summary>
        public string ViewByTypeTabHeaderStringMaxOptimalDirectionChangeInconsistence
        {
            get { return _viewByTypeTabHeaderStringMaxOptimalDirectionChangeInconsistence; }
            set
            {
                _viewByTypeTabHeaderStringMaxOptimalDirectionChangeInconsistence = value;
                OnPropertyChanged("ViewByTypeTabHeaderStringMaxOptimalDirectionChangeInconsistence");
            }
        }
        /// <summary>
        /// Header for inconsistencies that are accepted as they are.
        /// </summary>
        private string _viewByTypeTabHeaderStringIsAcceptableNoConsistent;
        /// <summary>
        /// 接受的不一致问题
        /// </summary>
        public string ViewByTypeTabHeaderStringIsAcceptableNoConsistent
        {
            get { return _viewByTypeTabHeaderStringIsAcceptableNoConsistent; }
            set
            {
                _viewByTypeTabHeaderStringIsAcceptableNoConsistent = value;
                OnPropertyChanged("ViewByTypeTabHeaderStringIsAcceptableNoConsistent");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// “按专家查看”的专家选择项。
        /// </summary>
        private ObservableCollection<IdTextPair> _expertsOfViewByExpert;
        /// <summary>
        /// “按专家查看”的专家选择项。
        /// </summary>
        public ObservableCollection<IdTextPair> ExpertsOfViewByExpert
        {
            // Choices for the expert selector in the by-expert view; null until a collection is
            // assigned.
            get { return _expertsOfViewByExpert; }
            set
            {
                // Only replacing the whole collection goes through this setter; adding or removing
                // items raises the collection's own CollectionChanged instead of PropertyChanged.
                _expertsOfViewByExpert = value;
                OnPropertyChanged("ExpertsOfViewByExpert");
            }
        }

        /// <summary>
        /// “按专家查看”的矩阵信息
        /// </summary>
        private ObservableCollection<MatrixInfoForCheck> _matricesOfViewByExpert;
        /// <summary>
        /// “按专家查看”的矩阵信息
        /// </summary>
        public ObservableCollection<MatrixInfoForCheck> MatricesOfViewByExpert
        {
            // Matrices listed in the by-expert view.
            get { return _matricesOfViewByExpert; }
            set
            {
                _matricesOfViewByExpert = value;
                OnPropertyChanged("MatricesOfViewByExpert");
            }
        }

        /// <summary>
        /// “按问题类型查看”的矩阵信息：最小变动完全一致问题矩阵
        /// </summary>
        private ObservableCollection<MatrixInfoForCheck> _matricesOfViewByTypeMinChangeConsistent;
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最小变动完全一致问题矩阵
        /// </summary>
        public ObservableCollection<MatrixInfoForCheck> MatricesOfViewByTypeMinChangeConsistent
        {
            // The by-type matrix collections follow, one per tab header string above, each
            // replaced as a whole through its setter.
            get { return _matricesOfViewByTypeMinChangeConsistent; }
            set
            {
                _matricesOfViewByTypeMinChangeConsistent = value;
                OnPropertyChanged("MatricesOfViewByTypeMinChangeConsistent");
            }
        }
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最小变动不完全一致问题矩阵
        /// </summary>
        private ObservableCollection<MatrixInfoForCheck> _matricesOfViewByTypeMinChangeInconsistent;
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最小变动不完全一致问题矩阵
        /// </summary>
        public ObservableCollection<MatrixInfoForCheck> MatricesOfViewByTypeMinChangeInconsistent
        {
            get { return _matricesOfViewByTypeMinChangeInconsistent; }
            set
            {
                _matricesOfViewByTypeMinChangeInconsistent = value;
                OnPropertyChanged("MatricesOfViewByTypeMinChangeInconsistent");
            }
        }
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最大优调方向调整问题（1名专家）矩阵
        /// </summary>
        private ObservableCollection<MatrixInfoForCheck> _matricesOfViewByTypeOptimalDirectionChangeOne;
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最大优调方向调整问题（1名专家）矩阵
        /// </summary>
        public ObservableCollection<MatrixInfoForCheck> MatricesOfViewByTypeOptimalDirectionChangeOne
        {
            // One and Multi here correspond to
            // ViewByTypeTabHeaderStringMaxOptimalDirectionChangeOne and
            // ViewByTypeTabHeaderStringMaxOptimalDirectionChangeMulti.
            get { return _matricesOfViewByTypeOptimalDirectionChangeOne; }
            set
            {
                _matricesOfViewByTypeOptimalDirectionChangeOne = value;
                OnPropertyChanged("MatricesOfViewByTypeOptimalDirectionChangeOne");
            }
        }
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最大优调方向调整问题（2名及以上专家）矩阵
        /// </summary>
        private ObservableCollection<MatrixInfoForCheck> _matricesOfViewByTypeOptimalDirectionChangeMulti;
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最大优调方向调整问题（2名及以上专家）矩阵
        /// </summary>
        public ObservableCollection<MatrixInfoForCheck> MatricesOfViewByTypeOptimalDirectionChangeMulti
        {
            get { return _matricesOfViewByTypeOptimalDirectionChangeMulti; }
            set
            {
                _matricesOfViewByTypeOptimalDirectionChangeMulti = value;
                OnPropertyChanged("MatricesOfViewByTypeOptimalDirectionChangeMulti");
            }
        }
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最大优调方向调整后仍不一致问题
        /// </summary>
        private ObservableCollection<MatrixInfoForCheck> _matricesOfViewByTypeOptimalDirectionChangeInconsistence;
        /// <summary>
        /// “按问题类型查看”的矩阵信息：最大优调方向调整后仍不一致问题
        /// </summary>
        public ObservableCollection<MatrixInfoForCheck> MatricesOfViewByTypeOptimalDirectionChangeInconsistence
        {
            // Matrices that remain inconsistent after the optimal-direction adjustment, shown
            // under the matching inconsistency header.
            get { return _matricesOfViewByTypeOptimalDirectionChangeInconsistence; }
            set
            {
                _matricesOfViewByTypeOptimalDirectionChangeInconsistence = value;
                OnPropertyChanged("MatricesOfViewByTypeOptimalDirectionChangeInconsistence");
            }
        }
        /// <summary>
        /// “按问题类型查看”的矩阵信息：接受的不一致问题
        /// </summary>
        private ObservableCollection<MatrixInfoForCheck> _matricesOfViewByTypeAcceptableNoConsistent;
        /// <summary>
        /// “按问题类型查看”的矩阵信息：接受的不一致问题
        /// </summary>
        public ObservableCollection<MatrixInfoForCheck> MatricesOfViewByTypeAcceptableNoConsistent
        {
            // Matrices whose inconsistency is accepted, listed under
            // ViewByTypeTabHeaderStringIsAcceptableNoConsistent.
            get { return _matricesOfViewByTypeAcceptableNoConsistent; }
            set
            {
                _matricesOfViewByTypeAcceptableNoConsistent = value;
                OnPropertyChanged("MatricesOfViewByTypeAcceptableNoConsistent");
            }
        }

        /// <summary>
        /// 是否以分数方式显示矩阵中的值。
        /// </summary>
        private bool _isFractionValueInMatrix;
        /// <summary>
        /// 是否以分数方式显示矩阵中的值。
        /// </summary>
        public bool IsFractionValueInMatrix
        {
            // Switches matrix cells between fraction and decimal display; the constructor sets it
            // to true.
            get { return _isFractionValueInMatrix; }
            set
            {
                _isFractionValueInMatrix = value;
                OnPropertyChanged("IsFractionValueInMatrix");
            }
        }

        /// <summary>
        /// 禁用掉的专家列表。
        /// </summary>
        private ObservableCollection<IdTextPair> _disabledExperts;
        /// <summary>
        /// 禁用掉的专家列表。
        /// </summary>
        public ObservableCollection<IdTextPair> DisabledExperts
        {
            // Experts that are disabled, held apart from ExpertsOfViewByExpert; this class does
            // not remove them from that list itself.
            get { return _disabledExperts; }
            set
            {
                _disabledExperts = value;
                OnPropertyChanged("DisabledExperts");
            }
        }


        /// <summary>
        /// Stays null until a binding or other code subscribes, so OnPropertyChanged must check it
        /// before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 对属性的某个值进行设置时调用。
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the call does nothing; this is always the case for the
            // assignments in the constructor, because no one can subscribe before construction
            // ends.
            if (null!=PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets the defaults and then loads the display strings; the window's bindings only see
        /// these values once it attaches after construction.
        /// </summary>
        public WindowMatrixCheckViewModel()
        {
            // Turns on fraction display, abnormal-only filtering and the by-expert view; all three
            // fields would otherwise stay false.
            IsFractionValueInMatrix = true;
            OnlyShowAbnormalMatrix = true;
            // Only ViewByExpert is set, so the new instance opens with ViewByType still false.
            ViewByExpert = true;

            // Called last, after the display switches already hold their defaults.
            LoadStringTable();
        }
    }
}
