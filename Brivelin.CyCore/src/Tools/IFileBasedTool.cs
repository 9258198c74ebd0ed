/*
 * A tool that is set up from a file name through Initialize.
 */
namespace Brivelin.CyCore.Tools
{
	public interface IFileBasedTool
	{
    void Initialize(string fileName);
	}
}
