using System.Collections.Generic;
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Representiert ein Ansichtsfenster im Interface der Anwendungen,
	/// das noch keinen CAD-Typ (z.B. Person) zugeordnet ist.
	/// </summary>
	/// <remarks>
	/// Aus der Not- oder der Vernunft - ein BFoil ist immer mindestens ein BaseObject.
	/// Hier wurde die Vernunft gewählt.
	/// </remarks>
	[Serializable]
	public abstract class BView : BFoil
	{
		#region Attributes

		protected IView					view;			// Das Ansichtsfenster (Hat einen View zugeordnet)
		protected Guid 					viewGuid;
		protected Guid 					viewManGuid;
		protected Guid 					activeFoilGuid;
		protected CyFormProps			formProps;		// Die Fenstereigenschaften
		#endregion

		#region Abstract Members

		public abstract string ViewName
		{
			get;
			set;
		}

		public abstract Image CreateTreeImage();
		#endregion

		#region Constructors

		/// <summary>
		/// The window can be null. In that case IsValid is false, and OnCustomViewCreation can
		/// attach a window later.
		/// </summary>
		public BView(IView view, Document doc, string name, WorkingPlane workingPlane)
			: base(doc, name, workingPlane, false)
		{
			this.view = view;
		}

		public BView(BView source)
			: base(source)
		{
			this.view = source.view;
		}

		protected BView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Only the GUIDs and form properties are read back. The window itself is not stored,
			// so view stays null until something assigns it.
			this.viewGuid = (Guid)info.GetValue("ViewGuid", typeof(Guid));
			this.viewManGuid = (Guid)info.GetValue("ViewManGuid", typeof (Guid));
			this.activeFoilGuid = (Guid) info.GetValue("ActiveFoilGuid", typeof(Guid));
			this.formProps = (CyFormProps)info.GetValue("FormProps", typeof (CyFormProps));
		}
		#endregion

		#region ISerializable Members

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Saving needs a live window with a view map and a view manager. If view is null, this
			// throws.
			info.AddValue ("ViewGuid", this.view.ViewGuid);
			info.AddValue ("ViewManGuid", this.view.ViewMap.ViewMan.ViewManGuid);
			// An empty GUID marks that no foil was active.
			info.AddValue ("ActiveFoilGuid", (this.view.ViewMap.ActiveFoil != null ? this.view.ViewMap.ActiveFoil.ObjectGuid : Guid.Empty));
			info.AddValue ("FormProps", this.view.FormProps.FormProps);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gibt das interne Ansichtsfenster zurück (Darf auf keinen Fall NULL sein)
		/// </summary>
		public IView View
		{
			get { return this.view; }
		}

		public virtual bool IsValid
		{
			get { return this.view != null;	}
		}

		/// <summary>
		/// Prüft, ob die Ansicht im angegebenen Viewmanager enthalten ist.
		/// </summary>
		/// <param name="viewMan">Der zu prüfende Viewmanager.</param>
		public virtual bool IsVisibleIn(ViewMan viewMan)
		{
			if (viewMan == null)
			{
				return false;
			}

			if (this.View != null)
			{
				return viewMan.Contains(this.View.ViewMap);
			}

			return false;
		}

		/// <summary>
		/// Diese Methode wird immer gerufen, wenn eine neue Ansicht mit an diesem BView 
		/// hängendem View erstellt wird. Das soll aber nur bei scher spezieller Sicht sinnvoll sein, 
		/// z.B. beim Schnitt, wo beim Open-Laden ein neuer View erstellt wird.
		/// <seealso cref="BDesignSection.OnCustomViewCreation"/>
		/// </summary>
		/// <remarks>
		/// Einsprungpunkt um dem BView einen Verwendeten View zu geben.
		/// </remarks>
		public virtual void OnCustomViewCreation(IView newView)
		{
			// An existing window is never replaced. Only the first window offered is kept.
			if (this.view == null && newView != null)
			{
				view = newView;
			}
		}

		/// <summary>
		/// Entferne eventuell beim Laden oder Erstellen gesetzte temporäre Viewproperties
		/// </summary>
		protected void RemoveTemporaryViewProperties()
		{
			// Entferne den Ausschluss von Objektausblendungen
			ViewVisibleCategories viewCategories = objectProps.GetTypedObject(typeof(ViewVisibleCategories)) as ViewVisibleCategories;
			if (viewCategories != null)
			{
				// These properties are set only temporarily while loading or creating, and are
				// removed before they can be saved.
				objectProps.Remove (viewCategories);
			}

			// Entferne den Ausschluss von Foilausblendungen
			ViewVisibleFoils viewFoils = objectProps.GetTypedObject(typeof(ViewVisibleFoils)) as ViewVisibleFoils;
			if (viewFoils != null)
			{
				objectProps.Remove (viewFoils);
			}
		}
		#endregion
	}
}
