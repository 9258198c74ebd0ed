using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;

namespace Tests.CyAEC
{
	/// <summary>
	/// Test double of the program's main window (Brivelin.CyApp's MDIParent) as the document manager sees
	/// it: CreateView opens a hidden 2D view on the document the way MDIParent.CreateView does;
	/// every other member answers its default.
	/// </summary>
	internal sealed class MainWindowDouble : RealProxy
	{
		private static IMDIParent instance;

		private MainWindowDouble()
			: base(typeof(IMDIParent))
		{
		}

		/// <summary>
		/// Sets the double as the application's main window where none is set: at the start of a
		/// test run, and again after a test of the real main window put back the none it found.
		/// </summary>
		public static void Install()
		{
			if (instance == null)
				instance = (IMDIParent) new MainWindowDouble().GetTransparentProxy();
			if (Brivelin.CyCore.Application.MDIParent == null)
				Brivelin.CyCore.Application.MDIParent = instance;
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage) msg;
			object result = null;
			if (call.MethodName == "CreateView")
			{
				result = HiddenView.Create((Document) call.Args[0], call.Args[1] as ViewMan2D, (BFoil) call.Args[2]);
			}
			else
			{
				MethodInfo method = call.MethodBase as MethodInfo;
				if (method != null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
					result = Activator.CreateInstance(method.ReturnType);
			}
			return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
		}

		private sealed class HiddenView : Form, IView
		{
			private readonly Guid guid = Guid.NewGuid();
			private Document document;
			private ViewMap2D viewMap;
			private ICyPersistFormProps formProps;

			public static IView Create(Document doc, ViewMan2D viewMan, BFoil activeFoil)
			{
				if (doc == null || viewMan == null || activeFoil == null)
					return null;
				HiddenView view = new HiddenView();
				view.document = doc;
				view.formProps = new CyPersistFormProps(view, CyPersistFormProps.PersistType.AllProps);
				view.Text = doc.DocumentName;
				view.viewMap = new ViewMap2D(view, viewMan);
				BView2D baseView = new BView2D(view, doc, view.Text, new WorkingPlane(activeFoil.WorkingPlane), new BasePropertiesCollList());
				view.viewMap.ActiveFoil = activeFoil;
				view.viewMap.ViewFoil = baseView;
				viewMan.InsertAllObjects();
				doc.AddViewMan(viewMan);
				doc.Views.Add(view);
				doc.AddFoil(baseView, true);
				return view;
			}

			public Guid ViewGuid { get { return guid; } }
			public bool IsGraphicView { get { return true; } }
			public Document Document { get { return document; } }
			public BFoil ActiveFoil { get { return viewMap.ActiveFoil; } }
			public IViewMap ViewMap { get { return viewMap; } }
			public string ViewName { get { return Text; } set { Text = value; } }
			public ICyPersistFormProps FormProps { get { return formProps; } }
			public Timer FormTimer { get { return null; } }
			public ViewMapHookDelegate ViewMapHook { set { } }
		}
	}
}
