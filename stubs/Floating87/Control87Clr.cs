// Stand-in for Floating87.dll, a native helper that sets the x87 FPU control word (_control87).
// Under .NET the runtime computes doubles in 64-bit precision (SSE2) already, so setting the
// precision to 64 bits has nothing left to do.
namespace Floating87
{
	public class Control87Clr
	{
		/// <summary>Sets the FPU to 64-bit (double) precision.</summary>
		public void Set64() { }
	}
}
