// Stand-in for Microsoft.Practices.CompositeUI (the Composite UI Application Block, CAB).
// The real block is the host that loads this module; only the members the module and its
// example host use are here.
using System;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Base class of a module the host loads.
    /// </summary>
    public class ModuleInit
    {
    }

    /// <summary>
    /// The host's work item that the module is handed.
    /// </summary>
    public class WorkItem
    {
    }

    /// <summary>
    /// Marks a class as a service the host registers under <see cref="RegisterAs"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ServiceAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute.
        /// </summary>
        /// <param name="registerAs">Type the service is registered as.</param>
        public ServiceAttribute(Type registerAs)
        {
            RegisterAs = registerAs;
        }

        /// <summary>
        /// Gets the type the service is registered as.
        /// </summary>
        public Type RegisterAs { get; private set; }

        /// <summary>
        /// Gets or sets whether the service is created on first demand.
        /// </summary>
        public bool AddOnDemand { get; set; }
    }

    /// <summary>
    /// Marks a parameter the host fills with a registered service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public class ServiceDependencyAttribute : Attribute
    {
    }
}
