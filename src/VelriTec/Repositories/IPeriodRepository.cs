/*
 * Declares listing, reading, inserting, updating and deleting Period records; reading and deleting
 * one go by godina.
 */
using VelriTec.Models;
using System.Collections.Generic;

namespace VelriTec.Repositories
{
    public interface IPeriodRepository
    {
        void DeletePeriod(int godina);
        Period GetPeriod(int godina);
        List<Period> GetPeriods();
        void InsertPeriod(Period period);
        void UpdatePeriod(Period period);
    }
}
