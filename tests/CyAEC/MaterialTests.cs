/*
 * Checks the material database and the per-slot material container. A default material is expected
 * to come back as a detached copy, and an unknown name to give null. A container written to a
 * temporary file and read back is expected to keep the last material added for each element type
 * and slot.
 */
using System;
using System.IO;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Materials;
using Xunit;

namespace Tests.CyAEC
{
	public class MaterialTests
	{
		[Fact]
		public void DefaultMaterialIsACopyOfTheDatabaseOneAndUnknownNamesGiveNone()
		{
			string name = AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatSurface");
			AECMaterial copy = AECManager.MaterialDatabase.CreateMaterial(name, false, true);

			Assert.Equal(name, copy.Name);
			Assert.NotSame(AECManager.MaterialDatabase.FindMaterial(name), copy);
			copy.Name = "changed";
			Assert.Equal(name, AECManager.MaterialDatabase.FindMaterial(name).Name);
			Assert.Null(AECManager.MaterialDatabase.CreateMaterial("no such material", false, true));
		}

		[Fact]
		public void UserMaterialOfAnElementTypeIsWrittenAndReadBackPerSlot()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
			try
			{
				AECMaterialContainer materials = new AECMaterialContainer(file);
				materials.Add(new AECMaterialContainerElement("Surface", 0, 0, new AECMaterial("Stone", System.Drawing.Color.Gray)));
				// A second material for the same type and slot is expected to replace the first,
				// so Marble, not Stone, is read back; White's red channel then reads 1.0 to three
				// decimals.
				materials.Add(new AECMaterialContainerElement("Surface", 0, 0, new AECMaterial("Marble", System.Drawing.Color.White)));
				materials.Write();

				AECMaterialContainer read = new AECMaterialContainer(file);
				Assert.Equal("Marble", read["Surface", 0, 0].Name);
				Assert.Equal(1.0, read["Surface", 0, 0].Color.r, 3);
				Assert.Null(read["Surface", 1, 0]);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
