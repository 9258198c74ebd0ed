/*
 * Plain holder for one roof crease's pitch, overhang and height. RoofCreaseSet creates one for
 * each crease of a roof section type, and the constructor and setters store the values without any
 * check.
 */
namespace App.Planning
{
    internal class CreaseInfo
    {
        private double m_dPitch;
        private double m_dOverhang;
        private double m_dHeight;

        internal CreaseInfo(double pitch, double overhang, double height)
        {
            Pitch = pitch;
            Overhang = overhang;
            Height = height;
        }

        internal double Pitch
        {
            get { return m_dPitch; }
            set { m_dPitch = value; }
        }

        internal double Height
        {
            get { return m_dHeight; }
            set { m_dHeight = value; }
        }

        internal double Overhang
        {
            get { return m_dOverhang; }
            set { m_dOverhang = value; }
        }
    }
}
