using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Compression;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Attributes;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Controls.ColorSelection;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Sections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Serialization
{
	/// <summary>
	/// Class used to access an unmanaged CPU file
	/// </summary>
	/// <permission cref="System.Security.Permissions.PublicIdentityPermission">
	/// Public for all code.
	/// </permission>
	public class CypFile
	{
		#region Constants
		/// <summary>
		/// No visibility mask is defined for this base property.
		/// </summary>
		internal const int None = 0;

		/// <summary>
		/// Size of the file footer.
		/// </summary>
		internal const int CYP_FILE_FOOTER_SIZE = 6;

		/// <summary>
		/// One-offs use this label(when writing graphic objects
		/// that don't belong to a part).
		/// </summary>
		internal const UInt16 CYP_FILE_LABEL_SPAR = 1;

		/// <summary>
		/// The label used for items that directly descend from the hull graphic
		/// (like DDX_WELL_TIE and DDX_BENCH_TIE).
		/// </summary>
		internal const UInt16 CYP_FILE_LABEL_HULL = 2;
		#endregion

		#region CypFile Constructors
		/// <summary>
		/// Constructor for the <see cref="CypFile"/> class.
		/// </summary>
		public CypFile()
		{
		}
		#endregion
	} // Class
} // Namespace
