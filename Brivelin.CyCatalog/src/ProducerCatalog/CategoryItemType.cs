/*
 * Three item levels; Default is zero, so unset values read Default.
 */
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;

namespace Brivelin.CyCatalog.ProducerCatalog
{
	internal enum CategoryItemType
	{
		Default,
		TopLevel,
		Sublevel
	}
}
