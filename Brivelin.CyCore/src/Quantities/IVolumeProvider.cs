/*
 * Gives a volume as a double or as a VolumeResult, from untyped options.
 */
namespace Brivelin.CyCore.Quantities
{
  public interface IVolumeProvider
  {
    double GetVolume(params object[] options);

    VolumeResult GetVolumeResult(params object[] options);
  }

}
