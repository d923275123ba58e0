namespace VelriTec.Models.Fakture
{
    public enum TipPodlogeEnum
    {
        Mesecno = 0,
        Godisnje = 1,
        Jednokratno = 2,
        PremaUplati = 3
    }
}
