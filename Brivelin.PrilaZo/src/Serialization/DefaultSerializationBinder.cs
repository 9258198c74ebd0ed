/*
 * Maps the type and assembly names recorded in a serialized stream to a loadable Type. Certain
 * "0."-prefixed short names become full type names. Names outside System/Microsoft/mscorlib lose
 * their version details, in the assembly name and in generic arguments. Bare System and Microsoft
 * assembly names get full identities. Failed lookups try two renames and then fall back to
 * typeof(object).
 */
using System;

namespace Brivelin.PrilaZo.Serialization
{
    public class DefaultSerializationBinder : System.Runtime.Serialization.SerializationBinder
    {
		#region SerializationBinder Members

		/// <summary>
		/// The steps run in order and each may rewrite typeName or assemblyName for the ones after
		/// it. An unresolvable type never yields null: the result is typeof(object).
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
            // Each matching "0."-prefixed key is replaced by one of two full type names. Any other
            // "0." name passes through unchanged.
            if (typeName.StartsWith("0."))
            {
                // Version 0
                if (typeName == "0.\x01")
                {
                    typeName = "Brivelin.PlugIns.SurfaceEditor.BaseSurface";
                }
                else if (typeName == "0.\x03")
                {
                    typeName = "Brivelin.PlugIns.SurfaceEditor.SurfaceProperties";
                }
                else if (typeName == "0.\x61")
                {
                    typeName = "Brivelin.PlugIns.SurfaceEditor.BaseSurface";
                }
                else if (typeName == "0.\x62")
                {
                    typeName = "Brivelin.PlugIns.SurfaceEditor.SurfaceProperties";
                }
            }

			if (!IsKnownNameSpace(typeName))
			{
				int index = assemblyName.IndexOf(",");
				if (index >= 0)
				{
					assemblyName = assemblyName.Substring(0, index);
				}
			}

			// Need to get the version info out of this!
			int stringIndex = typeName.IndexOf("[[");
			if (stringIndex >= 0)
			{
				stringIndex += 2;
				int stringEndIndex = typeName.IndexOf("]]");
				if (stringEndIndex >= 0 && stringEndIndex >= stringIndex)
				{
					string innerType = typeName.Substring(stringIndex, stringEndIndex-stringIndex);
					int assemblyInfoIndex = innerType.IndexOf(",");
					if (assemblyInfoIndex >= 0 && !IsKnownNameSpace(innerType))
					{
						string innerType1 = innerType.Substring(0, assemblyInfoIndex);
						assemblyInfoIndex += ", ".Length;
						string innerType2 = innerType.Substring(assemblyInfoIndex, innerType.Length - assemblyInfoIndex);
						int innerIndex = innerType2.IndexOf(",");
						if (innerIndex >= 0)
						{
							innerType2 = innerType2.Substring(0, innerIndex);
							typeName = typeName.Replace(innerType, string.Format("{0}, {1}", innerType1, innerType2));
						}
					}
				}
			}

			// After trimming, a System* or Microsoft* assembly name without a comma must be one of
			// the listed names. A listed name gets a fixed identity suffix; any other throws
			// BaseNotImplementedException.
			if (assemblyName.StartsWith("System") && assemblyName.IndexOf(",") < 0)
			{
				if (string.Compare(assemblyName, "System.Drawing") == 0)
				{
					const string InfoBlurb = ", Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
					assemblyName = assemblyName + InfoBlurb;
				}
				else if (string.Compare(assemblyName, "System.Windows.Forms") == 0)
				{
					const string InfoBlurb = ", Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
					assemblyName = assemblyName + InfoBlurb;
				}
				else if (assemblyName.IndexOf(",") < 0)
				{
					throw new BaseNotImplementedException(string.Format("Not able to qualify assembly '{0}'!", assemblyName));
				}
			}
			else if (assemblyName.StartsWith("Microsoft") && assemblyName.IndexOf(",") < 0)
			{
				if (string.Compare(assemblyName, "Microsoft.DirectX.DirectInput") == 0)
				{
					const string InfoBlurb = ", Version=1.0.2902.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
					assemblyName = assemblyName + InfoBlurb;
				}
				else if (assemblyName.IndexOf(",") < 0)
				{
					throw new BaseNotImplementedException(string.Format("Not able to qualify assembly '{0}'!", assemblyName));
				}
			}

			Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

			// The retries only change the name's ending. "+" is the CLR separator for a nested
			// type, so "...AreaType" maps to the nested BoundaryType. At most one rename applies,
			// because a name renamed to end in RoomAreaProperties no longer ends in "AreaType".
			if (type == null)
			{
				if (typeName.EndsWith("RoomIIBVProperties"))
				{
					typeName = typeName.Replace("RoomIIBVProperties", "RoomAreaProperties");
					type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
				}

				if (typeName.EndsWith("AreaType"))
				{
					typeName = typeName.Replace("AreaType", "RoomAreaProperties+BoundaryType");
					type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
				}

				// A failed lookup is logged only at Verbose level. Callers then receive
				// typeof(object) rather than null.
				if (type == null)
				{
					if (GlobalConfig.LoggingLevel == LoggingLevelType.Verbose)
					{
						Logging.Log(this, "BindToType", string.Format("Unable to find the type '{0}' in assembly '{1}'!", typeName, assemblyName), LoggingType.Fatal);
					}
					type = typeof(object);
				}
			}

			return type;
		}

		/// <summary>
		/// This is a plain prefix test, so a name such as "SystemX.Foo" also counts as known.
		/// </summary>
		private static bool IsKnownNameSpace(string typeName)
		{
			return	typeName.StartsWith("System") ||
					typeName.StartsWith("Microsoft") ||
					typeName.StartsWith("mscorlib");
		}
		#endregion
	}
}
