using System;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;


namespace Brivelin.PlugIns.Diagnostics
{
    /// <summary>
    /// Хранит информацию о том, какие объекты используют одну и ту же текстуру.
    /// Хранит ссылку на текстуру и список материалов, 
    /// использующих текстуру.
    /// </summary>
    public class TextureUsageInfo : System.ICloneable
    {
        /// <summary>
        /// Создает объект TextureUsageInfo.
        /// в список Users не добавляет ни одного элемента. Для этого вызывайте метод FindUsers().
        /// </summary>
        /// <param name="texture">
        /// Текстура, для которой будет храниться информация.
        /// </param>
        public TextureUsageInfo(ITexture texture)
        {
            // Users stays empty until FindUsers is called; a new instance never reflects the scene
            // by itself.
            _Texture = texture;
            _Users = new MaterialList();
        }

        /// <summary>
        /// Создает объет TextureUsageInfo по образцу source.
        /// </summary>
        /// <param name="source">
        /// Объект-образец.
        /// </param>
        public TextureUsageInfo(TextureUsageInfo source)
        {
            _Texture = source._Texture;
            // The texture reference is shared with the source, but the user list is cloned, so
            // refreshing one copy's users never alters the other's list.
            _Users = (MaterialList)source._Users.Clone();
        }

        /// <summary>
        /// Создает копию текущего объекта.
        /// </summary>
        /// <returns>
        ///Объект, который является копией текущего экземпляра.
        /// </returns>
        public object Clone()
        {
            return new TextureUsageInfo(this);
        }

        /// <summary>
        /// Текстура, для которой хранится информация.
        /// </summary>
        public ITexture Texture
        {
            get { return _Texture; }
        }

        /// <summary>
        /// Список материалов, которые используют данную текстуру.
        /// </summary>
        public MaterialList Users
        {
            get { return _Users; }
        }

        /// <summary>
        /// Формирует список материалов, которые используют данную текстуру.
        /// </summary>
        public void FindUsers()
        {
            // Users can only be null here if a subclass or reflection cleared it; otherwise the
            // existing list is reused and emptied so callers holding the Users reference see the
            // refresh.
            if (_Users == null)
            {
                _Users = new MaterialList();
            }
            else
            {
                _Users.Clear();
            }

            // Every call rescans all scene materials, so the cost grows with the material count.
            IMaterialCollection materials = SceneManager.GetMaterials(false);
            foreach (IMaterial material in materials)
            {
                if ((material.HasTexture))
                {
                    // Matching is by reference identity, so an equal but distinct texture object
                    // is not counted as a use.
                    if (Object.ReferenceEquals(material.BaseTexture, _Texture))
                    {
                        _Users.Add(material);
                        continue;
                    }
                }

                // The normal map is checked only if the base texture did not match; a material using
                // the texture as both base texture and normal map is added once.
                if ((material.HasNormalMap))
                {
                    if (Object.ReferenceEquals(material.NormalMap, _Texture))
                    {
                        _Users.Add(material);
                    }
                }
            }
        }

        /// <summary>
        /// Текстура, для которой хранится информация.
        /// </summary>
        private ITexture _Texture;

        /// <summary>
        /// Список материалов, которые используют данную текстуру.
        /// </summary>
        private MaterialList _Users;
    }

}
