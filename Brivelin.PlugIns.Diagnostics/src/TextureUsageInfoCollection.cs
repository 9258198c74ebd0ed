using System;

using Brivelin.PrilaZo;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;


namespace Brivelin.PlugIns.Diagnostics
{
    /// <summary>
    /// Хранит объекты TextureUsageInfo, каждый из которых хранит информацию о том, какие объекты используют одну и ту же текстуру.
    /// </summary>
    public class TextureUsageInfoCollection : System.Collections.CollectionBase, System.ICloneable
    {
        /// <summary>
        /// Создает пустой объект TextureUsageInfoCollection.
        /// в его список не добавляет ни одного элемента. Для этого вызывайте метод Add().
        /// </summary>
        public TextureUsageInfoCollection()
        {
        }

        /// <summary>
        /// Создает объект TextureUsageInfoCollection.
        /// Добавляет в список по одному объекту TextureUsageInfo для каждой текстуры.
        /// </summary>
        /// <param name="textures">
        /// Набор текстур, для которых будет храниться информация.
        /// </param>
        public TextureUsageInfoCollection(ITextureList textures)
        {
            // The list is enumerated through the ITextureCollection interface, so the passed
            // object must also implement it or the cast throws InvalidCastException.
            foreach (ITexture texture in (ITextureCollection)textures)
            {
                // Entries start with empty user lists; call FindUsers on the collection to fill
                // them.
                TextureUsageInfo info = new TextureUsageInfo(texture);

                Add(info);
            }
        }

        #region ICloneable implementation

        /// <summary>
        /// Создает копию текущего объекта.
        /// </summary>
        /// <returns>
        ///Объект, который является копией текущего экземпляра.
        /// </returns>
        public object Clone()
        {
            TextureUsageInfoCollection newColl = new TextureUsageInfoCollection();
            foreach (TextureUsageInfo info in List)
            {
                // Each entry is copied through the copy constructor, so the new collection shares
                // textures but owns separate user lists.
                newColl.Add(new TextureUsageInfo(info));
            }

            return newColl;
        }
        #endregion

        #region Add, Insert, Remove, Contains, IndexOf.
        /// <summary>
        /// Добавляет объект в конец текущего набора.
        /// </summary>
        /// <param name="info">
        /// Добавляемый объект.
        /// </param>
        public void Add(TextureUsageInfo info)
        {
            if (info == null)
            {
                // Null entries are rejected here, which lets the indexers and FindUsers
                // dereference entries without checks.
                throw new BaseArgumentNullException("info");
            }

            List.Add(info);
        }

        /// <summary>
        /// Добавляет набор объектов в конец текущего набора.
        /// </summary>
        /// <param name="infos">
        /// Набор добавляемых объектов.
        /// </param>
        public void AddRange(TextureUsageInfo[] infos)
        {
            if (infos == null)
            {
                throw new BaseArgumentNullException("infos");
            }

            for (int i = 0; i < infos.Length; i++)
            {
                // Elements go through Add one by one, so a null element throws after the elements
                // before it were already added.
                this.Add(infos[i]);
            }
        }

        /// <summary>
        /// Добавляет набор объектов в конец текущего набора.
        /// </summary>
        /// <param name="infos">
        /// Набор добавляемых объектов.
        /// </param>
        public void Add(TextureUsageInfoCollection infos)
        {
            if (infos == null)
            {
                throw new BaseArgumentNullException("infos");
            }

            for (int i = 0; i < infos.Count; i++)
            {
                // The count is reread each pass, so adding a collection to itself grows it on
                // every step and the loop never ends.
                this.Add(infos[i]);
            }
        }

        /// <summary>
        /// Вставляет объект в набор, начиная с позицией index.
        /// </summary>
		/// <param name="index">
		/// Индекс, с которого следует вставлять.
		/// </param>
        /// <param name="info">
        /// Вставляемый объект.
        /// </param>
        public void Insert(int index, TextureUsageInfo info)
        {
            if (info == null)
            {
                // Index range checking is left to the underlying list, which throws
                // ArgumentOutOfRangeException outside 0..Count.
                throw new BaseArgumentNullException("info");
            }

            List.Insert(index, info);
        }

        /// <summary>
        /// Проверят наличие объекта в коллекции.
        /// </summary>
        /// <param name="info">
        /// Объект, наличие которого следует проверить.
        /// </param>
        /// <returns>
        /// <b>true</b> если объект содержится в данной коллекции; в противном случае <b>false</b>.
        /// </returns>
        public bool Contains(TextureUsageInfo info)
        {
            if (info == null)
            {
                throw new BaseArgumentNullException("info");
            }

            return IndexOf(info) != -1;
        }

        /// <summary>
        /// Возвращает индекс первого вхождения объекта в текущий набор.
        /// </summary>
        /// <param name="info">
        /// Объект, для которого следует получить значение индекса.
        /// </param>
        /// <returns>
        /// Индекс первого вхождения объекта <i>info</i> в текущем наборе, если найден; в противном случае, -1.
        /// </returns>
        public int IndexOf(TextureUsageInfo info)
        {
            if (info == null)
            {
                throw new BaseArgumentNullException("info");
            }

            // Lookup is by reference, not by texture, so a copy of an entry made with Clone is not
            // found.
            for (int i = 0; i < Count; i++)
            {
                if (object.ReferenceEquals(this[i], info))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Удаляет объект из текущего набора.
        /// </summary>
        /// <param name="info">
        /// Объект, удаляемый из текущего набора.
        /// </param>
        public void Remove(TextureUsageInfo info)
        {
            if (info == null)
            {
                throw new BaseArgumentNullException("info");
            }

            // Removing an entry that is absent does nothing and throws nothing.
            List.Remove(info);
        }
        #endregion

        /// <summary>
        /// Формирует список использующих объектов для каждой текстуры из текущего набора.
        /// </summary>
        public void FindUsers()
        {
            // Enumeration is over the entries themselves, so refreshing users does not modify the
            // collection during the loop.
            foreach (TextureUsageInfo info in this)
            {
                info.FindUsers();
            }
        }

        #region Свойства.
        /// <summary>
        /// Возвращает объект из текущего набора по индексу.
        /// </summary>
        /// <value>
        /// Объект, находящийся в текущем наборе в позиции <i>index</i>.
        /// </value>
        public virtual TextureUsageInfo this[int index]
        {
            get
            {
                return List[index] as TextureUsageInfo;
            }
        }

        /// <summary>
        /// Возвращает объект из текущего набора по GUIDу текстуры.
        /// </summary>
        /// <value>
        /// Объект, находящийся в текущем наборе, текстура которого имеет значение GUID равным <i>textureGuid</i>.
        /// </value>
        public virtual TextureUsageInfo this[Guid textureGuid]
        {
            get
            {
                foreach (TextureUsageInfo info in List)
                {
                    // Only the first entry whose texture has this GUID is returned; duplicates
                    // behind it are unreachable through this indexer.
                    if (info.Texture.GUID == textureGuid)
                    {
                        return info;
                    }
                }

                // A missing GUID gives null rather than an exception, so callers must check the
                // result.
                return null;
            }
        }
        #endregion
    }

}
