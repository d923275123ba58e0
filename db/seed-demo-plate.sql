/*
 * Demo rows for the payroll database (Plate), run after Plate.sql: two employees of firm 001 and payroll
 * run 1 (March 2025) with its IOPPD lines, so that /IOPPD 1, /JPR /RADNIK 0001 and /PLATNISPISAK have
 * something to show.
 */

INSERT INTO IOPPDOsnov ([OsnovID], [Opis])
VALUES (1, N'Zarada')
GO

INSERT INTO Radnik ([Radnik], [Prezime], [Ime], [Jmbg], [Pol], [DatumRodjenja], [Adresa], [Mesto], [Opstina], [Aktivan], [DatumZaposlenja], [DatumUgovora], [Banka], [Partija])
VALUES (N'0001', N'Petrović', N'Marko', N'0101985210011', N'M', '1985-01-01', N'Njegoševa 1', N'Podgorica', N'021', 1, '2019-03-01', '2019-02-25', N'Banka 1', N'510-0000000000001-01')
GO

INSERT INTO Radnik ([Radnik], [Prezime], [Ime], [Jmbg], [Pol], [DatumRodjenja], [Adresa], [Mesto], [Opstina], [Aktivan], [DatumZaposlenja], [DatumUgovora], [Banka], [Partija])
VALUES (N'0002', N'Jovanović', N'Ana', N'1505990215012', N'Z', '1990-05-15', N'Slobode 7', N'Podgorica', N'021', 1, '2022-09-01', '2022-08-29', N'Banka 1', N'510-0000000000002-02')
GO

INSERT INTO IOPDobr ([ZaglavljeID], [Broj], [Godina], [Mjesec], [DatumPrijema], [PodnosilacNaziv], [PodnosilacPIB], [Naziv], [PIB], [email], [Telefon], [Stopa], [Osnovica], [Iznos], [UkupanBrojZaposlenih], [BrojZaposlenihInval], [Izmenjena])
VALUES (1, 1, N'2025', N'03', '2025-04-10', N'Demo d.o.o.', N'02000001', N'Demo d.o.o.', N'02000001', N'demo@norvovik.example', N'020 000 001', 0.20, 2500.00, 5.00, 2, 0, 0)
GO

INSERT INTO IOPPD ([ZaglavljeID], [Radnik], [OsnovID], [Broj], [PIB], [PrezimeIIme], [PeriodOd], [PeriodDo], [Bruto], [Porez], [PIO], [Zdravstvo], [Nezaposleni], [PPIO], [PZdravstvo], [PNezaposleni], [PFondRada])
VALUES (1, N'0001', 1, 1, N'0101985210011', N'Petrović Marko', '2025-03-01', '2025-03-31', 1500.00, 120.00, 150.00, 0.00, 7.50, 82.50, 0.00, 7.50, 3.00)
GO

INSERT INTO IOPPD ([ZaglavljeID], [Radnik], [OsnovID], [Broj], [PIB], [PrezimeIIme], [PeriodOd], [PeriodDo], [Bruto], [Porez], [PIO], [Zdravstvo], [Nezaposleni], [PPIO], [PZdravstvo], [PNezaposleni], [PFondRada])
VALUES (1, N'0002', 1, 1, N'1505990215012', N'Jovanović Ana', '2025-03-01', '2025-03-31', 1000.00, 80.00, 100.00, 0.00, 5.00, 55.00, 0.00, 5.00, 2.00)
GO
