namespace App.Cameras
{
	using System;
	using System.IO;

	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.IO;
	using Brivelin.CyVisu.Public;
	using Brivelin.CyVisu.Geometry;
	using Brivelin.CyMath;
	using Brivelin.CyVisu.SceneGraph;
	using Brivelin.PrilaZo.Globalization;
	using Brivelin.CyMath.Collections;
	using Brivelin.CyVisu.Collections;

	/// <summary>
	/// Base class for all scene nodes.
	/// </summary>
	internal class SceneNode : ISceneNode, ICloneable
	{
		// Public events
		public virtual event EventHandler BoundsChanged;
		
		private Guid m_nameID = Guid.NewGuid();
		private SceneNodeList m_children = new SceneNodeList();
		private bool m_visible = true;
		private ISceneNode m_parent = null;
		
		private bool m_dirtyWorldTransform = true;
		private Transform3D m_worldTransform = new Transform3D();
		private Transform3D m_localTransform = new Transform3D();
		
		private bool m_dirtyWorldBounds = true;
		private IBounds m_worldBounds = null;
		
		private Transform3D m_textureTransform = new Transform3D();
		
		private ISceneNodeFactory m_factory;

		private Guid m_id = Guid.NewGuid();

		private Vector3 m_ghostOffset = new Vector3();

		private ITransformControl m_transformControl = new global::SceneGraphs.TransformControl();

		private DropMode m_dropMode;
		private bool m_snapSource = false;
		private bool m_snapTarget = false;
		private bool m_hasGhostHelper = false;
		
		/// <summary>
		/// Semantically constructs a new concrete object from this one.
		/// </summary>
		public virtual object Clone()
		{
			return Clone(false, false);
		}
		
		/// <summary>
		/// The local name of this object.
		/// </summary>
		public virtual string Name
		{
			get{ return Dictionary.GetEntry(m_nameID); }
			set{ Dictionary.SetEntry(m_nameID, value); }
		}
		
		/// <summary>
		/// The dictionary GUID of the node name.
		/// </summary>
		public virtual Guid NameGUID
		{
			get { return m_nameID; }
			set { m_nameID = value; }
		}
		
		/// <summary>
		/// The parent of this node or null if no parent.
		/// </summary>
		public virtual ISceneNode Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				// The Parent setter and AddChild/RemoveChild call each other. This early return is
				// what ends that loop once both sides agree.
				if(value == m_parent) {
					return;
				}
				
				if(this == (object)value) {
					throw new BaseArgumentException("ISceneNode: Self assignment is not allowed!!!");
				}

				// Attaching a previously parentless node tells every scene graph and renderer that
				// the object has moved into a hierarchy.
				if(m_parent == null && value != null) {
					foreach(ISceneGraph graph in SceneManager.SceneGraphs) {
						graph.ObjectReparented(this);
					}
					foreach(IRenderer it in SceneManager.Renderers) {
						it.ObjectTransformed(null);
					}
				}
				
				// m_parent is cleared before RemoveChild runs. RemoveChild then sets Parent =
				// null, which hits the early return above instead of recursing back into the old
				// parent.
				if(m_parent != null) {
					ISceneNode parent = m_parent;
					m_parent = null;
										
					parent.RemoveChild(this);
				}
				
				// m_parent is set before AddChild so that AddChild's own node.Parent = this
				// returns at once. AddChild's FindChild check also keeps the node from being added
				// twice.
				m_parent = value;
				InvalidateTransform(true);
				
				if(m_parent != null) {
					m_parent.AddChild(this);
				}
			}
		}
		
		/// <summary>
		/// Root scene node of the hierarchie this object belongs to.
		/// </summary>
		public virtual ISceneNode Root
		{
			get
			{
				// The walk goes up through the parents, so the cost grows with the tree depth. A
				// node with no parent is its own root.
				if(m_parent == null) {
					return this;
				}
				
				return m_parent.Root;
			}
		}
		
		/// <summary>
		/// Number of children belonging to this object.
		/// </summary>
		public virtual int ChildCount
		{
			get { return m_children.Count; }
		}
		
		private bool m_internal = false;
		/// <summary>
		/// Internally created objects will not being rendered
		/// and being ignored for bounding boxes, ...
		/// </summary>
		public virtual bool IsInternal
		{
			get 
			{
				// Being internal is inherited: a node counts as internal if any ancestor is.
				return (m_internal || (m_parent != null && m_parent.IsInternal));
			}
			
			set
			{
				m_internal = value;
			}
		}
		
		/// <summary>
		/// Checks if this object is part of the scene.
		/// </summary>
		public virtual bool Visible
		{
			get
			{
				// A node is visible only if all of its ancestors are visible too. The setter
				// changes only this node's own flag.
				if(m_parent != null && !m_parent.Visible) {
					return false;
				}
				
				return m_visible;
			}
			
			set
			{
				if(m_visible != value)
				{
					m_visible = value;
					// Renderers are told only when the flag actually changes, which avoids
					// redundant redraws.
					foreach(IRenderer it in SceneManager.Renderers) {
						it.ObjectTransformed(null);
					}
				}
			}
		}
		
		/// <summary>
		/// Transformation for translation and rotation of this node.
		/// </summary>
		public virtual Transform3D LocalTransform
		{
			get { return m_localTransform; }
		}
		
		/// <summary>
		/// Texture transformation.
		/// </summary>
		public virtual Transform3D TextureTransform
		{
			get { return m_textureTransform; }
		}
		
		/// <summary>
		/// Transformation in world space.
		/// </summary>
		public virtual Transform3D WorldTransform
		{
			get
			{
				// The world transform is computed lazily. It stays cached until
				// InvalidateTransform marks it dirty.
				if(m_dirtyWorldTransform) {
					CalculateWorldTransform();
				}
				return m_worldTransform;
			}
		}

		public virtual ITransformControl TransformControl
		{
			get { return m_transformControl; }
		}
		
		/// <summary>
		/// Boundingbox in object space.
		/// </summary>
		public virtual IBounds LocalBounds
		{
			get { return null; }
		}
		
		/// <summary>
		/// Boundingbox in world space. (will update local an world bounds when nessesary!)
		/// </summary>
		public virtual IBounds WorldBounds
		{
			get
			{
				// The transform is refreshed first because CalculateWorldBounds reads
				// m_worldTransform directly, without going through the property.
				if (m_dirtyWorldTransform) {
					CalculateWorldTransform();
				}
				if(m_dirtyWorldBounds) {
					CalculateWorldBounds();
				}
				return m_worldBounds;
			}
		}
		
		/// <summary>
		/// Has this node a display list?
		/// </summary>
		public virtual bool Drawable
		{
			get	{ return false; }
		}
		
		/// <summary>
		/// Factory that created this node.
		/// </summary>
		public virtual ISceneNodeFactory Factory
		{
			get { return m_factory; }
		}
		
		/// <summary>
		/// List of display lists if drawable.
		/// </summary>
		public virtual IDisplayList DisplayList
		{
			get { return null; }
		}
		
		private bool m_selected = false;
		/// <summary>
		/// Is this node selected?
		/// </summary>
		public virtual bool Selected
		{
			get { return m_selected; }
			set
			{
				// Selection is refused while Selectable is false. A later change to Selectable
				// does not clear a selection that already exists.
				m_selected = value && Selectable;
			}
		}

		/// <summary>
		/// Is this object transparent? (Used for sorting in 3d renderers!)
		/// </summary>
		protected bool m_transparent = false;
		public virtual bool Transparent
		{
			get { return m_transparent; }
			set { m_transparent = value; }
		}

		/// <summary>
		/// Is this node highlighted?
		/// </summary>
		protected bool m_highlighted = false;
		public virtual bool Highlighted
		{
			get { return m_highlighted; }
			set { m_highlighted = value; }
		}

		/// <summary>
		/// Is this node customized (modified)?
		/// </summary>
		protected bool m_customized = false;
		public virtual bool Customized
		{
			get { return m_customized; }
			set { m_customized = value; }
		}


		protected bool m_selectable = true;
		/// <summary>
		/// Can this node be selected?
		/// </summary>
		public virtual bool Selectable
		{
			get { return m_selectable; }
			set { m_selectable = value; }
		}
		
		protected bool m_moveable = false;
		/// <summary>
		/// Can this node be moved?
		/// </summary>
		public virtual bool Moveable
		{
			get { return m_moveable; }
			set { m_moveable = value; }
		}
		
		/// <summary>
		/// Material defining the INTERNAL openGL renderer. NEVER EVER USE THIS HACK!
		/// </summary>
		public virtual IMaterial Material
		{
			get { return null; }
			set {}
		}
		
		private double m_defaultZ = 0.0;
		/// <summary>
		/// Canonical Z-position for new 2d objects (if set to infinity no z extention will be used).
		/// </summary>
		public virtual double DefaultZ
		{
			get { return m_defaultZ; }
			set { m_defaultZ = value; }
		}
		
		/// <summary>
		/// Controlling of newly dropped documents.
		/// </summary>
		public virtual DropMode DropMode
		{
			get { return m_dropMode; }
			set { m_dropMode = value; }
		}
		
		/// <summary>
		/// GUID of this node.
		/// </summary>
		public virtual Guid GUID
		{
			get { return m_id; }
			set { 
				Guid oldGuid = m_id;
				m_id = value;
				
				// The manager gets the old GUID as well as the new one. GuidString's setter does
				// not raise this notification.
				SceneManager.OnSceneNodeGuidChanged(this, oldGuid, m_id);
			}
		}

		public virtual string GuidString
		{
			get { return m_id.ToString(); }
			set { m_id = new Guid(value); }
		}
		
		private Vector3List m_snapPts = null;
		/// <summary>
		/// Controlling wether this node has snap points.
		/// </summary>
		public virtual bool HasSnapPoints
		{
			get { return (m_snapPts != null && m_snapPts.Count > 0); }
		}
		
		/// <summary>
		/// Snap points of this node.
		/// </summary>
		public virtual IVector3List SnapPoints
		{
			get 
			{ 
				if(m_snapPts == null) {
					m_snapPts = new Vector3List();
				}
				
				return m_snapPts; 
			}
		}
		
		/// <summary>
		/// Controlling wether this node should be used a snapping source.
		/// </summary>
		public virtual bool SnapSource
		{
			get { return m_snapSource; }
			set { m_snapSource = value; }
		}
		
		/// <summary>
		/// Controlling wether this node should be recognized as snapping target.
		/// </summary>
		public virtual bool SnapTarget
		{
			get { return m_snapTarget; }
			set { m_snapTarget = value; }
		}
		
		/// <summary>
		/// Controlling wether this node should be drawn in ghost mode.
		/// </summary>
		public virtual bool HasGhost
		{
			set { m_hasGhostHelper = value; }
			get 
			{
				// Ghost mode is inherited from any ghosted ancestor, and so is that ancestor's
				// offset.
				if(m_parent != null && m_parent.HasGhost) {
					return true;
				}
				
				return m_hasGhostHelper; 
			}
		}
		
		public virtual Vector3 GhostOffset
		{
			get
			{
				if(m_parent != null && m_parent.HasGhost) {
					return m_parent.GhostOffset;
				}
				
				return m_ghostOffset; 
			}

			set 
			{ 
				// Values are copied into the field, so the caller's vector is never held as a
				// reference.
				m_ghostOffset.CopyValuesFrom(value);
			}
		}
		
		/// <summary>
		/// Is this node selected...also true if parent is selected?
		/// </summary>
		public virtual bool IsSelected
		{
			get
			{
				return m_selected || (m_parent != null && m_parent.IsSelected);
			}
		}

		/// <summary>
		/// Is this node transparent...also true if parent is transparent?
		/// </summary>
		public virtual bool IsTransparent
		{
			get
			{
				return m_transparent || (m_parent != null && m_parent.IsTransparent);
			}
		}

		/// <summary>
		/// Is this node highlighted...also true if parent is highlighted?
		/// </summary>
		public virtual bool IsHighlighted
		{
			get
			{
				return m_highlighted || (m_parent != null && m_parent.IsHighlighted);
			}
		}

		/// <summary>
		/// Is this node customized...also true if parent is customized?
		/// </summary>
		public virtual bool IsCustomized
		{
			get
			{
				return m_customized || (m_parent != null && m_parent.IsCustomized);
			}
		}
		
		private FileChunkList m_nonvisualChunks = null;
		/// <summary>
		/// Non visual file chunks that must be saved.
		/// </summary>
		public virtual IFileChunkList NonVisualChunks
		{
			get 
			{
				if(m_nonvisualChunks == null) {
					m_nonvisualChunks = new FileChunkList();
				}
				
				return m_nonvisualChunks; 
			}
		}
		
		/// <summary>
		/// Is this node a light source or has a light source as childnode?
		/// </summary>
		public virtual bool HasLightSource
		{
			get
			{
				if(this is ILightNode) {
					return true;
				}
				
				for(int i = 0; i < m_children.Count; i++) {
					if(m_children[i] != null && m_children[i].HasLightSource) {
						return true;
					}
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// A helper data object for external use.
		/// </summary>
		private object m_tag = null;
		public virtual object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}
		
		/// <summary>
		/// Do we allow renderers to dispose our attributes like display lists
		/// and textures if we do not need them anymore?
		/// </summary>
		private bool m_disposeLock = false;
		public virtual bool LockDispose
		{
			// Any ancestor's lock also locks this node.
			get { return m_disposeLock || (m_parent != null && m_parent.LockDispose); }
			set { m_disposeLock = value; }
		}
		
		/// <summary>
		/// The index of 3d rendering material (SolidIndex) to use.
		/// </summary>
		private int m_solidIndex = -1;
		public virtual int SolidMaterialIndex
		{
			get { return m_solidIndex; }
			set { m_solidIndex = value; }
		}

		/// <summary>
		/// Controlling wether this node has measures.
		/// </summary>
		public virtual bool HasMeasures
		{
			get { return (m_measures != null && m_measures.Count > 0); }
		}
		
		private Measurement3DList m_measures = null;
		/// <summary>
		/// Measures of this node.
		/// </summary>
		public virtual IMeasurement3DList Measures
		{
			get 
			{ 
				if(m_measures == null) {
					m_measures = new Measurement3DList();
				}
				
				return m_measures; 
			}
		}

		/// <summary>
		/// Controlling wether this node has colored 3d lines.
		/// </summary>
		public virtual bool HasLines3D
		{
			get { return (m_lines3D != null && m_lines3D.Count > 0); }
		}
		
		private ColoredLine3List m_lines3D = null;
		/// <summary>
		/// Colored 3d lines of this node.
		/// </summary>
		public virtual IColoredLine3List Lines3D
		{
			get 
			{ 
				if(m_lines3D == null) {
					m_lines3D = new ColoredLine3List();
				}
				
				return m_lines3D; 
			}
		}

		/// <summary>
		/// Semantically constructs a new concrete object from this one.
		/// </summary>
		/// <param name="cloneMaterials">Should the materials be cloned, too?</param>
		/// <param name="cloneTextures">Should the textures be cloned, too?</param>
		public virtual ISceneNode Clone(bool cloneMaterials, bool cloneTextures)
		{
			// The clone is made by the factory name, so it has the same concrete type as this
			// node, and CopyFrom then fills in its data.
			ISceneNode newNode = SceneManager.CreateSceneNode(Factory.Name);
			newNode.CopyFrom(this, cloneMaterials, cloneTextures);
			
			return newNode;
		}
		
		/// <summary>
		/// Semantically constructs this object from the passed one.
		/// </summary>
		/// <param name="sourceNode">Object to copy all data from.</param>
		public virtual void CopyFrom(ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures)
		{
			if(sourceNode == null) {
				throw new BaseArgumentNullException("sourceNode");
			}
			
			Name = sourceNode.Name;
			
			// The new node starts out detached. The source's parent belongs to the source, and
			// linking to it here would skip the AddChild bookkeeping.
			m_parent = null; // Do not use the reference from the passed node as its for the node we copy from do not copy that
			
			int i;
			ISceneNode n;
			
			// first clear current childlist...these nodes need to be disposed...
			for(i = 0; i < m_children.Count; i++) {
				n = m_children[i];
				m_children[i] = null;
				
				// remove it hard and dispose everything...it cannot be referenced anymore :)
				SceneManager.DisposeSceneNode(n);
			}
			m_children.Clear();
				
			// copy all child hierarchie...
			for(i = 0; i < sourceNode.ChildCount; i++)
			{
				n = sourceNode.GetChild(i);
				if(n != null) {
					// Each clone attaches itself through the Parent setter, which calls AddChild.
					// That marks the bounds dirty and keeps both sides of the link consistent.
					n = n.Clone(cloneMaterials, cloneTextures);
					n.Parent = this;
				}
			}
			
			m_visible = sourceNode.Visible;

			m_dirtyWorldTransform = true;
			m_dirtyWorldBounds = true;
			m_worldBounds = null;
			
			m_localTransform.CopyValuesFrom(sourceNode.LocalTransform);
			m_textureTransform.CopyValuesFrom(sourceNode.TextureTransform);
			
			// IsInternal is read, so a flag inherited from the source's parent becomes this copy's
			// own flag.
			m_internal = sourceNode.IsInternal;
			m_selected = sourceNode.Selected;
			
			m_moveable = sourceNode.Moveable;
			m_selectable = sourceNode.Selectable;
			
			m_defaultZ = sourceNode.DefaultZ;
			
			if(m_snapPts != null) {
				m_snapPts.Clear();
			}
			foreach(Vector3 v in sourceNode.SnapPoints) {
				if(m_snapPts == null) {
					m_snapPts = new Vector3List();
				}
				m_snapPts.Add((Vector3) v.Clone());
			}
			
			m_snapSource = sourceNode.SnapSource;
			m_snapTarget = sourceNode.SnapTarget;
			m_hasGhostHelper = sourceNode.HasGhost;
			// The offset is cloned rather than shared, so a later CopyValuesFrom on this node does
			// not change the source.
			m_ghostOffset = (Vector3) sourceNode.GhostOffset.Clone();
						
			FileChunkList chunks = sourceNode.NonVisualChunks as FileChunkList;
			if(chunks != null) {
				m_nonvisualChunks = chunks.Copy();
			} else {
				m_nonvisualChunks = null;
			}
		}
		
		/// <summary>
		/// Semantically copies this object to the passed one.
		/// </summary>
		/// <param name="targetNode">Target object.</param>
		public virtual void CopyTo(ISceneNode targetNode, bool cloneMaterials, bool cloneTextures)
		{
			if(targetNode == null) {
				throw new BaseArgumentNullException("targetNode");
			}
			
			targetNode.CopyFrom(this, cloneMaterials, cloneTextures);
		}
		
		/// <summary>
		/// Returns the children of this node with the specified index.
		/// If the index value is out of range a BaseArgumentOutOfRangeException will be thrown! 
		/// </summary>
		/// <param name="index">Relative index of the children to return.</param>
		/// <returns>The child object at the specified index position</returns>
		public virtual ISceneNode GetChild(int index)
		{
			if(index < 0 || index >= m_children.Count) {
				throw new BaseArgumentOutOfRangeException("index");
			}
		
			return m_children[index];
		}
		
		/// <summary>
		/// Adds a scene node to this node's child list...if not already added.
		/// </summary>
		/// <param name="node">Node for being added as a new child</param>
		/// <returns>The index position (relative id) of the new child.</returns>
		public virtual int AddChild(ISceneNode node)
		{
			if(node == null) {
				throw new BaseArgumentNullException("node");
			}
			
			// Adding a child twice is a no-op that returns the existing index.
			int ret = FindChild(node);
			if(ret >= 0) {
				return ret;
			}
			
			ret = m_children.Add(node);
			node.Parent = this;
			
			InvalidateBounds(true);
			
			return ret;
		}
		
		/// <summary>
		/// Removes a scene node to this node's child list...if it was not added this call will do nothing.
		/// </summary>
		/// <param name="node">Node for being removed.</param>
		public virtual void RemoveChild(ISceneNode node)
		{
			if(node == null) {
				throw new BaseArgumentNullException("node");
			}
			
			int ret = FindChild(node);
			if(ret < 0) {
				return;
			}
						
			m_children.RemoveAt(ret);
			// Setting Parent to null afterwards sees the parent link still set and clears it. The
			// setter's RemoveChild call then finds nothing and returns.
			node.Parent = null;
			
			InvalidateBounds(true);
		}
		
		/// <summary>
		/// Remove all childnodes.
		/// </summary>
		public virtual void RemoveChildren()
		{
			// Each entry is nulled before the child is detached, so the setter's RemoveChild
			// cannot shift the list while it is being iterated.
			for(int i = 0; i < m_children.Count; i++) {
				ISceneNode node = m_children[i];
				m_children[i] = null;
				if(node != null) {
					node.Parent = null;
					node.RemoveChildren();
				}
			}
			m_children.Clear();

			// The root is removed and then added again in every graph that contains it, so each
			// graph rebuilds its view of the changed hierarchy.
			foreach(ISceneGraph graph in SceneManager.SceneGraphs) {
				if(graph.Objects.IndexOf(this.Root) >= 0) {
					graph.RemoveObject(this.Root);
					graph.AddObject(this.Root);
				}
			}
		}

		/// <summary>
		/// Searches for a specific node within the children of this node.
		/// </summary>
		/// <param name="node">Node for being searched.</param>
		/// <returns>Index position (relative id) of the child or -1 if it could not be found.</returns>
		public virtual int FindChild(ISceneNode node)
		{
			if(node == null) {
				throw new BaseArgumentNullException("node");
			}
			
			return m_children.IndexOf(node);
		}
		
		/// <summary>
		/// Draw the node to the specified target. This will also call the drawing of the child nodes if we have any...
		/// </summary>
		/// <param name="target">IRenderer instance this node will be drawed to.</param>
		public virtual void Render(IRenderer target)
		{
			// Only this node's own flag is checked. Hidden ancestors have already stopped the
			// recursion before reaching here.
			if(!m_visible) {
				return;
			}

			if(target.CullMe(this)) {
				return;
			}
				
			Transform3D trans = LocalTransform;
			if(trans != null) {
				// Each push is matched by the pop at the end, so the renderer's transform stack is
				// balanced even when there are no children.
				target.PushTransform();
				target.SetTransform(trans);
			}
			
			// Optimization: only call the renderer if we have something to draw...
			if(this.Drawable || Selected || this.HasSnapPoints || this.HasLines3D) {
				target.RenderMe(this);
			}
			
			if(m_children.Count > 0) {
				for(int i = 0; i < m_children.Count; i++) {
					if(m_children[i] != null) {
						m_children[i].Render(target);
					}
				}
			}
		
			if(trans != null) {
				target.PopTransform();
			}
		}
		
		/// <summary>
		/// Writes the generic scene node chunk to the passed output stream.
		/// </summary>
		/// <param name="inStream">Opened output stream.</param>
		/// <returns>Size of the written data.</returns>
		public virtual int WriteChunk(Stream inStream)
		{
			// The writer is not disposed, because disposing it would close the caller's stream.
			BinaryWriter writer = new BinaryWriter(inStream);
			
			long oldPos = inStream.Position;
			try {
				Matrix4 tmp = m_textureTransform.Matrix;
				
				// The texture matrix is written as 16 doubles, which is 128 bytes. On failure the
				// stream is rewound and 0 is returned, meaning nothing was written.
				for(int i = 0; i < 16; i++) {
					writer.Write(tmp[i]);
				}
			} catch(Exception) {
				inStream.Position = oldPos;
				return 0;
			}
			
			return (int)(inStream.Position - oldPos);
		}
		
		/// <summary>
		/// Reads the generic scene node chunk from the passed input stream.
		/// </summary>
		/// <param name="inStream">Opened input stream.</param>
		/// <param name="dataLen">Data length of the chunk.</param>
		/// <returns>True if the passed data in stream is known...otherwise returns false.</returns>
		bool ISceneNode.ReadChunk(Stream inStream, int dataLen)
		{
			// An empty chunk keeps the current texture transform and still counts as known data.
			if(dataLen > 0) {
				BinaryReader reader = new BinaryReader(inStream);
				try {
					Matrix4 tmp = new Matrix4();
					
					for(int i = 0; i < 16; i++) {
						tmp[i] = reader.ReadDouble();
					}
					
					// The matrix is assigned only after all 16 values have been read, so a short
					// read leaves the old transform in place.
					m_textureTransform.Matrix = tmp;	
				} catch(Exception) {
					return false;
				}
			}
			
			return true;
		}

		
		/// <summary>
		/// Checks if the passed ray intersects the object.
		/// </summary>
		/// <param name="r">Ray in 3d world space.</param>
		/// <returns>True if intersecting...otherwise false.</returns>
		public virtual bool IntersectsRay(Ray r)
		{
			if(!Visible) {
				return false;
			}
			
			// A miss on the world bounds rejects the whole subtree, because those bounds include
			// every child.
			IBounds bounds = WorldBounds;
			if(bounds == null || !bounds.IntersectsRay(r)) {
				return false;
			}
			
			int i;
			for(i = 0; i < m_children.Count; i++) {
				if(m_children[i].IntersectsRay(r)) {
					return true;
				}
			}

			IDisplayList dl = DisplayList;
			if(dl != null) {
				// The ray is moved into object space so it can be tested against the untransformed
				// display list.
				Ray trans = r * m_worldTransform.InverseMatrix;
				if(dl.Intersects(trans)) {
					return true;
				}
			}
			
			return false;
		}
	
		/// <summary>
		/// Checks if the passed ray intersects the object.
		/// </summary>
		/// <param name="r">Ray in 3d world space.</param>
		/// <param name="pos">Intersectionposition.</param>
		/// <param name="nrm">Intersectionnormale.</param>
		/// <returns>True if intersecting...otherwise false.</returns>
		public virtual bool GetRayIntersection(Ray r, ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face)
		{
			bool intersected = false;
			face = -1;

			if(!Visible) {
				return false;
			}

			// WorldBounds refreshes the transform before the bounds, and the code below reads
			// m_worldTransform directly.
			IBounds bounds = WorldBounds;
			if(bounds == null || !bounds.IntersectsRay(r)) {
				return false;
			}

			int i;
			for(i = 0; i < m_children.Count; i++) 
			{
				// Each child gets its own copy of the ray. Its shortened length is compared with
				// r.length to keep only the nearest hit.
				Ray newRay = new Ray(r);
				ISceneNode sn = null;
				Vector3 newPos = new Vector3();
				int f = -1;
				
				if(m_children[i].GetRayIntersection(newRay, ref sn, newPos, nrm, tex, out f) && sn != null) {
					if (newRay.length <= r.length) {
						// r.length shrinks to the nearest hit so far. Later children and this
						// node's own geometry then have to be strictly closer. For example, child
						// hits at 5 and then 3 leave r.length at 3.
						r.length = newRay.length;
						node = sn;
						pos.CopyValuesFrom(newPos);
						intersected = true;
						face = f;
					}
				}
			}

			IDisplayList dl = DisplayList;
			if(dl != null) 
			{
				Ray trans = r * m_worldTransform.InverseMatrix;
				Vector3 loc = new Vector3();
				int f = -1;

				if(dl.Intersection(trans, loc, nrm, tex, out f))
				{
					// The hit point is moved back into world space, so the distance compares with
					// r.length in the same units.
					loc.Transform(m_worldTransform.Matrix);

					double nRes = loc.GetDistanceTo(r.origin);

					if(nRes < r.length)
					{
						if(pos != null) {
							pos.CopyValuesFrom(loc);
						}

						if(nrm != null) {
							nrm.TransformNormal(m_worldTransform.InverseMatrix);
						}
						
						intersected = true;
						node = this;
						face = f;

						r.length = nRes;
					}
				}
			}
			
			return intersected;
		}

		/// <summary>
		/// Get the information about the (not) sharp edges of a specific face.
		/// </summary>
		/// <param name="face"></param>
		/// <param name="aSharp"></param>
		/// <param name="bSharp"></param>
		/// <param name="cSharp"></param>
		public virtual void GetFaceBorderInfo(int face, out bool aSharp, out bool bSharp, out bool cSharp)
		{
			aSharp = bSharp = cSharp = true;
			throw new BaseNotImplementedException("This class has no geometry to test!");
		}

		/// <summary>
		/// Hard translate the geometri!
		/// Translates the 3d object using its "trans" parameter. Using this function is not recommended because
		/// it changes the data itself (in contrast to changing the transformation).
		/// </summary>
		/// <param name="trans">Translation vector for minus or plus.</param>
		public virtual void HardTranslate(Vector3 trans)
		{
			// Get our displaylists...nullpointer returns if we do not own any...
			IDisplayList dlist = DisplayList;
			if(dlist != null) 
			{
				// The local bounds are rebuilt from the moved vertices as they are written back.
				LocalBounds.Reset();
				for(int i = 0; i < dlist.VertexCount; i++)
				{
					Vertex v = dlist.Vertices.GetItem(i);
						 
					v.x += trans.x;
					v.y += trans.y;
					v.z += trans.z;

					// Vertex is copied out by value, so the changed copy has to be written back
					// with PutItem.
					dlist.Vertices.PutItem(i, ref v);
						
					LocalBounds.AddPoint(v.x, v.y, v.z);
				}
			}

			ILightNode light = this as ILightNode;
			if(light != null) {
				if(light.HasPosition) {
					light.Position.Translate(trans);
				}
			}
			
			for(int i = 0; i < m_children.Count; i++) {
				if(m_children[i] != null) {
					m_children[i].HardTranslate(trans);
				}
			}

			InvalidateBounds(true);
		}

		/// <summary>
		/// Hard transform (multiply) the geometry with the world transformation!
		/// All transformations will be resetted to identity.
		/// </summary>
		public virtual void ApplyTransformToGeometry()
		{
			IDisplayList dlist = DisplayList;
			if(dlist != null) 
			{
				LocalBounds.Reset();
				
				Transform3D trans = WorldTransform;
				Matrix4 twMat = TextureTransform.Matrix;

				for(int i = 0; i < dlist.VertexCount; i++)
				{
					Vertex v = dlist.Vertices.GetItem(i);

					// Vertices take the full world transform, and the texture matrix is baked into
					// the texcoords, before all the transforms are reset below.
					v.Transform(trans, twMat);
					
					dlist.Vertices.PutItem(i, ref v);
						
					LocalBounds.AddPoint(v.x, v.y, v.z);
				}
			}

			ILightNode light = this as ILightNode;
			if(light != null)
			{
				Transform3D worldTrans = this.WorldTransform;

				Matrix4 mat4 = worldTrans.Matrix;

				Matrix4 tMat4 = new Matrix4(mat4);
				// The translation row is zeroed, so the inverse-transpose affects only the
				// rotation and scale of the light direction. Directions must not be shifted by
				// translation.
				tMat4[3, 0] = 0.0;
				tMat4[3, 1] = 0.0;
				tMat4[3, 2] = 0.0;

				Matrix4 nMat = tMat4.Inverse().Transposed();

				if(light.HasPosition) {
					light.Position.Transform(mat4);
				}
				if(light.HasDirection) {
					light.Direction.Transform(nMat);
					// The direction is renormalized because a non-uniform scale changes its
					// length.
					light.Direction.Normalize();
				}
			}

			// Children are processed before this node's transforms are reset, so their
			// WorldTransform still includes this node's transform.
			for(int i = 0; i < m_children.Count; i++) {
				if(m_children[i] != null) {
					m_children[i].ApplyTransformToGeometry();
				}
			}

			// Every transform goes back to identity so the baked geometry is not transformed a
			// second time.
			m_transformControl.Reset();
			m_textureTransform.Reset();
			m_worldTransform.Reset();
			m_localTransform.Reset();
			
			InvalidateBounds(true);
		}
		
		/// <summary>
		/// Extracts all renderer dependend materials from scene graph.
		/// </summary>
		/// <param name="mats">List of materials.</param>
		public virtual void ExtractMaterials(IMaterialList mats)
		{
			if(DisplayList != null && DisplayList.Material != null) {
				mats.Add(DisplayList.Material);
			}
			
			for(int i = 0; i < ChildCount; ++i) {
				ISceneNode n = GetChild(i);
				if(n != null) {
					n.ExtractMaterials(mats);
				}
			}
		}
		
		/// <summary>
		/// Reassigns a set of materials for all objects in a scene graph using a passed material
		/// list. The passed material list collects all unqiue materials in a depth first search
		/// order. 
		/// </summary>
		/// <param name="mats">Material list containing all used materials.</param>
		/// <param name="curID">Current material id to assign.</param>
		public virtual void ReassignMaterials(IMaterialList mats, ref int curID)
		{
			if(DisplayList != null && DisplayList.Material != null) {
				// Materials are consumed in the same depth-first order in which ExtractMaterials
				// and CountMaterials visit them. curID advances by one for each node that has a
				// material.
				DisplayList.Material = mats[curID++];
			}
			
			for(int i = 0; i < ChildCount; ++i) {
				ISceneNode n = GetChild(i);
				if(n != null) {
					n.ReassignMaterials(mats, ref curID);
				}
			}
		}
		
		/// <summary>
		/// Reassigns a set of materials for all objects in a scene graph using a passed material
		/// list. The passed material list collects all unqiue materials in a depth first search
		/// order. 
		/// </summary>
		/// <param name="mats">Material list containing all used materials.</param>
		public virtual void ReassignMaterials(IMaterialList mats)
		{
			// The list must hold at least one entry for every material in the subtree. Otherwise
			// the method leaves everything unchanged.
			if(mats == null || mats.Count < CountMaterials()) {
				// To little materials in list...exit
				return;
			}
			
			int cur = 0;
			ReassignMaterials(mats, ref cur);
		}

		/// <summary>
		/// Counts all used materials within the scene graph.
		/// </summary>
		/// <returns>Number of used materials.</returns>
		public virtual int CountMaterials()
		{
			int count = 0;
			
			if(DisplayList != null && DisplayList.Material != null) {
				count++;
			}
			
			for(int i = 0; i < ChildCount; ++i) {
				ISceneNode n = GetChild(i);
				if(n != null) {
					count += n.CountMaterials();
				}
			}
			
			return count;
		}

		/// <summary>
		/// Doubled materials will be used only once to decrease memory usage.
		/// </summary>
		public virtual void WeldMaterials()
		{
			WeldMaterials(false);
		}
		
		/// <summary>
		/// Doubled materials will be used only once to decrease memory usage.
		/// </summary>
		/// <param name="ignoreName">Should we include the assigned name in the comparison?</param>
		public virtual void WeldMaterials(bool ignoreName)
		{
			MaterialList pre = new MaterialList();
			SceneNodeList dls = new SceneNodeList();

			// pre and dls are filled together, so pre[k] is the material of dls[k]. The same
			// material can appear more than once.
			CollectMaterials(this, pre, dls);
			
			MaterialList post = new MaterialList(pre.Count);
			int i;
			for(i = 0; i < pre.Count; i++) {
				post.Add(null);
			}
			
			MaterialList unique = new MaterialList();
			
			for(i = 0; i < pre.Count; i++)
			{
				IMaterial curMat = pre[i];
				IMaterial unMat = null;
				
				// A material that is already in the unique list maps to itself. Otherwise the
				// first equal unique material is used, and if none is found the material becomes
				// unique itself.
				if(unique.IndexOf(curMat) >= 0) {
					unMat = curMat;
				} else {
					foreach(IMaterial mat in unique) {
						if(curMat.IsEqualTo(mat, ignoreName)) {
							unMat = mat;
							break;
						}
					}
					
					if(unMat == null) {
						unique.Add(curMat);
						unMat = curMat;
					}
				}
				
				// post[i] is the shared replacement for pre[i]. For example, with pre = {A, B, A'}
				// where A' equals A, post becomes {A, B, A}.
				post[i] = unMat;
			}
			
			foreach(ISceneNode dl in dls) {
				int x = pre.IndexOf(dl.Material);
				if(x >= 0) {
					dl.Material = post[x];
				}
			}
			
			// Free old materials...
			foreach(IMaterial curMat in pre) {
				// Materials that were replaced by an equal one lose one reference. A material
				// listed several times in pre is checked once per listing.
				if(unique.IndexOf(curMat) < 0) {
					curMat.ReferenceCount--;
				}
			}
		}
		
		/// <summary>
		/// Doubled display lists (if using the same material!) will be 
		/// merged into one to decrease overall file size of the exported file.
		/// </summary>
		public virtual void WeldGeometry()
		{
			SceneNodeList preNodes = new SceneNodeList();
			// The tree is flattened. The root is taken out of the list, and its child list is
			// cleared before the nodes are rebuilt under it.
			CollectNodes(this, preNodes);
			
			preNodes.Remove(this);
			m_children.Clear();
			
			SceneNodeList postNodes = new SceneNodeList();
			
			foreach(ISceneNode curNode in preNodes) {
				curNode.Parent = null;
				// Group nodes are dropped, because their geometry children have already been
				// flattened into preNodes.
				if((curNode as IGroupNode) != null) {
					postNodes.Add(curNode);
					continue;
				} else if(curNode.Material == null) {
					curNode.Parent = this;
					continue;
				}
				
				bool found = false;
				int i;
				for(i = 0; i < m_children.Count; i++) {
					// A node with the same material as an existing child has its display list
					// merged into that child, and the node itself is disposed at the end.
					if(m_children[i].Material == curNode.Material && (m_children[i] as IGeometryNode) != null && curNode.DisplayList != null) {
						(m_children[i] as IGeometryNode).AddDisplayList(curNode.DisplayList);
						found = true;
						postNodes.Add(curNode);
						break;
					}
				}

				if(!found) {
					curNode.Parent = this;
				}
			}
			
			foreach(ISceneNode n in postNodes) {
				SceneManager.DisposeSceneNode(n);
			}
		}

		/// <summary>
		/// Revert the faces. The usual result is inner out...
		/// </summary>
		public virtual void RevertFaces()
		{
			RevertFaces(false);
		}
		
		/// <summary>
		/// Revert the faces. The usual result is inner out...
		/// </summary>
		/// <param name="revertNormals">Should we revert the normals too?</param>
		public virtual void RevertFaces(bool revertNormals)
		{
			IDisplayList dlist = DisplayList;
			if(dlist != null) {
				// Fases are a,b,c...revert them to c,b,a!
				for(int i = 0; i < dlist.FaceCount*3; i+=3) {
					int a = dlist.Faces[i+0];
					int b = dlist.Faces[i+1];
					int c = dlist.Faces[i+2];
				
					dlist.Faces[i+0] = c;
					dlist.Faces[i+1] = b;
					dlist.Faces[i+2] = a;
				}
				
				if(revertNormals) {
					// Invert the facenormales too! This could be wrong because we often mirror inside...
					for(int i = 0; i < dlist.FaceCount*3; i++) {
						dlist.FaceNormals[i] = -dlist.FaceNormals[i];
					}
					
					// Vertex normales of course too...
					VertexArray v = dlist.Vertices;
					
					for(int i = 0; i < v.Count; i++) {
						Vertex vx = v.GetItem(i);
						
						vx.nx = -vx.nx;
						vx.ny = -vx.ny;
						vx.nz = -vx.nz;
						
						v.PutItem(i, ref vx);
					}
					
				}
			}
			
			for(int i = 0; i < ChildCount; ++i) {
				ISceneNode n = GetChild(i);
				if(n != null) {
					n.RevertFaces(revertNormals);
				}
			}
		}

		/// <summary>
		/// Extract all snap points of this object and its children (while snapping!).
		/// </summary>
		/// <param name="points">Data structure for holding the snap points.</param>
		/// <param name="transformed">Should we transform every snap point?</param>
		public virtual void ExtractSnapPoints(IVector3List points, bool transformed)
		{
			if(HasSnapPoints)
			{
				Matrix4 curMat = WorldTransform.Matrix;
				
				foreach(Vector3 it in SnapPoints)
				{
					// Untransformed points are added as the same objects, not as copies.
					points.Add(transformed ? it.Transformed(curMat) : it);
				}
			}
			
			for(int i = 0; i < ChildCount; ++i) {
				ISceneNode n = GetChild(i);
				if(n != null) {
					n.ExtractSnapPoints(points, transformed);
				}
			}
		}

		/// <summary>
		/// Recalculates the normales to be smooth.
		/// </summary>
		public virtual void RecalcNormals()
		{
			IDisplayList dlist = DisplayList;
			if(dlist != null) {
				VertexArray vv = new VertexArray();
			
				// Generate all unqiue positions
				for(int i = 0; i < dlist.VertexCount; i++)
				{
					Vertex v = dlist.Vertices.GetItem(i);
					
					// Normals are reset so the face normals below can be summed from zero.
					// Texcoords are reset as well and restored at the end.
					v.nx = 0;
					v.ny = 0;
					v.nz = 0;
					
					v.u = 0;
					v.v = 0;
				
					vv.Add(ref v);
				}
				
				// Get unique positions...and sort it for performance!
				vv.Sort();
				vv.UniqueSorted();
				
				int[] face = new int[3];
				face[0] = face[1] = face[2] = 0;

				Vector3 pos = new Vector3();
				Vector3 nrm = new Vector3();

				// Add all facenormales to vertex points!
				for(int i = 0; i < dlist.FaceCount; i++) {
					dlist.GetFace(i, ref face[0], ref face[1], ref face[2]);
					dlist.GetFaceNormal(i, nrm);
					
					for(int j = 0; j < 3; j++) {
						dlist.GetVertex(face[j], pos);
					
						int nv = vv.NearestVertex(pos);

						if(nv >= 0) {
							Vertex vx = vv.GetItem(nv);
						
							vx.nx += nrm.x;
							vx.ny += nrm.y;
							vx.nz += nrm.z;
						
							vv.PutItem(nv, ref vx);
						}
					}
				}
				
				// Normalize normales and set texturing coordinates...
				for(int i = 0; i < vv.Count; i++) {
					Vertex v = vv.GetItem(i);
					
					double dl = Math.Sqrt(v.nx*v.nx + v.ny*v.ny + v.nz*v.nz);
				
					// A zero sum, for example from opposite faces cancelling out, is left
					// unnormalized to avoid dividing by zero.
					if(dl > double.Epsilon) {
						v.nx /= dl;
						v.ny /= dl;
						v.nz /= dl;
					}
					
					vv.PutItem(i, ref v);
				}

				Vector2 tex = new Vector2();

				// Map the texcoords to the initial position...
				for(int i = 0; i < dlist.FaceCount; i++) {
					dlist.GetFace(i, ref face[0], ref face[1], ref face[2]);
				
					for(int j = 0; j < 3; j++) {
						dlist.GetVertex(face[j], pos);
					
						int nv = vv.NearestVertex(pos);
					
						if(nv >= 0) {
							Vertex v = vv.GetItem(nv);
										
							dlist.GetTexcoord(face[j], tex);
							
							v.u = tex.x;
							v.v = tex.y;
						
							// The averaged vertex gets back each corner's own texcoord and is
							// written to the corner's original index. The smoothed normal replaces
							// the old one.
							dlist.Vertices.PutItem(face[j], ref v);
						}
					}
				}
			}
			
			for(int i = 0; i < ChildCount; ++i) {
				ISceneNode n = GetChild(i);
				if(n != null) {
					n.RecalcNormals();
				}
			}
		}
		
		/// <summary>
		/// Recalculate the texturecoordinates...using the mode!
		/// </summary>
		/// <param name="mode"></param>
		public virtual void RecalcTexcoords(TextureMode mode)
		{
			IDisplayList dlist = DisplayList;
			if(dlist != null) 
			{
				VertexArray vv = dlist.Vertices;

				// Calculate TextureCoordinates...
				if(mode == TextureMode.Plane) {
					for(int i = 0; i < vv.Count; i++)
					{
						Vertex v = vv.GetItem(i);

						// The dominant axis of the normal picks the projection plane. The sign
						// flip mirrors the mapping on the negative side, so textures are not
						// reversed there.
						if(System.Math.Abs(v.nx) > System.Math.Abs(v.ny) && System.Math.Abs(v.nx) > System.Math.Abs(v.nz)) {							
							v.u = (v.x < 0.0) ? -v.y : v.y;
							v.v = v.z;
						} else if(System.Math.Abs(v.ny) > System.Math.Abs(v.nz)) {
							v.u = (v.y < 0.0) ? -v.x : v.x;
							v.v = v.z;
						} else {
							v.u = (v.z < 0.0) ? -v.x : v.x;
							v.v = (v.z < 0.0) ? -v.y : v.y;
						}
						
						vv.PutItem(i, ref v);
					}
				} else if(mode == TextureMode.Cylinder) {
					Vector3 cc = LocalBounds.SphereCenter;
					Vector3 cur = new Vector3();
					
					for(int i = 0; i < vv.Count; i++) {
						Vertex v = vv.GetItem(i);
						
						cur.x = v.x - cc.x;
						cur.y = v.y - cc.y;
						cur.z = v.z - cc.z;
						cur.Normalize();
						
						// Asin of a unit component lies in [-π/2, π/2], so dividing by π and
						// adding 0.5 maps it to [0, 1]. For example, cur.x = 1 gives u = 1, and
						// cur.x = 0 gives u = 0.5.
						v.u = System.Math.Asin(cur.x) / Math.PI + 0.5;
						v.v = v.z;
						
						vv.PutItem(i, ref v);
					}
				} else if(mode == TextureMode.Sphere) {
					Vector3 cc = LocalBounds.SphereCenter;
					Vector3 cur = new Vector3();
					
					for(int i = 0; i < vv.Count; i++) {
						Vertex v = vv.GetItem(i);
						
						cur.x = v.x - cc.x;
						cur.y = v.y - cc.y;
						cur.z = v.z - cc.z;
						cur.Normalize();			

						v.u = System.Math.Asin(cur.x) / Math.PI + 0.5;
						v.v = System.Math.Asin(cur.z) / Math.PI + 0.5;
						
						vv.PutItem(i, ref v);
					}
				}
			}
			
			for(int i = 0; i < ChildCount; ++i) {
				ISceneNode n = GetChild(i);
				if(n != null) {
					n.RecalcTexcoords(mode);
				}
			}
		}
		
		/// <summary>
		/// Scale the texture coordinates!
		/// </summary>
		/// <param name="su">Size in u direction</param>
		/// <param name="sv">Size in v direction</param>
		public virtual void ScaleTexcoords(double su, double sv)
		{
			// Only the texture matrix is scaled. Vertex texcoords stay as they are until
			// ApplyTransformToGeometry bakes the matrix in.
			m_textureTransform.Scale(su, sv);
		}
		
		/// <summary>
		/// Hard center the object. This will move the object to world origin at (0/0/0).
		/// </summary>
		public virtual void HardCenterObject()
		{
			IBounds bnd = new BoundingBox();
			bnd.Reset();
			
			// The bounds are built from raw vertex positions, with no transforms applied, so
			// HardTranslate moves those positions by the same amount.
			getBounds(this, bnd);

			Vector3 cc = bnd.SphereCenter;
			
			// A center that is already at the origin needs no translation.
			if(cc.Length < double.Epsilon) {
				return;
			}
			
			HardTranslate(cc.Inverted());
		}

		/// <summary>
		/// Force recalculation oft the translation part of the hierarchie. Use wisely!
		/// </summary>
		/// <param name="recurse">Should we effect the chidlren too?</param>
		public virtual void InvalidateTransform(bool recurse)
		{
			// A node that is already dirty is assumed to have dirty descendants, so the walk stops
			// here. Changing any world transform without this call breaks that assumption.
			if(m_dirtyWorldTransform) {
				return;
			}
			
			m_dirtyWorldTransform = true;
			
			if(recurse) {
				for(int i = 0; i < m_children.Count; ++i) {
					if(m_children[i] != null) {
						m_children[i].InvalidateTransform(true);
					}
				}
			}
			
			// Also invalidate the Aabb!
			InvalidateBounds(true);
		}

		/// <summary>
		/// Force recalculation of the bounds (aabb) of the object.
		/// </summary>
		/// <param name="recurse">Should we effect the parent too?</param>
		public virtual void InvalidateBounds(bool recurse)
		{
			// Invalidation goes upward. A node that is already dirty is assumed to have dirty
			// ancestors, and in that case no event is raised.
			if(m_dirtyWorldBounds) {
				return;
			}
			
			m_dirtyWorldBounds = true;
			
			if(m_parent != null) {
				if(recurse) {
					m_parent.InvalidateBounds(true);
				}
			}
			
			if(BoundsChanged != null) {
				BoundsChanged(this, new EventArgs());
			}
		}
		
		/// <summary>
		/// Returns all light nodes within the scene.
		/// </summary>
		/// <param name="outLights">List of all lighnodes in the scene.</param>
		public virtual void ExtractLights(ISceneNodeList outLights)
		{	
			if(outLights == null) {
				throw new BaseArgumentNullException("outLights");
			}

			if(this is ILightNode) {
				outLights.Add(this);
			}
			foreach(ISceneNode it in m_children) {
				if(it != null) {
					it.ExtractLights(outLights);
				}
			}
		}
		
		/// <summary>
		/// Returns the 3d point (in worldspace) of center of the object (calculated by the bounding box!).
		/// </summary>
		/// <returns>World space coordinates.</returns>
		public virtual Vector3 GetWorldPosition()
		{
			IBounds wBounds = this.WorldBounds;
			// This is the center of the world-space bounding box, not the node's transform origin.
			return wBounds.SphereCenter;
		}
		
		/// <summary>
		/// Returns the position of the object in world space (calculated by the bounding box!).
		/// </summary>
		/// <param name="x">World x position.</param>
		/// <param name="y">World y position.</param>
		/// <param name="z">World z position.</param>
		public virtual void GetWorldPosition2(out double x, out double y, out double z)
		{
			Vector3 sett = GetWorldPosition();
			
			x = sett.x;
			y = sett.y;
			z = sett.z;
		}
		
		/// <summary>
		/// The extends of the object in worldspace (calculated by the bounding box!).
		/// </summary>
		/// <returns>World extends.</returns>
		public virtual Vector3 GetWorldExtends()
		{
			IBounds wBounds = this.WorldBounds;
			return wBounds.BoxMax - wBounds.BoxMin;
		}

		/// <summary>
		/// Returns the extends of the object in world space (calculated by the bounding box!).
		/// </summary>
		/// <param name="x">World x extend.</param>
		/// <param name="y">World y extend.</param>
		/// <param name="z">World z extend.</param>
		public virtual void GetWorldExtends2(out double x, out double y, out double z)
		{			
			Vector3 sett = GetWorldExtends();
			
			x = sett.x;
			y = sett.y;
			z = sett.z;
		}

		#region Privat helpers
		public SceneNode(ISceneNodeFactory creator)
		{
			m_factory = creator;
			// The transform control needs the node as its target before any edit is made through
			// it.
			m_transformControl.Target = this;
			
			// Any change to the local transform marks this node and all its descendants for
			// recomputation.
			m_localTransform.Changed += new EventHandler(this.OnTransformChanged);

			// The name lives in the shared dictionary under m_nameID. The finalizer removes that
			// entry.
			Dictionary.AddEntry(m_nameID, "");
		}
		
		~SceneNode()
		{
			Dictionary.RemoveEntries(m_nameID);
		}
		
		private void CalculateWorldTransform()
		{
			if(!m_dirtyWorldTransform) {
				return;
			}
			
			Transform3D loc = LocalTransform;
			if(loc != null) {
				// The local transform is copied and then combined with the parent's world
				// transform. The parent's world transform is computed first, recursively, if it is
				// dirty.
				m_worldTransform.CopyValuesFrom(loc);
				loc.Dirty = false;
			} else {
				m_worldTransform.Reset();
			}
			
			if(m_parent != null) {
				m_worldTransform.Transform(m_parent.WorldTransform);
			}

			m_dirtyWorldTransform = false;
		}
		
		private void CalculateWorldBounds()
		{
			if(!m_dirtyWorldBounds) {
				return;
			}
			
			IBounds lb = LocalBounds;
			if(lb != null) {
				m_worldBounds = (IBounds)lb.Clone();
				// m_worldTransform is used directly here, so callers must bring it up to date
				// before this runs.
				m_worldBounds.Transform(m_worldTransform);
			} else {
				if(m_worldBounds == null) {
					m_worldBounds = new BoundingBox();
				} else {
					m_worldBounds.Reset();
				}
			}
			
			// Now add the childnode aabbs...
			for(int i = 0; i < m_children.Count; i++) {
				if(m_children[i] != null) {
					// Each child's world bounds is refreshed on demand, and the parent's box grows
					// to contain it.
					m_worldBounds.AddBounds(m_children[i].WorldBounds);
				}
			}
			
			m_dirtyWorldBounds = false;
		}

 		private void OnTransformChanged(object sender, EventArgs args)
		{
			InvalidateTransform(true);
		}
		
		private static void CollectMaterials(ISceneNode curNode, MaterialList mats, SceneNodeList dls)
		{
			if(curNode == null) {
				return;
			}
			
			if(curNode.Material != null) {
				mats.Add(curNode.Material);
				dls.Add(curNode);
			}
			
			for(int i = 0; i < curNode.ChildCount; i++) {
				CollectMaterials(curNode.GetChild(i), mats, dls);
			}
		}

		private static void CollectNodes(ISceneNode curNode, SceneNodeList dls)
		{
			if(curNode == null) {
				return;
			}
			
			dls.Add(curNode);
			
			for(int i = 0; i < curNode.ChildCount; i++) {
				CollectNodes(curNode.GetChild(i), dls);
			}
		}
		
		private static void getBounds(ISceneNode node, IBounds bnd)
		{
			IDisplayList dlist = node.DisplayList;
			if(dlist != null) {
				for(int i = 0; i < dlist.VertexCount; i++)
				{
					Vertex v = dlist.Vertices.GetItem(i);
					
					bnd.AddPoint(v.x, v.y, v.z);				
				}
			}
			
			for(int i = 0; i < node.ChildCount; i++) {
				if(node.GetChild(i) != null) {
					getBounds(node.GetChild(i), bnd);
				}
			}
		}
		#endregion

		
	}
}
