/*
 * Knjiga: the company book database, one per firm and year (dldlokal.ini [Norvovik ProBaza] ImeBaze,
 * NorvovikSys Godine.Baza = "<server>;Initial Catalog=<db>"). Run it in an empty database.
 * Tables and views the code reads and writes but never creates; columns are the ones the code uses
 * (SQL text, the model classes it maps, the columns the code's own ALTER statements add, and what the
 * views the code creates (RacuniSviVp21, RacuniSviUsluge21, RacuniRekPDV21, PorezRacuniUslPDV21) need).
 * Tables the code creates itself when missing are not here: ArtikliDobavljac, PartneriKonta,
 * KontoTroskaNeodbitni, ura_1, FakturaPodloga, FakturaPodlogaStavke, Ugovori, UgovorFakture, Ag*,
 * BilansZaglavlje, BilansStavka, BilansStavkaObracunAmortizacije, bilans_arh, bilans_arh_stavka and
 * the procedure fk_bilansSel.
 */

-- Company data, the book's own copy (FakturaUslugeRepository reads it through the book connection).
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
	[Email] [nvarchar](100) NULL,
	[Slika] [nvarchar](250) NULL,
	CONSTRAINT [PK_Firma] PRIMARY KEY ([Id] ASC)
)
GO

CREATE TABLE [dbo].[Period](
	[Godina] [int] NOT NULL,
	[DatumOd] [datetime] NULL,
	[DatumDo] [datetime] NULL,
	[PocetakGodine] [datetime] NULL,
	[PdvDatumDo] [datetime] NULL,
	[RokZaPorez] [int] NULL,
	CONSTRAINT [PK_Period] PRIMARY KEY ([Godina] ASC)
)
GO

/* Code lists */

CREATE TABLE [dbo].[VrstePromena](
	[Promena] [smallint] NOT NULL,
	[OpisPromene] [nvarchar](100) NULL,
	[Ui] [nvarchar](1) NULL,
	[VrstaNaloga] [smallint] NULL,
	[Prefiks] [nvarchar](10) NULL,
	[Broj] [int] NULL,
	[Duzina] [smallint] NULL,
	[KnjigaTK] [bit] NULL,
	[KFinansijsko] [bit] NULL,
	[KnjigaPDV] [bit] NULL,
	[Interni] [bit] NULL,
	[OsnovnaPromena] [smallint] NULL,
	[OpisDokumenta] [nvarchar](100) NULL,
	[Zalihe] [smallint] NULL,
	CONSTRAINT [PK_VrstePromena] PRIMARY KEY ([Promena] ASC)
)
GO

CREATE TABLE [dbo].[Objekat](
	[Objekat] [nvarchar](6) NOT NULL,
	[Naziv] [nvarchar](100) NULL,
	[BuCode] [nvarchar](10) NULL,
	[TcrCode] [nvarchar](10) NULL,
	[Konto] [nvarchar](10) NULL,
	[Trosak] [nvarchar](10) NULL,
	[Realizac] [nvarchar](10) NULL,
	[RealizacijaNS] [nvarchar](10) NULL,
	[Rabat] [nvarchar](10) NULL,
	[RabatNs] [nvarchar](10) NULL,
	[Rabat0] [nvarchar](10) NULL,
	[Tip] [int] NULL,
	[TipCene] [int] NULL,
	CONSTRAINT [PK_Objekat] PRIMARY KEY ([Objekat] ASC)
)
GO

CREATE TABLE [dbo].[Putnici](
	[Putnik] [nvarchar](6) NOT NULL,
	[Ime] [nvarchar](50) NULL,
	CONSTRAINT [PK_Putnici] PRIMARY KEY ([Putnik] ASC)
)
GO

CREATE TABLE [dbo].[Tarife](
	[Tarifa] [nvarchar](4) NOT NULL,
	[TarifaA] [nvarchar](4) NULL,
	[NazivTarife] [nvarchar](100) NULL,
	[ZbirnaStopa] [decimal](5, 2) NULL,
	[Republicki] [decimal](5, 2) NULL,
	[Fazni] [bit] NULL,
	[KontoR] [nvarchar](10) NULL,
	[KontoR_Prenet] [nvarchar](10) NULL,
	[KontoR_VP] [nvarchar](10) NULL,
	[KontoR_MP] [nvarchar](10) NULL,
	CONSTRAINT [PK_Tarife] PRIMARY KEY ([Tarifa] ASC)
)
GO

CREATE TABLE [dbo].[TarifeStope](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Tarifa] [nvarchar](4) NULL,
	[Opis] [nvarchar](100) NULL,
	[Stopa] [decimal](5, 2) NOT NULL,
	[DatumOd] [datetime] NOT NULL,
	[DatumDo] [datetime] NULL,
	[DrzavaId] [int] NULL,
	CONSTRAINT [PK_TarifeStope] PRIMARY KEY ([Id] ASC)
)
GO

CREATE TABLE [dbo].[KontniPlan](
	[Konto] [nvarchar](10) NOT NULL,
	[Opis] [nvarchar](100) NULL,
	[Analitika] [bit] NULL,
	[Kupci] [bit] NULL,
	[Dobavljaci] [bit] NULL,
	[Aktivan] [bit] NULL,
	CONSTRAINT [PK_KontniPlan] PRIMARY KEY ([Konto] ASC)
)
GO

CREATE TABLE [dbo].[Kategorije](
	[Kategorija] [int] NOT NULL,
	[Ime] [nvarchar](100) NULL,
	[Nivo] [int] NOT NULL,
	[Duzina] [int] NULL,
	[Brojac] [int] NULL,
	[Autoinc] [bit] NULL,
	[Prefiks] [nvarchar](10) NULL,
	[Grupa] [int] NULL,
	CONSTRAINT [PK_Kategorije] PRIMARY KEY ([Kategorija] ASC, [Nivo] ASC)
)
GO

/* Partners and articles */

CREATE TABLE [dbo].[Partneri](
	[Partner] [nvarchar](8) NOT NULL,
	[PartnerId] [int] IDENTITY(1,1) NOT NULL,
	[NazivFirme] [nvarchar](100) NULL,
	[Mesto] [nvarchar](50) NULL,
	[BrojPoste] [nvarchar](10) NULL,
	[Ulica] [nvarchar](100) NULL,
	[Ugovor] [nvarchar](20) NULL,
	[Pib] [nvarchar](13) NULL,
	[RegBroj] [nvarchar](15) NULL,
	[Partner2] [nvarchar](8) NULL,
	[Dobavljac] [bit] NULL,
	[Kupac] [bit] NULL,
	[Tip] [int] NULL,
	[ZiroRacun] [nvarchar](25) NULL,
	[KontoK] [nvarchar](10) NULL,
	[KontoD] [nvarchar](10) NULL,
	[eMail] [nvarchar](100) NULL,
	[KontaktOsoba] [nvarchar](100) NULL,
	[Telefon] [nvarchar](50) NULL,
	[CountryCode] [nvarchar](3) NULL,
	[Izjava] [nvarchar](50) NULL,
	CONSTRAINT [PK_Partneri] PRIMARY KEY ([Partner] ASC)
)
GO

-- Partners' bank accounts.
CREATE TABLE [dbo].[ZiroR](
	[Partner] [nvarchar](8) NOT NULL,
	[ZiroRacun] [nvarchar](25) NOT NULL,
	[IDBanke] [int] NULL
)
GO

CREATE TABLE [dbo].[Artikli](
	[Sifra] [int] NOT NULL,
	[Artikal] [nvarchar](13) NULL,
	[NazivArtikla] [nvarchar](100) NULL,
	[Jm] [nvarchar](5) NULL,
	[Tarifa] [nvarchar](4) NULL,
	[Pakovanje] [decimal](18, 4) NULL,
	[Barkod] [nvarchar](20) NULL,
	[ISBN] [nvarchar](20) NULL,
	[Dobavljac] [nvarchar](8) NULL,
	[SifraKodDobavljaca] [nvarchar](20) NULL,
	[Sastav] [nvarchar](250) NULL,
	[Tezina] [real] NULL,
	[NetoTezina] [real] NULL,
	[Zapremina] [real] NULL,
	[TrPak] [real] NULL,
	[Cena] [money] NULL,
	[FakCena] [money] NULL,
	[NabCena] [money] NULL,
	[Rabat] [decimal](5, 2) NULL,
	[VpCena] [money] NULL,
	[MpCena] [money] NULL,
	[Kategorija] [int] NULL,
	[Grupa] [int] NULL,
	[ZemljaUvoza] [nvarchar](50) NULL,
	[Konto] [nvarchar](10) NULL,
	[Status] [int] NULL,
	CONSTRAINT [PK_Artikli] PRIMARY KEY ([Sifra] ASC)
)
GO

-- Stock per warehouse (Objekat) and article.
CREATE TABLE [dbo].[Stanje](
	[Objekat] [nvarchar](6) NOT NULL,
	[Sifra] [int] NOT NULL,
	[Zalihe] [decimal](18, 4) NULL,
	[Rezervacija] [decimal](18, 4) NULL,
	[Cena] [money] NULL,
	[MpCena] [money] NULL,
	[NabCena] [money] NULL,
	[Komision] [bit] NULL,
	[CenaBod] [money] NULL,
	[Dobavljac] [nvarchar](8) NULL,
	[FakturnaCena] [money] NULL,
	[Vrednost] [money] NULL,
	[NabavnaVrednost] [money] NULL,
	[MinZalihe] [decimal](18, 4) NULL,
	[MaxZalihe] [decimal](18, 4) NULL,
	CONSTRAINT [PK_Stanje] PRIMARY KEY ([Objekat] ASC, [Sifra] ASC)
)
GO

CREATE TABLE [dbo].[Cenovnik](
	[CenovnikId] [nvarchar](10) NOT NULL,
	[Sifra] [int] NOT NULL,
	[Cena] [money] NULL,
	CONSTRAINT [PK_Cenovnik] PRIMARY KEY ([CenovnikId] ASC, [Sifra] ASC)
)
GO

-- Goods documents; only read in subqueries (Robno.Partner, RobnoStavke.Sifra).
CREATE TABLE [dbo].[Robno](
	[Partner] [nvarchar](8) NULL
)
GO

CREATE TABLE [dbo].[RobnoStavke](
	[Sifra] [int] NULL
)
GO

/* Wholesale invoices (Racun0 header, Racun lines) */

CREATE TABLE [dbo].[Racun0](
	[Broj] [int] NOT NULL,
	[Dokument] [nvarchar](20) NULL,
	[Datum] [datetime] NULL,
	[Dana] [smallint] NULL,
	[Valuta] [datetime] NULL,
	[Partner] [nvarchar](8) NULL,
	[Objekat] [nvarchar](6) NULL,
	[Iznos] [money] NULL,
	[Placanje] [int] NULL,
	[Placeno] [bit] NULL DEFAULT (0),
	[Promena] [int] NULL,
	[Protokol] [int] NULL,
	[Knjizeno] [bit] NULL,
	[TekstPre] [nvarchar](250) NULL,
	[TekstPosle] [nvarchar](250) NULL,
	[NacinOtpreme] [nvarchar](50) NULL,
	[SaPorezom] [bit] NULL,
	[Opis] [nvarchar](250) NULL,
	[TipkPdv] [smallint] NULL,
	[TipuPdv] [smallint] NULL,
	[Putnik] [nvarchar](6) NULL,
	[Izjava] [nvarchar](50) NULL,
	[DatumIzjave] [datetime] NULL,
	[Otpremnica] [nvarchar](20) NULL,
	[DatumOtpremnice] [datetime] NULL,
	[Profaktura] [nvarchar](20) NULL,
	[DatumProfakture] [datetime] NULL,
	[Ikof] [nvarchar](34) NULL,
	[QrCode] [varchar](250) NULL,
	[Jikr] [nvarchar](36) NULL,
	[OperaterCode] [nvarchar](10) NULL,
	[BuCode] [nvarchar](10) NULL,
	[TcrCode] [nvarchar](10) NULL,
	[DatumFiskal] [datetime] NULL,
	[BrojNoCash] [int] NOT NULL DEFAULT (0),
	[BrojCash] [int] NOT NULL DEFAULT (0),
	[CeneSaPdv] [bit] NULL,
	[InvNum] [nvarchar](50) NULL,
	[IkofRef] [nvarchar](34) NULL,
	CONSTRAINT [PK_Racun0] PRIMARY KEY ([Broj] ASC)
)
GO

CREATE TABLE [dbo].[Racun](
	[Broj] [int] NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Sifra] [int] NULL,
	[Kolicina] [decimal](18, 4) NULL,
	[Cena] [money] NULL,
	[CenaSaPdv] [numeric](18, 4) NULL,
	[Tarifa] [nvarchar](4) NULL,
	[Stopa] [decimal](5, 2) NULL,
	[Rabat] [decimal](5, 2) NULL,
	[Porez] [bit] NULL,
	[Iznos] [money] NULL,
	[Opis] [nvarchar](250) NULL,
	CONSTRAINT [PK_Racun] PRIMARY KEY ([Broj] ASC, [RedBroj] ASC)
)
GO

/* Service invoices (RacunU0 header, RacunU lines) */

CREATE TABLE [dbo].[RacunU0](
	[Broj] [int] NOT NULL,
	[Dokument] [nvarchar](20) NULL,
	[Datum] [datetime] NULL,
	[Dana] [smallint] NULL,
	[Valuta] [datetime] NULL,
	[Partner] [nvarchar](8) NULL,
	[Objekat] [nvarchar](6) NULL,
	[Iznos] [money] NULL,
	[Placanje] [int] NULL,
	[Promena] [int] NULL,
	[Protokol] [int] NULL,
	[Knjizeno] [bit] NULL,
	[Naslov] [nvarchar](100) NULL,
	[TekstPre] [nvarchar](250) NULL,
	[TekstPosle] [nvarchar](250) NULL,
	[NacinOtpreme] [nvarchar](50) NULL,
	[SaPorezom] [bit] NULL,
	[Opis] [nvarchar](250) NULL,
	[TipkPdv] [smallint] NULL,
	[TipuPdv] [smallint] NULL,
	[Putnik] [nvarchar](6) NULL,
	[Konto] [nvarchar](10) NULL,
	[Ugovor] [nvarchar](20) NULL,
	[DatumUgovora] [datetime] NULL,
	[DatumIzjave] [datetime] NULL,
	[Otpremnica] [nvarchar](20) NULL,
	[DatumOtpremnice] [datetime] NULL,
	[Profaktura] [nvarchar](20) NULL,
	[DatumProfakture] [datetime] NULL,
	[Ikof] [nvarchar](34) NULL,
	[QrCode] [varchar](250) NULL,
	[Jikr] [nvarchar](36) NULL,
	[OperaterCode] [nvarchar](10) NULL,
	[BuCode] [nvarchar](10) NULL,
	[TcrCode] [nvarchar](10) NULL,
	[DatumFiskal] [datetime] NULL,
	[BrojNoCash] [int] NOT NULL DEFAULT (0),
	[BrojCash] [int] NOT NULL DEFAULT (0),
	[CeneSaPdv] [bit] NULL,
	[InvNum] [nvarchar](50) NULL,
	[IkofRef] [nvarchar](34) NULL,
	CONSTRAINT [PK_RacunU0] PRIMARY KEY ([Broj] ASC)
)
GO

CREATE TABLE [dbo].[RacunU](
	[Broj] [int] NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Sifra] [int] NULL,
	[Artikal] [nvarchar](13) NULL,
	[Kolicina] [decimal](18, 4) NULL,
	[Cena] [money] NULL,
	[CenaSaPdv] [numeric](18, 4) NULL,
	[Tarifa] [nvarchar](4) NULL,
	[Stopa] [decimal](5, 2) NULL,
	[Rabat] [decimal](5, 2) NULL,
	[Porez] [bit] NULL,
	[Iznos] [money] NULL,
	[Opis] [nvarchar](250) NULL,
	[Konto] [nvarchar](10) NULL,
	[Objekat] [nvarchar](6) NULL,
	CONSTRAINT [PK_RacunU] PRIMARY KEY ([Broj] ASC, [RedBroj] ASC)
)
GO

/* Retail invoices (Izlaz0 header, Izlaz lines): read only by the invoice print list (FormFakture). */

CREATE TABLE [dbo].[Izlaz0](
	[Broj] [int] NOT NULL,
	[Dokument] [nvarchar](20) NULL,
	[Datum] [datetime] NULL,
	[Partner] [nvarchar](8) NULL,
	[Objekat] [nvarchar](6) NULL,
	CONSTRAINT [PK_Izlaz0] PRIMARY KEY ([Broj] ASC)
)
GO

CREATE TABLE [dbo].[Izlaz](
	[Broj] [int] NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Sifra] [int] NULL,
	[Kolicina] [decimal](18, 4) NULL,
	[Cena] [money] NULL,
	[Rabat] [decimal](5, 2) NULL,
	[Iznos] [money] NULL,
	CONSTRAINT [PK_Izlaz] PRIMARY KEY ([Broj] ASC, [RedBroj] ASC)
)
GO

/* Purchase costings: retail KalkMP0/KalkMp, wholesale Kalk0/Kalk (same layout) */

CREATE TABLE [dbo].[KalkMP0](
	[Broj] [int] NOT NULL,
	[Dokument] [nvarchar](20) NULL,
	[Datum] [datetime] NULL,
	[Partner] [nvarchar](8) NULL,
	[BrFakture] [nvarchar](30) NULL,
	[DatumFakture] [datetime] NULL,
	[Dospece] [datetime] NULL,
	[Objekat] [nvarchar](6) NULL,
	[U_Objekat] [nvarchar](6) NULL,
	[Komision] [bit] NULL,
	[Knjizeno] [bit] NULL,
	[Iznos] [money] NULL,
	[IznosZtr] [money] NULL,
	[DobavljacZtr] [nvarchar](8) NULL,
	[FakturaZtr] [nvarchar](30) NULL,
	[sif_val] [nvarchar](50) NULL,
	[Kurs] [real] NULL,
	[Konto1] [nvarchar](10) NULL,
	[Protokol] [int] NULL,
	[Promena] [int] NULL,
	[CeneFazno] [bit] NULL,
	[Placanje] [int] NULL,
	[Placeno] [tinyint] NULL,
	[TipkPDV] [smallint] NULL,
	[TipuPDV] [smallint] NULL,
	[IznosPDV] [money] NULL,
	[StopaPDV] [decimal](5, 2) NULL,
	[IznosPDV2] [money] NULL,
	[StopaPDV2] [decimal](5, 2) NULL,
	[IznosPDV3] [money] NULL,
	[StopaPDV3] [decimal](5, 2) NULL,
	[Operater] [int] NULL,
	[Opis] [nvarchar](250) NULL,
	[Ikof] [varchar](32) NULL,
	[Kreirao] [varchar](30) NULL,
	[Ws] [varchar](30) NULL,
	CONSTRAINT [PK_KalkMP0] PRIMARY KEY ([Broj] ASC)
)
GO

CREATE TABLE [dbo].[KalkMp](
	[Broj] [int] NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Sifra] [int] NULL,
	[Artikal] [nvarchar](13) NULL,
	[Naziv] [nvarchar](100) NULL,
	[Jm] [nvarchar](5) NULL,
	[Barkod] [nvarchar](20) NULL,
	[Tarifa] [nvarchar](4) NULL,
	[Kolicina] [decimal](18, 4) NULL,
	[Komada] [decimal](18, 4) NULL,
	[FakCena] [money] NULL,
	[FakCenaSaPDV] [money] NULL,
	[Rabat] [decimal](5, 2) NULL,
	[MarzaPr] [decimal](18, 4) NULL,
	[ZavTrosak] [money] NULL,
	[ZavTrosakPr] [decimal](18, 4) NULL,
	[NabCena] [money] NULL,
	[Marza] [money] NULL,
	[Cena] [money] NULL,
	[PrCenaKom] [money] NULL,
	[Taksa] [money] NULL,
	[Stopa] [decimal](5, 2) NULL,
	[Republicki] [decimal](5, 2) NULL,
	[r_izn] [money] NULL,
	[pdr_izn] [money] NULL,
	[StopaPDV] [decimal](5, 2) NULL,
	[NCena] [money] NULL,
	[KCena] [money] NULL,
	[KKolicina] [decimal](18, 4) NULL,
	[ProdCenaMag] [money] NULL,
	[Knjizeno] [bit] NULL,
	[Protokol] [int] NULL,
	[Operater] [int] NULL,
	CONSTRAINT [PK_KalkMp] PRIMARY KEY ([Broj] ASC, [RedBroj] ASC)
)
GO

CREATE TABLE [dbo].[Kalk0](
	[Broj] [int] NOT NULL,
	[Dokument] [nvarchar](20) NULL,
	[Datum] [datetime] NULL,
	[Partner] [nvarchar](8) NULL,
	[BrFakture] [nvarchar](30) NULL,
	[DatumFakture] [datetime] NULL,
	[Dospece] [datetime] NULL,
	[Objekat] [nvarchar](6) NULL,
	[U_Objekat] [nvarchar](6) NULL,
	[Komision] [bit] NULL,
	[Knjizeno] [bit] NULL,
	[Iznos] [money] NULL,
	[IznosZtr] [money] NULL,
	[DobavljacZtr] [nvarchar](8) NULL,
	[FakturaZtr] [nvarchar](30) NULL,
	[sif_val] [nvarchar](50) NULL,
	[Kurs] [real] NULL,
	[Konto1] [nvarchar](10) NULL,
	[Protokol] [int] NULL,
	[Promena] [int] NULL,
	[CeneFazno] [bit] NULL,
	[Placanje] [int] NULL,
	[Placeno] [tinyint] NULL,
	[TipkPDV] [smallint] NULL,
	[TipuPDV] [smallint] NULL,
	[IznosPDV] [money] NULL,
	[StopaPDV] [decimal](5, 2) NULL,
	[IznosPDV2] [money] NULL,
	[StopaPDV2] [decimal](5, 2) NULL,
	[IznosPDV3] [money] NULL,
	[StopaPDV3] [decimal](5, 2) NULL,
	[Operater] [int] NULL,
	[Opis] [nvarchar](250) NULL,
	[Ikof] [varchar](32) NULL,
	[Kreirao] [varchar](30) NULL,
	[Ws] [varchar](30) NULL,
	CONSTRAINT [PK_Kalk0] PRIMARY KEY ([Broj] ASC)
)
GO

CREATE TABLE [dbo].[Kalk](
	[Broj] [int] NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Sifra] [int] NULL,
	[Artikal] [nvarchar](13) NULL,
	[Naziv] [nvarchar](100) NULL,
	[Jm] [nvarchar](5) NULL,
	[Barkod] [nvarchar](20) NULL,
	[Tarifa] [nvarchar](4) NULL,
	[Kolicina] [decimal](18, 4) NULL,
	[FakCena] [money] NULL,
	[Rabat] [decimal](5, 2) NULL,
	[MarzaPr] [decimal](18, 4) NULL,
	[ZavTrosak] [money] NULL,
	[ZavTrosakPr] [decimal](18, 4) NULL,
	[NabCena] [money] NULL,
	[Marza] [money] NULL,
	[Cena] [money] NULL,
	[Taksa] [money] NULL,
	[Stopa] [decimal](5, 2) NULL,
	[Republicki] [decimal](5, 2) NULL,
	[r_izn] [money] NULL,
	[pdr_izn] [money] NULL,
	[StopaPDV] [decimal](5, 2) NULL,
	[NCena] [money] NULL,
	[KCena] [money] NULL,
	[KKolicina] [decimal](18, 4) NULL,
	[ProdCenaMag] [money] NULL,
	[Knjizeno] [bit] NULL,
	[Protokol] [int] NULL,
	[Operater] [int] NULL,
	CONSTRAINT [PK_Kalk] PRIMARY KEY ([Broj] ASC, [RedBroj] ASC)
)
GO

/* General ledger: journal headers (PrometBr) and lines (Promet); staging copies TPrometBr/TPromet; Nalog */

CREATE TABLE [dbo].[PrometBr](
	[Nalog] [nvarchar](10) NOT NULL,
	[IdNalog] [nvarchar](50) NULL,
	[Referenca] [nvarchar](50) NULL,
	[Opis] [nvarchar](250) NULL,
	[Knjizeno] [bit] NULL,
	[Vrsta] [smallint] NULL,
	[DatumNaloga] [datetime] NULL,
	[UkupnoDuguje] [money] NULL,
	[UkupnoPotrazuje] [money] NULL,
	[Saldo] [money] NULL,
	[Stavki] [int] NULL,
	[Arhiviran] [datetime] NULL,
	CONSTRAINT [PK_PrometBr] PRIMARY KEY ([Nalog] ASC)
)
GO

CREATE TABLE [dbo].[Promet](
	[Nalog] [nvarchar](10) NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Dnevnik] [int] NULL,
	[RJ] [nvarchar](6) NULL,
	[Konto] [nvarchar](10) NULL,
	[Partner] [nvarchar](8) NULL,
	[Analitika] [int] NULL,
	[Dokument] [nvarchar](30) NULL,
	[Datum] [datetime] NULL,
	[Promena] [int] NULL,
	[Opis] [nvarchar](250) NULL,
	[Duguje] [money] NULL,
	[Potrazuje] [money] NULL,
	[Valuta] [datetime] NULL,
	[DatumDnevnika] [datetime] NULL,
	[Protokol] [int] NULL,
	[ZATV] [bit] NULL,
	[Izvod] [nvarchar](20) NULL,
	[Operater] [int] NULL,
	[Ios] [int] NULL,
	[Putnik] [nvarchar](6) NULL,
	[AcNalog] [nvarchar](20) NULL,
	[Uplata] [money] NULL,
	CONSTRAINT [PK_Promet] PRIMARY KEY ([Nalog] ASC, [RedBroj] ASC)
)
GO

CREATE TABLE [dbo].[TPrometBr](
	[Nalog] [nvarchar](10) NOT NULL,
	[DatumNaloga] [datetime] NULL,
	[Vrsta] [smallint] NULL,
	[Knjizeno] [bit] NULL,
	[Stavki] [int] NULL,
	[Arhiviran] [datetime] NULL,
	CONSTRAINT [PK_TPrometBr] PRIMARY KEY ([Nalog] ASC)
)
GO

CREATE TABLE [dbo].[TPromet](
	[Nalog] [nvarchar](10) NOT NULL,
	[RedBroj] [int] NOT NULL,
	[Datum] [datetime] NULL,
	[Konto] [nvarchar](10) NULL,
	[Rj] [nvarchar](6) NULL,
	[Analitika] [int] NULL,
	[Promena] [smallint] NULL,
	[Dokument] [nvarchar](30) NULL,
	[Opis] [nvarchar](250) NULL,
	[Duguje] [money] NULL,
	[Potrazuje] [money] NULL,
	CONSTRAINT [PK_TPromet] PRIMARY KEY ([Nalog] ASC, [RedBroj] ASC)
)
GO

-- Only its Dokument, Analitika and Arhiviran columns are named by the code (schema upgrades).
CREATE TABLE [dbo].[Nalog](
	[Dokument] [nvarchar](30) NULL,
	[Analitika] [int] NULL,
	[Arhiviran] [datetime] NULL
)
GO

/* VAT books: purchases (Ura, KUF) and sales (Ira, KIR); monthly VAT return rows (PdvObr) */

CREATE TABLE [dbo].[Ura](
	[Record] [int] IDENTITY(1,1) NOT NULL,
	[Tip] [int] NULL,
	[RedBroj] [int] NULL,
	[Dokument] [nvarchar](20) NULL,
	[Datum] [datetime] NULL,
	[Partner] [nvarchar](8) NULL,
	[Naziv] [nvarchar](100) NULL,
	[Pib] [nvarchar](13) NULL,
	[Napomena] [nvarchar](50) NULL,
	[Placen] [bit] NULL,
	[IznosRn] [money] NULL,
	[Osnovica] [money] NULL,
	[Osnovica0] [money] NULL,
	[OsnovicaOs] [money] NULL,
	[OsnovicaNs] [money] NULL,
	[OsnovicaSs] [money] NULL,
	[PorUku] [money] NULL,
	[PorOdbi] [money] NULL,
	[PorNeodbi] [money] NULL,
	[PdvOs] [money] NULL,
	[PdvNs] [money] NULL,
	[PdvSs] [money] NULL,
	[Protokol] [int] NULL,
	[Konto] [nvarchar](10) NULL,
	[KontoKd] [nvarchar](10) NULL,
	[Nalog] [nvarchar](10) NULL,
	[Objekat] [nvarchar](6) NULL,
	[Dospece] [datetime] NULL,
	[Operater] [int] NULL,
	[DatumPrijema] [datetime] NULL,
	[DatumFakture] [datetime] NULL,
	[Ikof] [varchar](32) NULL,
	[BrojFiskalRacuna] [varchar](42) NULL,
	[Kreirao] [varchar](30) NULL,
	[Ws] [varchar](30) NULL,
	[SysDatum] [datetime] NULL,
	[ExtDokumentId] [nvarchar](50) NULL,
	CONSTRAINT [PK_Ura] PRIMARY KEY ([Record] ASC)
)
GO

CREATE TABLE [dbo].[Ira](
	[Record] [int] IDENTITY(1,1) NOT NULL,
	[Tip] [int] NULL,
	[RedBroj] [int] NULL,
	[Dokument] [nvarchar](20) NULL,
	[Datum] [datetime] NULL,
	[Partner] [nvarchar](8) NULL,
	[Naziv] [nvarchar](100) NULL,
	[PIB] [nvarchar](13) NULL,
	[Napomena] [nvarchar](50) NULL,
	[Placen] [bit] NULL,
	[IznosRn] [money] NULL,
	[NePodl] [money] NULL,
	[Oslob] [money] NULL,
	[Nulta] [money] NULL,
	[OsnObvez] [money] NULL,
	[PorObvez] [money] NULL,
	[OsnPotr] [money] NULL,
	[PorPotr] [money] NULL,
	[OsnovicaNS] [money] NULL,
	[OsnObvezNS] [money] NULL,
	[PorObvezNS] [money] NULL,
	[OsnPotrNS] [money] NULL,
	[PorPotrNS] [money] NULL,
	[OsnovicaSS] [money] NULL,
	[OsnObvezSS] [money] NULL,
	[PorObvezSS] [money] NULL,
	[OsnPotrSS] [money] NULL,
	[PorPotrSS] [money] NULL,
	[Protokol] [int] NULL,
	[Konto] [nvarchar](10) NULL,
	[KontoKD] [nvarchar](10) NULL,
	[KontoPr7] [nvarchar](10) NULL,
	[KontoPr15] [nvarchar](10) NULL,
	[Nalog] [nvarchar](10) NULL,
	[Objekat] [nvarchar](6) NULL,
	[Dospece] [datetime] NULL,
	[Operater] [int] NULL,
	[Ikof] [varchar](32) NULL,
	[Kreirao] [varchar](30) NULL,
	[Ws] [varchar](30) NULL,
	[SysDatum] [datetime] NULL,
	[ExtDokumentId] [nvarchar](50) NULL,
	CONSTRAINT [PK_Ira] PRIMARY KEY ([Record] ASC)
)
GO

-- One row per year and month; holds the fields of both the pre-2025 and the 2025 (IRMS) return.
CREATE TABLE [dbo].[PdvObr](
	[ID] [int] IDENTITY(1,1) NOT NULL,
	[Godina] [nvarchar](4) NOT NULL,
	[Mesec] [nvarchar](2) NOT NULL,
	[PIB] [nvarchar](13) NULL,
	[Firma] [nvarchar](250) NULL,
	[SifraDelatnosti] [nvarchar](6) NULL,
	[Adresa] [nvarchar](100) NULL,
	[Telefon] [nvarchar](50) NULL,
	[OvlRadnik] [nvarchar](100) NULL,
	[PIBRadnika] [nvarchar](13) NULL,
	[TelRadnika] [nvarchar](50) NULL,
	[RegBroj] [nvarchar](15) NULL,
	[Polje10] [money] NULL,
	[Polje10_7] [money] NULL,
	[Polje10_15] [money] NULL,
	[Polje11] [money] NULL,
	[Polje12] [money] NULL,
	[PoljeEl] [money] NULL,
	[Polje13] [money] NULL,
	[Polje13_7] [money] NULL,
	[Polje13_15] [money] NULL,
	[Polje14] [money] NULL,
	[Polje15] [money] NULL,
	[Polje16_I] [money] NULL,
	[Polje16] [money] NULL,
	[Polje17] [money] NULL,
	[PoljeEl_Izlazni] [money] NULL,
	[PoljeEl_Ulazni] [money] NULL,
	[Polje18] [money] NULL,
	[Polje19] [money] NULL,
	[Polje20] [money] NULL,
	[Polje21] [money] NULL,
	[Polje22] [money] NULL,
	[Polje23] [money] NULL,
	CONSTRAINT [PK_PdvObr] PRIMARY KEY ([ID] ASC)
)
GO

-- Lines of the corporate income-tax return definition (TaxisContext.PdPrijavaList).
CREATE TABLE [dbo].[PdDefinicija](
	[Godina] [nvarchar](4) NOT NULL,
	[GRUPA] [nvarchar](250) NULL,
	[POZICIJA] [nvarchar](250) NULL,
	[AOP] [nvarchar](6) NULL,
	[BOLD] [nvarchar](1) NULL,
	[ITALIC] [nvarchar](1) NULL,
	[FORMULA] [nvarchar](250) NULL,
	[FORMAT] [nvarchar](20) NULL
)
GO

/* Payment orders */

CREATE TABLE [dbo].[Virman](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Sluzba] [nvarchar](50) NULL,
	[Zr] [nvarchar](25) NULL,
	[Sifra1] [nvarchar](10) NULL,
	[Iznos] [money] NULL,
	[Ziro] [nvarchar](25) NULL,
	[Mesto] [nvarchar](50) NULL,
	[Dat_Up] [datetime] NULL,
	[Ok] [bit] NULL,
	[DatValuta] [datetime] NULL,
	[VFirma] [nvarchar](100) NULL,
	[VFirma1] [nvarchar](100) NULL,
	[Sediste] [nvarchar](100) NULL,
	[Opis1] [nvarchar](100) NULL,
	[Opis2] [nvarchar](100) NULL,
	[Naz1] [nvarchar](100) NULL,
	[Naz2] [nvarchar](100) NULL,
	[Mest1] [nvarchar](50) NULL,
	[Sifra21] [nvarchar](10) NULL,
	[Sifra22] [nvarchar](30) NULL,
	[S_Poziv1] [nvarchar](10) NULL,
	[S_Poziv2] [nvarchar](30) NULL,
	[Valuta] [nvarchar](3) NULL,
	[Ikof] [varchar](32) NULL,
	CONSTRAINT [PK_Virman] PRIMARY KEY ([Id] ASC)
)
GO

/* Fixed assets: register (Osn), locations (OsLokacije), saved monthly depreciation (OsAmort) */

CREATE TABLE [dbo].[Osn](
	[InvBroj] [nvarchar](20) NOT NULL,
	[Naziv] [nvarchar](100) NULL,
	[Konto] [nvarchar](10) NULL,
	[Objekat] [nvarchar](6) NULL,
	[Lokacija] [nvarchar](4) NULL,
	[Vek] [decimal](18, 2) NULL,
	[Stopa] [decimal](18, 2) NULL,
	[NabavnaVr] [money] NULL,
	[OtpisanaVr] [money] NULL,
	[DatumNabavke] [datetime] NULL,
	[DatumOtudjenja] [datetime] NULL,
	CONSTRAINT [PK_Osn] PRIMARY KEY ([InvBroj] ASC)
)
GO

CREATE TABLE [dbo].[OsLokacije](
	[Objekat] [nvarchar](6) NOT NULL,
	[Lokacija] [nvarchar](4) NOT NULL,
	[Naziv] [nvarchar](100) NULL,
	[Nalaz] [nvarchar](20) NULL,
	CONSTRAINT [PK_OsLokacije] PRIMARY KEY ([Objekat] ASC, [Lokacija] ASC)
)
GO

CREATE TABLE [dbo].[OsAmort](
	[Godina] [int] NOT NULL,
	[Mesec] [int] NOT NULL,
	[InvBroj] [nvarchar](20) NOT NULL,
	[Osnovica] [money] NULL,
	[AmortPg] [money] NULL,
	[Amortizacija] [money] NULL,
	[AmortUkupno] [money] NULL,
	[Sadasnja] [money] NULL,
	CONSTRAINT [PK_OsAmort] PRIMARY KEY ([Godina] ASC, [InvBroj] ASC, [Mesec] ASC)
)
GO

/* 1C integration settings (ZaduzenjaManager); the integration is off while the table has no active row. */

CREATE TABLE [dbo].[Integracija](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Url] [nvarchar](250) NULL,
	[Korisnik] [nvarchar](50) NULL,
	[Lozinka] [nvarchar](50) NULL,
	[ProdavnicaRefKey] [nvarchar](50) NULL,
	[FirmaRefKey] [nvarchar](50) NULL,
	[Pib] [nvarchar](13) NULL,
	[TrgovackaKnjiga] [bit] NULL,
	[GlavnaKnjiga] [bit] NULL,
	[Aktivna] [bit] NULL,
	CONSTRAINT [PK_Integracija] PRIMARY KEY ([Id] ASC)
)
GO

/* Views read by the invoice print list (FormFakture) and delivery notes to costing
   (OtpremnicaDiskontViewModel): one row per invoice line. RabatIz is the line discount and
   IznosPoreza the tax on the discounted net amount, as in the code's own RacuniSviVp21. The delivery
   notes are the unpaid ones (Placeno = 0; Racun0.Placeno defaults to 0, as the program's own invoice
   insert leaves it out); turning them into a costing sets Placeno = 1. */

CREATE VIEW [dbo].[RacuniSviVP] AS
SELECT dbo.Racun.Broj, dbo.Racun.RedBroj, dbo.Racun0.Dokument, dbo.Racun0.Datum, dbo.Racun0.Partner, dbo.Partneri.NazivFirme,
	dbo.Racun0.Objekat, dbo.Racun0.Putnik, dbo.Racun0.Promena, dbo.Racun.Iznos,
	ROUND(dbo.Racun.Iznos * (dbo.Racun.Rabat / 100), 4) AS RabatIz,
	ROUND(((dbo.Racun.Kolicina * dbo.Racun.Cena) * (1 - (dbo.Racun.Rabat / 100))) * (dbo.Racun.Stopa / 100), 4) AS IznosPoreza
FROM dbo.Racun0 INNER JOIN dbo.Racun ON dbo.Racun0.Broj = dbo.Racun.Broj
	LEFT OUTER JOIN dbo.Partneri ON dbo.Racun0.Partner = dbo.Partneri.Partner
GO

CREATE VIEW [dbo].[RacuniSviVpDiskont] AS
SELECT dbo.Racun.Broj, dbo.Racun.RedBroj, dbo.Racun0.Dokument, dbo.Racun0.Datum, dbo.Racun0.Partner, dbo.Partneri.NazivFirme,
	dbo.Racun0.Objekat, dbo.Racun0.Placanje, dbo.Racun0.Placeno, dbo.Racun.Iznos,
	ROUND(dbo.Racun.Iznos * (dbo.Racun.Rabat / 100), 4) AS RabatIz,
	ROUND(((dbo.Racun.Kolicina * dbo.Racun.Cena) * (1 - (dbo.Racun.Rabat / 100))) * (dbo.Racun.Stopa / 100), 4) AS IznosPoreza
FROM dbo.Racun0 INNER JOIN dbo.Racun ON dbo.Racun0.Broj = dbo.Racun.Broj
	LEFT OUTER JOIN dbo.Partneri ON dbo.Racun0.Partner = dbo.Partneri.Partner
GO

CREATE VIEW [dbo].[RacuniSviUsluge2] AS
SELECT Racun.Broj, Racun.RedBroj, Racun0.Dokument, Racun0.Datum, Racun0.Partner, dbo.Partneri.NazivFirme,
	Racun0.Objekat, Racun0.Promena, Racun.Iznos,
	ROUND(Racun.Iznos * (Racun.Rabat / 100), 4) AS RabatIz,
	ROUND(((Racun.Kolicina * Racun.Cena) * (1 - (Racun.Rabat / 100))) * (Racun.Stopa / 100), 4) AS IznosPoreza
FROM dbo.RacunU0 AS Racun0 INNER JOIN dbo.RacunU AS Racun ON Racun0.Broj = Racun.Broj
	LEFT OUTER JOIN dbo.Partneri ON Racun0.Partner = dbo.Partneri.Partner
GO

-- Retail prices include tax, so the list adds no tax term (IznosRacuna = Iznos - RabatIz).
CREATE VIEW [dbo].[RacuniMpSviCT] AS
SELECT dbo.Izlaz.Broj, dbo.Izlaz.RedBroj, dbo.Izlaz0.Dokument, dbo.Izlaz0.Datum, dbo.Izlaz0.Partner, dbo.Partneri.NazivFirme,
	dbo.Izlaz0.Objekat, dbo.Izlaz.Iznos,
	ROUND(dbo.Izlaz.Iznos * (dbo.Izlaz.Rabat / 100), 4) AS RabatIz
FROM dbo.Izlaz0 INNER JOIN dbo.Izlaz ON dbo.Izlaz0.Broj = dbo.Izlaz.Broj
	LEFT OUTER JOIN dbo.Partneri ON dbo.Izlaz0.Partner = dbo.Partneri.Partner
GO

/* Views the invoice reports read (FormFakture, Formulari/Izvestaji.flxr): one row per invoice line with
   the buyer, article and fiscal columns. RacuniSviVp21 is the code's own definition (FiskalizacijaRacunVp
   creates it when missing); RacuniSviUsluge21 is its counterpart for service invoices and credit notes. */

CREATE  View [dbo].[RacuniSviVp21] AS SELECT dbo.Racun.Broj, dbo.Racun.RedBroj, dbo.Artikli.Artikal, dbo.Artikli.NazivArtikla, dbo.Artikli.Barkod, dbo.Artikli.ISBN AS KatBroj, dbo.Racun.Opis AS OpisArtikla, dbo.Artikli.JM,  dbo.Racun.Kolicina, dbo.Racun.Cena, dbo.Racun.Iznos, dbo.Racun.Rabat as Rabat, Round(dbo.Racun.Iznos * ((dbo.Racun.Rabat) / 100),4) AS RabatIz, dbo.Racun.Stopa, ROUND(((dbo.Racun.Kolicina * dbo.Racun.Cena) * (1 - ((dbo.Racun.Rabat) / 100))) * (dbo.Racun.Stopa / 100), 4) AS IznosPoreza, dbo.Racun0.Dokument, dbo.Racun0.Datum, dbo.Racun0.Partner, dbo.Partneri.NazivFirme, dbo.Partneri.Mesto, dbo.Partneri.BrojPoste, dbo.Partneri.Ulica, dbo.Partneri.PIB, dbo.Partneri.RegBroj, dbo.Racun0.Objekat, dbo.Racun0.Valuta, dbo.Racun0.Izjava, dbo.Racun0.DatumIzjave, dbo.Racun0.Otpremnica, dbo.Racun0.DatumOtpremnice, dbo.Racun0.Profaktura, dbo.Racun0.DatumProfakture, dbo.Racun0.Putnik, dbo.Putnici.ime, dbo.Racun0.NacinOtpreme, dbo.Racun0.TekstPre, dbo.Racun0.TekstPosle, dbo.Racun0.Opis, dbo.Racun.Porez, dbo.Racun0.Promena, dbo.Objekat.Naziv as NazivObj, Round(dbo.Racun.Kolicina * IsNull(dbo.Artikli.Tezina,0), 4) as TezinaF, Round(dbo.Racun.Kolicina * IsNull(dbo.Artikli.NetoTezina,0), 4) as NetoTezinaF, Case 	When dbo.Artikli.Pakovanje Is Null Then 0 	When dbo.Artikli.Pakovanje = 0 Then 0 	Else cast(cast(Round(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje,0) as real) * dbo.Artikli.Zapremina as Int) 	End as ZapreminaF, dbo.Artikli.Pakovanje, Case    	When dbo.Artikli.Pakovanje Is Null 		Then cast('0' as Nvarchar(5)) 	When dbo.Artikli.Pakovanje = 0 		Then cast('0' as Nvarchar(5)) 	When cast(dbo.Racun.Kolicina * 10000 as int) % cast(dbo.Artikli.Pakovanje * 10000 as int) = 0 		Then cast(cast(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje as int) as nvarchar(5)) 	Else cast(cast(FLOOR(dbo.Racun.Kolicina / dbo.Artikli.Pakovanje) as int) as nvarchar(4)) + N'+' 	End As Paketa, 	Racun0.Ikof, Racun0.Jikr, Racun0.DatumFiskal, Racun0.QrCode, Racun0.OperaterCode, Racun0.BuCode, Racun0.TcrCode, Racun0.InvNum, 0 as CeneSaPdv FROM dbo.Racun0 LEFT OUTER JOIN dbo.Partneri ON dbo.Racun0.Partner = dbo.Partneri.Partner  LEFT OUTER JOIN dbo.Objekat ON dbo.Racun0.Objekat = dbo.Objekat.Objekat  LEFT OUTER JOIN dbo.Putnici ON dbo.Racun0.Putnik = dbo.Putnici.putnik  INNER JOIN dbo.Racun  LEFT OUTER JOIN dbo.Artikli  ON dbo.Racun.Sifra = dbo.Artikli.Sifra  ON dbo.Racun0.Broj = dbo.Racun.Broj
GO

CREATE VIEW [dbo].[RacuniSviUsluge21] AS SELECT dbo.RacunU.Broj, dbo.RacunU.RedBroj, dbo.RacunU.Artikal, dbo.Artikli.NazivArtikla, dbo.RacunU.Opis AS OpisArtikla, dbo.Artikli.JM, dbo.RacunU.Kolicina, dbo.RacunU.Cena, dbo.RacunU.Iznos, dbo.RacunU.Rabat, Round(dbo.RacunU.Iznos * (dbo.RacunU.Rabat / 100), 4) AS RabatIz, dbo.RacunU.Tarifa, dbo.RacunU.Stopa, ROUND(((dbo.RacunU.Kolicina * dbo.RacunU.Cena) * (1 - (dbo.RacunU.Rabat / 100))) * (dbo.RacunU.Stopa / 100), 4) AS IznosPoreza, dbo.RacunU0.Dokument, dbo.RacunU0.Datum, dbo.RacunU0.Partner, dbo.Partneri.NazivFirme, dbo.Partneri.Mesto, dbo.Partneri.BrojPoste, dbo.Partneri.Ulica, dbo.Partneri.PIB, dbo.Partneri.RegBroj, dbo.RacunU0.Objekat, dbo.RacunU0.Valuta, dbo.RacunU0.Naslov, dbo.RacunU0.Ugovor, dbo.RacunU0.DatumUgovora, dbo.RacunU0.Putnik, dbo.RacunU0.TekstPre, dbo.RacunU0.TekstPosle, dbo.RacunU0.Opis, dbo.RacunU0.Promena, dbo.Objekat.Naziv AS NazivObj, dbo.RacunU0.Ikof, dbo.RacunU0.Jikr, dbo.RacunU0.DatumFiskal, dbo.RacunU0.QrCode, dbo.RacunU0.OperaterCode, dbo.RacunU0.BuCode, dbo.RacunU0.TcrCode, dbo.RacunU0.InvNum FROM dbo.RacunU0 LEFT OUTER JOIN dbo.Partneri ON dbo.RacunU0.Partner = dbo.Partneri.Partner LEFT OUTER JOIN dbo.Objekat ON dbo.RacunU0.Objekat = dbo.Objekat.Objekat INNER JOIN dbo.RacunU LEFT OUTER JOIN dbo.Artikli ON dbo.RacunU.Sifra = dbo.Artikli.Sifra ON dbo.RacunU0.Broj = dbo.RacunU.Broj
GO

/* Travel-agency catalogs of the Braverio import: the tables its repositories create when missing, except
   these two, whose models have grown past the repositories' CREATE TABLE (tour operators carry the invoice
   prefix and last number; a transfer calculation is keyed by service and description, not record type). */

CREATE TABLE [dbo].[AgTourOperators](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Code] [nvarchar](10) NOT NULL,
	[Name] [nvarchar](255) NOT NULL,
	[Partner] [nvarchar](6) NOT NULL,
	[Prefix] [nvarchar](10) NULL,
	[BrojFakture] [int] NULL,
	CONSTRAINT [PK_AgTourOperators] PRIMARY KEY ([Id] ASC)
)
GO

CREATE UNIQUE INDEX [IX_AgTourOperators_Code] ON [dbo].[AgTourOperators]([Code] ASC)
GO

CREATE TABLE [dbo].[AgTransferKalkulacija](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Service] [nvarchar](30) NULL,
	[Description] [nvarchar](100) NOT NULL,
	[GranicniPrelaz] [nvarchar](100) NULL,
	[UkupnoKm] [decimal](10, 2) NOT NULL,
	[KmUZemlji] [decimal](10, 2) NOT NULL,
	[KmUInostranstvu] [decimal](10, 2) NOT NULL,
	[Inostrani] [decimal](12, 8) NOT NULL,
	[Domaci] [decimal](12, 8) NOT NULL,
	CONSTRAINT [PK_AgTransferKalkulacija] PRIMARY KEY ([Id] ASC)
)
GO

CREATE UNIQUE INDEX [IX_AgTransferKalkulacija_Description] ON [dbo].[AgTransferKalkulacija]([Description] ASC)
GO
