/*
 * Models one block of an imported drawing: its id, name, selection flag, entities, references to
 * other blocks and origin. The block type is derived from the name: model space, paper space, or
 * custom for any other name. AcadImportBlockList holds the blocks and finds them by name. It
 * computes bounds from the selected model and paper space blocks plus the blocks they visibly
 * reference, translates every entity, restores entity links after loading, and disposes entities.
 * Deserialization reads References and Origin only when the file version check passes; older
 * streams get an empty list and a new vector.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore.Serialization;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;

using Brivelin.PlugIns.DxfImport.Entities;


namespace Brivelin.PlugIns.DxfImport
{

	#region AcadImportBlock class

	//**************************************

	[Serializable]
	public class AcadImportBlock :
		ICloneable,
		ISerializable
	{

		/// <summary>
		/// Both names are matched without regard to case in DetermineBlockType.
		/// </summary>
		private const string modelSpaceBlockName = "*MODEL_SPACE";
		private const string paperSpaceBlockName = "*PAPER_SPACE";


		#region AcadBlockType enum

		public enum AcadBlockType
		{
			ModelSpaceBlock = 0,
			PaperSpaceBlock = 1,
			CustomBlock = 2,
		}

		#endregion


		#region Instance variables

		int mID;
		string mName;
		bool mSelected;

		AcadImportEntityList mEntities;
		AcadImportEntityList mReferences;
		/// <summary>
		/// Never reassigned after construction, so CopyValuesTo copies values into the
		/// destination's existing vector instead.
		/// </summary>
		readonly Vector3 mOrigin;

		AcadBlockType mBlockType;

		#endregion


		//======================================
		#region Construction

		public AcadImportBlock(int id, string name, Vector3 origin)
		{

			this.mID = id;
			this.mName = name;
			this.mSelected = true;
			this.mEntities = new AcadImportEntityList();
			this.mReferences = new AcadImportEntityList();
			// A null origin is replaced by a new Vector3, so Origin is never null.
			this.mOrigin = origin != null ? origin : new Vector3();
			this.mBlockType = this.DetermineBlockType();

		}


		//======================================

		public AcadImportBlock(AcadImportBlock source)
		{

			this.mID = source.mID;
			this.mName = source.mName;
			this.mSelected = source.mSelected;
			// Both entity lists are produced by their Clone methods instead of being shared with
			// source.
			this.mEntities = (AcadImportEntityList)source.mEntities.Clone();
			this.mReferences = (AcadImportEntityList)source.mReferences.Clone();
			this.mOrigin = new Vector3(source.mOrigin);
			this.mBlockType = source.mBlockType;

		}


		//======================================

		protected AcadImportBlock(SerializationInfo info, StreamingContext context)
		{

			this.mID = info.GetInt32("ID");
			this.mName = info.GetString("Name");
			this.mSelected = info.GetBoolean("Selected");
			this.mEntities = (AcadImportEntityList)info.GetValue(
				"Entities", typeof(AcadImportEntityList)
			);

			// Streams below this file version carry no References entry, so an empty list is used
			// instead.
			if (DocumentLoader.CheckFileVersion(context, 0, 3))
			{

				this.mReferences = (AcadImportEntityList)info.GetValue(
					"References", typeof(AcadImportEntityList)
				);
			}

			else
			{

				this.mReferences = new AcadImportEntityList();

			}

			if (DocumentLoader.CheckFileVersion(context, 0, 4))
			{

				try
				{
					// A failed read is logged and falls back to a new vector instead of aborting
					// deserialization.
					this.mOrigin = (Vector3)info.GetValue("Origin", typeof(Vector3));
				}

				catch (Exception ex)
				{

					Logging.Log(this, "Deserialization-Constructor", ex, LoggingType.Error);
					this.mOrigin = new Vector3();

				}

			}

			else
			{
				this.mOrigin = new Vector3();
			}

			// The block type is not serialized; it is derived again from the stored name.
			this.mBlockType = this.DetermineBlockType();

		}

		#endregion
		#region Public properties & methods

		public object Clone()
		{

			return new AcadImportBlock(this);

		}


		//======================================

		public void GetObjectData(
			SerializationInfo info, StreamingContext context)
		{

			info.AddValue("ID", this.mID);
			info.AddValue("Name", this.mName);
			info.AddValue("Selected", this.mSelected);
			info.AddValue("Entities", this.mEntities);
			info.AddValue("References", this.mReferences);
			info.AddValue("Origin", this.mOrigin);

		}


		//======================================

		public int ID
		{

			get
			{
				return this.mID;
			}

		}


		//======================================

		public string Name
		{

			get
			{
				return this.mName;
			}

		}


		//======================================

		public bool Selected
		{

			set
			{
				this.mSelected = value;
			}

			get
			{
				return this.mSelected;
			}

		}


		//======================================

		public AcadImportEntityList Entities
		{
			get
			{
				return this.mEntities;
			}

		}


		//======================================

		public AcadImportEntityList References
		{
			get
			{
				return this.mReferences;
			}

		}


		//======================================

		public Vector3 Origin
		{

			get
			{
				return this.mOrigin;
			}

		}


		//======================================

		public AcadBlockType BlockType
		{

			get
			{
				return this.mBlockType;
			}

		}


		//======================================

		#region CopyValuesTo

		public void CopyValuesTo(AcadImportBlock destBlock)
		{

			// A null destination is ignored.
			if (destBlock == null)
			{
				return;
			}

			destBlock.mID = this.mID;
			destBlock.mName = this.mName;
			destBlock.mSelected = this.mSelected;
			destBlock.mEntities = (AcadImportEntityList)this.mEntities.Clone();
			destBlock.mReferences = (AcadImportEntityList)this.mReferences.Clone();
			// Writes into destBlock's own origin object because that field is readonly.
			this.mOrigin.CopyValuesTo(destBlock.mOrigin);
			destBlock.mBlockType = this.mBlockType;

		}

		#endregion
		#region CopyValuesFrom

		public void CopyValuesFrom(AcadImportBlock sourceBlock)
		{

			if (sourceBlock == null)
			{
				return;
			}

			sourceBlock.CopyValuesTo(this);

		}

		#endregion
		#region RestoreReferences

		/// <summary>
		/// Only entities are processed here, not References; null entries are skipped, and each
		/// entity gets this block and the layer list.
		/// </summary>
		public void RestoreReferences(AcadImportLayerList layers)
		{

			foreach (AcadImportEntity entity in this.mEntities)
			{

				if (entity != null)
				{
					entity.RestoreReferences(this, layers);
				}

			}

		}

		#endregion
		#region DetermineBlockType

		//======================================

		private AcadBlockType DetermineBlockType()
		{

			// The case-insensitive compare means "*model_space" also counts as the model space
			// block.
			if (String.Compare(this.mName, modelSpaceBlockName, true) == 0)
			{
				return AcadBlockType.ModelSpaceBlock;

			}

			if (String.Compare(this.mName, paperSpaceBlockName, true) == 0)
			{
				return AcadBlockType.PaperSpaceBlock;
			}

			return AcadBlockType.CustomBlock;

		}

		#endregion
		#region ToString

		//======================================

		public override string ToString()
		{
			return this.mName;
		}

		#endregion

		#endregion

	}

	#endregion


	#region AcadImportBlockList class

	//**************************************

	[Serializable]
	public class AcadImportBlockList :
		System.Collections.Generic.List<AcadImportBlock>,
		ICloneable,
		IDisposable
	{

		#region Instance variables

		bool disposed;

		#endregion

		//======================================
		#region Public Properties & Methods

		public object Clone()
		{

			// Each block is copied through the copy constructor, so the blocks in the clone are
			// new objects.
			AcadImportBlockList cloneList = new AcadImportBlockList();

			foreach (AcadImportBlock curBlock in this)
			{
				cloneList.Add(new AcadImportBlock(curBlock));
			}

			return cloneList;

		}


		//======================================

		public void Dispose()
		{
			this.Dispose(true);
		}


		//======================================

		private void Dispose(bool disposing)
		{

			// Disposes only the entities inside the blocks; the blocks stay in the list. The flag
			// is set even when disposing is false.
			if (!this.disposed)
			{

				if (disposing)
				{

					foreach (AcadImportBlock curBlock in this)
					{

						foreach (AcadImportEntity curEntity in curBlock.Entities)
						{

							IDisposable disposableEntity = curEntity as IDisposable;

							if (disposableEntity != null)
							{
								disposableEntity.Dispose();
							}

						}

					}

				}

			}

			this.disposed = true;

		}


		//======================================

		public void AddBounds(BBox2 boundingBox)
		{

			foreach (AcadImportBlock curBlock in this)
			{

				// Custom blocks add to the bounds only when a selected model or paper space block
				// references them.
				if (!curBlock.Selected ||
					curBlock.BlockType == AcadImportBlock.AcadBlockType.CustomBlock)
				{
					continue;
				}

				curBlock.Entities.AddBounds(boundingBox);

				AcadImportBlock referencedBlock;
				Matrix4 matTransformation;

				foreach (AcadImportBlockReference curReference in curBlock.References)
				{

					// A reference is skipped if it is null or invisible, if it sits on an
					// unselected layer, or if its target block is missing or unselected.
					if (curReference == null || !curReference.Visible)
					{
						continue;
					}

					if (curReference.Layer != null && !curReference.Layer.Selected)
					{
						continue;
					}

					// Uses the name indexer below, which matches case-sensitively, unlike
					// DetermineBlockType.
					referencedBlock = this[curReference.Name];

					if (referencedBlock == null || !referencedBlock.Selected)
					{
						continue;
					}

					// The reference's transformation is applied to the target block's entities.
					// Only one level is followed, so references inside the target block add
					// nothing.
					matTransformation = curReference.GetTransformation();
					referencedBlock.Entities.AddBounds(boundingBox, matTransformation);

				}

			}

		}


		//======================================

		public void Translate(Vector2 translation)
		{

			// Moves the entities of every block, including unselected and custom ones.
			foreach (AcadImportBlock curBlock in this)
			{
				curBlock.Entities.Translate(translation);
			}

		}


		//======================================

		public void RestoreReferences(AcadImportLayerList layers)
		{

			foreach (AcadImportBlock curBlock in this)
			{
				curBlock.RestoreReferences(layers);
			}

		}

		#endregion

		/// <summary>
		/// A linear, case-sensitive search that returns the first block with that name, or null if
		/// none has it.
		/// </summary>
		public virtual AcadImportBlock this[string name]
		{

			get
			{

				foreach (AcadImportBlock curBlock in this)
				{

					if (curBlock.Name == name)
					{
						return curBlock;
					}

				}

				return null;

			}

		}

	}

	#endregion

}
