using Brivelin.CyMath.Collections;
using System.Collections.Generic;
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.Preview;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    ///     BeamTrimCutProperties beschreibt die Schnitt Eigenschaften von Balken.
    /// </summary>
    public class BeamTrimCutProperties : AECProperties, ICyDialogPageProvider, ICyDialogPreviewProvider
    {
        #region Internal Members

        private BrivelinPreview thePreview;
        private BaseBeamTrimCut thePreviewObject;

        private BaseObjectCollList theObjects;
        private BaseObjectCollList theObjectsBuffer;

        private List<PlanePN> thePlanes;
        private Vector3List theRefPoints;
        private bool addCut = false;
        private double distance;
        #endregion Internal Members

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="BeamTrimCutProperties" /> class.
        /// </summary>
        public BeamTrimCutProperties()
            : base(typeof(BeamTrimCutProperties),0)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BeamTrimCutProperties" /> class.
        /// </summary>
        public BeamTrimCutProperties(Type baseObjTyp, eBeamCutType type)
            : base(baseObjTyp, (int)type)
        {
        
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BeamTrimCutProperties" /> class.
        /// </summary>
        public BeamTrimCutProperties(BaseObjectCollList baseObjects, Vector3List refPoints, List<PlanePN> planes, eBeamCutType type)
            : base(typeof(BeamTrimCutProperties), (int)type)
        {
     
            theObjects = baseObjects;
            theRefPoints = refPoints;
            thePlanes = planes;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BeamTrimCutProperties" /> class. Copy constructor
        /// </summary>
        /// <param name="source">Objekt das kopiert werden soll.</param>
        public BeamTrimCutProperties(BeamTrimCutProperties source)
            : base(source)
        {
            if (source.theObjects != null)
            {
                // Shallow copy der Collection, da innerhalb der CollList nur Zeiger vorhanden sind
                theObjects = source.theObjects.Clone() as BaseObjectCollList;
            }
            if(source.thePlanes != null)
            {// Shallow copy der Collection, da innerhalb der CollList nur Zeiger vorhanden sind
                thePlanes = source.thePlanes;
            }
            if(source.theRefPoints != null)
            {   // Shallow copy der Collection, da innerhalb der CollList nur Zeiger vorhanden sind
                theRefPoints = source.theRefPoints;
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="BeamTrimCutProperties" /> class.
        /// </summary>
        /// <param name="info">SerializationInfo Serialisierungsobjekt</param>
        /// <param name="context">StreamingContext Serialisierungskontext</param>
        protected BeamTrimCutProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion Constructor

        /// <summary>
        ///     Kopiert die spezifischen Werte ins Objekt.
        /// </summary>
        /// <param name="target">Ziel des Kopierens.</param>
        /// <param name="source">Quelle des Kopierens.</param>
        private static void DoCopyValues(BeamTrimCutProperties target, BeamTrimCutProperties source)
        {
            // Only the buffer of cut results is copied into the target; the source beam list
            // theObjects is not, and a null source buffer is copied as null.
            target.theObjectsBuffer = source.theObjectsBuffer == null ? null : source.theObjectsBuffer.Clone() as BaseObjectCollList;

            // Planes and reference points are shared by reference, so a later change to the list
            // is seen by both instances.
            target.thePlanes = source.thePlanes;
            target.theRefPoints = source.theRefPoints;
        }

        #region Eigenschaften
        /// <summary>
        ///     Gibt den Titel des Dialogs zurück.
        /// </summary>
        public override string DialogTitle
        {
            get
            {
                // Default Wert liefern.
                if (SubType == eBeamCutType.TrimCut)
                {
                    return ResourceHelper.GetString("strTrimCut");
                }
                else if (SubType == eBeamCutType.CutAlongBeam)
                {
                    return ResourceHelper.GetString("strCutAlong");
                }
                else
                {
                    return base.DialogTitle;
                }
            }
        }
        #endregion Eigenschaften

        #region Vergleichsmethoden

        /// <summary>
        ///     Kopiert die Werte in ein <see cref="CyDialogData" /> Objekt.
        ///     Diese Methode wird vom Dialog aufgerufen, um Geometrieeigenschaften zu kopieren.
        /// </summary>
        /// <param name="destination">
        ///     Ziel des Kopierens. Muss vom Typ <see cref="BeamTrimCutProperties" /> sein! Ansonsten wird eine
        ///     <see cref="BaseArgumentException" /> geworfen.
        /// </param>
        /// <exception cref="BaseArgumentException">Wird geworfen, falls Objekt nicht vom Typ <see cref="BeamTrimCutProperties" /> ist.</exception>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // Prüfungen
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            // Copying onto itself is skipped, so DoCopyValues never clones a buffer into the same
            // instance.
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            BeamTrimCutProperties theCastedDestination = destination as BeamTrimCutProperties;
            if (theCastedDestination == null)
            {
                throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "destination");
            }
            // Kopieren der Basedaten
            base.CopyValuesTo(destination);

            // Kopieren der speziellen Werte
            DoCopyValues(theCastedDestination, this);
        }

        /// <summary>
        ///     Kopiert die Werte aus ein <see cref="CyDialogData" /> Objekt ins selbst.
        ///     Diese Methode wird vom Dialog aufgerufen, um Geometrieeigenschaften zu kopieren.
        /// </summary>
        /// <param name="source">
        ///     Quelle des Kopierens. Muss vom Typ <see cref="BeamTrimCutProperties" /> sein! Ansonsten wird eine
        ///     <see cref="BaseArgumentException" /> geworfen.
        /// </param>
        /// <exception cref="BaseArgumentException">Wird geworfen, falls Objekt nicht vom Typ <see cref="BeamTrimCutProperties" /> ist.</exception>
        public override void CopyValuesFrom(CyDialogData source)
        {
            // Prüfungen
            if (object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }
            if (object.ReferenceEquals(source, this))
            {
                return;
            }

            BeamTrimCutProperties theCastedSource = source as BeamTrimCutProperties;
            if (theCastedSource == null)
            {
                throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "source");
            }

            // Kopieren der Basedaten
            base.CopyValuesFrom(source);

            // Kopieren der speziellen Werte
            DoCopyValues(this, theCastedSource);
        }
        #endregion Vergleichsmethoden

        #region Member
        #region ICyDialogPageProvider Members
        /// <summary>
        ///     Fügt benötigte Dialog Pages hinzu.
        /// </summary>
        /// <param name="args">Parameter für die Arbeit mit dem Dialog. (z.B. zum Hinzufügen von Dialog Pages).</param>
        /// <returns>True falls erfolgreich</returns>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            // EventArgs erzeugen
            AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);

            // Event werfen
            FireAddingDialogPages(eventArgs);
            // Both events fire back to back with the same args, so handlers of the adding event
            // are the only place to add or change pages before the added event.
            FireAddedDialogPages(eventArgs);

            return true;
        }
        #endregion

        #region ICyDialogPreviewProvider Members

        /// <summary>
        ///     Gibt die 3D Preview zurück.
        /// </summary>
        public BrivelinPreview Preview3D
        {
            get { return thePreview; }
            set { thePreview = value; }
        }

        public object PreviewObject
        {
            get { return thePreviewObject; }
        }

        public void CreatePreviewObject()
        {
            if (thePreview != null)
            {
                // The preview beam is created once and reused; later calls only rebuild its
                // visualization.
                if (thePreviewObject == null)
                {
                    thePreviewObject = new BaseBeamTrimCut(this);
                    thePreview.Tag = thePreviewObject;
                }

                // The scene is cleared before the object is added so the preview never shows two
                // copies.
                thePreview.Scene.ClearScene();
                thePreview.Scene.AddObject(thePreviewObject.CreateVisualizationObject());

                thePreview.ShowAll();
            }
        }

        public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
        {          
            // Any error while rebuilding the preview is caught so a failed preview never breaks
            // the dialog; the old scene may stay partly cleared.
            try
            {
                if (thePreview != null)
                {
                    // On first use the new object is built from this data, so ApplyDataToObject is
                    // only needed for an existing one.
                    if (thePreviewObject == null)
                    {
                        thePreviewObject = new BaseBeamTrimCut(this);
                        thePreview.Tag = thePreviewObject;
                    }
                    else
                    {
                        thePreviewObject.ApplyDataToObject(this, eventArgs);
                    }
                    thePreview.Scene.ClearScene();
                    thePreview.Scene.AddObject(thePreviewObject.CreateVisualizationObject());

                    thePreview.Refresh();
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        #endregion

        #endregion Member

        /// <summary>
        /// Each source beam is cloned and sawn; the originals in Objects stay unchanged and the
        /// results go into a fresh ObjectsBuffer. RefPoints must hold at least as many points as
        /// Objects, matched by index.
        /// </summary>
        public void CutBeams(double distance, bool addCut)
        {
            theObjectsBuffer = new BaseObjectCollList();

            for (int i = 0; i < theObjects.Count; i++)
            {
                AECNcNodeElement neu = (theObjects[i].Clone()) as AECNcNodeElement;
                PlanePN p1 = null;
                PlanePN p2 = null;

                // Only the first two planes are used; with none both stay null, with one only p1
                // is set.
                if (thePlanes.Count > 0)
                    p1 = Planes[0];
                if (thePlanes.Count > 1)
                    p2 = Planes[1];

                // The clone is cast with as, so any entry that is not an AECNcNodeElement gives a
                // null neu and this line throws.
                CncSaws.CNC_PlaceSaw(neu.Bough, this.theRefPoints[i], p1, p2, distance, addCut);
                theObjectsBuffer.Add(neu);
            }
        }

        /// <summary>
        /// Same pattern as CutBeams but uses the valley/hip/ridge saw, which takes no distance and
        /// no addCut flag; addCut is accepted but never passed on.
        /// </summary>
        public void CutAlongBeams(bool addCut)
        {
            theObjectsBuffer = new BaseObjectCollList();

            for (int i = 0; i < theObjects.Count; i++)
            {
                AECNcNodeElement neu = (theObjects[i].Clone()) as AECNcNodeElement;
                PlanePN p1 = null;
                PlanePN p2 = null;

                if (thePlanes.Count > 0)
                    p1 = Planes[0];
                if (thePlanes.Count > 1)
                    p2 = Planes[1];

                CncSaws.CNC_PlaceSawValleyHipRidge(neu.Bough, this.theRefPoints[i], p1, p2);
                theObjectsBuffer.Add(neu);
            }
        }

        #region Eigenschaften

        public BaseObjectCollList Objects
        {
            get { return theObjects; }
            set { this.theObjects = value; }
        }

        public BaseObjectCollList ObjectsBuffer
        {
            get { return theObjectsBuffer; }
            set { this.theObjectsBuffer = value; }
        }

        public List<PlanePN> Planes
        {
            get { return thePlanes; }
            set { this.thePlanes = value; }
        }

        public Vector3List RefPoints
        {
            get { return theRefPoints; }
            set { this.theRefPoints = value; }
        }

        public bool AddCut
        {
            get { return addCut; }
            set { this.addCut = value; }
        }

        public double Distance
        {
            get { return distance; }
            set { this.distance = value; }
        }

        public eBeamCutType SubType
        {
            // The subtype is stored as an int in the base class and only cast back here; it is the
            // eBeamCutType given in the constructor.
            get { return (eBeamCutType)base.subType; }
        }

        #endregion

        public override object Clone()
        {
            return new BeamTrimCutProperties(this);
        }
    }
}
