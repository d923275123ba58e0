/*
 * Demo rows for the book database of firm 001 / 2025 (Knjiga0012025), run after Knjiga.sql: a store
 * (Objekat 01) linked to a fiscal business unit and cash register, the VAT tariffs, the document types
 * of purchase calculations, a domestic buyer and a supplier, two articles and wholesale invoice 12 (Racun0/Racun,
 * Promena 225), not yet fiscalised. run.sh's fiscal settings (data/fiskalSetting.json) hold the same
 * business unit, register and operator codes.
 */

INSERT INTO Objekat ([Objekat], [Naziv], [BuCode], [TcrCode], [Realizac], [Trosak], [Tip])
VALUES (N'01', N'Magacin Podgorica', N'bu001ob001', N'tc001ks001', N'6120', N'5010', 1)
GO

INSERT INTO Tarife ([Tarifa], [NazivTarife], [ZbirnaStopa], [KontoR_Prenet], [KontoR_VP], [KontoR_MP])
VALUES (N'P1', N'Opšta stopa PDV', 21, N'2700', N'4700', N'4790')
GO

INSERT INTO Tarife ([Tarifa], [NazivTarife], [ZbirnaStopa], [KontoR_Prenet], [KontoR_VP], [KontoR_MP])
VALUES (N'P2', N'Niža stopa PDV', 7, N'2710', N'4710', N'4791')
GO

INSERT INTO Tarife ([Tarifa], [NazivTarife], [ZbirnaStopa], [KontoR_Prenet], [KontoR_VP], [KontoR_MP])
VALUES (N'P5', N'Snižena stopa PDV', 15, N'2715', N'4715', N'4792')
GO

INSERT INTO Tarife ([Tarifa], [NazivTarife], [ZbirnaStopa])
VALUES (N'0', N'Bez PDV', 0)
GO

INSERT INTO VrstePromena ([Promena], [OpisPromene], [Ui], [Prefiks], [Duzina])
VALUES (105, N'Kalkulacija maloprodaje', N'U', N'KM', 6)
GO

INSERT INTO VrstePromena ([Promena], [OpisPromene], [Ui], [Prefiks], [Duzina])
VALUES (125, N'Kalkulacija veleprodaje', N'U', N'KV', 6)
GO

INSERT INTO VrstePromena ([Promena], [OpisPromene], [Ui], [Prefiks], [Duzina])
VALUES (224, N'Profaktura usluga', N'I', N'', 4)
GO

INSERT INTO VrstePromena ([Promena], [OpisPromene], [Ui], [Prefiks], [Duzina])
VALUES (229, N'Račun usluga', N'I', N'', 4)
GO

INSERT INTO Partneri ([Partner], [NazivFirme], [Mesto], [Ulica], [Pib], [Kupac], [CountryCode], [eMail])
VALUES (N'K001', N'Kupac d.o.o.', N'Nikšić', N'Njegoševa 5', N'03000002', 1, N'MNE', N'kupac@example.me')
GO

INSERT INTO Partneri ([Partner], [NazivFirme], [Mesto], [Ulica], [Pib], [Dobavljac], [CountryCode], [KontoD])
VALUES (N'0100', N'Dobavljač d.o.o.', N'Bar', N'Obala 3', N'04000003', 1, N'MNE', N'5110')
GO

INSERT INTO Artikli ([Sifra], [Artikal], [NazivArtikla], [Jm], [Tarifa], [VpCena])
VALUES (1, N'A001', N'Papir A4', N'kom', N'P1', 4.50)
GO

INSERT INTO Artikli ([Sifra], [Artikal], [NazivArtikla], [Jm], [Tarifa], [VpCena])
VALUES (2, N'A002', N'Toner', N'kom', N'P1', 60.00)
GO

INSERT INTO Racun0 ([Broj], [Dokument], [Datum], [Dana], [Valuta], [Partner], [Objekat], [Iznos], [Placanje], [Promena], [Opis], [CeneSaPdv])
VALUES (12, N'12', '2025-12-10', 15, '2025-12-25', N'K001', N'01', 181.50, 1, 225, N'Kancelarijski materijal', 0)
GO

INSERT INTO Racun ([Broj], [RedBroj], [Sifra], [Kolicina], [Cena], [CenaSaPdv], [Tarifa], [Stopa], [Rabat], [Iznos])
VALUES (12, 1, 1, 20, 4.50, 5.4450, N'P1', 21, 0, 90.00)
GO

INSERT INTO Racun ([Broj], [RedBroj], [Sifra], [Kolicina], [Cena], [CenaSaPdv], [Tarifa], [Stopa], [Rabat], [Iznos])
VALUES (12, 2, 2, 1, 60.00, 72.6000, N'P1', 21, 0, 60.00)
GO

-- Fixed assets (Osn) for depreciation and the inventory book: two bought in different months of 2025 (rate
-- given), one from 2022 with only the useful life (rate 100 / Vek) and its write-off up to the start of 2025.
INSERT INTO Osn ([InvBroj], [Naziv], [Konto], [Objekat], [Lokacija], [Vek], [Stopa], [NabavnaVr], [OtpisanaVr], [DatumNabavke])
VALUES (N'OS001', N'Računar', N'0230', N'01', N'01', 5, 20, 1200.00, 0, '2025-03-15')
GO

INSERT INTO Osn ([InvBroj], [Naziv], [Konto], [Objekat], [Lokacija], [Vek], [Stopa], [NabavnaVr], [OtpisanaVr], [DatumNabavke])
VALUES (N'OS002', N'Dostavno vozilo', N'0231', N'01', N'01', 6.5, 15.5, 24000.00, 0, '2025-07-01')
GO

INSERT INTO Osn ([InvBroj], [Naziv], [Konto], [Objekat], [Lokacija], [Vek], [Stopa], [NabavnaVr], [OtpisanaVr], [DatumNabavke])
VALUES (N'OS003', N'Kancelarijski namještaj', N'0230', N'01', N'01', 4, NULL, 4800.00, 3000.00, '2022-06-10')
GO

-- VAT returns (PdvObr): March 2025 (/PRPDV 001 2025 03, menu PdvPrijava) and December 2024 (menu PdvPrijavaPre2025).
INSERT INTO PdvObr ([Godina], [Mesec], [PIB], [Firma], [SifraDelatnosti], [Adresa], [Telefon], [OvlRadnik], [PIBRadnika], [TelRadnika], [RegBroj], [Polje10], [Polje10_7], [Polje10_15], [Polje11], [Polje12], [PoljeEl], [Polje13], [Polje13_7], [Polje13_15], [Polje14], [Polje15], [Polje16_I], [Polje16], [Polje17], [PoljeEl_Izlazni], [PoljeEl_Ulazni], [Polje18], [Polje19], [Polje20], [Polje21], [Polje22], [Polje23])
VALUES (N'2025', N'03', N'02000001', N'Demo d.o.o.', N'4651', N'Bulevar 1', N'020 000 001', N'Petrović Marko', N'0101985210011', N'067 000 001', N'30/31-00001-1', 10000.00, 0, 0, 0, 2100.00, 0, 4000.00, 0, 0, 840.00, 0, 0, 0, 0, 0, 0, 0, 0, 1260.00, 0, 0, 0)
GO

INSERT INTO PdvObr ([Godina], [Mesec], [PIB], [Firma], [SifraDelatnosti], [Adresa], [Telefon], [OvlRadnik], [PIBRadnika], [TelRadnika], [RegBroj], [Polje10], [Polje10_7], [Polje10_15], [Polje11], [Polje12], [PoljeEl], [Polje13], [Polje13_7], [Polje13_15], [Polje14], [Polje15], [Polje16_I], [Polje16], [Polje17], [PoljeEl_Izlazni], [PoljeEl_Ulazni], [Polje18], [Polje19], [Polje20], [Polje21], [Polje22], [Polje23])
VALUES (N'2024', N'12', N'02000001', N'Demo d.o.o.', N'4651', N'Bulevar 1', N'020 000 001', N'Petrović Marko', N'0101985210011', N'067 000 001', N'30/31-00001-1', 8000.00, 0, 0, 0, 1680.00, 0, 4000.00, 0, 0, 840.00, 0, 0, 0, 0, 0, 0, 0, 0, 840.00, 0, 0, 0)
GO

-- Retail invoice 7 (Izlaz0/Izlaz, prices with tax) of the same buyer, for /EMAILMP 7.
INSERT INTO Izlaz0 ([Broj], [Dokument], [Datum], [Partner], [Objekat])
VALUES (7, N'7', '2025-12-11', N'K001', N'01')
GO

INSERT INTO Izlaz ([Broj], [RedBroj], [Sifra], [Kolicina], [Cena], [Rabat], [Iznos])
VALUES (7, 1, 1, 10, 5.45, 0, 54.50)
GO

-- Partners' bank accounts (the bank-account sending, menu SlanjePodatakaZiroRacuni): the main account in Partneri and
-- a second account of the supplier in ZiroR.
UPDATE Partneri SET [ZiroRacun] = N'510-0000000012345-67' WHERE [Partner] = N'K001'
GO

UPDATE Partneri SET [ZiroRacun] = N'530-0000000098765-43' WHERE [Partner] = N'0100'
GO

INSERT INTO ZiroR ([Partner], [ZiroRacun], [IDBanke])
VALUES (N'0100', N'520-0000000055555-11', 520)
GO
