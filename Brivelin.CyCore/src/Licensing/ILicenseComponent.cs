namespace Brivelin.CyCore.Licensing
{
	/// <summary>
	/// License state of one application, identified by ApplicationID.
	/// </summary>
	public interface ILicenseComponent
	{
		string ApplicationID
		{
			get;
		}

		bool IsLicensed 
		{
			get;
		}

		bool TrialExpired 
		{
			get;
		}

		int TrialDaysLeft 
		{
			get;
		}

		// Returns a CyResult definition value from ConfigConstants
		// represented as Int.
		int ReadLicenseFile(string path);
	}
}
