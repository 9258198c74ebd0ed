/*
 * Carries the two picked scene nodes and the two points of a new measurement. Each point is also
 * exposed as separate X, Y and Z values, and a missing point reads as 0, 0, 0. With
 * ClassInterfaceType.None, COM clients see only the members of the implemented interfaces.
 */
using System;
using System.Runtime.InteropServices;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.Preview
{
	/// <summary>
	/// Raised when a dimension is added.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class MeasurementAddedEventArgs : EventArgs, IMeasurementAddedEventArgs
	{
		private ISceneNode m_pickedNode1;
		private Vector3 m_position1;
		private ISceneNode m_pickedNode2;
		private Vector3 m_position2;
		
		/// <summary>
		/// Stores the arguments as given, without null checks.
		/// </summary>
		public MeasurementAddedEventArgs(ISceneNode node1,
			Vector3 pos1, ISceneNode node2, Vector3 pos2)
		{
			m_pickedNode1 = node1;
			m_position1 = pos1;
			m_pickedNode2 = node2;
			m_position2 = pos2;
		}

		public ISceneNode PickedNode1
		{
			get { return m_pickedNode1; }
		}

		public Vector3 Position1
		{
			get { return m_position1; }
		}

		/// <summary>
		/// Returns 0 when the point is null, so these getters cannot tell a missing point from the
		/// origin.
		/// </summary>
		public double Position1X
		{
			get 
			{
				if(m_position1 != null) 
				{
					return m_position1.x;
				}

				return 0;
			}
		}

		public double Position1Y
		{
			get 
			{
				if(m_position1 != null) 
				{
					return m_position1.y;
				}

				return 0;
			}
		}

		public double Position1Z
		{
			get 
			{
				if(m_position1 != null) 
				{
					return m_position1.z;
				}

				return 0;
			}
		}

		public ISceneNode PickedNode2
		{
			get { return m_pickedNode2; }
		}

		public Vector3 Position2
		{
			get { return m_position2; }
		}

		/// <summary>
		/// The second point follows the same rule: a null point gives 0 for each component.
		/// </summary>
		public double Position2X
		{
			get 
			{
				if(m_position2 != null) 
				{
					return m_position2.x;
				}

				return 0;
			}
		}

		public double Position2Y
		{
			get 
			{
				if(m_position2 != null) 
				{
					return m_position2.y;
				}

				return 0;
			}
		}

		public double Position2Z
		{
			get 
			{
				if(m_position2 != null) 
				{
					return m_position2.z;
				}

				return 0;
			}
		}
	}
}
