/*
 * Empty marker attribute, holding no data, that applies only to parameters.
 */
using System;

namespace Common.Annotations
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RazorWriteMethodParameterAttribute : Attribute
    {
    }
}
