using System;
using System.Collections.Generic;
using System.Text;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// A window or door construction: its raster (axes), outer frame with its bars, casements,
	/// parameters (named dimensions) and the profiles these are made of. ComputeGeometry lays out
	/// every part from the raster and the profiles.
	/// </summary>
	[Serializable]
	public abstract class OpeningConstruction : ICloneable
	{
		private string name = string.Empty;
		private bool isDoor;
		private double width;
		private double height;
		private bool useParapetHeight;
		private double parapetHeight;
		private Raster raster = new Raster();
		private Frame frame;
		private readonly List<Casement> casements = new List<Casement>();
		private readonly ParameterList parameters = new ParameterList();
		private readonly ProfileList profiles = new ProfileList();
		private bool isComputed;
		private readonly List<string> errors = new List<string>();

		protected OpeningConstruction(bool isDoor)
		{
			this.isDoor = isDoor;
			profiles.Add(new Profile(ResourceHelper.GetString("strFrameProfile"), 0.07, 0.04));
			frame = new Frame((Construction)this);
		}

		#region Properties

		public string Name
		{
			get { return name; }
			set { name = value ?? string.Empty; }
		}

		public bool IsDoor
		{
			get { return isDoor; }
			set { isDoor = value; }
		}

		public double Width
		{
			get { return width; }
			set { width = value; isComputed = false; }
		}

		public double Height
		{
			get { return height; }
			set { height = value; isComputed = false; }
		}

		public bool UseParapetHeight
		{
			get { return useParapetHeight; }
			set { useParapetHeight = value; }
		}

		public double ParapetHeight
		{
			get { return parapetHeight; }
			set { parapetHeight = value; }
		}

		public Raster Raster
		{
			get { return raster; }
		}

		public Frame Frame
		{
			get { return frame; }
		}

		public List<Casement> Casements
		{
			get { return casements; }
		}

		public ParameterList Parameters
		{
			get { return parameters; }
		}

		public ProfileList Profiles
		{
			get { return profiles; }
		}

		/// <summary>
		/// The profile new frames and casements get: the first one.
		/// </summary>
		public Profile DefaultFrameProfile
		{
			get { return profiles[0]; }
		}

		/// <summary>
		/// Depth of the construction across the wall: its deepest profile.
		/// </summary>
		public double Depth
		{
			get
			{
				double depth = 0.0;
				foreach (Profile p in profiles)
					depth = Math.Max(depth, p.Depth);
				return depth;
			}
		}

		public bool IsComputed
		{
			get { return isComputed; }
		}

		/// <summary>
		/// True when the last ComputeGeometry found parts that do not fit.
		/// </summary>
		public bool HasErrors
		{
			get { return errors.Count > 0; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The profile of construction of this size, added (named after its size) when there is
		/// none; a part without construction gets a profile of its own.
		/// </summary>
		internal static Profile GetProfile(Construction construction, double width, double depth)
		{
			if (construction == null)
				return new Profile(string.Empty, width, depth);
			Profile profile = construction.profiles.Find(width, depth);
			if (profile == null)
			{
				profile = new Profile(string.Format("{0:0.###} x {1:0.###}", width, depth), width, depth);
				construction.profiles.Add(profile);
			}
			return profile;
		}

		/// <summary>
		/// Width of the frame or bar profile at an axis position (x when vertical, else y): the
		/// frame's profile at the outer edges, half a bar where a bar runs along the axis, nothing
		/// elsewhere.
		/// </summary>
		internal double GetBorderWidth(double position, bool vertical)
		{
			double size = vertical ? width : height;
			if (Util.NearZero(position) || Util.NearEqual(position, size))
				return frame.Profile.Width;
			foreach (ElementBase element in frame.Elements)
			{
				ElementFrame bar = element as ElementFrame;
				if (bar == null || !bar.IsComputed)
					continue;
				bool barVertical = Util.NearEqual(bar.Edge1.p1.x, bar.Edge1.p2.x);
				if (barVertical != vertical)
					continue;
				double axis = vertical ? bar.Node1.Position.x : bar.Node1.Position.y;
				if (Util.NearEqual(axis, position))
					return 0.5 * bar.Profile.Width;
			}
			return 0.0;
		}

		/// <summary>
		/// Lays out frame, bars, casements and glazing bars; parts that do not fit are named in
		/// GetErrorMessage.
		/// </summary>
		public void ComputeGeometry()
		{
			errors.Clear();
			if (width <= 0.0 || height <= 0.0)
			{
				errors.Add(ResourceHelper.GetString("errConstructionSize"));
				isComputed = false;
				return;
			}
			frame.Compute();
			foreach (Casement casement in casements)
			{
				try
				{
					if (!casement.NodeLeftBottom.IsValid || !casement.NodeRightTop.IsValid)
						throw new Brivelin.PrilaZo.BaseInvalidOperationException(string.Format(ResourceHelper.GetString("errCasementNodes"), casement.Name));
					casement.Compute();
				}
				catch (Brivelin.PrilaZo.BaseInvalidOperationException e)
				{
					errors.Add(e.Message);
				}
				catch (InvalidShapeException e)
				{
					errors.Add(string.Format("{0}: {1}", casement.Name, e.Message));
				}
			}
			isComputed = true;
		}

		/// <summary>
		/// The problems of the last ComputeGeometry, one a line.
		/// </summary>
		public string GetErrorMessage()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string e in errors)
				sb.AppendLine(e);
			return sb.ToString();
		}

		/// <summary>
		/// Makes the geometry be computed again.
		/// </summary>
		public void Invalidate()
		{
			isComputed = false;
		}

		/// <summary>
		/// Gives each casement a name of its own: unnamed ones and repeats get the next free
		/// "Casement n".
		/// </summary>
		public void ValidateElementNames()
		{
			List<string> used = new List<string>();
			string baseName = ResourceHelper.GetString("strCasement");
			foreach (Casement casement in casements)
			{
				if (string.IsNullOrEmpty(casement.Name) || used.Contains(casement.Name))
				{
					int n = 1;
					while (used.Contains(string.Format("{0} {1}", baseName, n)) || NameTaken(string.Format("{0} {1}", baseName, n)))
						n++;
					casement.Name = string.Format("{0} {1}", baseName, n);
				}
				used.Add(casement.Name);
			}
			if (string.IsNullOrEmpty(frame.Name))
				frame.Name = ResourceHelper.GetString("strFrame");
		}

		private bool NameTaken(string candidate)
		{
			foreach (Casement casement in casements)
				if (casement.Name == candidate)
					return true;
			return false;
		}

		/// <summary>
		/// Points every part at this construction, its raster and profiles.
		/// </summary>
		public void ReconstructReferences()
		{
			frame.ReconstructReferences((Construction)this);
			foreach (Casement casement in casements)
				casement.ReconstructReferences((Construction)this);
			foreach (Parameter parameter in parameters)
				parameter.ReconstructReferences((Construction)this);
			raster.ReconstructReferences((Construction)this);
			isComputed = false;
		}

		/// <summary>
		/// Empties the construction: no casements, parameters, raster fields or frame bars.
		/// </summary>
		public void Clear(bool isDoor)
		{
			this.isDoor = isDoor;
			casements.Clear();
			parameters.Clear();
			raster.FieldsX.Clear();
			raster.FieldsY.Clear();
			frame.Elements.Clear();
			errors.Clear();
			isComputed = false;
		}

		/// <summary>
		/// Takes over a deep copy of source.
		/// </summary>
		public void CopyValuesFrom(OpeningConstruction source)
		{
			if (object.ReferenceEquals(source, this))
				return;
			name = source.name;
			isDoor = source.isDoor;
			width = source.width;
			height = source.height;
			useParapetHeight = source.useParapetHeight;
			parapetHeight = source.parapetHeight;
			raster = new Raster(source.raster);
			profiles.Clear();
			foreach (Profile p in source.profiles)
				profiles.Add(new Profile(p));
			frame = (Frame)source.frame.Clone();
			casements.Clear();
			foreach (Casement c in source.casements)
				casements.Add((Casement)c.Clone());
			parameters.Clear();
			foreach (Parameter p in source.parameters)
				parameters.Add((Parameter)p.Clone());
			// The copies still point at the source's profiles: move them to this construction's.
			RemapProfiles(source);
			ReconstructReferences();
		}

		private void RemapProfiles(OpeningConstruction source)
		{
			RemapProfile(source, frame);
			foreach (Casement c in casements)
				RemapProfile(source, c);
		}

		private void RemapProfile(OpeningConstruction source, FrameBase part)
		{
			int index = source.profiles.IndexOfReference(part.Profile);
			if (index >= 0)
				part.SetProfile(profiles[index]);
			foreach (ElementBase element in part.Elements)
			{
				index = source.profiles.IndexOfReference(element.Profile);
				if (index >= 0)
					element.SetProfile(profiles[index]);
			}
		}

		public void CopyValuesTo(OpeningConstruction destination)
		{
			destination.CopyValuesFrom(this);
		}

		public object Clone()
		{
			return new Construction((Construction)this);
		}

		#endregion
	}

	/// <summary>
	/// A window or door construction as it is built and edited.
	/// </summary>
	[Serializable]
	public class Construction : OpeningConstruction
	{
		public Construction(bool isDoor)
			: base(isDoor)
		{
		}

		public Construction(Construction source)
			: base(false)
		{
			CopyValuesFrom(source);
		}
	}
}
