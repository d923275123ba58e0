/*
 * Operater record exchanged during sync, carrying codes, name, Jmbg, password and pib, plus the
 * Demo and NeedUpdateBack flags.
 */
using Newtonsoft.Json;

namespace ZaltaRio.Client.Apis
{
    public class OperaterSyncDto
    {

        public string Id { get; set; }

        public string OperaterCode { get; set; }

        public string Name { get; set; }

        public string InternalCode { get; set; }

        public string Jmbg { get; set; }

        public string Password { get; set; }

        public string Pib { get; set; }

        public bool Demo { get; set; }

        public bool NeedUpdateBack { get; set; }
    }
}
