/*
 * Gathers static helpers used by roof and beam elements. RennotraUtils reads typed configuration
 * options with a fallback default and writes them back. It also detaches an element from its
 * parent and collects schematic roof outline polygons. It asks listeners questions through
 * AECEvents.FireOnInsertBaseObject and reads their answer from the event's returnedData. RoofUtils
 * keeps a crease's purlin templates and its section's purlin settings in step with purlins that
 * are inserted or deleted, matching purlins by their "Purlin" attribute and "TempIndex" value. Its
 * delete handler moves a purlin's template into the purlin's Tag when it is the only match. Its
 * insert handler copies that Tag template back into the crease when no matching purlin is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyNcStruct;
using Brivelin.CyAEC.Elements;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo.Configuration;
using FenviVan.MelvaTix.Elements.Roof;
using System.Windows.Forms;





namespace FenviVan.MelvaTix.Elements.Common
{
    public class RennotraUtils
    {

        #region ReadWrite OPTIONS

        /// <summary>
        /// Lese Options
        /// </summary>
        /// <param name="configCategory"></param>
        /// <param name="name"></param>
        /// <param name="defVal"></param>
        /// <param name="val"></param>
        public static void ReadDef(CyConfigCategory configCategory, string name, string defVal, ref string val)
        {
            // The incoming val is always overwritten: with the stored value when the option exists
            // and its value is not null, otherwise with defVal. Example: an unknown name or an
            // option whose value is null both yield val equal to defVal.
            CyConfigOption val0 = (configCategory).Options[name];
            if (val0 != null)
            {
                if (val0.Value != null)
                {
                    val = (string)val0.Value;
                    return;
                }
            }
            val = defVal;
        }

        /// <summary>
        /// Lese Options
        /// </summary>
        /// <param name="configCategory"></param>
        /// <param name="name"></param>
        /// <param name="defVal"></param>
        /// <param name="val"></param>
        public static void ReadDef(CyConfigCategory configCategory, string name, double defVal, ref double val)
        {
            // Same fallback rule as the string overload, with the stored value cast to double; the
            // int and bool overloads below follow the same pattern.
            CyConfigOption val0 = (configCategory).Options[name];
            if (val0 != null)
            {
                if (val0.Value != null)
                {
                    val = (double)val0.Value;
                    return;
                }
            }
            val = defVal;
        }

        /// <summary>
        /// Lese Options
        /// </summary>
        /// <param name="configCategory"></param>
        /// <param name="name"></param>
        /// <param name="defVal"></param>
        /// <param name="val"></param>
        public static void ReadDef(CyConfigCategory configCategory, string name, int defVal, ref int val)
        {
            CyConfigOption val0 = (configCategory).Options[name];
            if (val0 != null)
            {
                if (val0.Value != null)
                {
                    val = (int)val0.Value;
                    return;
                }
            }
            val = defVal;
        }

        /// <summary>
        /// Lese Options
        /// </summary>
        /// <param name="configCategory"></param>
        /// <param name="name"></param>
        /// <param name="defVal"></param>
        /// <param name="val"></param>
        public static void ReadDef(CyConfigCategory configCategory, string name, bool defVal, ref bool val)
        {
            CyConfigOption val0 = (configCategory).Options[name];
            if (val0 != null)
            {
                if (val0.Value != null)
                {
                    val = (bool)val0.Value;
                    return;
                }
            }
            val = defVal;
        }


        /// <summary>
        /// Schreibe Options
        /// </summary>
        /// <param name="configCategory"></param>
        /// <param name="name"></param>
        /// <param name="defVal"></param>
        public static void WriteDef(CyConfigCategory configCategory, string name, string defVal)
        {
            // The second indexer argument asks for the option to be created if absent. The value
            // is written to the option whether it is new or already holds a value.
            CyConfigOption option = configCategory.Options[name, true];
            // If the indexer still yields null, the value is dropped without an error; the other
            // WriteDef overloads behave the same way.
            if (option != null)
            {
                option.Value = defVal;
            }
        }

        /// <summary>
        /// Schreibe Options
        /// </summary>
        /// <param name="configCategory"></param>
        /// <param name="name"></param>
        /// <param name="defVal"></param>
        public static void WriteDef(CyConfigCategory configCategory, string name, double defVal)
        {
            CyConfigOption option = configCategory.Options[name, true];
            if (option != null)
            {
                option.Value = defVal;
            }
        }

        /// <summary>
        /// Schreibe Options
        /// </summary>
        /// <param name="configCategory"></param>
        /// <param name="name"></param>
        /// <param name="defVal"></param>
        public static void WriteDef(CyConfigCategory configCategory, string name, bool defVal)
        {
            CyConfigOption option = configCategory.Options[name, true];
            if (option != null)
            {
                option.Value = defVal;
            }
        }


        /// <summary>
        /// Schreibe Options
        /// </summary>
        /// <param name="configCategory"></param>
        /// <param name="name"></param>
        /// <param name="defVal"></param>
        public static void WriteDef(CyConfigCategory configCategory, string name, int defVal)
        {
            CyConfigOption option = configCategory.Options[name, true];
            if (option != null)
            {
                option.Value = defVal;
            }
        }
        #endregion


        public static void RomoveFromParentObject(AECElement ele)
        {
            try
            {                
                // Nothing happens when the parent is not an AECElement or does not list ele among
                // its Children. A null ele throws inside the try and is only logged.
                if (ele.Parent is AECElement parentObject)
                {
                    int currEleIndex = parentObject.Children.IndexOf(ele);
                    if (currEleIndex >= 0)
                    {
                        parentObject.RemoveChildElement(ele, false);
                    }
                }

            }
            catch (System.Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }

        }


        public static bool GetDisableAllViewMans(Brivelin.CyCore.Document doc)
        {
            return doc.DisableAllViewMans(Brivelin.CyCore.ViewManEnableToggleFlags.eDisableOnlyCurrent);
        }


        /// <summary>
        /// Creates the schematic surface polygons of the roof
        /// </summary>
        /// <param name="roof"></param>
        /// <returns></returns>
        public static Brivelin.CyMath.Collections.Poly3List CreateSufacePolys(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof)
        {
            try
            {
                // A null roof and any exception both give null, so callers must handle a null
                // list.
                if (roof == null)
                {
                    return null;
                }

                // Surfaces are rebuilt in schematic mode to get the outline polygons, then the
                // user's display flag is restored and the surfaces are rebuilt to match it.
                bool isShowSchematically = ((AECRoofElement)roof).RoofProps.ShowSchematically;
                ((AECRoofElement)roof).RoofProps.ShowSchematically = true;
                ((AECRoofElement)roof).RebuildSurfaces(false);
                // The polygons are read while the schematic flag is forced on, between the two
                // flag changes.
                Brivelin.CyMath.Collections.Poly3List polys = ((AECRoofElement)roof).Roof.GetRoofPolygons();
                ((AECRoofElement)roof).RoofProps.ShowSchematically = isShowSchematically;
                // When the flag was already on, the rebuild above already matches it, so only a
                // user who had it off gets a second rebuild.
                if (!isShowSchematically)
                {
                    ((AECRoofElement)roof).RebuildSurfaces(false);
                }

                return polys;
            }

            catch (System.Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// from carpentry plug in
        /// </summary>
        /// <param name="desDoc"></param>
        /// <returns></returns>
        public static bool AskForChangeExistPosNumbers(Brivelin.CyCore.Document desDoc)
        {
            // The event's answer decides the result. An answer left at null counts as true, as
            // does a bool true. A bool false or any other value gives false.
            AECEventArgs myEvent = new AECEventArgs(desDoc, eAECEventArgsDescription.eCheckObjectForPosNumbers);
            AECEvents.FireOnInsertBaseObject(null, myEvent);
            if (myEvent.returnedData == null)
            {
                return true;
            }
            else if ((myEvent.returnedData != null) && (myEvent.returnedData is bool) && ((bool)myEvent.returnedData == true))
            {
                return true;
            }
            return false;
        }
    }




    /// <summary>
    /// Hilfsroutinen zum Manuel setzen der Sparren
    /// </summary>
    public class RoofUtils
    {
        /// <summary>
        /// Collects the purlins whose "Purlin" attribute equals purlin, ignoring case, and whose
        /// "TempIndex" can be read and equals tag. Each item of collList is cast to BeamPurlin. An
        /// item of another type ends the search in the catch, which returns null instead of a list.
        /// </summary>
        private static List<FenviVan.MelvaTix.Elements.Beams.BeamPurlin> StNFindPurlin(string purlin, int tag, BaseObjectCollList collList)
        {
            try
            {
                List<FenviVan.MelvaTix.Elements.Beams.BeamPurlin> liste = new List<FenviVan.MelvaTix.Elements.Beams.BeamPurlin>();
                int iBoughTag = -1;

                //suche alle Pfetten in der Pfettenliste mit einem bestimtmen Tag
                foreach (FenviVan.MelvaTix.Elements.Beams.BeamPurlin pf in collList)
                {
                    NcAttribute attP = pf.Bough.Attributes.Find("Purlin");

                    if ((attP != null) && (string.Compare(purlin, attP.mVal, true) == 0))
                    {
                        // iBoughTag is compared only when GetValue succeeds, because && skips the
                        // comparison otherwise.
                        if (pf.Bough.Attributes.GetValue("TempIndex", ref iBoughTag) && (iBoughTag == tag))
                        {
                            liste.Add(pf);
                        }
                    }

                }

                return liste;
            }
            catch (System.Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        public static bool TestExistCarpentryPlugin(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof)
        {
            // Fires the same event as AskTimberDetailsRestrict but only checks that the answer is
            // a bool, ignoring its value. A null roof gives false without firing the event.
            if (roof != null)
            {
                AECEventArgs myEvent = new AECEventArgs(null, eAECEventArgsDescription.eGetTimberDetailsRestrict);
                AECEvents.FireOnInsertBaseObject(roof, myEvent);

                if (myEvent.returnedData is bool)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool AskTimberDetailsRestrict(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape roof)
        {
            // True only when the answer is a bool false; a null roof, no answer or true all give
            // false.
            if (roof != null)
            {
                AECEventArgs myEvent = new AECEventArgs(null, eAECEventArgsDescription.eGetTimberDetailsRestrict);
                AECEvents.FireOnInsertBaseObject(roof, myEvent);

                if (myEvent.returnedData != null)
                {
                    if ((bool)myEvent.returnedData == false)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Nach dem elementchanged Event noch Komponenten einsetzen
        /// </summary>
        /// <param name="aecEle"></param>
        private static void StAfterInsert(AECElement aecEle)
        {
            try
            {
                // Only a BeamPurlin with a BaseRoofCrease ancestor and a readable "Purlin"
                // attribute goes further; anything else returns unchanged.
                FenviVan.MelvaTix.Elements.Beams.BeamPurlin pfette = aecEle as FenviVan.MelvaTix.Elements.Beams.BeamPurlin;
                if (pfette != null)
                {
                    BaseRoofCrease crease = pfette.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    if (crease != null)
                    {
                        string val = "";
                        if (!pfette.Bough.Attributes.GetValue("Purlin", ref val))
                        {
                            return;
                        }

                        int iTag = -1;
                        // A missing TempIndex leaves iTag at -1, which StNFindPurlin then compares
                        // with each purlin's own TempIndex.
                        pfette.Bough.Attributes.GetValue("TempIndex", ref iTag);
                        RoofSection section = null;
                        // section stays null when the crease has no BaseRoofSection ancestor, and
                        // the ridge and inferior cases then change nothing.
                        BaseRoofSection bSect = crease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                        if (bSect != null)
                        {
                            section = bSect.SectionProperties.Data;
                        }

                        // The switch compares case-sensitively, while StNFindPurlin ignores case.
                        switch (val)
                        {
                            case "TypRidgePurlin":
                                if (section != null)
                                {
                                    section.RidgePurlin.ToCreate = true;
                                }
                                break;

                            case "TypPurlin":

                                // StBeforeDelete stores the removed template in Tag. Here a copy
                                // of it goes back into the crease's Purlins only when no purlin of
                                // this type with the same TempIndex is found among the crease's
                                // children. Example: Tag holds a template and StNFindPurlin
                                // returns an empty list, so one copy is added.
                                TemplatePurlin t = pfette.Tag as TemplatePurlin;
                                if (t != null)
                                {
                                    //suche alle Pfetten in der Liste mit dem Tag, wenn es schon eine Pfette gibt, dann lass in Ruhe
                                    BaseObjectCollList collList = crease.FindChildren(typeof(FenviVan.MelvaTix.Elements.Beams.BeamPurlin), false);
                                    List<FenviVan.MelvaTix.Elements.Beams.BeamPurlin> liste = StNFindPurlin(val, iTag, collList);
                                    if (liste.Count < 1)
                                    {
                                        TemplatePurlin pur = new TemplatePurlin();
                                        pur.CopyValuesFrom(t);

                                        crease.CreaseProperties.Data.Purlins.Add(pur);
                                    }
                                }
                                break;

                            case "TypInfPurlin":
                                if (section != null)
                                {
                                    // The inferior purlin's size x takes the beam width;
                                    // StBeforeDelete sets it back to 0.
                                    section.InferiorPurlin.Size.x = pfette.BeamProperties.Width;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }
        }


        private static void StBeforeDelete(AECElement aecEle)
        {
            try
            {
                FenviVan.MelvaTix.Elements.Beams.BeamPurlin pfette = aecEle as FenviVan.MelvaTix.Elements.Beams.BeamPurlin;
                if (pfette != null)
                {
                    //holen des Crease über Parenthierachie, da die Purlins nicht mehr "hart" an Crease gebunden sind
                    BaseRoofCrease crease = pfette.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    if (crease != null)
                    {
                        BaseObjectCollList collList = crease.FindChildren(typeof(FenviVan.MelvaTix.Elements.Beams.BeamPurlin), false);
                        string val = "";
                        NcAttribute attA = pfette.Bough.Attributes.Find("Purlin");

                        if (attA != null)
                        {
                            val = attA.mVal;
                        }

                        // A missing TempIndex leaves iTag at 0, so the TypPurlin case below acts
                        // on template index 0.
                        int iTag = 0;
                        pfette.Bough.Attributes.GetValue("TempIndex", ref iTag);
                        List<FenviVan.MelvaTix.Elements.Beams.BeamPurlin> liste = StNFindPurlin(val, iTag, collList);
                        // Exactly one match undoes the setting tied to this purlin's type. With
                        // several matches, each of them is flagged with SetManuel instead, and no
                        // match changes nothing.
                        if (liste.Count == 1)
                        {
                            RoofSection section = null;
                            BaseRoofSection bSect = (crease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection);
                            if (bSect != null)
                            {
                                section = bSect.SectionProperties.Data;
                            }

                            NcAttribute attB = pfette.Bough.Attributes.Find("Purlin");
                            if (attB != null)
                            {
                                switch (attB.mVal)
                                {
                                    case "TypRidgePurlin":
                                        if (section != null)
                                        {
                                            section.RidgePurlin.ToCreate = false;
                                        }

                                        break;

                                    case "TypPurlin":

                                        //suche die Purlin aus den Purlin Einstellungen in der Krone und lösche sie sobald gefunden
                                        for (int i = 0; i < crease.CreaseProperties.Data.Purlins.Count; i++)
                                        {
                                            if (i == iTag)
                                            {
                                                pfette.Tag = crease.CreaseProperties.Data.Purlins[iTag];
                                                crease.CreaseProperties.Data.Purlins.RemoveAt(iTag);
                                            }
                                        }
                                        break;

                                    case "TypInfPurlin":
                                        if (section != null)
                                        {
                                            // Resets the width that StAfterInsert copies in from
                                            // the beam.
                                            section.InferiorPurlin.Size.x = 0.0;
                                        }
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            if (liste.Count > 1)
                            {
                                foreach (FenviVan.MelvaTix.Elements.Beams.BeamPurlin b in liste)
                                {
                                    b.SetManuel(ComponentManuelFlags.geometrical);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any error ends here and is only logged; this includes a null list from
                // StNFindPurlin, which fails at its Count.
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }
        }
    }
}
