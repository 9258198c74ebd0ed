/*
 * An internal marker attribute that carries no data or behavior.
 */
using System;

namespace NineRays.Decompiler
{
	internal class NotDecompile : Attribute
	{
		public NotDecompile()
		{
		}
	}
}
