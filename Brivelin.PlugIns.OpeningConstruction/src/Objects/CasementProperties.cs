/*
 * Holds a private copy of a casement as the editable properties of a CasementObject. Each casement
 * kind is keyed by a member code from 0 to 6. Member derives the code from an existing casement,
 * and the internal constructor turns a code back into a new casement. Serialization stores the
 * concrete type name next to the casement so the right subclass can be restored. The class also
 * supplies a dialog page with icons that match the shape, and hooks for reading and writing
 * defaults.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Elements.OpeningConstruction;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Serialization;

////////////////////////////////////////////////////////////////////

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	[Serializable] 
	public class CasementProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// May be null after a failed deserialization, so callers of Casement must allow for null.
		/// </summary>
		private readonly Casement casement;

		#region "Constructors"
		/// <summary>
		/// The member code is taken from the original before cloning; for example, a thin half arch
		/// gives 6.
		/// </summary>
		public CasementProperties (Casement casement) : base (typeof (CasementObject), Member (casement))
		{
			this.casement = (Casement) casement.Clone ();
		} // CasementProperties

		// Used only internally
		internal CasementProperties (Construction construction, int member) : base (typeof (CasementObject), member)
		{
			// Codes match Member: 0 rectangle, 1 polygon, 2 circle, 3 and 5 thick and thin arch, 4
			// and 6 thick and thin half arch; codes 3 and 4 always build thick arches.
			switch (member)
			{
				case 0:
					casement = new CasementRectangle (construction);
					return;

				case 1:
					casement = new CasementPolygon (construction);
					return;

				case 2:
					casement = new CasementCircle (construction);
					return;

				case 3:
					casement = new CasementArch (construction, ArchType.Thick);
					return;

				case 4:
					casement = new CasementArchHalf (construction, ArchType.Thick);
					return;

				case 5:
					casement = new CasementArch (construction, ArchType.Thin);
					return;

				case 6:
					casement = new CasementArchHalf (construction, ArchType.Thin);
					return;

				default:
					// Any other code, including the -1 that Member returns for unknown kinds,
					// throws.
					throw new BaseArgumentOutOfRangeException ("subType");
			}
		} // CasementProperties

		public CasementProperties (CasementProperties source) : base (source)
		{
			if (source == null)
				throw new BaseArgumentNullException ("source", "Trying to initialize a 'CasementProperties' object using a null reference.");

			// A deep clone, so the two properties objects never share a casement.
			casement = (Casement) source.casement.Clone ();
		} // CasementProperties

		protected CasementProperties (SerializationInfo info, StreamingContext context) : base (info, context)
		{
			// The stored type description selects the concrete casement type to read back.
			String typeDescription = info.GetString ("casementType");
			try
			{
				Type type = Type.GetType (typeDescription);
				casement = (Casement) info.GetValue ("casement", type);
			}
			catch (Exception e)
			{
				// Any failure while reading is logged and leaves casement null instead of
				// propagating.
				Logging.Log (this, "Deserialization constructor.", e, LoggingType.Error);
				casement = null;
				return;
			}
		} // CasementProperties
		#endregion

		public Casement Casement
		{
			get { return casement; }
		} // Casement

		#region "Transactions"
		public override void CopyValuesTo (CyDialogData destination)
		{
			if (Object.ReferenceEquals (destination, null))
				throw new BaseArgumentNullException ("destination");

			// Copying onto itself does nothing.
			if (Object.ReferenceEquals (destination, this))
				return;

			CasementProperties casementProperties = destination as CasementProperties;
			if (casementProperties == null)
				throw new BaseArgumentException ("Parameter 'destination' is not of type 'CasementProperties'!");

			// Values are copied into the destination's existing casement; its reference is not
			// replaced.
			casement.CopyValuesTo (casementProperties.casement);
		} // CopyValuesTo
		#endregion

		#region "ICyDialogPageProvider interface implementations"
		public bool AddDialogPages (CyDialogPageArgs args)
		{
			if (args == null)
				return false;

			CasementPropertiesPage page = new CasementPropertiesPage ();

			// The half arch is tested before the full arch, as in Member; an arch type outside the
			// listed cases leaves the images unset.
			if (casement is CasementArchHalf)
			{
				CasementArchHalf Member = casement as CasementArchHalf;
				
				switch (Member.ArchType)
				{
					case ArchType.Thick:
						page.ListImage = ResourceHelper.LoadBitmap ("imgArchHalf32");
						page.TreeImage = ResourceHelper.LoadBitmap ("imgArchHalf16");
						break;

					case ArchType.Thin:
						page.ListImage = ResourceHelper.LoadBitmap ("imgArchHalfPointed32");
						page.TreeImage = ResourceHelper.LoadBitmap ("imgArchHalfPointed16");
						break;

					case ArchType.ThreeCentered:
						page.ListImage = ResourceHelper.LoadBitmap ("imgArchHalfThreeCentered32");
						page.TreeImage = ResourceHelper.LoadBitmap ("imgArchHalfThreeCentered16");
						break;
				}
			}
			else if (casement is CasementArch)
			{
				CasementArch Member = casement as CasementArch;
				
				switch (Member.ArchType)
				{
					case ArchType.Thick:
						page.ListImage = ResourceHelper.LoadBitmap ("imgArch32");
						page.TreeImage = ResourceHelper.LoadBitmap ("imgArch16");
						break;

					case ArchType.Thin:
						page.ListImage = ResourceHelper.LoadBitmap ("imgArchPointed32");
						page.TreeImage = ResourceHelper.LoadBitmap ("imgArchPointed16");
						break;

					case ArchType.ThreeCentered:
						page.ListImage = ResourceHelper.LoadBitmap ("imgArchThreeCentered32");
						page.TreeImage = ResourceHelper.LoadBitmap ("imgArchThreeCentered16");
						break;
				}
			}
			else if (casement is CasementCircle)
			{
				page.ListImage = ResourceHelper.LoadBitmap ("imgCircle32");
				page.TreeImage = ResourceHelper.LoadBitmap ("imgCircle16");
			}
			else if (casement is CasementPolygon)
			{
				page.ListImage = ResourceHelper.LoadBitmap ("imgPolygon32");
				page.TreeImage = ResourceHelper.LoadBitmap ("imgPolygon16");
			}
			else // Rectangle
			{
				page.ListImage = ResourceHelper.LoadBitmap ("imgRectangle32");
				page.TreeImage = ResourceHelper.LoadBitmap ("imgRectangle16");
			}

			// The page edits this instance directly.
			page.SetDataReference (this);

			// The page is nested under the parent node when one is given, otherwise added at the
			// container's top level.
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add (page);
			else
				args.PageContainer.PageNodes.Add (page);

			return true;
		} // AddDialogPages
		#endregion

		#region "ICyDialogDefaultsProvider interface implementations"
		/// <summary>
		/// Reads nothing; it only reports whether a configuration category was supplied.
		/// </summary>
		public bool ReadDefaults (CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory configurationCategory = eventArgs.ConfigCategory;
			if (configurationCategory == null)
				return false;

			return true;
		} // ReadDefaults

		public bool WriteDefaults (CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory configurationCategory = eventArgs.ConfigCategory;
			if (configurationCategory == null)
				return false;

			// Persists the configuration and returns whether that succeeded.
			return configurationCategory.Configuration.PersistChanges ();
		} // WriteDefaults
		#endregion

		#region "Cloneable interface implementations"
		public override Object Clone ()
		{
			return new CasementProperties (this);
		} // Clone
		#endregion

		#region "ISerializable interface implementations"
		[SecurityPermission (SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			// The type is written alongside the value so the deserialization constructor can
			// resolve it.
			info.AddValue ("casementType", Brivelin.PrilaZo.Serialization.Util.GetSmartTypeDescription (casement.GetType ()));
			info.AddValue ("casement", casement);
		} // GetObjectData
		#endregion

		/// <summary>
		/// Returns -1 for unknown kinds; any half arch or arch that is not thin, including
		/// three-centered, maps to the thick code 4 or 3.
		/// </summary>
		private static int Member (Casement casement)
		{
			if (casement is CasementRectangle)
				return 0;
			else if (casement is CasementPolygon)
				return 1;
			else if (casement is CasementCircle)
				return 2;
			else if (casement is CasementArchHalf)
			{
				CasementArchHalf archHalf = casement  as CasementArchHalf;

				if (archHalf.ArchType == ArchType.Thin)
					return 6;
				else
					return 4;
			}
			else if (casement is CasementArch)
			{
				CasementArch arch = casement as CasementArch;

				if (arch.ArchType == ArchType.Thin)
					return 5;
				else
					return 3;
			}
			else
				return -1;
		} // Member
	} // CasementProperties
} // namespace
