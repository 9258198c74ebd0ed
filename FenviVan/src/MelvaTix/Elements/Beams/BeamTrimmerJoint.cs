/*
 * Keeps a trimmer beam in sync with the timber replacement settings of the roof window or chimney
 * it references. Each side named by the beam's "Position" attribute ("Top", "Btm", "Lft", "Rgt")
 * has a GeometricManuel flag on a TimberReplacementProperties object. ManuelUmsetzung pushes the
 * beam's state into that flag, and SetGeomarticManuelFlags pulls the flag back into the beam's
 * ManuelStatus. Pushes happen on NodeDrawed rebuilds, on applied data, and on Geometric or Dropped
 * notifications in UpdateModified. Pulls happen on Geometric base-object notifications. Beams
 * whose bough carries a "TiePieceLayer" attribute pick TiePiece replacement properties, and other
 * beams pick Rafter ones.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyVisu;
using Brivelin.CyAEC.Elements;

using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Roof;


namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// Parsivelbaquette
    /// </summary>
    [Serializable]
    public class BeamTrimmerJoint: BaseNcBeam
    {

        #region DEFAULT PROPERTIES

        #endregion

        #region Constructors

        /// <summary>
		/// constructs a new trimmer joint with given properties
		/// </summary>
		/// <param name="doc">the document in which the element lies</param>
		/// <param name="properties">the element properties</param>
        public BeamTrimmerJoint(Document doc, BaseNcBeamProperties properties)
            : base(doc, properties)
		{
		}

        #region Copy & Clone

        /// <summary>
        /// Copy constructor for Clone and CloneUndo; the class adds no instance fields of its own,
        /// because defaultBeam is static, so all copied state comes from the base.
        /// </summary>
        public BeamTrimmerJoint(BeamTrimmerJoint src) : base(src)
        {
        }

        public override object Clone()
        {
            BeamTrimmerJoint clone = new BeamTrimmerJoint(this);
            // A fresh guid makes the clone a separate object in the document, while CloneUndo
            // below keeps the guid so the undo snapshot still identifies this element.
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        public override object CloneUndo()
        {
            return new BeamTrimmerJoint(this);
        }

        #endregion

        #region constructor used on reading from xml
        /// <summary>
        /// the constructor
        ///  it is used for reading items from xml
        /// </summary>
        /// <param name="info">the serialized info</param>
        /// <param name="context">for usage see System.Runtime.Serialization.StreamingContext</param>
        public BeamTrimmerJoint(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// the serialize methode
		/// </summary>
		/// <param name="info">the serialized info</param>
		/// <param name="context">for usage see System.Runtime.Serialization.StreamingContext</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// No fields of this class need storing, so serialization is left entirely to the base.
			base.GetObjectData(info, context);
		}
		#endregion
        #endregion

        #region NCTYPE

        /// <summary>
        /// The default and first-letter-upper cases share the singular resource with the all-upper
        /// case; only all-lower asks for the plural resource.
        /// </summary>
        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.FirstLetterUpper:
                default:
                    return ResourceHelper.GetString("strTrimmerJoint");
                case TypeNameCase.AllLetterLower:
                    return ResourceHelper.GetString("strTrimmerJoints");
                case TypeNameCase.AllLetterUpper:
                    return ResourceHelper.GetString("strTrimmerJoint");
            }
        }


        #endregion

        #region EVENTHANDLING

        #region DEFAULT PROPERTIES

        /// <summary>
        /// Shared by every instance and filled lazily by getProp on first use; later calls hand out
        /// the same object, so changes made through it are seen everywhere.
        /// </summary>
        static BaseNcBeamProperties defaultBeam;

        #endregion

        /// <summary>
        /// On a NodeDrawed rebuild the beam's side is marked manual on the referenced element
        /// before the base builds the rebuild element; other reasons go straight to the base.
        /// </summary>
        public override object GetRebuildElement(object sender, TreeMutationReason reason)
        {
            switch (reason)
            {
                case TreeMutationReason.NodeDrawed:
                    // Drawed aus ANFUS, aber auch IBaseObject.cs
                    // Hier kommt es benutzerdefiniert zur Aenderung (es muss durch den Parameter GEOEMTRIC ueberschrieben werden
                    // wenn auch flagset umgesetzt werden soll
                    ManuelUmsetzung(true);

                    break;
            }
            return base.GetRebuildElement(sender,reason);
        }

        /// <summary>
        /// Mirrors the beam's geometrical manual flag into the side flag of the referenced
        /// replacement properties, set when the flag is on and cleared when it is off, before the
        /// base handler runs.
        /// </summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            if (this.IsManuel(ComponentManuelFlags.geometrical))
            {
                ManuelUmsetzung(true);            
            }
            else
            {
                ManuelUmsetzung(false);
            }

            base.OnAppliedData(eventArgs);
        }


        // Antwort auf die Frage, ob bei ueberschreiben des Flagset inalles geaendert wird
        /// <override />
        public override bool IsMutableBy(Modifications modification)
        {
            // AnyFlagsSet means a value that combines AppliedData with other modification bits
            // still counts as mutable, while a value without AppliedData does not.
            if (FlagSet.AnyFlagsSet(modification, Modifications.AppliedData))
            {
                return true;
            }
            return false;
        }

        // Aufgerufen, wenn das -> Baseproperties <- Objekt sich meldet
        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            // Aus BASROOFEVENT 30.10.2014 11.00 Uhr

            base.OnBaseObjectNotification(eventArgs);

            // Wenn die Aenderung auf Geometrischem Wege entstanden ist und die Eigenschaften unterschiedlich sind, durchgehen
            #region  GEOMETRIC
            if (eventArgs.Description == BaseObjectEventDescription.Geometric)
            {
                // A roof window holds a single typed TimberReplacementProperties, read directly; a
                // sender that is neither a roof window nor a chimney causes no change.
                BaseRoofWindow relatedRoofWindow = eventArgs.Sender as BaseRoofWindow;

                if (relatedRoofWindow != null)
                {
                    TimberReplacementProperties readProperties = relatedRoofWindow.Properties.GetTypedObject(typeof(TimberReplacementProperties)) as TimberReplacementProperties;
                    if (readProperties != null)
                    {
                        SetGeomarticManuelFlags(readProperties);
                    }
                }

                // A chimney may carry several replacement properties, so the loop below picks one
                // by type.
                BaseChimney relatedChimney = eventArgs.Sender as BaseChimney;
                if (relatedChimney != null)
                {
                    TimberReplacementProperties readProperties = null;
                    foreach (BaseProperties o in relatedChimney.Properties)
                    {
                        if (o is TimberReplacementProperties)
                        {
                            // A tie-piece trimmer takes the first TiePiece entry, and any other
                            // beam takes the first Rafter entry; when nothing matches,
                            // readProperties stays null and the beam flags are left as they are.
                            if (IsTiePieceTrimmer)
                            {
                                if (((TimberReplacementProperties)o).Type != eReplacementTypes.TiePiece)
                                    continue;
                                readProperties = (TimberReplacementProperties)o;
                                break;
                            }
                            else
                            {
                                if(((TimberReplacementProperties)o).Type==eReplacementTypes.Rafter)
                                {
                                    readProperties = (TimberReplacementProperties)o;
                                    break;
                                }
                            }
                        }
                    }

                    if (readProperties != null)
                    {
                        SetGeomarticManuelFlags(readProperties);
                    }
                }
            }
            #endregion


        }


        #region KAEMPFER BUCHSTABE GUT SICHTBAR MACHEN
        /// <summary>
        /// Pulls the side flag from the replacement properties into this beam's ManuelStatus, the
        /// reverse of ManuelUmsetzung. A missing "Position" attribute or a value other than the
        /// four side codes leaves the beam unchanged.
        /// </summary>
        private void SetGeomarticManuelFlags(TimberReplacementProperties relatedRoofWindowProperties)
        {
            NcAttribute att = Bough.Attributes.Find("Position");
            if (att == null)
            {
                return;
            }

            if (att.mVal == "Top")
            {
                SetGeomManuelFlags(BeamProperties, relatedRoofWindowProperties.GeometricManuelTop);
            }
            else if (att.mVal == "Lft")
            {
                SetGeomManuelFlags(BeamProperties, relatedRoofWindowProperties.GeometricManuelLft);
            }
            else if (att.mVal == "Rgt")
            {
                SetGeomManuelFlags(BeamProperties, relatedRoofWindowProperties.GeometricManuelRgt);
            }
            else if (att.mVal == "Btm")
            {
                SetGeomManuelFlags(BeamProperties, relatedRoofWindowProperties.GeometricManuelBtm);
            }
        }

        /// <summary>
        /// Setting ORs a bit into ManuelStatus and clearing removes
        /// ComponentManuelFlags.geometrical through FlagSet; other bits of ManuelStatus are kept in
        /// both branches.
        /// </summary>
        private void SetGeomManuelFlags(BaseNcBeamProperties properties, bool sendValue)
        {
            if (sendValue)
            {
                properties.ManuelStatus |= 1; // ComponentManuelFlags.geometrical;
            }
            else
            {
                // Copied into a local because RemoveFlag takes a ref argument and a property
                // cannot be passed by reference.
                int geomFlag = properties.ManuelStatus;
                FlagSet.RemoveFlag(ref geomFlag, (int)ComponentManuelFlags.geometrical);
                properties.ManuelStatus = geomFlag;
            }
        }
        #endregion

        #endregion

        #region Wieso war es in Parsivel drinnen

        /// <summary>
        /// Gets whether the bough carries a TiePieceLayer attribute.
        /// </summary>
        public bool IsTiePieceTrimmer
        {
            get
            {
                try
                {                    
                    // Only the presence of the attribute is tested, not its value; any exception
                    // while reading the bough yields false.
                    return Bough.Attributes.Find("TiePieceLayer") != null;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
		/// Gets or sets the tie piece layer index. If no tie piece layer is set, -1 is returned.
		/// </summary>
		public int TiePieceLayerIndex
		{
			get
			{
				try
				{
                    // A stored "3" yields 3, while a value that int.Parse rejects or any other
                    // exception yields -1.
                    NcAttribute att = Bough.Attributes.Find("TiePieceLayer");
                    
                    if (att!=null)
                        return int.Parse( att.mVal );
                    
                    return -1;
				}
				catch
				{
					return -1;
				}
			}
            set
            {
                // An existing attribute is overwritten in place, otherwise a new one is added, so
                // the bough keeps a single "TiePieceLayer" entry when it started with none or one.
                // Storing -1 writes "-1", which the getter reads back as -1.
                NcAttribute att = Bough.Attributes.Find("TiePieceLayer");

                if (att != null)
                    att.mVal = value.ToString();
                else
                Bough.Attributes.Add(new NcAttribute("TiePieceLayer", value.ToString(), false));
            }
		}
        #endregion


        #region Automatische Dachflaechenfenster

        /// <summary>
        /// Writes manuelUmsetzung into the side flag of the replacement properties found on
        /// ParenRoofWindow, not on any element a caller happens to be iterating. Nothing is written
        /// when there is no such element, no matching properties or no "Position" attribute.
        /// </summary>
        internal void ManuelUmsetzung(bool manuelUmsetzung)
            {
                try
                {
                    AECElement tmp_rw = ParenRoofWindow();
                    if (tmp_rw != null)
                    {
                        TimberReplacementProperties derProperty = null;

                        // A roof window gives its typed properties directly; for any other element
                        // the properties are scanned.
                        if (tmp_rw is BaseRoofWindow)
                        {
                            derProperty = ((BaseRoofWindow)tmp_rw).Properties.GetTypedObject(typeof(TimberReplacementProperties)) as TimberReplacementProperties;
                        }
                        else
                        {
                            foreach (AECProperties o in ((AECElement)tmp_rw).Properties)
                            {
                                if (o is TimberReplacementProperties)
                                {
                                    // A tie-piece trimmer again takes the first TiePiece entry.
                                    // Other beams take the first entry of type Rafter, None or
                                    // TiePiece in collection order, which is wider than the
                                    // Rafter-only choice in the notification and UpdateModified
                                    // paths.
                                    if (IsTiePieceTrimmer)
                                    {
                                        if (((TimberReplacementProperties)o).Type != eReplacementTypes.TiePiece)
                                            continue;
                                        derProperty = (TimberReplacementProperties)o;
                                        break;
                                    }
                                    else
                                    {
                                        if (((TimberReplacementProperties)o).Type == eReplacementTypes.Rafter)
                                        {
                                            derProperty = (TimberReplacementProperties)o;
                                            break;
                                        }
                                        else if (((TimberReplacementProperties)o).Type == eReplacementTypes.None)
                                        {
                                            derProperty = (TimberReplacementProperties)o;
                                            break;
                                        }
                                        else if (((TimberReplacementProperties)o).Type == eReplacementTypes.TiePiece)
                                        {
                                            derProperty = (TimberReplacementProperties)o;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (derProperty != null)
                        {
                            // The side code is read through BeamProperties.Bough here, while
                            // SetGeomarticManuelFlags reads it through Bough.
                            NcAttribute att = BeamProperties.Bough.Attributes.Find("Position");
                            if (att != null)
                            {
                                if (att.mVal == "Top")
                                {
                                    derProperty.GeometricManuelTop = manuelUmsetzung;
                                }
                                else if (att.mVal == "Btm")
                                {
                                    derProperty.GeometricManuelBtm = manuelUmsetzung;
                                }
                                else if (att.mVal == "Lft")
                                {
                                    derProperty.GeometricManuelLft = manuelUmsetzung;
                                }
                                else if (att.mVal == "Rgt")
                                {
                                    derProperty.GeometricManuelRgt = manuelUmsetzung;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged with the stack trace only and not rethrown, so a caller
                    // cannot tell that the flag was not written.
                    Logging.Log(this, ex.StackTrace, LoggingType.Error);
                }
            }
        
        /// <summary>
        /// It checks if the BaseRoofWindow is referenced
        /// </summary>
        /// <param name="repEle">Der Element</param>
        /// <returns>True, it is Referenced</returns>
        public bool HasReferenceToReplacement(AECElement repEle)
        {
            // Thin public wrapper over the base reference check, for the linked replacement
            // element.
            return base.HasReferenceTo(repEle);
        }

        
        #endregion

		// aus Beams.Common Parsivel

        #region Nach AccessModifier ohne direktem ZugriffsEventHandler

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            // The base update runs first. Only senders that are AECNcNodeElement instances go on
            // to the Geometric and Dropped handling, and a Dropped notification simply marks the
            // side manual.
            try
            {
                base.UpdateModified(eventArgs);
                // Wird geaendert. Wenn etwas aus Visu_Tree aus mutate2052 kommt.
                // Aendert nur ein AECElement die Werte
                if (eventArgs.Sender is AECNcNodeElement)
                {
                    switch (eventArgs.Description)
                    {
                        #region Geometrie geaendert
                        case BaseObjectEventDescription.Geometric:
                            // Without an enclosing roof shape there are no roof windows or
                            // chimneys to look at, so the Geometric case ends here.
                            BaseRoofShape parentRoof = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

                            if (parentRoof == null)
                                break;

                            //  AECROOFWINDOW - DACHFENSTER
                            BaseObjectCollList nearByRW = parentRoof.FindChildren(typeof(BaseRoofWindow), false);

                            if (nearByRW != null && nearByRW.Count > 0)
                            {
                                // Each referenced roof window with replacement properties triggers
                                // ManuelUmsetzung(true). Because that method targets
                                // ParenRoofWindow, several matches repeat the same write and do
                                // not address each window separately.
                                foreach (BaseRoofWindow rw in nearByRW)
                                {
                                    if (HasReferenceTo(rw))
                                    {
                                        TimberReplacementProperties propsRW = rw.Properties.GetTypedObject(typeof(TimberReplacementProperties)) as TimberReplacementProperties;
                                        if (propsRW != null)
                                        {
                                            ManuelUmsetzung(true);
                                            System.Diagnostics.Trace.WriteLine("Dachfenster gefunden.");
                                        }
                                    }
                                }
                            }

                            BaseObjectCollList nearBy = null;
                            // Chimneys are looked up among the roof's root elements; any root
                            // element that is not a chimney, or is not referenced by this beam, is
                            // skipped.
                            parentRoof.FindRootElementsInside(ref nearBy);
                            if (nearBy != null && nearBy.Count > 0)
                            {
                                // Root elements that are not chimneys are skipped.
                                foreach (object rootItem in nearBy)
                                {
                                    BaseChimney bc = rootItem as BaseChimney;
                                    if (bc != null && HasReferenceTo(bc))
                                    {
                                        TimberReplacementProperties tmp_Prop = null;
                                        foreach (BaseProperties o in bc.Properties)
                                        {
                                            if (o is TimberReplacementProperties)
                                            {
                                                // Same choice as in OnBaseObjectNotification:
                                                // TiePiece entries for tie-piece trimmers, otherwise
                                                // the first Rafter entry.
                                                if (IsTiePieceTrimmer)
                                                {
                                                    if (((TimberReplacementProperties)o).Type != eReplacementTypes.TiePiece)
                                                        continue;
                                                    tmp_Prop = (TimberReplacementProperties)o;
                                                    break;
                                                }
                                                else
                                                {
                                                    if (((TimberReplacementProperties)o).Type == eReplacementTypes.Rafter)
                                                    {
                                                        tmp_Prop = (TimberReplacementProperties)o;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (tmp_Prop != null)
                                        {
                                            ManuelUmsetzung(true);
                                            System.Diagnostics.Trace.WriteLine("Schornstein gefunden.");
                                        }
                                    }
                                }
                            }
                            break;
                        //  AECROOFWINDOW - ENDE DACHFENSTER

                        #endregion

                        #region GEOMETRIE BEWEGT

                        case BaseObjectEventDescription.Dropped:
                            // Bewegung von Objekten - Dropped
                            // Geometrie veraendert
                                                            
                            ManuelUmsetzung(true);
                            
                            break;
                        #endregion

                    }
                }
                // Wird geaendert. wenn etwas aus Visu_Tree aus mutate2052 kommt.
            }
            catch (Exception ex)
            {
                // Any exception from the base update or the lookups is logged and swallowed, so a
                // notification never propagates an error out of this beam.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }
        #endregion

        #region BaseRoofWindows

        /// <summary>
        /// Verknuepft den BaseRoofWindow mit diesem Balken.
        /// </summary>
        /// <param name="aEle">Der Element.</param>
        internal void LinkWith(AECElement aEle)
        {
            try
            {
                // Removing an existing reference before adding it again leaves exactly one link to
                // aEle instead of a duplicate.
                if (HasReferenceTo(aEle))
                {
                    RemoveReferenceTo(aEle);
                }
                AddReferenceTo(aEle);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Walks this beam's referenced guids in order and returns the first element found under
        /// that guid in the parent roof's nearByRW. It returns null when the beam has no parent
        /// roof or nothing matches, and also on any exception, which is logged first.
        /// </summary>
        internal AECElement ParenRoofWindow()
        {
            try
            {
                BaseRoofShape root = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

                if (root != null)
                {
                    IGuidEnumerator gEnumer = base.ReferencedGuids.GetEnumerator();

                    while (gEnumer.MoveNext())
                    {
                        Guid gd = gEnumer.Current;
                        AECElement ele = root.nearByRW.GetByKey(gd) as AECElement;
                        if (ele != null)
                            return ele;

                        foreach (IAECElement o in root.Children)
                        {
                            AECElement tmp_Elem = (AECElement)o;
                            if (System.Object.ReferenceEquals(tmp_Elem, gd))
                            {
                                return tmp_Elem;
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Neither argument changes the outcome: the switch only writes trace lines, so the value
        /// returned is the shared defaultBeam.
        /// </summary>
        internal static BaseNcBeamProperties getProp(AECElement referenceElement,  eTrimmerLocation location)
        {
            BaseNcBeamProperties tmp_Prop = null;
            try
            {
                if (referenceElement != null)
                {
                    switch (location)
                    {       
                        case eTrimmerLocation.left:
                            System.Diagnostics.Trace.WriteLine("Me TO-DO: Properties vom BaseRoofWindow lesen");
                            break;
                        case eTrimmerLocation.right:
                            System.Diagnostics.Trace.WriteLine("Me TO-DO: Properties vom BaseRoofWindow lesen");
                            break;
                        case eTrimmerLocation.top:
                            System.Diagnostics.Trace.WriteLine("Me TO-DO: Properties vom BaseRoofWindow lesen");
                            break;
                        case eTrimmerLocation.bottom:
                            System.Diagnostics.Trace.WriteLine("Me TO-DO: Properties vom BaseRoofWindow lesen");
                            break;
                    }
                }
                if (tmp_Prop == null)
                {
                    if (defaultBeam == null)
                    {
                        // The user-defined preset is preferred; a new FreeTimber properties object
                        // is created only if no such preset exists, and whichever is found is
                        // cached for later calls.
                        defaultBeam = (BaseNcBeamProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseNcBeamProperties),ePresets.UserDefined);

                        if(defaultBeam == null)
                            defaultBeam = new BaseNcBeamProperties(typeof(BeamTrimmerJoint), eNcBeamTypes.FreeTimber, true);
                    }
                    tmp_Prop = defaultBeam;
                }

                return tmp_Prop;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                // On an error a fresh, uncached properties object is returned, so callers never
                // get null from this method.
                return new BaseNcBeamProperties(typeof(BeamTrimmerJoint), eNcBeamTypes.FreeTimber, true);
            }
        }
        #endregion

		#region PROPERTIES MADDNESS

        #region BEAM

        public override eBeamDrawingType BeamDrawingType
        {
          // Fixed for this class, so drawing code can tell trimmer joints apart from other beam
          // kinds.
          get { return eBeamDrawingType.eBeamTrimmerJoint; }
        }

        public override double CrossSectionHeight
        {
            // The cross-section height is read live from BeamProperties, so changing the
            // properties changes the reported size with no separate update.
            get
            {
                return BeamProperties.Height;
            }
        }

        public override double CrossSectionWidth
        {
            // The width likewise comes straight from BeamProperties.Width.
            get
            {
                return BeamProperties.Width;
            }
        }

        #endregion

        #region MATRIX

        public override Transform3D TextureTransform
        {
            // The texture placement is taken from the beam properties rather than stored on the
            // element.
            get { return BeamProperties.TextureTransform; }
        }

        #endregion

        #endregion

    }
}
