using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Norvovik.Taxis.Obrasci
{
    public interface IPortalCitReturn
    {
        string Adresa { get; set; }
        string Akcija { get; set; }
        string BrojDokumentaGodina { get; set; }
        string BrojDokumentaOrgId { get; set; }
        Int32 BrojDokumentaRbr { get; set; }
        bool BrojDokumentaRbrSpecified { get; set; }
        DateTime Do { get; set; }
        PortalMessage Error { get; set; }
        Int32 Godina { get; set; }
        Boolean Izmijenjena { get; set; }
        decimal Iznos1 { get; set; }
        decimal Iznos10 { get; set; }
        decimal Iznos11 { get; set; }
        decimal Iznos12 { get; set; }
        decimal Iznos13 { get; set; }
        decimal Iznos14 { get; set; }
        decimal Iznos16 { get; set; }
        decimal Iznos17 { get; set; }
        decimal Iznos19 { get; set; }
        decimal Iznos2 { get; set; }
        decimal Iznos20 { get; set; }
        decimal Iznos22 { get; set; }
        decimal Iznos23 { get; set; }
        decimal Iznos24 { get; set; }
        decimal Iznos25 { get; set; }
        decimal Iznos26 { get; set; }
        decimal Iznos27 { get; set; }
        decimal Iznos28 { get; set; }
        decimal Iznos29 { get; set; }
        decimal Iznos3 { get; set; }
        decimal Iznos30 { get; set; }
        decimal Iznos31 { get; set; }
        decimal Iznos32 { get; set; }
        decimal Iznos33 { get; set; }
        decimal Iznos34 { get; set; }
        decimal Iznos35 { get; set; }
        decimal Iznos36 { get; set; }
        decimal Iznos37 { get; set; }
        decimal Iznos38 { get; set; }
        decimal Iznos39 { get; set; }
        decimal Iznos4 { get; set; }
        decimal Iznos40 { get; set; }
        decimal Iznos41 { get; set; }
        decimal Iznos42 { get; set; }
        decimal Iznos43 { get; set; }
        decimal Iznos44 { get; set; }
        decimal Iznos45 { get; set; }
        decimal Iznos46 { get; set; }
        decimal Iznos47 { get; set; }
        decimal Iznos48 { get; set; }
        decimal Iznos5 { get; set; }
        decimal Iznos50 { get; set; }
        decimal Iznos52 { get; set; }
        decimal Iznos53 { get; set; }
        decimal Iznos54 { get; set; }
        decimal Iznos6 { get; set; }
        decimal Iznos7 { get; set; }
        decimal Iznos8 { get; set; }
        decimal Iznos9 { get; set; }
        decimal IznosPG1_1 { get; set; }
        decimal IznosPG1_2 { get; set; }
        decimal IznosPG1_21 { get; set; }
        decimal IznosPG1_22 { get; set; }
        decimal IznosPG1_23 { get; set; }
        decimal IznosPG1_24 { get; set; }
        decimal IznosPG1_25 { get; set; }
        decimal IznosPG1_3 { get; set; }
        decimal IznosPG2_1 { get; set; }
        decimal IznosPG2_2 { get; set; }
        decimal IznosPG2_21 { get; set; }
        decimal IznosPG2_22 { get; set; }
        decimal IznosPG2_23 { get; set; }
        decimal IznosPG2_24 { get; set; }
        decimal IznosPG2_25 { get; set; }
        decimal IznosPG2_3 { get; set; }
        string KontaktEmail { get; set; }
        string KontaktTelefon { get; set; }
        PortalMessage Message { get; set; }
        string Naziv { get; set; }
        DateTime Od { get; set; }
        string OvlascenoLicePIB { get; set; }
        string OvlascenoLicePrezimeIme { get; set; }
        string PIB { get; set; }
        bool Rezident { get; set; }
        string Telefon { get; set; }
        event PropertyChangedEventHandler PropertyChanged;
    }

    public interface IPortalCitReturn2018 : IPortalCitReturn
    {
        string KonsBrojRjesenja { get; set; }
        DateTime? KonsDatumRjesenja { get; set; }
        bool KonsDatumRjesenjaSpecified { get; set; }
        string KonsNaziv { get; set; }
        string KonsOdobreno { get; set; }
        string KonsPIB { get; set; }
        decimal Iznos15 { get; set; }
        decimal Iznos18 { get; set; }
        decimal Iznos21 { get; set; }
        decimal Iznos49 { get; set; }
        decimal Iznos55 { get; set; }
        decimal Iznos56 { get; set; }
        decimal Iznos57 { get; set; }
        decimal Iznos58 { get; set; }
        decimal Iznos59 { get; set; }
    }

    public interface IPortalCitReturn2023 : IPortalCitReturn
    {
        string KonsBrojRjesenja { get; set; }
        DateTime? KonsDatumRjesenja { get; set; }
        bool KonsDatumRjesenjaSpecified { get; set; }
        string KonsNaziv { get; set; }
        string KonsOdobreno { get; set; }
        string KonsPIB { get; set; }
        decimal Iznos15 { get; set; }
        decimal Iznos18 { get; set; }
        decimal Iznos21 { get; set; }
        decimal Iznos49a { get; set; }
        decimal Iznos49b { get; set; }
        decimal Iznos49c { get; set; }
        decimal Iznos55 { get; set; }
        decimal Iznos56 { get; set; }
        decimal Iznos57 { get; set; }
        decimal Iznos58 { get; set; }
        decimal Iznos59 { get; set; }
        decimal Iznos60 { get; set; }
        decimal Iznos61 { get; set; }
        decimal Iznos62 { get; set; }
    }

    public interface IPortalCitReturn2025 : IPortalCitReturn
    {
        string KonsBrojRjesenja { get; set; }
        DateTime? KonsDatumRjesenja { get; set; }
        bool KonsDatumRjesenjaSpecified { get; set; }
        string KonsNaziv { get; set; }
        string KonsOdobreno { get; set; }
        string KonsPIB { get; set; }
        decimal Iznos15a { get; set; }
        decimal Iznos15b { get; set; }
        decimal Iznos18a { get; set; }
        decimal Iznos18b { get; set; }
        decimal Iznos21a { get; set; }
        decimal Iznos21b { get; set; }
        decimal Iznos51a { get; set; }
        decimal Iznos51b { get; set; }
        decimal Iznos51c { get; set; }
        decimal Iznos55a { get; set; }
        decimal Iznos55b { get; set; }
        decimal Iznos55c { get; set; }
        decimal Iznos56 { get; set; }
        decimal Iznos57 { get; set; }
        decimal Iznos58 { get; set; }
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum T_MetodaIskaza
    {

        DirektnaMetoda,

        IndirektnaMetoda,
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    public enum T_TipPromjene
    {

        Nema,

        StatusnaPromjena,

        Stecaj,

        Likvidacija,

        Novoosnovani,

        Novokonsolidovani,
    }
}
