/*
 * Holds shared serialization state: one BinaryFormatter built on first use, a table of class
 * versions found in the loaded assemblies, the class versions and GUID replacements set for the
 * current operation, and an error stack reached through the formatter's context.
 * InitializeApplicationClassVersions fills the application table; until it runs,
 * GetApplicationClassVersion returns -1. CurrentClassVersions stays null until set, and
 * CurrentGuidFixUps until set or until AddGuidFixUp first runs. The error methods act only while a
 * bug stack is attached to the context.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.IO;

namespace Brivelin.PrilaZo.Serialization
{
    public static class Util
    {
		private static IFormatter defaultFormatter;
		private static StringCollection classVersionNamespaces;

		#region Properties

		public static IFormatter DefaultFormatter
		{
			get
			{
				if (defaultFormatter == null)
				{
					// The context carries a SerializationContext as its additional object, which
					// the error methods read back from Context.Context; the Simple assembly style
					// writes assembly names without version.
					defaultFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.All, new SerializationContext()));
					((BinaryFormatter)defaultFormatter).AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
					defaultFormatter.Binder = new DefaultSerializationBinder();
					// PrinterSettings and PageSettings go through PrintSettingsSurrogate.
					defaultFormatter.SurrogateSelector = PrintSettingsSurrogate.CreateSelector(defaultFormatter.Context);
				}
				return defaultFormatter;
			}
		}

		/// <summary>
		/// Gets the namespaces that are relevant to the class version system.
		/// </summary>
		public static StringCollection ClassVersionNamespaces
		{
			get
			{
				if (classVersionNamespaces == null)
				{
					classVersionNamespaces = new StringCollection();
					classVersionNamespaces.Add("Brivelin");
					classVersionNamespaces.Add("FenviVan");
				}
				return classVersionNamespaces;
			}
		}

		public static BaseSortedDictionary<string, int> ApplicationClassVersions
		{
			get { return appClassVersion; }
		}

		/// <summary>
		/// Gets or sets the current class versions.
		/// </summary>
		public static BaseSortedDictionary<string, int> CurrentClassVersions
		{
			get { return currentClassVersion; }
			set { currentClassVersion = value; }
		}

		public static BaseSortedDictionary<System.Guid, System.Guid> CurrentGuidFixUps
		{
			get { return currentGuidFixUps; }
			set { currentGuidFixUps = value; }
		}

		#endregion

		public static string GetSmartTypeDescription(Type type)
		{
			if (type == null)
			{
				return string.Empty;
			}

			string assemblyName = type.Assembly.FullName;
			int index = assemblyName.IndexOf(",");
			if (index >= 0 && !assemblyName.StartsWith("System"))
			{
				assemblyName = assemblyName.Substring(0, index);
			}
			return string.Format("{0}, {1}", type.FullName, assemblyName);
		}

		public static TValue Deserialize<TValue>(SerializationInfo info, string valueName, TValue defaultValue)
		{
			try
			{
				// Entries are searched first because GetValue throws for a missing name; the
				// requested type is the default's runtime type when it is not null, else TValue,
				// and a missing entry or any failure gives defaultValue.
				SerializationInfoEnumerator sie = info.GetEnumerator();
				while (sie.MoveNext())
				{
					if (sie.Name == valueName)
					{
						return (TValue)info.GetValue(valueName, defaultValue == null ? typeof(TValue) : defaultValue.GetType());
					}
				}
			}
			catch
			{
			}
			return defaultValue;
		}

		#region ClassVersion

		public static void InitializeApplicationClassVersions()
		{
			// Cleared in place so the dictionary handed out by ApplicationClassVersions stays the
			// same object.
			appClassVersion.Clear();

			// Store all application class versions in the collection
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			ClassVersionAttribute version;	// Temp storage
			foreach (Assembly assembly in assemblies)
			{
				if (assembly.GlobalAssemblyCache || assembly.FullName.StartsWith("Tao") || assembly.FullName.StartsWith("OpenTK") || assembly.FullName.StartsWith("ICSharpCode"))
				{
					// This assembly is in the GAC or we don't want to include it, so skip
					continue;
				}
				// An assembly that throws keeps only the types added before the failure.
				try
				{
					foreach (Type type in GetLoadableTypes(assembly))
					{
						// GetLoadableTypes may return null entries for types that failed to load.
						if (type == null || !type.IsClass ||
							string.IsNullOrEmpty(type.Namespace) ||
							!IsClassVersionedNamespace(type.Namespace))
						{
							continue;	// Only need classes and ones that matter
						}
						foreach (Attribute attrib in type.GetCustomAttributes(typeof(ClassVersionAttribute), false))
						{
							// Store it
							version = attrib as ClassVersionAttribute;
							// The first type with a given full name wins, and only one attribute
							// per type is stored.
							if (version != null && !string.IsNullOrEmpty(type.FullName) && !appClassVersion.ContainsKey(type.FullName))
							{
								appClassVersion.Add(type.FullName, version.Version);
								break;
							}
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Readonly and set by its static initializer before any member reads it, though declared
		/// below its first use.
		/// </summary>
		private static readonly BaseSortedDictionary<string, int> appClassVersion = new BaseSortedDictionary<string, int>();

		private static Type[] GetLoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				// Types holds the loaded types, with null for each one that failed.
				return e.Types;
			}
		}

		public static int GetApplicationClassVersion(string typeFullName)
		{
			if (!appClassVersion.ContainsKey(typeFullName))
			{
				// -1 when the type has no ClassVersionAttribute or the table is not filled yet.
				return -1;
			}
			return appClassVersion[typeFullName];
		}

		public static int GetCurrentClassVersion(string typeFullName)
		{
			// -1 also when no current table has been set.
			if (currentClassVersion == null || !currentClassVersion.ContainsKey(typeFullName))
			{
				return -1;
			}
			return currentClassVersion[typeFullName];
		}

		#endregion

		public static void AddGuidFixUp(Guid oldGuid, Guid newGuid)
		{
			if (currentGuidFixUps == null)
			{
				currentGuidFixUps = new BaseSortedDictionary<Guid, Guid>();
			}

			// A later mapping for the same old GUID replaces the earlier one.
			if (currentGuidFixUps.ContainsKey(oldGuid))
			{
				currentGuidFixUps[oldGuid] = newGuid;
			}
			else
			{
				currentGuidFixUps.Add(oldGuid, newGuid);
			}
		}

		public static Guid GetFixedUpGuid(Guid existingGuid)
		{
			if (currentGuidFixUps == null || !currentGuidFixUps.ContainsKey(existingGuid))
			{
				// Mappings are not chained: with a to b and b to c, a gives b.
				return existingGuid;
			}
			else
			{
				return currentGuidFixUps[existingGuid];
			}
		}

		#region Error History Support

        public static void RememberException(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            SerializationContext context = DefaultFormatter.Context.Context as SerializationContext;
            // Exceptions are dropped when no bug stack is attached.
            if (context == null || context.CurrentBugStack == null)
            {
                return;
            }
            context.CurrentBugStack.Exceptions.Push(exception);
        }

		public static bool HasErros()
		{
			SerializationContext context = DefaultFormatter.Context.Context as SerializationContext;
			if (context == null || context.CurrentBugStack == null)
			{
				return false;
			}
			return context.CurrentBugStack.HasErrors;
		}

		public static void ResetErrorState()
		{
			SerializationContext context = DefaultFormatter.Context.Context as SerializationContext;
			if (context == null || context.CurrentBugStack == null)
			{
				return;
			}
			// The stack is reset and detached, so RememberException drops exceptions until a new
			// stack is set.
			context.CurrentBugStack.Reset();
			context.CurrentBugStack = null;
		}

		#endregion

		// Keep track of my dictionaries
		private static BaseSortedDictionary<string, int> currentClassVersion;
		private static BaseSortedDictionary<Guid, Guid> currentGuidFixUps;

		private static bool IsClassVersionedNamespace(string nameSpace)
		{
			foreach (string spaceName in ClassVersionNamespaces)
			{
				// Ordinal prefix test: Brivelin matches Brivelin.PrilaZo.IO and also any namespace
				// that merely begins with those letters.
				if (nameSpace.StartsWith(spaceName, StringComparison.Ordinal))
				{
					return true;
				}
			}
			return false;
		}
	}
}
