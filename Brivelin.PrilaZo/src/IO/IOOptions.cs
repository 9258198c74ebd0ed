using System.Collections;
using System.Windows.Forms;
using Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.PrilaZo.IO
{
    /// <summary>
    /// Zentrale Objektklasse für IO-Anwendungsoptionen.
    /// </summary>
    public abstract class IOOptions : PropertyContainer
    {
        #region Variablen
        /// <summary>
        /// Shared by the string indexer and the property-definition callbacks, so a value set
        /// through one is read back through the other.
        /// </summary>
        private readonly Hashtable properties;
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Erstellt eine neue IO-Optionen-Instanz.
        /// </summary>
        public IOOptions()
        {
            properties = new Hashtable();
        }

        #endregion

        /// <summary>
        /// Liest oder setzt den <see cref="IOOptions"/> <see cref="Hashtable"/>-Eintrag mit dem angegebenen Schlüssel.
        /// </summary>
        public object this[string key]
        {
            get
            {
                // Hashtable yields null for a missing key instead of throwing, so an unknown
                // option reads as null.
                return properties[key];
             }
            set
            {
                properties[key] = value;
            }
        }

        #region Funktionen

        /// <summary>
        /// Eine partielle Umsetzung der <see cref="PropertyContainer.OnGetValue"/>-Methode
        /// für das Abrufen des Wertes, der dem Eigenschaft-Schlüssel zugeordnet ist.
        /// </summary>
        /// <param name="e">Eine <see cref="PropertyDefinitionEventArgs"/> mit den vorhandenen Daten.</param>
        public override void OnGetValue(PropertyDefinitionEventArgs e)
        {
            // The value is filled in before the base call, so base handling already sees the
            // stored value.
            e.Value = properties[e.Property.Key];
            base.OnGetValue(e);
        }

        /// <summary>
        /// Eine partielle Umsetzung der <see cref="PropertyContainer.OnSetValue"/>-Methode
        /// für das Setzen eines Wertes, der dem Eigenschaft-Schlüssel zugeordnet ist.
        /// </summary>
        /// <param name="e">Eine <see cref="PropertyDefinitionEventArgs"/> mit den vorhandenen Daten.</param>
        public override void OnSetValue(PropertyDefinitionEventArgs e)
        {
            // Stored before the base call, so base handling runs after the table has been updated.
            properties[e.Property.Key] = e.Value;
            base.OnSetValue(e);
        }
        #endregion
    }
}
