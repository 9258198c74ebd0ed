/*
 * Acts as the root designer for documents whose root component is a CyDialogPage. Initialize
 * rejects any other component and subscribes to the host's LoadComplete event. When loading
 * finishes, the root class is published as a linked toolbox item in the "CyDialogPages" category,
 * unless it is CySharedDialogPage or derives from it.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

namespace DialogPageDesigners
{
	internal class DialogPageRootDesigner : DocumentDesigner
	{
		private IDesignerHost mDesignerHost = null;

		public DialogPageRootDesigner(): base()
		{
		}

		private void OnDocumentLoaded(object o, EventArgs e)
		{
			IDesignerHost designerHost = (IDesignerHost)o;
			// Unsubscribes at once, so each subscription made in Initialize updates the toolbox a
			// single time.
			designerHost.LoadComplete -= new EventHandler(OnDocumentLoaded);

			// Update the ToolBox
			IToolboxService service = (IToolboxService)GetService(typeof(IToolboxService));
			Type type = designerHost.RootComponent.GetType();
			if (service != null &&
				!type.Equals(typeof(CySharedDialogPage)) &&
				!type.IsSubclassOf(typeof(CySharedDialogPage)))
			{
				string str = designerHost.RootComponentClassName;

				// Create a toolbox item to represent us
				ToolboxItem tbi = new ToolboxItem();
				tbi.TypeName = str;

				// Workout default display name
				int iDot = str.LastIndexOf('.');
				// Uses the part after the last dot: "Ns.MyPage" gives "MyPage", and a name without
				// a dot is used whole.
				if (iDot != -1)
				{
					tbi.DisplayName = str.Substring(iDot + 1);
				}
				else
				{
					tbi.DisplayName = str;
				}

				// Get Bitmap
				tbi.Bitmap = GetBitmapFromDllResource(Type.GetType(str), tbi.DisplayName);

				// Lock the ToolItem
				tbi.Lock();

				// An equal item already in the toolbox is removed from the category first, so
				// adding it again does not leave two entries.
				if (service.GetToolboxItems().Contains(tbi))
				{
					service.RemoveToolboxItem(tbi, "CyDialogPages");
				}

				// Add us to the ToolBox
				service.AddLinkedToolboxItem(tbi, "CyDialogPages", designerHost);
			}
		}

		private Bitmap GetBitmapFromDllResource(Type type, string bitmapName)
		{
			Bitmap bitmap;
			// Looks for "<DisplayName>.bmp" next to the given type. On any exception it falls back
			// to CyDialogPage.bmp, and magenta pixels become transparent in both cases.
			try
			{
				bitmap = new Bitmap(type, bitmapName + ".bmp");
			}
			catch (System.Exception)
			{
				bitmap = new Bitmap(typeof(CyDialogPage), "CyDialogPage.bmp");
			}
			bitmap.MakeTransparent(Color.FromArgb(255, 0, 255));
			return bitmap;
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			// Throws argument exceptions for a null component or one that is not a CyDialogPage;
			// the message names the actual type.
			if (component == null)
			{
				throw new BaseArgumentNullException("component");
			}
			if (!(component is CyDialogPage))
			{
				throw new BaseArgumentException("CyDialogPageRootDesigner can only provide design-time services for classes that descend from CyDialogPage.  '" + component.GetType().FullName + "' does not descend from CyDialogPage.", "component");
			}

			// Get the designer host so that we can track the root object changes
			IDesignerHost dh = (IDesignerHost)GetService(typeof(IDesignerHost));
			// Without a designer host, LoadComplete is never hooked, so the toolbox is not
			// updated.
			if (dh != null)
			{
				dh.LoadComplete += new EventHandler(OnDocumentLoaded);
			}
		}

		/// <summary>
		/// Fetched from the services on first read, then cached in mDesignerHost.
		/// </summary>
		private IDesignerHost DesignerHost
		{
			get
			{
				if (mDesignerHost == null)
				{
					mDesignerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
				}
				return mDesignerHost;
			}
		}
	}
}
