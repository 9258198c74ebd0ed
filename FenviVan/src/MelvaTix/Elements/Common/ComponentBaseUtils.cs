/*
 * Filters the children of a given type under an element down to those whose component properties
 * do not carry a chosen manual flag. The two wrappers only fix that flag to material or
 * geometrical and hand everything to the general filter. A child with no ComponentBaseProperties
 * is kept. Any exception is logged and turned into an empty list.
 */
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;

namespace FenviVan.MelvaTix.Elements.Common
{
    public class ComponentBaseUtils
    {
        public static BaseObjectCollList FindChildrenOnlyNotMaterialManuel(AECElement element, Type sysType, bool searchUnderChildrens)
        {
            return FindChildrenOnlyNotManuel(element, sysType, ComponentManuelFlags.material, searchUnderChildrens);
        }

        public static BaseObjectCollList FindChildrenOnlyNotGeometricManuel(AECElement element, Type sysType, bool searchUnderChildrens)
        {
            return FindChildrenOnlyNotManuel(element, sysType, ComponentManuelFlags.geometrical, searchUnderChildrens);
        }

        /// <summary>
        /// A null element also ends in the catch below and yields an empty list.
        /// </summary>
        public static BaseObjectCollList FindChildrenOnlyNotManuel(AECElement element, Type sysType, ComponentManuelFlags flag, bool searchUnderChildrens)
        {
            try
            {
                BaseObjectCollList nonManuelItems = new BaseObjectCollList();

                BaseObjectCollList childrens = element.FindChildren(sysType, searchUnderChildrens);
                foreach (BaseObject bo in childrens)
                {
                    // Only the first ComponentBaseProperties found on a child is checked, and any
                    // later ones are ignored.
                    ComponentBaseProperties cbp = null;
                    foreach (BaseProperties bp in bo.Properties)
                    {
                        cbp = bp as ComponentBaseProperties;
                        if (cbp != null)
                            break;
                    }

                    // A child is kept unless the flag's bits show in ManuelStatus, so a child
                    // marked only geometrical still passes the material filter.
                    if((cbp==null) || !FlagSet.AnyFlagsSet(cbp.ManuelStatus, (int) flag))
                        nonManuelItems.Add(bo);
                }
                return nonManuelItems;
            }
            catch (Exception e)
            {
                Logging.Log(null, e.ToString(), LoggingType.Error);
                return new BaseObjectCollList();
            }
        }
    }
}
