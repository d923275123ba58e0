using System.Windows.Forms;

namespace Norvovik.Forme
{
    /// <summary>
    /// Wraps a form and copies its state when the form is assigned.
    /// </summary>
    internal class Forma1:IForme
    {
        #region Metode 

		//===============================================================
		//===============================================================

		public Form Forma
		{
			get { return _forma; }
			set
			{
				// Name, MDI and visibility are copied at assignment and are not refreshed later.
				_forma = value;
				_name = _forma.Name;
				_isMdiChidl = _forma.IsMdiChild;
				_visible = _forma.Visible;
				_isDisposed = _forma.IsDisposed;
			}
		}

		public string Name
		{
			get { return _name; }
		   	set { _name = value; }
		}

		public bool IsMdiChidl
		{
			get { return _isMdiChidl; }
		}

		public bool IsDisposed
		{
			// The form's current state, so a closed window is no longer counted as open.
			get { return _forma != null ? _forma.IsDisposed : _isDisposed; }
		}

		public bool Visible
		{
			get { return _visible; }
		}
        #endregion

        #region Konstruktor 
        public Forma1() { }
        #endregion

        #region Polja
        private string _name;
        private bool _isMdiChidl;
        private bool _visible;
        private Form _forma;
        private bool _isDisposed;
		#endregion

	}
}
