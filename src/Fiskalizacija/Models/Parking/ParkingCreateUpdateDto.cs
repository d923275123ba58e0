/*
 * Plain settable data holder with no logic. Item_list is a list of strings and stays null until it
 * is assigned.
 */
namespace Fiskalizacija.Models.Parking
{
    /// <summary>
    /// Parking naplatno mjesto (data/parking.json).
    /// </summary>
    public class ParkingCreateUpdateDto
    {
        public string Pos_ID { get; set; }
        public string Pos_Name { get; set; }
        public string Pos_Owner { get; set; }
        public string Pos_address { get; set; }
        public string Pos_municipality { get; set; }
        public System.Collections.Generic.List<string> Item_list { get; set; }
    }
}
