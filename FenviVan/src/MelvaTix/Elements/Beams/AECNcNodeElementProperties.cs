#region reference

using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;
using Brivelin.Preview;
using Brivelin.PrilaZo.Attributes;
using FenviVan.MelvaTix.Elements.Common;

#endregion reference

namespace FenviVan.MelvaTix.Elements.Beams
{
    #region AECNcNodeElementProperties class

    /// <summary>
    /// Properties class for the beam 
    /// </summary>
  [Serializable]
    public abstract class AECNcNodeElementProperties : ComponentBaseProperties, ICyDialogDefaultsProvider, ICloneable, ICyDialogPreviewProvider
    {
        #region member variables

        /// <summary>
        ///  Member
        /// </summary>
        public bool lenXEditable = false;

        /// <summary>
        ///  Member
        /// </summary>
        protected eAxisPosture mAxisPosture;

        /// <summary>
        ///  Member
        /// </summary>
        protected NcNode mNode;

        /// <summary>
        ///  Member
        /// </summary>
        protected BrivelinPreview preview3D = null;

        /// <summary>
        ///  Member
        /// </summary>
        protected BaseNcBeam previewObject = null;

        #endregion member variables

        #region ICloneable Members

        /// <summary>
        /// Creates and returns a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        /// <remarks>
        /// <para>This method is abstract in class <see cref="CyDialogData"/> and must be implemented in 
        /// derived classes.</para>
        /// </remarks>
        public abstract override Object Clone();

        #endregion ICloneable Members

        #region construction / destruction

        /// <summary>
        /// initialising constructor
        /// </summary>
        public AECNcNodeElementProperties(Type baseObjectType, int subType, bool createDefaultMaterials)
            : base(baseObjectType, subType)
        {
            // create the NcNode/NcBeam structure

            NcTree tree = new NcTree();
            // Builds a beam node in a fresh tree with default size LX 1.00, WY 0.100 and HZ 0.200,
            // positioned on the central axis. Those three values are the same fallbacks
            // ReadDefaults uses when an option is missing.
            Bough = tree.Root.CreateBeamNode(true, ResourceHelper.GetString("strDefaultProductTypeName"),
                new Matrix34(),
                eAxisPosture.centralAxis,
                1.00,   //  LX
                0.100,  //  WY
                0.200,  //  HZ
                1);     // Stuetzlattenindex

            // Default materials are created only after Bough is set, so at that point the node the
            // materials belong to already exists.
            if (createDefaultMaterials)
            {
                CreateDefaultMaterials();
            }
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        public AECNcNodeElementProperties(AECNcNodeElementProperties source)
            : base((ComponentBaseProperties)source)
        {
            // The base constructor has already copied the inherited values. This call then copies
            // lenXEditable and clones the source node.
            CopyValuesFrom(source);
        }

        /// <summary>
        /// copy constructor providing a new <see cref="AECNcNodeElementProperties"/> source node
        /// </summary>
        public AECNcNodeElementProperties(AECNcNodeElementProperties source, NcNode ncNode)
            : base((ComponentBaseProperties)source)
        {
            // This passes fireEvent false, so only lenXEditable is copied here. The source node is
            // not cloned and no create-box event is raised.
            CopyValuesWithoutFiringEvent(this, source, false);

            // The node passed in is attached to a new tree of its own rather than to the source's
            // tree, so this instance does not share the source's structure.
            NcTree tree = new NcTree();
            mNode = tree.Root.AddClient(ncNode);
        }

        /// <summary>
        /// destructor 
        /// </summary>
        ~AECNcNodeElementProperties()
        {
            // The finalizer calls Dispose, which clears mNode. Anything that reads Bough after
            // finalization sees null.
            Dispose();
        }


        /// <summary>
        /// Releases all resources used by this <see cref="AECNcNodeElementProperties"/> instance.
        /// </summary>
        /// <remarks>This calls <see cref="CyDialogData.Dispose(bool)"/> to dispose this instance.</remarks>
        protected override void Dispose(bool disposing)
        {
            // mNode is released before the base dispose runs. Properties read after this point
            // fall into their catch blocks and return 0.0 or "".
            mNode = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the deserialization constructor. The "ncNode" key has to match the name written
        /// in GetObjectData.
        /// </summary>
        protected AECNcNodeElementProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Base state is restored first, then the node is read under the same key that
            // GetObjectData writes.
            mNode = (NcNode)info.GetValue("ncNode", typeof(NcNode));
            // Data written before the posture was stored keeps the default posture.
            foreach (SerializationEntry e in info)
                if (e.Name == "axisPosture")
                    mAxisPosture = (eAxisPosture)info.GetValue("axisPosture", typeof(eAxisPosture));
        }

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The node and the axis posture are stored here. lenXEditable and the preview fields
            // are not written, so after deserialization they hold their default values.
            info.AddValue("ncNode", mNode);
            info.AddValue("axisPosture", mAxisPosture);
        }

        #endregion construction / destruction

        #region copyvalues
        /// <summary>
        /// CopyValuesToSource doesn't work because value types of inherited properties were written in the base
        /// so we need a static function to apply a source to a destination
        /// </summary>
        static void CopyValuesWithoutFiringEvent(AECNcNodeElementProperties destination, AECNcNodeElementProperties source, bool fireEvent)
        {
            destination.lenXEditable = source.lenXEditable;
            destination.mAxisPosture = source.mAxisPosture;

            // When fireEvent is false, or the source has no node, the destination keeps its
            // current node.
            if (fireEvent && (source.mNode != null))
            {
                // The destination gets its own clone of the node, so editing the copy leaves the
                // source node unchanged.
                destination.mNode = source.mNode.Clone() as NcNode;
                // The event is given the source node's boxObject, not the boxObject of the clone.
                AECEvents.FireOnCreateBoxElement(destination, new AECEventArgs(source.mNode.boxObject));
            }
        }
        static void CopyValuesWithoutFiringEvent(AECNcNodeElementProperties destination, AECNcNodeElementProperties source)
        {
            // This two-argument overload always clones the node and fires the event. CopyValuesTo
            // and CopyValuesFrom use this path.
            CopyValuesWithoutFiringEvent(destination, source, true);
        }

        /// <summary>
        /// copies the values of this instance to a destination object
        /// </summary>
        /// <param name="destination">the destination object</param>
        /// <exception cref="BaseArgumentNullException"><paramref name="destination"/> is a <b>null</b> reference.</exception>
        /// <exception cref="BaseArgumentException"><paramref name="destination"/> has the wrong type.</exception>
        /// <remarks>This is to prevent from accidentially copying the object's values to itself.</remarks>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // Returning here skips both the base copy and the node clone when an object is copied
            // onto itself.
            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            // A destination of the wrong type yields null and leads to the argument
            // exception below.
            AECNcNodeElementProperties ocs = destination as AECNcNodeElementProperties;
            if (ocs == null)
            {
                throw new BaseArgumentException("Parameter has not type 'AECNcNodeElementProperties'.", "destination");
            }

            // Base values are copied first, and the node is cloned after them.
            base.CopyValuesTo(destination);
            CopyValuesWithoutFiringEvent(ocs, this);
        }

        /// <summary>
        /// copies the values from a source object to this instance.
        /// </summary>
        /// <param name="source">the source object</param>
        /// <exception cref="BaseArgumentNullException"><paramref name="source"/> is a null reference.</exception>
        /// <exception cref="BaseArgumentException"><paramref name="source"/> has the wrong type.</exception>
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (Object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }

            if (Object.ReferenceEquals(source, this))
            {
                return;
            }

            // The "as" cast gives null for a source of the wrong type, so the check below can turn
            // that into an argument exception.
            AECNcNodeElementProperties other = source as AECNcNodeElementProperties;


            if (other == null)
            {
                throw new BaseArgumentException("Parameter has not type 'AECNcNodeElementProperties'.", "source");
            }

            base.CopyValuesFrom(source);

            CopyValuesWithoutFiringEvent(this, other);
        }
        #endregion copyvalues

        #region ICyDialogDefaultsProvider Members
        /// <summary>
        /// internal implementation of 'ICyDialogDefaultsProvider.ReadDefaults(…)' 
        /// </summary>
        /// <param name="eventArgs">the default event argrument</param>
        /// <returns>
        /// <b>true</b> if successful.
        /// <b>false</b>if any error occured.
        /// </returns>
        /// <exception cref="BaseArgumentNullException"><paramref name="eventArgs"/> is a <b>null</b> reference.</exception>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // The base result is ignored. Only a missing category makes this method return false.
            base.ReadDefaults(eventArgs);

            bool result = true;

            // Each option below falls back to the constructor default when the option is absent or
            // null: WY 0.1, HZ 0.2, LX 1.00, an empty name and the central axis. Loading therefore
            // always overwrites all five values.
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category != null)
            {
                CyConfigOption option = category.Options["Width"];
                if (option != null && option.Value != null)
                {
                    // The stored value must be a boxed double. A value of any other type throws
                    // InvalidCastException here.
                    mNode.SetParaDouble("WY", (double)option.Value);
                }
                else
                {
                    mNode.SetParaDouble("WY", 0.1);
                }
                option = category.Options["Height"];
                if (option != null && option.Value != null)
                {
                    mNode.SetParaDouble("HZ", (double)option.Value);
                }
                else
                {
                    mNode.SetParaDouble("HZ", 0.2);
                }
                option = category.Options["Length"];
                if (option != null && option.Value != null)
                {
                    mNode.SetParaDouble("LX", (double)option.Value);
                }
                else
                {
                    mNode.SetParaDouble("LX", 1.00);
                }
                option = category.Options["Name"];
                if (option != null && option.Value != null)
                {
                    mNode.Name = (string)option.Value;
                }
                else
                {
                    mNode.Name = "";
                }
                option = category.Options["AxisPos"];
                if (option != null && option.Value != null)
                {
                    // The stored value must be a boxed eAxisPosture.
                    AxisPosture = (eAxisPosture)option.Value;
                }
                else
                {
                    AxisPosture = eAxisPosture.centralAxis;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// internal implementation of 'ICyDialogDefaultsProvider.WriteDefaults(…)' 
        /// </summary>
        /// <param name="eventArgs">the default event argrument.</param>
        /// <returns>
        /// <b>true</b> if successful.
        /// <b>false</b>if any error occured.
        /// </returns>
        /// <exception cref="BaseArgumentNullException"><paramref name="eventArgs"/> is a null reference.</exception>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            base.WriteDefaults(eventArgs);

            bool result = true;

            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category != null)
            {
                // The second argument is passed as true in every lookup below, and every option
                // that is returned is overwritten.
                CyConfigOption option = category.Options["Width", true];
                if (option != null)
                {
                    option.Value = mNode.GetParaDouble("WY");
                }
                option = category.Options["Height", true];
                if (option != null)
                {
                    option.Value = mNode.GetParaDouble("HZ");
                }
                option = category.Options["Length", true];
                if (option != null)
                {
                    option.Value = mNode.GetParaDouble("LX");
                }
                option = category.Options["Name", true];
                if (option != null)
                {
                    option.Value = mNode.Name;
                }
                option = category.Options["AxisPos", true];
                if (option != null)
                {
                    option.Value = AxisPosture;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }
        #endregion ICyDialogDefaultsProvider Members

        #region ICyDialogPreviewProvider Members
        /// <summary>
        /// Property in the interface to give the preview 3d ability
        /// </summary>
        public BrivelinPreview Preview3D
        {
            get
            {
                return preview3D;
            }
            set
            {
                preview3D = value;
            }
        }

        /// <summary>
        /// Property in the interface for the object to be used in the preview
        /// </summary>
        public object PreviewObject
        {
            get
            {
                return previewObject;
            }
        }

        /// <summary>
        /// Method in the interface for creating the object to be visualized
        /// </summary>
        /// <remarks>
        /// <para>This is part of the <see cref="ICyDialogPreviewProvider"/> interface implementation.</para>
        /// </remarks>
        ISceneNode CreateVisualizationObject()
        {
            // Throws if previewObject is null. Both callers create previewObject first whenever
            // preview3D is set.
            ISceneNode result = previewObject.CreateVisualizationObject();

            return result;
        }
        /// <summary>
        /// Creates the preview object and the preview view including measure display
        /// </summary>
        public void CreatePreviewObject()
        {
            if (null != preview3D)
            {
                // The preview beam is built lazily, once per instance, and is kept in the
                // preview's Tag.
                if (null == previewObject)
                {
                    previewObject = new BaseNcBeam(null, this);
                    preview3D.Tag = previewObject;
                }

                // The scene is cleared before the new object is added, so the preview shows only
                // the current beam.
                preview3D.Scene.ClearScene();

                preview3D.Scene.AddObject(CreateVisualizationObject());

                preview3D.ShowAll();
            }
        }

        /// <summary>
        /// Updates the preview for the object
        /// </summary>
        public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
        {
            // Any exception raised while updating the preview is swallowed, so a failed preview
            // leaves the dialog running and the scene possibly stale.
            try
            {
                if (null != preview3D)
                {
                    // The first call builds a new beam from this data. Later calls push the
                    // changed values into the existing beam through ApplyDataToObject.
                    if (null == previewObject)
                    {
                        previewObject = new BaseNcBeam(null, this);
                        preview3D.Tag = previewObject;
                    }
                    else
                    {
                        previewObject.ApplyDataToObject(this, eventArgs);
                    }

                    preview3D.Scene.ClearScene();

                    preview3D.Scene.AddObject(CreateVisualizationObject());

                    preview3D.Refresh();
                }
            }
            catch (Exception)
            {
            }
        }

        void onPreviewPickObject(object sender, IObjectPickedEventArgs e)
        {

        }

        void onPreviewSelectObject(object sender, IObjectPickedEventArgs e)
        {
        }
        #endregion ICyDialogPreviewProvider Members

        #region access
        /// <summary>
        /// get object (beam) movement for cross section reference point
        /// </summary>
        /// <param name="refPoint">cross section reference point</param>
        /// <returns>required offset of beam</returns>
        public Vector3 GetCrosssectionCenterMovement(int refPoint)
        {
            // Half the width and half the height give the offset to the edges. For example, with
            // Width 0.1 and Height 0.2, case 1 yields (0, -0.05, 0.1).
            double dwy = Width * 0.5;
            double dhz = Height * 0.5;

            // Points 1 to 4 are the corners, 5 to 8 are the edge midpoints and 0 is the centre.
            // Only y and z change, while x, along the beam, always stays 0.
            switch (refPoint)
            {
                case 0:
                    return new Vector3(0, 0, 0);                  // Bohrengitter Mitte
                case 1:
                    return new Vector3(0, -1.0 * dwy, 1.0 * dhz); // Bohrengitter LinksBasis     
                case 2:
                    return new Vector3(0, 1.0 * dwy, 1.0 * dhz);  // Bohrengitter RechtsBasis
                case 3:
                    return new Vector3(0, 1.0 * dwy, -1.0 * dhz); // Bohrengitter RechtsTop      
                case 4:
                    return new Vector3(0, -1.0 * dwy, -1.0 * dhz);// Bohrengitter LinksTop
                case 5:
                    return new Vector3(0, 0, 1.0 * dhz);          // Bohrengitter Basis
                case 6:
                    return new Vector3(0, 1.0 * dwy, 0);          // Bohrengitter Rechts
                case 7:
                    return new Vector3(0, 0, -1.0 * dhz);         // Bohrengitter Top
                case 8:
                    return new Vector3(0, -1.0 * dwy, 0);         // Bohrengitter Links

                default:
                    break;
            }

            // Any refPoint outside 0 to 8 is treated as the centre, point 0.
            return new Vector3(0, 0, 0);                          // Bohrengitter Mitte
        }
        /// <summary>
        /// get cross section info
        /// </summary>
        /// <param name="refPoint">cross section reference point</param>
        /// <param name="localAxisMatrix">the local axis matrix depending on the position of the reference point</param>
        /// <returns><b>true</b>if it's a known polyline, otherwise <b>false</b></returns>
        public virtual bool GetCrosssectionInfo(out int refPoint, out Matrix34 localAxisMatrix)
        {
            refPoint = -1;
            localAxisMatrix = null;

            try
            {

                // get the current cross section reference point
                NcNode objNode = Bough;
                // Only a straight SolidBrick in slot 0 is recognised. For any other solid the
                // method returns false with refPoint -1 and a null matrix.
                SolidBrick sb = objNode.Solids[0] as SolidBrick;
                if (sb != null)
                {
                    // Each check compares the solid's origin to a half-size offset within a
                    // tolerance of 0.0001.
                    double tol = 0.0001;
                    Vector3 p = sb.Matrix.Origin;
                    double dwy = 0.5 * Width;
                    double dhz = 0.5 * Height;

                    // The origin is the negative of the movement from
                    // GetCrosssectionCenterMovement. For example, movement 1 is (0, -dwy, dhz), so
                    // an origin of (dwy, -dhz) maps to 1. If the width or height is zero, several
                    // checks match and the last one that matches wins.
                    if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, 0, tol))
                        refPoint = 0;
                    if (Util.NearEqual(p.y, -dwy, tol) && Util.NearEqual(p.z, -dhz, tol))
                        refPoint = 2;
                    if (Util.NearEqual(p.y, dwy, tol) && Util.NearEqual(p.z, -dhz, tol))
                        refPoint = 1;
                    if (Util.NearEqual(p.y, dwy, tol) && Util.NearEqual(p.z, dhz, tol))
                        refPoint = 4;
                    if (Util.NearEqual(p.y, -dwy, tol) && Util.NearEqual(p.z, dhz, tol))
                        refPoint = 3;
                    if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, -dhz, tol))
                        refPoint = 5;
                    if (Util.NearEqual(p.y, dwy, tol) && Util.NearEqual(p.z, 0, tol))
                        refPoint = 8;
                    if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, dhz, tol))
                        refPoint = 7;
                    if (Util.NearEqual(p.y, -dwy, tol) && Util.NearEqual(p.z, 0, tol))
                        refPoint = 6;

                    // The matrix is a translation to the origin's y and z, and it is returned even
                    // when no reference point matched.
                    localAxisMatrix = Matrix34.Translation(0, p.y, p.z);
                    return (refPoint >= 0);
                }

                return false;
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return false;
            }
        }
        #endregion access

        #region properties

        ///  Member
        public int Typ
        {
            get
            {
                return subType;
            }
        }

        /// <summary>
        /// gets or sets the <see cref="NcNode"/> object.
        /// </summary>
        public NcNode Bough
        {
            get { return mNode; }
            set { mNode = value; }
        }

        ///  Member
        public bool WithCurvedAxis
        {
            get
            {
                try
                {
                    // Throws when Bough or its solid list is empty. In that case the catch reports
                    // the axis as not curved.
                    if (Bough.Solids[0] is SolidPolyAlongSpline)
                        return true;
                    else
                        return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        ///  Member
        public double Length
        {
            get
            {
                try
                {
                    // Every accessor below catches its exception and logs the stack trace. Getters
                    // then return 0.0 or "", and setters are ignored, so a node that is missing or
                    // has been disposed fails silently.
                    return (double)mNode.GetParaDouble("LX");
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc.StackTrace, LoggingType.Error);
                    return 0.0;
                }
            }
            set
            {
                try
                {
                    mNode.SetParaDouble("LX", value);
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc.StackTrace, LoggingType.Error);
                }
            }
        }

        ///  Member
        public double Width
        {
            get
            {
                try
                {
                    return (double)mNode.GetParaDouble("WY");
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc.StackTrace, LoggingType.Error);
                    return 0.0;
                }
            }
            set
            {
                try
                {
                    mNode.SetParaDouble("WY", value);
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc.StackTrace, LoggingType.Error);
                }
            }
        }

        ///  Member
        public double Height
        {
            get
            {
                try
                {
                    return (double)mNode.GetParaDouble("HZ");
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc.StackTrace, LoggingType.Error);
                    return 0.0;
                }
            }
            set
            {
                try
                {
                    mNode.SetParaDouble("HZ", value);
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc.StackTrace, LoggingType.Error);
                }

            }
        }

        ///  Member
        [AssignableProperty(typeof(ResourceHelper), "strTransmitName", AssignablePropertyType.CompatibleValue)]
        public string Name
        {
            get
            {
                try
                {
                    return mNode.Name;
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc.StackTrace, LoggingType.Error);
                    return "";
                }
            }
            set
            {
                try
                {
                    mNode.Name = value;
                }
                catch (Exception exc)
                {
                    Logging.Log(this, exc.StackTrace, LoggingType.Error);
                }
            }
        }

        /// <summary>
        /// setzt einen Kommentar, der in der Stueckliste angezeigt werden soll.
        /// </summary>
        /// <param name="value">Kommentar</param>
        /// <param name="useInList">wird in der Stueckliste angezeigt</param>
        public void SetComment(string value, bool useInList)
        {
            try
            {
                // The comment is written under the "WoodListComment" key but read back through
                // eObjAttrOption.Comment.
                mNode.Attributes.SetValue("WoodListComment", value, useInList);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        ///gets a comment. This comment can be shown in the wood list.
        /// </summary>
        /// <param name="comment"> comment</param>
        /// <param name="useInList"> is shown in the wood list</param>
        /// <returns>   
        /// <b>true</b> everything is ok 
        /// <b>false</b> not everything is ok
        /// </returns>
        public bool GetComment(ref string comment, ref bool useInList)
        {
            try
            {
                return mNode.Attributes.GetValue(eObjAttrOption.Comment, ref comment, ref useInList);
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                // If reading fails, this returns false, and comment and useInList keep
                // whatever the caller passed in.
                return false;
            }
        }

         /// <summary>
        /// Stellung der Bezugsseite des Balkens im Raum (Lage der Balkenachse)
         /// </summary>
        public eAxisPosture AxisPosture
        {
            // This is held in a field of its own rather than on the node, so it is not serialized
            // together with mNode.
            get { return mAxisPosture; }
            set { mAxisPosture = value; }
        }
        #endregion properties
    }
#endregion AECNcNodeElementProperties class
}
