/*
 * Empty marker attribute, holding no data, that applies only to methods.
 */
using System;

namespace Common.Annotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteMethodAttribute : Attribute
    {
    }
}
