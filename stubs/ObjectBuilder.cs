// Stand-in for Microsoft.Practices.ObjectBuilder, the CAB host's object builder.
// Only the attribute the module uses is here.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>
    /// Marks the constructor the host builds a module with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class InjectionConstructorAttribute : Attribute
    {
    }
}
