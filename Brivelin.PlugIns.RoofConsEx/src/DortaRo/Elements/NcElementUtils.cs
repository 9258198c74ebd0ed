/*
 * Cuts, from every solid of an element, the first solid of each document element whose Guid it
 * lists in DiffElementGuids, building that solid first when it is missing.
 */
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;

namespace DortaRo.Elements
{
    public class NcElementUtils
    {
		internal static void SubtractDiffElements(AECElement element)
		{
			INcElement maim = element as INcElement;
			if(maim == null)
				return;

			if (maim.DiffElementGuids.Count > 0)
			{
				foreach (System.Guid objectGuid in maim.DiffElementGuids)
				{
					// If element is found inside of document
					AECElement diffEle = element.Document.FindBaseObjectByGuid(objectGuid) as AECElement;
					
					if (diffEle != null)
					{
						if(diffEle.Solids.Count < 1)
							diffEle.ConstructSolidGeometry();

						if(diffEle.Solids.Count >= 1)
						{
							foreach (Brivelin.CySolid.Solid solid in element.Solids)
							{	
								// Each solid is differenced with a new clone, so the other
								// element's own solid stays unchanged; Guids not found in the
								// document are skipped.
								solid.Difference(diffEle.Solids[0].Clone() as Brivelin.CySolid.Solid);
							}
						}
					}
				}
			}
		}
	}
}
