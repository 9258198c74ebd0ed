using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Util = Brivelin.PrilaZo.Serialization.Util;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Representiert ein geometrisches Objekt im Interface der Anwendungen,
	/// das noch keinen CAD-Typ (z.B. Person) zugeordnet ist.
	/// </summary>
	/// <remarks>
	/// Hierbei handelt es sich um ein geometrisches Objekt, ohne jedoch 
	/// Know-How einer eigentlichen Anwendung, die es repräsentiert.
	/// </remarks>
	[Serializable, ClassVersion(2)]
	public abstract class BVisuObject : BaseObject
	{
		/// <summary>
		/// Der Dateiname des Visualisierungsobjekts.
		/// </summary>
		protected string fileName;

		/// <summary>
		/// Das 3D-Visualisierungsobjekt.
		/// </summary>
		/// <remarks>
		/// Das Visualisierungsobjekt repräsentiert das aktuelle Aussehen des Objekts. Das 
		/// Visualisierungsobjekt ist  abhängig vom aktuellen Zustand und muss zu den in den eigenen Daten gespeicherten 
		/// Informationen "passen". Die Objektrepräsentation im Visualisierungsobjekt bezieht sich
		/// auf das lokale Koordinatensystem.
		/// </remarks>
		protected ISceneNode visualizationObject;

		/// <summary>
		/// Die Materialien, die das Objekte bei der Visualisierung verwendet.
		/// </summary>
		/// <remarks>
		/// Dopplungen mit sonstigen Materialien von Objekten in der Szene sind 
		/// theoretisch möglich. Die Objekte werden bei der Visualisierung trotzdem korrekt
		/// verwaltet.
		/// </remarks>
		protected MaterialList visualizationMaterials;

		/// <summary>
		/// Filled from the stream when materials are serialized, and turned back into material
		/// objects in OnReconstructReferences. Outside those two steps the list of materials is the
		/// source of truth.
		/// </summary>
		private GuidCollList materialGuids;
		/// <summary>
		/// Chosen per subclass in the constructor. The north arrow and the origin pass false, so a
		/// stream from them holds no material GUIDs.
		/// </summary>
		private bool serializeMaterials;
		private bool disposed;


		protected BVisuObject(Document document, bool serializeMaterials)
			: base(document)
		{
			// The material list is created empty here, because LoadVisuObject fills it and would
			// otherwise dereference null.
			this.serializeMaterials = serializeMaterials;
			this.visualizationMaterials = new MaterialList();
			this.ObjectVersion = 2;
		}

		/// <summary>
		/// Copy constructor used for clones and undo copies. It assumes the source already has a
		/// scene node, and it throws if the source node is null.
		/// </summary>
		protected BVisuObject(BVisuObject source)
			: base(source)
		{
			// Kopiere das Visualisierungsobjekt. Das Clonen des Visualisierungsobjekts liegt in seinem eigenen
			// Interesse und es kann zurückgreifen auf vorhandene Materialien.
			visualizationObject = source.visualizationObject.Clone(true, false);
			// Materialien
			if (source.visualizationMaterials != null)
			{
				// Materials are copied as a list. The copy does not reload them from disk, so
				// clone and source can share material objects.
				visualizationMaterials = source.visualizationMaterials.Copy();
			}
			// Die Objekt-Guid
			visualizationObject.GUID = this.ObjectGuid;
			// Das Visuobjekt ist "anonym"
			visualizationObject.Selectable = true;
			// The node is locked so the scene manager will not release it.
			// DisposeVisualizationObject unlocks it before it frees it.
			visualizationObject.LockDispose = true;		// Objekt darf nicht freigegeben werden
		}

		/// <summary>
		/// Deserialization restores only the material GUIDs. The scene node and the materials are
		/// rebuilt later in OnReconstructReferences.
		/// </summary>
		protected BVisuObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Version 1 streams have no SerializeMaterials entry. The flag keeps its default of
			// false and no MaterialGuids are read.
			if (this.ObjectVersion >= 2)
			{
				// The flag is missing in some version 2 streams. In that case the code assumes
				// materials were written, which was the behaviour before the flag existed.
				try
				{
					this.serializeMaterials = (bool)info.GetValue("SerializeMaterials", typeof(bool));
				}
				catch
				{
					this.serializeMaterials = true;
				}
			}			
			if (this.serializeMaterials)
			{
				this.materialGuids = (GuidCollList)info.GetValue("MaterialGuids", typeof(GuidCollList));
			}

			// This guarantees a non-null list, because OnReconstructReferences reads Count on it
			// without a check.
			if (this.materialGuids == null)
			{
				this.materialGuids = new GuidCollList();
			}

			this.visualizationObject = null;
		}

		protected override void Dispose(bool disposing)
		{
			try 
			{
				if (!disposed)
				{
					if (disposing)
					{
						// Objekte freigeben
						if (visualizationObject != null)
						{
							// The node's internal flag is cleared before the node is released,
							// since the north arrow and the origin set it to true.
							visualizationObject.IsInternal = false;
							// Passing true also clears the material list. The loop below then
							// finds it empty whenever a node existed.
							DisposeVisualizationObject(true);
						}

						if (visualizationMaterials != null)
						{
							for (int i = 0; i < visualizationMaterials.Count; i++)
							{
								if (visualizationMaterials[i] != null)
								{
									// Materials are locked while the object owns them, so they are
									// unlocked here before the scene manager can free them.
									visualizationMaterials[i].LockDispose = false;
									SceneManager.DisposeMaterial(visualizationMaterials[i]);
									visualizationMaterials[i] = null;
								}
							}
							visualizationMaterials = null;
						}
					}
					disposed = true;
				}
			}
			finally
			{
				// The base class is always disposed, even if releasing the scene objects throws.
				base.Dispose (disposing);
			}
		}

		#region IMutable Members (Verändern eines Objekts)

		public override bool IsMutableBy(Modifications modification)
		{
			return true;
		}
		#endregion

		#region IChangeManager Members

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}
		#endregion

		#region ITransform Members

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			if (createUndoEntry)
			{
				// The undo copy is taken before the change, so it stores the old position.
				Document.DocUndoManager.AddElement(this);
			}
			if (visualizationObject != null)
			{
				// The scene node and the document transformation are moved separately and must
				// stay in step.
				visualizationObject.TransformControl.MoveBy(translation);
			}
			transformation.Move(translation);
		}
		
		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
			if (createUndoEntry)
			{
				// Es wird eine Undo-Kopie erzeugt
				Document.DocUndoManager.AddElement(this);
			}
			if (visualizationObject != null)
			{
				visualizationObject.TransformControl.Rotate(center, axis, angle);
			}
			transformation.Rotate(center, axis, angle);
		}
		
		public override void Mirror(Vector3 center,  Vector3 axis, bool createUndoEntry)
		{
		}

		public override void Mirror(Plane plane, bool createUndoEntry)
		{
		}

		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			if (createUndoEntry)
			{
				Document.DocUndoManager.AddElement(this);
			}
			if (visualizationObject != null)
			{
				// The node's transform is read, changed and written back, so the matrix is applied
				// on top of the current placement instead of replacing it.
				Transform3D trafo = visualizationObject.TransformControl.GetTransform();
				trafo.Transform(matrix);
				visualizationObject.TransformControl.SetTransform(trafo);
			}
			transformation.Transform(matrix);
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
			// Going through the getter loads the model on first use. Without a model there is
			// nothing to show.
			ISceneNode node = this.GetVisualizationObject();
			if (node == null)
			{
				return;
			}
			if (viewMan is ViewManSection)
			{
				ViewManSection vmSec = (ViewManSection)viewMan;
				// Section views cut the mesh themselves. Every other view projects the mesh
				// through the inverse of the view matrix.
				vmSec.InsertMeshObject(this as BaseObject, node, LineProperties.Default, FillProperties.Empty, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible);
			}
			else
			{
				Matrix4 matrixVCtoWC = viewMan.Transform.Inverse();
				V2DMeshObject v2DMeshObject = new V2DMeshObject(node, node.GetWorldPosition(), matrixVCtoWC, LineProperties.Default,
					V2DObjectBehaviorFlags.Snapable | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Visible, viewMan.RepresentationFlags);
				viewMan.InsertV2DObject(this, v2DMeshObject);
			}
		}
		#endregion

		#region IObject3D Members (3D-Darstellung/-visualisierung)

		/// <summary>
		/// Fügt ein das Objekt ins 3D-Ansichtsfenster ein.
		/// </summary>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			// Going through the getter loads the model on first use, so an object read from a file
			// that has no node yet still gets one.
			ISceneNode node = this.GetVisualizationObject();
			if (node != null)
			{
				node.Selected = this.objectSelected;
				node.Highlighted = this.objectHighlighted;
				viewMan.InsertVisualizationObject(this, node);
			}
		}
		#endregion

		#region IReferences Members (Verwalten von Quellen und referentiellen Ableitungen)

		/// <summary>
		/// Stellt die abgeleiteten Referenzen des Objekts wieder her.
		/// </summary>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();

			// Materialien
			this.visualizationMaterials = new MaterialList();
			if (materialGuids.Count > 0)
			{
				IMaterial visualization;

				foreach(Guid materialGuid in materialGuids)
				{
					// GUIDs are fixed up first because materials may have been given new GUIDs
					// while loading. A GUID with no matching material is skipped silently.
					Guid newGuid = Util.GetFixedUpGuid(materialGuid);
					visualization = SceneManager.FindMaterial(newGuid);
					if (visualization != null)
					{
						visualizationMaterials.Add(visualization);
					}
				}
			}
		}
		#endregion

		#region Visualisierungsobjekte
		/// <summary>
		/// Erzeugt die Repräsentation des CAD-Objektes im 3D-Ansichtsfenster (Visualisierungsobjekt).
		/// </summary>
		/// <returns>Die erzeugte Visualisierungsrepräsentation.</returns>
		/// <remarks>
		/// Diese Methode funktioniert sowohl für funktionale und unbestimmte Objekte. 
		/// Bei funktionalen steht in der Berechnung i.d.R. direkt die Erstellung des Repräsentationsnetzes, bei
		/// unbestimmten kann die Methode direkt aufgerufen werden, um die Visualisierungsdarstellung explizit zu erzeugen.
		/// <seealso cref="BBSpline.GetVisualizationObject"/>
		/// </remarks>
		public virtual ISceneNode CreateVisualizationObject()
		{
			// Only the node is released. Materials stay locked and kept, so the reload can reuse
			// them.
			this.DisposeVisualizationObject(false);
			return this.GetVisualizationObject();
		}

		/// <summary>
		/// Gibt das Visualisierungsobjekt zurück.
		/// </summary>
		/// <returns>3D-Visualisierungsobjekt oder NULL.</returns>
		public virtual ISceneNode GetVisualizationObject()
		{
			// This is a lazy load. If the file is missing or fails to load, the result stays null,
			// and every call tries again.
			if (visualizationObject == null)
			{
				LoadVisuObject();
			}
			return visualizationObject;
		}
		
		/// <summary>
		/// Gibt die von diesem Objekt erzeugte 3D-Repräsentation 
		/// wieder frei.
		/// </summary>
		/// <param name="disposeVisualizationMaterials">Soll das Visualisierungsmaterial ebenfalls freigegeben werden?</param>
		public virtual void DisposeVisualizationObject(bool disposeVisualizationMaterials)
		{
			if (visualizationObject != null)
			{
				foreach (IMaterial material in visualizationMaterials)
				{
					// Locked materials survive the release of the node when the caller wants to
					// keep them.
					material.LockDispose = !disposeVisualizationMaterials;
				}
				visualizationObject.LockDispose = false;
				SceneManager.DisposeSceneNode(visualizationObject);
				visualizationObject = null;
				if (disposeVisualizationMaterials)
				{
					visualizationMaterials.Clear();
				}
			}
		}

		/// <summary>
		/// Lädt das APP-spezifische Standard-Visualisierungsobjekt.
		/// </summary>
		protected void LoadVisuObject()
		{
			// Erzeuge den absoluten Pfad, falls notwendig
			string absoluteFileName;
			if (PathListItem.IsRelativePath(fileName))
			{
				// A relative name is resolved against the standard-part search paths.
				absoluteFileName = IOManager.IORegistry[CyFileType.StandardPart].DefaultPaths.GetAbsolutePath(fileName);
			}
			else
			{
				absoluteFileName = fileName;
			}

			// If the file does not exist, nothing is loaded and nothing is logged. The node stays
			// null.
			if(System.IO.File.Exists(absoluteFileName))
			{
				try
				{
					visualizationObject = SceneManager.LoadSceneNode(absoluteFileName);
					if (visualizationObject == null)
					{
						throw new BaseInvalidOperationException();
					}
					// A single node is wrapped in a group so that callers can always treat the
					// result as a group node.
					if (!(visualizationObject is IGroupNode))
					{
						IGroupNode groupNode = SceneManager.CreateGroupNode();
						visualizationObject.Parent = groupNode;
						visualizationObject = groupNode;
					}
					// Setze GUID
					visualizationObject.GUID = this.ObjectGuid;
					visualizationObject.Selectable = true;
					// Instaniezierung verhindern
					visualizationObject.LockDispose = true;
					// Materialien gesondert verwalten					
					visualizationMaterials.ClearAndDispose();
					visualizationObject.ExtractMaterials(visualizationMaterials);
				}
				catch(Exception ex)
				{
					// A failed load is logged only as a warning. The object then has no 3D model.
					Logging.Log(this, "LoadVisuObject", ex.ToString(), LoggingType.Warning);
					visualizationObject = null;
				}
			}
		}

		public IMaterialList VisualizationMaterials
		{
			get
			{
				// Callers get a read-only view, so only this class adds or removes materials.
				return MaterialList.ReadOnly(visualizationMaterials);
			}
		}

		public bool TransparentVisualization
		{
			get
			{
				return (this.visualizationObject != null && this.visualizationObject.Transparent);
			}
			set
			{
				if (this.visualizationObject != null)
				{
					this.visualizationObject.Transparent = value;
				}
			}
		}
		#endregion

		#region ISerializable Members
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The version is set before the base class writes it, so a saved file always says
			// version 2.
			this.ObjectVersion = 2;
			base.GetObjectData (info, context);

			info.AddValue("SerializeMaterials", this.serializeMaterials);
			if (this.serializeMaterials)
			{
				if (this.materialGuids == null)
				{
					materialGuids = new GuidCollList();
				}
				else
				{
					materialGuids.Clear();
				}

				// The GUIDs are gathered from the current materials each time the object is saved,
				// not kept from loading. If the materials were disposed and the list is null, this
				// throws.
				foreach (IMaterial mat in this.visualizationMaterials)
				{
					this.materialGuids.Add(mat.GUID);
				}
				info.AddValue("MaterialGuids", this.materialGuids);
			}
		}

		#endregion
	}
}
