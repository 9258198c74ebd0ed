using System;
using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI;
namespace Brivelin.CyCore.Serialization {
    /// 
    /// Structure for caching of the attributes of <see cref="Material">material</see> 
    /// during serialization process.
    ///     
    public class MaterialCreationData {
        /// 
        /// Material instance.
        /// 
        public IMaterial Material;
        
        /// 
        /// Guid of material.
        /// 
        public Guid MaterialGuid;
        
        /// 
        /// Guid of assigned <see cref="Texture">texture</see>.
        /// 
        public Guid TextureGuid; 

        /// 
        /// Guid of assigned normal <see cref="Texture">texture</see>.
        /// 
        public Guid NormalGuid; 

        /// 
        /// Guid of <see cref="String">stringtable entry</see>.
        /// 
        public Guid NameGuid; 
        
        /// 
        /// <see cref="Material"/> loaded state.
        /// 
        public bool AlreadyLoaded; 
    }
}
