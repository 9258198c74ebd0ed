/*
 * Three section display formats with the implicit values 0, 1 and 2.
 */
using Brivelin.CyCore;


namespace Brivelin.CyCore.Sections
{
  public enum SectionDisplayFormat
  {
    Number, Letter, User
  }

}
