using System;
using System.Collections.Generic;
using AnpLib.DataStructure;

namespace AnpLib.Exceptions
{
    /// <summary>
    /// 矩阵计算错误
    /// </summary>
    public class MatrixCalcException : Exception
    {
        public MatrixCalcException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 非法的矩阵数据（空矩阵、非方阵等）
    /// </summary>
    public class InvalidateMatrixDataException : Exception
    {
        public InvalidateMatrixDataException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 数据结构操作错误
    /// </summary>
    public class DataStructureException : Exception
    {
        public DataStructureException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 分块超矩阵错误
    /// </summary>
    public class BlockedSuperMatrixException : Exception
    {
        public BlockedSuperMatrixException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 控制准则权重综合错误
    /// </summary>
    public class WeigthsIntegrateException : Exception
    {
        public WeigthsIntegrateException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 生成AHP树（控制层）错误
    /// </summary>
    public class AhpTreeGenException : Exception
    {
        public AhpTreeGenException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 模型解析错误，携带解析时发现的全部错误
    /// </summary>
    public class AnpModelParseException : Exception
    {
        public AnpModelParseException(List<CheckErrorOfModel> errors)
        {
            Errors = errors ?? new List<CheckErrorOfModel>();
        }

        public List<CheckErrorOfModel> Errors { get; private set; }
    }

    /// <summary>
    /// 下层元素ID找不到对应的矩阵下标
    /// </summary>
    public class LowerElementId2IndexException : Exception
    {
        public LowerElementId2IndexException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 没有对应的数据
    /// </summary>
    public class NoCorrespondingDataFoundException : Exception
    {
        public NoCorrespondingDataFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 网络图为空
    /// </summary>
    public class NullDiagramException : Exception
    {
        public NullDiagramException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 网络图的Tag为空
    /// </summary>
    public class NullDiagramTagException : Exception
    {
        public NullDiagramTagException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 读入网络图失败
    /// </summary>
    public class LoadDiagramException : Exception
    {
        public LoadDiagramException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// 范例库文件的类型不对
    /// </summary>
    public enum GalleryTypeWrongType
    {
        NotProgramGalleryFile,
        NotUserGalleryFile
    }

    /// <summary>
    /// 打开的范例库文件不是所要的那种范例库（程序的或用户的）的文件
    /// </summary>
    public class GalleryTypeWrongException : Exception
    {
        public GalleryTypeWrongException(GalleryTypeWrongType wrongType, string filename) : base(wrongType + ": " + filename)
        {
        }
    }
}
