using System.Collections.Generic;
using LANNOLOR.Welrilio.MapView.Interface.Constants;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Constants.MapNodes
{
    /// <summary>
    /// Names of the model's network map layers and their feature types.
    /// </summary>
    public static class MapLayerNames
    {
        /// <summary>
        /// Keys use the default case-sensitive comparer. A layer that is not listed here reads as
        /// Unknown.
        /// </summary>
        private static readonly Dictionary<string, FeatureStyleType> _featureTypes = new Dictionary<string, FeatureStyleType>
        {
            { "msm_Node", FeatureStyleType.Points },
            { "mw_Junction", FeatureStyleType.Points },
            { "mw_Tank", FeatureStyleType.Points },
            { "msm_Link", FeatureStyleType.Polylines },
            { "msm_Weir", FeatureStyleType.Polylines },
            { "msm_Pump", FeatureStyleType.Polylines },
            { "msm_Orifice", FeatureStyleType.Polylines },
            { "msm_CatchCon", FeatureStyleType.Polylines },
            { "mw_Pipe", FeatureStyleType.Polylines },
            { "mw_Pump", FeatureStyleType.Polylines },
            { "mw_Valve", FeatureStyleType.Polylines },
            { "msm_Catchment", FeatureStyleType.Polygon },
            { "mw_DemandArea", FeatureStyleType.Polygon }
        };

        /// <summary>
        /// Returns the feature type of a map layer.
        /// </summary>
        /// <param name="layerName">The layer name.</param>
        /// <returns>The feature type, <see cref="FeatureStyleType.Unknown"/> for a name that is not a network layer.</returns>
        public static FeatureStyleType GetFeatureTypeByMapLayerName(string layerName)
        {
            FeatureStyleType featureType;
            // Null is checked first because TryGetValue throws on a null key.
            return layerName != null && _featureTypes.TryGetValue(layerName, out featureType) ? featureType : FeatureStyleType.Unknown;
        }
    }
}
