/*
 * Plain classes forming a tree: contracts, each with a title and clauses holding an id, a label
 * and text, shaped for XML serialization.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Plate.Obrasci
{
    public class Ugovori
    {
       public List<Ugovor> Ugovor { get; set; }
    }
    public class Ugovor
    {
        public int Id { get; set; }
        public string Naslov { get; set; }
        
        public List<Clan> Clan { get; set; }
    }
    public class Clan
    {
        public int Id { get; set; }
        public string Cl { get; set; }
        public string Tekst { get; set; }
    }
}
