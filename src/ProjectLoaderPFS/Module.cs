/*
 * Composite UI module entry point: ObjectBuilder calls the marked constructor and injects the root
 * WorkItem as a service dependency, and the module only stores it.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS
{
    public class Module : ModuleInit
    {
        #region Fields

        private WorkItem _rootWorkItem;

        #endregion
        #region Method

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            // Save the reference to the root WorkItem.
            _rootWorkItem = rootWorkItem;
        }
        #endregion
    }
}
