using System;
using System.Reflection;

namespace Brivelin.PrilaZo.Attributes
{
	/// <summary>
	/// Kann zum Attributieren von adressierbaren Eigenschaften genutzt werden.
	/// Erleichtert die nachfolgende Beschreibung und Anzeigemöglichkeiten.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=false)]
	public class AssignablePropertyAttribute : Attribute
	{
		#region Variablen
		private readonly MethodInfo methodInfo;
		private readonly string resourceID;
		private readonly AssignablePropertyType propertyType;
		private Type optionsControlType;
		#endregion

		#region Konstruktoren

		/// <summary>
		/// Erstellt eine neue AssignablePropertyAttribute-Instanz.
		/// </summary>
		/// <param name="resourceProviderType">Der benutzte ResourceManager.</param>
		/// <param name="resourceID">Ressource-Indentifizierung der zu nutzenden Zeichenfolge aus dem ResourceManager.</param>
		/// <param name="propertyType">Der erwartete <see cref="AssignablePropertyType"/>.</param>
		public AssignablePropertyAttribute(Type resourceProviderType, string resourceID, AssignablePropertyType propertyType)
		{
			if (resourceProviderType != null)
			{
				// Looked up by name only. Invoke later passes no target, so GetString must be a
				// public static method that takes the resource ID.
				methodInfo = resourceProviderType.GetMethod("GetString");
			}
			this.resourceID = resourceID;
			this.propertyType = propertyType;
		}

		/// <summary>
		/// Erstellt eine Instanz für eine Eigenschaft, deren eigene zuweisbare Eigenschaften mit angeboten werden.
		/// </summary>
		public AssignablePropertyAttribute(Type resourceProviderType, string resourceID)
			: this(resourceProviderType, resourceID, AssignablePropertyType.Object)
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// Eine lesbare Form der <see cref="Attribute"/>-Daten.<br />
		/// Implementiert die zugrunde liegende Geschäftslogik für das <see cref="Attribute"/>-Beschreibung-Eigenschaft.
		/// </summary>
		public string Description
		{
			get
			{
				if (methodInfo != null)
				{
					string s;
					try
					{
						// A result that isn't a string becomes null and is returned as it is.
						s = methodInfo.Invoke(null, new object[]{this.resourceID}) as string;
					} catch (SystemException sex)
					{
						// On a SystemException the failure is logged and the raw resource ID
						// serves as the description.
						Logging.Log(this, "Description", sex.Message, LoggingType.ExceptionCaught);
						s = this.resourceID;
					}
					return s;
				}
				// Without a provider type or a public GetString method, the resource ID itself is
				// the description.
				return this.resourceID;
			}
		}

		/// <summary>
		/// Der verwendete Eigenschaftstyp.
		/// </summary>
		public AssignablePropertyType PropertyType
		{
			get
			{
				return propertyType;
			}
		}

		/// <summary>
		/// Der <see cref="Type"/> der Komponnente die für das Einstellen der Optionen verwendet wird.
		/// </summary>
		public Type OptionsControlType
		{
			get
			{
				return optionsControlType;
			}
			set
			{
				optionsControlType = value;
			}
		}
		#endregion
	}
}
