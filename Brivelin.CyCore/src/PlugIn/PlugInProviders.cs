using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Brivelin.CyPlugIn;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.PlugIn
{
	/// <summary>
	/// A loaded plug-in with the document object types (IBaseObject classes) its assembly brings.
	/// </summary>
	public class PlugInData
	{
		private readonly IPlugIn plugIn;
		private readonly TypeList baseObjects = new TypeList();

		public PlugInData(IPlugIn plugIn)
		{
			this.plugIn = plugIn;
			baseObjects.IsUnique = true;
		}

		public IPlugIn PlugIn { get { return plugIn; } }

		public TypeList BaseObjects { get { return baseObjects; } }

		/// <summary>Records the non-abstract IBaseObject types of the plug-in's assembly.</summary>
		internal void CollectBaseObjectTypes()
		{
			foreach (Type type in plugIn.GetType().Assembly.GetTypes())
			{
				if (!type.IsAbstract && typeof(IBaseObject).IsAssignableFrom(type))
				{
					baseObjects.Add(type);
				}
			}
		}

		/// <summary>Creates a plug-in of a type; a failure goes to the host's load exception stack.</summary>
		internal static PlugInData Create(Type type, string name)
		{
			try
			{
				IPlugIn plugIn = Activator.CreateInstance(type) as IPlugIn;
				if (plugIn == null)
				{
					return null;
				}
				PlugInData data = new PlugInData(plugIn);
				data.CollectBaseObjectTypes();
				return data;
			}
			catch (Exception ex)
			{
				CyPlugInHost.LoadExceptionStack.Exceptions.Push(new PlugInLoadException(name, ex));
				return null;
			}
		}
	}

	/// <summary>
	/// Loads the plug-ins an XML file lists: every element with a "type" attribute
	/// ("Namespace.Class, Assembly") names one; assemblies are looked for beside the file.
	/// A missing file lists no plug-ins.
	/// </summary>
	public class XmlFilePlugInProvider : IPlugInProvider
	{
		private readonly string fileName;
		private PlugInDataList plugIns;

		public XmlFilePlugInProvider(string fileName)
		{
			this.fileName = fileName;
		}

		public PlugInDataList LoadedPlugIns { get { return plugIns; } }

		public void LoadPlugIns()
		{
			if (plugIns != null)
			{
				return;
			}
			plugIns = new PlugInDataList();
			if (!File.Exists(fileName))
			{
				return;
			}

			XmlDocument document = new XmlDocument();
			try
			{
				document.Load(fileName);
			}
			catch (Exception ex)
			{
				CyPlugInHost.LoadExceptionStack.Exceptions.Push(new PlugInLoadException(fileName, ex));
				return;
			}
			foreach (XmlNode node in document.SelectNodes("//*[@type]"))
			{
				string typeName = node.Attributes["type"].Value;
				try
				{
					Type type = Type.GetType(typeName);
					int comma = typeName.IndexOf(',');
					if (type == null && comma > 0)
					{
						string assemblyFile = Path.Combine(Path.GetDirectoryName(fileName), typeName.Substring(comma + 1).Trim() + ".dll");
						type = Assembly.LoadFrom(assemblyFile).GetType(typeName.Substring(0, comma).Trim(), true);
					}
					if (type == null)
					{
						throw new TypeLoadException(typeName);
					}
					PlugInData data = PlugInData.Create(type, typeName);
					if (data != null)
					{
						plugIns.Add(data);
					}
				}
				catch (Exception ex)
				{
					CyPlugInHost.LoadExceptionStack.Exceptions.Push(new PlugInLoadException(typeName, ex));
				}
			}
		}
	}

	/// <summary>
	/// Finds plug-ins by looking into every assembly of a folder for public classes that implement
	/// <see cref="IPlugIn"/> and can be created without arguments.
	/// </summary>
	public class DynamicFindPlugInProvider : IPlugInProvider
	{
		private readonly string folder;
		private PlugInDataList plugIns;

		public DynamicFindPlugInProvider(string folder)
		{
			this.folder = folder;
		}

		public PlugInDataList LoadedPlugIns { get { return plugIns; } }

		public void LoadPlugIns()
		{
			if (plugIns != null)
			{
				return;
			}
			plugIns = new PlugInDataList();
			if (!Directory.Exists(folder))
			{
				return;
			}

			foreach (string file in Directory.GetFiles(folder, "*.dll"))
			{
				Type[] types;
				try
				{
					types = Assembly.LoadFrom(file).GetExportedTypes();
				}
				catch (Exception ex)
				{
					CyPlugInHost.LoadExceptionStack.Exceptions.Push(new PlugInLoadException(Path.GetFileNameWithoutExtension(file), ex));
					continue;
				}
				foreach (Type type in types)
				{
					if (type.IsClass && !type.IsAbstract && typeof(IPlugIn).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
					{
						PlugInData data = PlugInData.Create(type, type.FullName);
						if (data != null)
						{
							plugIns.Add(data);
						}
					}
				}
			}
		}
	}
}
