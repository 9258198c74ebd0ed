/*
 * Holds a story's name together with its roof values. The constructor sets only the name, and the
 * list starts empty.
 */
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
    public class StoryWithRoofElements
    {
        public string name = "";
        public List<RoofValues> objects = new List<RoofValues>();

        public StoryWithRoofElements(string name)
        {
            this.name = name;
        }
    }
}
