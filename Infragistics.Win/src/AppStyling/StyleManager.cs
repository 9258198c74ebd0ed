using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.AppStyling.Definitions;
using System.IO;
using System.Xml.Schema;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Manages style information.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// This class allows for the loading of a style library and for querying the information
	/// contained in the style library. Applications can use this information to create a new 
	/// styling user interface.
	/// </para>
	/// </remarks>
	/// <seealso cref="StyleSet"/>
	/// <seealso cref="StyleManager.StyleChanged"/>
	/// <seealso cref="StyleManager.FromName(string)"/>
	public class StyleManager
	{
		#region Private/Internal Members

		// Validation against the schema is disabled by default when loading since
		// the schema would become obsolete relatively quickly.
		//
		private const bool ValidateOnLoad = false;

		private static StyleUtilities.StyleHashtable<string, StyleSetLibrary> globalStyleSetLibraries;
		private static int globalStyleVersion = 1;
        private static readonly object GlobalStyleLock = new object();

		[System.ThreadStatic]
		private static int threadStyleVersion = 0;
		[System.ThreadStatic]
		private static StyleUtilities.StyleHashtable<string, StyleSetLibrary> threadStyleSetLibraries;

		private string styleName;
		private StyleUtilities.StyleHashtable<string, UIRole> roleTable;
		private readonly object InstanceStyleLock = new object();
		private int styleVersion;
		private StyleSetInfo styleSet;

		// Each component has its own component style level cache.
		//
		private StyleUtilities.StyleHashtable<string, ComponentStyleCache> componentStyleTable;
		private StyleUtilities.StyleHashtable<string, SharedObjectCache> sharedObjectTable;

		private bool isStylingDisabled;
		private StyleManager.StyleSetLibrary owningLibrary;

		// These tables are immutable; they are replaced as a whole when new
		// assemblies are processed.
		private static object roleHierarchy;

        private static readonly object EventLock = new object();
        private static readonly WeakReferenceMulticastDelegate<StyleChangedEventArgs> styleChangedDelegate = new WeakReferenceMulticastDelegate<StyleChangedEventArgs>(typeof(StyleChangedEventHandler));
        private static AssemblyStyleInfoLoadedEventHandler assemblyStyleInfoLoadedDelegate = null;

		private static object registeredComponentProps;
		private static int loadedAssemblyVersion;

		private static object supportedComponentProps;
		private static object supportedRoleProps;

		private static object registeredSharedObjProps;

        private static bool styleInfoUsed;

		// Assemblies that have been loaded but not yet processed for their style information.
		//
		private static int lastProcessedAssemblyVersion;
		private static List<Assembly> assemblyList = new List<Assembly>();
		private static readonly object AssemblyLoadSyncObject = new object();
		private static readonly bool hookedAssemblyLoad;

        // In partial trust the assemblies are reviewed when VerifyStyleInformationRegistered is called
        private static readonly Dictionary<Assembly, object> reviewedAssemblies;

		/// <summary>
		/// These GUID names are process-unique sentinels, so they can never match a style set or
		/// library name read from a file.
		/// </summary>
		private static readonly string DefaultStyleNameId = Guid.NewGuid().ToString();
		private static readonly string DisabledStyleNameId = Guid.NewGuid().ToString();
		private static readonly string DefaultLibraryId = Guid.NewGuid().ToString();

		#endregion //Private/Internal Members

        static StyleManager()
        {
            AssemblyStyleInfo[] assemblyStyleInfos = new AssemblyStyleInfo[0];

            // The tables are created from an empty array, so they exist before any lookup. The
            // lookups cast and use them without checking for null.
            roleHierarchy = StyleUtilities.CreateRoleHierarchy(assemblyStyleInfos);
            supportedComponentProps = StyleUtilities.CreateSupportedComponentProps(assemblyStyleInfos);
            supportedRoleProps = StyleUtilities.CreateSupportedRoleProps(assemblyStyleInfos);
            registeredComponentProps = StyleUtilities.CreateCustomPropertyTable(assemblyStyleInfos);
            registeredSharedObjProps = StyleUtilities.CreateSharedCustomPropertyTable(assemblyStyleInfos);

            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            foreach (Assembly loadedAssembly in loadedAssemblies)
                StyleManager.assemblyList.Add(loadedAssembly);

            // This makes loadedAssemblyVersion differ from lastProcessedAssemblyVersion, which is
            // still 0, so the assemblies queued above are processed on first use.
            loadedAssemblyVersion++;

            try
            {
                // Hook the AssemblyLoad event
                //
                new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.ControlAppDomain).Assert();
                HookAssemblyLoad();

                hookedAssemblyLoad = true;
            }
            // we'll check when calling VerifyStyleInformationRegistered
            catch (System.Security.SecurityException)
            {
                hookedAssemblyLoad = false;

                // Without the hook, the assemblies already queued count as reviewed.
                // VerifyStyleInformationRegistered then queues only assemblies it has not seen
                // before.
                reviewedAssemblies = new Dictionary<Assembly, object>(loadedAssemblies.Length);

                for (int i = 0; i < loadedAssemblies.Length; i++)
                    reviewedAssemblies.Add(loadedAssemblies[i], null);
            }
        }

        internal static event AssemblyStyleInfoLoadedEventHandler AssemblyStyleInfoLoaded
        {
            add
            {
                bool tookLock = false;
                object syncLock = null;

                try
                {
                    syncLock = EventLock;
                    Monitor.Enter(syncLock, ref tookLock);

                    if (assemblyStyleInfoLoadedDelegate == null)
                        assemblyStyleInfoLoadedDelegate = value; // first subscriber so set the delegate init
                    else
                        assemblyStyleInfoLoadedDelegate = (AssemblyStyleInfoLoadedEventHandler)Delegate.Combine(assemblyStyleInfoLoadedDelegate, value);
                }
                finally
                {
                    if (tookLock)
                        Monitor.Exit(syncLock);
                }
            }
            remove
            {
                bool tookLock = false;
                object syncLock = null;

                try
                {
                    syncLock = EventLock;
                    Monitor.Enter(syncLock, ref tookLock);

                    if(assemblyStyleInfoLoadedDelegate != null)
                        assemblyStyleInfoLoadedDelegate = (AssemblyStyleInfoLoadedEventHandler)Delegate.Remove(assemblyStyleInfoLoadedDelegate, value);
                }
                finally
                {
                    if (tookLock)
                        Monitor.Exit(syncLock);
                }
            }
        }

        private StyleManager(string styleName, StyleSetLibrary owningLibrary)
        {
            this.styleName = styleName;
            this.componentStyleTable = StyleUtilities.CreateHashtable<string, ComponentStyleCache>();
            this.sharedObjectTable = StyleUtilities.CreateHashtable<string, SharedObjectCache>();
            this.isStylingDisabled = styleName == StyleManager.DisabledStyleNameId;
        
            this.owningLibrary = owningLibrary;
        }

        /// <summary>
        /// Returns a <see cref="StyleManager"/> for the default StyleSetInfo for the default Library for the applications.
        /// </summary>
        public static StyleManager Default
        {
            get { return StyleManager.FromName(null); }
        }

        /// <summary>
        /// Gets/sets the name of the default style set of the default style library.
        /// </summary>
        public static string DefaultStyleSetName
        {
            get { return StyleManager.GetDefaultStyleSetName(null); }
            set { StyleManager.SetDefaultStyleSetName(null, value); }
        }

        /// <summary>
        /// Returns the name of the default style set of the specified style library.
        /// </summary>
        /// <param name="styleLibraryName">The name of the style library</param>
        /// <returns>The name of the default style set or null if none has been set.</returns>
        public static string GetDefaultStyleSetName(string styleLibraryName)
        {
            string returnValue = null;
            StyleSetLibrary library;

            lock (GlobalStyleLock)
            {
                styleLibraryName = NormalizeLibrary(styleLibraryName);

                if (globalStyleSetLibraries != null && globalStyleSetLibraries.TryGetValue(styleLibraryName, out library))
                {
                    returnValue = library.DefaultStyleSetName;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Sets the name of the default style set of the specified style library.
        /// </summary>
        /// <param name="styleLibraryName">The name of the style library</param>
        /// <param name="newDefaultStyleSetName">The name of the new default style set</param>
        public static void SetDefaultStyleSetName(string styleLibraryName, string newDefaultStyleSetName)
        {
            bool valueChanged = false;

            lock (GlobalStyleLock)
            {
                styleLibraryName = NormalizeLibrary(styleLibraryName);
                StyleSetLibrary library = StyleManager.GetGlobalLibrary(styleLibraryName);

                // AreEqual prevents an unchanged name from bumping the versions and raising an
                // event.
                if (!StyleUtilities.AreEqual(newDefaultStyleSetName, library.DefaultStyleSetName))
                {
                    library.DefaultStyleSetName = newDefaultStyleSetName;

                    StyleManager.globalStyleVersion++;

                    library.Version++;
                    valueChanged = true;
                }
            }

            if (valueChanged)
                StyleManager.OnStyleChanged(styleLibraryName);
        }

		internal static bool HasApplicationStyleChanged
		{
			get
			{
				// ThreadStatic fields start at 0 on every new thread, while the global version
				// starts at 1. A new thread therefore always syncs on its first access.
				return StyleManager.globalStyleVersion != StyleManager.threadStyleVersion;
			}
		}

		internal bool IsEmpty
		{
			get { return this.StyleSetInfo.IsEmpty; }
		}

		internal static int LoadedAssemblyVersion
		{
			get { return StyleManager.loadedAssemblyVersion; }
		}

		#region Office 2007 Stuff
		private static Office2007ColorScheme office2007ColorScheme = Office2007ColorScheme.Default;

		/// <summary>
		/// Gets/sets the office 2007 appearance color scheme used by the application.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b>this property is not respected if the <see cref="StyleManager.Load(System.IO.Stream)"/> is
		/// used to load a style library from a stream containing a style library that utilizes the office2007ColorScheme and
		/// office2007BlendColor properties.</para>
		/// </remarks>
		/// <seealso cref="StyleManager.Office2007CustomBlendColor"/>
		/// <seealso cref="Office2007ColorScheme"/>
		/// <seealso cref="Office2007ColorTable.ColorSchemeChanged"/>
		public static Office2007ColorScheme Office2007ColorScheme
		{
			get { return StyleManager.office2007ColorScheme; }
			set
			{
				if (value != StyleManager.office2007ColorScheme)
				{
					StyleManager.office2007ColorScheme = value;
					// The tables are refreshed and notified at once. LoadHelper instead notifies
					// after the lock has been released.
					Office2007ColorTable.UpdateResolvedValues(true, true);
				}
			}
		}

		private static Color office2007CustomBlendColor = Color.Empty;

		/// <summary>
		/// Gets/sets the office 2007 base color used when a custom color scheme is used.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b>this property is not respected if the <see cref="StyleManager.Load(System.IO.Stream)"/> is
		/// used to load a style library from a stream containing a style library that utilizes the office2007ColorScheme and
		/// office2007BlendColor properties.</para>
		/// </remarks>
		/// <seealso cref="StyleManager.Office2007ColorScheme"/>
		/// <seealso cref="Office2007ColorTable.ColorSchemeChanged"/>
		public static Color Office2007CustomBlendColor
		{
			get { return StyleManager.office2007CustomBlendColor; }
			set
			{
				if (value != StyleManager.office2007CustomBlendColor)
				{
					StyleManager.office2007CustomBlendColor = value;
					Office2007ColorTable.UpdateResolvedValues(true, true);
				}
			}
		}
		#endregion //Office 2007 Stuff

		private static Office2010ColorScheme office2010ColorScheme = Office2010ColorScheme.Default;

		/// <summary>
		/// Gets/sets the office 2010 color scheme used by the application.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b>this property is not respected if the <see cref="StyleManager.Load(System.IO.Stream)"/> is
		/// used to load a style library from a stream containing a style library that utilizes the office2010ColorScheme and
		/// office2010BlendColor properties.</para>
		/// </remarks>
		/// <seealso cref="StyleManager.Office2010CustomBlendColor"/>
		/// <seealso cref="Office2010ColorScheme"/>
		/// <seealso cref="Office2010ColorTable.ColorSchemeChanged"/>
		public static Office2010ColorScheme Office2010ColorScheme
		{
			get { return StyleManager.office2010ColorScheme; }
			set
			{
				if (value != StyleManager.office2010ColorScheme)
				{
					StyleManager.office2010ColorScheme = value;
					Office2010ColorTable.UpdateResolvedValues(true, true);
				}
			}
		}

		private static Color office2010CustomBlendColor = Color.Empty;

		/// <summary>
		/// Gets/sets the office 2010 base color used when a custom color scheme is used.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b>this property is not respected if the <see cref="StyleManager.Load(System.IO.Stream)"/> is
		/// used to load a style library from a stream containing a style library that utilizes the office2010ColorScheme and
		/// office2010BlendColor properties.</para>
		/// </remarks>
		/// <seealso cref="StyleManager.Office2010ColorScheme"/>
		/// <seealso cref="Office2010ColorTable.ColorSchemeChanged"/>
		public static Color Office2010CustomBlendColor
		{
			get { return StyleManager.office2010CustomBlendColor; }
			set
			{
				if (value != StyleManager.office2010CustomBlendColor)
				{
					StyleManager.office2010CustomBlendColor = value;
					Office2010ColorTable.UpdateResolvedValues(true, true);
				}
			}
		}

		// Delay instantiate the role table
		private StyleUtilities.StyleHashtable<string, UIRole> RoleTable
		{
			get
			{
				if (this.roleTable == null)
				{
					// Block threads from contending with each other
					//
					bool tookLock = false;
					object syncLock = null;

					try
					{
						syncLock = this.InstanceStyleLock;
						Monitor.Enter(syncLock, ref tookLock);

						if (this.roleTable == null)
							this.roleTable = StyleUtilities.CreateHashtable<string, UIRole>(20);
					}
					finally
					{
						if (tookLock)
							Monitor.Exit(syncLock);
					}
				}

				return this.roleTable;
			}
		}

		// The thread's copies of the style set libraries so we don't have to
		// reaccess the application's libraries each time.
		//
		private static StyleUtilities.StyleHashtable<string, StyleSetLibrary> ThreadStyleSetLibraries
		{
			get
			{
				if (threadStyleSetLibraries == null)
					threadStyleSetLibraries = StyleUtilities.CreateHashtable<string, StyleSetLibrary>(3);

				return threadStyleSetLibraries;
			}
		}

		private StyleSetInfo StyleSetInfo
		{
			get 
			{ 
				// The style set has to be re-validated during the course of using
				// the style manager properties.
				//
				this.VerifyStyleSetInfo(); 
				return this.styleSet; 
			}
		}

		internal int StyleVersion
		{
			get
			{
				// This value is used only as a change token. Since two different pairs can give
				// the same sum, it is compared for inequality and never split back into its parts.
				return this.styleVersion + StyleManager.globalStyleVersion;
			}
		}

		/// <summary>
		/// Returns the current version used to track changes to the style information.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b>every time the style library is loaded the version number is changed. However,
		/// this version is unique to each <see cref="StyleManager"/>.</para>
		/// </remarks>
		public int Version
		{
			get { return this.StyleVersion; }
		}

		internal static StyleLibraryInfo CloneGlobalStyleLibraryInfo(string styleLibraryName)
		{
            StyleLibraryInfo returnValue;

            lock (GlobalStyleLock)
            {
                if (string.IsNullOrEmpty(styleLibraryName))
                    styleLibraryName = StyleManager.DefaultLibraryId;

                returnValue = null;
                StyleSetLibrary library;

                if (globalStyleSetLibraries != null
                    && globalStyleSetLibraries.TryGetValue(styleLibraryName, out library) 
                    && library.LibraryInfo != null)
                {
                    // A clone is returned so that the caller cannot change the instance shared by
                    // every thread.
                    returnValue = library.LibraryInfo.Clone();

                    if (returnValue.HasStyleSet(library.DefaultStyleSetName))
                        returnValue.DefaultStyleSet = library.DefaultStyleSetName;
                    else if (library.DefaultStyleSetName != null && library.DefaultStyleSetName.Length > 0)
                        returnValue.DefaultStyleSet = null;
                }

                if (returnValue == null)
                    returnValue = new StyleLibraryInfo();
            }

            return returnValue;
		}

		// The component styles won't change until the style information changes so
		// the resolved component style is cached for each component role name.
		//
		internal ComponentStyleInfo CreateComponentStyleInfo(ComponentRole componentRole)
		{
			ComponentStyleCache cache = this.GetComponentStyleCache(componentRole.Name);

			return cache.MergedInfo;
		}

        private ComponentStyleCache CreateComponentStyleCache(string componentName)
        {
            StyleSetInfo styleSet = this.StyleSetInfo;

            ComponentStyleInfo mergedInfo;

            if (null != styleSet)
            {
                mergedInfo = new ComponentStyleInfo();

                if (Infragistics.Win.AppStyling.StyleSetInfo.Empty != styleSet)
                {
                    while (null != styleSet)
                    {
                        ComponentStyleInfo styleInfo = styleSet.GetComponentStyle(componentName);

                        ((CustomPropertyInfo)mergedInfo).Merge(styleInfo);
                        mergedInfo.Merge(styleSet);

                        styleSet = styleSet.GetBasedOnStyleSet();
                    }
                }
                else
                {
                    mergedInfo.ResolutionOrder = ResolutionOrder.ControlOnly;
                }
            }
            else
            {
                mergedInfo = ComponentStyleInfo.Empty;
            }

            ComponentStyleCache cache = new ComponentStyleCache(componentName, mergedInfo);
            this.componentStyleTable[componentName] = cache;

            return cache;
        }

        private SharedObjectCache CreateSharedObjectCache(string sharedObjectName)
        {
            StyleSetInfo styleSet = this.StyleSetInfo;

            SharedObjectStyleInfo mergedInfo;

            // An empty style set gives SharedObjectStyleInfo.Empty, so every property lookup
            // through it returns null.
            if (null != styleSet && !this.StyleSetInfo.IsEmpty)
            {
                mergedInfo = new SharedObjectStyleInfo();

                while (null != styleSet)
                {
                    SharedObjectStyleInfo styleInfo = styleSet.GetSharedObject(sharedObjectName);

                    mergedInfo.Merge(styleInfo);

                    styleSet = styleSet.GetBasedOnStyleSet();
                }
            }
            else
            {
                mergedInfo = SharedObjectStyleInfo.Empty;
            }

            SharedObjectCache cache = new SharedObjectCache(sharedObjectName, mergedInfo);
            this.sharedObjectTable[sharedObjectName] = cache;

            return cache;
        }

		private static Dictionary<string, Type> CreateEnumReplacementTable()
		{
			Dictionary<string, Type> enumTypeTable = new Dictionary<string, Type>();

			enumTypeTable["gradientAlignmentEnum"] = typeof(GradientAlignment);
			enumTypeTable["gradientStyleEnum"] = typeof(GradientStyle);
			enumTypeTable["backHatchStyleEnum"] = typeof(BackHatchStyle);
			enumTypeTable["imageBackgroundOriginEnum"] = typeof(ImageBackgroundOrigin);
			enumTypeTable["imageBackgroundStyleEnum"] = typeof(ImageBackgroundStyle);
			enumTypeTable["textTrimmingEnum"] = typeof(TextTrimming);
			enumTypeTable["alphaEnum"] = typeof(Alpha);
			enumTypeTable["defaultablBoolEnum"] = typeof(DefaultableBoolean);
			enumTypeTable["vAlignEnum"] = typeof(VAlign);
			enumTypeTable["hAlignEnum"] = typeof(HAlign);

			enumTypeTable["roleStateEnum"] = typeof(RoleState);
			enumTypeTable["viewStyleEnum"] = typeof(ViewStyle);
			enumTypeTable["resolutionOrderEnum"] = typeof(ResolutionOrder);

			enumTypeTable["borderStyleEnum"] = typeof(UIElementBorderStyle);

			enumTypeTable["buttonStyleEnum"] = typeof(UIElementButtonStyle);

			// Cursors is a class and not an enum so the list of cursors is obtained
			// from its public static properties when the schema is built.
			// 
			enumTypeTable["cursorEnum"] = typeof(Cursors);

			enumTypeTable["headerStyleEnum"] = typeof(HeaderStyle);

			enumTypeTable["office2007ColorSchemeEnum"] = typeof(Office2007ColorScheme);

			enumTypeTable["office2010ColorSchemeEnum"] = typeof(Office2010ColorScheme);

			return enumTypeTable;
		}

		/// <summary>
		/// Creates a resolved <see cref="StyleInfo"/> instance taking into account
		/// the <see cref="StyleSetInfo.BasedOn"/> as well as the role hierarchy.
		/// </summary>
		/// <param name="role">Name of type that represents the role</param>
		/// <returns>A merged <see cref="StyleInfo"/> for the type</returns>
		internal StyleInfo CreateStyleInfo(UIRole role)
		{
			// A null or empty role always resolves to StyleInfo.Empty without touching the style
			// set.
			if (null != role && !role.IsEmpty)
			{
				StyleSetInfo styleSet = this.StyleSetInfo;

				if (null != styleSet)
				{
					StyleSetInfo initialSet = styleSet;

					RoleState mergedStates = 0;
					StyleProperty mergedProps = 0;

					// We need to know if appearance information has been specified for the
					// specific role itself as opposed to one of its ancestors.
					//
					bool hasRoleSpecificFillingInfo = false;

					// loop through the style set hierarchy
					while (null != styleSet)
					{
						// Starting at the end of our role hierarchy, walk up and look for role info 
						// in the style set.
						//
						string currentRoleName = role.Name;
						// This is true only for the role's own entry. After the first lookup it is
						// set to false, so states found on ancestors do not count as role-specific
						// appearance.
						bool isActualRoleInfo = true;

						while (currentRoleName != null)
						{
							StyleInfo roleStyle = styleSet.GetStyle(currentRoleName);

							// if it's empty then skip it
							if (null != roleStyle && !roleStyle.IsEmpty)
							{
								// A role is marked as having its own appearance only when its own
								// entry in some set has state flags. Property flags alone do not
								// mark it.
								if (isActualRoleInfo && roleStyle.StateFlags != 0)
									hasRoleSpecificFillingInfo = true;

								mergedStates = mergedStates | roleStyle.StateFlags;
								mergedProps = mergedProps | roleStyle.PropertyFlags;
							}

							isActualRoleInfo = false;
							currentRoleName = StyleManager.GetParentRole(currentRoleName);
						}

						// use the BasedOn chain to get info from all style sets
						styleSet = styleSet.GetBasedOnStyleSet();
					}

					// This is written on every resolve, so a later resolve against different style
					// information can clear it again.
					role.HasRoleSpecificAppearance = hasRoleSpecificFillingInfo;

					// merge the style info
					return CreateMergedStyleInfo(role.Name, initialSet, mergedStates, mergedProps, StyleMergeCategories.All);
				}
			}

			return StyleInfo.Empty;
		}

		internal static StyleInfo CreateStyleInfo(string roleName, StyleSetInfo styleSet, RoleState state, StyleMergeCategories categories)
		{
			return CreateMergedStyleInfo(roleName, styleSet, state, 0, categories);
		}

		private static StyleInfo CreateMergedStyleInfo(string initialRoleName, StyleSetInfo styleSet, RoleState mergedStates, StyleProperty mergedProperties, StyleMergeCategories categories)
		{
			int stateCount = StyleUtilities.GetBitCount(mergedStates);
			int propertyCount = StyleUtilities.GetBitCount(mergedProperties);

			AppearancePropFlags[] stateFlags = new AppearancePropFlags[stateCount];
			object[][] stateValues = new object[stateCount][];
			object[] propertyValues = new object[propertyCount];

			string roleName = initialRoleName;

			// Cache any globally used info so we're not making collection 
			// level calls into the library
			//
			StyleLibraryInfo library = styleSet.Owner;
			StyleSetInfo initialSet = styleSet;

			bool resolveResources = 0 != (categories & StyleMergeCategories.Resources);
			bool resolveDescendants = 0 != (categories & StyleMergeCategories.Descendants);
			bool resolveBasedOn = 0 != (categories & StyleMergeCategories.BasedOnStyleSets);

			// The appearance flags of each state need to take into account any resources
			// they use, so the hierarchy is walked twice - once to gather the appearance
			// flags which are needed to size the value arrays and once to gather the
			// actual values.
			//
			while (null != styleSet)
			{
				// The inner loop climbs from the role to its ancestors. GetParentRole returns null
				// at the top of the hierarchy, which ends the climb.
				while (null != roleName)
				{
					StyleInfo roleStyle = styleSet.GetStyle(roleName);

					// get the state flags 
					if (null != roleStyle && !roleStyle.IsEmpty)
					{
						// for each state...
						long stateFlag = 1;
						// Only states present both in this role's style and in the requested mask
						// are handled. Any other state has no slot in stateFlags.
						long remainingStates = (long)roleStyle.StateFlags & (long)mergedStates;

						while (0 != remainingStates)
						{
							// if the flag is set in the state flags...
							if (0 != (remainingStates & stateFlag))
							{
								// remove it from the state flags
								remainingStates ^= stateFlag;

								// get the index for the resulting flag
								int flagIndex = StyleUtilities.IndexOfBit(stateFlag, (long)mergedStates);

								// and add each of the properties set by the 
								// state and any properties set by resources 
								// to the final combined flags
								StateInfo state = roleStyle.States[StyleUtilities.IndexOfBit(stateFlag, (long)roleStyle.StateFlags)];

								// The flags are ORed together across every set and ancestor. The
								// value array built from them must therefore be large enough for
								// every property that any level contributes.
								stateFlags[flagIndex] |= state.AppearanceFlags;

								if (state.HasResources && resolveResources)
								{
									// Resources referenced by a state add their appearance flags
									// too. A value the resource supplies then has a slot in the
									// second walk.
									for (int r = 0, count = state.Resources.Count; r < count; r++)
									{
										ResourceInfo resource = library.GetResource(state.Resources[r]);

										// GetResource may return null for a name that is not in
										// the library. Such a resource is skipped, and no slot is
										// reserved for it.
										if (null != resource)
											stateFlags[flagIndex] |= resource.AppearanceFlags;
									}
								}
							}

							// stateFlag moves one bit to the left on every pass. The loop stops
							// once all matched bits are cleared, so it never walks past the
							// highest matched bit.
							stateFlag <<= 1;
						}
					}

					// if we don't want descendants, just quit
					if (resolveDescendants == false)
						break;

					// walk up the role hierarchy
					roleName = StyleManager.GetParentRole(roleName);
				}

				// The role name is reset before the next based-on set, so that each set is
				// searched again from the requested role.
				roleName = initialRoleName;

				// we don't want any other based-on styles, just quit
				if (false == resolveBasedOn)
					break;

				// move to the next set
				styleSet = styleSet.GetBasedOnStyleSet();
			}

			// now init each of the state value arrays based on the flags
			for (int i = 0; i < stateCount; i++)
			{
				// Each value array is sized by the bit count of its combined flags. For example,
				// flags with five bits set give a five-element array.
				stateValues[i] = new object[StyleUtilities.GetBitCount(stateFlags[i])];
			}

			// now loop back over the hierarchy to get the actual values
			//
			styleSet = initialSet;

			while (null != styleSet)
			{
				while (null != roleName)
				{
					StyleInfo roleStyle = styleSet.GetStyle(roleName);

					if (null != roleStyle && !roleStyle.IsEmpty)
					{
						// first merge the main properties
						if (mergedProperties != 0)
							StyleUtilities.MergeArrays(roleStyle.PropertyValues, (int)roleStyle.PropertyFlags, propertyValues, (int)mergedProperties);

						// for each state...
						long stateFlag = 1;
						long remainingStates = (long)roleStyle.StateFlags & (long)mergedStates;

						while (0 != remainingStates)
						{
							// if the flag is set in the state flags...
							if (0 != (remainingStates & stateFlag))
							{
								// remove it from the state flags
								remainingStates ^= stateFlag;

								// get the index for the resulting flag
								int flagIndex = StyleUtilities.IndexOfBit(stateFlag, (long)mergedStates);

								// get info for the state so we can 
								// merge it into our state info
								StateInfo state = roleStyle.States[StyleUtilities.IndexOfBit(stateFlag, (long)roleStyle.StateFlags)];

								// then merge the props for the category into the combined 
								// properties - the indexes should match
								StyleUtilities.MergeArrays(state.AppearanceValues, (long)state.AppearanceFlags, stateValues[flagIndex], (long)stateFlags[flagIndex]);

								if (state.HasResources && resolveResources)
								{
									for (int r = 0, count = state.Resources.Count; r < count; r++)
									{
										ResourceInfo resource = library.GetResource(state.Resources[r]);

										if (null != resource)
											StyleUtilities.MergeArrays(resource.AppearanceValues, (long)resource.AppearanceFlags, stateValues[flagIndex], (long)stateFlags[flagIndex]);
									}
								}
							}

							stateFlag <<= 1;
						}
					}

					// if we don't want descendants, just quit
					if (resolveDescendants == false)
						break;

					// walk up the role hierarchy
					roleName = StyleManager.GetParentRole(roleName);
				}

				roleName = initialRoleName;

				// we don't want any other based-on styles, just quit
				if (false == resolveBasedOn)
					break;

				// move to the next set
				styleSet = styleSet.GetBasedOnStyleSet();
			}

			// One StateInfo is created per bit of mergedStates, in slot order.
			StateInfo[] states = new StateInfo[stateCount];

			for (int i = 0; i < stateCount; i++)
			{
				states[i] = new StateInfo(stateFlags[i], stateValues[i]);
			}

			return new StyleInfo(mergedStates, states, mergedProperties, propertyValues);
		}

		/// <summary>
		/// Disables use of the <see cref="StyleManager.DefaultStyleSetName"/>
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> If <see cref="EnableDesignerDefaultStyleSetName()"/> has been called
		/// but <see cref="DisableDesignerDefaultStyleSetName()"/> has not been called, the 
		/// <see cref="StyleManager.DefaultStyleSetName"/> will be ignored.</para>
		/// </remarks>
		/// <seealso cref="EnableDesignerDefaultStyleSetName()"/>
		/// <seealso cref="StyleManager.DefaultStyleSetName"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public static void DisableDesignerDefaultStyleSetName()
        {
            StyleManager.DisableDesignerDefaultStyleSetName(null);
        }

		/// <summary>
		/// Disables use of the <see cref="StyleManager.DefaultStyleSetName"/> for the specified library
		/// </summary>
		/// <param name="styleLibraryName">The name of the style library</param>
		/// <remarks>
		/// <para class="note"><b>Note: </b> If <see cref="EnableDesignerDefaultStyleSetName()"/> has been called
		/// but <see cref="DisableDesignerDefaultStyleSetName()"/> has not been called, the 
		/// <see cref="StyleManager.DefaultStyleSetName"/> will be ignored.</para>
		/// </remarks>
		/// <seealso cref="EnableDesignerDefaultStyleSetName()"/>
		/// <seealso cref="StyleManager.DefaultStyleSetName"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void DisableDesignerDefaultStyleSetName(string styleLibraryName)
        {
            bool valueChanged = false;

            lock (GlobalStyleLock)
            {
                StyleSetLibrary library = StyleManager.GetGlobalLibrary(styleLibraryName);

                library.UseDesignerDefaultStyleCount--;
                library.Version++;

                // Only reaching exactly zero counts as a change. A count that goes below zero is
                // treated as no change.
                valueChanged = library.UseDesignerDefaultStyleCount == 0;

                if (valueChanged)
                    StyleManager.globalStyleVersion++;
            }

            if (valueChanged)
                StyleManager.OnStyleChanged(styleLibraryName);
        }

		/// <summary>
		/// Enables use of the <see cref="StyleManager.DefaultStyleSetName"/>
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b> If <see cref="EnableDesignerDefaultStyleSetName()"/> has been called
		/// but <see cref="DisableDesignerDefaultStyleSetName()"/> has not been called, the 
		/// <see cref="StyleManager.DefaultStyleSetName"/> will be ignored.</para>
		/// </remarks>
		/// <seealso cref="DisableDesignerDefaultStyleSetName()"/>
		/// <seealso cref="StyleManager.DefaultStyleSetName"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
        public static void EnableDesignerDefaultStyleSetName()
        {
            StyleManager.EnableDesignerDefaultStyleSetName(null);
        }

		/// <summary>
		/// Enables use of the <see cref="StyleManager.DefaultStyleSetName"/> for the specified library
		/// </summary>
		/// <param name="styleLibraryName">The name of the style library</param>
		/// <remarks>
		/// <para class="note"><b>Note: </b> If <see cref="EnableDesignerDefaultStyleSetName()"/> has been called
		/// but <see cref="DisableDesignerDefaultStyleSetName()"/> has not been called, the 
		/// <see cref="StyleManager.DefaultStyleSetName"/> will be ignored.</para>
		/// </remarks>
		/// <seealso cref="DisableDesignerDefaultStyleSetName()"/>
		/// <seealso cref="StyleManager.DefaultStyleSetName"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void EnableDesignerDefaultStyleSetName(string styleLibraryName)
        {
            bool valueChanged;

            lock (GlobalStyleLock)
            {
                StyleSetLibrary library = StyleManager.GetGlobalLibrary(styleLibraryName);

                // We should only update the global version count when we go from
                // not using the designer default style to using it.
                //
                valueChanged = library.UseDesignerDefaultStyleCount == 0;
                if (valueChanged)
                    StyleManager.globalStyleVersion++;

                library.UseDesignerDefaultStyleCount++;
                library.Version++;
            }

            if (valueChanged)
                StyleManager.OnStyleChanged(styleLibraryName);
        }

        /// <summary>
        /// Returns a <see cref="StyleManager"/> for the <see cref="StyleSetInfo"/> with the specified name.
        /// </summary>
        /// <param name="styleName">The name of the style</param>
        /// <returns>A <see cref="StyleManager"/> for the specified style set.</returns>
        public static StyleManager FromName(string styleName)
        {
            return StyleManager.FromName(styleName, null);
        }

		/// <summary>
		/// Returns a <see cref="StyleManager"/> for the <see cref="StyleSetInfo"/> with the specified name within the specified library.
		/// </summary>
		/// <param name="styleName">The name of the style</param>
		/// <param name="styleLibraryName">The name of the style library</param>
		/// <returns>A <see cref="StyleManager"/> for the specified style set.</returns>
		public static StyleManager FromName(string styleName, string styleLibraryName)
		{
			// A null or empty style name maps to the default-name sentinel, which always falls
			// back to the library default.
			if ( styleName == null || styleName.Length == 0 )
				styleName = DefaultStyleNameId;

			StyleSetLibrary library = GetLibrary(styleLibraryName);
			return library.GetStyleManager(styleName);
		}

        /// <summary>
        /// Returns a <see cref="StyleManager"/> for the component per its style set name.
        /// </summary>
        /// <param name="component">The component whose <see cref="StyleManager"/> is desired</param>
        public static StyleManager FromComponentRole(ComponentRole component)
        {
            string styleName = null;

            if(component != null)
            {
                if(component.Enabled)
                {
					// The sync has to run before the resolved name is read, so that a library
					// loaded on another thread is visible here.
					StyleManager.SyncThreadStyleInfo();

					styleName = StyleManager.GetResolvedStyleSetName(component, false);
                }
                else
                    styleName = StyleManager.DisabledStyleNameId;
            }

            return StyleManager.FromName(styleName, component == null ? null : component.StyleLibraryName);
        }

		#region GetComponentProperty

		/// <summary>
		/// Retrieves a value for a component property.
		/// </summary>
		/// <param name="componentRoleName">Name of the component role.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Value of the property or null if the property is not a cached or if not set.</returns>
		/// <seealso cref="AppStyleProperty"/>
		public object GetComponentPropertyValue(string componentRoleName, string propertyName)
		{
			ComponentStyleCache cache = this.GetComponentStyleCache(componentRoleName);

			return cache.GetProperty(propertyName);
		}
		#endregion

		#region GetLibrary

        private static StyleSetLibrary GetGlobalLibrary(string styleSetLibrary)
        {
            styleSetLibrary = NormalizeLibrary(styleSetLibrary);

            if (null == globalStyleSetLibraries)
                globalStyleSetLibraries = StyleUtilities.CreateHashtable<string, StyleSetLibrary>(2);

            StyleSetLibrary library;

            if (!globalStyleSetLibraries.TryGetValue(styleSetLibrary, out library))
            {
                library = new StyleSetLibrary(styleSetLibrary);
                globalStyleSetLibraries.Add(styleSetLibrary, library);
            }

            return library;
        }

		internal static StyleSetLibrary GetLibrary(string styleLibraryName)
		{
			// Make sure the thread's libraries are in sync with the application's
			// before accessing them.
			//
			StyleManager.SyncThreadStyleInfo();

            styleLibraryName = NormalizeLibrary(styleLibraryName);

            StyleSetLibrary library;

			// ThreadStyleSetLibraries is ThreadStatic, so no lock is needed here.
			if (!StyleManager.ThreadStyleSetLibraries.TryGetValue(styleLibraryName, out library))
            {
                library = new StyleSetLibrary(styleLibraryName);
				StyleManager.ThreadStyleSetLibraries.Add(styleLibraryName, library);
            }

            return library;
		}

		/// <summary>
		/// Retrieves the value of a property for a shared object.
		/// </summary>
		/// <param name="componentRole"><see cref="ComponentRole"/> for the object.</param>
		/// <param name="sharedObjectName">Name of the shared object.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Value of the property or null if property is either not cached or set.</returns>
		/// <remarks>
		/// <para class="body">Several objects are shared between component instances within a component. Examples of such objects
		/// are the Rows (RowsCollection), Columns(ColumnsCollection), ColTheme, Band, etc…  The properties of these objects are 
		/// optimized to reduce the overall number of lookups required to resolve a property.</para>
		/// <para class="body">Properties for shared objects resolve by walking the <see cref="StyleSetInfo"/> hierarchy
		/// and use the caching for performance optimization.</para>
		/// </remarks>
		public object GetSharedObjectPropertyValue(ComponentRole componentRole, string sharedObjectName, string propertyName)
		{
			if ( null == componentRole )
				throw new ArgumentNullException( "componentRole" );

			SharedObjectCache cache = this.GetSharedObjectCache( sharedObjectName );

			return cache.GetProperty(propertyName);
		}

        private ComponentStyleCache GetComponentStyleCache(string componentName)
        {
			// Use the version so its in sync with the current style set
			this.VerifyStyleSetInfo();

			// Two threads can miss the first check at the same time. The check under the lock
			// ensures the cache is built only once.
			if (!this.componentStyleTable.ContainsKey(componentName))
			{
				// Make sure all threads are synchronized when creating the cache
				//
				bool tookLock = false;
				object syncLock = null;

				try
				{
					syncLock = this.InstanceStyleLock;
					Monitor.Enter(syncLock, ref tookLock);

					if (!this.componentStyleTable.ContainsKey(componentName))
						this.CreateComponentStyleCache(componentName);
				}
				finally
				{
					if (tookLock)
						Monitor.Exit(syncLock);
				}
			}

            return componentStyleTable[componentName];
        }

        private static StyleSetInfo GetDefaultStyleSetInfo(string styleLibraryName)
        {
            StyleSetInfo returnValue = null;

            styleLibraryName = NormalizeLibrary(styleLibraryName);

            StyleSetLibrary library;

            // Only this thread's copy is consulted, and there is no sync here.
            if(threadStyleSetLibraries != null && threadStyleSetLibraries.TryGetValue(styleLibraryName, out library))
            {
                returnValue = StyleManager.GetDefaultStyleSetInfo(library);
            }
            return returnValue;
        }

        private static StyleSetInfo GetDefaultStyleSetInfo(StyleSetLibrary styleLibraryName)
        {
            StyleSetInfo returnValue = null;
            if (styleLibraryName != null && styleLibraryName.LibraryInfo != null)
            {
                if (returnValue == null && styleLibraryName.UseDesignerDefaultStyleSetName 
                    && styleLibraryName.DesignerDefaultStyleSetName != null
                    && styleLibraryName.LibraryInfo.HasStyleSet(styleLibraryName.DesignerDefaultStyleSetName))
                {
                    returnValue = styleLibraryName.LibraryInfo.GetStyleSet(styleLibraryName.DesignerDefaultStyleSetName);
                }

                if (returnValue == null && styleLibraryName.LibraryInfo.HasStyleSet(styleLibraryName.DefaultStyleSetName))
                    returnValue = styleLibraryName.LibraryInfo.GetStyleSet(styleLibraryName.DefaultStyleSetName);

                if (returnValue == null && styleLibraryName.LibraryInfo.StyleSetCount > 0)
                    returnValue = styleLibraryName.LibraryInfo.GetStyleSet(0);
            }
            return returnValue;
        }

        private SharedObjectCache GetSharedObjectCache(string sharedObjectName)
        {
			// Use the version so its in sync with the current style set
			this.VerifyStyleSetInfo();

			// A null name never builds a cache. It falls through to the indexer below.
			if (null != sharedObjectName && 
				!this.sharedObjectTable.ContainsKey( sharedObjectName) )
			{
				// Make sure all threads are synchronized when creating the cache
				//
				bool tookLock = false;
				object syncLock = null;

				try
				{
					syncLock = this.InstanceStyleLock;
					Monitor.Enter(syncLock, ref tookLock);

					if (!this.sharedObjectTable.ContainsKey(sharedObjectName))
						this.CreateSharedObjectCache(sharedObjectName);
				}
				finally
				{
					if (tookLock)
						Monitor.Exit(syncLock);
				}
			}

            return this.sharedObjectTable[sharedObjectName];
        }
		#endregion

		#region GetComponentProps

		// Assemblies could be loaded from outside of the scope of a style manager
		// so the loaded assemblies are processed before the tables are used.
		//
		internal static AppStyleProperty[] GetComponentProperties(string componentRoleName)
		{
			StyleManager.ProcessLoadedAssemblies();

			AppStyleProperty[] props;

			// The cast relies on the table's generic type set in the static constructor and kept
			// by each clone in ProcessLoadedAssembliesImpl.
			StyleUtilities.StyleHashtable<string, AppStyleProperty[]> table = StyleManager.registeredComponentProps as StyleUtilities.StyleHashtable<string, AppStyleProperty[]>;
			table.TryGetValue(componentRoleName, out props);

			return props;
		}

		private static string GetParentRole(string role)
        {
			StyleManager.ProcessLoadedAssemblies();

			string roleName;

			// The tables are immutable so no locking is necessary.
			//
			((StyleUtilities.StyleHashtable<string, string>)roleHierarchy).TryGetValue(role, out roleName);

			return roleName;
		}
		#endregion

		#region GetRole

		/// <summary>
		/// Retrieves a role representing a specified <see cref="ComponentRole"/>.
		/// </summary>
		/// <param name="componentRole">Component whose role is being retrieved.</param>
		/// <param name="roleName">Role within the component being retrieved.  The component role name may be passed to represent
		/// the <see cref="UIRole"/> for the component itself.</param>
		/// <returns>A <see cref="UIRole"/> representing is the component role specified.</returns>
		public UIRole GetRole(ComponentRole componentRole, string roleName)
        {
            if ( null == componentRole )
                throw new ArgumentNullException( "componentRole" );

            if ( null == roleName )
                throw new ArgumentNullException( "roleName" );

            // Until any style information has been used, an empty style set maps every role name
            // to the single empty-name role. Once styleInfoUsed is set, only a disabled manager
            // does so.
            if (!StyleManager.styleInfoUsed)
            {
                StyleSetInfo styleSet = this.StyleSetInfo;
                if (null != styleSet && styleSet.IsEmpty)
                    roleName = string.Empty;
            }
            else if (this.isStylingDisabled)
            {
                roleName = string.Empty;
            }

			// The lock is only taken when the role has not yet been cached.
			//
			UIRole value;
			// The lookup without the lock serves roles that are already cached. The second lookup
			// under InstanceStyleLock prevents two threads from creating two UIRole instances for
			// one name.
			if (!this.RoleTable.TryGetValue(roleName, out value))
			{
				bool tookLock = false;
				object syncLock = null;

				try
				{
					syncLock = this.InstanceStyleLock;
					Monitor.Enter(syncLock, ref tookLock);

					if (!this.RoleTable.TryGetValue(roleName, out value))
						this.RoleTable[roleName] = value = new UIRole(roleName, this);
				}
				finally
				{
					if (tookLock)
						Monitor.Exit(syncLock);
				}
			}

			return value;
		}
		#endregion //GetRole

		#region GetSchema static method

		/// <summary>
		/// Creates an representation of the Xml Schema for style sheets.
		/// </summary>
		/// <param name="includeEnumValues">True to dynamically generate the valid values for enums that are represented in the schema as xs:string.</param>
		/// <returns>An <see cref="XmlSchema"/> representing the schema for a style sheet.</returns>
		/// <remarks>
		/// <para class="body">The <see cref="XmlSchema"/> returned may be used to provide syntax highlighting and validation of the
		/// an Xml style sheet.</para>
		/// </remarks>
        public static XmlSchema GetSchema(bool includeEnumValues)
        {
            Stream unmodified = typeof(StyleManager).Module.Assembly.GetManifestResourceStream(typeof(StyleManager), "StyleSchema.xml");
            Stream modified = null;

            // Returns null when the resource is missing, instead of throwing.
            if (unmodified == null)
                return null;
			
            try
            {
				Stream schemaStream;

				if ( includeEnumValues )
				{
					Dictionary<string,Type> enumTypeTable = StyleManager.CreateEnumReplacementTable();

					XmlDocument doc = new XmlDocument();
					// Whitespace is preserved so that the cloned indentation below can copy the
					// layout of the resource.
					doc.PreserveWhitespace = true;
					doc.Load( unmodified );

					// look for a restriction
					XmlNodeList restrictionNodes = doc.GetElementsByTagName( "xsd:restriction" );

					for ( int i = 0; i < restrictionNodes.Count; i++ )
					{
						XmlNode parentNode = restrictionNodes[ i ].ParentNode;
						XmlNode restrictionNode = restrictionNodes[ i ];
						XmlAttribute attrName = parentNode.Attributes == null ? null :parentNode.Attributes[ "name" ];

						// if its a restriction on a type within the enum replacement table
						if ( parentNode.LocalName == "simpleType" && null != attrName && enumTypeTable.ContainsKey( attrName.Value ) )
						{
							Type type = enumTypeTable[ attrName.Value ];
							string[] values;
							
							// get the values that can be represented by the type
							if ( typeof(Enum).IsAssignableFrom( type ) )
							{
								values = Enum.GetNames( type );
							}
							else if ( type == typeof(Cursors) )
							{
								// Cursors is a class so get the actual list of cursors
								// from its public static properties.
								// 
								List<string> cursorsList = new List<string>();
								
								PropertyInfo[] cursorProperties = typeof( Cursors ).GetProperties( BindingFlags.Static | BindingFlags.Public );
								foreach ( PropertyInfo cursorProperty in cursorProperties )
									if ( cursorProperty.PropertyType == typeof( Cursor ) )
										cursorsList.Add( cursorProperty.Name );
								values = cursorsList.ToArray( );
							}
							else values = null;

							// if we found a matching enum type, update the restriction
							if ( null != values )
							{
								XmlElement enumZeroRestriction = doc.CreateElement( "xsd", "restriction", "http://www.w3.org/2001/XMLSchema" );
								XmlAttribute baseAttr = doc.CreateAttribute( "base" );
								baseAttr.Value = "xsd:string";
								enumZeroRestriction.Attributes.Append( baseAttr );

								// Preserve the indentation by cloning the surrounding
								// whitespace and adding appropriate indentation.
								// 
								XmlWhitespace newLineAndTabWhitespace = null;
								{
									if ( restrictionNode.PreviousSibling is XmlWhitespace )
									{
										newLineAndTabWhitespace = restrictionNode.PreviousSibling.CloneNode( false ) as XmlWhitespace;
										// The whitespace before the old restriction is reused with
										// one extra tab. This places each enumeration one level
										// deeper than the restriction.
										newLineAndTabWhitespace.Value = newLineAndTabWhitespace.Value + '\t';
									}
									else
									{
										newLineAndTabWhitespace = doc.CreateWhitespace( System.Environment.NewLine );
									}
								}

								// add each value
								foreach( string value in values )
								{
									XmlElement enumValue = doc.CreateElement( "xsd", "enumeration", "http://www.w3.org/2001/XMLSchema" );
									XmlAttribute valueAttr = doc.CreateAttribute( "value" );
									valueAttr.Value = value;
									enumValue.Attributes.Append( valueAttr );

									// newline for format
									enumZeroRestriction.AppendChild( newLineAndTabWhitespace.Clone( ) );

									enumZeroRestriction.AppendChild( enumValue );
								}

								// newline for format
								{
									// The closing whitespace is taken from the node that follows
									// the restriction.
									if ( restrictionNode.NextSibling is XmlWhitespace )
									{
										newLineAndTabWhitespace = restrictionNode.NextSibling.CloneNode( false ) as XmlWhitespace;
										newLineAndTabWhitespace.Value = newLineAndTabWhitespace.Value + '\t';
									}
									else
									{
										newLineAndTabWhitespace = doc.CreateWhitespace( System.Environment.NewLine );
									}
								}
								enumZeroRestriction.AppendChild( newLineAndTabWhitespace );

								parentNode.ReplaceChild( enumZeroRestriction, restrictionNode );
							}
						}
					}

					// save it off to a secondary stream
					modified = new MemoryStream();
					doc.Save( modified );
					// The stream is rewound so that XmlSchema.Read starts at the beginning of what
					// was saved.
					modified.Position = 0;
					schemaStream = modified;
				}
				else
				{
					schemaStream = unmodified;
				}

				// read it in
				return XmlSchema.Read( schemaStream, null );
			}
			finally
			{
				// Both streams are closed here, after XmlSchema.Read has finished reading.
				if (modified != null)
					modified.Close();

				if (unmodified != null)
					unmodified.Close();
			}
		}
		#endregion //GetSchema
    
		internal static AppStyleProperty[] GetSharedObjectProperties(string sharedObjectName)
		{
			// make sure we've loaded any properties for components
			StyleManager.ProcessLoadedAssemblies();

			// This table is immutable so there is no need for locking
			//
			object props;

			StyleUtilities.StyleHashtable<object, object> table = StyleManager.registeredSharedObjProps as StyleUtilities.StyleHashtable<object,object>;
			table.TryGetValue( sharedObjectName, out props );

			return (AppStyleProperty[])props;
		}

		internal static string GetResolvedStyleSetName(ComponentRole component, bool includeDefaultStyleSetName)
		{
			string returnValue = null;

			StyleManager.SyncThreadStyleInfo();

			if (threadStyleSetLibraries != null)
			{
				string styleLibraryName = component.StyleLibraryName;
				styleLibraryName = StyleManager.NormalizeLibrary(styleLibraryName);
				StyleSetLibrary library;
				if (threadStyleSetLibraries.TryGetValue(styleLibraryName, out library))
				{
					if (library.LibraryInfo != null)
					{
						if (library.LibraryInfo.HasStyleSet(component.StyleSetName))
						{
							returnValue = component.StyleSetName;
						}
						else
						{
							returnValue = library.LibraryInfo.GetTargetStyleSet(component.Name);
						}
					}
					if (returnValue == null && includeDefaultStyleSetName)
					{
						StyleSetInfo defaultStyleSet = StyleManager.GetDefaultStyleSetInfo(library);
						returnValue = defaultStyleSet == null ? null : defaultStyleSet.Name;
					}
				}
			}
			return returnValue;
		}
        
		private static void HookAssemblyLoad()
		{
			AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(StyleManager.OnAssemblyLoaded);
		}
		
		internal static bool IsPropertySupported(string roleName, SupportedRoleProperties property)
		{
			StyleManager.ProcessLoadedAssemblies();

			SupportedRoleProperties supportedProps;

			StyleUtilities.StyleHashtable<string, SupportedRoleProperties> table = StyleManager.supportedRoleProps as StyleUtilities.StyleHashtable<string,SupportedRoleProperties>;
			if (!table.TryGetValue(roleName, out supportedProps))
				supportedProps = SupportedRoleProperties.None;

			// Every requested bit must be supported. Asking for None always returns true.
			return property == (property & supportedProps);
		}

		internal static bool IsPropertySupported(string componentName, SupportedComponentProperties property)
		{
			StyleManager.ProcessLoadedAssemblies();

			SupportedComponentProperties supportedProps;

			StyleUtilities.StyleHashtable<string, SupportedComponentProperties> table = StyleManager.supportedComponentProps as StyleUtilities.StyleHashtable<string, SupportedComponentProperties>;
			if (!table.TryGetValue(componentName, out supportedProps))
				supportedProps = SupportedComponentProperties.None;

			return property == (property & supportedProps);
		}

		/// <summary>
		/// Loads a new style library into memory.
		/// </summary>
		/// <param name="fileName">File name from which to load the style library.</param>
		/// <remarks>
		/// <para class="body">All controls make use of Style strings to describe which style information should
		/// be associated with which control. By default, if the Style string is set to null or empty then the Office2007
		/// style library is used. Alternatively, if only the name is specified then the situation is treated as an unknown
		/// style and defaults to the style library established via <see cref="DefaultStyleSetName"/>, the <see cref="StyleManager.Office2007ColorScheme"/> or the 
		/// <see cref="StyleManager.Office2010ColorScheme"/>. This value defaults to Office2007 and falls back to the first 
		/// style set available in the loaded library. Two built in style libraries are available for loading, Office2007 or Office2010.
		/// </para>
		/// <para class="body">
		///  By default the Office2007 style library has been set as the global default and is referenced by components whose StyleSetName is
		/// not valid within the specified style library. Office2010 will be default when running on Windows 7.
		/// </para>
		/// <para class="body">
		/// To load an application's style library perform the following operation:
		/// <code>	StyleManager.Load("AppStylist.isl");	// loads from the applications current directory
		/// 
		///		// alternatively
		///		
		///		StyleManager.Load(@"c:\temp\AppStylist.isl");
		/// </code>
		/// Style Libraries are stored as *.isl or Infragistics Style Library files which consist of an XmlStream. 
		/// When the style library is loaded, the data is stored in structured memory stores known as Styles. Every time the style
		/// library is loaded all the properties in the general appearance and masks are cleared with the style library's version value 
		/// incremented by one. All appearances are reread from the <see cref="StyleManager"/> when the Version of the 
		/// library no long matches. When you modify a property of a control you set the <see cref="UIElement.Brush"/> to null. Each
		/// control then re-extracts the desire property from the Style.
		/// </para>
		/// </remarks>
		/// <exception cref="System.Xml.Schema.XmlSchemaException">When an element has been empty in 
		/// the Default set and is injected, none of the previous values in the Default set should be overridden.</exception>
		/// <seealso cref="Load(System.IO.Stream)"/>
		/// <seealso cref="GetSchema(bool)"/>
		public static void Load(string fileName)
		{
			StyleManager.Load(fileName, StyleManager.ValidateOnLoad);
		}

		/// <summary>
		/// Loads a new style library into memory, with an option of validating against the built in schema.
		/// </summary>
		/// <param name="fileName">File name from which to load the style library.</param>
		/// <param name="validate">A value of true will validate the Xml document loaded against and InfragisticsStyleLibrary schema.</param>
		/// <remarks>
		/// <para class="body">All controls make use of Style strings to describe which style information should
		/// be associated with which control. By default, if the Style string is set to null or empty then the Office2007
		/// style library is used. Alternatively, if only the name is specified then the situation is treated as an unknown
		/// style and defaults to the style library established via <see cref="DefaultStyleSetName"/>, the <see cref="StyleManager.Office2007ColorScheme"/> or the 
		/// <see cref="StyleManager.Office2010ColorScheme"/>. This value defaults to Office2007 and falls back to the first 
		/// style set available in the loaded library. Two built in style libraries are available for loading, Office2007 or Office2010.
		/// </para>
		/// <para class="body">
		///  By default the Office2007 style library has been set as the global default and is referenced by components whose StyleSetName is
		/// not valid within the specified style library. Office2010 will be default when running on Windows 7.
		/// </para>
		/// <para class="body">
		/// To load an application's style library perform the following operation:
		/// <code>	StyleManager.Load("AppStylist.isl");	// loads from the applications current directory
		/// 
		///		// alternatively
		///		
		///		StyleManager.Load(@"c:\temp\AppStylist.isl");
		/// </code>
		/// Style Libraries are stored as *.isl or Infragistics Style Library files which consist of an XmlStream. 
		/// When the style library is loaded, the data is stored in structured memory stores known as Styles. Every time the style
		/// library is loaded all the properties in the general appearance and masks are cleared with the style library's version value 
		/// incremented by one. All appearances are reread from the <see cref="StyleManager"/> when the Version of the 
		/// library no long matches. When you modify a property of a control you set the <see cref="UIElement.Brush"/> to null. Each
		/// control then re-extracts the desire property from the Style.
		/// </para>
		/// </remarks>
		/// <exception cref="System.Xml.Schema.XmlSchemaException">When an element has been empty in 
		/// the Default set and is injected, none of the previous values in the Default set should be overridden.</exception>
		/// <seealso cref="Load(System.IO.Stream)"/>
		/// <seealso cref="GetSchema(bool)"/>
		public static void Load(string fileName, bool validate)
		{
			StyleManager.Load(fileName, validate, (string)null);
		}

		/// <summary>
		/// Loads a new style library into memory, with an option of validating against the built in schema.
		/// </summary>
		/// <param name="fileName">File name from which to load the style library.</param>
		/// <param name="validate">A value of true will validate the Xml document loaded against and InfragisticsStyleLibrary schema.</param>
		/// <param name="styleLibraryName">The name of the style library.</param>
		/// <remarks>
		/// <para class="body">All controls make use of Style strings to describe which style information should
		/// be associated with which control. By default, if the Style string is set to null or empty then the Office2007
		/// style library is used. Alternatively, if only the name is specified then the situation is treated as an unknown
		/// style and defaults to the style library established via <see cref="DefaultStyleSetName"/>, the <see cref="StyleManager.Office2007ColorScheme"/> or the 
		/// <see cref="StyleManager.Office2010ColorScheme"/>. This value defaults to Office2007 and falls back to the first 
		/// style set available in the loaded library. Two built in style libraries are available for loading, Office2007 or Office2010.
		/// </para>
		/// <para class="body">
		///  By default the Office2007 style library has been set as the global default and is referenced by components whose StyleSetName is
		/// not valid within the specified style library. Office2010 will be default when running on Windows 7.
		/// </para>
		/// <para class="body">
		/// To load an application's style library perform the following operation:
		/// <code>	StyleManager.Load("AppStylist.isl");	// loads from the applications current directory
		/// 
		///		// alternatively
		///		
		///		StyleManager.Load(@"c:\temp\AppStylist.isl");
		/// </code>
		/// Style Libraries are stored as *.isl or Infragistics Style Library files which consist of an XmlStream. 
		/// When the style library is loaded, the data is stored in structured memory stores known as Styles. Every time the style
		/// library is loaded all the properties in the general appearance and masks are cleared with the style library's version value 
		/// incremented by one. All appearances are reread from the <see cref="StyleManager"/> when the Version of the 
		/// library no long matches. When you modify a property of a control you set the <see cref="UIElement.Brush"/> to null. Each
		/// control then re-extracts the desire property from the Style.
		/// </para>
		/// </remarks>
		/// <exception cref="System.Xml.Schema.XmlSchemaException">When an element has been empty in 
		/// the Default set and is injected, none of the previous values in the Default set should be overridden.</exception>
		/// <seealso cref="Load(System.IO.Stream)"/>
		/// <seealso cref="GetSchema(bool)"/>
		public static void Load(string fileName, bool validate, string styleLibraryName)
		{
			Stream stream = File.OpenRead(fileName);

			try
			{
				StyleManager.Load(stream, validate, styleLibraryName);
			}
			finally
			{
				if (stream != null)
					stream.Dispose();
			}
		}

		/// <summary>
		/// Loads a new style library into memory.
		/// </summary>
		/// <param name="stream">The stream from which to load the style library.</param>
		/// <remarks>
		/// <para class="body">All controls make use of Style strings to describe which style information should
		/// be associated with which control. By default, if the Style string is set to null or empty then the Office2007
		/// style library is used. Alternatively, if only the name is specified then the situation is treated as an unknown
		/// style and defaults to the style library established via <see cref="DefaultStyleSetName"/>, the <see cref="StyleManager.Office2007ColorScheme"/> or the 
		/// <see cref="StyleManager.Office2010ColorScheme"/>. This value defaults to Office2007 and falls back to the first 
		/// style set available in the loaded library. Two built in style libraries are available for loading, Office2007 or Office2010.
		/// </para>
		/// <para class="body">
		///  By default the Office2007 style library has been set as the global default and is referenced by components whose StyleSetName is
		/// not valid within the specified style library. Office2010 will be default when running on Windows 7.
		/// </para>
		/// <para class="body">
		/// Style Libraries are stored as *.isl or Infragistics Style Library files which consist of an XmlStream. 
		/// When the style library is loaded, the data is stored in structured memory stores known as Styles. Every time the style
		/// library is loaded all the properties in the general appearance and masks are cleared with the style library's version value 
		/// incremented by one. All appearances are reread from the <see cref="StyleManager"/> when the Version of the 
		/// library no long matches. When you modify a property of a control you set the <see cref="UIElement.Brush"/> to null. Each
		/// control then re-extracts the desire property from the Style.
		/// </para>
		/// </remarks>
		/// <exception cref="System.Xml.Schema.XmlSchemaException">When an element has been empty in 
		/// the Default set and is injected, none of the previous values in the Default set should be overridden.</exception>
		/// <seealso cref="Load(System.String)"/>
		/// <seealso cref="GetSchema(bool)"/>
		public static void Load(Stream stream)
		{
			StyleManager.Load(stream, StyleManager.ValidateOnLoad);
		}

		/// <summary>
		/// Loads a new style library into memory from a stream, with an option of validating against the built in schema.
		/// </summary>
		/// <param name="stream">The stream from which to load the style library.</param>
		/// <param name="validate">A value of true will validate the Xml document loaded against and InfragisticsStyleLibrary schema.</param>
		/// <remarks>
		/// <para class="body">All controls make use of Style strings to describe which style information should
		/// be associated with which control. By default, if the Style string is set to null or empty then the Office2007
		/// style library is used. Alternatively, if only the name is specified then the situation is treated as an unknown
		/// style and defaults to the style library established via <see cref="DefaultStyleSetName"/>, the <see cref="StyleManager.Office2007ColorScheme"/> or the 
		/// <see cref="StyleManager.Office2010ColorScheme"/>. This value defaults to Office2007 and falls back to the first 
		/// style set available in the loaded library. Two built in style libraries are available for loading, Office2007 or Office2010.
		/// </para>
		/// <para class="body">
		///  By default the Office2007 style library has been set as the global default and is referenced by components whose StyleSetName is
		/// not valid within the specified style library. Office2010 will be default when running on Windows 7.
		/// </para>
		/// <para class="body">
		/// Style Libraries are stored as *.isl or Infragistics Style Library files which consist of an XmlStream. 
		/// When the style library is loaded, the data is stored in structured memory stores known as Styles. Every time the style
		/// library is loaded all the properties in the general appearance and masks are cleared with the style library's version value 
		/// incremented by one. All appearances are reread from the <see cref="StyleManager"/> when the Version of the 
		/// library no long matches. When you modify a property of a control you set the <see cref="UIElement.Brush"/> to null. Each
		/// control then re-extracts the desire property from the Style.
		/// </para>
		/// </remarks>
		/// <exception cref="System.Xml.Schema.XmlSchemaException">When an element has been empty in 
		/// the Default set and is injected, none of the previous values in the Default set should be overridden.</exception>
		/// <seealso cref="Load(System.String)"/>
		/// <seealso cref="GetSchema(bool)"/>
		public static void Load(Stream stream, bool validate)
		{
			StyleManager.Load(stream, validate, (string)null);
		}

		/// <summary>
		/// Loads a new style library into memory from a stream, with an option of validating against the built in schema.
		/// </summary>
		/// <param name="stream">The stream from which to load the style library.</param>
		/// <param name="validate">A value of true will validate the Xml document loaded against and InfragisticsStyleLibrary schema.</param>
		/// <param name="styleLibraryName">The name of the style library.</param>
		/// <remarks>
		/// <para class="body">All controls make use of Style strings to describe which style information should
		/// be associated with which control. By default, if the Style string is set to null or empty then the Office2007
		/// style library is used. Alternatively, if only the name is specified then the situation is treated as an unknown
		/// style and defaults to the style library established via <see cref="DefaultStyleSetName"/>, the <see cref="StyleManager.Office2007ColorScheme"/> or the 
		/// <see cref="StyleManager.Office2010ColorScheme"/>. This value defaults to Office2007 and falls back to the first 
		/// style set available in the loaded library. Two built in style libraries are available for loading, Office2007 or Office2010.
		/// </para>
		/// <para class="body">
		///  By default the Office2007 style library has been set as the global default and is referenced by components whose StyleSetName is
		/// not valid within the specified style library. Office2010 will be default when running on Windows 7.
		/// </para>
		/// <para class="body">
		/// Style Libraries are stored as *.isl or Infragistics Style Library files which consist of an XmlStream. 
		/// When the style library is loaded, the data is stored in structured memory stores known as Styles. Every time the style
		/// library is loaded all the properties in the general appearance and masks are cleared with the style library's version value 
		/// incremented by one. All appearances are reread from the <see cref="StyleManager"/> when the Version of the 
		/// library no long matches. When you modify a property of a control you set the <see cref="UIElement.Brush"/> to null. Each
		/// control then re-extracts the desire property from the Style.
		/// </para>
		/// </remarks>
		/// <exception cref="System.Xml.Schema.XmlSchemaException">When an element has been empty in 
		/// the Default set and is injected, none of the previous values in the Default set should be overridden.</exception>
		/// <seealso cref="Load(System.String)"/>
		/// <seealso cref="GetSchema(bool)"/>
		public static void Load(Stream stream, bool validate, string styleLibraryName)
		{
			// Validation is used only when it is requested.
			StyleLoadOption option = validate ? StyleLoadOption.ValidateAndDiscard : StyleLoadOption.None;
			StyleLibraryInfo library = new StyleLibraryInfo(stream, option);

            // Clear the cached objects of the library once it has been loaded.
            library.ClearCachedObjects();

			StyleManager.LoadHelper(library, styleLibraryName);
		}

		internal static void LoadHelper(StyleLibraryInfo newStyleLibrary, string styleLibraryName)
		{
            bool valueChanged = false;

            bool mustNotifyOffice2007ColorChange = false;
            bool mustNotifyOffice2010ColorChange = false;
            styleLibraryName = StyleManager.NormalizeLibrary(styleLibraryName);

            lock (GlobalStyleLock)
            {
                StyleLibraryInfo oldInfo = null;
                StyleSetLibrary library = null;
                if (globalStyleSetLibraries != null && globalStyleSetLibraries.TryGetValue(styleLibraryName, out library))
                {
                    oldInfo = library.LibraryInfo;
                }

                // Reference comparison is used, so loading an equal but separate StyleLibraryInfo
                // still counts as a change.
                if (!object.ReferenceEquals(newStyleLibrary, oldInfo))
                {
                    valueChanged = true;
                    // After any real library has been loaded, styleInfoUsed is never reset to
                    // false, not even by Reset.
                    if (newStyleLibrary != null)
                        StyleManager.styleInfoUsed = true;

                    StyleManager.globalStyleVersion++;

                    // A library entry is created only once a change is certain, so a no-op reset
                    // of an unknown name adds no entry.
                    if (library == null)
                        library = StyleManager.GetGlobalLibrary(styleLibraryName);

                    var oldStyleInfo = oldInfo;

                    library.LibraryInfo = newStyleLibrary;
                    library.Version++;
                    // A newly loaded library brings its own default style set name, which replaces
                    // any name set before with SetDefaultStyleSetName.
                    library.DefaultStyleSetName = newStyleLibrary == null ? null : newStyleLibrary.DefaultStyleSet;

                    // Only the default library drives the Office 2007 and Office 2010 color
                    // settings. Unloading it puts them back to Default and Color.Empty.
                    if (styleLibraryName == DefaultLibraryId)
                    {
                        StyleManager.office2007ColorScheme = newStyleLibrary == null ? Office2007ColorScheme.Default : newStyleLibrary.Office2007ColorScheme;
                        StyleManager.office2007CustomBlendColor = newStyleLibrary == null ? Color.Empty : newStyleLibrary.Office2007CustomBlendColor;
                        // The color tables are updated with notification turned off, while the
                        // lock is held. The returned flags decide which ColorSchemeChanged events
                        // are raised after the lock is released.
                        mustNotifyOffice2007ColorChange = Office2007ColorTable.UpdateResolvedValues(false, false);

                        StyleManager.office2010ColorScheme = newStyleLibrary == null ? Office2010ColorScheme.Default : newStyleLibrary.Office2010ColorScheme;
                        StyleManager.office2010CustomBlendColor = newStyleLibrary == null ? Color.Empty : newStyleLibrary.Office2010CustomBlendColor;
                        mustNotifyOffice2010ColorChange = Office2010ColorTable.UpdateResolvedValues(false, false);
                    }

                    // dispose of the old one
                    if (null != oldStyleInfo)
                        oldStyleInfo.Dispose();
                }
            }

            // if the library did not change then don't raise an event
            if (valueChanged)
                StyleManager.OnStyleChanged(styleLibraryName);

            if (mustNotifyOffice2007ColorChange)
                Office2007ColorTable.RaiseColorSchemeChanged();

            if (mustNotifyOffice2010ColorChange)
                Office2010ColorTable.RaiseColorSchemeChanged();
		}

		private static string NormalizeLibrary(string styleLibraryName)
		{
			if (styleLibraryName == null || styleLibraryName.Length == 0)
				styleLibraryName = StyleManager.DefaultLibraryId;

            return styleLibraryName;
		}

		// Tells the style infrastructure that the theme may have changed so any
		// cached theme information is invalidated.
		//
		internal static void NotifyThemeChanged()
		{
            lock (GlobalStyleLock)
            {
                StyleManager.globalStyleVersion++;
            }

            // A null library name in the event args is used for changes that are not tied to a
            // single library.
            StyleManager.OnStyleChanged(new StyleChangedEventArgs(null));
		}

		internal static void NotifyStyleInfoUsed()
		{
			if (StyleManager.styleInfoUsed == false)
			{
				bool valueChanged = false;
				lock (GlobalStyleLock)
				{
					if (!StyleManager.styleInfoUsed)
					{	
						StyleManager.styleInfoUsed = true;
						StyleManager.globalStyleVersion++;
						valueChanged = true;
					}
				}

				if (valueChanged)
					StyleManager.OnStyleChanged(new StyleChangedEventArgs(null));
			}
		}

		private static void OnAssemblyLoaded( object sender, AssemblyLoadEventArgs e )
		{
            StyleManager.OnAssemblyLoaded(e.LoadedAssembly);
		}

        private static void OnAssemblyLoaded(Assembly loadedAssembly)
        {
            try
            {
                Monitor.Enter(StyleManager.AssemblyLoadSyncObject);

                StyleManager.assemblyList.Add(loadedAssembly);
                StyleManager.loadedAssemblyVersion++;
            }
            finally
            {
                Monitor.Exit(StyleManager.AssemblyLoadSyncObject);
            }
		}

		private static void ProcessLoadedAssemblies()
		{
			// The check without a lock keeps lookups cheap once every queued assembly has been
			// handled. The check is repeated under ProcessLoadedLock.
			if (lastProcessedAssemblyVersion == StyleManager.loadedAssemblyVersion)
				return;
			
			Monitor.Enter(ProcessLoadedLock);

			try
			{
				if (lastProcessedAssemblyVersion != StyleManager.loadedAssemblyVersion)
				{
					ProcessLoadedAssembliesImpl();
				}
			}
			finally
			{
				Monitor.Exit(ProcessLoadedLock);
			}
		}

		private static object ProcessLoadedLock = new object();

		private static void ProcessLoadedAssembliesImpl()
		{
            Assembly[] assemblies;
            int versionOfLastProcessed = 0;

			try
			{
				// The queue is taken and emptied under the same lock that OnAssemblyLoaded uses.
				// An assembly loaded after this point goes into the next batch.
				Monitor.Enter(AssemblyLoadSyncObject);

				assemblies = new Assembly[assemblyList.Count];
				assemblyList.CopyTo(assemblies);
				assemblyList.Clear();

				// The version is taken together with the queue. Assemblies added later leave
				// loadedAssemblyVersion ahead of it, and that difference triggers the recursive
				// pass below.
				versionOfLastProcessed = StyleManager.loadedAssemblyVersion;
			}
			finally
			{
				Monitor.Exit(AssemblyLoadSyncObject);
			}
            
			List<Type> types = new List<Type>();

            for (int i = 0; i < assemblies.Length; i++)
            {
                StyleUtilities.GetAssemblyInfoTypes( types, assemblies[i] );
            }

			if ( types.Count > 0 )
			{
				Type[] assemblyInfoTypes = types.ToArray();

				#region Process AssemblyStyleInfo types

				AssemblyStyleInfo[] assemblyStyleInfos = StyleUtilities.CreateAssemblyStyleInfos( assemblyInfoTypes );

				// These are immutable hashtables so a new hashtable is created based
				// on the existing content and then swapped in.
				//
				StyleUtilities.StyleHashtable<string, string> newCustomRoleTable
					= (StyleUtilities.StyleHashtable<string, string>)((StyleUtilities.StyleHashtable<string, string>)StyleManager.roleHierarchy).Clone();

				StyleUtilities.UpdateRoleHierarchy( newCustomRoleTable, assemblyStyleInfos );

				Interlocked.Exchange(ref StyleManager.roleHierarchy, newCustomRoleTable);

				// process component capabilities
				//
				StyleUtilities.StyleHashtable<string, SupportedComponentProperties> newSupportedComponentTable
					= (StyleUtilities.StyleHashtable<string, SupportedComponentProperties>)((StyleUtilities.StyleHashtable<string, SupportedComponentProperties>)StyleManager.supportedComponentProps).Clone();
				
				StyleUtilities.UpdateSupportedCompProps(newSupportedComponentTable, assemblyStyleInfos);

				Interlocked.Exchange(ref StyleManager.supportedComponentProps, newSupportedComponentTable);

				// process role capabilities
				//
				StyleUtilities.StyleHashtable<string, SupportedRoleProperties> newSupportedRoleTable
					= (StyleUtilities.StyleHashtable<string, SupportedRoleProperties>)((StyleUtilities.StyleHashtable<string, SupportedRoleProperties>)StyleManager.supportedRoleProps).Clone();
				
				StyleUtilities.UpdateSupportedRoleProps(newSupportedRoleTable, assemblyStyleInfos);

				Interlocked.Exchange(ref StyleManager.supportedRoleProps, newSupportedRoleTable);

				// process component custom properties
				//
				StyleUtilities.StyleHashtable<string, AppStyleProperty[]> newComponentPropsTable
					= (StyleUtilities.StyleHashtable<string, AppStyleProperty[]>)((StyleUtilities.StyleHashtable<string, AppStyleProperty[]>)StyleManager.registeredComponentProps).Clone();

				StyleUtilities.UpdateCustomPropertyTable( newComponentPropsTable, assemblyStyleInfos );

				Interlocked.Exchange(ref StyleManager.registeredComponentProps, newComponentPropsTable);

				// process shared object custom properties
				//
				StyleUtilities.StyleHashtable<object, object> newSharedObjectPropsTable
					= (StyleUtilities.StyleHashtable<object, object>)((StyleUtilities.StyleHashtable<object, object>)StyleManager.registeredSharedObjProps).Clone();

				StyleUtilities.UpdateSharedCustomPropertyTable(newSharedObjectPropsTable, assemblyStyleInfos);

				Interlocked.Exchange(ref StyleManager.registeredSharedObjProps, newSharedObjectPropsTable);

				// notify after the tables have been updated
				//
				StyleManager.lastProcessedAssemblyVersion = versionOfLastProcessed;

				AssemblyStyleInfoLoadedEventArgs eArgs = new AssemblyStyleInfoLoadedEventArgs(assemblyStyleInfos);
				StyleManager.OnAssemblyStyleInfoLoaded(eArgs);

				// More assemblies may have been loaded while processing so
				// recheck the version.
				//
				StyleManager.ProcessLoadedAssemblies();
				#endregion //Process AssemblyStyleInfo types

				return;
			}

			// A batch with no metadata types still advances the processed version, so the same
			// assemblies are not scanned again.
			StyleManager.lastProcessedAssemblyVersion = versionOfLastProcessed;
        }

		/// <summary>
		/// Unloads the style library of the default library so that the default styling is used.
		/// </summary>
		/// <remarks>
		/// <para class="body">Style libraries define the appearance of Controls by styling their framework: drawing the borders, background, etc.
		/// </para>
		/// <para class="body">You can use this method to go back to the default styling once a style library has been loaded.
		/// </para>
		/// </remarks>
		/// <seealso cref="Load(String)"/>
		/// <seealso cref="Load(Stream)"/>
		public static void Reset()
        {
            StyleManager.Reset( null );
        }

		/// <summary>
		/// Unloads the style library with the specified name.
		/// </summary>
		/// <param name="styleSetName">The name of the style library.</param>
		/// <remarks>
		/// <para class="body">Style libraries define the appearance of Controls by styling their framework: drawing the borders, background, etc.
		/// </para>
		/// <para class="body">A value of null or empty string resolves to the default library.
		/// </para>
		/// </remarks>
		/// <seealso cref="Load(String)"/>
		/// <seealso cref="Load(Stream)"/>
		/// <seealso cref="DefaultStyleSetName"/>
		public static void Reset(string styleSetName)
        {
			// Reset is an unload through LoadHelper, so it raises StyleChanged only when a library
			// was actually loaded under that name.
			StyleManager.LoadHelper(null, styleSetName);
        }

		/// <summary>
		/// Sets the name of the style set used as the default while <see cref="EnableDesignerDefaultStyleSetName()"/> is in effect.
		/// </summary>
		/// <param name="defaultStyleSet">The name of the designer's default set</param>
		/// <param name="invokeStyleChange">If true, a change appearance will be evaluated if the
		/// style set actually changed. False will simply store off the name of the set to use when <see cref="EnableDesignerDefaultStyleSetName()"/>
		/// is called.</param>
		/// <remarks>
		/// <para class="note"><b>Note: </b> If <see cref="EnableDesignerDefaultStyleSetName()"/> has been called
		/// but <see cref="DisableDesignerDefaultStyleSetName()"/> has not been called, the 
		/// <see cref="StyleManager.DefaultStyleSetName"/> will be ignored.</para>
		/// </remarks>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void SetDesignerDefaultStyleSetName(string defaultStyleSet, bool invokeStyleChange)
        {
            StyleManager.SetDesignerDefaultStyleSetName(defaultStyleSet, invokeStyleChange, null);
        }

        /// <summary>
        /// Sets the name of the style set used as the default while <see cref="EnableDesignerDefaultStyleSetName()"/> is in effect.
        /// </summary>
        /// <param name="defaultStyleSet">The name of the designer's default set</param>
        /// <param name="invokeStyleChange">If true, a change appearance will be evaluated if the
        /// style set actually changed. False will simply store off the name of the set to use when <see cref="EnableDesignerDefaultStyleSetName()"/>
        /// is called.</param>
		/// <param name="styleLibraryName">The name of the style library.</param>
		/// <remarks>
		/// <para class="note"><b>Note: </b> If <see cref="EnableDesignerDefaultStyleSetName()"/> has been called
		/// but <see cref="DisableDesignerDefaultStyleSetName()"/> has not been called, the 
		/// <see cref="StyleManager.DefaultStyleSetName"/> will be ignored.</para>
		/// </remarks>
		[EditorBrowsable( EditorBrowsableState.Never )]
        public static void SetDesignerDefaultStyleSetName(string defaultStyleSet, bool invokeStyleChange, string styleLibraryName)
        {
            bool valueChanged = false;
            lock (GlobalStyleLock)
            {
                styleLibraryName = StyleManager.NormalizeLibrary(styleLibraryName);
                StyleSetLibrary library = GetGlobalLibrary(styleLibraryName);
                if (!StyleUtilities.AreEqual(defaultStyleSet, library.DesignerDefaultStyleSetName))
                {
                    // Before and after are compared by reference, so renaming to a set that
                    // resolves to the same instance changes nothing.
                    var before = StyleManager.GetDefaultStyleSetInfo(library);

                    library.DesignerDefaultStyleSetName = defaultStyleSet;

                    var after = StyleManager.GetDefaultStyleSetInfo(library);

                    // When invokeStyleChange is false, the library version is not bumped, so
                    // threads keep the old designer name until another change bumps the version.
                    if (invokeStyleChange && !object.ReferenceEquals(before, after))
                    {
                        StyleManager.globalStyleVersion++;
                        library.Version++;
                        valueChanged = true;
                    }
                }
            }

            if (valueChanged)
                StyleManager.OnStyleChanged(styleLibraryName);
        }

		#region SyncThreadStyleInfo

		/// <summary>
		/// The check outside the lock skips all locking while this thread is current.
		/// SyncThreadStyleInfoImpl checks again under GlobalStyleLock.
		/// </summary>
		private static void SyncThreadStyleInfo()
		{
			if (StyleManager.HasApplicationStyleChanged)
				StyleManager.SyncThreadStyleInfoImpl();
		}

		// Copies the application's library information into the thread's libraries
		// for every library whose version has changed.
		//
		private static void SyncThreadStyleInfoImpl()
		{
			// The copy happens under GlobalStyleLock. Writers change the global libraries and bump
			// globalStyleVersion under the same lock, so a library is never copied halfway through
			// a change.
			lock (GlobalStyleLock)
			{
				if (StyleManager.HasApplicationStyleChanged)
				{
					StyleUtilities.StyleHashtable<string, StyleSetLibrary> globalLibraries = StyleManager.globalStyleSetLibraries;

					if (globalLibraries != null)
					{
						StyleUtilities.StyleHashtable<string, StyleSetLibrary> threadLibraries = StyleManager.ThreadStyleSetLibraries;

						foreach (KeyValuePair<string, StyleSetLibrary> pair in globalLibraries)
						{
							StyleSetLibrary globalLibrary = pair.Value;
							StyleSetLibrary threadLibrary;

							// Libraries created globally since the last sync get a thread-side
							// twin under the same key.
							if (!threadLibraries.TryGetValue(pair.Key, out threadLibrary))
							{
								threadLibrary = new StyleSetLibrary(globalLibrary.Name);
								threadLibraries.Add(pair.Key, threadLibrary);
							}

							// Only libraries whose version changed are copied again, so an
							// unchanged library keeps its cloned StyleLibraryInfo.
							if (threadLibrary.Version != globalLibrary.Version)
							{
								threadLibrary.DefaultStyleSetName = globalLibrary.DefaultStyleSetName;
								threadLibrary.DesignerDefaultStyleSetName = globalLibrary.DesignerDefaultStyleSetName;
								threadLibrary.UseDesignerDefaultStyleCount = globalLibrary.UseDesignerDefaultStyleCount;
								threadLibrary.Version = globalLibrary.Version;

								StyleLibraryInfo oldInfo = threadLibrary.LibraryInfo;

								// Each thread gets its own clone of the library information.
								// Resolution on one thread therefore never reads the
								// StyleLibraryInfo instance that LoadHelper may dispose of.
								if (globalLibrary.LibraryInfo != null)
									threadLibrary.LibraryInfo = globalLibrary.LibraryInfo.Clone();
								else
									threadLibrary.LibraryInfo = null;

								// The previous thread clone belongs only to this thread, so it is
								// disposed of here.
								if (oldInfo != null)
									oldInfo.Dispose();
							}
						}
					}

					// Setting the thread version last marks the thread as current.
					// HasApplicationStyleChanged then stays false until the next global increment.
					StyleManager.threadStyleVersion = StyleManager.globalStyleVersion;
				}
			}
		}

		#endregion //SyncThreadStyleInfo

		// Re-validates the style set and clears the caches when the thread's
		// style information has changed.
		//
		private void VerifyStyleSetInfo()
		{
			StyleManager.SyncThreadStyleInfo();

			// A null styleSet means the manager has never been resolved. After the first pass it
			// is never null, because the Empty sentinel is assigned below.
			if (null == this.styleSet || this.styleVersion != StyleManager.threadStyleVersion)
			{
				// The version is recorded before the caches are cleared. This way each change
				// rebuilds the caches only once on this thread.
				this.styleVersion = StyleManager.threadStyleVersion;

				// The component and shared caches are cleared without taking InstanceStyleLock.
				this.componentStyleTable.Clear();
				this.sharedObjectTable.Clear();

				// The role table is cleared only when it holds the empty-name role. That entry is
				// the one GetRole hands out when styling is disabled or no style information is
				// used, so it depends on the current state. Named roles are kept, because UIRole
				// instances refer back to this manager.
				if (this.roleTable != null && this.roleTable.ContainsKey(string.Empty))
					this.roleTable.Clear();

				// A disabled manager never resolves a style set, so it always ends up with
				// StyleSetInfo.Empty.
				if (this.owningLibrary != null && this.owningLibrary.LibraryInfo != null && !this.isStylingDisabled)
				{
					StyleSetInfo newStyleSet = null;

					// If the requested name is not in the library, the library's default style set
					// is used. DefaultStyleNameId is never a real set name, so it always takes
					// this fallback.
					if (this.owningLibrary.LibraryInfo.HasStyleSet(this.styleName))
						newStyleSet = this.owningLibrary.LibraryInfo.GetStyleSet(this.styleName);

					if (null == newStyleSet)
						newStyleSet = StyleManager.GetDefaultStyleSetInfo(this.owningLibrary);

					this.styleSet = newStyleSet;
				}
				else
				{
					this.styleSet = null;
				}

				// Empty is substituted for null so that callers can compare against
				// StyleSetInfo.Empty instead of checking for null.
				if (null == this.styleSet)
					this.styleSet = Infragistics.Win.AppStyling.StyleSetInfo.Empty;
			}
		}

		/// <summary>
		/// Ensures that the style information of the assembly containing the specified type has been registered.
		/// </summary>
		/// <param name="type">A type from the assembly whose style information should be registered.</param>
		/// <remarks>
		/// <para class="body">This is only needed when the loading of assemblies could not be tracked, e.g. in partial trust.</para>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void VerifyStyleInformationRegistered(Type type)
		{
			// This has an effect only when the AssemblyLoad hook could not be installed. Otherwise
			// every assembly is already queued by the event.
			if (null != type && !StyleManager.hookedAssemblyLoad)
			{
				Assembly assembly = type.Assembly;

				// Each assembly is queued at most once, however many of its types are passed in.
				lock (StyleManager.reviewedAssemblies)
				{
					if (!StyleManager.reviewedAssemblies.ContainsKey(assembly))
					{
						StyleManager.reviewedAssemblies.Add(assembly, null);
						StyleManager.OnAssemblyLoaded(assembly);
					}
				}
			}
		}

		/// <summary>
		/// Event that is fired when a style has been changed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is raised anytime the style library is loaded from memory or off disk. The
		/// Version property of the <see cref="StyleManager"/> may be used to detect between changes to avoid unnecessary
		/// work if needed.</para>
		/// </remarks>
		/// <seealso cref="FromName(string)"/>
		/// <seealso cref="Load(string)"/>
		/// <seealso cref="Load(Stream)"/>
		/// <seealso cref="StyleManager.Version"/>
		public static event StyleChangedEventHandler StyleChanged
		{
			add
			{
                StyleManager.styleChangedDelegate.AddHandler(value);
			}
			remove
			{
                StyleManager.styleChangedDelegate.RemoveHandler(value);
			}
		}

        private static void OnStyleChanged(string styleLibraryName)
        {
            string parameter;
            // Listeners see the default library as string.Empty rather than the internal GUID.
            if (styleLibraryName == DefaultLibraryId)
                parameter = string.Empty;
            else
                parameter = styleLibraryName;

            OnStyleChanged(new StyleChangedEventArgs(parameter));
        }

		/// <summary>
		/// Called when the style has changed.
		/// </summary>
		/// <param name="e">A <see cref="StyleChangedEventArgs"/> instance.</param>
		private static void OnStyleChanged( StyleChangedEventArgs e )
		{
            // Handlers are held through weak references, so a subscriber that is never removed
            // does not keep its owner alive.
            styleChangedDelegate.Invoke(null, e);
		}

		private static void OnAssemblyStyleInfoLoaded(AssemblyStyleInfoLoadedEventArgs e)
		{
            // The handler is read once into a local, so a remove that runs in the meantime cannot
            // make it null between the check and the call.
            AssemblyStyleInfoLoadedEventHandler eventHandler = StyleManager.assemblyStyleInfoLoadedDelegate;

			if ( null != eventHandler )
				eventHandler( null, e );
		}

		// Base class for the component and shared caches.
		//
		private abstract class PropertyInfoCache
		{
			private string name;
			private CustomPropertyInfo mergedInfo;
			
			private StyleUtilities.StyleHashtable<string, object> parsedProperties;

			internal PropertyInfoCache(string name, CustomPropertyInfo mergedInfo)
			{
				this.name = name;
				this.mergedInfo = mergedInfo;
			}

			internal abstract AppStyleProperty[] GetProperties();

			internal string Name
			{
				get { return this.name; }
			}

			private StyleUtilities.StyleHashtable<string, object> ParsedProperties
			{
				get
				{
					if (null == this.parsedProperties)
						this.parsedProperties = StyleUtilities.CreateHashtable<string, object>();

					return this.parsedProperties;
				}
			}

			internal object GetProperty(string propertyName)
			{
				object returnValue;

				if ( null == this.parsedProperties || false == this.parsedProperties.TryGetValue( propertyName, out returnValue ) )
				{
					returnValue = this.ParseProperty( propertyName );
				}

				return returnValue;
			}

			private object ParseProperty(string propertyName)
			{
				object returnValue;

				AppStyleProperty[] properties = this.GetProperties();

				// When the property list is null nothing is cached, so the same lookup runs again
				// on each call.
				if (null != properties)
				{
					string propertyValue;

					AppStyleProperty property = StyleUtilities.FindProperty(propertyName, properties);

					if ( null != property && this.mergedInfo.TryGetProperty(propertyName, out propertyValue) )
					{
						AppStylePropertyConverter converter = property.ConverterResolved;

						try
						{
							returnValue = converter.ConvertFromString(property, propertyValue);
						}
						catch (Exception)
						{
							returnValue = null;
						}
					}
					else
						returnValue = null;

					// The cache lives as long as this PropertyInfoCache. VerifyStyleSetInfo drops
					// the whole cache when style information changes.
					ParsedProperties[propertyName] = returnValue;
				}
				else
					returnValue = null;

				return returnValue;
			}
		}

		// The component style cache
		//
		private class ComponentStyleCache : PropertyInfoCache
		{
			private ComponentStyleInfo mergedInfo;

			internal ComponentStyleCache(string name, ComponentStyleInfo mergedInfo) : base(name, mergedInfo)
			{
				this.mergedInfo = mergedInfo;
			}

			internal ComponentStyleInfo MergedInfo
			{
				get { return this.mergedInfo; }
			}

			internal override AppStyleProperty[] GetProperties()
			{
				return StyleManager.GetComponentProperties(this.Name);
			}
		}

		// SharedObject style cache
		//
		private class SharedObjectCache : PropertyInfoCache
		{
			internal SharedObjectCache(string name, SharedObjectStyleInfo mergedInfo)
				: base(name, mergedInfo)
			{
			}

			internal override AppStyleProperty[] GetProperties()
			{
				return StyleManager.GetSharedObjectProperties(this.Name);
			}
		}

		// Tracks the style library information and the style managers created
		// for the style sets of a library.
		//
		internal class StyleSetLibrary
		{
            private string name;
			private StyleLibraryInfo styleLibrary;
			private StyleUtilities.StyleHashtable<string, StyleManager> styleManagers;
			private int version;
            private string defaultStyleName;
            private string designerDefaultStyleSetName;
            private int useDesignerDefaultStyleCount;

            internal StyleSetLibrary( string name )
			{
                this.name = name;
                this.styleManagers = StyleUtilities.CreateHashtable<string, StyleManager>(3);
			}

            internal string Name
            {
                get { return this.name; }
            }

            internal StyleLibraryInfo LibraryInfo
            {
                get { return this.styleLibrary; }
                set { this.styleLibrary = value; }
            }

			// Threads have their own style set libraries and the version is used
			// to determine when the information has to be copied over from the
			// application's library.
			//
			internal int Version
			{
				get { return this.version; }
				set { this.version = value; }
			}

            internal string DefaultStyleSetName
            {
                get { return this.defaultStyleName; }
                set { this.defaultStyleName = value; }
            }

            internal string DesignerDefaultStyleSetName
            {
                get { return this.designerDefaultStyleSetName; }
                set { this.designerDefaultStyleSetName = value; }
            }

            internal int UseDesignerDefaultStyleCount
            {
                get { return this.useDesignerDefaultStyleCount; }
                set { this.useDesignerDefaultStyleCount = value; }
            }

            /// <summary>
            /// A positive count means at least one enable has no matching disable.
            /// </summary>
            internal bool UseDesignerDefaultStyleSetName
            {
                get { return this.useDesignerDefaultStyleCount > 0; }
            }

            internal int StyleVersion
            {
                // The library version is combined with the global version in the same way as
                // StyleManager.StyleVersion.
                get { return this.version + StyleManager.globalStyleVersion; }
            }
            
            internal StyleManager GetStyleManager(string name)
			{
				StyleManager value;

				// The same name always returns the same manager for this library, so its caches
				// and roles are shared.
				if (!this.styleManagers.TryGetValue(name, out value))
					this.styleManagers.Add(name, value = new StyleManager(name, this));

				return value;
			}
		}
	}
}
