/*
 * Gathers the view points found directly inside BFoilInternal objects of the document's group and
 * offers their names and GUIDs to the edit dialog as ViewPointsData. The constructor fills the
 * data pairs and a parallel list of the view-point objects. Applying data renames each object
 * whose GUID is still among the pairs and removes the others from the document. The GUID is the
 * only link between pair and object, so pair values must stay unchanged.
 */
namespace Brivelin.CyCore.Graphics3D
{
    using Brivelin.CyGUI.Base;
    using System.Collections;
    using Brivelin.CyMath;
    using Brivelin.CyCore.Collections;

    /// <summary>
    /// ViewPoints object.
    /// </summary>
    public class ViewPointsHandler : CyDialogObject
    {
        private Document _doc;
        /// <summary>
        /// View-point objects gathered at construction; ApplyViewPointData walks only this list, so
        /// view points added later are neither renamed nor removed here.
        /// </summary>
        private readonly BaseObjectCollList _viewPointsCollection = new BaseObjectCollList();

        public ViewPointsHandler(Document doc)
        {
            _doc = doc;
            ViewPointsData data = new ViewPointsData();
			foreach (BaseObject baseObj in doc.DocumentGroup.BaseObjectList)
			{
                BFoilInternal bfoil = baseObj as BFoilInternal;
                if (bfoil != null)
                {
                    foreach (BaseObject innerBaseObj in bfoil.BaseObjectList)
                    {
                        BViewPoint viewPoint = innerBaseObj as BViewPoint;
                        if (viewPoint != null)
                        {
                            data.ViewPoints.Add(viewPoint.Props.ObjectName, viewPoint.ObjectGuid);
                            _viewPointsCollection.Add(viewPoint);
                        }
                    }
                }
			}
            this.dataObjects.Add (data);
        }

        public override IList PreparePageDialog(CyDialogPageArgs args)
        {
            args.PageDialog.Text = ResourceHelper.GetString("strTitleEditViewPoints");
            args.PageDialog.DataEventHandling = PageEventHandlingType.OncePerDialogClass;
            args.PageDialog.DefaultsEventHandling = PageEventHandlingType.OncePerDialogClass;
            return base.PreparePageDialog (args);
        }

        public override bool ApplyDataToObject(IList dataObjects, CyDialogChangeEventArgs eventArgs)
        {
            // The list overload applies only the first data object, and only after the base call
            // succeeds; an entry that is not ViewPointsData yields false.
            if (base.ApplyDataToObject(dataObjects, eventArgs))
            {
                return ApplyViewPointData(dataObjects[0] as ViewPointsData);
            }
            return false;
        }

        /// <summary>
        /// Applies the changed data to this object.
        /// </summary>
        /// <param name="data">Data to be applied.</param>
        /// <param name="eventArgs">Event arguments for the CyDialogChange event.</param>
        /// <returns>True if successful.</returns>
        public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs)
        {
            return ApplyViewPointData(data as ViewPointsData);
        }

        private bool ApplyViewPointData(ViewPointsData data)
        {
            if (data != null)
            {
                BaseObjectCollList removeList = new BaseObjectCollList();
                foreach(BViewPoint viewPoint in _viewPointsCollection)
                {
                    // A missing GUID means the pair was deleted in the dialog; e.g. pairs {A, C}
                    // against objects A, B, C removes B and renames A and C.
                    int index = data.ViewPoints.IndexOfValue(viewPoint.ObjectGuid);
                    if (index < 0)
                        removeList.Add(viewPoint);
                    else
                        viewPoint.Props.ObjectName = data.ViewPoints[index].Key;
                }
                // Removals are collected during the loop and handed to the document in a single
                // call afterwards.
                _doc.Remove(removeList, Document.UndoMode.CreateItem);
                return true;
            }
            return false;
        }
    }
}
