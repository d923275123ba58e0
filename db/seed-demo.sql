/*
 * Demo rows for a first start, run in NorvovikSys after NorvovikSys.sql: one company (code 001) with
 * its book database for 2025. The ini files must name the same: dldlokal.ini [Norvovik ProBaza]
 * Knj=001, Godina=2025, ImeBaze=127.0.0.1,1433;Initial Catalog=Knjiga0012025, and norvovik.ini
 * [Norvovik ProBaza] SisBaza=127.0.0.1,1433;Initial Catalog=NorvovikSys with KonekcijaSQL holding
 * the SQL login. The book database Knjiga0012025 is made from Knjiga.sql. {port} is the stand-in's port
 * (stubs/SqlServer --init replaces it).
 */

INSERT INTO Firma ([Sifra], [Firma], [Ime], [Mesto], [Adresa], [Pib], [RegBroj], [Aktivno])
VALUES (N'001', N'Demo d.o.o.', N'Demo', N'Podgorica', N'Bulevar 1', N'02000001', N'30/31-00001-1', 1)
GO

INSERT INTO Godine ([Sifra], [Godina], [Baza])
VALUES (N'001', N'2025', N'127.0.0.1,{port};Initial Catalog=Knjiga0012025')
GO

-- The company's fiscal certificate: run.sh makes data/test-cert.p12 (password "test") in the working
-- folder with stubs/Services/make-test-cert.sh; the path is relative to the working folder.
INSERT INTO Sertifikati ([Pib], [Stamp], [FileName], [Password], [Name])
VALUES ('02000001', 1, N'data/test-cert.p12', N'test', N'Demo d.o.o.')
GO
