// Stand-in for the remote services Norvovik calls (started with --urls http://127.0.0.1:PORT).
// Each service maps its own endpoints in its own file; add new ones beside Efi/.
using Services.Efi;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSingleton<EfiStanje>();
var app = builder.Build();

EfiServis.Mapiraj(app);
VerifyInvoiceServis.Mapiraj(app);

app.MapGet("/", () => "Norvovik stand-in services");
app.Run();
