/*
 * Registers the setup module root for the project loader: InitRoot adds one SetupRootNode with no
 * parent and section name "Setup" under the Setup model type.
 */
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.SetupLoader.SetupNode;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SetupLoader
{
    /// ************************************************************************
    /// <summary>
    /// Class SetupReader
    /// </summary>
    /// ************************************************************************
    class SetupReader : ProjectModuleReaderBase
    {
        #region Methods

        #region Public Methods

        /// ****************************************************************
        /// <summary>
        /// Inits root nodes
        /// </summary>
        /// ****************************************************************
        public override void InitRoot()
        {
            // The root has no parent, and the SetupRootNode constructor makes "Setup" both its
            // section name and its node key.
            ModuleRootNodes.Add(ProjectNodeData.Interface.ModuleRootNodeModelType.Setup, new SetupRootNode(null, "Setup"));
        }
        #endregion
        #endregion
    }
}
