/*
 * Collects the document objects a report should cover, according to the chosen search option.
 * Foil-based options first gather foils from the buildings and stories of the AEC environment.
 * They then keep the objects in those foils whose runtime type equals one of the included types.
 * SelectedObjects filters the document selection instead and returns early, All adds terrain
 * objects before building foils, and User yields an empty list.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.PlugIns.ItemList;
using Brivelin.CyCore;

using CyAEC = Brivelin.CyAEC;
using CyCore = Brivelin.CyCore;

namespace ItemListExport
{
    class ObjectSelector
    {
        private Brivelin.CyCore.Document currentDoc;
        /// <summary>
        /// Replaced by the constructor argument; matching uses exact type equality, so subclasses
        /// of an included type are left out.
        /// </summary>
        private TypeList includedObjects = new TypeList();
        private BaseObjectCollList biblioBase = new BaseObjectCollList();

        public ObjectSelector(TypeList includedObjects, Brivelin.CyCore.Document doc)
        {
            currentDoc = doc;
            this.includedObjects = includedObjects;
        }

        public BaseObjectCollList GetObjectList(ItemListSearchOptions searchOptions)
        {

            ArrayList biblioFolies = new ArrayList();

            // A new list for each call, so results of an earlier call are not mixed in.
            biblioBase = new BaseObjectCollList();

            CyAEC.Model.BEnvironment bEnvironment = CyAEC.AECManager.GetEnvironment(currentDoc);

            switch (searchOptions)
            {
                // Gathers the foils of every story of every building; their objects are filtered
                // after the switch.
                case ItemListSearchOptions.Buildings:
                    foreach (CyAEC.Model.BBuilding building in bEnvironment.Buildings)
                    {
                        foreach (CyAEC.Model.BStory story in building.Stories)
                        {
                            foreach (CyCore.IBaseObject baseObj1 in story.Foils.BaseObjectList)
                            {
                                CyCore.BFoil foil = (CyCore.BFoil)baseObj1;
                                biblioFolies.Add(foil);
                            }
                        }
                    }
                    break;

                case ItemListSearchOptions.CurrentBuilding:
                    // Covers only the stories of the building the environment marks as current.
                    foreach (CyAEC.Model.BStory story in bEnvironment.CurrentBuilding.Stories)
                    {
                        foreach (CyCore.IBaseObject baseObj2 in story.Foils.BaseObjectList)
                        {
                            CyCore.BFoil foil = (CyCore.BFoil)baseObj2;
                            biblioFolies.Add(foil);
                        }
                    }
                    break;

                case ItemListSearchOptions.CurrentStory:
                    foreach (CyCore.IBaseObject baseObj3 in bEnvironment.CurrentBuilding.CurrentStory.Foils.BaseObjectList)
                    {
                         CyCore.BFoil foil = (CyCore.BFoil)baseObj3;
                         biblioFolies.Add(foil);
                    }
                    break;
                        
               case ItemListSearchOptions.SelectedObjects:               
                    // Returns before the foil loop; with no break in the type loop, a type listed
                    // twice adds the same object twice.
                    foreach(CyCore.BaseObject baseObj4 in currentDoc.SelectedObjects)
                    {
                        foreach (Type type in this.includedObjects)
                        {
                            if (type == baseObj4.GetType())
                            {
                                biblioBase.Add(baseObj4);
                            }
                        }
                    }
                    return biblioBase;

                // Terrain objects are filtered directly here; All then also queues every building
                // foil, so terrain objects come first in the list.
                case ItemListSearchOptions.All:
                case ItemListSearchOptions.Terrain:
                    foreach (CyCore.IBaseObject baseObj5 in bEnvironment.Terrain.Foil.BaseObjectList)
                    {
                        CyCore.BaseObject baseObj = (CyCore.BaseObject)baseObj5;
                        foreach (Type type in this.includedObjects)
                        {
                            if (type == baseObj.GetType())
                            {
                                biblioBase.Add(baseObj);
                            }
                        }
                    }

                    if (searchOptions == ItemListSearchOptions.All)
                    {
                        foreach (CyAEC.Model.BBuilding building in bEnvironment.Buildings)
                        {
                            foreach (CyAEC.Model.BStory story in building.Stories)
                            {
                                foreach (CyCore.IBaseObject baseObj7 in story.Foils.BaseObjectList)
                                {
                                    CyCore.BFoil foil = (CyCore.BFoil)baseObj7;
                                    biblioFolies.Add(foil);
                                }
                            }
                        }
                    }
                    break;                    

                // No source is collected, so the empty list is returned.
                case ItemListSearchOptions.User:        
                    break;
                    
            }

            foreach(CyCore.BFoil foil in biblioFolies)
            {

                foreach (CyCore.IBaseObject baseObj6 in foil.BaseObjectList)
                {
                    CyCore.BaseObject baseObj = (CyCore.BaseObject)baseObj6;
                    foreach (Type type in this.includedObjects)
                    {
                        if (type == baseObj.GetType())
                        {
                            this.biblioBase.Add(baseObj);
                            // Stops at the first matching type, so each object of a foil is added
                            // once however the type list repeats.
                            break;
                        }
                    }
                }
            }

            return this.biblioBase;
        }

    }
}
