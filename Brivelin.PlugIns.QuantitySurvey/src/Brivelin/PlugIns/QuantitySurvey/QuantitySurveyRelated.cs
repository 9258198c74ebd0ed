using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Brivelin.PrilaZo;
using Infragistics.Win;

namespace Brivelin.PlugIns.QuantitySurvey
{
    #region "QuantitySurvey Report Hierarchy Classes"

    #region "QuantitySurvey Level 5 Class"

    /// <summary>
    /// Chimney row of a story report, holding measured figures as preformatted strings. The
    /// FeatureList constructor reads indexes 0 to 7, so a shorter list throws.
    /// </summary>
    public class BaseInformationChimney
    {
        #region "Member variables"

        private const int currentVersion = 1;
        private string m_base;
        private string m_identifier;
        private string m_chimneyWidth;
        private string m_chimneyDepth;
        private string m_chimneyHeight;
        private string m_chimneyCrossSectArea;
        private string m_chimneyLateralArea;
        private string m_chimneyVolume;

        #endregion

        public BaseInformationChimney()
        {
            this.m_base = string.Empty;
            this.m_identifier = string.Empty;
            this.m_chimneyWidth = string.Empty;
            this.m_chimneyDepth = string.Empty;
            this.m_chimneyHeight = string.Empty;
            this.m_chimneyCrossSectArea = string.Empty;
            this.m_chimneyLateralArea = string.Empty;
            this.m_chimneyVolume = string.Empty;
        }

        /// <summary>
        /// The FeatureList order must be base type, identifier, width, depth, height, cross-section
        /// area, lateral area, volume. A different order fills the wrong properties without any
        /// error.
        /// </summary>
        public BaseInformationChimney(AnyBaseInformation anyInfo)
        {
            this.m_base = anyInfo.FeatureList[0];
            this.m_identifier = anyInfo.FeatureList[1];
            this.m_chimneyWidth = anyInfo.FeatureList[2];
            this.m_chimneyDepth = anyInfo.FeatureList[3];
            this.m_chimneyHeight = anyInfo.FeatureList[4];
            this.m_chimneyCrossSectArea = anyInfo.FeatureList[5];
            this.m_chimneyLateralArea = anyInfo.FeatureList[6];
            this.m_chimneyVolume = anyInfo.FeatureList[7];
        }


        /// <summary>
        /// This function gets/sets value for BaseType
        /// </summary>
        [BrowsableAttribute(false)]
        public string BaseType
        {
            get
            {
                return m_base;
            }
            set
            {
                m_base = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Identifier
        /// </summary>
        [BrowsableAttribute(true)]
        public string Identifier
        {
            get
            {
                return m_identifier;
            }
            set
            {
                m_identifier = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for ChimneyWidth
        /// </summary>
        [BrowsableAttribute(true)]
        public string Width
        {
            get
            {
                return m_chimneyWidth;
            }
            set
            {
                m_chimneyWidth = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for ChimneyDepth
        /// </summary>
        [BrowsableAttribute(true)]
        public string Depth
        {
            get
            {
                return m_chimneyDepth;
            }
            set
            {
                m_chimneyDepth = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for ChimneyHeight
        /// </summary>
        [BrowsableAttribute(true)]
        public string Height
        {
            get
            {
                return m_chimneyHeight;
            }
            set
            {
                m_chimneyHeight = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for ChimneyCrosssectArea
        /// </summary>
        [BrowsableAttribute(true)]
        public string CrossSectArea
        {
            get
            {
                return m_chimneyCrossSectArea;
            }
            set
            {
                m_chimneyCrossSectArea = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for ChimneyLateralArea
        /// </summary>
        [BrowsableAttribute(true)]
        public string LateralArea
        {
            get
            {
                return m_chimneyLateralArea;
            }
            set
            {
                m_chimneyLateralArea = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for ChimneyVolume
        /// </summary>
        [BrowsableAttribute(true)]
        public string Volume
        {
            get
            {
                return m_chimneyVolume;
            }
            set
            {
                m_chimneyVolume = value;
            }
        }
    }

    #endregion

    #region "QuantitySurvey Level 4 Class"

    /// <summary>
    /// Ceiling row of a story report. It holds a list of ceiling layers, which is never null after
    /// construction.
    /// </summary>
    public class BaseInformationCeiling
    {
        #region "Member variables"

        private const int currentVersion = 1;
        private string m_base;
        private string m_identifier;
        private string m_area;
        private string m_thickness;
        private string m_volume;
        private List<BaseInformationCeilingLayer> m_ceilingListinformation;

        #endregion

        public BaseInformationCeiling()
        {
            this.m_base = string.Empty;
            this.m_identifier = string.Empty;
            this.m_area = string.Empty;
            this.m_thickness = string.Empty;
            this.m_volume = string.Empty;
            this.m_ceilingListinformation = new List<BaseInformationCeilingLayer>();
        }

        /// <summary>
        /// This constructor reads FeatureList indexes 0 to 4. The layer list always starts empty
        /// and is not filled from anyInfo.
        /// </summary>
        public BaseInformationCeiling(AnyBaseInformation anyInfo)
        {
            this.m_base = anyInfo.FeatureList[0];
            this.m_identifier = anyInfo.FeatureList[1];
            this.m_area = anyInfo.FeatureList[2];
            this.m_thickness = anyInfo.FeatureList[3];
            this.m_volume = anyInfo.FeatureList[4];

            this.m_ceilingListinformation = new List<BaseInformationCeilingLayer>();
        }


        /// <summary>
        /// This function gets/sets value for BaseType
        /// </summary>
        [BrowsableAttribute(false)]
        public string BaseType
        {
            get
            {
                return m_base;
            }
            set
            {
                m_base = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Identifier
        /// </summary>
        [BrowsableAttribute(true)]
        public string Identifier
        {
            get
            {
                return m_identifier;
            }
            set
            {
                m_identifier = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Area
        /// </summary>
        [BrowsableAttribute(true)]
        public string Area
        {
            get
            {
                return m_area;
            }
            set
            {
                m_area = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Thickness
        /// </summary>
        [BrowsableAttribute(true)]
        public string Thickness
        {
            get
            {
                return m_thickness;
            }
            set
            {
                m_thickness = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Volume
        /// </summary>
        [BrowsableAttribute(true)]
        public string Volume
        {
            get
            {
                return m_volume;
            }
            set
            {
                m_volume = value;
            }
        }

         /// <summary>
        /// This function gets/sets value for CeilingListinformation
        /// </summary>
        [BrowsableAttribute(true)]
        public List<BaseInformationCeilingLayer> CeilLayerInfoList
        {
            get
            {
                return m_ceilingListinformation;
            }
            set
            {
                m_ceilingListinformation = value;
            }
        }
    }

    #endregion

    #region "QuantitySurvey Level 3 Class"

    #region "RoofInformation Class"

    /// <summary>
    /// Roof row of a story report. The FeatureList constructor reads indexes 0 to 7.
    /// </summary>
    public class BaseInformationRoof
    {
        #region "Member variables"

        private const int currentVersion = 1;
        private string m_base;
        private string m_identifier;
        private string m_roofArea;
        private string m_roofEavesLength;
        private string m_roofRidgeLength;
        private string m_roofVergeLength;
        private string m_roofAngleLength;
        private string m_roofValleyLength;

        #endregion

        public BaseInformationRoof()
        {
            this.m_base = string.Empty;
            this.m_identifier = string.Empty;
            this.m_roofArea = string.Empty;
            this.m_roofEavesLength = string.Empty;
            this.m_roofRidgeLength = string.Empty;
            this.m_roofVergeLength = string.Empty;
            this.m_roofAngleLength = string.Empty;
            this.m_roofValleyLength = string.Empty;
        }

        /// <summary>
        /// The FeatureList order is base type, identifier, area, eaves, ridge, verge, angle and
        /// valley lengths.
        /// </summary>
        public BaseInformationRoof(AnyBaseInformation anyInfo)
        {
            this.m_base = anyInfo.FeatureList[0];
            this.m_identifier = anyInfo.FeatureList[1];
            this.m_roofArea = anyInfo.FeatureList[2];
            this.m_roofEavesLength = anyInfo.FeatureList[3];
            this.m_roofRidgeLength = anyInfo.FeatureList[4];
            this.m_roofVergeLength = anyInfo.FeatureList[5];
            this.m_roofAngleLength = anyInfo.FeatureList[6];
            this.m_roofValleyLength = anyInfo.FeatureList[7];
        }

        /// <summary>
        /// This function gets/sets value for BaseType
        /// </summary>
        [BrowsableAttribute(false)]
        public string BaseType
        {
            get
            {
                return m_base;
            }
            set
            {
                m_base = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Identifier
        /// </summary>
        public string Identifier
        {
            get
            {
                return m_identifier;
            }
            set
            {
                m_identifier = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for m_roofArea
        /// </summary>
        [BrowsableAttribute(true)]
        public string RoofArea
        {
            get
            {
                return m_roofArea;
            }
            set
            {
                m_roofArea = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for RoofEavesLength
        /// </summary>
        [BrowsableAttribute(true)]
        public string RoofEavesLength
        {
            get
            {
                return m_roofEavesLength;
            }
            set
            {
                m_roofEavesLength = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for RoofRidgeLength
        /// </summary>
        [BrowsableAttribute(true)]
        public string RoofRidgeLength
        {
            get
            {
                return m_roofRidgeLength;
            }
            set
            {
                m_roofRidgeLength = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for RoofVergeLength
        /// </summary>
        [BrowsableAttribute(true)]
        public string RoofVergeLength
        {
            get
            {
                return m_roofVergeLength;
            }
            set
            {
                m_roofVergeLength = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for RoofAngleLength
        /// </summary>
        [BrowsableAttribute(true)]
        public string RoofAngleLength
        {
            get
            {
                return m_roofAngleLength;
            }
            set
            {
                m_roofAngleLength = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for RoofValleyLength
        /// </summary>
        [BrowsableAttribute(true)]
        public string RoofValleyLength
        {
            get
            {
                return m_roofValleyLength;
            }
            set
            {
                m_roofValleyLength = value;
            }
        }
    }

    #endregion

    #endregion

    #region "QuantitySurvey Level 2 Class"

    #region "Wall Class"

    /// <summary>
    /// base information class defines the class for the FeatureList wall layer information.
    /// </summary>
    public class BaseInformationWallLayer
    {
        #region "Member variables"

        private const int currentVersion = 1;
        private string m_base;
        private string m_identifier;
        private string m_wallType;
        private string m_length;
        private string m_height;
        private string m_thickness;
        private string m_area;
        private string m_volume;

        #endregion

        public BaseInformationWallLayer()
        {
            this.m_base = string.Empty;
            this.m_identifier = string.Empty;
            this.m_wallType = string.Empty;
            this.m_length = string.Empty;
            this.m_height = string.Empty;
            this.m_thickness = string.Empty;
            this.m_area = string.Empty;
            this.m_volume = string.Empty;
        }

        /// <summary>
        /// The FeatureList order is base type, identifier, wall type, length, height, thickness,
        /// area, volume. Indexes 0 to 7 must exist.
        /// </summary>
        public BaseInformationWallLayer(AnyBaseInformation anyInfo)
        {
            this.m_base = anyInfo.FeatureList[0];
            this.m_identifier = anyInfo.FeatureList[1];
            this.m_wallType = anyInfo.FeatureList[2];
            this.m_length = anyInfo.FeatureList[3];
            this.m_height = anyInfo.FeatureList[4];
            this.m_thickness = anyInfo.FeatureList[5];
            this.m_area = anyInfo.FeatureList[6];
            this.m_volume = anyInfo.FeatureList[7];
        }

        #region "QuantitySurveyWallLayerInformation Property"

        /// <summary>
        /// This function gets the BaseType of the wall layer object.
        /// This will be the class ID of the object like "BWall".
        /// </summary>
        [BrowsableAttribute(false)] 
        public string BaseType
        {
            get
            {
                return m_base;
            }
            set
            {
                m_base = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Identifier
        /// </summary>
        [BrowsableAttribute(true)]
        public string Identifier
        {
            get
            {
                return m_identifier;
            }
            set
            {
                m_identifier = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for WallType
        /// </summary>
        [BrowsableAttribute(true)]
        public string WallType
        {
            get
            {
                return m_wallType;
            }
            set
            {
                m_wallType = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Length
        /// </summary>
        [BrowsableAttribute(false)]
        public string Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Height
        /// </summary>
        [BrowsableAttribute(false)]
        public string Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Thickness
        /// </summary>
        [BrowsableAttribute(true)]
        public string Thickness
        {
            get
            {
                return m_thickness;
            }
            set
            {
                m_thickness = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Area
        /// </summary>
        [BrowsableAttribute(false)]
        public string Area
        {
            get
            {
                return m_area;
            }
            set
            {
                m_area = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Volume
        /// </summary>
        [BrowsableAttribute(true)]
        public string Volume
        {
            get
            {
                return m_volume;
            }
            set
            {
                m_volume = value;
            }
        }

        #endregion
    }

    #endregion

    #region "Room Class"

    #region "Room Floor Class"

    /// <summary>
    /// base information class defines the class for the FeatureList Room floors information.
    /// </summary>
    public class BaseInformationRoomFloorLayer
    {
        #region "Member variables"

        private const int currentVersion = 1;
        private string m_base;
        private string m_identifier;
        private string m_floorType;
        private string m_thickness;
        private string m_volume;

        #endregion

        public BaseInformationRoomFloorLayer()
        {
            this.m_base = string.Empty;
            this.m_identifier = string.Empty;
            this.m_floorType = string.Empty;
            this.m_thickness = string.Empty;
            this.m_volume = string.Empty;
        }

        /// <summary>
        /// The FeatureList order is base type, identifier, floor type, thickness, volume.
        /// </summary>
        public BaseInformationRoomFloorLayer(AnyBaseInformation anyInfo)
        {
            this.m_base = anyInfo.FeatureList[0];
            this.m_identifier = anyInfo.FeatureList[1];
            this.m_floorType = anyInfo.FeatureList[2];
            this.m_thickness = anyInfo.FeatureList[3];
            this.m_volume = anyInfo.FeatureList[4];
        }

        #region "QuantitySurveyRoomFloorLayerInformation Property"

        /// <summary>
        /// This function gets the BaseType of the room floor layer object.
        /// This will be the class ID of the object like "BRoomFloor".
        /// </summary>
        [BrowsableAttribute(false)]
        public string BaseType
        {
            get
            {
                return m_base;
            }
            set
            {
                m_base = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Identifier
        /// </summary>
        [BrowsableAttribute(true)]
        public string Identifier
        {
            get
            {
                return m_identifier;
            }
            set
            {
                m_identifier = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for FloorType
        /// </summary>
        [BrowsableAttribute(true)]
        public string FloorType
        {
            get
            {
                return m_floorType;
            }
            set
            {
                m_floorType = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Thickness
        /// </summary>
        [BrowsableAttribute(true)]
        public string Thickness
        {
            get
            {
                return m_thickness;
            }
            set
            {
                m_thickness = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Volume
        /// </summary>
        [BrowsableAttribute(true)]
        public string Volume
        {
            get
            {
                return m_volume;
            }
            set
            {
                m_volume = value;
            }
        }

        #endregion
    }

    #endregion

    #region "Room Wall Faces Class"

    /// <summary>
    /// base information class defines the class for the FeatureList Room wall faces information.
    /// </summary>
    public class BaseInformationRoomWallFaces
    {
        #region "Member variables"

        private const int currentVersion = 1;
        private string m_base;
        private string m_identifier;
        private string m_wallType;
        private string m_length;
        private string m_height;
        private string m_thickness;
        private string m_area;
        private string m_volume;

        #endregion

        public BaseInformationRoomWallFaces()
        {
            this.m_base = string.Empty;
            this.m_identifier = string.Empty;
            this.m_wallType = string.Empty;
            this.m_length = string.Empty;
            this.m_height = string.Empty;
            this.m_thickness = string.Empty;
            this.m_area = string.Empty;
            this.m_volume = string.Empty;
        }

        /// <summary>
        /// This layout differs from the other rows. Index 0 is the identifier, followed by length,
        /// height and area. Base type, wall type, thickness and volume are not assigned here and
        /// remain null.
        /// </summary>
        public BaseInformationRoomWallFaces(AnyBaseInformation anyInfo)
        {
            this.m_identifier = anyInfo.FeatureList[0];
            this.m_length = anyInfo.FeatureList[1];
            this.m_height = anyInfo.FeatureList[2];
            this.m_area = anyInfo.FeatureList[3];
        }

        #region "QuantitySurveyRoomWallFacesInformation Property"

        /// <summary>
        /// This function gets the BaseType of the room wall face object.
        /// This will be the class ID of the object like "BRoomwallface".
        /// </summary>
        [BrowsableAttribute(false)]
        public string BaseType
        {
            get
            {
                return m_base;
            }
            set
            {
                m_base = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Identifier
        /// </summary>
        [BrowsableAttribute(true)]
        public string Identifier
        {
            get
            {
                return m_identifier;
            }
            set
            {
                m_identifier = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for WallType
        /// </summary>
        [BrowsableAttribute(false)]
        public string WallType
        {
            get
            {
                return m_wallType;
            }
            set
            {
                m_wallType = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Length
        /// </summary>
        [BrowsableAttribute(true)]
        public string Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Height
        /// </summary>
        [BrowsableAttribute(true)]
        public string Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Thickness
        /// </summary>
        [BrowsableAttribute(false)]
        public string Thickness
        {
            get
            {
                return m_thickness;
            }
            set
            {
                m_thickness = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Area
        /// </summary>
        [BrowsableAttribute(true)]
        public string Area
        {
            get
            {
                return m_area;
            }
            set
            {
                m_area = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Volume
        /// </summary>
        [BrowsableAttribute(false)]
        public string Volume
        {
            get
            {
                return m_volume;
            }
            set
            {
                m_volume = value;
            }
        }

        #endregion
    }
    #endregion

    #endregion

    #endregion

    #region "QuantitySurvey Level 1 Class"

    public class BaseInformationCeilingLayer
    {
        #region "Member variables"

        private const int currentVersion = 1;
        private string m_base;
        private string m_identifier;
        private string m_matType;
        private string m_thickness;
        private string m_volume;

        #endregion

        public BaseInformationCeilingLayer()
        {
            this.m_identifier = string.Empty;
            this.m_base = string.Empty;
            this.m_matType = string.Empty;
            this.m_thickness = string.Empty;
            this.m_volume = string.Empty;
        }

        /// <summary>
        /// The FeatureList order is base type, identifier, material type, thickness, volume.
        /// </summary>
        public BaseInformationCeilingLayer(AnyBaseInformation anyInfo)
        {
            this.m_base = anyInfo.FeatureList[0];
            this.m_identifier = anyInfo.FeatureList[1];
            this.m_matType = anyInfo.FeatureList[2];
            this.m_thickness = anyInfo.FeatureList[3];
            this.m_volume = anyInfo.FeatureList[4];
        }


        /// <summary>
        /// This function gets/sets value for BaseType
        /// </summary>
        [BrowsableAttribute(false)]
        public string BaseType
        {
            get
            {
                return m_base;
            }
            set
            {
                m_base = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Identifier
        /// </summary>
        [BrowsableAttribute(true)]
        public string Identifier
        {
            get
            {
                return m_identifier;
            }
            set
            {
                m_identifier = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for MatType
        /// </summary>
        [BrowsableAttribute(true)]
        public string MatType
        {
            get
            {
                return m_matType;
            }
            set
            {
                m_matType = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Thickness
        /// </summary>
        [BrowsableAttribute(true)]
        public string Thickness
        {
            get
            {
                return m_thickness;
            }
            set
            {
                m_thickness = value;
            }
        }

        /// <summary>
        /// This function gets/sets value for Volume
        /// </summary>
        [BrowsableAttribute(true)]
        public string Volume
        {
            get
            {
                return m_volume;
            }
            set
            {
                m_volume = value;
            }
        }
    }

    #endregion

    #region "QuantitySurvey Level 0 Class"

    #region "Story Class"

    /// <summary>
    /// base information class defines the class for the all FeatureListinformation available for a story object.
    /// </summary>
    public class StoryQuantityInformation
    {
        #region "Member variables"

        private string m_specificBase;
        private string m_storyName;
        private string m_storyHeight;
        private string m_storyArea;
        private string m_storyVolume;
        private List<BaseInformationRoom> m_roomDetailsInformationList;
        private List<BaseInformationWall> m_wallDetailsInformationList;
        private List<BaseInformationDoor> m_doorDetailsInformationList;
        private List<BaseInformationWinCon> m_winconDetailsInformationList;
        private List<BaseInformationWin> m_winDetailsInformationList;
        private List<BaseInformationSupport> m_suppDetailsInformationList;
        private List<BaseInformationCeiling> m_ceilDetailsInformationList;
        private List<BaseInformationChimney> m_chimDetailsInformationList;
        private List<BaseInformationRoof> m_roofDetailsInformationList;

        #endregion

        public StoryQuantityInformation()
        {
            this.m_specificBase = string.Empty;
            this.m_storyName = string.Empty;
            this.m_storyHeight = string.Empty;
            this.m_storyArea = string.Empty;
            this.m_storyVolume = string.Empty;

            this.m_roomDetailsInformationList = new List<BaseInformationRoom>();
            this.m_wallDetailsInformationList = new List<BaseInformationWall>();
            this.m_doorDetailsInformationList = new List<BaseInformationDoor>();
            this.m_winconDetailsInformationList = new List<BaseInformationWinCon>();
            this.m_winDetailsInformationList = new List<BaseInformationWin>();
            this.m_suppDetailsInformationList = new List<BaseInformationSupport>();
            this.m_ceilDetailsInformationList = new List<BaseInformationCeiling>();
            this.m_chimDetailsInformationList = new List<BaseInformationChimney>();
            this.m_roofDetailsInformationList = new List<BaseInformationRoof>();
        }

        /// <summary>
        /// FeatureList indexes 0 to 4 give the specific base, name, height, area and volume. Child
        /// lists are not filled from anyInfo.
        /// </summary>
        public StoryQuantityInformation(AnyBaseInformation anyInfo)
        {
            this.m_specificBase = anyInfo.FeatureList[0];
            this.m_storyName = anyInfo.FeatureList[1];
            this.m_storyHeight = anyInfo.FeatureList[2];
            this.m_storyArea = anyInfo.FeatureList[3];
            this.m_storyVolume = anyInfo.FeatureList[4];

            this.m_roomDetailsInformationList = new List<BaseInformationRoom>();
            this.m_wallDetailsInformationList = new List<BaseInformationWall>();
            this.m_doorDetailsInformationList = new List<BaseInformationDoor>();
            this.m_winconDetailsInformationList = new List<BaseInformationWinCon>();
            this.m_winDetailsInformationList = new List<BaseInformationWin>();
            this.m_suppDetailsInformationList = new List<BaseInformationSupport>();
            this.m_ceilDetailsInformationList = new List<BaseInformationCeiling>();
            this.m_chimDetailsInformationList = new List<BaseInformationChimney>();
            this.m_roofDetailsInformationList = new List<BaseInformationRoof>();
        }


        #region "QuantitySurveyStoryInformation Property"

        /// <summary>
        /// This function gets the StoryName.
        /// Ex: "StoryName 2".
        /// </summary>
        [BrowsableAttribute(true)]
        public string StoryName
        {
            get
            {
                return m_storyName;
            }
            set
            {
                m_storyName = value;
            }
        }

        /// <summary>
        /// This function gets the StoryHeight.
        /// Ex : "2257.2271"
        /// </summary>
        [BrowsableAttribute(true)]
        public string StoryHeight
        {
            get
            {
                return m_storyHeight;
            }
            set
            {
                m_storyHeight = value;
            }
        }

        /// <summary>
        /// This function gets the StoryArea.
        /// Ex: "505525.19".
        /// </summary>
        [BrowsableAttribute(true)]
        public string StoryArea
        {
            get
            {
                return m_storyArea;
            }
            set
            {
                m_storyArea = value;
            }
        }

        /// <summary>
        /// This function gets the StoryVolume.
        /// Ex: "1140966208.746".
        /// </summary>
        [BrowsableAttribute(true)]
        public string StoryVolume
        {
            get
            {
                return m_storyVolume;
            }
            set
            {
                m_storyVolume = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the rooms.
        /// </summary>
        public List<BaseInformationRoom> RoomDetailsInformationList
        {
            get
            {
                return m_roomDetailsInformationList;
            }
            set
            {
                m_roomDetailsInformationList = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the walls.
        /// </summary>
        public List<BaseInformationWall> WallDetailsInformationList
        {
            get
            {
                return m_wallDetailsInformationList;
            }
            set
            {
                m_wallDetailsInformationList = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the doors.
        /// </summary>
        public List<BaseInformationDoor> DoorDetailsInformationList
        {
            get
            {
                return m_doorDetailsInformationList;
            }
            set
            {
                m_doorDetailsInformationList = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the WinCon elements.
        /// </summary>
        public List<BaseInformationWinCon> WinConDetailsInformationList
        {
            get
            {
                return m_winconDetailsInformationList;
            }
            set
            {
                m_winconDetailsInformationList = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the window openings.
        /// </summary>
        public List<BaseInformationWin> WinDetailsInformationList
        {
            get
            {
                return m_winDetailsInformationList;
            }
            set
            {
                m_winDetailsInformationList = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the support and frame informations.
        /// </summary>
        public List<BaseInformationSupport> SuppDetailsInformationList
        {
            get
            {
                return m_suppDetailsInformationList;
            }
            set
            {
                m_suppDetailsInformationList = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the ceilings available on this particular story.
        /// </summary>
        public List<BaseInformationCeiling> CeilDetailsInformationList
        {
            get
            {
                return m_ceilDetailsInformationList;
            }
            set
            {
                m_ceilDetailsInformationList = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the chimneys on this story.
        /// </summary>
        public List<BaseInformationChimney> ChimDetailsInformationList
        {
            get
            {
                return m_chimDetailsInformationList;
            }
            set
            {
                m_chimDetailsInformationList = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the roofs on this story.
        /// </summary>
        public List<BaseInformationRoof> RoofDetailsInformationList
        {
            get
            {
                return m_roofDetailsInformationList;
            }
            set
            {
                m_roofDetailsInformationList = value;
            }
        }
        #endregion
    }
    #endregion

    #region "Building Class"
    /// <summary>
    /// base information class defines the class for all the building information.
    /// </summary>
    public class BuildingQuantityInformation
    {
        #region "Member variables"

        private string m_base;
        private string m_buildName;
        private string m_buildHeight;
        private string m_buildArea;
        private string m_buildVolume;
        private List<StoryQuantityInformation> m_storyList;

        #endregion

        public BuildingQuantityInformation()
        {
            this.m_base = string.Empty;
            this.m_buildName = string.Empty;
            this.m_buildHeight = string.Empty;
            this.m_buildArea = string.Empty;
            this.m_buildVolume = string.Empty;
            
            // The list is assigned through the property, which sets m_storyList.
            this.StoryQuantityInfoList = new List<StoryQuantityInformation>();
        }

        /// <summary>
        /// Like the default constructor, this one creates an empty StoryQuantityInfoList.
        /// </summary>
        public BuildingQuantityInformation(AnyBaseInformation anyInfo)
        {
            this.m_base = anyInfo.FeatureList[0];
            this.m_buildName = anyInfo.FeatureList[1];
            this.m_buildHeight = anyInfo.FeatureList[2];
            this.m_buildArea = anyInfo.FeatureList[3];
            this.m_buildVolume = anyInfo.FeatureList[4];

            this.m_storyList = new List<StoryQuantityInformation>();
        }

        #region "QuantitySurveyBuildingInformation Property"

        /// <summary>
        /// This function gets the BaseType of the selected object.
        /// This will be the class ID of the object like "BBuilding".
        /// </summary>
        [BrowsableAttribute(false)]
        public string BaseType
        {
            get
            {
                return m_base;
            }
            set
            {
                m_base = value;
            }
        }

        /// <summary>
        /// This function gets the BuildingName and returns. 
        /// Ex: "Default Building 1".
        /// </summary>
        [BrowsableAttribute(true)]
        public string BuildingName
        {
            get
            {
                return m_buildName;
            }
            set
            {
                m_buildName = value;
            }
        }

        /// <summary>
        /// This function gets the BuildingHeight and returns. 
        /// Ex: "-677098.566"
        /// </summary>
        [BrowsableAttribute(true)]
        public string BuildingHeight
        {
            get
            {
                return m_buildHeight;
            }
            set
            {
                m_buildHeight = value;
            }
        }

        /// <summary>
        /// This function gets the BuildingArea and returns. 
        /// Ex: "261267.43".
        /// </summary>
        [BrowsableAttribute(true)]
        public string BuildingArea
        {
            get
            {
                return m_buildArea;
            }
            set
            {
                m_buildArea = value;
            }
        }

        /// <summary>
        /// This function gets the BuildingVolume and returns. 
        /// Ex: "1140966208.746".
        /// </summary>
        [BrowsableAttribute(true)]
        public string BuildingVolume
        {
            get
            {
                return m_buildVolume;
            }
            set
            {
                m_buildVolume = value;
            }
        }

        /// <summary>
        /// This function gets the list information of all the stories on this building.
        /// </summary>
        public List<StoryQuantityInformation> StoryQuantityInfoList
        {
            get
            {
                return m_storyList;
            }
            set
            {
                m_storyList = value;
            }
        }
        #endregion

    }
    #endregion

    #endregion
    #endregion

    #region "QuantitySurvey Printing List Class"

    /// <summary>
    /// Root of the printing hierarchy: buildings hold stories, and stories hold the element rows.
    /// The building list is never null after construction, unless it is replaced through the
    /// setter.
    /// </summary>
    public class PrintQuantityInformation
    {
        #region "Member variables"
        
        private List<BuildingQuantityInformation> m_buildListInfo;
        
        #endregion

        public PrintQuantityInformation()
        {
            this.m_buildListInfo = new List<BuildingQuantityInformation>();
        }

        public List<BuildingQuantityInformation> BuildingInformationList
        {
            get
            {
                return m_buildListInfo;
            }
            set
            {
                m_buildListInfo = value;
            }
        }
    }

    #endregion
}
