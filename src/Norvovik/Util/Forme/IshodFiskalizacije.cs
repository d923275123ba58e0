namespace Norvovik.Util.Forme
{
    /// <summary>
    /// Ishod slanja računa Poreskoj (PorukeFiskalizacije.Ocijeni).
    /// </summary>
    public enum IshodFiskalizacije
    {
        /// <summary>Račun ima JIKR.</summary>
        Potvrdjen,
        /// <summary>Izdat u offline režimu, Poreska ga nije potvrdila.</summary>
        NijePotvrdjen,
        /// <summary>Servis Poreske ne radi.</summary>
        ServisNeRadi,
        /// <summary>Račun na 0 € se ne šalje.</summary>
        NulaEura,
        /// <summary>Poreska je odbila račun.</summary>
        Greska
    }
}
