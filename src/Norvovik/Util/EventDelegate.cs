/*
 * Declares delegate types for error, message, progress and transfer events and for parameterless
 * and boolean callbacks. Progress and transfer handlers share the same event-args type.
 */
using System;
using Norvovik.Util.Data;
namespace Norvovik.Util
{
	/// <summary>
	/// Delegate za event OnGreska
	/// </summary>
	public delegate void GreskaEventHandler(object sender,GreskaEventArgs e);
	
	public delegate void PorukaEventHandler(object sender, string poruka);
	
	public delegate void ProgresEventHandler(object sender, PrenosProgressCancelEventArgs e);

	public delegate void PrenosEventHandler(object sender, PrenosProgressCancelEventArgs e);

	public delegate void PrazanEventHandler();

	public delegate bool PrazanBoolEventHandler();
	
	public delegate void EnableDisableEventHandler(bool e);

}
