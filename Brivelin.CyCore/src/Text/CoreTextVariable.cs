/*
 * Resolves the document and view placeholders of text variables: document name, last edit date and
 * user, view name and view scale. Any other key, or a key whose document or view is not available,
 * falls back to the base TextVariable.
 */
using System;

using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Text
{
    public class CoreTextVariable : TextVariable
    {
        public CoreTextVariable(string key, string name)
            : base(key, name)
        {
        }

        public override string GetValue(TextVariableArgs args)
        {
            DocumentData
                documentData = null;
            CoreTextVariableArgs
                coreArgs = args as CoreTextVariableArgs;
            if ((coreArgs != null) && (coreArgs.Document != null))
            {
                documentData = coreArgs.Document.Data;
            }
            BView2D
                view2D = null;
            BView3D
                view3D = null;
            // The view is found through its view map's ViewFoil; a foil that is neither BView2D
            // nor BView3D leaves both null, so view keys fall through to the base.
            if (coreArgs != null && coreArgs.View != null &&
                coreArgs.View.ViewMap != null &&
                coreArgs.View.ViewMap.ViewFoil != null)
            {
                view2D = coreArgs.View.ViewMap.ViewFoil as BView2D;
                view3D = coreArgs.View.ViewMap.ViewFoil as BView3D;
            }

            // Keys must match exactly, brackets and case included.
            if (String.Compare(internalKey, @"[$DocumentName]") == 0)
            {
                if (documentData != null)
                {
                    return documentData.Name;
                }
            }
            else if (String.Compare(internalKey, @"[$DocumentLastEditDate]") == 0)
            {
                if (documentData != null)
                {
                    return documentData.LastEditDate.ToString();
                }
            }
            else if (String.Compare(internalKey, @"[$DocumentLastEditUser]") == 0)
            {
                if (documentData != null)
                {
                    return documentData.LastEditUser;
                }
            }
            else if (String.Compare(internalKey, @"[$ViewName]") == 0)
            {
                if (view2D != null)
                {
                    return view2D.ViewName;
                }
                else if (view3D != null)
                {
                    return view3D.ViewName;
                }
            }
            else if (String.Compare(internalKey, @"[$ViewScale]") == 0)
            {
                if (view2D != null)
                {
                    // The scale is printed with no decimals, so a Scale of 50 gives "1 : 50" and
                    // 99.6 gives "1 : 100"; 3D views have no scale and show "n/a".
                    return String.Format("1 : {0:F0}", view2D.Scale);
                }
                else if (view3D != null)
                {
                    return "n/a";
                }
            }

            return base.GetValue(args);
        }
    }

}
