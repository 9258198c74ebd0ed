namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
    /// <summary>
    /// Art der Joints
    /// </summary>
    public enum eBirdmouthPlaceType
    {
        /// <summary>
        /// Automatische Wahl des Verbindungstypes(Standardmässig bei neuen Sparren)
        /// </summary>
        eAutomatic,
        /// <summary>
        /// Sparren gehen komplet durch nur der unter teil wird eingepasst(Kehlbaude)
        /// </summary>
        eHipValleyRafterToPurlin,
        /// <summary>
        /// Eine Seite wird komplet durchgelasst die andere wird angeschnitten
        /// </summary>
        eSupportingPlanes
    }
}
