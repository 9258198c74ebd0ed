/*
 * Extends a SnapDataList with the view map, the 2D query point and a lazily created list of scene
 * nodes to ignore, and looks up candidates by snap type.
 */
using System;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu.Collections;

namespace Brivelin.CyCore
{
    public class SnapInfo : SnapDataList
    {
        private ViewMapGeo
            viewMap;
        private Vector2
            point2D;
        private ISceneNodeList
            ignoreObjects;

        public ViewMapGeo           ViewMap         { get { return viewMap; } set { if (value != null) { viewMap = value; } } }
        public Vector2              Point2D         { get { return point2D; } set { if (value != null) { point2D = value; } } }
        public ISceneNodeList   IgnoreObjects
        {
            get
            {
                // Created on first access, so this getter never returns null.
                if (ignoreObjects == null)
                {
                    ignoreObjects = new SceneNodeList();
                }
                return ignoreObjects;
            }
        }

        public bool ContainsSnapType(SnapData.SnapType snapType)
        {
            if (Count == 0) { return false; }

            // Scans in list order, skipping null entries; GetSnapData below returns the first
            // match the same way, so which candidate wins depends on how the list was filled or
            // sorted.
            foreach (SnapData snapData in this)
            {
                if (snapData != null && snapData.Type == snapType) { return true; }
            }

            return false;
        }

        public SnapData GetSnapData(SnapData.SnapType snapType)
        {
            if (Count == 0) { return null; }

            foreach (SnapData snapData in this)
            {
                if (snapData != null && snapData.Type == snapType) { return snapData; }
            }

            return null;
        }
    }

}
