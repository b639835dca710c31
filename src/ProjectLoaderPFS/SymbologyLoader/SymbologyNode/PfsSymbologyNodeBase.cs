/*
 * Chooses the PFS loader for each symbology child node by turning a numeric layer category and a
 * layer name into a concrete SymbologyPfs loader that is built on this node's ProjectData. When
 * reading a document, GetPfsLoaderFromProjectFile takes type and layer_name from the section and
 * passes them to GetPfsNodeLoader. Children made by NewSubHybirdNode are of this same class, so
 * nested nodes use the same mapping.
 */
using System;
using System.Windows.Forms;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Base;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Constants.MapNodes;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Constants;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.PfsLoader;
using LANNOLOR.Welrilio.MapView.Interface.Constants;
using LANNOLOR.LayoutIO.PfsHelp;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.SymbologyLoader.SymbologyNode
{
    /// <summary>
    /// Serves as the child node created under SymbologyRootNode and as the type of every node
    /// nested below it.
    /// </summary>
    public class PfsSymbologyNodeBase : PfsHybirdNodeBase
    {
        public PfsSymbologyNodeBase(IProjectNode parentNode)
            : base(parentNode)
        {
        }


        /// <summary>
        /// Returns null for type -1 and for any category and name pair not matched below. An empty
        /// otherInfo falls back to the NodeKeyName of the symbology data; if that is also empty, no
        /// loader is chosen, even for categories such as FeatureFileData that never look at the
        /// name.
        /// </summary>
        public override IPfsNodeLoader GetPfsNodeLoader(int type, string otherInfo)
        {
            if (type == -1)
            {
                return null;
            }

            IPfsNodeLoader loader = null;
            // The integer is cast without a range check; a value outside the listed categories
            // matches no case and the method returns null.
            LayerCatogary layerType = (LayerCatogary)type;

            string nodeName = String.IsNullOrEmpty(otherInfo) ? (ProjectData as IProjectSymbologyData).NodeKeyName : otherInfo;

            if (!String.IsNullOrEmpty(nodeName))
            {
                switch (layerType)
                {
                    case LayerCatogary.OverlayLayer:
                    case LayerCatogary.ID1DLayer:
                    case LayerCatogary.ExternalLayer:
                    case LayerCatogary.Result2DLayer:               
                        // Two overlay names are compared exactly, case included, before the
                        // generic lookup; for example, CSBoundaryOverlays always yields a
                        // boundary-condition loader.
                        if (nodeName == "CSBoundaryOverlays")
                        {
                            loader = new SymbologyPfsBoundaryConditionLoader(this.ProjectData);
                        }
                        else if (nodeName == "Flooding2DOverlays")
                        {
                            loader = new SymbologyPfs2DOverlandFlowLoader(this.ProjectData);
                        }
                        else
                        {
                            // Any other name is mapped by MapLayerNames to a point, polyline or
                            // polygon loader; any other FeatureStyleType leaves the loader null.
                            var featureType = MapLayerNames.GetFeatureTypeByMapLayerName(nodeName);

                            switch (featureType)
                            {
                                case FeatureStyleType.Points:
                                    loader = new SymbologyPfsPointLoader(this.ProjectData);
                                    break;
                                case FeatureStyleType.Polylines:
                                    loader = new SymbologyPfsPolylineLoader(this.ProjectData);
                                    break;
                                case FeatureStyleType.Polygon:
                                    loader = new SymbologyPfsPolygonLoader(this.ProjectData);
                                    break;
                            }
                        }

                        break;
                    case LayerCatogary.MZChart:
                        loader = new SymbologyPfsMzChartRasterLayerLoader(this.ProjectData);
                        break;
                    case LayerCatogary.FeatureFileData:
                        loader = new SymbologyPfsFeatureFileLayerLoader(this.ProjectData);
                        break;
                    case LayerCatogary.SpecialLayer:
                        // Legend and CustomLabels are the only special layer names handled here;
                        // any other name returns null.
                        if (nodeName == "Legend")
                        {
                            loader = new SymbologyPfsLegendLoader(this.ProjectData);
                        }
                        else if (nodeName == "CustomLabels")
                        {
                            loader = new SymbologyPfsCustomerLabelLoader(this.ProjectData);
                        }
                        break;
                    case LayerCatogary.Image:
                        loader = new SymbologyPfsImageBackgroudLoader(this.ProjectData);
                        break;
                    case LayerCatogary.BackgroundMap:
                        loader = new SymbologyPfsBackgroundMapLoader(this.ProjectData);
                        break;
                    case LayerCatogary.RasterData:
                        loader = new SymbologyPfsColorRasterLayerLoader(this.ProjectData);
                        break;
                }
            }

            return loader;

        }

        public override IProjectHybirdNode NewSubHybirdNode()
        {
            return new PfsSymbologyNodeBase(this);
        }


        protected override IPfsNodeLoader GetPfsLoaderFromProjectFile(IntPtr targetHandle)
        {
            // The fallback -1 means a section with no type produces no loader.
            int type = PfsHelpFunctionCommon.PfsReadParam<int>(targetHandle, "type", 1, 1, -1);

            string layerName = PfsHelpFunctionCommon.PfsReadParam<string>(targetHandle, "layer_name", 1, 1, String.Empty);  

            return this.GetPfsNodeLoader(type, layerName);
        }
    }
}
