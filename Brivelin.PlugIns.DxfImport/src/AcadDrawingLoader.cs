/*
 * Builds drawing objects from import data that another part of the plug-in hands over through the
 * internal ImportData setter; the file named in Load is never read here. Each Load converts the
 * stored data once and then clears it, so a second Load without fresh data returns null. The
 * loader advertises one file type description that covers both .dxf and .dwg.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Graphics2D;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;



namespace Brivelin.PlugIns.DxfImport
{
	//**************************************

	public class AcadDrawingLoader : Brivelin.CyCore.Graphics2D.IGraphics2DLoader
	{

		FileTypeDescriptionList fileTypes;
		AcadImportData m_importData;


		//======================================

		public AcadDrawingLoader()
		{

			this.fileTypes = new FileTypeDescriptionList(1);
			// The description is created with a size of 2 because extension slots 0 and 1 are
			// filled right after.
			this.fileTypes.Add(
				new FileTypeDescription(ResourceHelper.GetString("strAcadFileDescription"), 2)
			);
			this.fileTypes[0].Extensions[0] = ".dxf";
			this.fileTypes[0].Extensions[1] = ".dwg";

		}


		//======================================

		string Brivelin.PrilaZo.IO.ILoader.Name
		{

			get
			{
				return "DXF/DWG File Loader";
			}

		}


		//======================================

		FileTypeDescriptionList Brivelin.PrilaZo.IO.ILoader.SupportedFileTypes
		{

			get
			{
				return this.fileTypes;
			}

		}


		//======================================

		public virtual V2DObjectList Load(string fileName)
		{

			try
			{

				V2DObjectList objectList = null;

				// The result depends only on ImportData set beforehand; fileName is ignored, and
				// missing or empty data gives null rather than an empty list.
				if (this.m_importData == null ||
					this.m_importData.IsEmpty)
				{
					return objectList;
				}

				objectList = this.m_importData.CreateV2DObjectList(true);
				// Clearing the field makes the handed-over data single-use, so the next Load
				// returns null until ImportData is set again.
				this.m_importData = null;

				return objectList;

			}

			catch (Exception ex)
			{

				// Any failure is logged and reported as null, the same result the caller sees when
				// no data was set.
				Logging.Log(this, "Load", ex.Message, LoggingType.Error);
				return null;

			}

		}


		//======================================

		internal AcadImportData ImportData
		{

			set
			{
				this.m_importData = value;
			}

		}


		//======================================

	}


	//**************************************

}
