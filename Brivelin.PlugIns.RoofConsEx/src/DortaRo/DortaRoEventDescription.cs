/*
 * Event codes: nothing is 0 and finishedCutNcElements follows as 1.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyCore;
using DortaRo.Elements;
using DortaRo.Elements.BarTools;



namespace DortaRo
{
    public enum DortaRoEventDescription
    {
        nothing = 0,
        finishedCutNcElements
    }
}
