#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;

#endregion 

namespace Brivelin.PlugIns.QuantitySurvey
{
    #region Wall

    ///<summary>
    /// Class that contains information about a particular wall.
    ///</summary>
    public class DetailsBaseInformationWall
    {
        /// <summary>
        /// This constant is never read within this class.
        /// </summary>
        private const int InfoVersion = 1;

        /// <summary>
        /// Every field starts as an empty string, so the properties never return null unless a
        /// caller sets one.
        /// </summary>
        private string BaseType = string.Empty;
        private string _identifier = string.Empty;
        private string _length = string.Empty;
        private string _height = string.Empty;
        private string _thickness = string.Empty;
        private string _area = string.Empty;
        private string _volume = string.Empty;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public DetailsBaseInformationWall()
        {
            this.BaseType = string.Empty;
            this._identifier = string.Empty;
            this._length = string.Empty;
            this._height = string.Empty;
            this._thickness = string.Empty;
            this._area = string.Empty;
            this._volume = string.Empty;
        }

        ///<summary>
        /// Base type of this object.
        ///</summary>
        [Browsable(false)]public string BaseDataType
        {
            get { return this.BaseType; }
            set { this.BaseType = value; }
        }
        ///<summary>
        /// Identifier of the wall.
        ///</summary>
        public string Identifier
        {
            get { return this._identifier; }
            set { this._identifier = value; }
        }
        ///<summary>
        /// Length of the wall.
        ///</summary>
        public string Length
        {
            get { return this._length; }
            set { this._length = value; }
        }
        ///<summary>
        /// Height of the wall.
        ///</summary>
        public string Height
        {
            get { return this._height; }
            set { this._height = value; }
        }
        ///<summary>
        /// Thickness of the wall.
        ///</summary>
        public string Thickness
        {
            get { return this._thickness; }
            set { this._thickness = value; }
        }
        ///<summary>
        /// Area of the wall.
        ///</summary>
        public string Area
        {
            get { return this._area; }
            set { this._area = value; }
        }
        ///<summary>
        /// Volume of the wall.
        ///</summary>
        public string Volume
        {
            get { return this._volume; }
            set { this._volume = value; }
        }
    } 

    #endregion

    #region Roof

    ///<summary>
    /// Class that contains information about a particular roof.
    ///</summary>
    public class DetailsBaseInformationRoof
    {
        private const int InfoVersion = 1;

        private string BaseType = string.Empty;
        private string _identifier = string.Empty;
        private string _area = string.Empty;
        private string _eavesLength = string.Empty;
        private string _ridgeLength = string.Empty;
        private string _vergeLength = string.Empty;
        private string _angleLength = string.Empty;
        private string _valleyLength = string.Empty;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public DetailsBaseInformationRoof()
        {
            this.BaseType = string.Empty;
            this._identifier = string.Empty;
            this._area = string.Empty;
            this._eavesLength = string.Empty;
            this._ridgeLength = string.Empty;
            this._vergeLength = string.Empty;
            this._angleLength = string.Empty;
            this._valleyLength = string.Empty;
        }

        ///<summary>
        /// Base type of this object.
        ///</summary>
        [Browsable(false)]public string BaseDataType
        {
            get { return this.BaseType; }
            set { this.BaseType = value; }
        }
        ///<summary>
        /// Identifier of the roof.
        ///</summary>
        public string Identifier
        {
            get { return this._identifier; }
            set { this._identifier = value; }
        }
        ///<summary>
        /// Area of the roof.
        ///</summary>
        public string Area
        {
            get { return this._area; }
            set { this._area = value; }
        }
        ///<summary>
        /// Eaves length of the roof.
        ///</summary>
        public string EavesLength
        {
            get { return this._eavesLength; }
            set { this._eavesLength = value; }
        }
        ///<summary>
        /// Ridge length of the roof.
        ///</summary>
        public string RidgeLength
        {
            get { return this._ridgeLength; }
            set { this._ridgeLength = value; }
        }
        ///<summary>
        /// Verge length of the roof.
        ///</summary>
        public string VergeLength
        {
            get { return this._vergeLength; }
            set { this._vergeLength = value; }
        }
        ///<summary>
        /// Angle length of the roof.
        ///</summary>
        public string AngleLength
        {
            get { return this._angleLength; }
            set { this._angleLength = value; }
        }
        ///<summary>
        /// Valley length of the roof.
        ///</summary>
        public string ValleyLength
        {
            get { return this._valleyLength; }
            set { this._valleyLength = value; }
        }
    } 

    #endregion

    #region Collection class

    ///<summary>
    /// Class that store function information into a string list
    ///</summary>
    public class AnyBaseInformation
    {
        private const int InfoVersion = 1;

        private List<string> baseType;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public AnyBaseInformation()
        {
            this.baseType = new List<string>();
        }

        ///<summary>
        /// Returns the feature list as a string list
        ///</summary>
        [Browsable(true)]
        public List<string> FeatureList
        {
            // The getter hands back the live list, and the setter replaces it outright, with no
            // copy either way.
            get { return this.baseType; }
            set { this.baseType = value; }
        }
    } 

    #endregion
    
    #region Story

    ///<summary>
    /// Class that contains information about a particular Story.
    ///</summary>
    public class BaseInformationStory
    {
        private const int InfoVersion = 1;

        private string baseType;
        private string storyName;
        private string storyHeight;
        private string storyArea;
        private string storyVolume;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public BaseInformationStory()
        {
            this.baseType = string.Empty;
            this.storyName = string.Empty;
            this.storyHeight = string.Empty;
            this.storyArea = string.Empty;
            this.storyVolume = string.Empty;
        }

        ///<summary>
        /// A constructor that uses the feature list of the AnyBaseInformation to get the Story information from.
        ///</summary>
        ///<param name="anyInfo">The AnyBaseInformation class containning the information</param>
        public BaseInformationStory(AnyBaseInformation anyInfo)
        {
            // Expects at least five entries: base type, name, height, area, volume; a shorter list
            // throws ArgumentOutOfRangeException.
            this.baseType = anyInfo.FeatureList[0];
            this.storyName = anyInfo.FeatureList[1];
            this.storyHeight = anyInfo.FeatureList[2];
            this.storyArea = anyInfo.FeatureList[3];
            this.storyVolume = anyInfo.FeatureList[4];
        }

        ///<summary>
        /// BaseInformation of the Story
        ///</summary>
        [Browsable(false)]
        public string BaseType
        {
            get { return this.baseType; }
            set { this.baseType = value; }
        }
        ///<summary>
        /// Identifier of the Story.
        ///</summary>
        [Browsable(true)]
        public string StoryName
        {
            get { return this.storyName; }
            set { this.storyName = value; }
        }
        ///<summary>
        /// Height of the Story.
        ///</summary>
        [Browsable(true)]
        public string StoryHeight
        {
            get { return this.storyHeight; }
            set { this.storyHeight = value; }
        }
        ///<summary>
        /// Area of the Story.
        ///</summary>
        [Browsable(true)]
        public string StoryArea
        {
            get { return this.storyArea; }
            set { this.storyArea = value; }
        }
        ///<summary>
        /// Volume of the Story.
        ///</summary>
        [Browsable(true)]
        public string StoryVolume
        {
            get { return this.storyVolume; }
            set { this.storyVolume = value; }
        }
    } 

    #endregion

    #region Room

    ///<summary>
    /// Class that contains information about a particular room.
    ///</summary>
    public class BaseInformationRoom
    {
        private const int InfoVersion = 1;

        private string _baseType;
        private string _roomName;
        private string _roomHeight;
        private string _roomArea;
        private string _roomVolume;
        private List<BaseInformationRoomFloorLayer> _floorLayerInfoList;
        private List<BaseInformationRoomWallFaces> _wallFacesInfoList;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public BaseInformationRoom()
        {
            this._baseType = string.Empty;
            this._roomName = string.Empty;
            this._roomHeight = string.Empty;
            this._roomArea = string.Empty;
            this._roomVolume = string.Empty;
            this._floorLayerInfoList = new List<BaseInformationRoomFloorLayer>();
            this._wallFacesInfoList = new List<BaseInformationRoomWallFaces>();
        }

        ///<summary>
        /// A constructor that uses the feature list of the AnyBaseInformation to get the room information from.
        ///</summary>
        ///<param name="anyInfo">The AnyBaseInformation class containning the information</param>
        public BaseInformationRoom(AnyBaseInformation anyInfo)
        {
            // Same five positions as a storey; the floor layer and wall face lists always start
            // out empty and are never read from the feature list.
            this._baseType = anyInfo.FeatureList[0];
            this._roomName = anyInfo.FeatureList[1];
            this._roomHeight = anyInfo.FeatureList[2];
            this._roomArea = anyInfo.FeatureList[3];
            this._roomVolume = anyInfo.FeatureList[4];
            this._floorLayerInfoList = new List<BaseInformationRoomFloorLayer>();
            this._wallFacesInfoList = new List<BaseInformationRoomWallFaces>();
        }

        ///<summary>
        /// BaseInformation of the room
        ///</summary>
        [Browsable(false)]
        public string BaseType
        {
            get { return this._baseType; }
            set { this._baseType = value; }
        }
        ///<summary>
        /// Identifier of the room.
        ///</summary>
        [Browsable(true)]
        public string RoomName
        {
            get { return this._roomName; }
            set { this._roomName = value; }
        }
        ///<summary>
        /// Height of the room.
        ///</summary>
        [Browsable(true)]
        public string RoomHeight
        {
            get { return this._roomHeight; }
            set { this._roomHeight = value; }
        }
        ///<summary>
        /// Area of the room.
        ///</summary>
        [Browsable(true)]
        public string RoomArea
        {
            get { return this._roomArea; }
            set { this._roomArea = value; }
        }
        ///<summary>
        /// Volume of the room.
        ///</summary>
        [Browsable(true)]
        public string RoomVolume
        {
            get { return this._roomVolume; }
            set { this._roomVolume = value; }
        }

        ///<summary>
        /// List of the floor layers of the room.
        ///</summary>
        [Browsable(true)]
        public List<BaseInformationRoomFloorLayer> FloorLayerInfoList
        {
            get { return this._floorLayerInfoList; }
            set { this._floorLayerInfoList = value; }
        }

        ///<summary>
        /// List of the wall faces of the room.
        ///</summary>
        [Browsable(true)]
        public List<BaseInformationRoomWallFaces> WallFacesInfoList
        {
            get { return this._wallFacesInfoList; }
            set { this._wallFacesInfoList = value; }
        }
    } 

    #endregion

    #region Wall

    ///<summary>
    /// Class that contains information about a particular wall.
    ///</summary>
    public class BaseInformationWall
    {
        private const int InfoVersion = 1;

        private string _baseType;
        private string _identifier;
        private string _wallType;
        private string _length;
        private string _height;
        private string _thickness;
        private string _area;
        private string _volume;
        private List<BaseInformationWallLayer> _layerInfoList;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public BaseInformationWall()
        {
            this._baseType = string.Empty;
            this._identifier = string.Empty;
            this._wallType = string.Empty;
            this._length = string.Empty;
            this._height = string.Empty;
            this._thickness = string.Empty;
            this._area = string.Empty;
            this._volume = string.Empty;
            this._layerInfoList = new List<BaseInformationWallLayer>();
        }

        ///<summary>
        /// A constructor that uses the feature list of the AnyBaseInformation to get the wall information from.
        ///</summary>
        ///<param name="anyInfo">The AnyBaseInformation class containning the information</param>
        public BaseInformationWall(AnyBaseInformation anyInfo)
        {
            // Expects eight entries ending with volume at position 7; the layer list always starts
            // out empty.
            this._baseType = anyInfo.FeatureList[0];
            this._identifier = anyInfo.FeatureList[1];
            this._wallType = anyInfo.FeatureList[2];
            this._length = anyInfo.FeatureList[3];
            this._height = anyInfo.FeatureList[4];
            this._thickness = anyInfo.FeatureList[5];
            this._area = anyInfo.FeatureList[6];
            this._volume = anyInfo.FeatureList[7];
            this._layerInfoList = new List<BaseInformationWallLayer>();
        }

        ///<summary>
        /// BaseInformation of the wall
        ///</summary>
        [Browsable(false)]
        public string BaseType
        {
            get { return this._baseType; }
            set { this._baseType = value; }
        }
        ///<summary>
        /// Identifier of the wall.
        ///</summary>
        [Browsable(true)]
        public string Identifier
        {
            get { return this._identifier; }
            set { this._identifier = value; }
        }

        /// <summary>
        /// Wall type of the wall.
        /// </summary>
        public string WallType
        {
            get { return this._wallType; }
            set { this._wallType = value; }
        } 
        ///<summary>
        /// Length of the wall.
        ///</summary>
        [Browsable(true)]
        public string Length
        {
            get { return this._length; }
            set { this._length = value; }
        }
        ///<summary>
        /// Height of the wall.
        ///</summary>
        [Browsable(true)]
        public string Height
        {
            get { return this._height; }
            set { this._height = value; }
        }
        ///<summary>
        /// Thickness of the wall.
        ///</summary>
        [Browsable(true)]
        public string Thickness
        {
            get { return this._thickness; }
            set { this._thickness = value; }
        }
        ///<summary>
        /// Area of the wall.
        ///</summary>
        [Browsable(true)]
        public string Area
        {
            get { return this._area; }
            set { this._area = value; }
        }
        ///<summary>
        /// Volume of the wall.
        ///</summary>
        [Browsable(true)]
        public string Volume
        {
            get { return this._volume; }
            set { this._volume = value; }
        }

        ///<summary>
        /// List of the layers of the wall.
        ///</summary>
        [Browsable(true)]
        public List<BaseInformationWallLayer> LayerInfoList
        {
            get { return this._layerInfoList; }
            set { this._layerInfoList = value; }
        }

    } 

    #endregion

    #region Door
    ///<summary>
    /// Class that contains information about a particular Door.
    ///</summary>
    public class BaseInformationDoor
    {
        private const int InfoVersion = 1;

        private string baseType;
        private string identifier;
        private string width;
        private string height;
        private string depth;
        private string openingArea;
        private string volume;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public BaseInformationDoor()
        {
            this.baseType = string.Empty;
            this.identifier = string.Empty;
            this.width = string.Empty;
            this.height = string.Empty;
            this.depth = string.Empty;
            this.openingArea = string.Empty;
            this.volume = string.Empty;
        }

        ///<summary>
        /// A constructor that uses the feature list of the AnyBaseInformation to get the Door information from.
        ///</summary>
        ///<param name="anyInfo">The AnyBaseInformation class containning the information</param>
        public BaseInformationDoor(AnyBaseInformation anyInfo)
        {
            // Expects seven entries: base type, identifier, width, height, depth, opening area,
            // volume.
            this.baseType = anyInfo.FeatureList[0];
            this.identifier = anyInfo.FeatureList[1];
            this.width = anyInfo.FeatureList[2];
            this.height = anyInfo.FeatureList[3];
            this.depth = anyInfo.FeatureList[4];
            this.openingArea = anyInfo.FeatureList[5];
            this.volume = anyInfo.FeatureList[6];
        }

        ///<summary>
        /// BaseInformation of the Door
        ///</summary>
        [Browsable(false)]
        public string BaseType
        {
            get { return this.baseType; }
            set { this.baseType = value; }
        }
        ///<summary>
        /// Identifier of the Door.
        ///</summary>
        [Browsable(true)]
        public string Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }
        ///<summary>
        /// Width of the Door.
        ///</summary>
        [Browsable(true)]
        public string Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        ///<summary>
        /// Height of the Door.
        ///</summary>
        [Browsable(true)]
        public string Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        ///<summary>
        /// Depth of the Door.
        ///</summary>
        [Browsable(true)]
        public string Depth
        {
            get { return this.depth; }
            set { this.depth = value; }
        }
        ///<summary>
        /// OpeningArea of the Door.
        ///</summary>
        [Browsable(true)]
        public string OpeningArea
        {
            get { return this.openingArea; }
            set { this.openingArea = value; }
        }
        ///<summary>
        /// Volume of the Door.
        ///</summary>
        [Browsable(true)]
        public string Volume
        {
            get { return this.volume; }
            set { this.volume = value; }
        }
    }
    #endregion

    #region WindowCon
    ///<summary>
    /// Class that contains information about a particular WindowCon.
    ///</summary>
    public class BaseInformationWinCon
    {
        private const int InfoVersion = 1;

        private string baseType;
        private string identifier;
        private string width;
        private string height;
        private string depth;
        private string openingArea;
        private string volume;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public BaseInformationWinCon()
        {
            this.baseType = string.Empty;
            this.identifier = string.Empty;
            this.width = string.Empty;
            this.height = string.Empty;
            this.depth = string.Empty;
            this.volume = string.Empty;
            this.openingArea = string.Empty;
        }

        ///<summary>
        /// A constructor that uses the feature list of the AnyBaseInformation to get the WindowCon information from.
        ///</summary>
        ///<param name="anyInfo">The AnyBaseInformation class containning the information</param>
        public BaseInformationWinCon(AnyBaseInformation anyInfo)
        {
            // Same seven-entry layout as a door.
            this.baseType = anyInfo.FeatureList[0];
            this.identifier = anyInfo.FeatureList[1];
            this.width = anyInfo.FeatureList[2];
            this.height = anyInfo.FeatureList[3];
            this.depth = anyInfo.FeatureList[4];
            this.openingArea = anyInfo.FeatureList[5];
            this.volume = anyInfo.FeatureList[6];
        }

        ///<summary>
        /// BaseInformation of the WindowCon
        ///</summary>
        [Browsable(false)]
        public string BaseType
        {
            get { return this.baseType; }
            set { this.baseType = value; }
        }
        ///<summary>
        /// Identifier of the WindowCon.
        ///</summary>
        [Browsable(true)]
        public string Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }
        ///<summary>
        /// Width of the WindowCon.
        ///</summary>
        [Browsable(true)]
        public string Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        ///<summary>
        /// Height of the WindowCon.
        ///</summary>
        [Browsable(true)]
        public string Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        ///<summary>
        /// Depth of the WindowCon.
        ///</summary>
        [Browsable(true)]
        public string Depth
        {
            get { return this.depth; }
            set { this.depth = value; }
        }
        ///<summary>
        /// OpeningArea of the WindowCon.
        ///</summary>
        [Browsable(true)]
        public string OpeningArea
        {
            get { return this.openingArea; }
            set { this.openingArea = value; }
        }
        ///<summary>
        /// Volume of the WindowCon.
        ///</summary>
        [Browsable(true)]
        public string Volume
        {
            get { return this.volume; }
            set { this.volume = value; }
        }
    }
    #endregion

    #region Window
    ///<summary>
    /// Class that contains information about a particular Window.
    ///</summary>
    public class BaseInformationWin
    {
        private const int InfoVersion = 1;

        private string baseType;
        private string identifier;
        private string width;
        private string height;
        private string depth;
        private string openingArea;
        private string volume;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public BaseInformationWin()
        {
            this.baseType = string.Empty;
            this.identifier = string.Empty;
            this.width = string.Empty;
            this.height = string.Empty;
            this.depth = string.Empty;
            this.openingArea = string.Empty;
            this.volume = string.Empty;
        }

        ///<summary>
        /// A constructor that uses the feature list of the AnyBaseInformation to get the Window information from.
        ///</summary>
        ///<param name="anyInfo">The AnyBaseInformation class containning the information</param>
        public BaseInformationWin(AnyBaseInformation anyInfo)
        {
            // Same seven-entry layout as a door.
            this.baseType = anyInfo.FeatureList[0];
            this.identifier = anyInfo.FeatureList[1];
            this.width = anyInfo.FeatureList[2];
            this.height = anyInfo.FeatureList[3];
            this.depth = anyInfo.FeatureList[4];
            this.openingArea = anyInfo.FeatureList[5];
            this.volume = anyInfo.FeatureList[6];
        }

        ///<summary>
        /// BaseInformation of the Window
        ///</summary>
        [Browsable(false)]
        public string BaseType
        {
            get { return this.baseType; }
            set { this.baseType = value; }
        }
        ///<summary>
        /// Identifier of the Window.
        ///</summary>
        [Browsable(true)]
        public string Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }
        ///<summary>
        /// Width of the Window.
        ///</summary>
        [Browsable(true)]
        public string Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        ///<summary>
        /// Height of the Window.
        ///</summary>
        [Browsable(true)]
        public string Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        ///<summary>
        /// Depth of the Window.
        ///</summary>
        [Browsable(true)]
        public string Depth
        {
            get { return this.depth; }
            set { this.depth = value; }
        }
        ///<summary>
        /// OpeningArea of the Window.
        ///</summary>
        [Browsable(true)]
        public string OpeningArea
        {
            get { return this.openingArea; }
            set { this.openingArea = value; }
        }
        ///<summary>
        /// Volume of the Window.
        ///</summary>
        [Browsable(true)]
        public string Volume
        {
            get { return this.volume; }
            set { this.volume = value; }
        }
    }
    #endregion

    #region Support
    ///<summary>
    /// Class that contains information about a particular Support.
    ///</summary>
    public class BaseInformationSupport
    {
        private const int InfoVersion = 1;

        private string baseType;
        private string identifier;
        private string suppType;
        private string width;
        private string depth;
        private string height;
        private string crossSectArea;
        private string lateralArea;
        private string volume;

        ///<summary>
        /// The default constructor.
        ///</summary>
        public BaseInformationSupport()
        {
            // crossSectArea is not set here, so it starts out null rather than empty.
            this.baseType = string.Empty;
            this.identifier = string.Empty;
            this.suppType = string.Empty;
            this.width = string.Empty;
            this.depth = string.Empty;
            this.height = string.Empty;
            this.lateralArea = string.Empty;
            this.volume = string.Empty;
        }

        ///<summary>
        /// A constructor that uses the feature list of the AnyBaseInformation to get the Support information from.
        ///</summary>
        ///<param name="anyInfo">The AnyBaseInformation class containning the information</param>
        public BaseInformationSupport(AnyBaseInformation anyInfo)
        {
            // Expects eight entries; position 6 fills the lateral area, and the cross-section area
            // is not filled from the list and stays null.
            this.baseType = anyInfo.FeatureList[0];
            this.identifier = anyInfo.FeatureList[1];
            this.suppType = anyInfo.FeatureList[2];
            this.width = anyInfo.FeatureList[3];
            this.depth = anyInfo.FeatureList[4];
            this.height = anyInfo.FeatureList[5];
            this.lateralArea = anyInfo.FeatureList[6];
            this.volume = anyInfo.FeatureList[7];
        }

        ///<summary>
        /// BaseInformation of the Support
        ///</summary>
        [Browsable(false)]
        public string BaseType
        {
            get { return this.baseType; }
            set { this.baseType = value; }
        }
        ///<summary>
        /// Identifier of the Support.
        ///</summary>
        [Browsable(true)]
        public string Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }
        ///<summary>
        /// Type of the Support.
        ///</summary>
        [Browsable(true)]
        public string SuppType
        {
            get { return this.suppType; }
            set { this.suppType = value; }
        }
        ///<summary>
        /// Width of the Support.
        ///</summary>
        [Browsable(true)]
        public string Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
        ///<summary>
        /// Depth of the Support.
        ///</summary>
        [Browsable(true)]
        public string Depth
        {
            get { return this.depth; }
            set { this.depth = value; }
        }
        ///<summary>
        /// Height of the Support.
        ///</summary>
        [Browsable(true)]
        public string Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        ///<summary>
        /// CrossSectArea of the Support.
        ///</summary>
        [Browsable(false)]
        public string CrossSectArea
        {
            get { return this.crossSectArea; }
            set { this.crossSectArea = value; }
        }
        ///<summary>
        /// LateralArea of the Support.
        ///</summary>
        [Browsable(true)]
        public string LateralArea
        {
            get { return this.lateralArea; }
            set { this.lateralArea = value; }
        }
        ///<summary>
        /// Volume of the Support.
        ///</summary>
        [Browsable(true)]
        public string Volume
        {
            get { return this.volume; }
            set { this.volume = value; }
        }
    } 
    #endregion
}
