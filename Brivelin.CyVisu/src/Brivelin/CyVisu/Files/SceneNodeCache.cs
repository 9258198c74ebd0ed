using System;
using System.Collections.Generic;
using System.IO;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

using Brivelin.CyVisu.Public;

using SceneCache;

namespace Brivelin.CyVisu.Files
{
   /// <summary>A cache class for ISceneNode that may be used statefully to cache objects for references, etc. Note: Provided are locking mechanisms to make this class thread-safe. This doesn't make the ISceneNode thread-safe, though.</summary>

   public class SceneNodeCache : Singleton<SceneNodeCache>
   {

      // Data

      /// <summary>All cached nodes.</summary>
      private readonly SortedDictionary<string, ICachedSceneNode> ReferencedSceneNodes = new SortedDictionary<string, ICachedSceneNode>();

      /// <summary>Protected constructur to ensure there is just one singleton instance.</summary>

      protected SceneNodeCache()
      {
      }

      /// <summary>Gets a reference to a file and loads it, if its not already loaded.</summary>
      /// <param name="fileName">File to load. May be an absolute path or a path relative to the default scene paths.</param>
      /// <returns>Cached reference or null if no reference could be made.</returns>

      public ICachedSceneNode GetSceneNodeRef(string fileName)
      {

         lock (ReferencedSceneNodes)
         {

            ICachedSceneNode node;
            // The cache key is the name as given, not the resolved path, so a relative and an
            // absolute name for the same file get separate entries.
            if (ReferencedSceneNodes.TryGetValue(fileName, out node))
            {
               CachedSceneNode cachedNode = node as CachedSceneNode;
               if (cachedNode != null)
               {
                  // Only CachedSceneNode instances are counted; other ICachedSceneNode
                  // implementations are returned without a count.
                  cachedNode.ReferenceCount += 1;
               }
               return node;
            }

            string absFileName;
            if (PathListItem.IsRelativePath(fileName))
            {
               // Relative names are resolved against the default scene paths of the scene file
               // type.
               absFileName = IOManager.IORegistry[CyFileType.Scene].DefaultPaths.GetAbsolutePath(fileName);
            }
            else
            {
               absFileName = fileName;
            }

            if (String.IsNullOrEmpty(absFileName) || !File.Exists(absFileName))
            {
               return null;
            }

            CachedSceneNode internalNode = new CachedSceneNode(fileName, absFileName);

            // The CachedSceneNode constructor may leave SceneNode null when loading fails; such
            // entries are never cached.
            if (internalNode.SceneNode == null)
            {
               return null;
            }

            // A new entry starts with a count of 1, for the caller that obtained it.
            internalNode.ReferenceCount += 1;
            ReferencedSceneNodes.Add(fileName, internalNode);

            return internalNode;
         }

      }

      /// <summary>Adds a reference to a node obtained from <see cref="GetSceneNodeRef">GetSceneNodeRef</see>.</summary>
      /// <param name="cachedSceneNode">Node to reference once more.</param>
      /// <returns>The same node.</returns>

      public ICachedSceneNode CopySceneNodeRef(ICachedSceneNode cachedSceneNode)
      {
         CachedSceneNode internalNode = cachedSceneNode as CachedSceneNode;
         if (internalNode != null)
         {
            // This increment runs inside the lock, like the one in GetSceneNodeRef.
            lock (ReferencedSceneNodes)
            {
               internalNode.ReferenceCount += 1;
            }
         }
         return cachedSceneNode;
      }

      /// <summary>Releases a node obtained from <see cref="GetSceneNodeRef">GetSceneNodeRef</see></summary>
      /// <param name="cachedSceneNode">Node to release.</param>

      public void ReleaseSceneNodeRef(ICachedSceneNode cachedSceneNode)
      {

         CachedSceneNode internalNode = cachedSceneNode as CachedSceneNode;
         
         if (internalNode != null)
         {

            // The count is lowered inside the lock; when it reaches zero or below, the entry is
            // removed and its node disposed.
            lock (ReferencedSceneNodes)
            {
               internalNode.ReferenceCount -= 1;

               if (internalNode.ReferenceCount <= 0)
               {
                  // The entry is removed by its FileName, which must match the name used as the
                  // key in GetSceneNodeRef.
                  ReferencedSceneNodes.Remove(cachedSceneNode.FileName);
                  CyVisu.Public.SceneManager.DisposeSceneNode(cachedSceneNode.SceneNode);
               }
            }

         }

      }

   }

}
