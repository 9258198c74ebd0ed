/*
 * Checks a license key through SevLockApi: it initializes the API with three decrypted strings,
 * starts it with the key, marks it expired on result code 7 or on overuse of days, and returns
 * true only when StartUp returned 1.
 */
namespace Licensing
{
	internal sealed class LicenseValidator
	{
		internal static bool ValidateLicense(string licenseKey, int allowedDays)
		{
			Brivelin.PrilaZo.Win32.SevLockApi.Init(Brivelin.PrilaZo.IO.CryptoHelper.DecryptString("4065843C32FEAD202A17907FFE113F9D29DAC00E53EC11792870605354104527"), Brivelin.PrilaZo.IO.CryptoHelper.DecryptString("A6F52CFC42F8B8AC896E47A8D2AFB0F062CEBF008E5081E2D5EA508F429AA7A5"), Brivelin.PrilaZo.IO.CryptoHelper.DecryptString("E2792376A2872AC0F4754FC61E508D968729DC900E26DAE65FD7148A18EFBF58"));
			int result = Brivelin.PrilaZo.Win32.SevLockApi.StartUp(licenseKey);
			if (result == 7)
			{
				Brivelin.PrilaZo.Win32.SevLockApi.SetExpired(1);
			}
			// Expiry is set once DaysUsed passes allowedDays (30 allowed, 31 used gives -1), yet
			// the return value rests on StartUp's result alone.
			if (allowedDays - Brivelin.PrilaZo.Win32.SevLockApi.DaysUsed() < 0)
			{
				Brivelin.PrilaZo.Win32.SevLockApi.SetExpired(1);
			}
			if (result == 1)
			{
				return true;
			}
			return false;
		}
	}
}
