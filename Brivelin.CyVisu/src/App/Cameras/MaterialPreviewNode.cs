/*
 * Assembles a material preview scene from a checkered three-wall backdrop, one swappable preview
 * object, a key light and an ambient fill, all parented to this group. CreateChildren builds
 * whatever is missing and rebuilds the backdrop geometry on every call. Material and
 * TextureTransform forward to the preview object. ObjectType replaces that object and carries its
 * material and texture transform across.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using Floating87;

namespace App.Cameras
{
	class MaterialPreviewNode : GroupNode, IMaterialPreviewNode
	{
		#region Fields
		private IGeometryNode planeNode;
		private ISceneNode previewNode;
		private ILightNode key;
		private ILightNode fill;
		private PreviewObjectType objType;
		#endregion
	
		#region Construction
		public MaterialPreviewNode(ISceneNodeFactory creator)
			:base(creator)
		{
			CreateChildren();
		}
		#endregion

		#region Child Construction
		protected void CreateChildren()
		{
			if (planeNode == null)
			{
				planeNode = SceneManager.CreateGeometryNode();
				planeNode.Parent = this;
				planeNode.Material = SceneManager.CreateBaseMaterial();
				planeNode.Material.BaseColor = new Color4(1,1,1);
				planeNode.Material.DiffuseIntensity = 1;
				planeNode.Material.SpecularIntensity = 0;
				planeNode.Material.TwoSided = true;

				ITexture texture = SceneManager.CreateBaseTexture();

				// A 256×256 texture of 16-pixel squares. The two values swap at every 16th row
				// and, within a row, at every 16th column. Row 0 starts with the value named
				// black, because the first swap happens at row 0.
				texture.CreateNew(256,256);
				uint white = (uint)0xffffff;
				uint black = 0;

				for (int row = 0; row < 256;row++)
				{
					if (row %16 == 0)
					{
						uint tmp = white;
						white = black;
						black = tmp;
					}
					uint c1 = white;
					uint c2 = black;

					for (int col = 0; col < 256;col++)
					{
						if (col > 0 && col %16 == 0)
						{
							uint t = c1;
							c1 = c2;
							c2 = t;
						}

						texture.Pixels[row*256+col] = c1;
					}

				}

				planeNode.Material.BaseTexture = texture;
			}
			// Cleared before refilling, so calling CreateChildren again doesn't duplicate the
			// backdrop faces.
			planeNode.ClearGeometry();

			// All half sizes are 1, giving the planes z = -1, y = 1 and x = -1 of a 2×2×2 cube
			// around the origin: three walls meeting at one corner.
			double size = 2;
			double s = size/2;
			double s2 = size/2;
			double s4 = size/2;


			planeNode.AddVertex(s,-s4,-s2,0,0,-1,1,1);
			planeNode.AddVertex(s,s4,-s2,0,0,-1,0,1);
			planeNode.AddVertex(-s,s4,-s2,0,0,-1,0,0);
			planeNode.AddVertex(-s,-s4,-s2,0,0,-1,1,0);
			planeNode.AddFace();

			planeNode.AddVertex(s,s4,s2,0,-1,0,0,0);
			planeNode.AddVertex(-s,s4,s2,0,-1,0,1,0);
			planeNode.AddVertex(-s,s4,-s2,0,-1,0,1,1);
			planeNode.AddVertex(s,s4,-s2,0,-1,0,0,1);
			planeNode.AddFace();

			planeNode.AddVertex(-s,s4,s2,	1,0,0,0,	0);
			planeNode.AddVertex(-s,-s4,s2,	1,0,0,1,	0);
			planeNode.AddVertex(-s,-s4,-s2,	1,0,0,1,	1);
			planeNode.AddVertex(-s,s4,-s2,	1,0,0,0,	1);
			planeNode.AddFace();

			if (previewNode == null)
			{
				// When called from the constructor, objType still holds its default. A value that
				// matches no case leaves previewNode null, and the Parent assignment then fails.
				switch(objType)
				{
					case PreviewObjectType.Sphere:
						previewNode = SceneManager.CreateSceneNode("SphereNode");
						break;
					case PreviewObjectType.Cylinder:
						previewNode = SceneManager.CreateSceneNode("CylinderNode");
						break;
					case PreviewObjectType.Box:
						previewNode = SceneManager.CreateSceneNode("BoxNode");
						break;
					case PreviewObjectType.Torus:
						previewNode = SceneManager.CreateSceneNode("TorusNode");
						break;
				}
				previewNode.Parent = this;
			}

			if (key == null)
			{
				key = SceneManager.CreatePositionalLight();
				key.Parent = this;
				// Places the key light at (2, -1, 2), outside the backdrop cube.
				key.Position = new Vector3(size,-s4,size);
				key.Enabled = true;
				key.LightColor = new Color4(1,1,1,0);
				key.CastsShadows = true;
			}

			if (fill == null)
			{
				fill = SceneManager.CreateAmbientLight();
				fill.Parent = this;
				fill.Enabled = true;
				fill.LightColor = new Color4(0.8,0.8,0.8,0);
				fill.Intensity = 1;
				fill.AmbientIntensity = 0.75f;
			}
			
		}
		#endregion


		#region Properties
		/// <summary>
		/// Reads and writes the preview object's material, not the backdrop's, so a previewed
		/// material lands on the preview object.
		/// </summary>
		public override IMaterial Material
		{
			get{ return this.previewNode.Material;}
			set{ this.previewNode.Material = value;}
		}

		public override Transform3D TextureTransform
		{
			get {return this.previewNode.TextureTransform;}
		}

		public PreviewObjectType ObjectType
		{
			get { return this.objType;}
			set 
			{ 
				// Setting the same value does nothing. Otherwise the new node is attached and
				// given the old node's material and texture transform values before the old node
				// is detached and disposed, so nothing is read from a disposed node.
				if (value != this.objType)
				{
					ISceneNode node = null;
					switch(value)
					{
						case PreviewObjectType.Sphere:
							node = SceneManager.CreateSceneNode("SphereNode");
							break;
						case PreviewObjectType.Cylinder:
							node = SceneManager.CreateSceneNode("CylinderNode");
							break;
						case PreviewObjectType.Box:
							node = SceneManager.CreateSceneNode("BoxNode");
							break;
						case PreviewObjectType.Torus:
							node = SceneManager.CreateSceneNode("TorusNode");
							break;
					}
					node.Parent = this;
					node.Material = previewNode.Material;
					node.TextureTransform.CopyValuesFrom(previewNode.TextureTransform);
					previewNode.Parent = null;
					SceneManager.DisposeSceneNode(previewNode);
					previewNode = node;
					this.objType = value;
				}
			}
		}
		#endregion
	}
}
