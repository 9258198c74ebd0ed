using Brivelin.PrilaZo.Base;
using Brivelin.CyCore.Config;
using Org.Mentalis.Utilities;

namespace Brivelin.CyCore.Quantities
{
}
