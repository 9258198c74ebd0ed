using System;
using System.Collections.Generic;
using System.IO;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Files
{
   /// <summary>A simple cache class for ISceneNode that may be used statefully to cache objects.</summary>

   public class SimpleSceneNodeCache
   {

      // Data

      /// <summary>All cached nodes.</summary>
      
      private readonly SortedDictionary<string, ISceneNode> nodesCache = new SortedDictionary<string, ISceneNode>();

      /// <summary>Loads a node and returns it, or reads one from cache, if it was previously loadeded. Note that usually <see cref="ISceneNode.CloneNode()">cloning</see> should be made, since cached objects refuse to be <see cref="ISceneNode.IsDisposed">disposed</see>. If the file exists and could be loaded, the node is added to the cache.</summary>
      /// <param name="filePath">Name and path of scene node file to load.</param>
      /// <returns>Object loaded or cached. May be null, if file does not exist, cannot be loaded, etc.</returns>
   
      public ISceneNode GetSceneNode(string filePath)
      {
         // The whole lookup and load runs under the lock, so a slow load blocks every other
         // caller.
         lock (nodesCache)
         {
            ISceneNode node;
            // The cached node itself is returned, not a copy; callers that change it should clone
            // it first.
            if (nodesCache.TryGetValue(filePath, out node))
            {
               return node;
            }

            // The key is checked only after the cache lookup, so a null path reaches TryGetValue
            // first, which throws for a null key.
            if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
               return null;
            }

            try
            {
               node = SceneManager.LoadSceneNode(filePath);
               // Setting LockDispose keeps the shared node from being disposed by a caller.
               node.LockDispose = true;
            }
            catch (Exception ex)
            {
               Logging.Log(this, ex);
               node = null;
            }

            // Failed loads are not cached, so they are retried on the next call.
            if (node != null)
            {
               nodesCache.Add(filePath, node);
            }

            return node;
         }
      }

      /// <summary>Tells the cache that it can dispose the (cached) scene node.</summary>
      /// <param name="filePath">Name and path of scene node file to dispose.</param>
      
      public void DisposeSceneNode(string filePath)
      {
         lock (nodesCache)
         {
            try
            {
               // The indexer throws for an unknown path; that case is logged and otherwise
               // ignored.
               ISceneNode node = nodesCache[filePath];

               if (node != null)
               {
                  // The dispose lock is cleared first so that SceneManager can actually dispose
                  // the node.
                  node.LockDispose = false;
                  SceneManager.DisposeSceneNode(node);
                  nodesCache.Remove(filePath);
               }
            }
            catch (Exception ex)
            {
               Logging.Log(this, ex);
            }
         }
      }

      /// <summary>Clears the cache, disposing all contained nodes.</summary>
 
      public void ClearCache()
      {
         lock (nodesCache)
         {
            // Each node is disposed on its own, so one failure does not stop the rest, and the
            // cache is emptied regardless.
            foreach (KeyValuePair<string, ISceneNode> pair in nodesCache)
            {
               try
               {
                  pair.Value.LockDispose = false;
                  SceneManager.DisposeSceneNode(pair.Value);
               }
               catch
               {
               }
            }

            nodesCache.Clear();
         }
      }

   }

}
