/*
 * Answers whether the application runs as a demo; the shown check returns true.
 */
namespace Norvovik.Util.Updater
{
	/// <summary>
	/// Klasa sa statičkim funkcijama koje proveravaju da li se demo ili puna verzija nalazi
	/// u upotrebi.
	/// </summary>
	public class ApplicationLicense
	{

		public static bool IsDemoVersion()
		{
			return true;
		}

	}
}
