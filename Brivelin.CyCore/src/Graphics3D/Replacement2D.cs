/*
 * Keeps a list of 2D objects that can be transformed in place, handed out as new lists and
 * disposed. The list constructor puts the given objects into a new list. The copy constructor
 * clones each object and gives each clone its own line and fill properties, so disposing the copy
 * does not dispose the source's properties.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;

namespace Brivelin.CyCore.Graphics3D
	{
	[Serializable]
	public class Replacement2D : IDisposable
		{
		private readonly V2DObjectList v2DObjects;

		private bool disposed;

		public Replacement2D(V2DObjectList v2DObjects)
			{
			if (v2DObjects == null)
				throw new BaseArgumentNullException("v2DObjects");

			this.v2DObjects = new V2DObjectList(v2DObjects.Count);
			if (v2DObjects.Count > 0)
				this.v2DObjects.AddRange(v2DObjects);
			}

		public Replacement2D(Replacement2D source)
			{
			if (source == null)
				throw new BaseArgumentNullException("source");

			if (source.v2DObjects != null)
				{
				v2DObjects = new V2DObjectList(source.v2DObjects.Count);
				foreach (V2DObject oldObj in source.v2DObjects)
					{
					var newObj = (V2DObject)oldObj.Clone();
					if (oldObj.LineProps != null)
						newObj.LineProps = new LineProperties(oldObj.LineProps);
					if (oldObj.FillProps != null)
						newObj.FillProps = new FillProperties(oldObj.FillProps);

					v2DObjects.Add(newObj);
					}
				}
			else
				{
				v2DObjects = new V2DObjectList();
				}
			}

		protected virtual void Dispose(bool disposing)
			{
			// The flag makes every Dispose call after the first do nothing.
			if (disposed)
				return;

			if (disposing)
				{
				foreach (V2DObject v2 in V2DObjects)
					{
					if (v2 == null) continue;

					if (v2.LineProps != null)
						v2.LineProps.Dispose();
					if (v2.FillProps != null)
						v2.FillProps.Dispose();
					}
				}

			disposed = true;
			}

		public void Dispose()
			{
			Dispose(true);
			}

		public V2DObjectList CreateV2DObjectList()
			{
			V2DObjectList replacements;
			if (v2DObjects.Count > 0)
				{
				replacements = new V2DObjectList(v2DObjects.Count);
				// Capacity is preset only when there is something to add; the result is filled
				// from Copy() rather than from this list itself.
				replacements.AddRange(v2DObjects.Copy());
				}
			else
				{
				replacements = new V2DObjectList();
				}
			return replacements;
			}

		public void Transform(Matrix4 matrix)
			{
			// Null entries are skipped; the held objects are changed in place.
			foreach (V2DObject v2d in v2DObjects)
				{
				if (v2d == null) continue;
				v2d.Transform(matrix);
				}
			}

		public V2DObjectList V2DObjects
			{
			get { return v2DObjects; }
			}
		}
	}
