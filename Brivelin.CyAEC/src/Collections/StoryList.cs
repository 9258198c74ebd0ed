/*
 * Hides List's GetEnumerator so that a foreach over a variable typed StoryList yields an
 * IStoryEnumerator from the nested Enumerator. Code holding the list as IEnumerable<BStory> still
 * gets List's own enumerator.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Collections
{
	/// <summary>
	/// Enumerates the stories of a building.
	/// </summary>
	public interface IStoryEnumerator : IDisposable
	{
		BStory Current { get; }

		bool MoveNext();

		void Reset();
	}

	/// <summary>
	/// The stories of a building, lowest first.
	/// </summary>
	public class StoryList : List<BStory>
	{
		public StoryList()
		{
		}

		public StoryList(IEnumerable<BStory> stories)
			: base(stories)
		{
		}

		public new IStoryEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		private sealed class Enumerator : IStoryEnumerator
		{
			private readonly List<BStory> stories;
			/// <summary>
			/// -1 means before the first story. After MoveNext returns false, Current throws
			/// because the list indexer is out of range.
			/// </summary>
			private int index = -1;

			public Enumerator(List<BStory> stories)
			{
				this.stories = stories;
			}

			public BStory Current
			{
				get { return stories[index]; }
			}

			public bool MoveNext()
			{
				return ++index < stories.Count;
			}

			public void Reset()
			{
				index = -1;
			}

			public void Dispose()
			{
			}
		}
	}
}
