/*
 * Opens WinForms windows inside a main MDI form and keeps a static list of wrappers that record
 * each opened form's name. Prikaz reuses an open MDI child of the same type, or else registers the
 * given form and shows it maximized. PrikazDialog shows a form modally and reuses a registered
 * form with the same name. Postoji and NadjiFormu look forms up by name and drop entries whose
 * form is disposed. GlavniMeni must be set before calling Prikaz.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Norvovik.Forme
{
	public static class FormMenadzer
	{
		private static List<IForme> _listaFormi;
		private static Form _glavniMeni;
		
		//===============================================================
		//===============================================================

		public static void Prikaz(Form forma)
		{
			var novaForma1 = new Forma1
			{
				Forma = forma
			};
			// With no main menu set, nothing is shown and the wrapper built above is thrown away.
			if (_glavniMeni == null)
				return;
			try
			{
				// search already opened windows
				foreach (Form f in GlavniMeni.MdiChildren)
				{
					// Matching is by runtime type, not name, so a second instance of an open form
					// class only activates the first one, and the passed form is never shown.
					if (f.GetType() != forma.GetType() || f.IsDisposed)
						continue;
					if (f.MdiParent == null || !f.MdiParent.Equals(GlavniMeni))
						f.MdiParent = GlavniMeni;
					f.Activate();
					f.Focus();
					return;
				}
				// make new window	
				if (_listaFormi == null)
					_listaFormi = new List<IForme>();
				_listaFormi.Add(novaForma1);
				forma.MdiParent = GlavniMeni;
				forma.WindowState = FormWindowState.Normal;
				forma.Show();
				forma.WindowState = FormWindowState.Maximized;
			}
			catch (Exception e)
			{
				// The name in the message is the one the wrapper copied from the form when it was
				// built.
				MessageBox.Show("Greška kod otvaranja forme " + novaForma1.Name + " \n\r " + e.Message + " ");
			}
		}

		//=====================================================
		//=====================================================

		public static void PrikazDialog(Form forma, FormWindowState windowState)
		{
			// Postoji also creates the list when it is null, so the Add below always has a list.
			if (!Postoji(forma.Name))
			{
				var novaForma1 = new Forma1
				{
					Forma = forma
				};
				_listaFormi.Add(novaForma1);
				// ShowDialog cannot show an MDI child, so the parent is cleared first.
				forma.MdiParent = null;
				if (windowState == FormWindowState.Maximized)
				{
					forma.WindowState = FormWindowState.Maximized;
				}
				forma.ShowDialog();
			}
			else
			{
				// vec postoji
				int indeks = NadjiFormu(forma.Name);
				if (indeks > -1)
				{
					// The form that was registered earlier is shown again, not the one passed in.
					_listaFormi[indeks].Forma.ShowDialog();
				}
			}
		}
		//===============================================================
		//===============================================================

		public static bool Postoji(string name)
		{
			if (_listaFormi == null)
				_listaFormi = new List<IForme>();
			IForme forma = _listaFormi.Find(o => o.Name == name);
			if (forma == null)
			return false;
			if (forma.IsDisposed)
			{
				// Removing the stale entry lets a new form with the same name be registered.
				_listaFormi.Remove(forma);
				return false;
			}

			return true;
		}

		//===============================================================
		//===============================================================

		private static int NadjiFormu(string name)
		{
			if (_listaFormi == null)
			{
				_listaFormi = new List<IForme>();
				return -1;
			}
			IForme forma = _listaFormi.Find(o => o.Name == name);
			if (forma == null)
				return -1;
			if (forma.IsDisposed)
			{
				_listaFormi.Remove(forma);
				return -1;
			}

			return _listaFormi.IndexOf(forma);
		}


		//===============================================================
		//===============================================================
		private static List<IForme> ListaFormi
		{
			get { return _listaFormi; }
			set { _listaFormi = value; }
		}

		public static Form GlavniMeni
		{
			get { return _glavniMeni; }
			set { _glavniMeni = value; }
		}
	}
}
