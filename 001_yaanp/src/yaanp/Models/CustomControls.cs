/*
 * Defines small data holders: one UpdateInvokeDialogDelegate wrapper, a recent-file entry that
 * joins its two string parts into a path, a record of a Telerik diagram shape's width, height and
 * angle before and after a change, and a pair of shape brushes. Each class only stores values
 * given through its constructor or setters. None of them calls another, and they share no state.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Diagrams.Core;

namespace yaanp.Models
{
    public partial class MainModel
    {
    }

    /// <summary>
    /// Carries a single UpdateInvokeDialogDelegate as one object; the constructor stores the given
    /// delegate without checking it for null.
    /// </summary>
    public class OtherWorkerThreadPara
    {
        public UpdateInvokeDialogDelegate UpdateInvokeDialogDelegate
        {
            get;

            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OtherWorkerThreadPara(UpdateInvokeDialogDelegate updateInvokeDialogDelegate)
        {
            UpdateInvokeDialogDelegate = updateInvokeDialogDelegate;
        }
    }
    #region 文件状态相关的类

    /// <summary>
    /// 记录打开过的文件
    /// </summary>
    public class RecentFileInfo
    {
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        } = null;

        public string FullName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        } = null;

        /// <summary>
        /// Joins FullName and Name by plain string concatenation with no separator added, so
        /// FullName must already end in a separator: "C:\docs\" plus "a.txt" gives "C:\docs\a.txt".
        /// A null part counts as empty, so a default-constructed entry yields an empty string
        /// rather than null.
        /// </summary>
        public string FilePathname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FullName + Name;
            }
        }

        #region 构造函数

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecentFileInfo()
        {
            Name = null;
            FullName = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecentFileInfo(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        #endregion
    }

    /// <summary>
    /// Keeps a shape's width, height and angle under both Old and New names; nothing here checks
    /// that Shape is non-null or that the two sets of values differ.
    /// </summary>
    public class ResizedShapeOriInfo
    {
        public IShape Shape
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        } = null;

        public double OldWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double OldHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double OldAngle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double NewWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double NewHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double NewAngle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// Copies each argument into the matching property. Because all six numbers are double,
        /// swapping old and new values, or width and height, at a call site still compiles and is
        /// stored without complaint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResizedShapeOriInfo(
            IShape shape,
            double oldWidth,
            double oldHeight,
            double oldAngle,
            double newWidth,
            double newHeight,
            double newAngle)
        {
            Shape = shape;
            OldWidth = oldWidth;
            OldHeight = oldHeight;
            OldAngle = oldAngle;
            NewWidth = newWidth;
            NewHeight = newHeight;
            NewAngle = newAngle;
        }
    }
    /// <summary>
    /// Holds a border brush and a background brush that both start as null, so code reading them
    /// must handle the unset case.
    /// </summary>
    public class ShapeBrushs
    {
        public Brush BorderBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        } = null;

        public Brush BackgroundBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        } = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShapeBrushs()
        {
            BorderBrush = null;
            BackgroundBrush = null;
        }
    }
    #endregion
}
