using Brivelin.CyCore.V2D;

namespace Brivelin.PlugIns.DxfImport.Entities
{
   /// <summary>
   /// Provides methods for classes (specialy <see cref="AcadImportEntity"/> classes) that deliver
   /// additional V2D objects.
   /// </summary>
   public interface IMultiObjectEntity
   {
      /// <summary>
      /// Gets a value indicating whether the implementing class delivers
      /// <see cref="V2DObjectList"/> objects on <see cref="CreateAdditionalV2DObjectList"/>
      /// calls.
      /// </summary>
      /// <value>
      /// If <see langword="true"/>, <see cref="CreateAdditionalV2DObjectList"/> delivers a list.
      /// </value>
      bool DeliversObjectList { get; }

      /// <summary>
      /// Creates an additional <see cref="V2DObject"/>.
      /// </summary>
      /// <remarks>
      /// If the implementing class should create a new V2DObject on
      /// the creation of an V2DObject, a call of this member has to be
      /// implemented.
      /// </remarks>
      V2DObject CreateAdditionalV2DObject();

      /// <summary>
      /// Creates an additional <see cref="V2DObjectList"/> containing
      /// zero or more <see cref="V2DObject"/> objects.
      /// </summary>
      /// <remarks>
      /// If the implementing class should create a new <see cref="V2DObjectList"/> and/or
      /// one or more <see cref="V2DObject"/> objects on the creation of an
      /// <see cref="V2DObjectList"/>, a call of this member has to be implemented.
      /// </remarks>
      V2DObjectList CreateAdditionalV2DObjectList();
   }
}
