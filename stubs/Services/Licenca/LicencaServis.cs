// Stand-in for the licence server (NorvovikSys.ValidateLicence: GET <server>/data2/validate.aspx?scode=..&skljuc=..).
// It ALWAYS refuses: the program takes a licence as confirmed only when the answer starts with "1", and this
// answers "0" to every code, so no licence is ever confirmed against it.
namespace Services.Licenca;

public static class LicencaServis
{
    public static void Mapiraj(WebApplication app)
    {
        app.MapGet("/data2/validate.aspx", () => Results.Text("0"));
    }
}
