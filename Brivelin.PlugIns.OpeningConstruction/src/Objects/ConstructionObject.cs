using System;
using System.CodeDom;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ContextMenu = System.Windows.Forms.ContextMenu;
using StringBuilder = System.Text.StringBuilder;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Controls;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PlugIns.OpeningConstruction;


#pragma warning disable CA1416

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	/// <summary>
	/// Abstract superclass for construction entities.
	/// </summary>
	[Serializable]
	public abstract class ConstructionObject : BaseObject
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="doc">Document - see <c>BaseObject</c>.</param>
		public ConstructionObject(Document doc) : base(doc)
		{}


		/// <summary>Specialized copy constructor.</summary>
		/// <param name="source">See <c>BaseObject</c>.</param>
		public ConstructionObject(ConstructionObject source) : base(source)
		{}


		/// <summary>The serialization constructor.</summary>
		/// <param name="e">
		/// The data that is required to serialize the target object.
		/// </param>
		/// <param name="x">
		/// (Reserved) The source and destination of a given serialized stream.
		/// </param>
		protected ConstructionObject(SerializationInfo e, StreamingContext x)
			: base(e, x)
		{}

		#region Base members.

		/// <summary>
		/// Called when the app wants to sync from the non-UI class
		/// </summary>
		/// <param name="eventArgs">
		/// The description what have happened.
		/// </param>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			BViewConstruction bvc;

			// Get construction object.
			if (objectFoil == null)
			{
				// When the foil reference is not set, for instance after deserialization, the
				// owning view is looked up by its stored guid.
				bvc = objectDocument.FindBaseObjectByGuid(objectFoilGuid)
																	as BViewConstruction;
			}
			else
			{
				bvc = objectFoil as BViewConstruction;
			}

			// Exit if not found.
			if (bvc == null)
				return;

			// No re-entrance.
			if (bvc.CreatingConstructionObjects == true)
				return;

			// Check if we have changes that should be applied.
			if ((eventArgs.Description == BaseObjectEventDescription.PointedTranslated)
			 || (eventArgs.Description == BaseObjectEventDescription.Translated)
			 || (eventArgs.Description == BaseObjectEventDescription.PointedScaled)
			 || (eventArgs.Description == BaseObjectEventDescription.Scaled))
			{
				// Apply modified properties to construction.
				bvc.CreateConstructionFromViewProps();
				// The construction is rebuilt from all object copies first, then every object gets
				// the recomputed geometry, passing this object so that raster and parameter edits
				// pick their direction.
				bvc.UpdateViewPropsFromConstruction(this);
			}
		}


		/// <summary>Applies recently changed properties to the object.</summary>
		/// <param name="eventArgs">The description what have happened.</param>
		/// <remarks>
		/// <para>
		/// ALWAYS use <c>baseObj.SetValuesFrom()</c> to change property values.
		/// </para>
		/// <para>
		/// After the change has been applied to all related objects the
		/// base object will be marked as modified (ViewManagers are updated).
		/// </para>
		/// </remarks>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);

			// Apply modified properties to construction.
			BViewConstruction bvc = objectFoil as BViewConstruction;
			if (bvc != null)
				bvc.UpdateViewPropsFromConstruction(this);
		}
		#endregion Base members.
	}
}
