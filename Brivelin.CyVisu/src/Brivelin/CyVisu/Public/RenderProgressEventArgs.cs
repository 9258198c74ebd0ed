/*
 * Event data that carries a progress value and an abort flag.
 */
using System;

namespace Brivelin.CyVisu.Public {
	public class RenderProgressEventArgs: System.EventArgs {
		public Boolean Abort;
		public Double Progress;
	}
}
