/*
 * Tags each telemetry item with the subscriber's Naziv and Sifra from My.Pretplata; while that is
 * null, items go out untagged.
 */
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility;

namespace Norvovik;

internal class TelemetryInitializer : ITelemetryInitializer
{
	public void Initialize(ITelemetry telemetry)
	{
		if (My.Pretplata != null)
		{
			telemetry.Context.GlobalProperties["NorvovikKorisnik"] = My.Pretplata.Naziv;
			telemetry.Context.GlobalProperties["NorvovikPartner"] = My.Pretplata.Sifra;
		}
	}
}
