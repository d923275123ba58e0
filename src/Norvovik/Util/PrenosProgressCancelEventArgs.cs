/*
 * Carries the progress of a transfer to event handlers: an action, an optional error, an optional
 * id, a message, a current value against a maximum, and a visibility flag. It also inherits the
 * Cancel flag from CancelEventArgs, which a handler can set so the code that raised the event can
 * see it. Value is clamped to Max when it is read.
 */
using System;
using System.ComponentModel;


namespace Norvovik.Util
{
    public class PrenosProgressCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Passing false to the base constructor makes Cancel start out false.
        /// </summary>
        public PrenosProgressCancelEventArgs()
            : base(false)
        { }

        /// <summary>
        /// Nadam se da ce ova klasa biti lakse upotrebljiva
        /// </summary>
        /// <param name="akcija"></param>
        public PrenosProgressCancelEventArgs(ProgresAkcija akcija)
        {
            _akcija = akcija;
        }
       
        #region Novo
        private ProgresAkcija _akcija;

        public ProgresAkcija Akcija
        {
            get { return _akcija; }
            set { _akcija = value; }
        }

        private System.Exception _Greska;

        public System.Exception Greska
        {
            get { return _Greska; }
            set { _Greska = value; }
        }

        public int? Id { get; set; }

        public string Poruka { get; set; }

        private long _value;
        private long _max;

        public long Value
        {
            // Reading Value clamps it by overwriting the field: with Max 100 and Value set to 150,
            // it reads back 100, and raising Max later does not bring back 150. While Max is still
            // 0, any positive Value reads as 0.
            get
            {
                if (_value > _max)
                {
                    _value = _max;
                }
                return _value;
            }
            set { _value = value; }
        }

        public long Max
        {
            get
            {
                return _max;

            }
            set { _max = value; }
        }

        /// <summary>
        /// Starts as true, so the progress counts as visible unless a caller turns it off.
        /// </summary>
        private bool _visible = true;

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        #endregion
    }
}
