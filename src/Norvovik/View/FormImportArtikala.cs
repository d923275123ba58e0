/*
 * Drives a modal step where items on an invoice are checked against the catalogue before being
 * linked to it. Prikaz asks the service to load the invoice, binds both grids to the service's
 * lists and opens the dialog only when NoviArtikli has entries. While the dialog is open, the
 * buttons edit those same Artikli objects in place: they switch between the new and existing
 * lists, assign categories, generate codes, save, or copy a catalogue match onto a row. After the
 * dialog closes with OK, Prikaz links the items to the invoice and returns the service's
 * ArtikliLista.
 */
using C1.Win.C1FlexGrid;
using VelriTec.Models;
using Norvovik.Services;
using Norvovik.Util.Forme;
using Norvovik.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Norvovik.View;

/// <summary>
/// Dialog that shows invoice lines missing from the catalogue next to lines already matched, so new
/// items can be categorised, coded and saved before linking.
/// </summary>
public class FormImportArtikala : Form
{
    /// <summary>
    /// Holds the invoice state and every list the form shows, so all handlers read and write
    /// through this one instance.
    /// </summary>
    private readonly IArtikliImportService _service;

    private IContainer components;
    private C1FlexGrid flexArtikli;
    private C1FlexGrid flexKategorije;
    private BindingSource artikliBindingSource;
    private BindingSource kategorijeBindingSource;
    private Button btnKategorija;
    private Button btnDodeliSifre;
    private ToolTip toolTip1;
    private Button btnUpisArtikala;
    private Button btnNoviArt;
    private Button btnStariArt;
    private Panel panel1;
    private TextBox txtSifra;
    private TextBox txtNaziv;
    private TextBox txtArtikal;
    private Label label2;
    private Label label1;
    private Button btnTrazi;
    private Label label3;

    public FormImportArtikala()
    {
        InitializeComponent();
        _service = Servisi.ServiceProvider.GetRequiredService<IArtikliImportService>();
    }

    private void btnKategorija_Click(object sender, EventArgs e)
    {
        // A category must be selected. Without one there is nothing to assign to the selected
        // rows.
        if (kategorijeBindingSource.Current == null)
            return;

        var kat = kategorijeBindingSource.Current as KategorijeExtended;
        if (flexArtikli.Selection.IsValid)
        {
            // SelectionMode is RowRange, so the selection is a block of whole rows. For example,
            // selecting grid rows 3 to 5 gives i = 3, 4 and 5.
            var tr = flexArtikli.Selection.TopRow;
            var br = flexArtikli.Selection.BottomRow;
            // The selection is inclusive of BottomRow, hence br + 1. Rows whose DataSource is not
            // an Artikli, such as the header row, are skipped.
            for(var i=tr;i<br+1;i++)
            {
                if (flexArtikli.Rows[i].DataSource is Artikli row)
                {
                    // Group is copied from the chosen category together with its Id, so a row's
                    // group always matches the category just assigned.
                    row.KategorijaId = kat.Id;
                    row.GrupaId = kat.GrupaId;
                }
            }
            // The list is reassigned after the rows are edited in place so the grid picks up the
            // new category and group values.
            artikliBindingSource.DataSource = _service.NoviArtikli;
            flexArtikli.Update();
        }
    }

    private async void btnDodeliSifre_Click(object sender, EventArgs e)
    {
        try
        {
            await DodajSifre();
        }
        catch (Exception ex)
        {
            MsgBox.Greska("Greška kod dodele šifara", ex);
        }
    }

    private async Task DodajSifre()
    {
        // Codes are generated only when the grid is bound to a List<Artikli>; any other source
        // makes this a no-op.
        if (artikliBindingSource.DataSource is List<Artikli> data)
        {
            // The service works on the same objects the grid shows. The button tooltip says codes
            // are built from categories, so categories are normally assigned before this runs.
            await _service.DajSifre(data);
            artikliBindingSource.DataSource = _service.NoviArtikli;
            // Passing false means only the values changed, not the shape of the list, so the grid
            // and the panel text boxes re-read the current items.
            artikliBindingSource.ResetBindings(false);
            flexArtikli.Update();
        }
    }

    private async void btnUpisArtikala_Click(object sender, EventArgs e)
    {
        // When the source is not a List<Artikli>, null is passed to the service. A failure keeps
        // the dialog open and shows the error.
        var data = artikliBindingSource.DataSource as List<Artikli>;
        try
        {
            await _service.UpisArtikala(data);
            // On a modal form, setting DialogResult closes it and returns control to Prikaz, which
            // then links the items.
            DialogResult = DialogResult.OK;
        }
        catch (Exception ex)
        {
            MsgBox.Greska("Greška kod snimanja artikala", ex);
        }
    }

    private void artikliBindingSource_CurrentChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Wired to btnNoviArt. It restores the new-items list and re-enables the buttons that
    /// btnStariArt_Click turns off. An empty data member binds the whole list.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        artikliBindingSource.DataSource = _service.NoviArtikli;
        flexArtikli.SetDataBinding(artikliBindingSource, "");
        btnDodeliSifre.Enabled = true;
        btnUpisArtikala.Enabled = true;
        btnKategorija.Enabled = true;
    }

    private void btnStariArt_Click(object sender, EventArgs e)
    {
        // Existing items are view-only here, so the code, save and category buttons are disabled
        // until "Novi" is pressed again.
        artikliBindingSource.DataSource = _service.PostojeciArtikli;
        flexArtikli.SetDataBinding(artikliBindingSource,"");
        btnDodeliSifre.Enabled = false;
        btnUpisArtikala.Enabled = false;
        btnKategorija.Enabled = false;
    }

    private void FormImportArtikala_Load(object sender, EventArgs e)
    {
        // Runs when ShowDialog first shows the form, after Prikaz has already bound these sources,
        // so it sets the same lists again.
        artikliBindingSource.DataSource = _service.NoviArtikli;
        kategorijeBindingSource.DataSource= _service.Kategorije;
    }

    /// <summary>
    /// Loads the invoice through the service, binds both grids, lets the user resolve new items,
    /// then links items to the invoice and returns the service's item list.
    /// </summary>
    internal async Task<IEnumerable<Artikli>> Prikaz(UlazniRacunViewModel racunVm)
    {
        // The service must load the invoice first, because NoviArtikli, Kategorije and
        // ArtikliLista are read straight afterwards.
        await _service.Prikaz(racunVm);
        artikliBindingSource.DataSource = _service.NoviArtikli;
        kategorijeBindingSource.DataSource = _service.Kategorije;
        flexKategorije.SetDataBinding(kategorijeBindingSource, "");
        flexArtikli.SetDataBinding(artikliBindingSource, "");

        // The dialog opens only when there are new items; otherwise DialogResult is set to OK and
        // a message is shown instead.
        if (_service.NoviArtikli.Any())
            ShowDialog();
        else
        {
            DialogResult = DialogResult.OK;
            // In this branch the form is never shown. The assignment only records OK so that the
            // check below goes on to linking.
            MessageBox.Show("Nema novih artikala svi artikli su povezani", "Import Artikala", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // Linking runs only when the dialog closed with OK (items saved, or none new); closed
        // otherwise, the invoice is left as it was and nothing is returned.
        if (DialogResult != DialogResult.OK)
            return Enumerable.Empty<Artikli>();
        // Runs after ShowDialog has returned, so it sees any codes, categories and Ids set while
        // the dialog was open.
        _service.PoveziArtikleNaRacun();
        return _service.ArtikliLista;
    }

    /// <summary>
    /// Same flow as the UlazniRacunViewModel overload, taking an IzlazniRacunViewModel.
    /// </summary>
    internal async Task<IEnumerable<Artikli>> Prikaz(IzlazniRacunViewModel racunVm)
    {
        await _service.Prikaz(racunVm);
        artikliBindingSource.DataSource = _service.NoviArtikli;
        kategorijeBindingSource.DataSource = _service.Kategorije;
        flexKategorije.SetDataBinding(kategorijeBindingSource, "");
        flexArtikli.SetDataBinding(artikliBindingSource, "");

        if (_service.NoviArtikli.Any())
            ShowDialog();
        else
        {
            DialogResult = DialogResult.OK;
            MessageBox.Show("Nema novih artikala svi artikli su povezani", "Import Artikala", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        if (DialogResult != DialogResult.OK)
            return Enumerable.Empty<Artikli>();
        _service.PoveziArtikleNaRacun();
        return _service.ArtikliLista;
    }

    private async void btnTrazi_Click(object sender, EventArgs e)
    {
        FormArtikliTrazi f = new FormArtikliTrazi();
        // Copies the chosen catalogue item's Id, code and category onto the current line, linking
        // it to an existing item instead of creating a new one.
        Artikli? art = await f.Prikaz(_service.SviArtikli);
        if(art != null)
        {
            if(artikliBindingSource.Current is Artikli row)
            {
                // NazivArtikla is not copied, so the line keeps its own name while taking the
                // catalogue item's identity.
                row.Id = art.Id;
                row.Artikal = art.Artikal;
                row.KategorijaId = art.KategorijaId;
                row.GrupaId = art.GrupaId;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        // components owns both binding sources and the tooltip; the grids and other controls are
        // disposed through Controls by base.Dispose.
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Grid columns come from the ColumnInfo resource strings with AutoGenerateColumns off, so
    /// which Artikli properties appear is set there. The three panel text boxes are bound to
    /// artikliBindingSource and follow the current row of flexArtikli.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(FormImportArtikala));
        flexArtikli = new C1FlexGrid();
        artikliBindingSource = new BindingSource(components);
        flexKategorije = new C1FlexGrid();
        kategorijeBindingSource = new BindingSource(components);
        btnKategorija = new Button();
        btnDodeliSifre = new Button();
        btnUpisArtikala = new Button();
        toolTip1 = new ToolTip(components);
        btnNoviArt = new Button();
        btnStariArt = new Button();
        panel1 = new Panel();
        label3 = new Label();
        label2 = new Label();
        label1 = new Label();
        txtNaziv = new TextBox();
        txtArtikal = new TextBox();
        txtSifra = new TextBox();
        btnTrazi = new Button();
        ((ISupportInitialize)flexArtikli).BeginInit();
        ((ISupportInitialize)artikliBindingSource).BeginInit();
        ((ISupportInitialize)flexKategorije).BeginInit();
        ((ISupportInitialize)kategorijeBindingSource).BeginInit();
        panel1.SuspendLayout();
        SuspendLayout();

        flexArtikli.AllowFiltering = true;
        flexArtikli.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        flexArtikli.AutoGenerateColumns = false;
        flexArtikli.ColumnInfo = resources.GetString("flexArtikli.ColumnInfo");
        flexArtikli.Cursor = Cursors.Default;
        flexArtikli.Font = new Font("Microsoft Sans Serif", 8f);
        flexArtikli.ImeMode = ImeMode.NoControl;
        flexArtikli.Location = new Point(12, 32);
        flexArtikli.Margin = new Padding(4, 5, 4, 5);
        flexArtikli.Name = "flexArtikli";
        flexArtikli.RightToLeft = RightToLeft.No;
        flexArtikli.Rows.Count = 1;
        flexArtikli.SelectionMode = SelectionModeEnum.RowRange;
        flexArtikli.Size = new Size(600, 406);
        flexArtikli.TabIndex = 0;

        artikliBindingSource.AllowNew = false;
        artikliBindingSource.CurrentChanged += artikliBindingSource_CurrentChanged;

        flexKategorije.AllowEditing = false;
        flexKategorije.AllowFiltering = true;
        flexKategorije.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        flexKategorije.AutoGenerateColumns = false;
        flexKategorije.ColumnInfo = resources.GetString("flexKategorije.ColumnInfo");
        flexKategorije.Cursor = Cursors.Default;
        flexKategorije.Font = new Font("Microsoft Sans Serif", 8.25f);
        flexKategorije.ImeMode = ImeMode.NoControl;
        flexKategorije.Location = new Point(702, 32);
        flexKategorije.Name = "flexKategorije";
        flexKategorije.RightToLeft = RightToLeft.No;
        flexKategorije.Rows.Count = 1;
        flexKategorije.Size = new Size(323, 252);
        flexKategorije.TabIndex = 1;
        flexKategorije.Tree.NodeImageCollapsed = (Image)resources.GetObject("flexKategorije.Tree.NodeImageCollapsed");
        flexKategorije.Tree.NodeImageExpanded = (Image)resources.GetObject("flexKategorije.Tree.NodeImageExpanded");

        kategorijeBindingSource.AllowNew = false;

        btnKategorija.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnKategorija.Location = new Point(618, 32);
        btnKategorija.Name = "btnKategorija";
        btnKategorija.Size = new Size(78, 52);
        btnKategorija.TabIndex = 2;
        btnKategorija.Text = "<< Kategorija";
        btnKategorija.UseVisualStyleBackColor = true;
        btnKategorija.Click += btnKategorija_Click;

        btnDodeliSifre.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnDodeliSifre.Location = new Point(619, 90);
        btnDodeliSifre.Name = "btnDodeliSifre";
        btnDodeliSifre.Size = new Size(78, 49);
        btnDodeliSifre.TabIndex = 3;
        btnDodeliSifre.Text = "Napravi Šifre Artikala";
        toolTip1.SetToolTip(btnDodeliSifre, "Napravi šifre artikala na osnovu kategorija");
        btnDodeliSifre.UseVisualStyleBackColor = true;
        btnDodeliSifre.Click += btnDodeliSifre_Click;

        btnUpisArtikala.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnUpisArtikala.Location = new Point(618, 364);
        btnUpisArtikala.Name = "btnUpisArtikala";
        btnUpisArtikala.Size = new Size(78, 74);
        btnUpisArtikala.TabIndex = 4;
        btnUpisArtikala.Text = "Upis Artikala";
        toolTip1.SetToolTip(btnUpisArtikala, "Upis artikala u bazu podataka");
        btnUpisArtikala.UseVisualStyleBackColor = true;
        btnUpisArtikala.Click += btnUpisArtikala_Click;

        btnNoviArt.Location = new Point(12, 4);
        btnNoviArt.Margin = new Padding(2, 2, 2, 2);
        btnNoviArt.Name = "btnNoviArt";
        btnNoviArt.Size = new Size(76, 23);
        btnNoviArt.TabIndex = 5;
        btnNoviArt.Text = "Novi";
        toolTip1.SetToolTip(btnNoviArt, "Novi artikli sa spiska");
        btnNoviArt.UseVisualStyleBackColor = true;
        btnNoviArt.Click += button1_Click;

        btnStariArt.Location = new Point(92, 4);
        btnStariArt.Margin = new Padding(2, 2, 2, 2);
        btnStariArt.Name = "btnStariArt";
        btnStariArt.Size = new Size(76, 23);
        btnStariArt.TabIndex = 6;
        btnStariArt.Text = "Postojeći";
        toolTip1.SetToolTip(btnStariArt, "Postojeći artikli pronađeni po šifri kod dobavljača");
        btnStariArt.UseVisualStyleBackColor = true;
        btnStariArt.Click += btnStariArt_Click;

        panel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        panel1.Controls.Add(label3);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(label1);
        panel1.Controls.Add(txtNaziv);
        panel1.Controls.Add(txtArtikal);
        panel1.Controls.Add(txtSifra);
        panel1.Location = new Point(701, 287);
        panel1.Margin = new Padding(2, 2, 2, 2);
        panel1.Name = "panel1";
        panel1.Size = new Size(322, 150);
        panel1.TabIndex = 7;

        label3.AutoSize = true;
        label3.Location = new Point(13, 57);
        label3.Margin = new Padding(2, 0, 2, 0);
        label3.Name = "label3";
        label3.Size = new Size(34, 13);
        label3.TabIndex = 5;
        label3.Text = "Naziv";

        label2.AutoSize = true;
        label2.Location = new Point(13, 36);
        label2.Margin = new Padding(2, 0, 2, 0);
        label2.Name = "label2";
        label2.Size = new Size(36, 13);
        label2.TabIndex = 4;
        label2.Text = "Artikal";

        label1.AutoSize = true;
        label1.Location = new Point(13, 14);
        label1.Margin = new Padding(2, 0, 2, 0);
        label1.Name = "label1";
        label1.Size = new Size(28, 13);
        label1.TabIndex = 3;
        label1.Text = "Šifra";

        txtNaziv.DataBindings.Add(new Binding("Text", artikliBindingSource, "NazivArtikla", true));
        txtNaziv.Location = new Point(49, 55);
        txtNaziv.Margin = new Padding(2, 2, 2, 2);
        txtNaziv.Name = "txtNaziv";
        txtNaziv.Size = new Size(263, 20);
        txtNaziv.TabIndex = 2;

        txtArtikal.DataBindings.Add(new Binding("Text", artikliBindingSource, "Artikal", true));
        txtArtikal.Location = new Point(49, 34);
        txtArtikal.Margin = new Padding(2, 2, 2, 2);
        txtArtikal.Name = "txtArtikal";
        txtArtikal.Size = new Size(81, 20);
        txtArtikal.TabIndex = 1;

        txtSifra.DataBindings.Add(new Binding("Text", artikliBindingSource, "Id", true));
        txtSifra.Location = new Point(49, 14);
        txtSifra.Margin = new Padding(2, 2, 2, 2);
        txtSifra.Name = "txtSifra";
        txtSifra.Size = new Size(81, 20);
        txtSifra.TabIndex = 0;

        btnTrazi.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnTrazi.Location = new Point(618, 283);
        btnTrazi.Name = "btnTrazi";
        btnTrazi.Size = new Size(78, 49);
        btnTrazi.TabIndex = 8;
        btnTrazi.Text = "Traži artikal F3";
        btnTrazi.UseVisualStyleBackColor = true;
        btnTrazi.Click += btnTrazi_Click;

        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(1037, 450);
        Controls.Add(btnTrazi);
        Controls.Add(panel1);
        Controls.Add(btnStariArt);
        Controls.Add(btnNoviArt);
        Controls.Add(btnUpisArtikala);
        Controls.Add(btnDodeliSifre);
        Controls.Add(btnKategorija);
        Controls.Add(flexKategorije);
        Controls.Add(flexArtikli);
        Name = "FormImportArtikala";
        Text = "Import Artikala";
        Load += FormImportArtikala_Load;
        ((ISupportInitialize)flexArtikli).EndInit();
        ((ISupportInitialize)artikliBindingSource).EndInit();
        ((ISupportInitialize)flexKategorije).EndInit();
        ((ISupportInitialize)kategorijeBindingSource).EndInit();
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ResumeLayout(false);
    }
}
