namespace Brivelin.CyCore.Design
{
}
