/*
 * When the reader's root is initialised, registers one symbology root node, with no parent and the
 * section name "Symbology", under the Symbology module key.
 */
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.SymbologyNode;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader
{
    class SymbologyReader : ProjectModuleReaderBase
    {
        #region Methods

        public override void InitRoot()
        {
            ModuleRootNodes.Add(ModuleRootNodeModelType.Symbology, new SymbologyRootNode(null, "Symbology"));
        }

        #endregion 
    }
}
