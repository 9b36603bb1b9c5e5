/*
 * Describes one gap in an expert's pairwise comparison matrix: which expert, which matrix and its
 * owning cluster, which pair of elements lacks a judgement, a text note on the kind of gap, and
 * how many experts have filled it so far. Instances are built in one constructor call and then
 * stay fully mutable through public setters, so a later filling step can update fields such as the
 * filled count in place.
 */
using System.Collections.Generic;

namespace yaanp.Models.CalcRelated
{
    /// <summary>
    /// 判断矩阵填写情况登记条目
    /// 本类中，Judge含义是判断值
    /// Element含义是元素，以上两个均特指本AHP模型中参与对比的元素
    /// </summary>
    public partial class ProcessDataFillPart
    {
        private string _expertId;

        /// <summary>
        /// 专家ID
        /// </summary>
        public string ExpertID
        {
            get
            {
                return _expertId;
            }
            set
            {
                _expertId = value;
            }
        }

        private string _expertName;

        /// <summary>
        /// 专家姓名
        /// </summary>
        public string ExpertName
        {
            get
            {
                return _expertName;
            }
            set
            {
                _expertName = value;
            }
        }

        /// <summary>
        /// An identifier string for the diagram element the matrix belongs to; MatrixOwnerClusterId
        /// points one level up, to the cluster that owns it.
        /// </summary>
        private string _matrixId;

        /// <summary>
        /// 矩阵对应的DiagramElementID
        /// </summary>
        public string MatrixId
        {
            get
            {
                return _matrixId;
            }
            set
            {
                _matrixId = value;
            }
        }


        private string _matrixOwnerClusterId;

        /// <summary>
        /// 矩阵对应的上级元素簇的DiagramElementID
        /// </summary>
        public string MatrixOwnerClusterId
        {
            get
            {
                return _matrixOwnerClusterId;
            }
            set
            {
                _matrixOwnerClusterId = value;
            }
        }


        /// <summary>
        /// Stored as the same list object the caller passes in, so adding or removing IDs through
        /// either reference changes both; the constructor also accepts null.
        /// </summary>
        private List<string> _lowerElementIds;

        /// <summary>
        /// 与矩阵对应的元素簇中的各个元素的ID
        /// </summary>
        public List<string> LowerElementIds
        {
            get
            {
                return _lowerElementIds;
            }
            set
            {
                _lowerElementIds = value;
            }
        }


        private string _matrixTitle;

        /// <summary>
        /// 矩阵名称
        /// </summary>
        public string MatrixTitle
        {
            get
            {
                return _matrixTitle;
            }
            set
            {
                _matrixTitle = value;
            }
        }

        /// <summary>
        /// Element1Id and Element2Id name the two compared elements whose judgement is missing; the
        /// constructor documentation places Element1Id above Element2Id in the element sequence.
        /// </summary>
        private string _element1Id;

        public string Element1Id
        {
            get
            {
                return _element1Id;
            }
            set
            {
                _element1Id = value;
            }
        }


        private string _element2Id;

        public string Element2Id
        {
            get
            {
                return _element2Id;
            }
            set
            {
                _element2Id = value;
            }
        }

        /// <summary>
        /// Free text describing the missing case; no format is enforced here.
        /// </summary>
        private string _lackInfo;

        /// <summary>
        /// 缺失情形
        /// </summary>
        public string LackInfo
        {
            get
            {
                return _lackInfo;
            }
            set
            {
                _lackInfo = value;
            }
        }


        /// <summary>
        /// Starts at whatever count the constructor receives and changes only through the setter;
        /// nothing here increments it or keeps it from going negative.
        /// </summary>
        private int _filledExpertNumber;

        /// <summary>
        /// 至此，已经有多少专家补全过元素
        /// </summary>
        public int FilledExpertNumber
        {
            get
            {
                return _filledExpertNumber;
            }
            set
            {
                _filledExpertNumber = value;
            }
        }



        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="expertId">专家ID</param>
        /// <param name="matrixId">矩阵对应的DiagramElementID</param>
        /// <param name="matrixOwnerClusterId">矩阵对应的上级元素簇的DiagramElementID</param>
        /// <param name="lowerElementIds">与矩阵对应的元素簇中的各个元素的ID</param>
        /// <param name="element1Id">元素序列中上面那一个元素ID</param>
        /// <param name="element2Id">元素序列中下面那一个元素ID</param>
        /// <param name="lackInfo">缺失情形说明文字</param>
        /// <param name="filledExpertNumber">至此，已经有多少专家补全过元素</param>
        /// <param name="expertName">专家姓名</param>
        /// <param name="matrixTitle">矩阵名称</param>
        public ProcessDataFillPart(string expertId,string expertName,string matrixId,string matrixOwnerClusterId,List<string> lowerElementIds,string matrixTitle,string element1Id,string element2Id,string lackInfo,int filledExpertNumber)
        {
            // Every argument is copied into its property without checks, so an incomplete record,
            // for example one with null element IDs, can be created.
            ExpertID = expertId;
            ExpertName = expertName;
            MatrixId = matrixId;
            MatrixOwnerClusterId = matrixOwnerClusterId;
            LowerElementIds = lowerElementIds;
            MatrixTitle = matrixTitle;
            Element1Id = element1Id;
            Element2Id = element2Id;
            LackInfo = lackInfo;
            FilledExpertNumber = filledExpertNumber;
        }
    }
}
