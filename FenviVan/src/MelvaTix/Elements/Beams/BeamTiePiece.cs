using Brivelin.CyCore;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using System;
using System.Runtime.Serialization;

namespace FenviVan.MelvaTix.Elements.Beams
{
    [Serializable]
    public  class BeamTiePiece : BaseNcBeam
    {
        public BeamTiePiece(Document doc, BaseNcBeamProperties properties)
            : base(doc, properties, true)
        {
            // Builds the solids right away; the copy and deserialization constructors do not, so
            // those instances keep whatever geometry the base class gives them.
            this.ConstructSolidGeometry();
        }

        public BeamTiePiece(BeamTiePiece src) : base(src)
        {
        }

        public BeamTiePiece(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override object Clone()
        {
            BeamTiePiece newObject = new BeamTiePiece(this);
            // A clone gets a fresh Guid so it can live in the document next to its source, while
            // CloneUndo below keeps the original Guid.
            newObject.objectGuid = Guid.NewGuid();
            return newObject;
        }

        /// <summary>
        /// Erzeugt für den Redo/Undo bei Änderungen am Objekt eine gelöschte Kopie des Objektes.
        /// </summary>
        /// <returns>Gelöschte Kopie des Objektes.</returns>
        public override object CloneUndo()
        {
            // The Guid is not renewed here, so the undo copy stays tied to the same object
            // identity.
            return new BeamTiePiece(this);
        }


        /// <summary>
        /// Gibt den Namen des Elementtyps zurück.
        /// </summary>
        /// <param name="nameCase">Gewünschte Schreibweise des Namens.</param>
        /// <returns> Liefert den Elementtypnamen.</returns>
        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                // PLURAL
                case TypeNameCase.PLURAL:
                    return ResourceHelper.GetString("strBeamTiePieces");
                // SINGULAR
                case TypeNameCase.SINGULAR:
                // Any case other than PLURAL, including values added to the enum later, falls back
                // to the singular name.
                default:
                    return ResourceHelper.GetString("strBeamTiePiece");
            }
        }

        /// <summary>
        ///     Gibt den Zeichnungstyp des Balkens zurück.
        /// </summary>
        public override eBeamDrawingType BeamDrawingType
        {
            get { return eBeamDrawingType.eBeamTiePiece; }
        }

        /// <summary>
        ///     Gibt die Höhe des Balkens zurück.
        /// </summary>
        /// <value>The height.</value>
        public override double CrossSectionHeight
        {
            get { return BeamProperties.Height; }
        }

        /// <summary>
        ///     Gibt die Breite des Balkens zurück.
        /// </summary>
        /// <value>The width.</value>
        public override double CrossSectionWidth
        {
            get { return BeamProperties.Width; }
        }

        /// <summary>
        ///     Gibt das Beam Textur Transform Wert zurück.
        /// </summary>
        public override Transform3D TextureTransform
        {
            get { return BeamProperties.TextureTransform; }
        }
    }
}
