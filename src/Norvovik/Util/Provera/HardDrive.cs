namespace Norvovik.Util.Provera
{
    /// <summary>
    /// Jedan disk iz WMI upita (HardDiskovi.SerijskiBroj).
    /// </summary>
    public class HardDrive
    {
        public string Model { get; set; }

        public string Type { get; set; }

        public string DeviceId { get; set; }

        public string SerialNo { get; set; }
    }
}
