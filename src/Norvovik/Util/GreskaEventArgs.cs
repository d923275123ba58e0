using System;

namespace Norvovik.Util
{
	/// <summary>
	/// Podaci za event OnGreska (GreskaEventHandler).
	/// </summary>
	public class GreskaEventArgs : EventArgs
	{
	}
}
