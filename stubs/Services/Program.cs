// Stand-in for the remote services Norvovik calls (started with --urls http://127.0.0.1:PORT).
// Each service maps its own endpoints in its own file; add new ones beside Efi/.
using Services.Efi;
using Services.Mail;
using Services.Licenca;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSingleton<EfiStanje>();
Posta.Registruj(builder);
var app = builder.Build();

EfiServis.Mapiraj(app);
VerifyInvoiceServis.Mapiraj(app);
Services.Arhiva.ArhivaRacuna.Mapiraj(app);
Posta.Mapiraj(app);
LicencaServis.Mapiraj(app);
Services.Azuriranje.UpdateServer.Mapiraj(app);
Services.Tk.TkServis.Mapiraj(app);
Services.BankovniRacuni.RacuniServis.Mapiraj(app);
Services.NorvovikLog.LogServis.Mapiraj(app);
Services.Arhiva.ArhivaKnjiga.Mapiraj(app);
Services.Irms.IrmsServis.Mapiraj(app);
Services.Pos.PosServis.Mapiraj(app);

app.MapGet("/", () => "Norvovik stand-in services");
app.Run();
