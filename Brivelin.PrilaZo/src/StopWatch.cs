using System;
using System.Runtime.InteropServices;
using NineRays.Obfuscator;

namespace Brivelin.PrilaZo
{
	[System.Security.SuppressUnmanagedCodeSecurity]
	public sealed class StopWatch
	{
		public static readonly long Frequency;
		public static readonly bool IsHighResolution;
		private long elapsed;
		private bool isRunning;
		private long startTimeStamp;

		static StopWatch()
		{
			if (!QueryPerformanceFrequency(out Frequency))
			{
				IsHighResolution = false;
				Frequency = TimeSpan.TicksPerSecond;
				TickFrequency = 1.0;
				return;
			}
			IsHighResolution = true;
			TickFrequency = TimeSpan.TicksPerSecond;
			TickFrequency /= Frequency;
		}

		public StopWatch()
		{
			Reset();
		}

		private long GetElapsedDateTimeTicks()
		{
			long ticks = GetRawElapsedTicks();
			if (IsHighResolution)
			{
				double rawTicks = ticks;
				rawTicks *= TickFrequency;
				return (long)rawTicks;
			}
			return ticks;
		}

		private long GetRawElapsedTicks()
		{
			long rawTicks = elapsed;
			if (isRunning)
			{
				long timestamp = GetTimestamp();
				long delta = timestamp - startTimeStamp;
				rawTicks += delta;
			}
			return rawTicks;
		}

		public static long GetTimestamp()
		{
			if (IsHighResolution)
			{
				long lpPerformanceCount = 0L;
				System.Threading.Thread.Sleep(0);
				QueryPerformanceCounter(out lpPerformanceCount);
				return lpPerformanceCount;
			}
			return DateTime.UtcNow.Ticks;
		}

		public void Reset()
		{
			elapsed = 0L;
			isRunning = false;
			startTimeStamp = 0L;
		}

		public void Start()
		{
			if (!isRunning)
			{
				startTimeStamp = GetTimestamp();
				isRunning = true;
			}
		}

		public static StopWatch StartNew()
		{
			StopWatch timer = new StopWatch();
			timer.Start();
			return timer;
		}

		public void Stop()
		{
			if (isRunning)
			{
				long timestamp = GetTimestamp();
				long delta = timestamp - startTimeStamp;
				elapsed += delta;
				isRunning = false;
			}
		}

		public TimeSpan Elapsed
		{
			get
			{
				return new TimeSpan(GetElapsedDateTimeTicks());
			}
		}

		public long ElapsedMilliseconds
		{
			get
			{
				return (GetElapsedDateTimeTicks() / TimeSpan.TicksPerMillisecond);
			}
		}

		public long ElapsedTicks
		{
			get
			{
				return GetRawElapsedTicks();
			}
		}

		public bool IsRunning
		{
			get
			{
				return isRunning;
			}
		}

		// We need a way to convert between "timestamp ticks" and datetime ticks ("wall clock").  The
		// Frequency tells us how many "timestamp ticks" make up a second.  But what is a "wall clock" second?
		// The number of ticks that makes up a second in a DateTime or TimeSpan.  So the timestamp * 10,000,000/Frequency = elapsed ticks.
		// Next, 1000 ms/1s * 10,000 ticks/ms = 10,000,000 
		private static readonly double TickFrequency;

		[DllImport("kernel32.dll")]
		static extern bool QueryPerformanceFrequency(out long x);

		[DllImport("kernel32.dll")]
		static extern bool QueryPerformanceCounter(out long x);
	}
}
