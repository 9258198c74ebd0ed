using System;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CySolid.Csg;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo;
using Brivelin.CySolid;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
	/// <summary>
	/// A tool to create solid constructions.
	/// Based on a considered primitive solid construction,
	/// offers user to choose a position where he wants to put the object.
	/// </summary>
	public class SolidConstructionTool : ToolOnePoint, IFileBasedTool
	{
		public SolidConstructionTool(Document doc, BFoil foil)
			: base (doc, foil, ResourceHelper.GetString("strSolidConstruction"), null, ExclusiveMode.NoExclusive)//dependent on cursor
		{
			restrictToWorkingPlane = false;
		}

		/// <summary>
		/// Uses the first stored construction properties, or a default empty primitive if none
		/// exist; a file whose extension has no matching loader leaves the default in place.
		/// </summary>
		public void Initialize(string fileName)
		{
			//Obtain a primitive
			BasePropertiesCollList props = (BasePropertiesCollList)
				CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), 0);
			//Add a default construction if none exists
			if (props.Count == 0)
				props.Add(new SolidConstructionProperties(PrimitiveType.Empty));

			//Look for a file-based construction
			SolidConstructionProperties spFromFile = null;
			if (string.IsNullOrEmpty(fileName) == false)
			{
				IORegister reg = CyUtil.IO.IOManager.IORegistry[CyAEC.AECManager.CustomSolidConstructionFileTypeID];
				if (reg != null)
				{
					ISolidConstructionLoader loader = reg.FindLoaderByExtension(fileName) as ISolidConstructionLoader;
					if (loader != null)
					{
						spFromFile = loader.Load(fileName) as SolidConstructionProperties;
					}
				}
			}

			//If found, then replace the default construction..
			SolidConstructionProperties defaultProps = props.GetTypedObject(typeof(SolidConstructionProperties)) as SolidConstructionProperties;
			// Without stored construction properties no cursor is set, and TransferPoint then
			// returns InvalidToolType.
			if (defaultProps == null)
				return;
			if (spFromFile != null)
			{
				// The file-based properties replace the default in the shared list itself, not a
				// copy.
				int index = props.IndexOf(defaultProps);
				if (index >= 0)
					props[index] = spFromFile;
			}

			//Set the cursor:
			SolidCursor cursor = new SolidCursor(this, props);
			cursor.Update();
			this.cursor = cursor;

		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				SolidCursor cursor = this.cursor as SolidCursor;
				if (cursor != null)
					return cursor.SolidElement.Properties;
				return null;
			}
		}

		/// <summary>
		/// Places a clone of the cursor solid at the point and leaves the cursor in place, so every
		/// click inserts another object.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			//Discard z of the original Point and get set of new 3Dpoints
			base.TransferPoint(point);

			SolidCursor cursor = this.cursor as SolidCursor;
			if (cursor == null)
				return Result.InvalidToolType;

			// Restores views only if this call disabled them, even when insertion throws.
			bool tmpDisabled = document.DisableAllViewMans(ViewManEnableToggleFlags.All);
			try
			{

			//Get the z-size of the solid
			CyVisu.Public.IBounds bounds = cursor.SolidElement.Solids.GetBounds();
			double z = 0;
			// Outside section views the solid is raised by half its height so it rests on the
			// point; with a height of 3 the center moves up by 1.5.
			if ((currentViewMap.ViewMan is ViewManSection) == false)
				z = 0.5 * (bounds.BoxMax.z - bounds.BoxMin.z);

			//Insert it over the considered position
			Vector3 pt = point + ToggleOffset;
			pt.z += z;
			// A clone is inserted so the cursor keeps its own element for the next placement.
			BaseSolidConstruction insertion = (BaseSolidConstruction)cursor.SolidElement.Clone();
			insertion.CreateVisuMaterials();
			// Moving to the computed point places the center as the cursor showed it.
			insertion.Move(pt, false); //just in case
			insertion.ConstructSolidGeometry();
			document.Insert(insertion, foil, this.undoText);

			}
			finally
			{
				if (tmpDisabled)
					document.EnableAllViewMans(true);
			}

			//Everything went well
			return Result.NotUsed;
		}
	}

	/// <summary>
	/// A cursor containing a general solid construction in a desired primitive state.
	/// </summary>
	public class SolidCursor : CursorStandard
	{
		private readonly BConstructionalElement solidConstruction;

		/// <summary>
		/// Accepts only lists whose first item is construction or subtraction properties; an empty
		/// list or any other type throws.
		/// </summary>
		public SolidCursor(Tool tool, System.Collections.IList propsList)
			: base(tool, CursorType._NotConstructedBuilding)
		{
			if (propsList == null || propsList.Count == 0)
				throw new BaseArgumentException("No props provided!", "propsList");

			if (propsList[0] is SolidConstructionProperties)
			{
				//Construct a new building on the considered props
				BaseSolidConstruction building = new BaseSolidConstruction(tool.Document, propsList, true);

				//Set the position of building to make it visible
				building.SolidProps.SolidTree.Root.CenterTree();

				solidConstruction = building;
			}
			else if (propsList[0] is SolidSubtractionProperties)
			{
				//Construct a new building on the considered props
				BaseSolidSubtraction building = new BaseSolidSubtraction(tool.Document, propsList, true);

				//Set the position of building to make it visible
				building.SolidProps.SolidTree.Root.CenterTree();

				solidConstruction = building;
			}

			if (solidConstruction == null)
				throw new BaseInvalidOperationException("Wrong properties provided!");

			//Construct its solid geometry..
			solidConstruction.ConstructSolidGeometry();

			//Add the toggle offsets
			((BaseObject)solidConstruction).AddToggleOffsets(tool.ToggleOffsets, Modifications.AllMods);
		}

		public BConstructionalElement SolidElement
		{
			get { return solidConstruction; }
		}

		/// <summary>
		/// Must be called after the element geometry changes, or the preview outline and 3D object
		/// are stale.
		/// </summary>
		public void Update()
		{
			//Rebuild the borders:
			Lines3DClear();
			foreach (Solid solid in solidConstruction.Solids)
				Lines3DAddPolys(solid.FacesPolys());

			//Re-set the visual object
			Cursor3D = solidConstruction.GetVisualizationObject();
		}
	}

	/// <summary>
	/// A tool to create solid constructions or subtractions.
	/// Based on a considered primitive solid construction,
	/// offers user to choose a position where he wants to put the object.
	/// </summary>
	public class SolidToolOnePoint : ToolOnePoint
	{
		private readonly bool createSubtraction;

		/// <summary>
		/// Reuses or creates default properties per primitive type and kind, so settings persist
		/// between tool uses.
		/// </summary>
		public SolidToolOnePoint(Document doc, BFoil foil, PrimitiveType primitiveType, bool createSubtraction)
			: base (doc, foil, SolidConstruction.GetToolName(primitiveType), null, ExclusiveMode.NoExclusive)//dependent on cursor
		{
			restrictToWorkingPlane = false;

			//Remeber whether it is a subtraction or not
			this.createSubtraction = createSubtraction;

			//Get the default props for this primitive
			BasePropertiesCollList list;
			if (createSubtraction)
			{
				list = (BasePropertiesCollList)
					CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidSubtraction), (int)primitiveType);
				if (list.Count == 0)
					list.Add(new SolidSubtractionProperties(primitiveType));
			}
			else
			{
				list = (BasePropertiesCollList)
					CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)primitiveType);
				if (list.Count == 0)
					list.Add(new SolidConstructionProperties(primitiveType));
			}

			//Set the cursor:
			SolidCursor cursor = new SolidCursor(this, list);
			cursor.Update();
			this.cursor = cursor;
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				SolidCursor cursor = this.cursor as SolidCursor;
				if (cursor != null)
					return cursor.SolidElement.Properties;
				return null;
			}
		}

		/// <summary>
		/// Same placement as SolidConstructionTool, but view managers are not suspended here.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			//Discard z of the original Point and get set of new 3Dpoints
			base.TransferPoint(point);

			SolidCursor cursor = this.cursor as SolidCursor;
			if (cursor == null)
				return Result.InvalidToolType;

			//Get the z-size of the solid
			CyVisu.Public.IBounds bounds = cursor.SolidElement.Solids.GetBounds();
			double z = 0;
			// Section views keep the point's z, so the solid stays centered on the section plane.
			if ((currentViewMap.ViewMan is ViewManSection) == false)
				z = 0.5 * (bounds.BoxMax.z - bounds.BoxMin.z);

			//Insert it over the considered position
			Vector3 pt = point + ToggleOffset;
			pt.z += z;

			BConstructionalElement insertion;
			if (createSubtraction)
			{
				BaseSolidSubtraction bss = (BaseSolidSubtraction)cursor.SolidElement.Clone();
				bss.CreateVisuMaterials();
				insertion = bss;
			}
			else
			{
				BaseSolidConstruction bss = (BaseSolidConstruction)cursor.SolidElement.Clone();
				bss.CreateVisuMaterials();
				insertion = bss;
			}

			insertion.Move(pt, false); //just in case
			insertion.ConstructSolidGeometry();
			document.Insert(insertion, foil, this.undoText);

			//Everything went well
			return Result.NotUsed;
		}


		public override void OnPropertiesChanged(int caseID, Brivelin.PrilaZo.Windows.Forms.DialogEventArgs e)
		{
			// Only confirmed property edits rebuild the geometry and refresh the preview;
			// cancelling leaves the cursor as is.
			if (e.DialogResult == DialogResult.OK)
			{
				SolidCursor cursor = this.cursor as SolidCursor;
				if (cursor != null)
				{
					cursor.SolidElement.ConstructSolidGeometry();
					cursor.Update();
				}
			}
		}
	}
}
