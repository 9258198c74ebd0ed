namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The ridge purlin of a crease as the roof statics build it: named, notched by the plumb
	/// distance of the section's ridge purlin, with the roof's material index for ridge purlins.
	/// </summary>
	public class TemplatePurlinRidge : TemplatePurlin
	{
		private int material;

		public TemplatePurlinRidge(RoofCrease crease, string name, double plumbDis, int material)
		{
			ParentCrease = crease;
			Name = name;
			PlumbDis = plumbDis;
			this.material = material;
		}

		public int Material
		{
			get { return material; }
		}
	}
}
