/*
 * Loads one of three kinds of import data from a chosen file, shows it in the grid, and hands it
 * to ImportKontaViewModel to write either through the single-database import or into the databases
 * under a folder. The file path decides which list is filled: a path containing "doprinos" goes to
 * the contribution list, one containing "vrstepromena" (any case) is read as JSON change types,
 * and anything else goes through ReadFajlToList as accounts. Both import buttons test the lists
 * for items in a fixed order and act on the first one that has any. The folder text box controls
 * whether "Import Sve" is enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using Norvovik.Model;
using Norvovik.Util;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using Plate.Obrasci.Models;

namespace Norvovik.View
{
  public partial class FormImportKonta : Form
  {
  /// <summary>
  /// All file reading and database writing goes through this view model; the form only holds the
  /// loaded lists and toggles buttons.
  /// </summary>
  private readonly ImportKontaViewModel _importer;
  /// <summary>
  /// The three lists start empty rather than null, so the Count checks in the click handlers work
  /// before any file has been opened.
  /// </summary>
  IList<KontaZaImport> _konta = new List<KontaZaImport>();
  IList<DoprinosiKontaZaImport> _doprinosi = new List<DoprinosiKontaZaImport>();
  IList<VrstaPromeneImport> _vp = new List<VrstaPromeneImport>();
  public FormImportKonta()
        {
            InitializeComponent();
            _importer = new ImportKontaViewModel();
             
            // Import stays off until the default file exists and reading it returns a non-null
            // list.
            btnImport.Enabled = false;
            var fajl = Path.Combine(Application.StartupPath, @"novakonta2020.txt");
            textBox1.Text = fajl;
            
            // Default folder is the database path joined with the year string.
            txtPutanja.Text = Path.Combine(NorvovikSys.PutBaze, NorvovikSys.GodinaStr);
            if (File.Exists(fajl))
            {
                // This match is case-sensitive and tests the whole path, so a folder name
                // containing "doprinos" also sends the file down this branch.
                if (fajl.Contains("doprinos"))
                {
                   _doprinosi = _importer.DoprinosiReadFajlToList(fajl);
                    if (_doprinosi != null)
                    {
                        flexCasino.AutoResize = true;
                        flexCasino.SetDataBinding(_doprinosi, "");
                        btnImport.Enabled = true;
                    }
                }
                else
                {
                   _konta= _importer.ReadFajlToList(fajl);
                    if (_konta != null)
                    {
                        flexCasino.AutoResize = true;
                        flexCasino.SetDataBinding(_konta, "");
                        btnImport.Enabled = true;
                    }
                }
            }

            // At startup the button depends on the folder actually existing; later edits to the
            // text only require it to be non-empty.
            btnImportSve.Enabled=Directory.Exists(txtPutanja.Text);
        }

        private void btnOtvoriFajl_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "Tekstualni fajl sa kontima|*.txt";
            ofd.DefaultExt = "txt";
            ofd.Filter = "Tekst Fajl|*.txt|Csv Fajl|*.csv|All files (*.*)|*.*";
            ofd.Title = "Otvori fajl za import konta";
            // Opens the dialog in the folder of the path currently shown.
            var trenutniFajl = new FileInfo(textBox1.Text);
            if (trenutniFajl != null)
            {
                ofd.InitialDirectory = trenutniFajl.DirectoryName;
            }

            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                var fajl = ofd.FileName;
                textBox1.Text = ofd.FileName;
                btnImport.Enabled = true;
                // Import Sve stays off until one of the branches below loads a list.
                btnImportSve.Enabled = false;
                if (fajl.Contains("doprinos"))
                {
                    
                    _doprinosi = _importer.DoprinosiReadFajlToList(fajl);
                    if (_doprinosi != null)
                    {
                        flexCasino.AutoResize = true;
                        flexCasino.SetDataBinding(_doprinosi, "");
                        btnImport.Enabled = true;
                        btnImportSve.Enabled = true;
                    }
                }
                else if (textBox1.Text.ToLower().Contains("vrstepromena"))
                {
                    textBox1.Text = ofd.FileName;
                    btnImportSve.Enabled = false;
                    

                    var jsonString =File.ReadAllText(textBox1.Text);
                    List<VrstaPromeneImport> temp;
                    try
                    {
                        // Expects a JSON array of VrstaPromeneImport; on malformed JSON the
                        // message is shown and the lists keep their previous contents.
                        temp = JsonSerializer.Deserialize<List<VrstaPromeneImport>>(jsonString);
                    }
                    catch (JsonException jsonException)
                    {
                        MsgBox.Show(jsonException.Message);
                        return;
                    }

                    if (temp != null)
                    {
                        _vp = temp;
                        // Emptying the other two lists makes both import handlers pick the change
                        // types, since they test contributions and accounts first.
                        _doprinosi = new List<DoprinosiKontaZaImport>();
                        _konta = new List<KontaZaImport>();
                        flexCasino.SetDataBinding(_vp, "");
                        btnImportSve.Enabled = true;
                    }

                }
                else
                {
                    // Clearing the other lists here means a previously loaded contribution or
                    // change-type file no longer takes priority over these accounts.
                    _konta = _importer.ReadFajlToList(ofd.FileName);
                    _doprinosi = new List<DoprinosiKontaZaImport>();
                    _vp = new List<VrstaPromeneImport>();
                    if (_konta != null)
                    {
                        flexCasino.SetDataBinding(_konta, "");
                        btnImportSve.Enabled = true;
                    }
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked in order contributions, accounts, change types; contributions are
                // refused here and can only go through the folder-wide import.
                if (_doprinosi.Count > 0)
                {
                    MsgBox.Show("Import doprinosa moguć samo za sve baze");
                }
               else if (_konta.Count > 0)
                {
                    _importer.ImportKonta(_konta, null);
                    MsgBox.Show("Završen import konta");
                }
                else if (_vp.Count > 0)
                {
                    _importer.ImportVrstePromena(_vp, txtPutanja.Text);
                    MsgBox.Show("Završen import konta");
                }
            }
            catch (Exception exception)
            {
                // Exceptions are written to the console and shown to the user.
                Console.WriteLine(exception);
                MsgBox.Show(exception.Message);
            }
        }

        private void btnImportSve_Click(object sender, EventArgs e)
        {
            if (txtPutanja.Text.Length > 0)
            {
                try
                {
                    // The order here differs from btnImport_Click: contributions, then change
                    // types, then accounts. With all lists empty, nothing is imported but the
                    // completion message still appears.
                    if (_doprinosi.Count > 0)
                    {
                        _importer.ImportSveDoprinose(_doprinosi, txtPutanja.Text);
                    }
                   else  if (_vp.Count > 0)
                    {
                        _importer.ImportSveVrstePromena(_vp, txtPutanja.Text);
                    }
                    else  if (_konta.Count > 0)
                    {
                        _importer.ImportSve(_konta, txtPutanja.Text);
                    }

                    MsgBox.Show("Završen import");
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception);
                    MsgBox.Show(exception.Message);
                }
            }
        }

        private void txtPutanja_TextChanged(object sender, EventArgs e)
        {

            // Any non-empty text enables the button, whether or not the folder exists.
            btnImportSve.Enabled = txtPutanja.Text.Length > 0;
        }

        private void btnAzurirajSifraPlate_Click(object sender, EventArgs e)
        {
            if (txtPutanja.Text.Length > 0)
            {
                // Needs no loaded list; only the folder path is passed to the view model.
                _importer.AzurirajSifruPlate(txtPutanja.Text);
            }
        }
    }
}
