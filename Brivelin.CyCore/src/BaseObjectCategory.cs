using System;
using System.Collections.Generic;

using Brivelin.PrilaZo;

using Brivelin.CyCore.Collections;


namespace Brivelin.CyCore
{
  /// <summary>
  /// Registry of BaseObject categories.
  /// </summary>
  public class Categories
  {
    #region Private Members

    /// <summary>
    /// The top level categories.
    /// </summary>
    private readonly List<BaseObjectCategory> list;

    #endregion  // Private Members


    #region Constructor

    /// <summary>
    /// Initializes a new Categories object.
    /// </summary>
    public Categories()
    {
      list = new List<BaseObjectCategory>(32);
    }

    #endregion  // Constructor


    #region Internal Members

    /// <summary>
    /// The top level categories.
    /// </summary>
    internal List<BaseObjectCategory> CategoriesList
    {
      get { return list; }
    }

    #endregion  // Internal Members


    #region Public Functions

    /// <summary>
    /// Adds a category either at top level or as a child of its parent category.
    /// </summary>
    /// <param name="category">the category to add</param>
    public void AddCategory(BaseObjectCategory category)
    {
      if (category == null)
        throw new BaseArgumentNullException("category");

      // A child category is stored only in its parent's Children, never in the top-level list, so
      // every search has to recurse.
      if (category.Parent != null)
      {
        // If a parent it has been given do not add the category to the
        // normal list and store it in the child list of the parent category.
        //

        if (!recListContains(list, category.Parent))
          throw new BaseInvalidOperationException("The parent of the given category has not been added yet.");

        // Children is null when the parent was built with mayHaveChildren set to false.
        if (category.Parent.Children == null)
          throw new BaseInvalidOperationException("The parent of the given category may not have any children.");

        category.Parent.Children.Add(category);
      }
      else
      {
        list.Add(category);
      }
    }


    /// <summary>
    /// Checks whether a category has been added.
    /// </summary>
    /// <param name="category">the category</param>
    /// <returns>true if is contained</returns>
    public bool ContainsCategory(BaseObjectCategory category)
    {
      // Matching is by reference, so an equal but separate category instance is not found.
      return recListContains(list, category);
    }


    /// <summary>
    /// Finds a category by its name.
    /// </summary>
    /// <param name="name">the category name</param>
    /// <param name="recursive">flag to recursively check subcategories</param>
    /// <returns>the category or null if not found</returns>
    public BaseObjectCategory FindCategoryByName(string name, bool recursive)
    {
      return recFindCategoryByName(list, name, recursive);
    }


    /// <summary>
    /// Finds the category for a given BaseObject type.
    /// </summary>
    /// <param name="baseObjectType">the BaseObject type</param>
    /// <returns>the corresponding category or null if not found</returns>
    public BaseObjectCategory FindCategoryByType(Type baseObjectType)
    {
      // The first category holding the type in depth-first order wins, checking a category before
      // its children.
      return recFindCategoryByType(list, baseObjectType, true);
    }


    /// <summary>
    /// Creates a list of all known base object class types.
    /// </summary>
    /// <returns>the list</returns>
    public TypeList CreateTypeList()
    {
      TypeList typeList = new TypeList();
      recAddAllTypesToList(list, typeList);
      return typeList;
    }


    /// <summary>
    /// Adds all known base object class types to the given list.
    /// </summary>
    /// <param name="typeList">the list to fill</param>
    public void FillTypeList(TypeList typeList)
    {
      if (typeList == null)
        return;

      recAddAllTypesToList(list, typeList);
    }


    /// <summary>
    /// Finds the name registered for a BaseObject type.
    /// </summary>
    /// <param name="baseObjectType">the BaseObject type</param>
    /// <returns>the name or null if not found</returns>
    public string FindBaseObjectTypeName(Type baseObjectType)
    {
      return recFindBaseObjectTypeName(list, baseObjectType);
    }


    /// <summary>
    /// Get the number of differentg BaseObject types which have been registered
    /// with categories.
    /// </summary>
    /// <returns>the number of types</returns>
    public int GetTypeCount()
    {
      return recTypeCount(list);
    }


    /// <summary>
    /// Creates a list of all sub-types for all registered BaseObject classes.
    /// </summary>
    /// <returns>the list</returns>
    public VisibilitySubTypeList CreateSubTypeList()
    {
      VisibilitySubTypeList subTypeList = new VisibilitySubTypeList();
      recAddAllSubTypesToList(list, subTypeList);
      return subTypeList;
    }


    /// <summary>
    /// Registers an array of sub-type names for the given type of BaseObject.
    /// </summary>
    /// <param name="baseObjectType">BaseObject type</param>
    /// <param name="subTypeNames">list of sub-type names</param>
    public void AddBaseObjectSubTypes(Type baseObjectType, string[] subTypeNames)
    {
      BaseObjectCategory category = recFindCategoryByType(list, baseObjectType, true);
      if (category == null)
      {
        // Sub-types can only be attached to a type that is already registered in some category.
        throw new BaseArgumentException("Given type is not registered yet!", "baseObjectType");
      }

      // BaseObjectSubTypes is null when the category was built without mayHaveSubTypes.
      if (category.BaseObjectSubTypes == null)
      {
        throw new BaseArgumentException("The category of the given type does not support sub-types!", "baseObjectType");
      }

      if (category.BaseObjectSubTypes.ContainsKey(baseObjectType))
      {
        throw new BaseArgumentException("Given type already has registered sub-types!", "baseObjectType");
      }

      // The array is stored as given; the number of sub-types is later taken from its Length.
      category.BaseObjectSubTypes.Add(baseObjectType, subTypeNames);
    }


    /// <summary>
    /// Builds a tree from the registered categories.
    /// </summary>
    /// <param name="treeView">the tree to build</param>
    /// <param name="checkedTypes">the types which should be displayed as checked</param>
    /// <param name="checkedSubTypes">the sub-types which should be displayd as checked</param>
    /// <param name="addVisibilitySubTypes">flag indicating whether to add nodes representing visibility sub types or not</param>
    public void PopulateTree(CyGUI.Controls.CyTreeView treeView, TypeList checkedTypes, VisibilitySubTypeList checkedSubTypes, bool addVisibilitySubTypes)
    {
      // Check states are set up only after every node has been added.
      recPopulateTree(list, treeView.Nodes, checkedTypes, checkedSubTypes, addVisibilitySubTypes);
      treeView.InitializeCheckStates();
    }

    #endregion  // Public Functions


    #region Private Functions

    /// <summary>
    /// Checks recursively whether a category is contained in a category list.
    /// </summary>
    /// <param name="categoryList">the categories</param>
    /// <param name="category">the category to look for</param>
    /// <returns>true if is contained</returns>
    private static bool recListContains(List<BaseObjectCategory> categoryList, BaseObjectCategory category)
    {
      foreach (BaseObjectCategory cat in categoryList)
      {
        if (ReferenceEquals(cat, category))
          return true;

        // The search is depth-first, descending into a category's children before moving to the
        // next sibling.
        if (cat.Children != null &&
            recListContains(cat.Children, category))
          return true;
      }

      return false;
    }


    /// <summary>
    /// Adds all types which have been registered with the categories to the type list object.
    /// </summary>
    /// <param name="categoryList">the categories</param>
    /// <param name="typeList">the list object to add to</param>
    private static void recAddAllTypesToList(List<BaseObjectCategory> categoryList, TypeList typeList)
    {
      // Go recursively through the sub categories.
      foreach (BaseObjectCategory cat in categoryList)
      {
        foreach (TypeStringPair pair in cat.BaseObjectTypes)
        {
          typeList.Add(pair.Key);
        }
        if (cat.Children != null)
        {
          recAddAllTypesToList(cat.Children, typeList);
        }
      }
    }


    /// <summary>
    /// Count recursively the number of BaseObject types that have been added to categories.
    /// </summary>
    /// <param name="categoryList">the categories to check</param>
    /// <returns>the number of types</returns>
    private static int recTypeCount(List<BaseObjectCategory> categoryList)
    {
      int typeCounter = 0;

      // Go recursively through the sub categories.
      foreach (BaseObjectCategory cat in categoryList)
      {
        // A type that is registered in several categories is counted once for each of them.
        typeCounter += cat.BaseObjectTypes.Count;
        if (cat.Children != null)
        {
          typeCounter += recTypeCount(cat.Children);
        }
      }
      return typeCounter;
    }


    /// <summary>
    /// Puts all registered sub-types which have been registered with categories 
    /// to a list.
    /// </summary>
    /// <param name="categoryList">the categories</param>
    /// <param name="subTypeList">the array to add to the types to</param>
    private static void recAddAllSubTypesToList(List<BaseObjectCategory> categoryList, VisibilitySubTypeList subTypeList)
    {
      foreach (BaseObjectCategory cat in categoryList)
      {
        foreach (TypeStringPair pair in cat.BaseObjectTypes)
        {
          // Sub-types are listed only for types that have an entry in the same category's sub-type
          // table.
          if (cat.BaseObjectSubTypes != null &&
              cat.BaseObjectSubTypes.ContainsKey(pair.Key))
          {
            subTypeList.Add(new VisibilitySubType(pair.Key, cat.BaseObjectSubTypes[pair.Key].Length));
          }
        }
        if (cat.Children != null)
        {
          recAddAllSubTypesToList(cat.Children, subTypeList);
        }
      }
    }


    /// <summary>
    /// Populates the nodes of a tree.
    /// </summary>
    /// <param name="categoryList">the current category list</param>
    /// <param name="nodes">the tree nodes to add nodes to</param>
    /// <param name="checkedTypes">the BaseObject type to check</param>
    /// <param name="checkedSubTypes">the BaseObject sub types to check</param>
    /// <param name="addVisibilitySubTypes">flag inidicating whether to add visibility sub type nodes</param>
    private static void recPopulateTree(List<BaseObjectCategory> categoryList, System.Windows.Forms.TreeNodeCollection nodes,
      TypeList checkedTypes, VisibilitySubTypeList checkedSubTypes, bool addVisibilitySubTypes)
    {
      foreach (BaseObjectCategory category in categoryList)
      {
        System.Windows.Forms.TreeNode categoryNode = new System.Windows.Forms.TreeNode(category.Name);
        categoryNode.Tag = category;

        // Add sub categories
        if (category.Children != null)
        {
          // Sub-category nodes are added ahead of the category's own type nodes, so they appear
          // first under it.
          recPopulateTree(category.Children, categoryNode.Nodes, checkedTypes, checkedSubTypes, addVisibilitySubTypes);
        }

        // Add BaseObject types
        foreach (TypeStringPair pair in category.BaseObjectTypes)
        {
          System.Windows.Forms.TreeNode typeNode = new System.Windows.Forms.TreeNode(pair.Value);
          typeNode.Tag = pair.Key;
          // checkedTypes must not be null, whereas checkedSubTypes may be null, which leaves every
          // sub-type unchecked.
          typeNode.Checked = checkedTypes.Contains(pair.Key);

          // Add BaseObject sub types
          if (addVisibilitySubTypes &&
              category.BaseObjectSubTypes != null &&
              category.BaseObjectSubTypes.ContainsKey(pair.Key))
          {
            string[] subTypes = category.BaseObjectSubTypes[pair.Key];
            for (int i = 0; i < subTypes.Length; i++)
            {
              System.Windows.Forms.TreeNode subTypeNode = new System.Windows.Forms.TreeNode(subTypes[i]);
              // The sub-type node's tag is its index in the registered name array, not its name.
              subTypeNode.Tag = i;
              subTypeNode.Checked = checkedSubTypes == null ? false : checkedSubTypes.GetSubTypeChecked(pair.Key, i);

              typeNode.Nodes.Add(subTypeNode);
            }
          }

          categoryNode.Nodes.Add(typeNode);
        }

        nodes.Add(categoryNode);
      }
    }


    /// <summary>
    /// Looks up a category by name.
    /// </summary>
    /// <param name="categoryList">the category list</param>
    /// <param name="name">the category name to search for</param>
    /// <param name="recursive">flag to recursively check subcategories</param>
    /// <returns>the category or null</returns>
    private static BaseObjectCategory recFindCategoryByName(List<BaseObjectCategory> categoryList, string name, bool recursive)
    {
      foreach (BaseObjectCategory category in categoryList)
      {
        // Names are compared exactly, so case matters. The first match in depth-first order is
        // returned.
        if (category.Name == name)
        {
          return category;
        }
        else if (category.Children != null)
        {
          // Without recursion only the list that was passed in is searched.
          if (recursive)
          {
            BaseObjectCategory inner = recFindCategoryByName(category.Children, name, recursive);
            if (inner != null)
              return inner;
          }
        }
      }
      return null;
    }


    /// <summary>
    /// Looks up a category for a given BaseObject type.
    /// </summary>
    /// <param name="categoryList">the category list</param>
    /// <param name="baseObjectType">the BaseObject type</param>
    /// <param name="recursive">flag to recursively check subcategories</param>
    /// <returns>the category or null</returns>
    private static BaseObjectCategory recFindCategoryByType(List<BaseObjectCategory> categoryList, Type baseObjectType, bool recursive)
    {
      foreach (BaseObjectCategory category in categoryList)
      {
        if (category.BaseObjectTypes.ContainsKey(baseObjectType))
        {
          return category;
        }
        else if (category.Children != null)
        {
          if (recursive)
          {
            BaseObjectCategory inner = recFindCategoryByType(category.Children, baseObjectType, recursive);
            if (inner != null)
              return inner;
          }
        }
      }
      return null;
    }


    /// <summary>
    /// Looks up a BaseObject type name for a given BaseObject type.
    /// </summary>
    /// <param name="categoryList">the category list</param>
    /// <param name="baseObjectType">the BaseObject type</param>
    /// <returns>the name or null</returns>
    private static string recFindBaseObjectTypeName(List<BaseObjectCategory> categoryList, Type baseObjectType)
    {
      foreach (BaseObjectCategory category in categoryList)
      {
        foreach (TypeStringPair pair in category.BaseObjectTypes)
        {
          // Types are compared by identity; a derived type does not match its base type's entry.
          if (pair.Key == baseObjectType)
            return pair.Value;
        }

        if (category.Children != null)
        {
          string name = recFindBaseObjectTypeName(category.Children, baseObjectType);
          if (name != null)
            return name;
        }
      }
      return null;
    }

    #endregion  // Private Functions
  }

  /// <summary>
  /// Class holding informaiton about a category of BaseObjects.
  /// </summary>
  public class BaseObjectCategory
  {
    #region Private Members

    /// <summary>
    /// The category name.
    /// </summary>
    private readonly string name;

    /// <summary>
    /// Parent category.
    /// </summary>
    private readonly BaseObjectCategory parent;

    /// <summary>
    /// List of sub-categories.
    /// </summary>
    private readonly List<BaseObjectCategory> children;

    /// <summary>
    /// Indicating whether the category should be visible or not
    /// (also some sub categories might be invisible while others are).
    /// </summary>
    private readonly bool visible;

    /// <summary>
    /// The BaseObject types which have been registered for this category.
    /// </summary>
    private readonly TypeStringDictionary baseObjectTypes;

    /// <summary>
    /// Supported BaseObject sub types that have been registered for this category.
    /// </summary>
    private readonly Dictionary<Type, string[]> baseObjectSubTypes;

    /// <summary>
    /// A BaseObject tag object.
    /// </summary>
    private object tag;

    #endregion  // Private Members


    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">the name</param>
    public BaseObjectCategory(string name)
      : this(null, name, true, false, false)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parent">the parent category</param>
    /// <param name="name">the name</param>
    public BaseObjectCategory(BaseObjectCategory parent, string name)
      : this(parent, name, true, false, false)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parent">the parent category</param>
    /// <param name="name">the category name</param>
    /// <param name="visible">if the category should be visible or not</param>
    /// <param name="mayHaveChildren">indicating whether this category may have child (sub) categories</param>
    /// <param name="mayHaveSubTypes">indicating whether this category supports BaseObject sub types</param>
    public BaseObjectCategory(BaseObjectCategory parent, string name,
                              bool visible, bool mayHaveChildren, bool mayHaveSubTypes)
    {
      this.name = name;
      this.parent = parent;
      // Children and sub-type tables exist only when the matching flag is set; otherwise they stay
      // null, and the shorter constructors set both flags to false.
      this.children = mayHaveChildren ? new List<BaseObjectCategory>() : null;
      this.visible = visible;
      this.baseObjectTypes = new TypeStringDictionary();
      this.baseObjectSubTypes = mayHaveSubTypes ? new Dictionary<Type,string[]>() : null;
    }

    #endregion  // Constructor


    #region Public Attributes

    /// <summary>
    /// The parent category or null if none.
    /// </summary>
    public BaseObjectCategory Parent
    {
      get { return parent; }
    }

    /// <summary>
    /// Indicating whether the category is visible or not.
    /// </summary>
    public bool Visible
    {
      get { return visible; }
    }

    /// <summary>
    /// The name of the category.
    /// </summary>
    public string Name
    {
      get { return name; }
    }

    /// <summary>
    /// The list of child categories.
    /// </summary>
    public List<BaseObjectCategory> Children
    {
      get { return children; }
    }

    /// <summary>
    /// The registered BaseObject types.
    /// </summary>
    public TypeStringDictionary BaseObjectTypes
    {
      get { return baseObjectTypes; }
    }

    /// <summary>
    /// Supported BaseObject sub types.
    /// </summary>
    public Dictionary<Type,string[]> BaseObjectSubTypes
    {
      get { return baseObjectSubTypes; }
    }

    /// <summary>
    /// A BaseObject tag object.
    /// </summary>
    public object Tag
    {
      get { return tag; }
      set { tag = value; }
    }

    #endregion  // Public Attributes


    #region Public Functions

    /// <summary>
    /// Converts the BaseObject category to a string.
    /// </summary>
    /// <returns>the string</returns>
    public override string ToString()
    {
      if (children != null)
      {
        return string.Format("{0} ({1} children, {2} types)", name, children.Count, baseObjectTypes.Count);
      }
      return string.Format("{0} (no children, {1} types)", name, baseObjectTypes.Count);
    }

    #endregion  // Public Functions
  }
}
