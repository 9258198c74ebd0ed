/*
 * Builds the plug-in list from the "plugins" configuration section and, on first load, records
 * which concrete types in each plug-in's assembly implement IBaseObject. LoadPlugIns asks the
 * configuration system for the section, which runs Create over the section's XML. Create
 * instantiates each listed type and keeps those that implement IPlugIn. Errors are shown in a
 * message box rather than thrown. LoadedPlugIns stays null until LoadPlugIns has run.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Xml;
using System.Reflection;
using Brivelin.CyCore.Collections;
using Brivelin.CyPlugIn;

namespace Brivelin.CyCore.PlugIn
{
	public class SectionHandlerPlugInProvider : IConfigurationSectionHandler, IPlugInProvider
	{
		#region Variables

		private PlugInDataList _plugIns = null;

		#endregion
		
		#region Constructor(s)
		
		public SectionHandlerPlugInProvider()
		{
		}
		
		#endregion

		#region Implement IConfigurationSectionHandler

		public object Create(object parent, object configContext, XmlNode section)
		{
			PlugInDataList plugIns = new PlugInDataList();
			
			foreach(XmlNode item in section.ChildNodes)
			{
				try
				{
                    // Nodes without attributes, such as comments or text, and elements without a
                    // type attribute are skipped silently.
                    if (item.Attributes != null && item.Attributes["type"] != null)
					{
						string typeName = item.Attributes["type"].Value;

						// An unresolvable name makes Type.GetType return null, so CreateInstance
						// throws. The node is reported and the loop moves on to the next node.
						object plugInObject = Activator.CreateInstance(Type.GetType(typeName));

						IPlugIn plugIn = plugInObject as IPlugIn;
						if (plugIn != null)
						{
							plugIns.Add(new PlugInData(plugIn));
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
                }
            }

		    return plugIns; 
		}

		#endregion
		
		#region Implement IPlugInProvider

		public PlugInDataList LoadedPlugIns
		{
			get { return this._plugIns; }
		}

        public void LoadPlugIns()
        {
            // Loading happens once, and later calls keep the first list.
            if (this._plugIns == null)
            {
				try
				{
                    try
                    {
						this._plugIns = ConfigurationManager.GetSection("plugins") as PlugInDataList;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
				}
                finally
                {
                    // If the section was missing, failed, or did not yield a PlugInDataList, an
                    // empty list is stored so that LoadedPlugIns is non-null afterwards.
                    if (this._plugIns == null)
                    {
						this._plugIns = new PlugInDataList();
                    }
                    else
                    {
                        foreach(PlugInData item in this._plugIns)
                        {
                            IPlugIn plugIn = item.PlugIn;

                            Type type = plugIn.GetType();

                            Assembly plugInAssembly = type.Assembly;

                            // Every type in the assembly is scanned, so two plug-ins from one
                            // assembly each receive the same set.
                            TypeList plugInTypes = new TypeList(plugInAssembly.GetTypes());
                            
							foreach(Type plugInType in plugInTypes)
                            {
                                // GetInterfaces includes inherited interfaces, so subclasses of an
                                // IBaseObject implementer qualify too.
                                foreach(Type plugInInterface in plugInType.GetInterfaces())
                                    if (plugInInterface.Equals(typeof(IBaseObject)))
                                        if (!plugInType.IsAbstract)
											item.BaseObjects.Add(plugInType);
                            }
                        }
                    }
                }
            }
        }
            
		#endregion
    }
}
