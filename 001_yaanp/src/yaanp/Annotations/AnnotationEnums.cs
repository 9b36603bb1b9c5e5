/*
 * Declares assertion conditions and three [Flags] sets whose members combine bitwise, some named
 * members being unions of others.
 */
using System;

namespace yaanp.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }

    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        UpdatedContent = 6
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 7, the union of Access, Assign and InstantiatedWithFixedConstructorSignature,
        /// so it leaves out the bit 8.
        /// </summary>
        Default = 7,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default and Itself share the value 1, so both name one flag; WithMembers is 1 | 2.
        /// </summary>
        Default = 1,
        Itself = 1,
        Members = 2,
        WithMembers = 3
    }
}
