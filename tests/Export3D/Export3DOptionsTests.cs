using System;
using Brivelin.CyGUI.Base;
using Brivelin.Plugins.Export3D;
using Brivelin.PrilaZo;
using Xunit;

namespace Tests.Export3D
{
    public class Export3DOptionsTests
    {
        private sealed class OtherData : CyDialogData
        {
            public override void CopyValuesTo(CyDialogData destination) { }
            public override object Clone() { return new OtherData(); }
        }

        // The options the dialog edits travel to a copy; another data type is refused.
        [Fact]
        public void CopyValuesToCopiesOptionsAndRefusesOtherTypes()
        {
            var source = new Export3DOptions { FileName = "a.cyg", ExportInternals = true, ExportLights = true, ExportSelected = true, CombineMaterials = false, CombineObjects = false, LogicalName = "House" };
            var copy = new Export3DOptions();
            source.CopyValuesTo(copy);
            Assert.Equal(new object[] { "a.cyg", true, true, true, false, false, "House" },
                new object[] { copy.FileName, copy.ExportInternals, copy.ExportLights, copy.ExportSelected, copy.CombineMaterials, copy.CombineObjects, copy.LogicalName });
            Assert.Throws<BaseInvalidOperationException>(() => source.CopyValuesTo(new OtherData()));
        }
    }
}
