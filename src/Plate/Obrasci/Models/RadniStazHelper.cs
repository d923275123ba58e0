/*
 * Computes a length of service between two dates as years, months and days, returned in a
 * RadniStazModel. There are two independent ways to do it. GetStaz adds the raw day difference to
 * the first calendar day and reads back the calendar fields. GetRadniStaz subtracts the date parts
 * one by one, counts the end day as included, and borrows or carries between days, months and
 * years. GetRadniStaz throws when the end date comes before the start date.
 */
using System;
using Plate.Obrasci;
using VelriTec.Plate.Obrasci;

namespace Plate.Obrasci.Models
{
    public static class RadniStazHelper
    {
        /// <summary>
        /// Calendar-based count. It works only when odDatuma is not after doDatuma; otherwise the
        /// model is returned as newly constructed, with no field set.
        /// </summary>
        public static RadniStazModel GetStaz(DateTime odDatuma, DateTime doDatuma)
        {
            var result = new RadniStazModel();
            //2018/05/10 korektno bilo je = a mora da je <=
            if (odDatuma.CompareTo(doDatuma)<=0)
            {
                DateTime startTime = new DateTime(1, 1, 1);
                TimeSpan ts = doDatuma - (odDatuma);
                DateTime rezultat = startTime + ts;
                // The span is placed on 0001-01-01, so one is subtracted from the year and the
                // month, while the day is taken as it stands. For example, 2019-01-01 to
                // 2020-01-01 is 365 days, which lands on 0002-01-01 and gives 1 year, 0 months and
                // 1 day.
                int y = rezultat.Year - 1;
                int m = rezultat.Month - 1;
                int d = rezultat.Day;
                result.Years = y;
                result.Month = m;
                result.Days=d;
            }
            return result;
        }

        /// <summary>
        /// Counts on a 30-day month basis. A borrowed month uses the real length of the start
        /// month.
        /// </summary>
        public static RadniStazModel GetRadniStaz(DateTime odDatuma,DateTime doDatuma)
        {
            int danaUMjesecu = 30;
            DateTime EndDate = doDatuma;
            DateTime StartDate = odDatuma;
            int staz_godina = 0;
            int staz_mjeseci = 0;
            int staz_dana = 0;
            int krajGodina,krajMjesec,krajDan,pocetakGodina,pocetakMjesec,pocetakDan;
            krajGodina = EndDate.Year; 
            krajMjesec = EndDate.Month;
            krajDan = EndDate.Day;
            pocetakGodina = StartDate.Year;
            pocetakMjesec = StartDate.Month;
            pocetakDan = StartDate.Day;
            int diffYear = krajGodina - pocetakGodina;
            int diffMonth = krajMjesec-pocetakMjesec;
            // The +1 counts both the start day and the end day, so the same date on both sides
            // gives 1 day.
            int diffDay = krajDan - pocetakDan + 1;

            // These three checks reject an end date before the start date by comparing the year
            // first, then the month within the same year, then the day within the same month.
            if (diffYear < 0)
            {
                throw new System.Exception("Greška! Datum početka radnog odnosa mora biti prije datuma završetka radnog odnosa.");
            }
            else
            {
                if (diffYear == 0 && diffMonth < 0)
                {
                    throw new System.Exception("Greška! Datum početka radnog odnosa mora biti prije datuma završetka radnog odnosa.");
                }
                else
                {
                    if (diffYear == 0 && diffMonth == 0 && diffDay < 0)
                    {
                        throw new System.Exception("Greška! Datum početka radnog odnosa mora biti prije datuma završetka radnog odnosa.");
                    }
                    else
                    {
                        // Borrows one month's days from the month count. Example: 15.01 to 10.03
                        // of the same year gives 2 months and -4 days; January lends 31, which
                        // gives 1 month and 27 days.
                        if (diffDay < 0)
                        {
                            switch (pocetakMjesec)
                            {
                                case 1:
                                    danaUMjesecu = 31;
                                    break;
                                case 3:
                                    danaUMjesecu = 31;
                                    break;
                                case 5:
                                    danaUMjesecu = 31;
                                    break;
                                case 7:
                                    danaUMjesecu = 31;
                                    break;
                                case 8:
                                    danaUMjesecu = 31;
                                    break;
                                case 10:
                                    danaUMjesecu = 31;
                                    break;
                                case 12:
                                    danaUMjesecu = 31;
                                    break;
                                case 4:
                                    danaUMjesecu = 30;
                                    break;
                                case 6:
                                    danaUMjesecu = 30;
                                    break;
                                case 9:
                                    danaUMjesecu = 30;
                                    break;
                                case 11:
                                    danaUMjesecu = 30;
                                    break;
                                default:
                                    // Every month number not listed (February) gets 28 days, or 29
                                    // when the start year divides by 4.
                                    danaUMjesecu = ((pocetakGodina % 4) != 0)?28:29;
                                    break;
                            }
                            diffMonth -= 1;
                            diffDay += danaUMjesecu;
                        }
                        if (diffMonth < 0)
                        {
                            diffYear -= 1;
                            diffMonth += 12;
                        }
                        // Carries 30 days into a month, then 12 months into a year. Example: 01.01
                        // to 31.12 gives 11 months and 31 days, then 12 months and 1 day, and
                        // finally 1 year, 0 months and 1 day.
                        if (diffDay >= 30)
                        {
                            diffDay -= 30;
                            diffMonth += 1;
                        }
                        if (diffMonth == 12)
                        {
                            diffMonth = 0;
                            diffYear += 1;
                        }
                        staz_godina = diffYear;
                        staz_mjeseci = diffMonth;
                        staz_dana = diffDay;
                        return new RadniStazModel { Years=staz_godina, Month=staz_mjeseci, Days=staz_dana };
                    }
                }
            }
        }
    }
}
