
namespace Brivelin.CyCore.Quantities
{
}
