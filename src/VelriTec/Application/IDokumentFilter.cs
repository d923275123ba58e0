/*
 * Declares the criteria shared by document queries, so filter types such as FakturaFilter and
 * PdvFilterInput can be passed interchangeably.
 */
using System;

namespace VelriTec.Application
{
    public interface IDokumentFilter
    {
        int? PromenaId { get; set; }
        
        int? Mesec { get; set; }
        
        string Partner { get; set; }    
        
        string Objekat { get; set; }
        
        DateTime? OdDatuma { get; set; }
        
        DateTime? DoDatuma { get; set; }
    }   
}
