/*
 * Top node of the symbology tree: it registers itself under its section name, uses
 * SymbologyPfsRootLoader for its own data, and creates PfsSymbologyNodeBase children that choose a
 * loader for each layer.
 */
using System;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Constants;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Constants.MapNodes;
using LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.SymbologyNode
{
    class SymbologyRootNode : ProjectModuleHybirdRootNodeBase
    {
        public SymbologyRootNode(IProjectNode parentNode, string sectionName)
            : base(parentNode, sectionName)
        {
            // The section name and the key name are both set to the constructor argument.
            SecName = sectionName;
            NodeKeyName = sectionName;
        }


        protected override void  InitRootData()
        {
 	        this.ProjectData = new ProjectSymbologyRootData();
        }

        protected override void InitNodesDictionary()
        {
            // The node registers itself as the only entry under its own section name.
            this.Nodes.Add(this.SectionName, this);
        }


        /// <summary>
        /// Ignores both arguments, so the type and layer_name read in GetPfsLoaderFromProjectFile
        /// never change which loader is returned.
        /// </summary>
        public override IPfsNodeLoader GetPfsNodeLoader(int type, string otherInfo = null)
        {
            return new SymbologyPfsRootLoader(this.ProjectData);
        }


        public override IProjectHybirdNode NewSubHybirdNode()
        {
            return new PfsSymbologyNodeBase(this);
        }


        protected override IPfsNodeLoader GetPfsLoaderFromProjectFile(IntPtr targetHandle)
        {
            int type = PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "type", 1, 1, -1); 

            string layerName = PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "layer_name", 1, 1, String.Empty);

            return this.GetPfsNodeLoader(type, layerName);
        }
    }
}
