/*
 * Builds a Construction from an INI-style AFM file, and builds a preview (name plus a sibling .bmp
 * image) for the file picker. Load reads the general flags first, then calls LoadRaster,
 * LoadParameters, LoadSize and LoadFrame in that order, then reads numbered casement sections. The
 * order matters: parameters look up raster points and the raster size, and LoadSize picks its
 * width and height from the parameters already loaded. Most lengths in the file are multiplied by
 * 0.01 on the way in. Each Load helper is static and only writes into the Construction it is
 * given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.OpeningConstruction
{

    /// <summary>
    /// Concrete implementierung eines Construction-Loader der AFM-Format.
    /// </summary>
    public class AfmFileLoader : IConstructionLoader
    {
        #region Constants

        // AFM-Properties
        private const string SECTION_GENERAL = "Allgemeines";

        /// <summary>
        /// Keys read from SECTION_GENERAL: GENERAL_TYPE holds a flag and a parapet height,
        /// GENERAL_CONST the door flag passed to the Construction constructor.
        /// </summary>
        private const string GENERAL_NAME = "Name";
        private const string GENERAL_TYPE = "BRH";
        private const string GENERAL_CONST = "Tuer";

        /// <summary>
        /// SECTION_RASTER holds keys X1..Xn and Y1..Yn with the raster field sizes;
        /// SECTION_RASTER_SIZE is the prefix of the numbered parameter sections.
        /// </summary>
        private const string SECTION_RASTER = "Achsen";
        private const string SECTION_RASTER_SIZE = "Masz";

        /// <summary>
        /// Keys inside one parameter section; SIZE_NODES is followed by 1, 2 or 3 to form the node
        /// keys.
        /// </summary>
        private const string SIZE_NAME = "Name";
        private const string SIZE_LENGTH = "Laenge";
        private const string SIZE_NODES = "Knoten";
        private const string SIZE_NODES_FIXED = "Fixed";

        /// <summary>
        /// The frame section also holds numbered Z keys, which LoadElements reads.
        /// </summary>
        private const string SECTION_FRAME = "Rahmen";

        private const string FRAME_NAME = "Name";
        private const string FRAME_DEPTH = "Rahmendicke";
        private const string FRAME_DEFAULTS = "RahmenDefaults";


        /// <summary>
        /// Prefix of the numbered casement sections read by Load, starting at 1.
        /// </summary>
        private const string SECTION_CASEMENT = "Fluegel";

        private const string CASEMENT_TYPE = "Typ";
        private const string CASEMENT_NAME = "Name";
        private const string CASEMENT_DEPTH = "Rahmendicke";
        private const string CASEMENT_OFFSET = "Z-Versatz";
        private const string CASEMENT_NODE = "Knoten";
        private const string CASEMENT_NODE_BLO = "KnotenAL";
        private const string CASEMENT_NODE_BRO = "KnotenAR";
        private const string CASEMENT_CREATE_FRAME = "Mit Rahmen";
        private const string CASEMENT_OPEN_SIDE = "OeffSeite";
        private const string CASEMENT_TYPE2 = "Gangart";
        private const string CASEMENT_HINGE = "Anschlag";
        private const string CASEMENT_OPENS_FIRST = "ZuerstAufgehend";
        private const string CASEMENT_DOOR = "TuerElem";

        /// <summary>
        /// Arch keys, read only for CasementArch instances that are not UpperParabola.
        /// </summary>
        private const string CASEMENT_ARCH_FACTOR = "Korbbogen";
        private const string CASEMENT_ARCH_RISE = "Stich";
        private const string CASEMENT_ARCH_RISE2 = "Stich unten";

        private const string CASEMENT_HALF_MIRROR = "Gespiegelt";

        /// <summary>
        /// Parameter names that LoadSize looks for, compared without regard to case.
        /// </summary>
        private const string PARAM_WIDTH = "Breite";
        private const string PARAM_HEIGHT = "Hoehe";

        #endregion

        #region Construction

        /// <summary>
        /// Erstellt eine neue Instanz von <see cref="AfmFileLoader"/>.
        /// </summary>
        public AfmFileLoader()
        {

            // Exactly one supported file type is registered here: the .afm extension with its
            // localized description.
            fileTypeDescriptions = new FileTypeDescriptionList(1);
            fileTypeDescriptions.Add(new FileTypeDescription(ResourceHelper.GetString("strAfmFileDescription"), ".afm"));
        }

        #endregion

        #region IConstructionLoader Members

        /// <summary>
        /// Filled once in the constructor and returned as is by SupportedFileTypes.
        /// </summary>
        private readonly FileTypeDescriptionList fileTypeDescriptions;

        /// <summary>
        /// Gets the ConstructionLoader's name.
        /// </summary>
        public virtual string Name
        {
            // Fixed display name for this loader; it does not depend on the file being loaded.
            get { return "ArCon Window Construction Loader"; }
        }

        /// <summary>
        /// Gets the <see cref="FileTypeDescriptionList"/> that describes which
        /// files types are supported by this Loader.
        /// </summary>
        public virtual FileTypeDescriptionList SupportedFileTypes
        {
            get { return fileTypeDescriptions; }
        }

        /// <summary>
        /// Erstellt eine <see cref="PreviewInfo"/> von der angegebenen ConstructionFile.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public PreviewInfo CreatePreviewInfo(string file)
        {
            // A missing file gives null rather than an exception, so callers must check for null.
            if (!File.Exists(file))
                return null;

            IniFile ini = new IniFile();
            ini.Read(file);

            // Only the name is read from the file here; the rest of the construction is not parsed
            // for a preview.
            string name = ini.GetValue(SECTION_GENERAL, GENERAL_NAME, string.Empty);

            // The preview picture is a file with the same path and base name but a .bmp extension,
            // e.g. door.afm is paired with door.bmp.
            string pictureFile = Path.ChangeExtension(file, ".bmp");
            Image picture = null;
            try
            {
                if (File.Exists(pictureFile))
                    picture = Image.FromFile(pictureFile);
            }
            catch (Exception e)
            {
                // A picture that cannot be loaded is logged, and picture stays null, so the
                // preview is still created without an image.
                Logging.Log(this, "CreatePreviewInfo", e);
            }

            return new PreviewInfo(name, ResourceHelper.GetString("strAfmFileDescription"), picture);
        }

        /// <summary>
        /// Loads a Construction from file.
        /// </summary>
        /// <param name="fileName">The name of the file to load the construction from.</param>
        /// <returns>A <see cref="Construction"/> instance or null.</returns>
        public virtual Construction Load(string fileName)
        {
            // Any exception while reading is logged and turns into a null return, so a broken file
            // never propagates an exception to the caller.
            try
            {
                if (!File.Exists(fileName))
                    return null;

                IniFile ini = new IniFile();
                ini.Read(fileName);

                // The door flag stays false unless the key is present in SECTION_GENERAL.
                bool isDoor = false;
                if (ini.KeyExists(SECTION_GENERAL, GENERAL_CONST))
                    isDoor = ini.GetValue(SECTION_GENERAL, GENERAL_CONST, false);
                Construction construction = new Construction(isDoor);
                // The Construction's own name is passed as the default, so an AFM file without a
                // name keeps whatever name the constructor set.
                construction.Name = ini.GetValue(SECTION_GENERAL, GENERAL_NAME, construction.Name);

                // GENERAL_TYPE holds two numbers: a flag (any nonzero value turns on
                // UseParapetHeight) and the height, which is stored as read, without the 0.01
                // scaling used elsewhere.
                double[] paraphetValues = ini.GetValues(SECTION_GENERAL, GENERAL_TYPE, new double[] { 0, 0 });
                if (paraphetValues.Length >= 2)
                {
                    construction.UseParapetHeight = paraphetValues[0] != 0;
                    construction.ParapetHeight = paraphetValues[1];
                }

                // LoadRaster must run first because LoadParameters calls Raster.GetRasterPoint and
                // reads Raster.Width and Raster.Height.
                LoadRaster(ini, construction);
                LoadParameters(ini, construction);
                // LoadSize works on the parameter list just built and removes the width and height
                // parameters from it.
                LoadSize(construction);
                LoadFrame(ini, construction);

                // Casement sections are numbered from 1; the loop stops at the first missing
                // number, so a gap in the numbering ends the reading of casements.
                int section = 1;
                string casementSection = string.Format("{0}{1}", SECTION_CASEMENT, section);
                while (ini.SectionExists(casementSection))
                {
                    // The default pair {1, 1} selects a rectangular casement when the type key is
                    // absent.
                    double[] casementType = ini.GetValues(casementSection, CASEMENT_TYPE, new double[] { 1, 1 });
                    if (casementType.Length >= 2)
                    {
                        Casement casement = null;
                        // The two type numbers together choose the casement class; e.g. 2 and 3
                        // give a lower-parabola arch, 5 and 6 an upper-parabola arch. Any other
                        // pair leaves casement null, and that section is skipped.
                        if (casementType[0] == 1 && casementType[1] == 1)
                            casement = new CasementRectangle(construction);
                        else if (casementType[0] == 1 && casementType[1] == 2)
                            casement = new CasementPolygon(construction);
                        else if (casementType[0] == 2 && casementType[1] == 3)
                            casement = new CasementArch(construction, ArchType.LowerParabola);
                        else if (casementType[0] == 3 && casementType[1] == 4)
                            casement = new CasementCircle(construction);
                        else if (casementType[0] == 5 && casementType[1] == 6)
                            casement = new CasementArch(construction, ArchType.UpperParabola);
                        else if (casementType[0] == 4 && casementType[1] == 5)
                            casement = new CasementArchHalf(construction, ArchType.LowerParabola);
                        else if (casementType[0] == 6 && casementType[1] == 7)
                            casement = new CasementArchHalf(construction, ArchType.UpperParabola);

                        if (casement != null)
                        {
                            // The common casement data is read first; the class-specific readers
                            // below only add to it.
                            LoadCasement(ini, casementSection, construction, casement);

                            // The three type checks are independent ifs, so a casement gets every
                            // reader whose type it matches.
                            if (casement is CasementPolygon)
                                LoadCasementPolygon(ini, casementSection, casement as CasementPolygon);

                            if (casement is CasementArch)
                                LoadCasementArch(ini, casementSection, casement as CasementArch);

                            if (casement is CasementArchHalf)
                                LoadCasementArch2(ini, casementSection, casement as CasementArchHalf);

                            // A casement is added only after all its data is loaded.
                            construction.Casements.Add(casement);
                        }
                    }

                    // The counter moves on even when a section was skipped, so an unknown type
                    // does not stop the loop.
                    section++;
                    casementSection = string.Format("{0}{1}", SECTION_CASEMENT, section);
                }

                // Runs once, after all frame elements and casements exist.
                construction.ValidateElementNames();

                return construction;
            }
            catch (Exception e)
            {
                Logging.Log(this, "Load", e.ToString());
                return null;
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Reads X1, X2, ... until the first missing key, then Y1, Y2, ... the same way; each value
        /// is scaled by 0.01, e.g. X1=120 adds a field of 1.2.
        /// </summary>
        private static void LoadRaster(IniFile ini, Construction construction)
        {
            int index = 1;
            string key = string.Format("X{0}", index);

            while (ini.KeyExists(SECTION_RASTER, key))
            {
                // The default 100 is passed to GetValue, but the call only happens after KeyExists
                // has confirmed the key.
                construction.Raster.FieldsX.Add(ini.GetValue(SECTION_RASTER, key, 100) * 0.01);
                index++;
                key = string.Format("X{0}", index);
            }

            index = 1;
            key = string.Format("Y{0}", index);

            while (ini.KeyExists(SECTION_RASTER, key))
            {
                construction.Raster.FieldsY.Add(ini.GetValue(SECTION_RASTER, key, 100) * 0.01);
                index++;
                key = string.Format("Y{0}", index);
            }
        }

        /// <summary>
        /// Builds one Parameter per numbered SECTION_RASTER_SIZE section, stopping at the first
        /// missing number. A node entry with four or more values turns the parameter into a
        /// ParameterFrame. Otherwise it becomes a ParameterRaster.
        /// </summary>
        private static void LoadParameters(IniFile ini, Construction construction)
        {
            int index = 1;
            string section = string.Format("{0}{1}", SECTION_RASTER_SIZE, index);

            while (ini.SectionExists(section))
            {
                // A section without a name gets "Param" plus its index, e.g. "Param3" for the
                // third section.
                string name = ini.GetValue(section, SIZE_NAME, "Param" + index.ToString());
                // Two values are used: lengths[0] is the length and lengths[1] the distance, both
                // scaled by 0.01 when the parameter is created.
                double[] lengths = ini.GetValues(section, SIZE_LENGTH, new double[] { 100, 40 });

                int x1, y1, x2, y2;
                int fixedLength = -1;
                int fixedWide = -1;
                bool hasParameter = false;
                double fixDistance = 0;
                double fixWide = 0;

                // The first two values of each node key are raster node indices; a third and
                // fourth value, when present, are offsets that mark a frame-bound parameter.
                double[] nodeValues = ini.GetValues(section, SIZE_NODES + "1", new double[2]);
                x1 = Convert.ToInt32(nodeValues[0]);
                y1 = Convert.ToInt32(nodeValues[1]);
                if (nodeValues.Length >= 4)
                {
                    fixDistance = nodeValues[2] * 0.01;
                    fixWide = nodeValues[3] * 0.01;
                    hasParameter = true;
                }
                // If more than one node carries offsets, the later node's offsets overwrite the
                // earlier ones, so the last node with four values wins.
                nodeValues = ini.GetValues(section, SIZE_NODES + "2", new double[2]);
                x2 = Convert.ToInt32(nodeValues[0]);
                y2 = Convert.ToInt32(nodeValues[1]);
                if (nodeValues.Length >= 4)
                {
                    fixDistance = nodeValues[2] * 0.01;
                    fixWide = nodeValues[3] * 0.01;
                    hasParameter = true;
                }

                // A third node key marks a three-node parameter; its first two values fill
                // fixedLength and fixedWide, which otherwise stay -1.
                bool is3dim = ini.KeyExists(section, SIZE_NODES + "3");
                if (is3dim)
                {
                    nodeValues = ini.GetValues(section, SIZE_NODES + "3", new double[2]);
                    fixedLength = Convert.ToInt32(nodeValues[0]);
                    fixedWide = Convert.ToInt32(nodeValues[1]);
                    if (nodeValues.Length >= 4)
                    {
                        fixDistance = nodeValues[2] * 0.01;
                        fixWide = nodeValues[3] * 0.01;
                        hasParameter = true;
                    }
                }

                Parameter p;
                if (hasParameter)
                {
                    bool changeSign;

                    // The sign of the distance depends on which offset is used: with no X offset
                    // it follows the Y offset and x1, otherwise the X offset and y1. E.g.
                    // fixDistance 0, fixWide -0.05 and x1 = 2 gives changeSign true.
                    if (Util.NearZero(fixDistance))
                    {
                        if (fixWide < 0)
                            changeSign = (x1 > 0);
                        else
                            changeSign = (x1 == 0);
                    }
                    else
                    {
                        if (fixDistance < 0)
                            changeSign = (y1 == 0);
                        else
                            changeSign = (y1 > 0);
                    }

                    // Forces the sign of the stored distance rather than toggling it, e.g. with
                    // changeSign true both 40 and -40 end up as -40, then -0.4 after scaling.
                    if (changeSign && lengths[1] > 0)
                        lengths[1] *= -1;
                    else if (!changeSign && lengths[1] < 0)
                        lengths[1] *= -1;

                    // The length is made positive, while the distance keeps the sign chosen above.
                    p = new ParameterFrame(construction, name, x1, y1, x2, y2,
                        fixedLength, fixedWide, Util.Abs(lengths[0] * 0.01), lengths[1] * 0.01);

                    // fixDistance und fixWide können 0 sein
                    {
                        // FramePos is the raster point of the first node moved by the two offsets;
                        // with both offsets zero it is just that raster point.
                        Vector2 frameNodePos = construction.Raster.GetRasterPoint(x1, y1);
                        ((ParameterFrame)p).FramePos.x = frameNodePos.x + fixDistance;
                        ((ParameterFrame)p).FramePos.y = frameNodePos.y + fixWide;
                    }

                    ((ParameterFrame)p).RefSize.x = construction.Raster.Width;
                    ((ParameterFrame)p).RefSize.y = construction.Raster.Height;
                }
                else
                    p = new ParameterRaster(construction, name, x1, y1, x2, y2, fixedLength, fixedWide,
                        Util.Abs(lengths[0] * 0.01), Util.Abs(lengths[1] * 0.01));

                // The first value is the FixedLengthsOnly flag and every further value is a fixed
                // length, e.g. "1, 50, 75" gives FixedLengthsOnly true with lengths 0.5 and 0.75.
                // A single value is ignored.
                if (ini.KeyExists(section, SIZE_NODES_FIXED))
                {
                    double[] alf = ini.GetValues(section, SIZE_NODES_FIXED, null);
                    if (alf.Length >= 2)
                    {
                        p.FixedLengthsOnly = (alf[0] != 0);
                        for (int i = 1; i < alf.Length; i++)
                            p.FixedLengths.Add(alf[i] * 0.01);
                    }
                }

                // Sollte dies passieren, so muss das AFM-File überarbeitet werden.
                if (p.IsHorizontal)
                {
                    // Only raster parameters are adjusted; frame parameters already got their sign
                    // above. Each true condition negates Distance once, so two true conditions
                    // cancel. E.g. Node0 (0,0), Node1 (3,0), two nodes: both conditions hold and
                    // the sign stays unchanged.
                    if (!hasParameter)
                    {
                        if (p.Node0.NodeX < p.Node1.NodeX)
                            p.Distance *= -1;
                        if (!is3dim && p.Node0.NodeY == 0)
                            p.Distance *= -1;
                        else if (is3dim && p.Node0.NodeY > 0)
                            p.Distance *= -1;
                    }
                }
                else if (p.IsVertical)
                {
                    if (!hasParameter)
                    {
                        // Same rule as the horizontal case with the axes swapped: the node order
                        // is judged on Y, and the position test on X.
                        if (p.Node0.NodeY > p.Node1.NodeY)
                            p.Distance *= -1;
                        if (!is3dim && p.Node0.NodeX == 0)
                            p.Distance *= -1;
                        else if (is3dim && p.Node0.NodeX > 0)
                            p.Distance *= -1;
                    }
                }

                // Every section that was read adds a parameter, including the ones that LoadSize
                // later removes as width or height.
                construction.Parameters.Add(p);

                index++;
                section = string.Format("{0}{1}", SECTION_RASTER_SIZE, index);
            }
        }

        /// <summary>
        /// Reads the frame name, the default profile and then the frame's Z elements into
        /// construction.Frame.
        /// </summary>
        private static void LoadFrame(IniFile ini, Construction construction)
        {
            construction.Frame.Name = ini.GetValue(SECTION_FRAME, FRAME_NAME, "");
            // The default depth of 4.0 is scaled like the file values, giving 0.04.
            construction.DefaultFrameProfile.Depth = ini.GetValue(SECTION_FRAME, FRAME_DEPTH, 4.0) * 0.01;

            // Only the first of the default values is used, as the profile width; the default 7
            // gives 0.07.
            double[] defaults = ini.GetValues(SECTION_FRAME, FRAME_DEFAULTS, new double[] { 7, 0, 0, 0, 0, 0 });
            construction.DefaultFrameProfile.Width = defaults[0] * 0.01;
            LoadElements(ini, SECTION_FRAME, construction, construction.Frame);
        }

        /// <summary>
        /// Reads keys Z1, Z2, ... of the given section until the first missing key, and adds the
        /// elements to the given frame, which is either the construction's frame or a casement. The
        /// number of values in a Z entry decides the element kind. Entries with any other count are
        /// skipped without error.
        /// </summary>
        private static void LoadElements(IniFile ini, string section, Construction construction, FrameBase frame)
        {
            int index = 1;
            string key = "Z" + index.ToString();

            while (ini.KeyExists(section, key))
            {
                double[] z = ini.GetValues(section, key, null);
                if (z != null)
                {
                    ElementBase frameElem = null;

                    // Seven values give an internal frame extension: z[0] is the position ID, z[1]
                    // and z[2] are the profile sizes scaled by 0.01.
                    if (z.Length == 7)
                    {
                        frameElem = new ElementFrameExtension(frame, frame.Profile);
                        frameElem.SetProfile(z[1] * 0.01, z[2] * 0.01);
                        ((ElementFrameExtension)frameElem).PosID = (int)z[0];
                        ((ElementFrameExtension)frameElem).External = false;
                    }
                    else if (z.Length == 9)
                    {
                        // Nine values give the same extension, but marked External.
                        frameElem = new ElementFrameExtension(frame, frame.Profile);
                        frameElem.SetProfile(z[1] * 0.01, z[2] * 0.01);
                        ((ElementFrameExtension)frameElem).PosID = (int)z[0];
                        ((ElementFrameExtension)frameElem).External = true;
                    }
                    else if (z.Length == 11) // Rasterelement
                    {
                        // Eleven values give a raster element running between node (z[0], z[1])
                        // and node (z[2], z[3]), with the profile in z[4] and z[5].
                        RasterNode node0 = new RasterNode(construction.Raster, (int)z[0], (int)z[1]);
                        RasterNode node1 = new RasterNode(construction.Raster, (int)z[2], (int)z[3]);
                        // Equal X indices mean the element runs vertically and becomes a mullion;
                        // anything else becomes a transom, including nodes that also differ in Y.
                        if (node0.NodeX == node1.NodeX)
                        {
                            frameElem = new ElementFrameMullion(frame, node0, node1);
                        }
                        else
                        {
                            frameElem = new ElementFrameTransom(frame, node0, node1);
                        }

                        frameElem.SetProfile(z[4] * 0.01, z[5] * 0.01);
                    }

                    if (frameElem != null)
                        frame.Elements.Add(frameElem);
                }

                index++;
                key = string.Format("Z{0}", index);
            }
        }

        /// <summary>
        /// Reads the data common to every casement kind, ending with its own Z elements through
        /// LoadElements.
        /// </summary>
        private static void LoadCasement(IniFile ini, string section, Construction construction, Casement casement)
        {
            casement.Name = ini.GetValue(section, CASEMENT_NAME, "");

            // The casement's depth and width come from its own section, with the same defaults as
            // the frame: 0.04 and 0.07.
            double depth = ini.GetValue(section, CASEMENT_DEPTH, 4.0) * 0.01;
            double[] defaults = ini.GetValues(section, FRAME_DEFAULTS, new double[] { 7, 0, 0, 0, 0, 0 });
            casement.SetProfile(defaults[0] * 0.01, depth);
            // The offset is scaled and negated, e.g. a file value of 5 becomes -0.05.
            casement.DepthOffset = ini.GetValue(section, CASEMENT_OFFSET, 0.0) * -0.01;

            double[] casementNode1Values = ini.GetValues(section, CASEMENT_NODE + "1", new double[] { 0, 0 });
            double[] casementNode2Values = ini.GetValues(section, CASEMENT_NODE + "2", new double[] { 0, 0 });

            // Taking the minimum and maximum per axis lets the two corner nodes appear in either
            // order, e.g. nodes (3,2) and (1,0) give left-bottom (1,0) and right-top (3,2).
            casement.NodeLeftBottom.NodeX = (int)Util.Min(casementNode1Values[0], casementNode2Values[0]);
            casement.NodeLeftBottom.NodeY = (int)Util.Min(casementNode1Values[1], casementNode2Values[1]);
            casement.NodeRightTop.NodeX = (int)Util.Max(casementNode1Values[0], casementNode2Values[0]);
            casement.NodeRightTop.NodeY = (int)Util.Max(casementNode1Values[1], casementNode2Values[1]);

            // The outside nodes are created only when their keys exist; otherwise the casement
            // keeps whatever NodeLeftOutside and NodeRightOutside already held.
            if (ini.KeyExists(section, CASEMENT_NODE_BLO))
            {
                casement.NodeLeftOutside = new RasterNode(construction.Raster);
                casementNode1Values = ini.GetValues(section, CASEMENT_NODE_BLO, new double[] { 0, 0 });
                casement.NodeLeftOutside.NodeX = (int)casementNode1Values[0];
                casement.NodeLeftOutside.NodeY = (int)casementNode1Values[1];
            }

            if (ini.KeyExists(section, CASEMENT_NODE_BRO))
            {
                casement.NodeRightOutside = new RasterNode(construction.Raster);
                casementNode2Values = ini.GetValues(section, CASEMENT_NODE_BRO, new double[] { 0, 0 });
                casement.NodeRightOutside.NodeX = (int)casementNode2Values[0];
                casement.NodeRightOutside.NodeY = (int)casementNode2Values[1];
            }

            // Empty or unknown codes map to the fallbacks of the helper methods: Fixed for the
            // type and Left for the hinge.
            casement.Type = StringToCasementType(ini.GetValue(section, CASEMENT_TYPE2, ""));
            casement.Hinge = StringToHingePlacement(ini.GetValue(section, CASEMENT_HINGE, ""));

            // CreateFrame and OpensFirst default to true when their keys are missing.
            casement.CreateFrame = ini.GetValue(section, CASEMENT_CREATE_FRAME, true);
            casement.OpensFirst = ini.GetValue(section, CASEMENT_OPENS_FIRST, true);
            // Only the outward code yields true, so a missing key means opening inward.
            casement.OpensOutside = StringToOpenSide(ini.GetValue(section, CASEMENT_OPEN_SIDE, ""));

            // IsDoor is written only when the key exists, so otherwise the casement keeps its
            // current value.
            if (ini.KeyExists(section, CASEMENT_DOOR))
                casement.IsDoor = ini.GetValue(section, CASEMENT_DOOR, false);

            // Elements are read last, after the profile and nodes of the casement are set.
            LoadElements(ini, section, construction, casement);
        }

        /// <summary>
        /// Reads the corner shifts of a polygon casement from keys X1..X4 and Y1..Y4, using only
        /// the first value of each and scaling it by 0.01. The sign applied differs per corner and
        /// axis: X2, X4, Y1 and Y2 are negated, e.g. X2 = 10 gives p2.x = -0.1. A missing key
        /// leaves a zero shift.
        /// </summary>
        private static void LoadCasementPolygon(IniFile ini, string section, CasementPolygon casement)
        {
            double[] xSkew = ini.GetValues(section, "X1", new double[] { 0, 0 });
            casement.Translation.p1.x = xSkew[0] * 0.01;
            xSkew = ini.GetValues(section, "X2", new double[] { 0, 0 });
            casement.Translation.p2.x = -xSkew[0] * 0.01;
            xSkew = ini.GetValues(section, "X3", new double[] { 0, 0 });
            casement.Translation.p3.x = xSkew[0] * 0.01;
            xSkew = ini.GetValues(section, "X4", new double[] { 0, 0 });
            casement.Translation.p4.x = -xSkew[0] * 0.01;

            xSkew = ini.GetValues(section, "Y1", new double[] { 0, 0 });
            casement.Translation.p1.y = -xSkew[0] * 0.01;
            xSkew = ini.GetValues(section, "Y2", new double[] { 0, 0 });
            casement.Translation.p2.y = -xSkew[0] * 0.01;
            xSkew = ini.GetValues(section, "Y3", new double[] { 0, 0 });
            casement.Translation.p3.y = xSkew[0] * 0.01;
            xSkew = ini.GetValues(section, "Y4", new double[] { 0, 0 });
            casement.Translation.p4.y = xSkew[0] * 0.01;
        }

        private static void LoadCasementArch(IniFile ini, string section, CasementArch casement)
        {
            // Upper-parabola arches ignore the rise keys in the file and always get zero rises.
            if (casement.ArchType == ArchType.UpperParabola)
            {
                casement.ArchRiseTop = 0.0;
                casement.ArchRiseBottom = 0.0;
            }
            else
            {
                casement.ArchRiseTop = ini.GetValue(section, CASEMENT_ARCH_RISE, 0.0) * 0.01;
                casement.ArchRiseBottom = ini.GetValue(section, CASEMENT_ARCH_RISE2, 0.0) * 0.01;
                // For other arches the flag chooses between Corbel and LowerParabola, overwriting
                // the ArchType set when the casement was created.
                bool corbel = ini.GetValue(section, CASEMENT_ARCH_FACTOR, false);
                if (corbel)
                    casement.ArchType = ArchType.Corbel;
                else
                    casement.ArchType = ArchType.LowerParabola;
            }
        }

        private static void LoadCasementArch2(IniFile ini, string section, CasementArchHalf casement)
        {
            // Half arches read only the mirror flag; their rise values are not read from the file.
            casement.Mirrored = ini.GetValue(section, CASEMENT_HALF_MIRROR, false);
        }

        /// <summary>
        /// Matches the code exactly but without regard to case, so "hsk" maps the same as "HSK" and
        /// does not match "HS". An empty or unknown code falls back to Fixed.
        /// </summary>
        private static CasementType StringToCasementType(string value)
        {
            if (string.Compare(value, "Fe", true) == 0)
                return CasementType.Fixed;
            if (string.Compare(value, "Dr", true) == 0)
                return CasementType.Turning;
            if (string.Compare(value, "Ki", true) == 0)
                return CasementType.TurningTilting;
            if (string.Compare(value, "Kl", true) == 0)
                return CasementType.Tilting;
            if (string.Compare(value, "DK", true) == 0)
                return CasementType.Sliding;
            if (string.Compare(value, "HD", true) == 0)
                return CasementType.LiftSliding;
            if (string.Compare(value, "Sw", true) == 0)
                return CasementType.Pivoting;
            if (string.Compare(value, "We", true) == 0)
                return CasementType.CenterRotating;
            if (string.Compare(value, "Sc", true) == 0)
                return CasementType.Folding;
            if (string.Compare(value, "HS", true) == 0)
                return CasementType.LiftSlidingAndFolding;
            if (string.Compare(value, "Fa", true) == 0)
                return CasementType.Awning;
            if (string.Compare(value, "HSK", true) == 0)
                return CasementType.LiftSlidingAndTitling;
            if (string.Compare(value, "Pen", true) == 0)
                return CasementType.PendularTilting;
            return CasementType.Fixed;
        }

        /// <summary>
        /// Case-insensitive match of the hinge code; anything unknown, including an empty string,
        /// gives Left.
        /// </summary>
        private static HingePlacement StringToHingePlacement(string value)
        {
            if (string.Compare(value, "Li", true) == 0)
                return HingePlacement.Left;
            if (string.Compare(value, "Re", true) == 0)
                return HingePlacement.Right;
            if (string.Compare(value, "Ob", true) == 0)
                return HingePlacement.Top;
            if (string.Compare(value, "Un", true) == 0)
                return HingePlacement.Bottom;
            return HingePlacement.Left;
        }

        /// <summary>
        /// Returns true only for the outward code; the inward code and any other value give false.
        /// </summary>
        private static bool StringToOpenSide(string value)
        {
            if (string.Compare(value, "In", true) == 0)
                return false;
            if (string.Compare(value, "Au", true) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Soll sowohl Breite als auch Höhe abgreifen.
        /// Wird zuerst das alte AFM-Datenformat geladen, welches keine
        /// Parameter-Namen kennt, so wird die erste horizontale resp. die
        /// erste vertikale Bemassung als 'Width' oder als 'Height' interpretiert.
        /// </summary>
        /// <param name="construction"></param>
        private static void LoadSize(Construction construction)
        {
            // Two passes over the parameters, the first for width and the second for height. A
            // parameter whose name matches PARAM_WIDTH or PARAM_HEIGHT (case ignored) ends its
            // pass at once. Otherwise the longest candidate is used.
            Parameter param = null;
            int index = -1;

            // Breite
            double size = 0;
            for (int i = 0; i < construction.Parameters.Count; i++)
            {
                Parameter p = construction.Parameters[i];
                // Vertical parameters are never width candidates; null entries are skipped.
                if (p == null || p.IsVertical)
                    continue;

                if (string.Compare(p.Name, PARAM_WIDTH, true) == 0)
                {
                    param = p;
                    break;
                }

                // The strict comparison keeps the first of several equal lengths, and never picks
                // a length of zero or less because size starts at 0.
                if (p.Length > size)
                {
                    index = i;
                    size = p.Length;
                }
            }

            // A parameter found by name wins even if a longer one was seen before it.
            if (param == null && size != 0.0 && index >= 0)
                param = construction.Parameters[index];

            // Höhe
            Parameter param2 = null;
            index = -1;
            size = 0;

            for (int i = 0; i < construction.Parameters.Count; i++)
            {
                Parameter p = construction.Parameters[i];
                // Horizontal parameters are never height candidates.
                if (p == null || p.IsHorizontal)
                    continue;

                if (string.Compare(p.Name, PARAM_HEIGHT, true) == 0)
                {
                    param2 = p;
                    break;
                }

                if (p.Length > size)
                {
                    index = i;
                    size = p.Length;
                }
            }

            if (param2 == null && size != 0.0 && index >= 0)
                param2 = construction.Parameters[index];

            // Fertig
            if (param != null)
            {
                // The chosen parameters become the construction's Width and Height and are removed
                // from Parameters, so they are no longer ordinary parameters; e.g. lengths 1.2 and
                // 2.1 give Width 1.2 and Height 2.1.
                construction.Width = param.Length;
                construction.Parameters.Remove(param);
            }
            if (param2 != null)
            {
                construction.Height = param2.Length;
                construction.Parameters.Remove(param2);
            }
        }

        #endregion
    }
}
