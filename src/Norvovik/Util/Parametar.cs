/*
 * Named, typed stored-procedure parameters that a UI can bind to, through change notification and
 * BindingList, and that are turned into SqlParameters on a command. Parametar cleans up its value
 * as it is assigned. ParametriLista.GetSqlParameters walks the list in order and appends one
 * SqlParameter per item to the command's own collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace Norvovik.Util
{

    /// <summary>
    /// This object represents the properties and methods of a Parametar.
    /// </summary>
    [Serializable]
    [Guid("2C43FEB5-1F8E-4039-85D6-DC2B7A52E405")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Parametar : INotifyPropertyChanged
    {
        private TypeCode _tip;
        private string _nazivParametra;
        private object _vrednost;
        private string _naziv;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Parametar()
        {
        }

        /// <summary>
        /// Initialize with parameters
        /// </summary>
        public Parametar(string naziv, object vrednost, string nazivzaPrikaz, TypeCode tip)
        {
            // Tip is set before Vrednost so the value setter already knows whether to treat it as
            // a date; the display name goes into NazivParametra.
            Tip = tip;
            Naziv = naziv;
            Vrednost = vrednost;
            NazivParametra = nazivzaPrikaz;
        }

        public TypeCode Tip
        {
            get { return _tip; }
            set { _tip = value; OnPropertyChanged("Tip"); }
        }

        public string NazivParametra
        {
            get { return _nazivParametra; }
            set { _nazivParametra = value; OnPropertyChanged("NazivParametra"); }
        }

        public object Vrednost
        {
            get { return _vrednost; }
            set
            {
                // This is reference equality, so an equal boxed value, such as a new boxed 5 after
                // an old one, still passes and raises the event.
                if (_vrednost == value)
                {
                    return;
                }

                _vrednost = value;

                // Date values are parsed from their text in the current culture and kept as
                // midnight of that day; text that cannot be parsed becomes today. Changing Tip
                // later does not clean up a value already stored.
                if (Tip == TypeCode.DateTime && _vrednost != null)
                {
                    DateTime dt;
                    var dtToParse = _vrednost.ToString();
                    if (DateTime.TryParse(dtToParse, out dt))
                    {
                        _vrednost = dt.Date;
                    }
                    else
                    {
                        _vrednost = DateTime.Today;
                    }

                }

                // After any assignment the value is never null or DBNull; both become "". Before
                // the first assignment it is still null.
                if (_vrednost == null || _vrednost == DBNull.Value)
                {
                    _vrednost = "";
                }


                OnPropertyChanged("Vrednost");
            }
        }

        /// <summary>
        /// Naziv parametra u bazi podataka. Kroz DbCommand Parameters
        /// </summary>
        public string Naziv
        {
            get { return _naziv; }
            set
            {
                // The event fires only on a real change of name.
                if (_naziv != value)
                {
                    _naziv = value;
                    OnPropertyChanged("Naziv");
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }

    /// <summary>
    /// This list represents the properties and methods of a ParametriLista.
    /// </summary>
    public class ParametriLista : BindingList<Parametar>
    {

        /// <summary>
        /// Default constructor
        /// </summary>
        public ParametriLista()
        {
        }

        /// <summary>
        /// Initialize with IList[Parametar]
        /// </summary>
        public ParametriLista(IList<Parametar> lista)
            : base(lista)
        {
        }






        /// <summary>
        /// Parametri proceduri prenosi SqlCommandu.
        /// </summary>
        public SqlParameterCollection GetSqlParameters(SqlCommand CMD)
        {
            // Parameters are appended to CMD.Parameters itself, and that same collection is
            // returned, so calling this twice on one command adds every parameter again.
            SqlParameterCollection parameter = CMD.Parameters;
            try
            {
                foreach (Parametar p in this)
                {
                    parameter = CMD.Parameters;
                    if (p.Tip == TypeCode.DateTime)
                    {
                        DateTime dt;
                        // A cleared date holds "", which fails to parse, so it is sent as today
                        // rather than NULL.
                        if (!DateTime.TryParse(p.Vrednost.ToString(), out dt))
                        {
                            dt = DateTime.Today;
                        }

                        // The DateTime type is set explicitly instead of being inferred from the
                        // value.
                        SqlParameter pzv = new SqlParameter(p.Naziv, System.Data.SqlDbType.DateTime);
                        pzv.Value = dt;
                        parameter.Add(pzv);
                    }
                    else if (p.Tip == TypeCode.String)
                    {
                        SqlParameter pas;
                        // An empty string is sent as DBNull, so the procedure receives NULL rather
                        // than ''.
                        if (p.Vrednost == null || string.IsNullOrEmpty(p.Vrednost.ToString()))
                        {
                            pas = new SqlParameter(p.Naziv, DBNull.Value);
                        }
                        else
                        {
                            pas = new SqlParameter(p.Naziv, p.Vrednost);
                        }

                        parameter.Add(pas);
                    }
                    else
                    {
                        // The SQL type is inferred from the value's runtime type. Because the
                        // setter stores "" for null, an empty string here is sent as NULL.
                        object vrednost = p.Vrednost;
                        SqlParameter pas;
                        if (vrednost == null || vrednost == DBNull.Value || "".Equals(vrednost))
                        {
                            pas = new SqlParameter(p.Naziv, DBNull.Value);
                        }
                        else
                        {
                            pas = new SqlParameter(p.Naziv, p.Vrednost);
                        }
                        parameter.Add(pas);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }


            return parameter;

        }




    }


}
