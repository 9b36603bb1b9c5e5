using System;

namespace FensaZa.Annotations
{
    /// <summary>
    /// Marks a method that raises PropertyChanged for the property name it is given
    /// (BaseData.OnPropertyChanged). A marker for code analysis only; it changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
