/*
 * Places a north arrow model, read from a file in the application data folder, in a document. Its
 * position and rotation live in NorthArrowProperties, and both the object's transformation and the
 * model node's transform are rebuilt from them, raised by half the model's height. It can be moved
 * only while a 2D view map is active, and moves are written back into the properties so later
 * rebuilds keep them. Arrows read from data older than version 3 move into the document's foil
 * shell once the whole document has finished loading.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Serialization;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Summary description for BNorthArrow.
	/// </summary>
	[Serializable, ClassVersion(3)]
	public class BNorthArrow : BVisuObject
	{
		private const string VISU_FILENAME						= "NorthArrow.cyg";
		/// <summary>
		/// Half the model's world Z extent, set by Init and used as the Z coordinate of both
		/// transforms; it stays 0 while no model is loaded. Example: an extent of 0.4 gives 0.2.
		/// </summary>
		private double arrowBaseOffset;

		public BNorthArrow(Document doc)
			: base(doc, false)
		{
			this.ObjectVersion = 3;

			// The properties must be added before UpdateTransform, because both update methods
			// read Props and leave the transform reset when it is null.
			NorthArrowProperties objProps = new NorthArrowProperties();
			this.objectProps.Add(objProps);
		
			this.fileName = System.IO.Path.Combine(GlobalConfig.AppDataPath, VISU_FILENAME);
			// Init must run after loading and before the matrix updates, since it computes the Z
			// offset they use.
			this.LoadVisuObject();
			this.Init();

			// Set matrices
			this.UpdateTransform();
			this.UpdateVisualizationMatrix();
		}

		public BNorthArrow(BNorthArrow source)
			: base(source)
		{
		}

		/// <summary>
		/// The base deserialization sets the model to null; OnReconstructReferences loads it again.
		/// </summary>
		protected BNorthArrow(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#region IMutable Members (Verändern eines Objekts)

		/// <summary>
		/// Der Nordpfeil ist nur im Grundriss verschiebbar.
		/// </summary>
		public override bool IsMutableBy(Modifications modification)
		{
			// Bewegen geht im Grundriss
			if (FlagSet.AnyFlagsSet(modification, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ))
			{
				// Any move axis is accepted only while the active view map is a ViewMap2D; every
				// other modification returns false.
				ViewMap2D viewMap2D = Application.ActiveViewMap as ViewMap2D;
				if (viewMap2D != null)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region IChangeManager Members

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}
		#endregion

		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData (eventArgs);

			// Changed properties are turned back into the transformation and the model transform.
			this.UpdateTransform();
			this.UpdateVisualizationMatrix();
		}

		#region ITransform Members

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			base.Move (translation, createUndoEntry);

			// The base has already moved both the transformation and the model; only x and y are
			// copied back, because Z is always taken from arrowBaseOffset.
			NorthArrowProperties objProps = Props;
			if (objProps != null)
			{
				Vector3 position = transformation.ExtractTranslate();
				objProps.Position.x = position.x;
				objProps.Position.y = position.y;
			}
		}
		
		/// <summary>
		/// These empty overrides make mirroring and matrix transforms have no effect on the arrow.
		/// </summary>
		public override void Mirror(Vector3 center,  Vector3 axis, bool createUndoEntry)
		{
		}

		public override void Mirror(Plane plane, bool createUndoEntry)
		{
		}

		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
		}

		#endregion

		#region IObject2D Members (2D-Darstellung/-visualisierung)

		/// <summary>
		/// Fügt die 2D-Repräsentation(en) des Objekts in den Viewmanager ein.
		/// </summary>
		/// <param name="viewMan">Darzustellender Viewmanager.</param>
		/// <remarks>
		/// Häufig kann jeder Viewmanager die 2D-Repräsentation erzeugen.
		/// In Ausnahmefällen kann man hier die Befehle in Varianten für die einzelnen
		/// Viewmanager verzweigen,oder ganz neue Befehle implementieren.
		/// </remarks>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Only the top view gets a representation: it is selectable but, unlike the base
			// class, not snappable, and it is drawn as the exact mesh plus its contour.
			if (viewMan is ViewManTopView && visualizationObject != null)
			{
				Matrix4 matrixVCtoWC = viewMan.Transform.Inverse();
				V2DMeshObject v2DMeshObject = new V2DMeshObject(visualizationObject, visualizationObject.GetWorldPosition(), matrixVCtoWC, LineProperties.Default,
					V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable, ViewMan2D.Representation2D.MeshObjectsExact | ViewMan2D.Representation2D.MeshObjectsContour);
				viewMan.InsertV2DObject(this, v2DMeshObject);
			}
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			BNorthArrow boClone = new BNorthArrow(this);
			// Neue GUID für das geklonte Objekt erzeugen (CAD-Objekt)
			boClone.objectGuid = Guid.NewGuid ();
			return boClone;
		}
		#endregion

		#region IUndo Members

		public override object CloneUndo()
		{
			return new BNorthArrow(this);
		}
		#endregion

		#region IReferences Members (Verwalten von Quellen und referentiellen Ableitungen)

		/// <summary>
		/// Stellt die abgeleiteten Referenzen des Objekts wieder her.
		/// </summary>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences ();

			// The model and its offset are rebuilt, but only the model matrix is set, because the
			// object's transformation already came from the stored data.
			this.fileName = System.IO.Path.Combine(GlobalConfig.AppDataPath, VISU_FILENAME);
			this.LoadVisuObject();
			this.Init();
			this.UpdateVisualizationMatrix();
		}
		#endregion

		#region ISerializable Members
		
		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished ();
			// Moving the arrow needs the whole document, so it is put off until the document
			// raises its deserialized event.
			if (ObjectVersion < 3)
			{
				// Add from obsolete foil into foilshell
				Application.DocManager.DocumentDeserialized += Document_Deserialized;
			}
		}

		private void Document_Deserialized(DocumentEventArgs e)
		{
			if (ObjectVersion < 3)
			{
				// If the arrow is not yet in a foil shell, a shell is created when the document
				// has none, and the arrow moves there from its current foil. The handler then
				// unsubscribes, so the move happens once.
				BFoilShell foilShell = Foil as BFoilShell;
				if (foilShell == null)
				{
					if (e.Document.FoilShell == null)
					{
						foilShell = new BFoilShell(e.Document, new WorkingPlane(ResourceHelper.GetString("strFoilSingular")));
						e.Document.AddFoil(foilShell, true);
					}
					Foil.RemoveBaseObject(this);
					this.Document.FoilShell.AddBaseObject(this);
				}
				Application.DocManager.DocumentDeserialized -= Document_Deserialized;
			}
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strNorthArrowSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strNorthArrowPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strNorthArrowGenitive");
				default:
					return base.GetTypeName (nameCase);
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The version is stamped before the base writes it, so a saved file does not run the
			// move again on load.
			this.ObjectVersion = 3;
			base.GetObjectData (info, context);
		}
		#endregion

		#region Properties

		public NorthArrowProperties Props
		{
			get
			{
				return this.objectProps.GetTypedObject(typeof(NorthArrowProperties)) as NorthArrowProperties;
			}
		}
		#endregion

		#region Static Helper Methods

		/// <summary>
		/// Returns the first north arrow in the foil shell, then in the internal foil, or null when
		/// the document is null or holds none.
		/// </summary>
		public static BNorthArrow FindNorthArrow(Document doc)
		{
			if (doc == null)
			{
				return null;
			}

			BaseObject obj;
			
			// Search in North Arrow Foil
			if (doc.FoilShell != null)
			{
				foreach (IBaseObject baseObj in doc.FoilShell.BaseObjectList)
				{
					obj = (BaseObject) baseObj;
					if (obj is BNorthArrow)
					{
						return obj as BNorthArrow;
					}
				}
			}

			// Search internally
			if (doc.FoilInternal != null)
			{
				foreach (IBaseObject baseObj in doc.FoilInternal.BaseObjectList)
				{
					obj = (BaseObject) baseObj;
					if (obj is BNorthArrow)
					{
						return obj as BNorthArrow;
					}
				}
			}
			return null;
		}
		#endregion

		#region Helper Methods

		private void Init()
		{
			if (visualizationObject != null)
			{
				arrowBaseOffset = 0.5 * visualizationObject.GetWorldExtends().z;
				visualizationObject.IsInternal = true;
				visualizationObject.Selectable = true;
			}
		}

		private void UpdateTransform()
		{
			// Rotating before moving turns the arrow about its own origin. For example, with
			// Rotation 90 and Position (5, 3), it turns in place and then sits at (5, 3, offset).
			this.transformation.Reset();
			NorthArrowProperties objProps = Props;
			if (objProps != null)
			{
				this.transformation.RotateZ(objProps.Rotation);
				this.transformation.MoveTo(objProps.Position.x, objProps.Position.y, arrowBaseOffset);
			}
		}		
		
		private void UpdateVisualizationMatrix()
		{
			if (visualizationObject == null)
			{
				return;
			}

			visualizationObject.TransformControl.Reset();
			NorthArrowProperties objProps = Props;
			if (objProps != null)
			{
				visualizationObject.TransformControl.RotateZ(objProps.Rotation);
				visualizationObject.TransformControl.MoveTo(objProps.Position.x, objProps.Position.y, arrowBaseOffset);
			}
			else
			{
				// Without properties, the model copies the object's transformation.
				visualizationObject.TransformControl.SetTransform(transformation);
			}
		}
		#endregion
	}
}
