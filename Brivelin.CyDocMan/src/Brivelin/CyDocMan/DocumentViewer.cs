/*
 * Shows every open document as a checkbox tree: a document node holding building nodes (with
 * story, foil and apartment children), one shell or terrain foil node, and a views folder. The
 * constructor subscribes to the global document manager, and each loaded or created document's
 * object-modified event is hooked as well; most changes end in UpdateDocumentNode, which rebuilds
 * that document's subtree. Checking a node edits the active view manager's excluded-foil list or
 * shows and hides view forms, and the red fore color marks the active model path. Bool guard
 * fields suppress re-entry while the code itself changes check states or the active foil, and the
 * visible toolbar and context menu follow the kind of object tagged on the active node.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Collections;

namespace Brivelin.CyDocMan
{
	[ToolboxItem(true)]
	public class DocumentViewer :
		System.Windows.Forms.UserControl
		, ISupportInitialize
	{
		private IContainer components;
		private Infragistics.Win.UltraWinTree.UltraTree treeView;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea catalogToolbarsDockAreaLeft;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea catalogToolbarsDockAreaRight;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea catalogToolbarsDockAreaTop;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea catalogToolbarsDockAreaBottom;

		/// <summary>
		/// Stored and returned by ToolbarFlags only; the toolbar methods in this class set tool
		/// visibility without reading it.
		/// </summary>
		private ViewerToolbarFlags			_toolbarFlags = ViewerToolbarFlags.None;

		/// <summary>
		/// Raised by DocumentLoading and cleared on DocumentLoaded or DocumentCreated. While it is
		/// set, the active-document, active-view and active-foil handlers do nothing, so a loading
		/// document's node is built once, in OnDocumentLoaded.
		/// </summary>
		private bool isLoading;
		/// <summary>
		/// True from DocumentCreated until the next ViewCreated. In that window object
		/// modifications are ignored and OnActiveDocumentChanged inserts the document node instead
		/// of updating it.
		/// </summary>
		private bool isDocCreated;
		/// <summary>
		/// Set after OnActiveDocumentChanged has refreshed a node, so the ActiveViewChanged that
		/// follows skips a second rebuild; OnActiveViewChanged always clears it, so it covers a
		/// single view change.
		/// </summary>
		private bool isJustUpdated;
		/// <summary>
		/// Guard raised while this class changes check states or the active foil itself;
		/// OnActiveViewFoilChanged and OnTreeActiveNodeChanged return early while it is set. It is
		/// a plain bool, not a counter, so the first method that sets it to false ends the guard
		/// for every caller further up the stack.
		/// </summary>
		private bool isTreeUpdatingForCurrentFoil;
		/// <summary>
		/// Raised while a checkbox change is being pushed into the model, and during the SetCurrent
		/// tool. It blocks UpdateDocumentNode, SetActiveView, UpdateActiveViewNode,
		/// OnViewVisibilityChanged and nested AfterCheck handling, and it makes
		/// SetCheckStateOfViewNode force the current story and foil to be checked.
		/// </summary>
		private bool updatingViewCheckstate;

		public DocumentViewer()
		{
			InitializeComponent();

			// The document manager is application-wide, so these subscriptions keep the control
			// reachable until Dispose removes them.
			Brivelin.CyCore.Application.DocManager.DocumentLoading	+= new DocumentCancelEventHandler(OnDocumentLoading);
			Brivelin.CyCore.Application.DocManager.DocumentLoaded		+= new DocumentEventHandler(OnDocumentLoaded);
			Brivelin.CyCore.Application.DocManager.DocumentCreated		+= new DocumentEventHandler(OnDocumentCreated);
			Brivelin.CyCore.Application.DocManager.DocumentClosed		+= new DocumentEventHandler(OnDocumentClosed);
			Brivelin.CyCore.Application.DocManager.DocumentWritten		+= new DocumentEventHandler(OnDocumentWritten);
			Brivelin.CyCore.Application.DocManager.ViewCreated			  += new ViewEventHandler(OnViewCreated);
			Brivelin.CyCore.Application.DocManager.ActiveDocumentChanged		+= new DocumentEventHandler(OnActiveDocumentChanged);
			Brivelin.CyCore.Application.DocManager.ActiveViewChanged	+= new ViewEventHandler(OnActiveViewChanged);
			Brivelin.CyCore.Application.DocManager.ActiveViewFoilChanged += new ViewEventHandler(OnActiveViewFoilChanged);
			Brivelin.CyCore.Application.DocManager.ViewClosed			  += new ViewEventHandler(OnViewClosed);
			Brivelin.CyCore.Application.DocManager.ViewVisibilityChanged += new ViewEventHandler(OnViewVisibilityChanged);
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// The handlers are removed with new delegates for the same instance and method;
				// such delegates compare equal to the ones added, so removal works. Without this,
				// the global manager would keep calling into a disposed control.
				Brivelin.CyCore.Application.DocManager.DocumentLoading	-= new DocumentCancelEventHandler(OnDocumentLoading);
				Brivelin.CyCore.Application.DocManager.DocumentLoaded		-= new DocumentEventHandler(OnDocumentLoaded);
				Brivelin.CyCore.Application.DocManager.DocumentCreated		-= new DocumentEventHandler(OnDocumentCreated);
				Brivelin.CyCore.Application.DocManager.DocumentClosed		-= new DocumentEventHandler(OnDocumentClosed);
				Brivelin.CyCore.Application.DocManager.DocumentWritten		-= new DocumentEventHandler(OnDocumentWritten);
				Brivelin.CyCore.Application.DocManager.ViewCreated			  -= new ViewEventHandler(OnViewCreated);
				Brivelin.CyCore.Application.DocManager.ActiveDocumentChanged		-= new DocumentEventHandler(OnActiveDocumentChanged);
				Brivelin.CyCore.Application.DocManager.ActiveViewChanged	-= new ViewEventHandler(OnActiveViewChanged);
				Brivelin.CyCore.Application.DocManager.ActiveViewFoilChanged -= new ViewEventHandler(OnActiveViewFoilChanged);
				Brivelin.CyCore.Application.DocManager.ViewClosed			  -= new ViewEventHandler(OnViewClosed);
				Brivelin.CyCore.Application.DocManager.ViewVisibilityChanged -= new ViewEventHandler(OnViewVisibilityChanged);

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//============================================================================
		// View properties
		//============================================================================

		[DefaultValue(ViewerToolbarFlags.None)]
		[Category("DocumentViewer")]
		[Description("Indicating which toolbar items should not be visible.")]
		public ViewerToolbarFlags ToolbarFlags
		{
			get
			{
				return _toolbarFlags;
			}

			set
			{
				if (_toolbarFlags == value)  // No change
					return;

				_toolbarFlags = value;
			}
		}

		#region ISupportInitialize Members

		/// <summary>
		/// Signals the object that initialization is about to begin.
		/// </summary>
		public void BeginInit()
		{
			// no code needed
		}

		/// <summary>
		/// Signals the object that initialization is complete.
		/// </summary>
		public void EndInit()
		{
			// no code needed
		}

		#endregion

		#region Events

		/// <summary>
		/// Dispatches on e.Description and repairs the building, story and foil hierarchy for Add,
		/// Change, ReplaceAll, Delete and Undelete, then rebuilds the document node. sender is the
		/// document that owns the changed object.
		/// </summary>
		private void OnObjectModified(Document sender, BaseObjectEventArgs e)
		{
			// A new document has no view yet; its node is inserted later by
			// OnActiveDocumentChanged, so edits made during creation are ignored here.
			if (isDocCreated)
				return;

			if (e.Description == BaseObjectEventDescription.Add)
			{
				// IsSubclassOf is strict, so only types derived from BFoil trigger a rebuild here;
				// an object whose exact type is BFoil does not.
				if (e.Sender is BBuilding || e.Sender is BStory || e.Sender.GetType().IsSubclassOf(typeof(BFoil)))
				{
					UpdateDocumentNode(sender);
					return;
				}
			}
			else if (e.Description == BaseObjectEventDescription.Change)
			{
				if (e.Sender is BBuilding || e.Sender is BStory || e.Sender.GetType().IsSubclassOf(typeof(BFoil)))
				{
					// The guard keeps the ActiveFoil assignments below from reaching
					// OnActiveViewFoilChanged. A changed foil's story becomes its building's
					// current story, and the foil becomes the active foil in every view of its
					// document.
					isTreeUpdatingForCurrentFoil = true;

					BFoil foil = e.Sender as BFoil;

					if (foil != null)
					{
						BStory story = AECManager.GetStoryFromFoil(foil.Document, foil);
						if (story != null)
						{
							BBuilding building = story.Parent as BBuilding;

							if (building != null)
								building.CurrentStory = story;
						}

						foreach (IView view in foil.Document.Views)
							view.ViewMap.ActiveFoil = foil;
					}

					UpdateDocumentNode(sender);

					isTreeUpdatingForCurrentFoil = false;
					return;
				}
			}
			else if (e.Description == BaseObjectEventDescription.ReplaceAll)
			{
				// For ReplaceAll, e.Sender is the object currently in the model and e.Data is the
				// one put back in its place. A view sender only needs the tree and the foil check
				// states refreshed.
				if (e.Sender is BView)
				{
					UpdateDocumentNode(sender);
					SetActiveView(sender);
					return;
				}

				if (e.Sender is BFoil)
				{
					BFoil				newFoil      = e.Sender as BFoil;
					BFoil				previousFoil = e.Data as  BFoil;

					// The story drops the sender foil and takes the e.Data foil instead, and every
					// view of the document is switched to the e.Data foil.
					if (newFoil != null && previousFoil != null)
					{
						BStory story = AECManager.GetStoryFromFoil(sender, newFoil);
						
						if (story != null)
						{
							story.RemoveFoil(newFoil, true);
							story.AddFoil(previousFoil);
						}

						foreach (IView view in sender.Views)
							view.ViewMap.ActiveFoil = previousFoil;
					}

					UpdateDocumentNode(sender);
					SetActiveView(sender);
				}

				if (e.Sender is BStory)
				{
					BStory				newStory      = e.Sender as BStory;
					BStory				previousStory = e.Data as  BStory;
					if (newStory != null && previousStory != null)
					{
						// The e.Data story takes over the sender's ReInsertIndex before AddStory,
						// so it goes back into the slot the sender occupied.
						isTreeUpdatingForCurrentFoil = true;
						BBuilding	building      = newStory.Building;

						if (building != null)
						{
							building.RemoveStory(newStory, true, false);
							previousStory.ReInsertIndex = newStory.ReInsertIndex;
							building.AddStory(previousStory);

							BEnvironment env = (building.Parent as BEnvironment); 
							if (env != null && env.Terrain.TerrainObject != null)
							{
								// The terrain is rebuilt only if either story's span crosses the
								// terrain top. For example, with TopLevel 0, a story at Level -3
								// with Height 3 has a top of 0, and -3 < 0 with 0 >= 0 triggers a
								// rebuild; a story at Level 0 does not.
								double newStoryTop = newStory.Level + newStory.Height;
								double previousStoryTop = previousStory.Level + previousStory.Height;
								if ((newStory.Level < env.Terrain.TopLevel && newStoryTop >= env.Terrain.TopLevel) ||
									(previousStory.Level < env.Terrain.TopLevel && previousStoryTop >= env.Terrain.TopLevel))
								{
									env.Terrain.TerrainObject.Rebuild(false);
								}
							}

							foreach (IView view in sender.Views)
								view.ViewMap.ActiveFoil = previousStory.CurrentFoil;

							UpdateDocumentNode(sender);
							isTreeUpdatingForCurrentFoil = false;
						}
					}
				}

				// The building swap removes the sender from the environment and adds the e.Data
				// building. Views are then set to the current foil of the sender building's
				// current story.
				BBuilding newBuilding = e.Sender as BBuilding;
				if (newBuilding != null)
				{
					BEnvironment env = (newBuilding.Parent as BEnvironment); 
					if (env != null)
					{
						env.RemoveBuilding(newBuilding);
						env.AddBuilding(e.Data as BBuilding);
					}

					foreach (IView view in sender.Views)
						view.ViewMap.ActiveFoil = newBuilding.CurrentStory.CurrentFoil;

					UpdateDocumentNode(sender);
					return;
				}
			}
			else if (e.Description == BaseObjectEventDescription.Delete)
			{
				// For Delete, a building leaves its environment and a story leaves its building,
				// and each case rebuilds the node.
				BBuilding building = e.Sender as BBuilding;
				if (building != null)
				{
					BEnvironment env = building.Parent as BEnvironment; 
					if (env != null)
					{
						env.RemoveBuilding(building);
					}

					UpdateDocumentNode(sender);
				}

				BStory story = e.Sender as BStory;
				if (story != null)
				{
					story.Building.RemoveStory(story, true);

					UpdateDocumentNode(sender);
				}

				BFoilAEC foil = e.Sender as BFoilAEC;
				if (foil != null)
				{
					// If the foil's story reports no Foil, the document group is scanned for
					// another BFoilAEC that belongs to the same story. Finding one sets foilExists
					// to false, which skips both the terrain rebuild and the node refresh.
					bool foilExists = true;

					if (foil.Story.Foil == null)
					{
						foreach (BFoil testFoil in sender.DocumentGroup.BaseObjectList)
						{
							BFoilAEC testFoilAEC = testFoil as BFoilAEC;

							if (testFoilAEC != null && object.ReferenceEquals(testFoilAEC.Story, foil.Story))
							{
								foilExists = false;
								break;
							}
						}
					}

					if (foilExists)
					{
						BEnvironment env = AECManager.GetEnvironment(sender);
						if (env != null && env.Terrain.TerrainObject != null)
						{
							env.Terrain.TerrainObject.Rebuild(false);
						}

						UpdateDocumentNode(sender);
						return;
					}
				}
			}
			else if (e.Description == BaseObjectEventDescription.Undelete)
			{
				// For Undelete, a building is added back to its environment and every view shows
				// its current foil. A story is re-added to its building only if Stories does not
				// already hold it, and the terrain is rebuilt whenever a terrain object exists.
				BBuilding building = e.Sender as BBuilding;

				if (building != null)
				{
					BEnvironment env = building.Parent as BEnvironment;

					if (env != null)
					{
						env.AddBuilding(building);
					}

					foreach (IView view in sender.Views)
						view.ViewMap.ActiveFoil = building.CurrentStory.CurrentFoil;

					UpdateDocumentNode(building.Document);
				}

				BStory story = e.Sender as BStory;

				if (story != null)
				{
					if (!story.Building.Stories.Contains(story))
						story.Building.AddStory(story);

					BEnvironment env = AECManager.GetEnvironment(sender);
					if (env != null && env.Terrain.TerrainObject != null)
					{
						env.Terrain.TerrainObject.Rebuild(false);
					}

					foreach (IView view in story.Document.Views)
						view.ViewMap.ActiveFoil = story.CurrentFoil;

					UpdateDocumentNode(story.Document);
				}
			}
		}

		private void OnDocumentLoading(DocumentCancelEventArgs e)
		{
			isLoading = true;
		}

		/// <summary>
		/// isLoading is cleared before the node is inserted, so the active-document and active-view
		/// events raised afterwards are handled normally.
		/// </summary>
		private void OnDocumentLoaded(DocumentEventArgs e)
		{
			isLoading = false;

			InsertDocumentNode(e.Document);

			e.Document.DocumentBaseObjectModified += new Document.DocumentBaseObjectEventHandler(OnObjectModified);
		}

		/// <summary>
		/// No node is inserted here. OnActiveDocumentChanged inserts it while isDocCreated is set,
		/// and the first ViewCreated clears the flag.
		/// </summary>
		private void OnDocumentCreated(DocumentEventArgs e)
		{
			isLoading = false;
			isDocCreated = true;

			e.Document.DocumentBaseObjectModified += new Document.DocumentBaseObjectEventHandler(OnObjectModified);
		}

		private void OnDocumentClosed(DocumentEventArgs e)
		{
			// While other documents remain, only this node goes. With none left, the whole tree is
			// cleared; SetActiveToolbar then finds no active node and hides every toolbar except
			// "Actions".
			if (Brivelin.CyCore.Application.DocList.Count > 0)
			{
				RemoveDocumentNode(e.Document);
			}
			else
			{
				treeView.Nodes.Clear();
				SetActiveToolbar();
			}

			e.Document.DocumentBaseObjectModified -= new Document.DocumentBaseObjectEventHandler(OnObjectModified);
		}

		private void OnViewCreated(ViewEventArgs e)
		{
			isDocCreated = false;
		}

		/// <summary>
		/// The document node's key is the document GUID string, and every child key starts with it.
		/// If writing gave the document a new DocumentGuid, the key is rewritten and the subtree is
		/// rebuilt so the child keys match again.
		/// </summary>
		private void OnDocumentWritten(DocumentEventArgs e)
		{
			UltraTreeNode documentNode = GetDocumentNode(e.Document);
			if (documentNode != null)
			{
				// The Key is always a GUID string set by InsertDocumentNode, so this parse matches
				// the format used there.
				Guid docGuid = new Guid(documentNode.Key);
				if (!docGuid.Equals(e.Document.DocumentGuid))
				{
					documentNode.Key = e.Document.DocumentGuid.ToString();
					UpdateDocumentNode(e.Document, documentNode);
				}
			}
		}

		private void OnActiveDocumentChanged(DocumentEventArgs e)
		{
			if( isLoading )
				return;

			// This branch returns before isJustUpdated is set, so the following ActiveViewChanged
			// still rebuilds, unless isDocCreated is still set then too.
			if (isDocCreated)
			{
				InsertDocumentNode(e.Document);
				return;
			}

			UltraTreeNode documentNode = GetDocumentNode(e.Document);

			if (documentNode == null)
			{
				InsertDocumentNode(e.Document);
			}
			else
			{
				UpdateDocumentNode(e.Document);
			}

			isJustUpdated = true;
		}

		private void OnActiveViewChanged(ViewEventArgs e)
		{
			// Skipped right after OnActiveDocumentChanged has rebuilt the same document, to avoid
			// a second full rebuild.
			if (!isDocCreated && !isJustUpdated && !isLoading)
				UpdateDocumentNode(e.View.Document);

			isJustUpdated = false;
		}

		/// <summary>
		/// Keeps the active foil from being hidden. If its node (searched at any depth under the
		/// document node) is unchecked, it is checked and removed from the excluded list, and then
		/// the red highlight path is recomputed.
		/// </summary>
		private void OnActiveViewFoilChanged(ViewEventArgs e)
		{
			if (isDocCreated || isJustUpdated || isLoading || isTreeUpdatingForCurrentFoil)
				return;

			if (e.View == null)
				return;

			BFoil foil = e.View.ActiveFoil;
			if (foil == null)
				return;

			UltraTreeNode documentNode = GetDocumentNode(foil.Document);
			if (documentNode == null)
				return;

			UltraTreeNode foilNode = FindNodeWithTag(documentNode, foil, true);
			
			if (foilNode != null && foilNode.CheckedState == CheckState.Unchecked)
			{
				foilNode.CheckedState = CheckState.Checked;
				UpdateViewCategory(foil, e.View.ViewMap.ViewMan, true);
			}

			SetCheckStateOfViewNode(e.View.ViewMap.ViewMan, documentNode);
		}
		
		private void OnViewClosed(ViewEventArgs e)
		{
			// The node is rebuilt only while the document still has views; with none left, it is
			// not refreshed here.
			if (e.View.Document.Views.Count > 0)
				UpdateDocumentNode(e.View.Document);
		}

		/// <summary>
		/// Handles view visibility changes made outside the tree. The view checkboxes and node
		/// looks are synced first, then another building or story is made current if the current
		/// one is hidden.
		/// </summary>
		private void OnViewVisibilityChanged(ViewEventArgs e)
		{
			if (e.View == null || updatingViewCheckstate)
				return;

			UltraTreeNode documentNode = GetDocumentNode(e.View.Document);
			if (documentNode == null)
				return;

			UpdateFoilNodeLookAndEnabled(e.View.ViewMap.ViewMan, documentNode);
			UpdateActiveViewNode(e.View.ViewMap.ViewMan, documentNode);
		}

		private void OnToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// "Refresh" works with no node selected; every other tool acts on the tree's active
			// node and does nothing without one.
			if (e.Tool.Key == "Refresh")
			{
				RefreshTreeView();
				return;
			}

			if (treeView.ActiveNode != null) 
			{
				UltraTreeNode node = treeView.ActiveNode;

				switch (e.Tool.Key)
				{
					case "Rename":
						node.BeginEdit();
						break;
					case "CloseDocument":
						CloseSelectedDocument(node);
						break;
					case "CloseView":
						CloseSelectedView(node);
						break;
					case "SetCurrent":
						// Both guards are raised so that activating the node and checking it do
						// not cascade through the AfterCheck and active-foil handlers. With
						// updatingViewCheckstate set, SetCheckStateOfViewNode also forces the
						// current story and foil to be visible.
						isTreeUpdatingForCurrentFoil = true;
						updatingViewCheckstate = true;
						SetNodeAsActive(node);
						node.ExpandAll(ExpandAllType.Always);
						updatingViewCheckstate = false;
						isTreeUpdatingForCurrentFoil = false;
						break;
					case "Properties":
						ShowPropertiesDialog(node);
						break;
					case "Delete":
						DeleteSelection(node);
						break;
					case "NewBuilding":
						CreateNewBuilding(node);
						break;
					case "NewApartment":
						CreateNewApartment(node);
						break;
					case "NewStoryAbove":
						CreateNewStory(node, true);
						break;
					case "NewStoryBelow":
						CreateNewStory(node, false);
						break;
					case "NewFoil":
						CreateNewFoil(node);
						break;
				}
			}
		}

		/// <summary>
		/// A right click first selects and activates the node under the pointer, so the toolbar and
		/// the context menu chosen by SetActiveToolbar match that node.
		/// </summary>
		private void OnTreeMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right) 
			{
				return;
			}

			// Get node at this mouse position.
			UltraTreeNode	node = treeView.GetNodeFromPoint(new Point(e.X, e.Y));

			if (node != null) 
			{
				node.Selected = true;
				treeView.ActiveNode = node;

				SetActiveToolbar();
			}
		}

		private void OnTreeClick(object sender, EventArgs e)
		{
			// Without Ctrl, a click only selects. Unlike SetCurrent, this call runs without
			// guards, so any check change it makes is propagated by the AfterCheck handler.
			if (treeView.SelectedNodes != null && treeView.SelectedNodes.Count > 0 && (System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				// Set document, views and model items active even though the document is already active
				SetNodeAsActive(treeView.SelectedNodes[0]);
			}
		}

		/// <summary>
		/// The tree's override also toggles expansion on double click, so the node expands or
		/// collapses as well.
		/// </summary>
		private void OnTreeDoubleClick(object sender, EventArgs e)
		{
			if (treeView.ActiveNode != null)
				ShowPropertiesDialog(treeView.ActiveNode);
		}

		private void OnTreeSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			// Examine whether or not the selection is empty
			if (e.NewSelections.Count == 0)
				return;
			SetActiveToolbar();
		}

		private void OnTreeNodeCollapse(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
		{
		}

		private void OnTreeNodeExpand(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
		{
		}

		/// <summary>
		/// Applies an edited label to the model object in the node's Tag. A document rename
		/// rebuilds each view name as the new document name, the separator and the view foil's
		/// name, then updates the title bar and rebuilds the node.
		/// </summary>
		private void OnTreeLabelChanged(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
		{
			Document				doc = e.TreeNode.Tag as Document; 
			if (doc != null)
			{
				doc.DocumentName = e.TreeNode.Text;

				foreach (IView v in doc.Views)
				{
					BView viewFoil = v.ViewMap.ViewFoil;

					string strViewName = viewFoil.ViewName;

					string name = e.TreeNode.Text + Document.docNameViewNameSeperator + strViewName;
					v.ViewName = name;
					v.ViewMap.UpdateView( Brivelin.CyCore.ViewUpdateReason.DocNameChange, (Brivelin.CyCore.IViewMap) v.ViewMap);
				}

				Brivelin.CyCore.Application.MDIParent.UpdateTitleBar();

				UpdateDocumentNode(doc);

				return;
			}

			IView visibleView = e.TreeNode.Tag as IView;

			if (visibleView != null)
			{
				Document viewDoc = visibleView.Document;
				BView viewFoil = visibleView.ViewMap.ViewFoil;
				// An undo entry is added only when none is current, so the rename joins an entry
				// that is already open.
				if (viewDoc.DocUndoManager.CurrentEntry == null)
					viewDoc.DocUndoManager.AddOneEntry(UndoManager.UndoType.Modify, viewFoil);

				// A view label has the form document name, separator, view name. For example, with
				// separator S, the text "HouseSPlan" sets DocumentName to "House" and the view
				// name to "Plan". Text without S is taken as the whole view name, and the
				// document-name prefix is put back.
				string viewName;

				// Document name and view name are separated with a separator
				int viewNameIndex = e.TreeNode.Text.IndexOf(Document.docNameViewNameSeperator);
				if (viewNameIndex < 0)
				{
					viewName = e.TreeNode.Text;
					e.TreeNode.Text = viewDoc.DocumentName + Document.docNameViewNameSeperator + viewName;
				}
				else
				{
					viewName = e.TreeNode.Text.Substring(viewNameIndex + Document.docNameViewNameSeperator.Length);

					viewDoc.DocumentName = e.TreeNode.Text.Substring(0, viewNameIndex);
				}

				viewFoil.ViewName = viewName;
				visibleView.ViewName = e.TreeNode.Text;
				visibleView.ViewMap.UpdateView( Brivelin.CyCore.ViewUpdateReason.DocNameChange, (Brivelin.CyCore.IViewMap) visibleView.ViewMap);

				UpdateDocumentNode(viewDoc);

				return;
			}

			BStory story = e.TreeNode.Tag as BStory;

			if (story != null)
			{
				story.Props.ObjectName = e.TreeNode.Text;

				return;
			}

			BFoil foil = e.TreeNode.Tag as BFoil;

			if (foil != null)
			{
				if (foil.Document.DocUndoManager.CurrentEntry == null)
					foil.Document.DocUndoManager.AddOneEntry(UndoManager.UndoType.Modify, foil);

				foil.Name = e.TreeNode.Text;

				return;
			}

			BBuilding building = e.TreeNode.Tag as BBuilding;
			if (building != null)
			{
				building.Props.ObjectName = e.TreeNode.Text;

				return;
			}

			BApartment apartment = e.TreeNode.Tag as BApartment;
			if (apartment != null)
			{
				apartment.Props.ObjectName = e.TreeNode.Text;

				// The rooms of the renamed apartment are each notified with FireChangedEvent after
				// the name is set.
				foreach (BRoom bRoom in apartment.Props.Rooms)
					bRoom.FireChangedEvent(false);
			}
		}

		/// <summary>
		/// Wired to AfterCheck, so it runs after any checkbox in the tree changes. The view manager
		/// comes from the active view map, or from the node's own document if there is no active
		/// view map.
		/// </summary>
		private void OnTreeActiveNodeChanged(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e) 
		{
			if (isTreeUpdatingForCurrentFoil || updatingViewCheckstate)
				return;

			IViewMap activeViewMap = Brivelin.CyCore.Application.ActiveViewMap;
			if (activeViewMap == null)
				activeViewMap = GetViewMap(e.TreeNode);
			if (activeViewMap == null)
				return;

			bool changed = true;
			ViewMan viewMan = activeViewMap.ViewMan;

			IView checkView = e.TreeNode.Tag as IView;

			// Counts shown view forms of the view manager's document. Unchecking a view node when
			// the document has one view, or only one shown view, is undone. For example, with two
			// views, one of them hidden, unchecking the shown one is set back to checked.
			int visibleViewCount = 0;
			foreach (IView v in viewMan.ViewManDoc.Views)
			{
				if (v.ViewMap.ViewForm.Visible)
					++visibleViewCount;
			}

			if (e.TreeNode.CheckedState == CheckState.Unchecked && checkView != null)
			{
				if (viewMan.ViewManDoc.Views.Count <= 1 || visibleViewCount <= 1)
				{
					isTreeUpdatingForCurrentFoil = true;
					e.TreeNode.CheckedState = CheckState.Checked;
					changed = false;
					isTreeUpdatingForCurrentFoil = false;
				}
			}

			if (changed)
			{
				UltraTreeNode documentNode;

				// The flag makes nested check changes made during propagation return early in this
				// handler. The tree looks are recomputed before AdjustVisibility applies the
				// edited excluded list.
				updatingViewCheckstate = true;

				UpdateViewNodeChildren(viewMan, e.TreeNode, e.TreeNode.CheckedState == CheckState.Checked);
				documentNode = GetDocumentNode(viewMan.ViewManDoc);
				UpdateFoilNodeLookAndEnabled(viewMan, documentNode);
				viewMan.AdjustVisibility();

				updatingViewCheckstate = false;
			}
		}

		#endregion

		//////////////////////////////////

		private void SetDocumentToolbar() 
		{
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].DockedColumn = 1;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Visible = true;

			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["SetCurrent"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Properties"].SharedProps.Visible = true;

			((ToolbarsCollection)(toolbarsManager.Toolbars))["Project"].DockedColumn = 2;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Project"].Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Project"].Tools))["NewBuilding"].SharedProps.Visible = true;

			// The Default toolbar takes column 1 and the toolbar for the node kind takes column 2.
			// The tree's right-click menu becomes the matching popup.
			toolbarsManager.SetContextMenuUltra(treeView, "ultraContextProject");
		}

		/// <summary>
		/// Delete is offered only when the environment holds more than one building, so the last
		/// building cannot be deleted from the tree.
		/// </summary>
		private void SetBuildingToolbar(BEnvironment env) 
		{
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].DockedColumn = 1;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Visible = true;

			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["SetCurrent"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Properties"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Delete"].SharedProps.Visible = env.Buildings.Count > 1;

			((ToolbarsCollection)(toolbarsManager.Toolbars))["Building"].DockedColumn = 2;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Building"].Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Building"].Tools))["NewStoryAbove"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Building"].Tools))["NewStoryBelow"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Building"].Tools))["NewApartment"].SharedProps.Visible = true;

			toolbarsManager.SetContextMenuUltra(treeView, "ultraContextBuilding");
		}

		/// <summary>
		/// Delete is offered only when the building has more than one story.
		/// </summary>
		private void SetStoryToolbar(BBuilding building) 
		{
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].DockedColumn = 1;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Visible = true;

			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["SetCurrent"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Properties"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Delete"].SharedProps.Visible = building.Stories.Count > 1;

			((ToolbarsCollection)(toolbarsManager.Toolbars))["Story"].DockedColumn = 2;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Story"].Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Story"].Tools))["NewFoil"].SharedProps.Visible = true;

			toolbarsManager.SetContextMenuUltra(treeView, "ultraContextStory");
		}

		/// <summary>
		/// Apartments can always be deleted; the building argument is not read.
		/// </summary>
		private void SetApartmentToolbar(BBuilding building) 
		{
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].DockedColumn = 1;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Visible = true;

			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["SetCurrent"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Properties"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Delete"].SharedProps.Visible = true;

			toolbarsManager.SetContextMenuUltra(treeView, "ultraContextApartment");
		}

		/// <summary>
		/// story is the parent node's tag, so a shell or terrain foil directly under the document
		/// node passes null and gets no Delete. A story foil is deletable only when the story has
		/// more than one foil.
		/// </summary>
		private void SetFoilToolbar(BStory story) 
		{
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].DockedColumn = 1;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Visible = true;

			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["SetCurrent"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Properties"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Delete"].SharedProps.Visible = story != null && story.Foils.BaseObjectList.Count > 1;

			toolbarsManager.SetContextMenuUltra(treeView, "ultraContextFoil");
		}

		/// <summary>
		/// View nodes offer SetCurrent only; Properties and Delete are hidden.
		/// </summary>
		private void SetViewToolbar() 
		{
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].DockedColumn = 1;
			((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Visible = true;

			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["SetCurrent"].SharedProps.Visible = true;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Properties"].SharedProps.Visible = false;
			((ToolsCollection)(((ToolbarsCollection)(toolbarsManager.Toolbars))["Default"].Tools))["Delete"].SharedProps.Visible = false;

			toolbarsManager.SetContextMenuUltra(treeView, "ultraContextView");
		}

		private void SetActiveToolbar() 
		{
			// Every toolbar except "Actions" is hidden first. Each type test below is independent,
			// so a node of any other kind, such as the views folder, leaves only "Actions"
			// showing.
			foreach (UltraToolbar toolbar in toolbarsManager.Toolbars)
			{
				if (toolbar.Key != "Actions")
					toolbar.Visible = false;
			}

			UltraTreeNode node = treeView.ActiveNode;

			if( node != null )
			{
				if( node.Tag is Document )
					SetDocumentToolbar();

				if(node.Tag is BBuilding)
				{
					BEnvironment env = (node.Tag as BBuilding).Parent as BEnvironment;
					SetBuildingToolbar(env);
				}

				if(node.Tag is BStory)
				{
					BBuilding building = (node.Tag as BStory).Parent as BBuilding;
					SetStoryToolbar(building);
				}

				if(node.Tag is BApartment)
				{
					BBuilding building = (node.Tag as BApartment).Parent as BBuilding;
					SetApartmentToolbar(building);
				}

				if (node.Tag is BFoil)
				{
					BStory story = node.Parent.Tag as BStory;
					SetFoilToolbar(story);
				}

				if (node.Tag is IView)
				{
					SetViewToolbar();
				}
			}
		}

		//////////////////////////////////

		private UltraTreeNode GetDocumentNode(Document doc)
		{
			foreach (UltraTreeNode node in treeView.Nodes)
			{
				if (object.ReferenceEquals(node.Tag, doc))
					return node;
			}

			return null;
		}

		/// <summary>
		/// Called after a foil node's checkbox changed; visibility is the new state. Hiding the
		/// story's current foil activates the first checked sibling, and the unchecked node itself
		/// never qualifies. For example, with foils A (current) and B both checked, unchecking A
		/// activates B.
		/// </summary>
		private void UpdateFoilNodeChildren(ViewMan viewMan, UltraTreeNode node, bool visibility)
		{
			BFoil foil = node.Tag as BFoil;
			if (foil == null)
				return;

			if (!visibility)
			{
				// If the hidden foil is the current foil of its story, activate a visible sibling foil
				BStory story = node.Parent.Tag as BStory;
				if (story != null && object.ReferenceEquals(foil, story.CurrentFoil))
				{
					foreach (UltraTreeNode sibling in node.Parent.Nodes)
					{
						if (sibling.CheckedState == CheckState.Checked)
						{
							ActivateFoil(sibling.Tag as BFoil);
							break;
						}
					}
				}

				if (node.Parent.Tag is BBuilding)
				{
					bool anotherVisibleStoryExists = false;
					foreach (UltraTreeNode sibling in node.Parent.Nodes)
					{
						if (!object.ReferenceEquals(sibling, node) && sibling.CheckedState == CheckState.Checked)
						{
							anotherVisibleStoryExists = true;
						}
					}

					if (!anotherVisibleStoryExists)
					{
						node.Parent.CheckedState = CheckState.Unchecked;
					}
				}
				else if (node.Tag is BFoilShell && node.Override.NodeAppearance.ForeColor == modelColor)
				{
					// Activate a visible building instead of the hidden shell model
					foreach (UltraTreeNode sibling in node.Parent.Nodes)
					{
						BBuilding building = sibling.Tag as BBuilding;
						if (building != null && sibling.CheckedState == CheckState.Checked)
						{
							ActivateBuilding(building);
							UpdateFoilNodeLook(node, false);
							UpdateFoilNodeLook(sibling, true);
							break;
						}
					}
				}
			}
			else if (node.Tag is BFoilShell)
			{
				bool visibleBuildingExists = false;
				foreach (UltraTreeNode sibling in node.Parent.Nodes)
				{
					BBuilding building = sibling.Tag as BBuilding;
					if (building != null && sibling.CheckedState == CheckState.Checked)
					{
						visibleBuildingExists = true;
						break;
					}
				}

				if (!visibleBuildingExists)
				{
					ActivateFoil(node.Tag as BFoilShell);
					UpdateFoilNodeLook(node, true);
				}
			}
			else
			{
				// Showing an ordinary foil makes it current if the story's current foil is among
				// the unchecked siblings.
				bool currentFoilHidden = false;
				BStory activeStory = node.Parent.Tag as BStory;
				if (activeStory != null)
				{
					foreach (UltraTreeNode sibling in node.Parent.Nodes)
					{
						if (!object.ReferenceEquals(sibling, node))
						{
							BFoil storyFoil = sibling.Tag as BFoil;
							if (storyFoil != null && object.ReferenceEquals(storyFoil, activeStory.CurrentFoil) && sibling.CheckedState == CheckState.Unchecked)
							{
								currentFoilHidden = true;
								break;
							}
						}
					}
				}

				if (currentFoilHidden)
					ActivateFoil(foil);
			}

			// The excluded list follows the checkbox: shown foils are removed from it and hidden
			// ones are added.
			UpdateViewCategory(foil, viewMan, visibility);
		}

		/// <summary>
		/// Propagates a story node's new check state. Showing a story with no checked foils checks
		/// its current foil. If the active story is a hidden sibling, this story becomes current.
		/// </summary>
		private void UpdateStoryNodeChildren(ViewMan viewMan, UltraTreeNode node, bool visibility)
		{
			BStory visibleStory = node.Tag as BStory;
			if (visibleStory == null)
				return;

			BEnvironment env = AECManager.GetEnvironment(visibleStory.Document);
			if (env == null)
				return;

			if (visibility)
			{
				bool found = false;
				foreach (UltraTreeNode child in node.Nodes)
				{
					if (child.CheckedState == CheckState.Checked)
					{
						found = true;
						break;
					}
				}

				// If no foil of the story is visible, make the current foil visible
				if (!found)
				{
					foreach (UltraTreeNode child in node.Nodes)
					{
						BFoil foil = child.Tag as BFoil;
						if (foil != null && object.ReferenceEquals(foil, visibleStory.CurrentFoil))
						{
							child.CheckedState = CheckState.Checked;
							break;
						}
					}
				}

				found = false;
				foreach (UltraTreeNode sibling in node.Parent.Nodes)
				{
					if (!object.ReferenceEquals(sibling, node))
					{
						BStory story = sibling.Tag as BStory;
						if (story != null && object.ReferenceEquals(story, GetActiveStory()) && sibling.CheckedState == CheckState.Unchecked)
						{
							found = true;

							foreach (UltraTreeNode storyNode in sibling.Nodes)
							{
								UpdateFoilNodeLook(storyNode, false);
							}

							break;
						}
					}
				}

				if (found)
					UpdateStoryNodeOfBuilding(visibleStory, false);
			}
			else
			{
				// Hiding the last checked story of the environment's current building moves
				// activation to another checked building. Hiding the active story makes the first
				// checked sibling current.
				bool found = false;
				foreach (UltraTreeNode sibling in node.Parent.Nodes)
				{
					if (sibling.CheckedState == CheckState.Checked)
					{
						found = true;
						break;
					}
				}

				// If no story of the current building is visible, activate another visible building
				if (!found && object.ReferenceEquals(visibleStory.Building, env.CurrentBuilding))
				{
					BBuilding otherBuilding = null;
					foreach (UltraTreeNode buildingNode in node.Parent.Parent.Nodes)
					{
						BBuilding building = buildingNode.Tag as BBuilding;
						if (building != null && !object.ReferenceEquals(building, visibleStory.Building) && buildingNode.CheckedState == CheckState.Checked)
						{
							otherBuilding = building;
							break;
						}
					}

					if (otherBuilding != null)
						ActivateBuilding(otherBuilding);
				}

				if (object.ReferenceEquals(visibleStory, GetActiveStory()))
				{
					foreach (UltraTreeNode sibling in node.Parent.Nodes)
					{
						if (sibling.CheckedState == CheckState.Checked)
						{
							BStory story = sibling.Tag as BStory;
							UpdateStoryNodeOfBuilding(story, false);
							break;
						}
					}
				}
			}

			// When shown, each foil follows its own checkbox; when hidden, every foil of the story
			// goes into the excluded list.
			foreach (UltraTreeNode child in node.Nodes)
			{
				BFoil foil = child.Tag as BFoil;
				if (foil != null)
				{
					if (visibility)
						UpdateViewCategory(foil, viewMan, child.CheckedState == CheckState.Checked);
					else
						UpdateViewCategory(foil, viewMan, visibility);
				}
			}
		}

		/// <summary>
		/// Propagates a building node's new check state. Showing it with no other building or shell
		/// checked activates it, and if none of its stories are checked, its current story node is
		/// checked.
		/// </summary>
		private void UpdateBuildingNodeChildren(ViewMan viewMan, UltraTreeNode node, bool visibility)
		{
			BBuilding visibleBuilding = node.Tag as BBuilding;
			if (visibleBuilding == null)
				return;

			BEnvironment env = AECManager.GetEnvironment(visibleBuilding.Document);
			if (env == null)
				return;

			if (visibility)
			{
				bool found = false;
				// If any other building or shell model node is visible
				foreach (UltraTreeNode sibling in node.Parent.Nodes)
				{
					if (!object.ReferenceEquals(sibling, node))
					{
						if (!(sibling.Tag is BBuilding) && !(sibling.Tag is BFoilShell))
							continue;

						if (sibling.CheckedState == CheckState.Checked)
						{
							found = true;
							break;
						}
					}
				}

				if (!found)
					ActivateBuilding(visibleBuilding);

				found = false;
				// If any sibling storynode is visible or not.
				foreach (UltraTreeNode sibling in node.Nodes)
				{
					if (sibling.CheckedState == CheckState.Checked)
					{
						found = true;
						break;
					}
				}

				// If none of the sibling storynodes is visible
				if (!found)
				{
					// makes the current story node visible
					foreach (UltraTreeNode sibling in node.Nodes)
					{
						BStory story = sibling.Tag as BStory;
						if (story != null && object.ReferenceEquals(story, visibleBuilding.CurrentStory))
						{
							sibling.CheckedState = CheckState.Checked;
							break;
						}
					}
				}
			}

			// Each story then follows its own checkbox, or is hidden along with the building.
			foreach (UltraTreeNode structureNode in node.Nodes)
			{
				if (visibility)
					UpdateStoryNodeChildren(viewMan, structureNode, structureNode.CheckedState == CheckState.Checked);
				else
					UpdateStoryNodeChildren(viewMan, structureNode, visibility);
			}

			// Hiding a building activates the first checked building sibling; the unchecked node
			// itself cannot match. Failing that, the first checked shell becomes active and red.
			if (!visibility)
			{
				bool found = false;
				// If any sibling buildingnode is visible or not
				foreach (UltraTreeNode sibling in node.Parent.Nodes)
				{
					if (sibling.CheckedState == CheckState.Checked)
					{
						BBuilding building = sibling.Tag as BBuilding;
						if (building != null)
						{
							found = true;
							ActivateBuilding(building);
							break;
						}
					}
				}

				// If none of the sibling buildingnodes is visible
				if (!found)
				{
					// activate the visible shell model
					foreach (UltraTreeNode sibling in node.Parent.Nodes)
					{
						BFoilShell shellModel = sibling.Tag as BFoilShell;
						if (shellModel != null && sibling.CheckedState == CheckState.Checked)
						{
							ActivateFoil(shellModel);
							UpdateFoilNodeLook(sibling, true);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends the change to the handler for the node's tag kind. For view nodes, the first other
		/// checked view node is found first.
		/// </summary>
		private void UpdateViewNodeChildren(ViewMan viewMan, UltraTreeNode node, bool visibility)
		{
			BBuilding building = node.Tag as BBuilding;
			if (building != null)
			{
				UpdateBuildingNodeChildren(viewMan, node, visibility);
				return;
			}

			BStory story = node.Tag as BStory;
			if (story != null)
			{
				UpdateStoryNodeChildren(viewMan, node, visibility);
				return;
			}

			BFoil foil = node.Tag as BFoil;
			if (foil != null)
			{
				UpdateFoilNodeChildren(viewMan, node, visibility);
				return;
			}

			if (node.Tag is IView)
			{
				bool found = false;
				UltraTreeNode visibleNode = null;

				foreach (UltraTreeNode sibling in node.Parent.Nodes)
				{
					if (sibling.Tag is IView && !object.ReferenceEquals(sibling, node))
					{
						if (sibling.CheckedState == CheckState.Checked)
						{
							found = true;
							visibleNode = sibling;
							break;
						}
					}
				}

				// node.Tag is the view. If a view is to be visible
				IView visibleView = node.Tag as IView;

				if (visibleView != null)
				{
					// Showing a view shows its form, turns the node red, and turns the other
					// checked view node black.
					if (visibility)
					{
						visibleView.ViewMap.ViewForm.Show();
						UpdateFoilNodeLook(node, true);

						if (visibleNode != null && !object.ReferenceEquals(visibleView, visibleNode.Tag))
						{
							UpdateFoilNodeLook(visibleNode, false);
							return;
						}
					}
					else
					{
						// If the view was visible and to be deactivated, set another sibling view node active
						if (object.ReferenceEquals(visibleView, Brivelin.CyCore.Application.ActiveView))
						{
							// looking for another visible node
							if (found)
							{
								UpdateFoilNodeLook(visibleNode, true);
								Brivelin.CyCore.Application.ActivateView(visibleNode.Tag as IView);
							}
						}

						// Hide the view node
						visibleView.ViewMap.ViewForm.Visible = false;
						visibleView.ViewMap.ViewForm.Hide();
						UpdateFoilNodeLook(node, false);
					}
				}
			}
		}

		private void CloseSelectedDocument(UltraTreeNode node)
		{
			if (!(node.Tag is Document))
				return;

			Document doc = node.Tag as Document;
			// The MDI parent is passed as the owner window for any prompt the close raises.
			Brivelin.CyCore.Application.DocManager.CloseDocument((IWin32Window)Brivelin.CyCore.Application.MDIParent, doc);
		}

		private void CloseSelectedView(UltraTreeNode node)
		{
			IView view = node.Tag as IView;
			if (view != null)
			{
				// The view is closed only when the document manager is the concrete
				// DocumentManager type.
				DocumentManager docManager = Brivelin.CyCore.Application.DocManager as DocumentManager;
				if (docManager != null)
					docManager.CloseView(view);
			}
		}

		/// <summary>
		/// Makes the model object of a node current, then repaints the red path with
		/// SetCheckStateOfViewNode. For a document that is not yet active, its first view is
		/// activated, then the environment's current building, story and foil become the active
		/// foil.
		/// </summary>
		private void SetNodeAsActive(UltraTreeNode node)
		{
			if (node.Tag is Document)
			{
				Document doc = node.Tag as Document;
				if (doc == null || object.ReferenceEquals(Brivelin.CyCore.Application.ActiveDocument, doc))
					return;

				if (doc.Views[0] != null)
					Brivelin.CyCore.Application.ActivateView(doc.Views[0]);

				BEnvironment env = AECManager.GetEnvironment(doc);
				if (env != null)
				{
					BBuilding building = env.CurrentBuilding;
					BStory story = building.CurrentStory;
					BFoil foil = story.CurrentFoil;
					Brivelin.CyCore.Application.ActiveViewMap.ActiveFoil = foil;
				}

				SetCheckStateOfViewNode(null, node);
				return;
			}

			IView view = node.Tag as IView;
			if (view != null)
			{
				if (object.ReferenceEquals(Brivelin.CyCore.Application.ActiveView, view))
					return;

				UltraTreeNode documentNode = GetDocumentNode(view.Document);
				Brivelin.CyCore.Application.ActivateView(view);
				UpdateFoilNodeLookAndEnabled(null, documentNode);
				SetCheckStateOfViewNode(null, documentNode);
				return;
			}

			if (node.Tag is BBuilding)
			{
				BBuilding building = node.Tag as BBuilding;
				if (building == null)
					return;

				ActivateBuilding(building);
				// Setting CheckedState raises AfterCheck. Under SetCurrent the guards make that
				// handler return at once, but from a Ctrl+click the change is propagated.
				if (node.CheckedState == CheckState.Unchecked)
					node.CheckedState = CheckState.Checked;

				UltraTreeNode documentNode = GetDocumentNode(building.Document);
				SetCheckStateOfViewNode(null, documentNode);
				return;
			}

			if (node.Tag is BStory)
			{
				BStory story = node.Tag as BStory;
				if (story == null)
					return;

				UpdateStoryNodeOfBuilding(story, true);
				if (node.CheckedState == CheckState.Unchecked)
					node.CheckedState = CheckState.Checked;

				UltraTreeNode documentNode = GetDocumentNode(story.Document);
				SetCheckStateOfViewNode(null, documentNode);
				return;
			}

			// For a foil node, the foil is activated. If its node was unchecked, it is checked and
			// removed from the active view manager's excluded list here, because the AfterCheck
			// handler may be guarded.
			if (node.Tag is BFoil)
			{
				BFoil foil = node.Tag as BFoil;
				if (foil == null)
					return;

				IViewMap viewMap = Brivelin.CyCore.Application.ActiveViewMap;
				if (viewMap == null)
					return;

				ViewMan viewMan = viewMap.ViewMan;
				ActivateFoil(foil);
				if (node.CheckedState == CheckState.Unchecked)
				{
					node.CheckedState = CheckState.Checked;
					UpdateViewCategory(foil, viewMan, true);
				}

				UltraTreeNode documentNode = GetDocumentNode(foil.Document);
				SetCheckStateOfViewNode(null, documentNode);
				return;
			}

			// An apartment becomes its building's current apartment. The environment lookup only
			// guards that the building belongs to one.
			BApartment apartment = node.Tag as BApartment;
			if (apartment != null)
			{
				BBuilding building = apartment.Parent as BBuilding;
				if (building == null)
					return;

				BEnvironment env = building.Parent as BEnvironment;
				if (env == null)
					return;

				building.CurrentApartment = apartment;

				UltraTreeNode documentNode = GetDocumentNode(apartment.Document);
				SetCheckStateOfViewNode(null, documentNode);
			}
		}

		/// <summary>
		/// Opens the model object's own dialog and copies a changed name back to the node label.
		/// </summary>
		private void ShowPropertiesDialog(UltraTreeNode node)
		{
			if (node.Tag is Document)
			{
				Document doc = node.Tag as Document;
				if (doc == null)
					return;

				doc.ShowDialog(Brivelin.CyCore.Application.MDIWindow);
				node.Text = doc.DocumentName != node.Text ? doc.DocumentName : node.Text;
			  
				// The view name is rebuilt from the part starting at the first ':'. For example,
				// "Old:Plan" gives an index of 3, Remove leaves ":Plan", and the result is
				// "New:Plan". Each view name is expected to contain ':'.
				int viewNameIndex;
				foreach (IView view in doc.Views)
				{
					viewNameIndex = view.ViewName.IndexOf(":", 0); 
					string viewName = view.ViewName.Remove(0, viewNameIndex);

					view.ViewName = doc.DocumentName + viewName;
				}
				return;
			}

			if (node.Tag is BBuilding)
			{
				BBuilding building = node.Tag as BBuilding;
				if (building == null)
					return;

				building.ShowDialog();
				node.Text = building.Props.ObjectName != node.Text ? building.Props.ObjectName : node.Text;
			
				return;
			}

			if (node.Tag is BStory)
			{
				BStory story = node.Tag as BStory;
				if (story == null)
					return;

				story.ShowDialog();
				node.Text = story.Props.ObjectName != node.Text ? story.Props.ObjectName : node.Text;
			  
				return;
			}

			if (node.Tag is BApartment)
			{
				BApartment apartment = node.Tag as BApartment;
				if (apartment == null)
					return;

				apartment.ShowDialog();
				node.Text = apartment.Props.ObjectName != node.Text ? apartment.Props.ObjectName : node.Text;

				return;
			}

			if (node.Tag is BFoil || node.Tag is BFoilAEC)
			{
				BFoil foil = node.Tag as BFoil;
				if (foil == null)
					return;

				foil.ShowDialog();
				node.Text = foil.Name != node.Text ? foil.Name : node.Text;
				
				return;
			}
		}

		/// <summary>
		/// Only a document node can add a building. The environment's current building serves as a
		/// property template: all values are copied except the generated name, which is restored
		/// afterwards.
		/// </summary>
		private void CreateNewBuilding(UltraTreeNode node)
		{
			if (node.Tag is Document)
			{
				Document doc = node.Tag as Document;
				if (doc == null)
					return;

				BEnvironment env = AECManager.GetEnvironment(doc);
				if (env == null)
					return;

				BBuilding building = env.CurrentBuilding;
				if (building == null)
					return;
	
				BBuilding newBuilding     = new BBuilding(doc, env);
				BasePropertiesCollList	baseProperties = new BasePropertiesCollList();
				string					newBuildingName = newBuilding.Props.ObjectName;
				newBuilding.Props.CopyValuesFrom(building.Props);
				newBuilding.Props.Parent	= doc;
				newBuilding.Props.ObjectName	= newBuildingName;
				baseProperties.Add(newBuilding.Props);

				CyListDialog		dialog = new CyListDialog(DialogCreateFlags.DefaultExceptToolbar);
				dialog.CustomizedDialogTitle = ResourceHelper.GetString("strNewBuilding");
				dialog.DataEventHandling = PageEventHandlingType.Customized;
				dialog.DefaultsEventHandling = PageEventHandlingType.ChildDialog;
				
				// Nothing is inserted on cancel. On OK, the building and a default story at the
				// building's BaseLevel are inserted under the environment foil, linked into the
				// hierarchy, and shown in every view.
				if (dialog.ShowDialog(treeView, baseProperties) == DialogResult.OK)
				{
					doc.Insert(newBuilding, env.Foil, Brivelin.CyAEC.ResourceHelper.GetString("strDefaultBuildingName"));
					
					StoryProperties		storyProps = new StoryProperties();
					storyProps.ObjectName = ResourceHelper.GetString("strDefaultStoryName");

					BStory newStory = new BStory(doc, newBuilding, storyProps, newBuilding.Props.BaseLevel, true);
					doc.Insert(newStory, env.Foil);

					env.AddBuilding(newBuilding);
					newBuilding.AddStory(newStory);

					foreach (IView view in doc.Views)
						view.ViewMap.ActiveFoil = newBuilding.CurrentStory.CurrentFoil;

					UpdateDocumentNode(doc);
				}
			}
		}

		/// <summary>
		/// Needs an active view map. The base story is the building's current story, unless it is
		/// not already the top story (for above) or bottom story (for below); then the user may
		/// choose to build from the top or bottom story instead.
		/// </summary>
		private void CreateNewStory(UltraTreeNode node, bool aboveCurrentStory)
		{
			if (Brivelin.CyCore.Application.ActiveViewMap == null)
				return;

			if (node.Tag is BBuilding)
			{
				BBuilding building = node.Tag as BBuilding;
				if (building == null)
					return;

				BStory baseStory = building.CurrentStory;
				if (baseStory == null)
					return;

				if (aboveCurrentStory && !object.ReferenceEquals(baseStory, building.Stories[building.Stories.Count - 1]) ||
					(!aboveCurrentStory && !object.ReferenceEquals(baseStory, building.Stories[0])))
				{
					InsertStoryDialog  insertDialog = new InsertStoryDialog(aboveCurrentStory);

					DialogResult res = insertDialog.ShowDialog();
							
					if (res == DialogResult.Cancel)
						return;

					if (!insertDialog.InsertFromCurrent)
						baseStory = aboveCurrentStory ? building.Stories[building.Stories.Count - 1] : building.Stories[0];
				}

				if (baseStory == null)
					return;

				BasePropertiesCollList	baseProperties = new BasePropertiesCollList();
				StoryProperties		newStoryProps = new StoryProperties();
				newStoryProps.CopyValuesFrom(baseStory.Props);
				newStoryProps.Parent	= building;
				newStoryProps.SetDefaultName(aboveCurrentStory);
				// newStoryProps copied the base story, so Level and Height start equal to the
				// base. For example, with base Level 6 and Height 3, a story above gets Level 9
				// and a story below gets Level 3.
				newStoryProps.Level = aboveCurrentStory ? newStoryProps.Level + baseStory.Height : newStoryProps.Level - newStoryProps.Height;
				baseProperties.Add(newStoryProps);

				StoryTransferProperties		storyProps = new StoryTransferProperties(baseStory);
				storyProps.ReadDefaults(new CyDialogDefaultsEventArgs(storyProps, false));
				storyProps.Above = aboveCurrentStory;
				storyProps.StoryProps.Level = newStoryProps.Level;
				baseProperties.Add(storyProps);
				
				CyListDialog		dialog = new CyListDialog(DialogCreateFlags.DefaultExceptToolbar);
				if(aboveCurrentStory)
					dialog.CustomizedDialogTitle = ResourceHelper.GetString("strNewStoryAbove");
				else
					dialog.CustomizedDialogTitle = ResourceHelper.GetString("strNewStoryBelow");

				dialog.DataEventHandling = PageEventHandlingType.Customized;
				dialog.DefaultsEventHandling = PageEventHandlingType.ChildDialog;

				if (dialog.ShowDialog(treeView, baseProperties) == DialogResult.OK)
				{
					// View managers are disabled while the story is added, and re-enabled only if
					// this call reported that it disabled them.
					bool viewmansARerebuilt = building.Document.DisableAllViewMans(ViewManEnableToggleFlags.Rebuilt);
					
					storyProps.StoryProps.CopyValuesFrom(newStoryProps);
					building.AddStory(storyProps);
					
					foreach (IView view in building.Document.Views)
						view.ViewMap.ActiveFoil = building.CurrentStory.CurrentFoil;

					UpdateDocumentNode(building.Document);

					// Enable the ViewMans again
					if (viewmansARerebuilt)
						building.Document.EnableAllViewMans(true);
				}
			}
		}

		/// <summary>
		/// The new apartment is taken to be the last entry of Apartments after AddApartment, and it
		/// becomes current.
		/// </summary>
		private void CreateNewApartment(UltraTreeNode node)
		{
			if (node.Tag is BBuilding)
			{
				BBuilding building = node.Tag as BBuilding;
				if (building == null)
					return;

				ApartmentProperties		apmProps = new ApartmentProperties();
				if (apmProps.ShowDialog() != DialogResult.OK)
					return;

				building.AddApartment(apmProps);
				building.CurrentApartment = building.Apartments[building.Apartments.Count - 1];
				UpdateDocumentNode(building.Document);
			}
		}

		/// <summary>
		/// The new foil copies the working plane of the story's current foil. After OK, it is
		/// inserted as a grouped undo entry, its story becomes current, and every view switches to
		/// it.
		/// </summary>
		private void CreateNewFoil(UltraTreeNode node)
		{
			if (node.Tag is BStory)
			{
				BStory story = node.Tag as BStory;
				if (story == null)
					return;

				BFoilAEC foil = null;

				WorkingPlane copiedWorkingPlane = new WorkingPlane(story.CurrentFoil.WorkingPlane);

				foil = new BFoilAEC(story.Document, story, Brivelin.CyAEC.ResourceHelper.GetString("strNewFoil"), copiedWorkingPlane);

				if (foil.ShowDialog() != DialogResult.OK)
					return;

				story.Document.Insert(foil, null, Document.UndoMode.GroupEntry);

				story.AddFoil(foil);

				if (story.Parent is BBuilding)
					(story.Parent as BBuilding).CurrentStory = story;

				foreach (IView view in story.Document.Views)
					view.ViewMap.ActiveFoil = foil;

				UpdateDocumentNode(story.Document);
			}
		}

		/// <summary>
		/// Returns true as soon as one foil of the story is not in the view manager's excluded
		/// list; it changes no state. A story without foils yields false.
		/// </summary>
		private bool SetOtherFoil(ViewMan viewMan, BStory story)
		{
			foreach (BFoil foil in story.Foils.BaseObjectList)
			{
				if (foil != null && SearchFoilInNodeCollection(viewMan, foil))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// True if any story of the building has a non-excluded foil; a building without stories
		/// yields false.
		/// </summary>
		private bool SetOtherStory(ViewMan viewMan, BBuilding building)
		{
			foreach (BStory story in building.Stories)
			{
				if (SetOtherFoil(viewMan, story))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Deletes the model object of a node. The tree node is removed before the model change,
		/// and the document node is then rebuilt.
		/// </summary>
		private void DeleteSelection(UltraTreeNode node)
		{
			if (node.Tag is BBuilding)
			{
				BBuilding building = node.Tag as BBuilding;
				if (building == null)
					return;

				BEnvironment env = building.Parent as BEnvironment;
				if (env == null)
					return;

				node.Parent.Nodes.Remove(node);

				env.RemoveBuilding(building, Document.UndoMode.GroupEntry);

				UpdateDocumentNode(env.Document);
				return;
			}

			if (node.Tag is BStory)
			{
				BStory story = node.Tag as BStory;
				if (story == null)
					return;
          
				BBuilding building = story.Parent as BBuilding;
				if (building == null)
					return;

				UltraTreeNode baseNode = node.Parent;

				baseNode.Nodes.Remove(node);
				building.RemoveStory(story, false);
				building.Document.Remove(story);
        
				UpdateDocumentNode(building.Document);

				// The terrain check uses the removed story's own Level and Height, with the same
				// crossing rule as the story swap above.
				BEnvironment env = building.Parent as BEnvironment;
				if (env != null && env.Terrain.TerrainObject != null)
				{
					double storyTop = (story.Level) + (story.Height);
					if ((story.Level) < env.Terrain.TopLevel && storyTop >= env.Terrain.TopLevel)
					{
						env.Terrain.TerrainObject.Rebuild(false);
					}
				}
				return;
			}

			if (node.Tag is BApartment)
			{
				BApartment apartment = node.Tag as BApartment;
				if (apartment == null)
					return;

				BBuilding building = apartment.Parent as BBuilding;
				if (building == null)
					return;

				// To avoid the deleted objects being left in the room list, firstly, references are copied into new list, then removal is performed
				RoomList roomsCopy = new RoomList();
				for (int i = 0; i < apartment.Props.Rooms.Count; ++i)
				{
					BRoom room = apartment.Props.Rooms[i];
					// Each room's Apartment link is cleared as it is copied, and the rooms are
					// notified after they leave the list.
					room.Props.Apartment = null;
					roomsCopy.Add(room);
				}
				foreach (BRoom room in roomsCopy)
				{
					apartment.Props.Rooms.Remove(room);
					room.FireChangedEvent(false);
				}

				building.Apartments.Remove(apartment);

				node.Parent.Nodes.Remove(node);

				UpdateDocumentNode(building.Document);
				return;
			}

			if (node.Tag is BFoil || node.Tag is BFoilAEC)
			{
				BFoil foil = node.Tag as BFoil;
				if (foil == null)
					return;

				UltraTreeNode storyNode = node.Parent;
				// prevent user from deleting the story's only foil
				if (storyNode.Nodes.Count == 1)
				{
					return;
				}

				BStory parentStory = storyNode.Tag as BStory;
				if (parentStory != null)
				{
					storyNode.Nodes.Remove(node);

					parentStory.RemoveFoil(foil, false, Document.UndoMode.GroupEntry);
					parentStory.Document.Remove(foil);

					UpdateDocumentNode(parentStory.Document);
				}

				return;
			}
		}

		/// <summary>
		/// Resets every foil checkbox in every document node from the active view manager's
		/// excluded list, then recomputes looks. The guard makes the resulting AfterCheck events
		/// return early.
		/// </summary>
		private void SetActiveView(Document doc)
		{
			if (updatingViewCheckstate)
				return;

			if (doc == null)
				return;

			IViewMap viewMap = Brivelin.CyCore.Application.ActiveViewMap;
			if (viewMap == null)
				return;

			isTreeUpdatingForCurrentFoil = true;

			ViewMan viewMan = viewMap.ViewMan;

			// Set the check state of every foil node from the excluded foils of the view
			foreach (UltraTreeNode documentNode in treeView.Nodes)
			{
				if (documentNode.Tag is Document)
				{
					foreach (UltraTreeNode buildingNode in documentNode.Nodes)
					{
						if (!(buildingNode.Tag is BBuilding))
							continue;

						foreach (UltraTreeNode storyNode in buildingNode.Nodes)
						{
							if (!(storyNode.Tag is BStory))
								continue;

							foreach (UltraTreeNode foilNode in storyNode.Nodes)
							{
								BFoil foil = foilNode.Tag as BFoil;
								if (foil != null)
								{
									foilNode.CheckedState = CheckState.Checked;
									if (viewMan.ViewVisibilities.ExcludedFoils.Contains(foil))
										foilNode.CheckedState = CheckState.Unchecked;
								}
							}
						}
					}
				}

				UpdateFoilNodeLookAndEnabled(viewMan, documentNode);
			}

			isTreeUpdatingForCurrentFoil = false;
		}

		private void UpdateActiveViewNode(ViewMan viewMan, UltraTreeNode documentNode)
		{
			if (updatingViewCheckstate)
				return;

			// If the guard is already set, the call only clears it and returns; otherwise it sets
			// the guard for its own duration. In OnViewVisibilityChanged,
			// UpdateFoilNodeLookAndEnabled clears it first, so the work below runs.
			if (!isTreeUpdatingForCurrentFoil)
			{
				isTreeUpdatingForCurrentFoil = true;
			}
			else
			{
				isTreeUpdatingForCurrentFoil = false;
				return;
			}

			Document doc = documentNode.Tag as Document;
			if (doc == null)
				return;

			BEnvironment env = AECManager.GetEnvironment(doc);
			if (env == null)
				return;

			ViewMan vMan = viewMan;
			if (vMan == null)
			{
				IViewMap viewMap = Brivelin.CyCore.Application.ActiveViewMap;
				if (viewMap == null)
					return;

				vMan = viewMap.ViewMan;
			}

			// Search for the current building if it has been hidden
			BBuilding hiddenCurrentBuilding = null;
			foreach (UltraTreeNode buildingNode in documentNode.Nodes)
			{
				BBuilding building = buildingNode.Tag as BBuilding;
				if (building != null && object.ReferenceEquals(building, env.CurrentBuilding) && buildingNode.CheckedState == CheckState.Unchecked)
				{
					hiddenCurrentBuilding = building;
					break;
				}
			}

			// A hidden current building hands over to the first building node that is not
			// unchecked. Failing that, a checked shell becomes red and is removed from the
			// excluded list.
			if (hiddenCurrentBuilding != null)
			{
				// Activate another visible building
				foreach (UltraTreeNode buildingNode in documentNode.Nodes)
				{
					BBuilding building = buildingNode.Tag as BBuilding;
					if (building != null && !object.ReferenceEquals(building, hiddenCurrentBuilding) && buildingNode.CheckedState != CheckState.Unchecked)
					{
						ActivateBuilding(building);
						SetCheckStateOfViewNode(vMan, documentNode);
						isTreeUpdatingForCurrentFoil = false;
						return;
					}
				}

				// or the visible shell model
				foreach (UltraTreeNode shellNode in documentNode.Nodes)
				{
					BFoilShell shellModel = shellNode.Tag as BFoilShell;
					if (shellModel != null && shellNode.CheckedState == CheckState.Checked)
					{
						UpdateFoilNodeLook(shellNode, true);
						UpdateViewCategory(shellModel, vMan, true);
						isTreeUpdatingForCurrentFoil = false;
						return;
					}
				}
			}

			// Search for a current story which has been hidden
			BStory hiddenCurrentStory = null;
			UltraTreeNode hiddenStoryBuildingNode = null;
			foreach (UltraTreeNode buildingNode in documentNode.Nodes)
			{
				BBuilding building = buildingNode.Tag as BBuilding;
				if (building != null)
				{
					foreach (UltraTreeNode storyNode in buildingNode.Nodes)
					{
						BStory story = storyNode.Tag as BStory;
						if (story != null && object.ReferenceEquals(story, building.CurrentStory) && storyNode.CheckedState == CheckState.Unchecked)
						{
							hiddenCurrentStory = story;
							hiddenStoryBuildingNode = buildingNode;
							break;
						}
					}
				}
			}

			// A hidden current story hands over to another visible story of the same building.
			if (hiddenCurrentStory != null)
			{
				// Activate another visible story of the same building
				foreach (UltraTreeNode storyNode in hiddenStoryBuildingNode.Nodes)
				{
					BStory story = storyNode.Tag as BStory;
					if (story != null && !object.ReferenceEquals(story, hiddenCurrentStory) && storyNode.CheckedState != CheckState.Unchecked)
					{
						UpdateStoryNodeOfBuilding(story, false);
						SetCheckStateOfViewNode(vMan, documentNode);
						isTreeUpdatingForCurrentFoil = false;
						return;
					}
				}
			}

			isTreeUpdatingForCurrentFoil = false;
		}

		/// <summary>
		/// Rebuilds the check states from the real state. View nodes follow their forms'
		/// visibility, and a shell node is checked unless excluded. A building is checked if any
		/// story has a non-excluded foil, a story if any foil is non-excluded, and a foil if it is
		/// not excluded. Nodes under unchecked parents are disabled.
		/// </summary>
		private void UpdateFoilNodeLookAndEnabled(ViewMan viewMan, UltraTreeNode documentNode)
		{
			isTreeUpdatingForCurrentFoil = true;

			Document doc = documentNode.Tag as Document;
			if (doc == null)
				return;

			BEnvironment env = AECManager.GetEnvironment(doc);
			if (env == null)
				return;

			ViewMan vMan = viewMan;
			if (vMan == null)
			{
				IViewMap viewMap = Brivelin.CyCore.Application.ActiveViewMap;
				if (viewMap == null)
					return;

				vMan = viewMap.ViewMan;
			}

			// Set visible views
			foreach (UltraTreeNode viewsNode in documentNode.Nodes)
			{
				ViewCollList views = viewsNode.Tag as ViewCollList;
				if (views != null)
				{
					foreach (UltraTreeNode viewNode in viewsNode.Nodes)
					{
						IView v = viewNode.Tag as IView;
						if (v != null)
						{
							viewNode.CheckedState = CheckState.Unchecked;

							if (v.ViewMap.ViewForm.Visible)
							{
								viewNode.CheckedState = CheckState.Checked;
							}
						}
					}
				}
			}

			bool activeShellVisible = false;
			foreach (UltraTreeNode structureNode in documentNode.Nodes)
			{
				BFoilShell shellModel = structureNode.Tag as BFoilShell;
				if (shellModel != null)
				{
					if (structureNode.CheckedState == CheckState.Unchecked && !vMan.ViewVisibilities.ExcludedFoils.Contains(shellModel))
						structureNode.CheckedState = CheckState.Checked;

					// A checked red shell means the shell is the active model; then no building,
					// story or foil is painted red below.
					if (structureNode.CheckedState == CheckState.Checked && structureNode.Override.NodeAppearance.ForeColor == modelColor)
					{
						activeShellVisible = true;
						break;
					}
				}
			}

			bool visibleBuildingFound = false;
			BBuilding activeBuilding = GetActiveBuilding(env);

			foreach (UltraTreeNode structureNode in documentNode.Nodes)
			{
				BBuilding building = structureNode.Tag as BBuilding;
				if (building == null)
					continue;

				bool isActiveBuilding = object.ReferenceEquals(building, activeBuilding);
				bool isBuildingVisible = SetOtherStory(vMan, building);

				structureNode.CheckedState = CheckState.Unchecked;
				if (isBuildingVisible)
				{
					visibleBuildingFound = true;
					structureNode.CheckedState = CheckState.Checked;
					if (isActiveBuilding)
						UpdateFoilNodeLook(structureNode, !activeShellVisible);
				}
				else
				{
					UpdateFoilNodeLook(structureNode, false);
				}

				// The active story is that of the active view's foil. For the active building, it
				// falls back to the building's current story.
				BStory activeStory = GetActiveStory();
				if (isActiveBuilding && activeStory == null)
					activeStory = building.CurrentStory;

				bool storyVisible = false;
				foreach (UltraTreeNode storyNode in structureNode.Nodes)
				{
					BStory story = storyNode.Tag as BStory;
					if (story == null)
						continue;

					bool isCurrentStory = object.ReferenceEquals(story, activeStory);
					bool isStoryVisible = SetOtherFoil(vMan, story);

					if (!isBuildingVisible)
					{
						DisableFoilNode(storyNode);
					}
					else
					{
						UpdateFoilNodeLook(storyNode, activeShellVisible || !isActiveBuilding ? false : isCurrentStory);
						storyNode.CheckedState = CheckState.Unchecked;
						if (isStoryVisible)
						{
							storyVisible = true;
							storyNode.CheckedState = CheckState.Checked;
						}
					}

					bool foilVisible = false;
					bool currentFoilHidden = false;
					foreach (UltraTreeNode foilNode in storyNode.Nodes)
					{
						BFoil foil = foilNode.Tag as BFoil;
						if (foil == null)
							continue;

						bool isCurrentFoil = object.ReferenceEquals(foil, story.CurrentFoil);
						bool isFoilVisible = SearchFoilInNodeCollection(vMan, foil);

						// Outside a tree-driven change, a hidden current foil is turned black and
						// flagged. Foils later in the loop are then never painted red, and another
						// checked foil is activated below.
						if (!updatingViewCheckstate && !isFoilVisible)
						{
							if (isCurrentFoil)
							{
								UpdateFoilNodeLook(foilNode, false);
								currentFoilHidden = true;
							}
							foilNode.CheckedState = CheckState.Unchecked;
						}

						if (!isStoryVisible)
						{
							DisableFoilNode(foilNode);
						}
						else
						{
							// Red only on the full active path. For example, for an active
							// building with no red shell, its current story and that story's
							// current foil turn red while the current foil is not hidden.
							UpdateFoilNodeLook(foilNode, !activeShellVisible && isActiveBuilding && isCurrentStory && isCurrentFoil && !currentFoilHidden);
							foilNode.CheckedState = CheckState.Unchecked;
							if (isFoilVisible)
							{
								foilVisible = true;
								foilNode.CheckedState = CheckState.Checked;
							}
						}
					}

					if (currentFoilHidden)
					{
						// Activate another visible foil of the story
						foreach (UltraTreeNode foilNode in storyNode.Nodes)
						{
							bool isCurrentFoil = object.ReferenceEquals(foilNode.Tag as BFoil, story.CurrentFoil);
							if (!isCurrentFoil && foilNode.CheckedState == CheckState.Checked)
							{
								ActivateFoil(foilNode.Tag as BFoil);
								UpdateFoilNodeLook(foilNode, true);
								break;
							}
						}
						// Skips the fallback below, because another foil has already been made
						// active.
						continue;
					}

					// if no visible foil node is found, show the current foil node
					if (!foilVisible)
					{
						foreach (UltraTreeNode foilNode in storyNode.Nodes)
						{
							BFoil foil = foilNode.Tag as BFoil;
							if (foil != null && isCurrentStory && object.ReferenceEquals(foil, story.CurrentFoil))
							{
								UpdateFoilNodeLook(foilNode, true);
								break;
							}
						}
					}
				}

				// If there is no visible story in the active building, show the active story node
				if (!storyVisible)
				{
					foreach (UltraTreeNode storyNode in structureNode.Nodes)
					{
						BStory story = storyNode.Tag as BStory;
						if (story != null && isActiveBuilding && object.ReferenceEquals(story, GetActiveStory()))
						{
							UpdateFoilNodeLook(storyNode, true);
							DisableFoilNode(storyNode);
							break;
						}
					}
				}
			}

			// if no visible building exists in the tree
			if (!visibleBuildingFound)
			{
				foreach (UltraTreeNode structureNode in documentNode.Nodes)
				{
					BFoilShell shellModel = structureNode.Tag as BFoilShell;
					if (shellModel != null && structureNode.CheckedState == CheckState.Unchecked)
					{
						UpdateFoilNodeLook(structureNode, false);
					}
				}
			}

			isTreeUpdatingForCurrentFoil = false;
		}

		/// <summary>
		/// With null, it walks every top-level node. It recurses depth-first and turns every node
		/// black; UpdateFoilNodeLook also re-enables nodes that DisableFoilNode disabled.
		/// </summary>
		private void SetActiveModelNodesNotVisible(UltraTreeNode baseNode)
		{
			if (baseNode == null)
			{
				foreach (UltraTreeNode _baseNode in treeView.Nodes)
					SetActiveModelNodesNotVisible(_baseNode);

				return;
			}

			foreach (UltraTreeNode _node in baseNode.Nodes)
				SetActiveModelNodesNotVisible(_node);

			UpdateFoilNodeLook(baseNode, false);
		}

		/// <summary>
		/// Clears the red marks across the whole tree, then repaints the active path for the active
		/// document only, so other documents stay black. If a checked shell is the active foil,
		/// only the shell is marked before visibility is applied.
		/// </summary>
		private void SetCheckStateOfViewNode(ViewMan viewMan, UltraTreeNode node)
		{
			// hide all current visible views and foils
			SetActiveModelNodesNotVisible(null);

			Document doc = node.Tag as Document;
			if (doc == null)
				return;

			if (!object.ReferenceEquals(doc, Brivelin.CyCore.Application.ActiveDocument))
				return;

			// Make the documentNode active also
			UpdateFoilNodeLook(node, true);

			BEnvironment env = AECManager.GetEnvironment(doc);
			if (env == null)
				return;

			ViewMan vMan = viewMan;
			if (vMan == null)
			{
				IViewMap viewMap = Brivelin.CyCore.Application.ActiveViewMap;
				if (viewMap == null)
					return;

				vMan = viewMap.ViewMan;
			}

			// Set visible view
			UltraTreeNode viewsNode = GetViewsNode(node, doc);
			if ( viewsNode != null )
			{
				foreach (UltraTreeNode viewNode in viewsNode.Nodes)
				{
					IView v = viewNode.Tag as IView;
					if (v != null)
					{
						if (object.ReferenceEquals(v, Brivelin.CyCore.Application.ActiveView))
						{
							// show the current active view node
							UpdateFoilNodeLook(viewNode, true);
						}
						else
						{
							// and hide the visible inactive view node
							UpdateFoilNodeLook(viewNode, false);
						}
					}
				}
			}

			// Search for active shell model in the tree
			foreach (UltraTreeNode structureNode in node.Nodes)
			{
				BFoilShell shellModel = structureNode.Tag as BFoilShell;
				if (shellModel != null && object.ReferenceEquals(Brivelin.CyCore.Application.ActiveViewMap.ActiveFoil, shellModel) && structureNode.CheckedState == CheckState.Checked)
				{
					UpdateFoilNodeLook(structureNode, true);
					vMan.AdjustVisibility();
					return;
				}
			}

			bool checkedBuildingFound = false;
			BBuilding activeBuilding = GetActiveBuilding(env);

			foreach (UltraTreeNode structureNode in node.Nodes)
			{
				BBuilding building = structureNode.Tag as BBuilding;
				if (building == null)
				{
					BFoilShell shellModel = structureNode.Tag as BFoilShell;
					if (shellModel != null && object.ReferenceEquals(Brivelin.CyCore.Application.ActiveViewMap.ActiveFoil, shellModel) && structureNode.CheckedState == CheckState.Checked)
					{
						UpdateFoilNodeLook(structureNode, true);
					}
				}
				else
				{
					BStory activeStory = GetActiveStory();
					bool isBuildingShown = false;
					bool isBuildingChecked = structureNode.CheckedState == CheckState.Checked;
					bool isActiveBuilding = object.ReferenceEquals(building, activeBuilding);

					if (isBuildingChecked)
					{
						// The checked active building gets the active story as its current story
						// before activation.
						if (isActiveBuilding)
						{
							if (activeStory != null)
								building.CurrentStory = activeStory;

							ActivateBuilding(building);
						}

						isBuildingShown = true;
						checkedBuildingFound = true;
						UpdateFoilNodeLook(structureNode, isActiveBuilding);
					}
					else
					{
						UpdateFoilNodeLook(structureNode, false);
					}

					if (isActiveBuilding && activeStory == null)
						activeStory = building.CurrentStory;

					bool storyChecked = false;
					foreach (UltraTreeNode storyNode in structureNode.Nodes)
					{
						BStory story = storyNode.Tag as BStory;
						if (story == null)
							continue;

						bool isStoryChecked = storyNode.CheckedState == CheckState.Checked;
						bool isActiveStory = object.ReferenceEquals(story, activeStory);
						bool showStory = isBuildingShown;

						if (showStory && isActiveBuilding && isBuildingChecked && isActiveStory && isStoryChecked)
							UpdateFoilNodeLook(storyNode, true);

						if (isStoryChecked)
							storyChecked = true;

						bool foilChecked = false;
						foreach (UltraTreeNode foilNode in storyNode.Nodes)
						{
							BFoil foil = foilNode.Tag as BFoil;
							if (foil == null)
								continue;

							bool isFoilChecked = foilNode.CheckedState == CheckState.Checked;
							bool isCurrentFoil = object.ReferenceEquals(foil, story.CurrentFoil);

							if (showStory)
							{
								UpdateFoilNodeLook(foilNode, false);
								if (isActiveBuilding && isBuildingChecked && isActiveStory && isStoryChecked && isFoilChecked && isCurrentFoil)
									UpdateFoilNodeLook(foilNode, true);
							}
							else
							{
								DisableFoilNode(foilNode);
							}

							if (isFoilChecked)
								foilChecked = true;
						}

						if (showStory)
							UpdateFoilNodeLook(storyNode, isActiveStory);
						else
							DisableFoilNode(storyNode);

						// When set current from the tree, make sure the current foil is visible
						if (updatingViewCheckstate && !foilChecked)
						{
							UltraTreeNode currentStoryNode = FindNodeWithTag(structureNode, building.CurrentStory);
							UltraTreeNode currentFoilNode = FindNodeWithTag(currentStoryNode, building.CurrentStory.CurrentFoil);
							UpdateFoilNodeLook(currentFoilNode, false);
							currentFoilNode.CheckedState = CheckState.Checked;
							UpdateFoilNodeLook(currentFoilNode, true);
							UpdateViewCategory(building.CurrentStory.CurrentFoil, vMan, true);
						}
					}

					// When set current from the tree, make sure the current story is visible
					if (updatingViewCheckstate && !storyChecked)
					{
						UltraTreeNode currentStoryNode = FindNodeWithTag(structureNode, building.CurrentStory);
						UpdateFoilNodeLook(currentStoryNode, false);
						currentStoryNode.CheckedState = CheckState.Checked;
						UpdateFoilNodeLook(currentStoryNode, true);
					}
				}
			}

			if (!checkedBuildingFound)
			{
				foreach (UltraTreeNode structureNode in node.Nodes)
				{
					BFoilShell shellModel = structureNode.Tag as BFoilShell;
					if (shellModel != null && structureNode.CheckedState == CheckState.Checked)
					{
						UpdateFoilNodeLook(structureNode, true);
					}
				}
			}

			// Applies the excluded list and check states to the view manager.
			vMan.AdjustVisibility();
		}

		///////////////////////////////////////////////////////////////////////////////

		private void InsertViewNode(UltraTreeNode documentNode, UltraTreeNode viewsNode, IView view)
		{
			// Keys are the document GUID plus the object GUID, so the same object GUID stays
			// unique across documents in one tree.
			string key = view.ViewGuid.ToString();
			Document doc = documentNode.Tag as Document;
			if (doc != null)
				key = doc.DocumentGuid.ToString() + key;

			UltraTreeNode viewNode = null;
			BView viewFoil = view.ViewMap.ViewFoil;

			try
			{
				if (doc != null)
					viewNode = viewsNode.Nodes.Add(key, doc.DocumentName + Document.docNameViewNameSeperator + viewFoil.ViewName);
			}
			catch (Exception ex)
			{
				// If adding the node throws, the error is logged and the view gets no node.
				Logging.Log(null, "InsertViewNode", ex, LoggingType.Error);
				return;
			}

			if (viewNode != null)
			{
				if (viewFoil != null)
				{
					// The icon is the view foil's tree image, otherwise the form icon scaled to
					// 16x16.
					viewNode.LeftImages.Add(viewFoil.CreateTreeImage());
				}
				else
				{
					Bitmap image = new Bitmap(view.ViewMap.ViewForm.Icon.ToBitmap(), 16, 16);
					viewNode.LeftImages.Add(image);
				}

				viewNode.Override.LabelEdit = DefaultableBoolean.True;
				viewNode.Override.NodeStyle = NodeStyle.CheckBox;
				viewNode.CheckedState = CheckState.Checked;
				if (!view.ViewMap.ViewForm.Visible)
					viewNode.CheckedState = CheckState.Unchecked;

				viewNode.Tag = view;
			}
		}

		/// <summary>
		/// The node starts checked unless the foil is excluded. With no active view map,
		/// SearchFoilInNodeCollection returns false, so the node starts unchecked.
		/// </summary>
		private static void InsertFoilNode(UltraTreeNode documentNode, UltraTreeNode parentNode, BFoil foil)
		{
			string key = foil.ObjectGuid.ToString();
			Document doc = documentNode.Tag as Document;
			if (doc != null)
				key = doc.DocumentGuid.ToString() + key;

			UltraTreeNode foilNode = parentNode.Nodes.Add(key, foil.Name);
			SetNodeDefaultValues(foilNode, true, ResourceHelper.LoadBitmap("imgFoil16"), foil, DefaultableBoolean.True);

			foilNode.CheckedState = CheckState.Checked;
			if (!SearchFoilInNodeCollection(null, foil))
				foilNode.CheckedState = CheckState.Unchecked;
		}

		private void InsertApartmentNode(UltraTreeNode documentNode, UltraTreeNode buildingNode, BApartment apartment)
		{
			string key = apartment.ObjectGuid.ToString();
			Document doc = documentNode.Tag as Document;
			if (doc != null)
				key = doc.DocumentGuid.ToString() + key;

			UltraTreeNode apartmentNode = null;
			// A node with the same key is replaced at the same index, which keeps sibling order;
			// otherwise the node is appended.
			int index = buildingNode.Nodes.IndexOf(key);
			if (index >= 0)
			{
				buildingNode.Nodes.RemoveAt(index);
				apartmentNode = buildingNode.Nodes.Insert(index, key, apartment.Props.ObjectName);
			}
			else
			{
				apartmentNode = buildingNode.Nodes.Add(key, apartment.Props.ObjectName);
			}

			SetNodeDefaultValues(apartmentNode, true, ResourceHelper.LoadBitmap("Apartment_16x16.bmp"), apartment, DefaultableBoolean.True);
		}

		private void InsertStoryNode(UltraTreeNode documentNode, UltraTreeNode buildingNode, BStory story)
		{
			string key = story.ObjectGuid.ToString();
			Document doc = documentNode.Tag as Document;
			if (doc != null)
				key = doc.DocumentGuid.ToString() + key;

			UltraTreeNode storyNode;
			int index = buildingNode.Nodes.IndexOf(key);
			if (index >= 0)
			{
				buildingNode.Nodes.RemoveAt(index);
				storyNode = buildingNode.Nodes.Insert(index, key, story.Props.ObjectName);
			}
			else
			{
				storyNode = buildingNode.Nodes.Add(key, story.Props.ObjectName);
			}

			SetNodeDefaultValues(storyNode, true, ResourceHelper.LoadBitmap("Story_16x16.bmp"), story, DefaultableBoolean.True);

			foreach (BFoil foil in story.Foils.BaseObjectList)
			{
				if (foil != null)
					InsertFoilNode(documentNode, storyNode, foil);
			}
		}

		private void InsertBuildingNode(UltraTreeNode documentNode, BBuilding building)
		{
			string key = building.ObjectGuid.ToString();
			Document doc = documentNode.Tag as Document;
			if (doc != null)
				key = doc.DocumentGuid.ToString() + key;

			UltraTreeNode buildingNode;
			int index = documentNode.Nodes.IndexOf(key);
			if (index >= 0)
			{
				documentNode.Nodes.RemoveAt(index);
				buildingNode = documentNode.Nodes.Insert(index, key, building.Props.ObjectName);
			}
			else
			{
				buildingNode = documentNode.Nodes.Add(key, building.Props.ObjectName);
			}

			SetNodeDefaultValues(buildingNode, true, ResourceHelper.LoadBitmap("Building_16x16.bmp"), building, DefaultableBoolean.True);

			// Stories are added before apartments, so apartment nodes follow the story nodes under
			// a building.
			foreach (BStory story in building.Stories)
				InsertStoryNode(documentNode, buildingNode, story);

			foreach (BApartment apartment in building.Apartments)
				InsertApartmentNode(documentNode, buildingNode, apartment);
		}

		private void UpdateDocumentNode(Document doc)
		{
			UpdateDocumentNode(doc, null);
		}

		/// <summary>
		/// Rebuilds a document's subtree inside BeginUpdate/EndUpdate; it is skipped while tree
		/// changes are being propagated. Children come in a fixed order: buildings, then the shell
		/// (or the terrain foil if there is no shell), then the views folder.
		/// </summary>
		private void UpdateDocumentNode(Document doc, UltraTreeNode documentNode)
		{
			if (updatingViewCheckstate || doc == null)
				return;

			if (documentNode == null)
				documentNode = GetDocumentNode(doc);

			if (documentNode == null)
				return;

			BEnvironment env = AECManager.GetEnvironment(doc);
			if (env == null)
				return;

			treeView.BeginUpdate();
			documentNode.Nodes.Clear();

			isTreeUpdatingForCurrentFoil = true;

			foreach (BBuilding building in env.Buildings)
				InsertBuildingNode(documentNode, building);

			if (doc.FoilShell != null)
				InsertFoilNode(documentNode, documentNode, doc.FoilShell);
			else
				InsertFoilNode(documentNode, documentNode, env.Terrain.Foil);

			documentNode.Expanded = true;

			// Views folder node
			UltraTreeNode viewsNode = documentNode.Nodes.Add(doc.DocumentGuid.ToString() + ", Views", ResourceHelper.GetString("strViews"));
			viewsNode.Tag = doc.Views;

			foreach (IView view in doc.Views)
				InsertViewNode(documentNode, viewsNode, view);

			viewsNode.Expanded = true;

			// Check states must be settled before ExpandToOpenModel and SetCheckStateOfViewNode,
			// which read them to expand and repaint the active path.
			UpdateFoilNodeLookAndEnabled(null, documentNode);
			ExpandToOpenModel(doc, documentNode);
			SetCheckStateOfViewNode(null, documentNode);

			isTreeUpdatingForCurrentFoil = false;
			treeView.EndUpdate(true);
		}
		
		/// <summary>
		/// The document node is keyed by the document GUID, is renamable, and carries the document
		/// as its Tag; UpdateDocumentNode then fills it in.
		/// </summary>
		private void InsertDocumentNode(Document doc)
		{
			isTreeUpdatingForCurrentFoil = true;

			UltraTreeNode documentNode;

			// Insert the document node
			documentNode			     = treeView.Nodes.Add(doc.DocumentGuid.ToString(), doc.DocumentName);
			documentNode.Override.LabelEdit = DefaultableBoolean.True;
			documentNode.Tag		     = doc;
			UpdateDocumentNode(doc);

			SetActiveToolbar();
			isTreeUpdatingForCurrentFoil = false;
		}

		private void RemoveDocumentNode(Document doc)
		{
			UltraTreeNode node = GetDocumentNode(doc);
			if (node == null)
				return;
			
			treeView.Nodes.Remove(node);
		}

		/// <summary>
		/// Does nothing unless an active view with an active foil exists; otherwise every document
		/// node is rebuilt from DocList.
		/// </summary>
		private void RefreshTreeView()
		{
			if (Brivelin.CyCore.Application.ActiveView == null || Brivelin.CyCore.Application.ActiveView.ActiveFoil == null)
				return;

			treeView.Nodes.Clear();

			// Disable fixed buttons every time
			foreach (UltraToolbar toolbar in toolbarsManager.Toolbars)
			{
				if (toolbar.Key != "Actions")
					toolbar.Visible = false;
			}

			// Insert nodes
			foreach (Document doc in Brivelin.CyCore.Application.DocList)
				InsertDocumentNode(doc);
		}

		private static UltraTreeNode FindNodeWithTag(UltraTreeNode baseNode, BaseObject bo)
		{
			return FindNodeWithTag(baseNode, bo, false);
		}

		/// <summary>
		/// Searches depth-first and returns the first match by reference. A baseNode without
		/// children yields null even when its own Tag matches.
		/// </summary>
		private static UltraTreeNode FindNodeWithTag(UltraTreeNode baseNode, BaseObject bo, bool searchRecursively)
		{
			if (baseNode.Nodes == null || baseNode.Nodes.Count == 0)
				return null;

			if( object.ReferenceEquals( baseNode.Tag, bo ) )
				return baseNode;

			foreach (UltraTreeNode node in baseNode.Nodes)
			{
				if( object.ReferenceEquals( node.Tag, bo ) )
					return node;

				if (searchRecursively) 
				{
					UltraTreeNode n = FindNodeWithTag(node, bo, true);
					if (n != null)
						return n;
				}
			}

			return null;
		}

		/// <summary>
		/// Looks only at direct children, matching the key format built in UpdateDocumentNode.
		/// </summary>
		private static UltraTreeNode GetViewsNode( UltraTreeNode baseNode, Document doc )
		{
			if( baseNode == null || doc == null )
				return null;

			string viewsNodeKey = doc.DocumentGuid.ToString() + ", Views";

			foreach( UltraTreeNode node in baseNode.Nodes)
			{
				if( node.Key == viewsNodeKey )
					return node;
			}

			return null;
		}

		/// <summary>
		/// The excluded list holds hidden foils. Each branch checks Contains first, so a foil is
		/// never added twice or removed when absent.
		/// </summary>
		private static void UpdateViewCategory(BFoil foil, ViewMan viewMan, bool show)
		{
			if (show)
			{
				if (viewMan.ViewVisibilities.ExcludedFoils.Contains(foil))
					viewMan.ViewVisibilities.ExcludedFoils.Remove(foil);
			}
			else
			{
				if (!viewMan.ViewVisibilities.ExcludedFoils.Contains(foil))
					viewMan.ViewVisibilities.ExcludedFoils.Add(foil);
			}
		}

		/// <summary>
		/// Returns true when the foil is not excluded. A null viewMan falls back to the active
		/// view's manager, and with no active view map the result is false.
		/// </summary>
		private static bool SearchFoilInNodeCollection(ViewMan viewMan, BFoil foil)
		{
			ViewMan vm = viewMan;
			if (vm == null)
			{
				IViewMap viewMap = Brivelin.CyCore.Application.ActiveViewMap;
				if (viewMap == null)
					return false;

				vm = viewMap.ViewMan;
			}

			if (vm.ViewVisibilities.ExcludedFoils.Contains(foil))
				return false;

			return true;
		}

		/// <summary>
		/// Building, story and foil tags resolve to the first view of their document, and a view
		/// tag to its own map. Documents, apartments and foils without a story yield null.
		/// </summary>
		private static IViewMap GetViewMap(UltraTreeNode node)
		{
			BBuilding building = null;

			BFoil foil = node.Tag as BFoil;
			if (foil != null)
			{
				BStory story = AECManager.GetStoryFromFoil(foil.Document, foil);
				if (story != null)
					building = story.Building;
			}

			BStory story1 = node.Tag as BStory;
			if (story1 != null)
			{
				building = story1.Building;
			}

			if (node.Tag is BBuilding)
			{
				building = node.Tag as BBuilding;
			}

			if (building != null)
				return building.Document.Views[0].ViewMap;

			IView view = node.Tag as IView;
			if (view != null)
				return view.ViewMap;

			return null;
		}

		/// <summary>
		/// The building of the active view's foil, or the environment's current building if there
		/// is none.
		/// </summary>
		private static BBuilding GetActiveBuilding(BEnvironment env)
		{
			IView view = Brivelin.CyCore.Application.ActiveView;

			if( view != null )
			{
				BFoil foil = view.ActiveFoil;

				if (foil != null)
				{
					BStory story = AECManager.GetStoryFromFoil( foil.Document, foil );

					if (story != null)
						return story.Building;
				}
			}

			return env.CurrentBuilding;
		}

		/// <summary>
		/// Null when there is no active view, no active foil, or the foil has no story.
		/// </summary>
		private static BStory GetActiveStory()
		{
			IView view = Brivelin.CyCore.Application.ActiveView;

			if( view != null )
			{
				BFoil foil = view.ActiveFoil;

				if ( foil != null )
					return AECManager.GetStoryFromFoil( foil.Document, foil );
			}

			return null;
		}

		/// <summary>
		/// The guard keeps SetActive from echoing back through OnActiveViewFoilChanged; the finally
		/// block clears it even if SetActive throws.
		/// </summary>
		private void ActivateFoil(BFoil foil)
		{
			if (foil == null)
				return;

			try
			{
				isTreeUpdatingForCurrentFoil = true;
				foil.SetActive();
			}
			finally
			{
				isTreeUpdatingForCurrentFoil = false;
			}
		}

		/// <summary>
		/// Makes the building current, fills a missing current story from the active view's foil or
		/// the first story, and shows its current foil in the active view.
		/// </summary>
		private void ActivateBuilding(BBuilding building)
		{
			if (building == null)
				return;

			BEnvironment env = AECManager.GetEnvironment(building.Document);

			if (env == null)
				return;

			IView view = Brivelin.CyCore.Application.ActiveView;
			env.CurrentBuilding = building;
			//If no story has been set, take the story of the active foil or the first story
			if (building.CurrentStory == null)
			{
				if (view != null)
				{
					building.CurrentStory = AECManager.GetStoryFromFoil(building.Document, view.ActiveFoil);
				}
				else if (building.Stories.Count > 0)
				{
					building.CurrentStory = building.Stories[0];
				}
			}

			if (view != null)
				view.ViewMap.ActiveFoil = building.CurrentStory.CurrentFoil;

			//if we need to activate different document or view
			if( !object.ReferenceEquals(Brivelin.CyCore.Application.ActiveDocument, building.Document) ||
					!object.ReferenceEquals(env.CurrentBuilding, building) )
			{
				Brivelin.CyCore.Application.ActivateView( building.Document.Views[0] );
			}
		}

		/// <summary>
		/// Switches to the story's document first if another document is active, then sets the
		/// current story and building and the active foil. The flag argument is not read.
		/// </summary>
		private static void UpdateStoryNodeOfBuilding(BStory story, bool parentStoryVisible)
		{
			if (story == null)
				return;

			BBuilding building = story.Parent as BBuilding;
			if (building == null)
				return;

			BEnvironment env = building.Parent as BEnvironment;
			if (env == null)
				return;

			// make the story and the story's Current Foil active
			if (!object.ReferenceEquals(Brivelin.CyCore.Application.ActiveDocument, story.Document))
			{
				Brivelin.CyCore.Application.ActivateView(story.CurrentFoil.Document.Views[0]);
			}
			building.CurrentStory = story;
			env.CurrentBuilding = building;
			Brivelin.CyCore.Application.ActiveViewMap.ActiveFoil = story.CurrentFoil;
		}

		/// <summary>
		/// Only disables the node. UpdateFoilNodeLook re-enables it on its next call.
		/// </summary>
		private static void DisableFoilNode(UltraTreeNode node)
		{
			node.Enabled = false;
		}

		/// <summary>
		/// The red color is also read back as state: ForeColor == modelColor marks the active shell
		/// elsewhere. A red building or story node is expanded completely.
		/// </summary>
		private static void UpdateFoilNodeLook(UltraTreeNode node, bool useModelProperty)
		{
			node.Enabled = true;

			if (useModelProperty)
			{
				node.Override.NodeAppearance.ForeColor = modelColor;

				if (!node.Expanded && (node.Tag is BBuilding || node.Tag is BStory))
				{
					node.ExpandAll();
				}
			}
			else
				node.Override.NodeAppearance.ForeColor = defaultForeColor;
		}

		/// <summary>
		/// Only expands, never collapses, the building and story that hold the active foil. The
		/// foil comes from the active view, or from the environment's current building and story
		/// when there is none.
		/// </summary>
		private static void ExpandToOpenModel(Document doc, UltraTreeNode documentNode)
		{
			BEnvironment env = AECManager.GetEnvironment(doc);
			if (env == null)
				return;
	  
			BFoil activeFoil = null;
			IView view		= Brivelin.CyCore.Application.ActiveView;

			if (view != null)
				activeFoil = view.ActiveFoil;
			else if (env.CurrentBuilding != null && env.CurrentBuilding.CurrentStory != null)
				activeFoil = env.CurrentBuilding.CurrentStory.CurrentFoil;

			if (activeFoil == null)
				return;

			foreach (UltraTreeNode structureNode in documentNode.Nodes)
			{
				BBuilding building = structureNode.Tag as BBuilding;
				if (building != null)
				{
					foreach (UltraTreeNode storynode in structureNode.Nodes)
					{
						BStory story = storynode.Tag as BStory;
						if (story != null)
						{
							foreach (UltraTreeNode foilnode in storynode.Nodes)
							{
								BFoil sibling = foilnode.Tag as BFoil;
								if (sibling != null && object.ReferenceEquals(sibling, activeFoil))
								{
									structureNode.Expanded = true;
									storynode.Expanded = true;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// With init, the node becomes a checked checkbox node; callers may uncheck it afterwards.
		/// </summary>
		private static void SetNodeDefaultValues(UltraTreeNode node, bool init, System.Drawing.Image leftImage, object tag, DefaultableBoolean editable)
		{
			if( init )
			{
				node.Override.NodeStyle = NodeStyle.CheckBox;
				node.CheckedState = CheckState.Checked;
			}
			node.LeftImages.Add(leftImage);
			node.Override.LabelEdit = editable;
			node.Tag = tag;
		}

		#region Component Designer generated code

		/// <summary>
		/// Builds the toolbars, popup menus and tree, and wires ToolClick and the tree events.
		/// AfterCheck goes to OnTreeActiveNodeChanged, and double click also toggles expansion.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Select");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Actions");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Project");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBuilding");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Building");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryAbove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryBelow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewApartment");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Default");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Insert");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar5 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Story");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFoil");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBuilding");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryAbove");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryBelow");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewApartment");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Insert");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextBuilding");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryAbove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewStoryBelow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewApartment");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextStory");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFoil");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextProject");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseDocument");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewBuilding");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFoil");
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextApartment");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextViews");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextFoil");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ultraContextView");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetCurrent");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseView");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseDocument");
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CloseView");
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentViewer));
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.treeView = new Infragistics.Win.UltraWinTree.UltraTree();
			this.catalogToolbarsDockAreaLeft = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.catalogToolbarsDockAreaRight = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.catalogToolbarsDockAreaTop = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.catalogToolbarsDockAreaBottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
			this.SuspendLayout();
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.ImageSizeLarge = new System.Drawing.Size(24, 24);
			this.toolbarsManager.LockToolbars = true;
			this.toolbarsManager.MdiMergeable = false;
			optionSet1.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(optionSet1);
			this.toolbarsManager.ShowFullMenusDelay = 0;
			this.toolbarsManager.ShowShortcutsInToolTips = true;
			this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsStockToolbar = false;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
			ultraToolbar1.Visible = false;
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 0;
			ultraToolbar2.IsStockToolbar = false;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool3});
			ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
			ultraToolbar3.DockedColumn = 1;
			ultraToolbar3.DockedRow = 0;
			ultraToolbar3.IsStockToolbar = false;
			ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6});
			ultraToolbar3.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar3.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			resources.ApplyResources(ultraToolbar3, "ultraToolbar3");
			ultraToolbar3.Visible = false;
			ultraToolbar4.DockedColumn = 1;
			ultraToolbar4.DockedRow = 0;
			ultraToolbar4.IsStockToolbar = false;
			ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13});
			ultraToolbar4.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar4.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			resources.ApplyResources(ultraToolbar4, "ultraToolbar4");
			ultraToolbar4.Visible = false;
			ultraToolbar5.DockedColumn = 0;
			ultraToolbar5.DockedRow = 0;
			ultraToolbar5.IsStockToolbar = false;
			ultraToolbar5.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool14});
			ultraToolbar5.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar5.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar5.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar5.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar5.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar5.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar5.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			resources.ApplyResources(ultraToolbar5, "ultraToolbar5");
			ultraToolbar5.Visible = false;
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3,
            ultraToolbar4,
            ultraToolbar5});
			appearance1.Image = resources.GetObject("appearance1.Image");
			buttonTool15.SharedProps.AppearancesLarge.Appearance = appearance1;
			appearance2.Image = resources.GetObject("appearance2.Image");
			buttonTool15.SharedProps.AppearancesSmall.Appearance = appearance2;
			buttonTool15.SharedProps.Caption = resources.GetString("resource.Caption");
			buttonTool15.SharedProps.Category = resources.GetString("resource.Category");
			buttonTool15.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F5;
			appearance3.Image = resources.GetObject("appearance3.Image");
			buttonTool16.SharedProps.AppearancesLarge.Appearance = appearance3;
			appearance4.Image = resources.GetObject("appearance4.Image");
			buttonTool16.SharedProps.AppearancesSmall.Appearance = appearance4;
			appearance5.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
			buttonTool16.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance5;
			buttonTool16.SharedProps.Caption = resources.GetString("resource.Caption1");
			buttonTool16.SharedProps.Category = resources.GetString("resource.Category1");
			appearance6.Image = resources.GetObject("appearance6.Image");
			buttonTool17.SharedProps.AppearancesLarge.Appearance = appearance6;
			appearance7.Image = resources.GetObject("appearance7.Image");
			buttonTool17.SharedProps.AppearancesSmall.Appearance = appearance7;
			buttonTool17.SharedProps.Caption = resources.GetString("resource.Caption2");
			buttonTool17.SharedProps.Category = resources.GetString("resource.Category2");
			buttonTool17.SharedProps.Visible = false;
			appearance8.Image = resources.GetObject("appearance8.Image");
			buttonTool18.SharedProps.AppearancesLarge.Appearance = appearance8;
			appearance9.Image = resources.GetObject("appearance9.Image");
			buttonTool18.SharedProps.AppearancesSmall.Appearance = appearance9;
			buttonTool18.SharedProps.Caption = resources.GetString("resource.Caption3");
			buttonTool18.SharedProps.Category = resources.GetString("resource.Category3");
			buttonTool18.SharedProps.Visible = false;
			appearance10.Image = resources.GetObject("appearance10.Image");
			buttonTool19.SharedProps.AppearancesLarge.Appearance = appearance10;
			appearance11.Image = resources.GetObject("appearance11.Image");
			buttonTool19.SharedProps.AppearancesSmall.Appearance = appearance11;
			buttonTool19.SharedProps.Caption = resources.GetString("resource.Caption4");
			buttonTool19.SharedProps.Category = resources.GetString("resource.Category4");
			buttonTool19.SharedProps.Visible = false;
			appearance12.Image = resources.GetObject("appearance12.Image");
			buttonTool20.SharedProps.AppearancesLarge.Appearance = appearance12;
			appearance13.Image = resources.GetObject("appearance13.Image");
			buttonTool20.SharedProps.AppearancesSmall.Appearance = appearance13;
			buttonTool20.SharedProps.Caption = resources.GetString("resource.Caption5");
			buttonTool20.SharedProps.Category = resources.GetString("resource.Category5");
			buttonTool20.SharedProps.Visible = false;
			appearance14.Image = resources.GetObject("appearance14.Image");
			buttonTool21.SharedProps.AppearancesLarge.Appearance = appearance14;
			appearance15.Image = resources.GetObject("appearance15.Image");
			buttonTool21.SharedProps.AppearancesSmall.Appearance = appearance15;
			buttonTool21.SharedProps.Caption = resources.GetString("resource.Caption6");
			buttonTool21.SharedProps.Category = resources.GetString("resource.Category6");
			buttonTool21.SharedProps.Visible = false;
			appearance16.Image = resources.GetObject("appearance16.Image");
			buttonTool22.SharedProps.AppearancesLarge.Appearance = appearance16;
			appearance17.Image = resources.GetObject("appearance17.Image");
			buttonTool22.SharedProps.AppearancesSmall.Appearance = appearance17;
			buttonTool22.SharedProps.Caption = resources.GetString("resource.Caption7");
			buttonTool22.SharedProps.Category = resources.GetString("resource.Category7");
			buttonTool22.SharedProps.Visible = false;
			appearance18.Image = resources.GetObject("appearance18.Image");
			buttonTool23.SharedProps.AppearancesLarge.Appearance = appearance18;
			appearance19.Image = resources.GetObject("appearance19.Image");
			buttonTool23.SharedProps.AppearancesSmall.Appearance = appearance19;
			buttonTool23.SharedProps.Caption = resources.GetString("resource.Caption8");
			buttonTool23.SharedProps.Category = resources.GetString("resource.Category8");
			buttonTool23.SharedProps.Visible = false;
			appearance20.Image = resources.GetObject("appearance20.Image");
			buttonTool24.SharedProps.AppearancesLarge.Appearance = appearance20;
			appearance21.Image = resources.GetObject("appearance21.Image");
			buttonTool24.SharedProps.AppearancesSmall.Appearance = appearance21;
			buttonTool24.SharedProps.Caption = resources.GetString("resource.Caption9");
			buttonTool24.SharedProps.Category = resources.GetString("resource.Category9");
			buttonTool24.SharedProps.Visible = false;
			popupMenuTool1.SharedProps.Caption = resources.GetString("resource.Caption10");
			popupMenuTool1.SharedProps.Category = resources.GetString("resource.Category10");
			buttonTool29.InstanceProps.IsFirstInGroup = true;
			popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31});
			appearance22.Image = resources.GetObject("appearance22.Image");
			buttonTool32.SharedProps.AppearancesLarge.Appearance = appearance22;
			appearance23.Image = resources.GetObject("appearance23.Image");
			buttonTool32.SharedProps.AppearancesSmall.Appearance = appearance23;
			buttonTool32.SharedProps.Caption = resources.GetString("resource.Caption11");
			popupMenuTool2.SharedProps.Caption = resources.GetString("resource.Caption12");
			popupMenuTool2.SharedProps.Category = resources.GetString("resource.Category11");
			buttonTool37.InstanceProps.IsFirstInGroup = true;
			popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37});
			popupMenuTool3.SharedProps.Caption = resources.GetString("resource.Caption13");
			popupMenuTool3.SharedProps.Category = resources.GetString("resource.Category12");
			buttonTool42.InstanceProps.IsFirstInGroup = true;
			popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42});
			appearance24.Image = resources.GetObject("appearance24.Image");
			buttonTool43.SharedProps.AppearancesLarge.Appearance = appearance24;
			appearance25.Image = resources.GetObject("appearance25.Image");
			buttonTool43.SharedProps.AppearancesSmall.Appearance = appearance25;
			buttonTool43.SharedProps.Caption = resources.GetString("resource.Caption14");
			buttonTool43.SharedProps.Category = resources.GetString("resource.Category13");
			buttonTool43.SharedProps.Visible = false;
			appearance26.Image = resources.GetObject("appearance26.Image");
			buttonTool44.SharedProps.AppearancesLarge.Appearance = appearance26;
			appearance27.Image = resources.GetObject("appearance27.Image");
			buttonTool44.SharedProps.AppearancesSmall.Appearance = appearance27;
			buttonTool44.SharedProps.Caption = resources.GetString("resource.Caption15");
			buttonTool44.SharedProps.Category = resources.GetString("resource.Category14");
			buttonTool44.SharedProps.Visible = false;
			popupMenuTool4.SharedProps.Caption = resources.GetString("resource.Caption16");
			popupMenuTool4.SharedProps.Category = resources.GetString("resource.Category15");
			popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48});
			popupMenuTool5.SharedProps.Caption = resources.GetString("resource.Caption17");
			popupMenuTool5.SharedProps.Category = resources.GetString("resource.Category16");
			popupMenuTool6.SharedProps.Caption = resources.GetString("resource.Caption18");
			popupMenuTool6.SharedProps.Category = resources.GetString("resource.Category17");
			popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool49,
            buttonTool50,
            buttonTool51,
            buttonTool52});
			popupMenuTool7.SharedProps.Caption = resources.GetString("resource.Caption19");
			popupMenuTool7.SharedProps.Category = resources.GetString("resource.Category18");
			popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool53,
            buttonTool54,
            buttonTool55});
			appearance28.Image = resources.GetObject("appearance28.Image");
			buttonTool56.SharedProps.AppearancesLarge.Appearance = appearance28;
			appearance29.Image = resources.GetObject("appearance29.Image");
			buttonTool56.SharedProps.AppearancesSmall.Appearance = appearance29;
			buttonTool56.SharedProps.Caption = resources.GetString("resource.Caption20");
			buttonTool56.SharedProps.Category = resources.GetString("resource.Category19");
			appearance30.Image = resources.GetObject("appearance30.Image");
			buttonTool57.SharedProps.AppearancesLarge.Appearance = appearance30;
			appearance31.Image = resources.GetObject("appearance31.Image");
			buttonTool57.SharedProps.AppearancesSmall.Appearance = appearance31;
			buttonTool57.SharedProps.Caption = resources.GetString("resource.Caption21");
			buttonTool57.SharedProps.Category = resources.GetString("resource.Category20");
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            popupMenuTool1,
            buttonTool32,
            popupMenuTool2,
            popupMenuTool3,
            buttonTool43,
            buttonTool44,
            popupMenuTool4,
            popupMenuTool5,
            popupMenuTool6,
            popupMenuTool7,
            buttonTool56,
            buttonTool57});
			this.toolbarsManager.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.toolbarsManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnToolClick);
			// 
			// treeView
			// 
			resources.ApplyResources(this.treeView, "treeView");
			this.treeView.Name = "treeView";
			_override1.NodeDoubleClickAction = Infragistics.Win.UltraWinTree.NodeDoubleClickAction.ToggleExpansion;
			this.treeView.Override = _override1;
			this.treeView.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.OnTreeSelect);
			this.treeView.AfterLabelEdit += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnTreeLabelChanged);
			this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeMouseDown);
			this.treeView.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnTreeNodeCollapse);
			this.treeView.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnTreeNodeExpand);
			this.treeView.Click += new System.EventHandler(this.OnTreeClick);
			this.treeView.DoubleClick += new System.EventHandler(this.OnTreeDoubleClick);
			this.treeView.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.OnTreeActiveNodeChanged);
			// 
			// catalogToolbarsDockAreaLeft
			// 
			this.catalogToolbarsDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.catalogToolbarsDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this.catalogToolbarsDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this.catalogToolbarsDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.catalogToolbarsDockAreaLeft, "catalogToolbarsDockAreaLeft");
			this.catalogToolbarsDockAreaLeft.Name = "catalogToolbarsDockAreaLeft";
			this.catalogToolbarsDockAreaLeft.ToolbarsManager = this.toolbarsManager;
			// 
			// catalogToolbarsDockAreaRight
			// 
			this.catalogToolbarsDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.catalogToolbarsDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this.catalogToolbarsDockAreaRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this.catalogToolbarsDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.catalogToolbarsDockAreaRight, "catalogToolbarsDockAreaRight");
			this.catalogToolbarsDockAreaRight.Name = "catalogToolbarsDockAreaRight";
			this.catalogToolbarsDockAreaRight.ToolbarsManager = this.toolbarsManager;
			// 
			// catalogToolbarsDockAreaTop
			// 
			this.catalogToolbarsDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.catalogToolbarsDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this.catalogToolbarsDockAreaTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this.catalogToolbarsDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.catalogToolbarsDockAreaTop, "catalogToolbarsDockAreaTop");
			this.catalogToolbarsDockAreaTop.Name = "catalogToolbarsDockAreaTop";
			this.catalogToolbarsDockAreaTop.ToolbarsManager = this.toolbarsManager;
			// 
			// catalogToolbarsDockAreaBottom
			// 
			this.catalogToolbarsDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.catalogToolbarsDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this.catalogToolbarsDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this.catalogToolbarsDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.catalogToolbarsDockAreaBottom, "catalogToolbarsDockAreaBottom");
			this.catalogToolbarsDockAreaBottom.Name = "catalogToolbarsDockAreaBottom";
			this.catalogToolbarsDockAreaBottom.ToolbarsManager = this.toolbarsManager;
			// 
			// DocumentViewer
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.treeView);
			this.Controls.Add(this.catalogToolbarsDockAreaLeft);
			this.Controls.Add(this.catalogToolbarsDockAreaRight);
			this.Controls.Add(this.catalogToolbarsDockAreaTop);
			this.Controls.Add(this.catalogToolbarsDockAreaBottom);
			this.Name = "DocumentViewer";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Black is the normal label color; modelColor marks the active model path and doubles as
		/// the marker compared in UpdateFoilNodeChildren and UpdateFoilNodeLookAndEnabled.
		/// </summary>
		private static readonly Color defaultForeColor = Color.Black;
		private static readonly Color modelColor = Color.IndianRed;
	}
}
