/*
 * Registers a quantity node for BaseOpening elements under a story with the localized opening
 * name. All measuring and output comes from the inherited QuantityElement and QuantityNode
 * behaviour.
 */
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;

namespace ConcreteQuantityNodes
{
	class OpeningQuantity : QuantityElement, IQuantityNode
	{
		public OpeningQuantity()
			: base(typeof (BaseOpening), typeof (BStory))
		{
			name = Brivelin.CyAEC.ResourceHelper.GetString("strOpeningSingular");
		}
		
		public OpeningQuantity(BaseOpening type)
			: base(typeof (BaseOpening), typeof (BStory))
		{
			name = Brivelin.CyAEC.ResourceHelper.GetString("strOpeningSingular");
		}
	}
}
