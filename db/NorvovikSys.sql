/*
 * NorvovikSys: the system database (norvovik.ini [Norvovik ProBaza] SisBaza = "<server>;Initial Catalog=NorvovikSys").
 * Companies (Firma), their yearly book databases (Godine), the licence table, subscriber, settings,
 * certificates, payroll company copies and ini values kept in the database. Run it in an empty
 * database of that name. Columns are the ones the code reads and writes.
 * NorvovikKorisnik and Firma.NorvovikFirmaId, RedGuid and NorvovikKorisnikId are not here:
 * NorvovikSys.GetPretplatnik creates the table, adds the columns and writes its first row together.
 * NorvovikSettings, Sertifikati and FirmaPlate are also created by the code when missing; they are
 * here in the code's own form because some readers use them without creating them.
 */

CREATE TABLE [dbo].[Firma](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Sifra] [nvarchar](6) NOT NULL,
	[Firma] [nvarchar](250) NULL,
	[Ime] [nvarchar](250) NULL,
	[Mesto] [nvarchar](20) NULL,
	[Adresa] [nvarchar](50) NULL,
	[Telefon] [nvarchar](50) NULL,
	[Fax] [nvarchar](30) NULL,
	[Pib] [nvarchar](14) NULL,
	[RegBroj] [nvarchar](15) NULL,
	[ZiroRacun] [nvarchar](25) NULL,
	[Banka] [nvarchar](50) NULL,
	[ZiroRacun1] [nvarchar](22) NULL,
	[Banka1] [nvarchar](30) NULL,
	[ZiroRacun2] [nvarchar](22) NULL,
	[Banka2] [nvarchar](30) NULL,
	[ZiroRacun3] [nvarchar](22) NULL,
	[Banka3] [nvarchar](30) NULL,
	[SifraDelatnosti] [nvarchar](6) NULL,
	[Direktor] [nvarchar](150) NULL,
	[PibRadnika] [nvarchar](13) NULL,
	[Email] [nvarchar](100) NULL,
	[Registracija] [nvarchar](15) NULL,
	[Aktivno] [bit] NOT NULL DEFAULT (1),
	[Baza] [nvarchar](250) NULL,
	[BazaPlate] [nvarchar](250) NULL,
	[Konfiguracija] [nvarchar](100) NULL,
	[Slika] [nvarchar](250) NULL,
	[Pecat] [nvarchar](250) NULL,
	[DatumPdv] [datetime] NULL,
	CONSTRAINT [PK_Firma] PRIMARY KEY ([Id] ASC)
)
GO

CREATE TABLE [dbo].[Godine](
	[Sifra] [nvarchar](6) NOT NULL,
	[Godina] [nvarchar](4) NOT NULL,
	[Baza] [nvarchar](250) NOT NULL,
	[Konekcija] [nvarchar](250) NULL,
	CONSTRAINT [PK_Godine] PRIMARY KEY ([Sifra] ASC, [Godina] ASC)
)
GO

CREATE TABLE [dbo].[norvovik_licence](
	[Code] [nvarchar](50) NOT NULL,
	[Kljuc] [nvarchar](100) NULL,
	[Wstation] [nvarchar](50) NOT NULL,
	[Program] [nvarchar](20) NOT NULL
)
GO

CREATE TABLE [dbo].[NorvovikSettings](
	[Id] [int] NOT NULL IDENTITY(1,1),
	[Name] [nvarchar](128) NOT NULL,
	[Value] [nvarchar](2048) NOT NULL,
	[ProviderName] [nvarchar](64) NULL,
	[ProviderKey] [nvarchar](64) NULL,
CONSTRAINT [PK_NorvovikSettings] PRIMARY KEY (Id ASC) )
GO
CREATE UNIQUE NONCLUSTERED INDEX [IX_NorvovikSettings_Name_ProviderName_ProviderKey] ON [dbo].[NorvovikSettings]
(
	[Name] ASC,
	[ProviderName] ASC,
	[ProviderKey] ASC
)
WHERE ([ProviderName] IS NOT NULL AND [ProviderKey] IS NOT NULL)
GO

CREATE TABLE [dbo].[Sertifikati](
	[Pib] [varchar](13) NOT NULL,
	[Stamp] [bit] NOT NULL,
	[FileName] [nvarchar](250) NULL,
	[ValidTo] [datetime] NULL,
	[Base64] [nvarchar](max) NULL,
	[Thumbprint] [varchar](40) NULL,
	[Password] [nvarchar](20) NOT NULL,
	[Name] [nvarchar](250) NULL,
	CONSTRAINT [PK_Sertifikati] PRIMARY KEY ([Pib] ASC, [Stamp] ASC)
)
GO

create table FirmaPlate (Id int identity(1, 1), Sifra nvarchar(6), Naziv nvarchar(250), Ime nvarchar(250), Mesto nvarchar(100), Adresa nvarchar(100), Pib nvarchar(14), RegBroj nvarchar(15), Pdv nvarchar(15), MaticniBroj nvarchar(15), Direktor nvarchar(150), PibRadnika nvarchar(13), ZiroRacun nvarchar(25), ZiroRacun1 nvarchar(25), ZiroRacun2 nvarchar(25), Banka nvarchar(50), Banka1 nvarchar(50), Banka2 nvarchar(50), Telefon nvarchar(50), Fax nvarchar(30), SifraDelatnosti nvarchar(6), SifraPoslovnice nvarchar(3), Opstina nvarchar(50), Baza nvarchar(250), BazaPlate nvarchar(250), Slika nvarchar(250), Pecat nvarchar(250), Email nvarchar(150), Konfiguracija nvarchar(100))
GO

-- Ini values kept in the database (IniDb); its presence switches Ini.GetINIValue to ask here first.
CREATE TABLE [dbo].[Ini](
	[Fajl] [nvarchar](100) NOT NULL,
	[Sekcija] [nvarchar](100) NOT NULL,
	[Kljuc] [nvarchar](100) NOT NULL,
	[Vrijednost] [nvarchar](1000) NULL,
	CONSTRAINT [PK_Ini] PRIMARY KEY ([Fajl] ASC, [Sekcija] ASC, [Kljuc] ASC)
)
GO
