using System.Reflection;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Used by WindowSensitiveAnalysis.xaml.cs (OnLoaded): sets a field of an object by its
    /// name, private ones too; a name the object's type doesn't declare leaves the object as it is.
    /// </summary>
    internal static class ObjectExtensions
    {
        internal static void SetField(this object obj, string name, object value)
        {
            FieldInfo field = obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            field?.SetValue(obj, value);
        }
    }
}
