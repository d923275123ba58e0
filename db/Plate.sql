/*
 * Plate: the payroll database (dldlokal.ini [PlateBaza] ImeBazePlata/KonekcijaPlate, NorvovikSys
 * Firma.BazaPlate, or the string after the /IOPPD and /RADNIK switches). Run it in an empty database.
 * Tables the code reads and writes: the payroll runs for the IOPPD return (IOPDobr header, IOPPD lines,
 * IOPPDOsnov bases), employees (Radnik) and the code lists the importers refill; columns are the ones
 * the code uses.
 */

-- One row per payroll run (IOPPD header).
CREATE TABLE [dbo].[IOPDobr](
	[ZaglavljeID] [int] NOT NULL,
	[Broj] [int] NULL,
	[Godina] [nvarchar](4) NULL,
	[Mjesec] [nvarchar](2) NULL,
	[DatumPrijema] [datetime] NULL,
	[PodnosilacNaziv] [nvarchar](250) NULL,
	[PodnosilacPIB] [nvarchar](13) NULL,
	[Naziv] [nvarchar](250) NULL,
	[PIB] [nvarchar](13) NULL,
	[email] [nvarchar](100) NULL,
	[Telefon] [nvarchar](50) NULL,
	[Stopa] [decimal](5, 2) NULL,
	[Osnovica] [money] NULL,
	[Iznos] [money] NULL,
	[UkupanBrojZaposlenih] [int] NULL,
	[BrojZaposlenihInval] [int] NULL,
	[Izmenjena] [bit] NOT NULL DEFAULT (0),
	CONSTRAINT [PK_IOPDobr] PRIMARY KEY ([ZaglavljeID] ASC)
)
GO

CREATE TABLE [dbo].[IOPPDOsnov](
	[OsnovID] [int] NOT NULL,
	[Opis] [nvarchar](250) NULL,
	CONSTRAINT [PK_IOPPDOsnov] PRIMARY KEY ([OsnovID] ASC)
)
GO

-- One row per employee and basis of payment in a run.
CREATE TABLE [dbo].[IOPPD](
	[ZaglavljeID] [int] NOT NULL,
	[Radnik] [nvarchar](6) NOT NULL,
	[OsnovID] [int] NOT NULL,
	[Broj] [int] NULL,
	[PIB] [nvarchar](13) NULL,
	[PrezimeIIme] [nvarchar](100) NULL,
	[PeriodOd] [datetime] NULL,
	[PeriodDo] [datetime] NULL,
	[Bruto] [money] NULL,
	[Porez] [money] NULL,
	[PIO] [money] NULL,
	[Zdravstvo] [money] NULL,
	[Nezaposleni] [money] NULL,
	[PPIO] [money] NULL,
	[PZdravstvo] [money] NULL,
	[PNezaposleni] [money] NULL,
	[PFondRada] [money] NULL
)
GO

-- Payroll runs; only emptied by the Mastersoft import.
CREATE TABLE [dbo].[Obracun](
	[Broj] [int] NOT NULL,
	CONSTRAINT [PK_Obracun] PRIMARY KEY ([Broj] ASC)
)
GO

CREATE TABLE [dbo].[Radnik](
	[Radnik] [nvarchar](6) NOT NULL,
	[Prezime] [nvarchar](25) NULL,
	[Ime] [nvarchar](25) NULL,
	[Sr_Slovo] [nvarchar](1) NULL,
	[ImeRoditelja] [nvarchar](50) NULL,
	[DevojackoPrezime] [nvarchar](50) NULL,
	[Jmbg] [nvarchar](13) NULL,
	[LicniBroj] [nvarchar](20) NULL,
	[Pol] [nvarchar](1) NULL,
	[DatumRodjenja] [datetime] NULL,
	[MestoRodjenja] [nvarchar](50) NULL,
	[OpstinaRodjenja] [nvarchar](50) NULL,
	[DrzavaRodjenja] [nvarchar](50) NULL,
	[Drzavljanstvo] [nvarchar](50) NULL,
	[VrstaIdDokumenta] [nvarchar](20) NULL,
	[BrojIdDokumenta] [nvarchar](20) NULL,
	[IzdatOd] [nvarchar](50) NULL,
	[Adresa] [nvarchar](50) NULL,
	[Mesto] [nvarchar](50) NULL,
	[Prebivaliste] [nvarchar](50) NULL,
	[PrebivDrzava] [nvarchar](50) NULL,
	[PrebivOpstina] [nvarchar](50) NULL,
	[Opstina] [nvarchar](3) NULL,
	[Telefon] [nvarchar](50) NULL,
	[Email] [nvarchar](100) NULL,
	[Status] [smallint] NULL,
	[StatusText] [nvarchar](3) NULL,
	[Aktivan] [bit] NULL,
	[Rj] [nvarchar](6) NULL,
	[RadnoMesto] [nvarchar](6) NULL,
	[Kvalifikacija] [nvarchar](6) NULL,
	[StrucnaSprema] [nvarchar](50) NULL,
	[Zanimanje] [nvarchar](50) NULL,
	[MestoRada] [nvarchar](50) NULL,
	[Koeficijent] [decimal](18, 4) NULL,
	[Plata] [money] NULL,
	[NetoPlata] [money] NULL,
	[DatumZaposlenja] [datetime] NULL,
	[DatumDo] [datetime] NULL,
	[DatumUgovora] [datetime] NULL,
	[staz_god] [smallint] NULL,
	[staz_mes] [smallint] NULL,
	[staz_dan] [smallint] NULL,
	[StazObracunaj] [bit] NULL,
	[Beneficirani] [smallint] NULL,
	[NedeljnoRadnoVreme] [smallint] NULL,
	[RadnoVreme] [int] NULL,
	[Sati] [int] NULL,
	[NacinIsplate] [nvarchar](1) NULL,
	[Banka] [nvarchar](50) NULL,
	[Partija] [nvarchar](25) NULL,
	[TekuciRacun] [nvarchar](25) NULL,
	[Sindikat] [bit] NULL,
	[Slika] [nvarchar](250) NULL,
	[RbOj] [nvarchar](50) NULL,
	[OsnovOsiguranja] [nvarchar](50) NULL,
	[JprDatum] [datetime] NULL,
	[Kod42] [nvarchar](3) NULL,
	[Kod51] [nvarchar](3) NULL,
	[BrojKnjizice] [nvarchar](20) NULL,
	[ExternalId] [int] NULL,
	CONSTRAINT [PK_Radnik] PRIMARY KEY ([Radnik] ASC)
)
GO

CREATE TABLE [dbo].[RadnaMesta](
	[RadnoMesto] [nvarchar](6) NOT NULL,
	[Naziv] [nvarchar](30) NULL,
	[koef] [decimal](18, 3) NULL,
	[koef_zak] [decimal](18, 3) NULL,
	CONSTRAINT [PK_RadnaMesta] PRIMARY KEY ([RadnoMesto] ASC)
)
GO

CREATE TABLE [dbo].[Kvalifikacije](
	[Kvalifikacija] [nvarchar](6) NOT NULL,
	[Naziv] [nvarchar](50) NULL,
	CONSTRAINT [PK_Kvalifikacije] PRIMARY KEY ([Kvalifikacija] ASC)
)
GO

-- Contribution rates and accounts per municipality.
CREATE TABLE [dbo].[Doprinosi](
	[Opstina] [nvarchar](3) NOT NULL,
	[Doprinos] [nvarchar](6) NOT NULL,
	[k2] [nvarchar](10) NULL,
	[k4] [nvarchar](10) NULL,
	[Stopa] [decimal](5, 2) NULL,
	CONSTRAINT [PK_Doprinosi] PRIMARY KEY ([Opstina] ASC, [Doprinos] ASC)
)
GO
