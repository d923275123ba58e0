namespace Norvovik
{
    partial class Meni
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuFiskalizacija = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFiskalRacun = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFiskalRacunVp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFiskalKnjizna = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFiskalPodesavanja = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFiskalIkof = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPdvStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProvjeraPib = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEmailFakture = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInvoiceVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIzlazniRacunQr = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUgovori = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUgovoriPodloge = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrijave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPdvPrijava = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPdvPrijavaPre2025 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuPrijavaPd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrijavaPd2025 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrijavaPd2023 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFinansijskiIskaz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBilans = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPlate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPlatniSpisak = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIoppd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuJpr = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRadniStaz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOsAmort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOsKnjigaInventara = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuObrazacOsPs1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportMastersoft = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportPrimaTech = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportArtsoft = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuImportKonta = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportVrstaPromena = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportRekapitulacijaExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuImportCasino = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportEpitome = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportBraverio = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportEdi = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOtpremniceDiskont = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRazmjena = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTkClient = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuZiroRacuni = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVirmani = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAlati = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSqlUpit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIzvrsiNaSveBaze = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOpcije = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUpdater = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuIzlaz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProzori = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFiskalizacija,
            this.mnuUgovori,
            this.mnuPrijave,
            this.mnuPlate,
            this.mnuOs,
            this.mnuImport,
            this.mnuRazmjena,
            this.mnuAlati,
            this.mnuProzori});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.MdiWindowListItem = this.mnuProzori;
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1024, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnuFiskalizacija
            // 
            this.mnuFiskalizacija.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFiskalRacun,
            this.mnuFiskalRacunVp,
            this.mnuFiskalKnjizna,
            this.toolStripSeparator1,
            this.mnuFiskalPodesavanja,
            this.mnuFiskalIkof,
            this.mnuPdvStatus,
            this.mnuProvjeraPib,
            this.toolStripSeparator2,
            this.mnuEmailFakture,
            this.mnuInvoiceVerify,
            this.mnuIzlazniRacunQr});
            this.mnuFiskalizacija.Name = "mnuFiskalizacija";
            this.mnuFiskalizacija.Size = new System.Drawing.Size(90, 20);
            this.mnuFiskalizacija.Text = "&Fiskalizacija";
            // 
            // mnuFiskalRacun
            // 
            this.mnuFiskalRacun.Name = "mnuFiskalRacun";
            this.mnuFiskalRacun.Size = new System.Drawing.Size(260, 22);
            this.mnuFiskalRacun.Text = "Fiskalizacija računa";
            this.mnuFiskalRacun.Click += new System.EventHandler(this.mnuFiskalRacun_Click);
            // 
            // mnuFiskalRacunVp
            // 
            this.mnuFiskalRacunVp.Name = "mnuFiskalRacunVp";
            this.mnuFiskalRacunVp.Size = new System.Drawing.Size(260, 22);
            this.mnuFiskalRacunVp.Text = "Fiskalizacija računa VP";
            this.mnuFiskalRacunVp.Click += new System.EventHandler(this.mnuFiskalRacunVp_Click);
            // 
            // mnuFiskalKnjizna
            // 
            this.mnuFiskalKnjizna.Name = "mnuFiskalKnjizna";
            this.mnuFiskalKnjizna.Size = new System.Drawing.Size(260, 22);
            this.mnuFiskalKnjizna.Text = "Fiskalizacija knjižnih odobrenja";
            this.mnuFiskalKnjizna.Click += new System.EventHandler(this.mnuFiskalKnjizna_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(260, 6);
            // 
            // mnuFiskalPodesavanja
            // 
            this.mnuFiskalPodesavanja.Name = "mnuFiskalPodesavanja";
            this.mnuFiskalPodesavanja.Size = new System.Drawing.Size(260, 22);
            this.mnuFiskalPodesavanja.Text = "Podešavanja fiskalizacije";
            this.mnuFiskalPodesavanja.Click += new System.EventHandler(this.mnuFiskalPodesavanja_Click);
            // 
            // mnuFiskalIkof
            // 
            this.mnuFiskalIkof.Name = "mnuFiskalIkof";
            this.mnuFiskalIkof.Size = new System.Drawing.Size(260, 22);
            this.mnuFiskalIkof.Text = "Kreiranje IKOF-a";
            this.mnuFiskalIkof.Click += new System.EventHandler(this.mnuFiskalIkof_Click);
            // 
            // mnuPdvStatus
            // 
            this.mnuPdvStatus.Name = "mnuPdvStatus";
            this.mnuPdvStatus.Size = new System.Drawing.Size(260, 22);
            this.mnuPdvStatus.Text = "PDV status kasa";
            this.mnuPdvStatus.Click += new System.EventHandler(this.mnuPdvStatus_Click);
            // 
            // mnuProvjeraPib
            // 
            this.mnuProvjeraPib.Name = "mnuProvjeraPib";
            this.mnuProvjeraPib.Size = new System.Drawing.Size(260, 22);
            this.mnuProvjeraPib.Text = "Provjera PIB-a partnera";
            this.mnuProvjeraPib.Click += new System.EventHandler(this.mnuProvjeraPib_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(260, 6);
            // 
            // mnuEmailFakture
            // 
            this.mnuEmailFakture.Name = "mnuEmailFakture";
            this.mnuEmailFakture.Size = new System.Drawing.Size(260, 22);
            this.mnuEmailFakture.Text = "Slanje faktura e-mailom";
            this.mnuEmailFakture.Click += new System.EventHandler(this.mnuEmailFakture_Click);
            // 
            // mnuInvoiceVerify
            // 
            this.mnuInvoiceVerify.Name = "mnuInvoiceVerify";
            this.mnuInvoiceVerify.Size = new System.Drawing.Size(260, 22);
            this.mnuInvoiceVerify.Text = "Ulazni račun (QR kod)";
            this.mnuInvoiceVerify.Click += new System.EventHandler(this.mnuInvoiceVerify_Click);
            // 
            // mnuIzlazniRacunQr
            // 
            this.mnuIzlazniRacunQr.Name = "mnuIzlazniRacunQr";
            this.mnuIzlazniRacunQr.Size = new System.Drawing.Size(260, 22);
            this.mnuIzlazniRacunQr.Text = "Izlazni račun (QR kod)";
            this.mnuIzlazniRacunQr.Click += new System.EventHandler(this.mnuIzlazniRacunQr_Click);
            // 
            // mnuUgovori
            // 
            this.mnuUgovori.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuUgovoriPodloge});
            this.mnuUgovori.Name = "mnuUgovori";
            this.mnuUgovori.Size = new System.Drawing.Size(90, 20);
            this.mnuUgovori.Text = "&Ugovori";
            // 
            // mnuUgovoriPodloge
            // 
            this.mnuUgovoriPodloge.Name = "mnuUgovoriPodloge";
            this.mnuUgovoriPodloge.Size = new System.Drawing.Size(260, 22);
            this.mnuUgovoriPodloge.Text = "Ugovori za fakturisanje";
            this.mnuUgovoriPodloge.Click += new System.EventHandler(this.mnuUgovoriPodloge_Click);
            // 
            // mnuPrijave
            // 
            this.mnuPrijave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPdvPrijava,
            this.mnuPdvPrijavaPre2025,
            this.toolStripSeparator3,
            this.mnuPrijavaPd,
            this.mnuPrijavaPd2025,
            this.mnuPrijavaPd2023,
            this.toolStripSeparator4,
            this.mnuFinansijskiIskaz,
            this.mnuBilans});
            this.mnuPrijave.Name = "mnuPrijave";
            this.mnuPrijave.Size = new System.Drawing.Size(90, 20);
            this.mnuPrijave.Text = "&Poreske prijave";
            // 
            // mnuPdvPrijava
            // 
            this.mnuPdvPrijava.Name = "mnuPdvPrijava";
            this.mnuPdvPrijava.Size = new System.Drawing.Size(260, 22);
            this.mnuPdvPrijava.Text = "PDV prijava";
            this.mnuPdvPrijava.Click += new System.EventHandler(this.mnuPdvPrijava_Click);
            // 
            // mnuPdvPrijavaPre2025
            // 
            this.mnuPdvPrijavaPre2025.Name = "mnuPdvPrijavaPre2025";
            this.mnuPdvPrijavaPre2025.Size = new System.Drawing.Size(260, 22);
            this.mnuPdvPrijavaPre2025.Text = "PDV prijava (prije 2025)";
            this.mnuPdvPrijavaPre2025.Click += new System.EventHandler(this.mnuPdvPrijavaPre2025_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(260, 6);
            // 
            // mnuPrijavaPd
            // 
            this.mnuPrijavaPd.Name = "mnuPrijavaPd";
            this.mnuPrijavaPd.Size = new System.Drawing.Size(260, 22);
            this.mnuPrijavaPd.Text = "Prijava poreza na dobit";
            this.mnuPrijavaPd.Click += new System.EventHandler(this.mnuPrijavaPd_Click);
            // 
            // mnuPrijavaPd2025
            // 
            this.mnuPrijavaPd2025.Name = "mnuPrijavaPd2025";
            this.mnuPrijavaPd2025.Size = new System.Drawing.Size(260, 22);
            this.mnuPrijavaPd2025.Text = "Prijava poreza na dobit 2025";
            this.mnuPrijavaPd2025.Click += new System.EventHandler(this.mnuPrijavaPd2025_Click);
            // 
            // mnuPrijavaPd2023
            // 
            this.mnuPrijavaPd2023.Name = "mnuPrijavaPd2023";
            this.mnuPrijavaPd2023.Size = new System.Drawing.Size(260, 22);
            this.mnuPrijavaPd2023.Text = "Prijava poreza na dobit 2023";
            this.mnuPrijavaPd2023.Click += new System.EventHandler(this.mnuPrijavaPd2023_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(260, 6);
            // 
            // mnuFinansijskiIskaz
            // 
            this.mnuFinansijskiIskaz.Name = "mnuFinansijskiIskaz";
            this.mnuFinansijskiIskaz.Size = new System.Drawing.Size(260, 22);
            this.mnuFinansijskiIskaz.Text = "Finansijski iskazi";
            this.mnuFinansijskiIskaz.Click += new System.EventHandler(this.mnuFinansijskiIskaz_Click);
            // 
            // mnuBilans
            // 
            this.mnuBilans.Name = "mnuBilans";
            this.mnuBilans.Size = new System.Drawing.Size(260, 22);
            this.mnuBilans.Text = "Bilansi";
            this.mnuBilans.Click += new System.EventHandler(this.mnuBilans_Click);
            // 
            // mnuPlate
            // 
            this.mnuPlate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPlatniSpisak,
            this.mnuIoppd,
            this.mnuJpr,
            this.mnuRadniStaz});
            this.mnuPlate.Name = "mnuPlate";
            this.mnuPlate.Size = new System.Drawing.Size(90, 20);
            this.mnuPlate.Text = "P&late";
            // 
            // mnuPlatniSpisak
            // 
            this.mnuPlatniSpisak.Name = "mnuPlatniSpisak";
            this.mnuPlatniSpisak.Size = new System.Drawing.Size(260, 22);
            this.mnuPlatniSpisak.Text = "Platni spisak";
            this.mnuPlatniSpisak.Click += new System.EventHandler(this.mnuPlatniSpisak_Click);
            // 
            // mnuIoppd
            // 
            this.mnuIoppd.Name = "mnuIoppd";
            this.mnuIoppd.Size = new System.Drawing.Size(260, 22);
            this.mnuIoppd.Text = "IOPPD obrazac";
            this.mnuIoppd.Click += new System.EventHandler(this.mnuIoppd_Click);
            // 
            // mnuJpr
            // 
            this.mnuJpr.Name = "mnuJpr";
            this.mnuJpr.Size = new System.Drawing.Size(260, 22);
            this.mnuJpr.Text = "JPR obrazac";
            this.mnuJpr.Click += new System.EventHandler(this.mnuJpr_Click);
            // 
            // mnuRadniStaz
            // 
            this.mnuRadniStaz.Name = "mnuRadniStaz";
            this.mnuRadniStaz.Size = new System.Drawing.Size(260, 22);
            this.mnuRadniStaz.Text = "Radni staž";
            this.mnuRadniStaz.Click += new System.EventHandler(this.mnuRadniStaz_Click);
            // 
            // mnuOs
            // 
            this.mnuOs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOsAmort,
            this.mnuOsKnjigaInventara,
            this.mnuObrazacOsPs1});
            this.mnuOs.Name = "mnuOs";
            this.mnuOs.Size = new System.Drawing.Size(90, 20);
            this.mnuOs.Text = "&Osnovna sredstva";
            // 
            // mnuOsAmort
            // 
            this.mnuOsAmort.Name = "mnuOsAmort";
            this.mnuOsAmort.Size = new System.Drawing.Size(260, 22);
            this.mnuOsAmort.Text = "Obračun amortizacije";
            this.mnuOsAmort.Click += new System.EventHandler(this.mnuOsAmort_Click);
            // 
            // mnuOsKnjigaInventara
            // 
            this.mnuOsKnjigaInventara.Name = "mnuOsKnjigaInventara";
            this.mnuOsKnjigaInventara.Size = new System.Drawing.Size(260, 22);
            this.mnuOsKnjigaInventara.Text = "Knjiga inventara";
            this.mnuOsKnjigaInventara.Click += new System.EventHandler(this.mnuOsKnjigaInventara_Click);
            // 
            // mnuObrazacOsPs1
            // 
            this.mnuObrazacOsPs1.Name = "mnuObrazacOsPs1";
            this.mnuObrazacOsPs1.Size = new System.Drawing.Size(260, 22);
            this.mnuObrazacOsPs1.Text = "Obrazac OS PS1";
            this.mnuObrazacOsPs1.Click += new System.EventHandler(this.mnuObrazacOsPs1_Click);
            // 
            // mnuImport
            // 
            this.mnuImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuImportMastersoft,
            this.mnuImportPrimaTech,
            this.mnuImportArtsoft,
            this.toolStripSeparator5,
            this.mnuImportKonta,
            this.mnuImportVrstaPromena,
            this.mnuImportRekapitulacijaExcel,
            this.toolStripSeparator6,
            this.mnuImportCasino,
            this.mnuImportEpitome,
            this.mnuImportBraverio,
            this.mnuImportEdi,
            this.mnuOtpremniceDiskont});
            this.mnuImport.Name = "mnuImport";
            this.mnuImport.Size = new System.Drawing.Size(90, 20);
            this.mnuImport.Text = "&Import";
            // 
            // mnuImportMastersoft
            // 
            this.mnuImportMastersoft.Name = "mnuImportMastersoft";
            this.mnuImportMastersoft.Size = new System.Drawing.Size(260, 22);
            this.mnuImportMastersoft.Text = "Mastersoft";
            this.mnuImportMastersoft.Click += new System.EventHandler(this.mnuImportMastersoft_Click);
            // 
            // mnuImportPrimaTech
            // 
            this.mnuImportPrimaTech.Name = "mnuImportPrimaTech";
            this.mnuImportPrimaTech.Size = new System.Drawing.Size(260, 22);
            this.mnuImportPrimaTech.Text = "PrimaTech";
            this.mnuImportPrimaTech.Click += new System.EventHandler(this.mnuImportPrimaTech_Click);
            // 
            // mnuImportArtsoft
            // 
            this.mnuImportArtsoft.Name = "mnuImportArtsoft";
            this.mnuImportArtsoft.Size = new System.Drawing.Size(260, 22);
            this.mnuImportArtsoft.Text = "Artsoft";
            this.mnuImportArtsoft.Click += new System.EventHandler(this.mnuImportArtsoft_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(260, 6);
            // 
            // mnuImportKonta
            // 
            this.mnuImportKonta.Name = "mnuImportKonta";
            this.mnuImportKonta.Size = new System.Drawing.Size(260, 22);
            this.mnuImportKonta.Text = "Kontni plan";
            this.mnuImportKonta.Click += new System.EventHandler(this.mnuImportKonta_Click);
            // 
            // mnuImportVrstaPromena
            // 
            this.mnuImportVrstaPromena.Name = "mnuImportVrstaPromena";
            this.mnuImportVrstaPromena.Size = new System.Drawing.Size(260, 22);
            this.mnuImportVrstaPromena.Text = "Vrste promjena";
            this.mnuImportVrstaPromena.Click += new System.EventHandler(this.mnuImportVrstaPromena_Click);
            // 
            // mnuImportRekapitulacijaExcel
            // 
            this.mnuImportRekapitulacijaExcel.Name = "mnuImportRekapitulacijaExcel";
            this.mnuImportRekapitulacijaExcel.Size = new System.Drawing.Size(260, 22);
            this.mnuImportRekapitulacijaExcel.Text = "Rekapitulacija plata (Excel)";
            this.mnuImportRekapitulacijaExcel.Click += new System.EventHandler(this.mnuImportRekapitulacijaExcel_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(260, 6);
            // 
            // mnuImportCasino
            // 
            this.mnuImportCasino.Name = "mnuImportCasino";
            this.mnuImportCasino.Size = new System.Drawing.Size(260, 22);
            this.mnuImportCasino.Text = "Casino";
            this.mnuImportCasino.Click += new System.EventHandler(this.mnuImportCasino_Click);
            // 
            // mnuImportEpitome
            // 
            this.mnuImportEpitome.Name = "mnuImportEpitome";
            this.mnuImportEpitome.Size = new System.Drawing.Size(260, 22);
            this.mnuImportEpitome.Text = "Epitome";
            this.mnuImportEpitome.Click += new System.EventHandler(this.mnuImportEpitome_Click);
            // 
            // mnuImportBraverio
            // 
            this.mnuImportBraverio.Name = "mnuImportBraverio";
            this.mnuImportBraverio.Size = new System.Drawing.Size(260, 22);
            this.mnuImportBraverio.Text = "Braverio";
            this.mnuImportBraverio.Click += new System.EventHandler(this.mnuImportBraverio_Click);
            // 
            // mnuImportEdi
            // 
            this.mnuImportEdi.Name = "mnuImportEdi";
            this.mnuImportEdi.Size = new System.Drawing.Size(260, 22);
            this.mnuImportEdi.Text = "EDI (Piramida)";
            this.mnuImportEdi.Click += new System.EventHandler(this.mnuImportEdi_Click);
            // 
            // mnuOtpremniceDiskont
            // 
            this.mnuOtpremniceDiskont.Name = "mnuOtpremniceDiskont";
            this.mnuOtpremniceDiskont.Size = new System.Drawing.Size(260, 22);
            this.mnuOtpremniceDiskont.Text = "Otpremnice za diskont";
            this.mnuOtpremniceDiskont.Click += new System.EventHandler(this.mnuOtpremniceDiskont_Click);
            // 
            // mnuRazmjena
            // 
            this.mnuRazmjena.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTkClient,
            this.mnuZiroRacuni,
            this.mnuVirmani});
            this.mnuRazmjena.Name = "mnuRazmjena";
            this.mnuRazmjena.Size = new System.Drawing.Size(90, 20);
            this.mnuRazmjena.Text = "&Razmjena";
            // 
            // mnuTkClient
            // 
            this.mnuTkClient.Name = "mnuTkClient";
            this.mnuTkClient.Size = new System.Drawing.Size(260, 22);
            this.mnuTkClient.Text = "Slanje podataka (trgovačka knjiga)";
            this.mnuTkClient.Click += new System.EventHandler(this.mnuTkClient_Click);
            // 
            // mnuZiroRacuni
            // 
            this.mnuZiroRacuni.Name = "mnuZiroRacuni";
            this.mnuZiroRacuni.Size = new System.Drawing.Size(260, 22);
            this.mnuZiroRacuni.Text = "Slanje žiro računa";
            this.mnuZiroRacuni.Click += new System.EventHandler(this.mnuZiroRacuni_Click);
            // 
            // mnuVirmani
            // 
            this.mnuVirmani.Name = "mnuVirmani";
            this.mnuVirmani.Size = new System.Drawing.Size(260, 22);
            this.mnuVirmani.Text = "Virmani";
            this.mnuVirmani.Click += new System.EventHandler(this.mnuVirmani_Click);
            // 
            // mnuAlati
            // 
            this.mnuAlati.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSqlUpit,
            this.mnuIzvrsiNaSveBaze,
            this.toolStripSeparator7,
            this.mnuOpcije,
            this.mnuUpdater,
            this.toolStripSeparator8,
            this.mnuIzlaz});
            this.mnuAlati.Name = "mnuAlati";
            this.mnuAlati.Size = new System.Drawing.Size(90, 20);
            this.mnuAlati.Text = "&Alati";
            // 
            // mnuSqlUpit
            // 
            this.mnuSqlUpit.Name = "mnuSqlUpit";
            this.mnuSqlUpit.Size = new System.Drawing.Size(260, 22);
            this.mnuSqlUpit.Text = "SQL upit";
            this.mnuSqlUpit.Click += new System.EventHandler(this.mnuSqlUpit_Click);
            // 
            // mnuIzvrsiNaSveBaze
            // 
            this.mnuIzvrsiNaSveBaze.Name = "mnuIzvrsiNaSveBaze";
            this.mnuIzvrsiNaSveBaze.Size = new System.Drawing.Size(260, 22);
            this.mnuIzvrsiNaSveBaze.Text = "Izvrši SQL na svim bazama";
            this.mnuIzvrsiNaSveBaze.Click += new System.EventHandler(this.mnuIzvrsiNaSveBaze_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(260, 6);
            // 
            // mnuOpcije
            // 
            this.mnuOpcije.Name = "mnuOpcije";
            this.mnuOpcije.Size = new System.Drawing.Size(260, 22);
            this.mnuOpcije.Text = "Opcije";
            this.mnuOpcije.Click += new System.EventHandler(this.mnuOpcije_Click);
            // 
            // mnuUpdater
            // 
            this.mnuUpdater.Name = "mnuUpdater";
            this.mnuUpdater.Size = new System.Drawing.Size(260, 22);
            this.mnuUpdater.Text = "Ažuriranje programa";
            this.mnuUpdater.Click += new System.EventHandler(this.mnuUpdater_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(260, 6);
            // 
            // mnuIzlaz
            // 
            this.mnuIzlaz.Name = "mnuIzlaz";
            this.mnuIzlaz.Size = new System.Drawing.Size(260, 22);
            this.mnuIzlaz.Text = "Izlaz";
            this.mnuIzlaz.Click += new System.EventHandler(this.mnuIzlaz_Click);
            // 
            // mnuProzori
            // 
            this.mnuProzori.Name = "mnuProzori";
            this.mnuProzori.Size = new System.Drawing.Size(62, 20);
            this.mnuProzori.Text = "Pro&zori";
            // 
            // Meni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 640);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Meni";
            this.Text = "Norvovik";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Meni_Load);
            this.Shown += new System.EventHandler(this.Meni_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFiskalizacija;
        private System.Windows.Forms.ToolStripMenuItem mnuFiskalRacun;
        private System.Windows.Forms.ToolStripMenuItem mnuFiskalRacunVp;
        private System.Windows.Forms.ToolStripMenuItem mnuFiskalKnjizna;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuFiskalPodesavanja;
        private System.Windows.Forms.ToolStripMenuItem mnuFiskalIkof;
        private System.Windows.Forms.ToolStripMenuItem mnuPdvStatus;
        private System.Windows.Forms.ToolStripMenuItem mnuProvjeraPib;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuEmailFakture;
        private System.Windows.Forms.ToolStripMenuItem mnuInvoiceVerify;
        private System.Windows.Forms.ToolStripMenuItem mnuIzlazniRacunQr;
        private System.Windows.Forms.ToolStripMenuItem mnuUgovori;
        private System.Windows.Forms.ToolStripMenuItem mnuUgovoriPodloge;
        private System.Windows.Forms.ToolStripMenuItem mnuPrijave;
        private System.Windows.Forms.ToolStripMenuItem mnuPdvPrijava;
        private System.Windows.Forms.ToolStripMenuItem mnuPdvPrijavaPre2025;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuPrijavaPd;
        private System.Windows.Forms.ToolStripMenuItem mnuPrijavaPd2025;
        private System.Windows.Forms.ToolStripMenuItem mnuPrijavaPd2023;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuFinansijskiIskaz;
        private System.Windows.Forms.ToolStripMenuItem mnuBilans;
        private System.Windows.Forms.ToolStripMenuItem mnuPlate;
        private System.Windows.Forms.ToolStripMenuItem mnuPlatniSpisak;
        private System.Windows.Forms.ToolStripMenuItem mnuIoppd;
        private System.Windows.Forms.ToolStripMenuItem mnuJpr;
        private System.Windows.Forms.ToolStripMenuItem mnuRadniStaz;
        private System.Windows.Forms.ToolStripMenuItem mnuOs;
        private System.Windows.Forms.ToolStripMenuItem mnuOsAmort;
        private System.Windows.Forms.ToolStripMenuItem mnuOsKnjigaInventara;
        private System.Windows.Forms.ToolStripMenuItem mnuObrazacOsPs1;
        private System.Windows.Forms.ToolStripMenuItem mnuImport;
        private System.Windows.Forms.ToolStripMenuItem mnuImportMastersoft;
        private System.Windows.Forms.ToolStripMenuItem mnuImportPrimaTech;
        private System.Windows.Forms.ToolStripMenuItem mnuImportArtsoft;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuImportKonta;
        private System.Windows.Forms.ToolStripMenuItem mnuImportVrstaPromena;
        private System.Windows.Forms.ToolStripMenuItem mnuImportRekapitulacijaExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mnuImportCasino;
        private System.Windows.Forms.ToolStripMenuItem mnuImportEpitome;
        private System.Windows.Forms.ToolStripMenuItem mnuImportBraverio;
        private System.Windows.Forms.ToolStripMenuItem mnuImportEdi;
        private System.Windows.Forms.ToolStripMenuItem mnuOtpremniceDiskont;
        private System.Windows.Forms.ToolStripMenuItem mnuRazmjena;
        private System.Windows.Forms.ToolStripMenuItem mnuTkClient;
        private System.Windows.Forms.ToolStripMenuItem mnuZiroRacuni;
        private System.Windows.Forms.ToolStripMenuItem mnuVirmani;
        private System.Windows.Forms.ToolStripMenuItem mnuAlati;
        private System.Windows.Forms.ToolStripMenuItem mnuSqlUpit;
        private System.Windows.Forms.ToolStripMenuItem mnuIzvrsiNaSveBaze;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mnuOpcije;
        private System.Windows.Forms.ToolStripMenuItem mnuUpdater;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mnuIzlaz;
        private System.Windows.Forms.ToolStripMenuItem mnuProzori;
    }
}
