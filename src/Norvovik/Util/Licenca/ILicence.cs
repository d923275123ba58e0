using System;

namespace Norvovik.Util.Licenca
{
	/// <summary>
	/// Interface for the Licence class
	/// </summary>
	interface ILicence
	{
		/// <summary>
		/// Gets the date at which the trial period will expire
		/// </summary>
		/// <returns>String representation of the datetime</returns>
		string GetExpireDate();
		/// <summary>
		/// Gets the uneque hardware code for this machine
		/// </summary>
		/// <returns>Unique hardware code for this machine as a string</returns>
		string GetHardwareCode();
		/// <summary>
		/// Gets or sets the Hardware code
		/// </summary>
		string HardwareCode { get; set; }

		/// <summary>
		/// Gets or sets the name of the licence server that registers your software
		/// </summary>
		string HostURL { get; set; }

		/// <summary>
		/// Determines if the software has been registered on this machine
		/// </summary>
		/// <returns>Returns <c>True</c> if the software has been registered on this machine else it returns <c>False</c></returns>
		bool IsRegistered();

		/// <summary>
		/// Determines if the licence type is a trial licene
		/// </summary>
		/// <returns>Returns <c>True</c> if the licence is a trial licence else returns <c>False</c></returns>
		bool IsTrial();

		/// <summary>
		/// Determines if a trial period has expired
		/// </summary>
		/// <returns>Returns <c>True</c> if the trial period has expired else returns <c>False</c></returns>
		bool IsTrialExpired();

		/// <summary>
		/// Registers the user
		/// </summary>
		/// <param name="sKod">Licence key</param>
		/// <returns>Returns <c>True</c> if licence key is valid</returns>
		bool RegisterUser(string sKod);

		/// <summary>
		/// Sets the component as a trial installation
		/// </summary>
		void SetTrial();

		/// <summary>
		/// Sets the component as a trial installation
		/// </summary>
		/// <param name="iDana">The number of days that the trial licence is applicable</param>
		void SetTrial(int iDana);

		/// <summary>
		/// Gets or sets the name of the software
		/// </summary>
		string SoftwareName { get; set; }
		/// <summary>
		/// Unregisters the user resetting the application to trial mode if applicable.
		/// </summary>
		void UnRegisterUser();

		/// <summary>
		/// Validates the licence 
		/// </summary>
		/// <param name="scCode">Licence code</param>
		/// <param name="sHadrwareKey">Unique Hardware code</param>
		/// <returns></returns>
		string ValidateLicence(string scCode, string sHadrwareKey);
	}
}
