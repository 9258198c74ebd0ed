using System;
using System.Collections.Generic;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Editing.Wizards
{
	/// <summary>
	/// Dialog data class that provides the dialog with all required data.
	/// This class represents the data of the dialog page
	/// that allows to choose the data type to be filtered.
	/// </summary>
	public class ChooseTypeData : CyDialogData, ICyWizardPageProvider
	{
		#region private member variables

		private readonly TypeList m_objectTypes;

		#endregion

		#region constructors

		/// <summary>
		/// Starts empty until SetDefaults or a copy fills it. IsUnique keeps each type only once.
		/// </summary>
		public ChooseTypeData()
		{
			m_objectTypes = new TypeList();
			m_objectTypes.IsUnique = true;
		}

		public ChooseTypeData(ChooseTypeData source)
			: base(source)
		{
			m_objectTypes = (TypeList) source.m_objectTypes.Clone();
		}

		#endregion

		#region public properties

		public TypeList ObjectTypes
		{
			get { return m_objectTypes; }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Replaces the current list with the types the application categories supply.
		/// </summary>
		public void SetDefaults()
		{
			m_objectTypes.Clear();
			Application.Categories.FillTypeList(m_objectTypes);
		}

		#endregion

		#region implementation of abstract CyDialogData

		/// <summary>
		/// The readonly list is cleared and refilled rather than replaced, so references already
		/// taken from ObjectTypes stay current.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			// check arguments
			if (object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			// check references
			if (object.ReferenceEquals(destination, this))
				return;

			// check the parameter type
			ChooseTypeData typedDestination = destination as ChooseTypeData;
			if (typedDestination == null)
				throw new BaseArgumentException("Parameter has not type 'ChooseTypeData'.", "destination");

			// replace the previous and the new data
			typedDestination.m_objectTypes.Clear();
			typedDestination.m_objectTypes.AddRange(m_objectTypes);
		}

		#region ICyWizardPageProvider interface implementation

		public bool AddWizardPages(CyWizardPageArgs args)
		{
			if (args == null)
				return false;

			ChooseTypePage chooseTypePage = new ChooseTypePage();
			chooseTypePage.SetDataReference(this);
			args.WizardDialog.AddWizardPage(chooseTypePage);

			return true;
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			return new ChooseTypeData(this);
		}

		#endregion

		#endregion
	}
}
