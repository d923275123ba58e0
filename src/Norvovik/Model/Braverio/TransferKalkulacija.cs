/*
 * Holds a transfer calculation for one service in AgTransferKalkulacija: the border crossing,
 * total kilometres, and kilometres inside the country and abroad.
 */
namespace Norvovik.Model.Braverio
{
    [System.ComponentModel.DataAnnotations.Schema.Table("AgTransferKalkulacija")]
    public class TransferKalkulacija
    {
        public static string ExcelTabela = "TRF kalkulacija.xlsx";

        public int Id { get; set; }
        public string Service { get; set; }
        public string Description { get; set; }
        public string GranicniPrelaz { get; set; }
        public decimal UkupnoKm { get; set; }
        public decimal KmUzemlji { get; set; }
        public decimal KmUinostranstvu { get; set; }
        /// <summary>
        /// Domaci and Inostrani here are double, unlike the decimal fields in TransferArea, so
        /// combining them with decimal amounts needs an explicit cast.
        /// </summary>
        public double Domaci { get; set; }
        public double Inostrani { get; set; }
    }
}
