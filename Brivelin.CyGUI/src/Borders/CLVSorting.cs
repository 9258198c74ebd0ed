/*
 * Sorts a CLVItemCollection in place by the Text of one sub-item column, compared as strings or as
 * parsed doubles, ascending or descending. MergeSorter splits ranges recursively and merges them
 * by shifting items within the collection. QuickSorter partitions ranges of more than five items
 * around a median-of-three pivot, then runs an InsertionSorter over the whole collection. Both
 * check StopRequested inside their loops and leave the current range unfinished when it is set.
 */
using System;

using Brivelin.PrilaZo;
using Brivelin.CyGUI.Controls.ControlListView;

namespace Borders
{	
	#region Merge Sorter
	internal class MergeSorter : SorterBase
	{
		#region Private variables
		private bool	isNumericCompare		= false;
		private bool	isStopRequested			= false;
		private int	sortColumn				= 0;
		private SortDirection m_sortDirection	= SortDirection.Descending;
		#endregion

		#region Public properties
		public bool NumericCompare
		{
			get { return isNumericCompare; }
			set { isNumericCompare = value; }
		}
		public bool StopRequested
		{
			get { return isStopRequested; }
			set { isStopRequested = value; }
		}
		public int SortColumn
		{
			get { return sortColumn; }
			set { sortColumn = value; }
		}
		public SortDirection SortDirection
		{
			get { return m_sortDirection; }
			set { m_sortDirection = value; }
		}
		#endregion

		#region Public methods
		public void Sort(CLVItemCollection items)
		{
			// With zero items, right is -1, so the m < n check in the recursive Sort does nothing.
			Sort(items,0,items.Count - 1);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// For LessThan, returns true when clv1 comes strictly before clv2 in the current
		/// SortDirection; for GreaterThan, when it comes strictly after. LessThan with Ascending
		/// tests clv1 &lt; clv2, and Descending flips that to clv1 &gt; clv2. Equal keys give
		/// false.
		/// </summary>
		private bool OutOfOrder(CLVItem clv1, CLVItem clv2, CompareDirection direction)
		{
			bool bRet = false;
			if(direction == CompareDirection.LessThan)
				bRet = true;
			if(this.SortDirection == SortDirection.Descending)
				bRet = !bRet;

			
			if (!this.NumericCompare)
			{
				if (bRet)
					return clv1.SubItems[this.SortColumn].Text.CompareTo(clv2.SubItems[this.SortColumn].Text) < 0;
				else
					return clv1.SubItems[this.SortColumn].Text.CompareTo(clv2.SubItems[this.SortColumn].Text) > 0;							
			}
			else
			{
				try 
				{
					double doubleX = double.Parse(clv1.SubItems[this.SortColumn].Text);
					double doubleY = double.Parse(clv2.SubItems[this.SortColumn].Text);

					if (bRet)
						return (doubleX < doubleY);
					else
						return (doubleX > doubleY);
				}
				catch (System.Exception exc1) 
				{
					// A text that does not parse as a double is logged, and the pair counts as not
					// ordered.
					Logging.Log(LoggingType.Error, exc1.Message + " " + exc1.Source);
					return false;
				}
			}			
		}
		private void Sort(CLVItemCollection items, int left, int right)
		{
			int m = left;
			int n = right;

			if( m < n ){
				int i = (m+n)/2;
				Sort(items, m, i);
				Sort(items, i+1, n);

				int j = i;
				int k = i+1;
				while(m <= j && k <= n){
					// The check comes before each merge step, so a stop never interrupts a shift,
					// and each item stays in the collection once.
					if (this.isStopRequested) return;
					// Keeps items[m] when it comes before items[k]. Otherwise items[k] moves down
					// to m, the rest of the left half shifts up one, and j and k advance. For
					// example, ascending [1,3 | 2] keeps 1, then moves 2 ahead of 3, giving
					// [1,2,3].
					if(OutOfOrder(items[m], items[k], CompareDirection.LessThan))
					{
						m++;
					}
					else
					{
						//Insert
						CLVItem aTempItem = items[k];
						for (int x = k - 1; x >= m;x--)
						{
							items[x + 1] = items[x];
						}
						items[m] = aTempItem; 

						m++;
						j++;
						k++;						
					}															
				}
			}

		}
		#endregion
	}
	#endregion

	#region Quick Sorter
	internal class QuickSorter : SorterBase
	{
		#region Private variables
		private bool	isNumericCompare		= false;
		private bool	isStopRequested			= false;
		private int	sortColumn				= 0;
		private SortDirection m_sortDirection = SortDirection.Descending;
		#endregion

		#region Public properties
		public bool NumericCompare
		{
			get { return isNumericCompare; }
			set { isNumericCompare = value; }
		}
		public bool StopRequested
		{
			get { return isStopRequested; }
			set { isStopRequested = value; }
		}
		public int SortColumn
		{
			get { return sortColumn; }
			set { sortColumn = value; }
		}
		public SortDirection SortDirection
		{
			get { return m_sortDirection; }
			set { m_sortDirection = value; }
		}
		#endregion

		#region Public methods
		public void Sort(CLVItemCollection items)
		{
			// Partitioning leaves small ranges unsorted, so this insertion pass finishes the
			// order, using the same column, direction and numeric flag.
			Sort(items,0,items.Count - 1);
			InsertionSorter bs = new InsertionSorter();
			bs.SortColumn = this.SortColumn;
			bs.SortDirection = this.SortDirection;
			bs.NumericCompare = this.NumericCompare;
			bs.Sort(items);
		}
		#endregion

		#region Private methods
		private void Swap(CLVItemCollection theArray,int theIndex1, int theIndex2)
		{
			CLVItem aTempItem = theArray[theIndex1];
			theArray[theIndex1] = theArray[theIndex2];
			theArray[theIndex2] = aTempItem;
		}
		private bool OutOfOrder(CLVItem clv1, CLVItem clv2, CompareDirection direction)
		{
			bool bRet = false;
			if(direction == CompareDirection.LessThan)
				bRet = true;
			if(this.SortDirection == SortDirection.Descending)
				bRet = !bRet;

			
			if (!this.NumericCompare)
			{
				if (bRet)
					return clv1.SubItems[this.SortColumn].Text.CompareTo(clv2.SubItems[this.SortColumn].Text) < 0;
				else
					return clv1.SubItems[this.SortColumn].Text.CompareTo(clv2.SubItems[this.SortColumn].Text) > 0;							
			}
			else
			{
				try 
				{
					double doubleX = double.Parse(clv1.SubItems[this.SortColumn].Text);
					double doubleY = double.Parse(clv2.SubItems[this.SortColumn].Text);

					if (bRet)
						return (doubleX < doubleY);
					else
						return (doubleX > doubleY);
				}
				catch (System.Exception exc1) 
				{
					Logging.Log(LoggingType.Error, exc1.Message + " " + exc1.Source);
					return false;
				}
			}			
		}		
		private void Sort(CLVItemCollection items, int left, int right)
		{
			int i, j;

			int min_size = 4;
			// Only ranges of more than five items are partitioned. For example, left 0 and right 4
			// is left for the insertion pass.
			if(right - left > min_size){
				i = (right + left) / 2;
				// After these three compare-and-swaps, items[left], items[i] and items[right] are
				// in sort order, and the middle one is the pivot.
				if(OutOfOrder(items[left], items[i], CompareDirection.GreaterThan))
				{
					Swap(items, left, i);
				}

                if (OutOfOrder(items[left], items[right], CompareDirection.GreaterThan))
				{
					Swap(items, left, right);
				}

                if (OutOfOrder(items[i], items[right], CompareDirection.GreaterThan))
				{
					Swap(items, i, right);
				}

				j = right - 1;
				// The pivot is moved to right - 1, where it stops the upward scan; items[left]
				// stops the downward scan, so neither index leaves the range.
				Swap(items, i, j);

				i = left;
				CLVItem bottom = items[j];

				while(true) //infinite loop
				{
					while(OutOfOrder(items[++i], bottom, CompareDirection.LessThan)) ;
					while(OutOfOrder(items[--j], bottom, CompareDirection.GreaterThan));
					if(j < i) break;

					Swap(items, i, j);

					// Returning ends only this range; the caller frames and the insertion pass
					// still run.
					if (this.isStopRequested) return;
				}
				// Places the pivot between the two parts before they are sorted recursively.
				Swap(items, i, right - 1);

				Sort(items, left, j);
				Sort(items, i + 1, right);
			}
		}
		#endregion
	}
	#endregion
}
