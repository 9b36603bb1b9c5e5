using System;

namespace Common.Annotations
{
    /// <summary>
    /// Razor attribute. Indicates that the marked parameter should be evaluated to HTML.<br />
    /// Use this on methods like 'Write(object anything)' or 'Write(Func&lt;object&gt; anything)'.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RazorWriteMethodParameterAttribute : Attribute
    {
        /// <summary>
        /// Takes no arguments; the attribute only marks a parameter and carries no data of its own.
        /// </summary>
        public RazorWriteMethodParameterAttribute()
        {
        }
    }
}
