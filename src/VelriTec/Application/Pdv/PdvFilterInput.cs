/*
 * Filters VAT queries and turns a month number into a first-to-last-day range. The year comes from
 * the Fg company-year code, or else from OdDatuma. Setting Fg re-applies the stored month, so
 * Mesec and Fg work in either order and the range ends in the Fg year. Setting PromenaId also
 * copies it into Tip.
 */
using System;
using VelriTec.Application.Sifarnici.Dto;

namespace VelriTec.Application.Pdv
{
    public class PdvFilterInput : IDokumentFilter
    {
        private int? _mesec;

        public int? Tip { get; set; } = 1;
        public int? Mesec
        {
            get => _mesec;
            set
            {
                _mesec = value;

                // Null or zero leaves the existing dates untouched.
                if (_mesec > 0)
                {
                    // When OdDatuma is null this gives year 1.
                    var godina = OdDatuma.GetValueOrDefault().Year;

                    if (!string.IsNullOrEmpty(Fg))
                    {
                        var firmaGodina = Fg.ParseFirmaGodina();
                        godina = firmaGodina.Godina.GetValueOrDefault();
                    }

                    OdDatuma = new DateTime(godina, _mesec.GetValueOrDefault(1), 1);
                    // Adding a month and subtracting a day reaches the month's last day: Mesec 2
                    // ends on the 28th or 29th.
                    DoDatuma = new DateTime(godina, _mesec.GetValueOrDefault(1), 1).AddMonths(1).AddDays(-1);
                }
            }
        }

        public int? Godina { get; set; }

        public DateTime? OdDatuma { get; set; }

        public DateTime? DoDatuma { get; set; }

        public string Partner { get; set; }
        public string Objekat { get; set; }

        public int? Page { get; set; } = 1;
        public int? PageSize { get; set; } = 500;

        private string _fg;
        public string Fg
        {
            get => _fg;
            set
            {
                _fg = value;
                var firmaGodina = _fg.ParseFirmaGodina();
                Mesec = _mesec;
                Godina = firmaGodina.Godina;
            }
        }

        private int? _promenaId;

        public int? PromenaId
        {
            get => _promenaId;
            set
            {
                _promenaId = value;
                Tip = value;
            }
        }
    }
}
