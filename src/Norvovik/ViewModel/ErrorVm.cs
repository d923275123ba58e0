/*
 * Error view model holding a message, an optional help object and the member names the error
 * concerns.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Norvovik.ViewModel
{
    public class ErrorVm
    {
        public string Message { get; set; }
        private string _field;
        public string Field
        {
            get { return _field; }
            set
            {
                _field = value;
                // Setting Field adds it to MemberNames only if absent, so setting "Name" twice
                // lists it once; changing Field to another name keeps the old one listed.
                if (!this.MemberNames.Any(x => x == _field))
                {
                    MemberNames.Add(_field);
                }
            }
        }
        public IList<string> MemberNames { get; set; } = new List<string>();
        public object Help { get; set; }
    }


}
