/*
 * Provides a WinForms editing control for one payment order, backed by VirmanViewModel. The
 * constructor builds the ribbon, panel and editors and tells mvvmContext1 which view model type to
 * create. When the control loads outside the designer, InitBindings caps each editor's input
 * length and binds its EditValue to a view model property. It also binds the ribbon buttons to
 * view model methods and subscribes to CloseFormMessage on the shared Messenger.Default. A
 * received message closes whichever form hosts the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils.MVVM;
using Norvovik.ViewModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils.MVVM.Services;

namespace Norvovik.View
{
    /// <summary>
    /// Editing view for one payment order. Its fields are bound to VirmanViewModel through
    /// mvvmContext1, and a CloseFormMessage closes the hosting form.
    /// </summary>
    public class VirmanView : DevExpress.XtraEditors.XtraUserControl
    {
        public VirmanView()
        {
            // This sets mvvmContext1.ViewModelType and creates every editor field, so it must
            // finish before InitBindings touches those fields.
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and the messenger registration are skipped in the designer. There the view
        /// model and Messenger.Default are not meant to run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base call comes first, so handlers of the Load event run before any binding
            // exists.
            base.OnLoad(e);
            if (!DesignMode)
            {

                InitBindings();
            }
        }

        /// <summary>
        /// Runs once per load. The lengths set here override any MaxLength set in the designer, so
        /// change them here rather than there.
        /// </summary>
        private void InitBindings()
        {
            // The payer account uses ZrLength and the recipient account uses ZiroLength, so the
            // two limits can differ.
            txtZiroRacun.Properties.MaxLength = VirmanViewModel.ZrLength;
            txtZiroRacunPrimaoca.Properties.MaxLength = VirmanViewModel.ZiroLength;
            // This repeats the designer's 70. The designer sets no limit on txtOpis, so the next
            // line is its only cap.
            txtNazivPlatioca.Properties.MaxLength = 70;
            // The editor accepts the sum of both parts. For instance, parts of 35 and 35 would
            // give a limit of 70.
            txtNazivPrimaoca.Properties.MaxLength = VirmanViewModel.Naz1Length + VirmanViewModel.Naz2Length;
            txtOpis.Properties.MaxLength = 70;
            // The model fields take only two characters. The account and reference number fields
            // take up to twenty.
            txtModelZaduzenja.Properties.MaxLength = VirmanViewModel.Sifra21Length;
            // The limits are not paired by name here: the credit model takes SPoziv1Length and the
            // debit model takes Sifra21Length.
            txtModelOdobrenja.Properties.MaxLength = VirmanViewModel.SPoziv1Length;
            txtPozivNaBrojOdobrenja.Properties.MaxLength = VirmanViewModel.SPoziv2Length;
            txtPozivNaBrojZaduzenja.Properties.MaxLength = VirmanViewModel.Sifra22Length;
            // The place of filing and both party places share the same fixed cap of 47.
            txtMesto.Properties.MaxLength = 47;
            txtMestoPrimaoca.Properties.MaxLength = 47;
            txtMestoPlatioca.Properties.MaxLength = 47;


            // The typed fluent API lets the property names below be checked at compile time
            // against VirmanViewModel.
            var fluent = mvvmContext1.OfType<VirmanViewModel>();
            // Registration follows view creation, as the note inside the method requires.
            RegisterAsMessageRecepient();

            // Each binding is set after the lengths above, so values coming from the view model
            // meet editors that are already capped.
            fluent.SetBinding(txtZiroRacun, x => x.EditValue, x => x.ZiroRacunPlatioca);
            fluent.SetBinding(txtNazivPlatioca, x => x.EditValue, x => x.NazivPlatioca);
            // The payer place editor binds to Mesto. The separate txtMesto editor binds to Sediste
            // below, so keep the two pairs distinct when renaming.
            fluent.SetBinding(txtMestoPlatioca, x => x.EditValue, x => x.Mesto);
            fluent.SetBinding(txtOpis, x => x.EditValue, x => x.Opis);
            // The editor's simple mask "999" with ignoreMaskBlank lets SifraPlacanja receive up to
            // three digits or a partly blank code.
            fluent.SetBinding(txtSifraPlacanja, x => x.EditValue, x => x.SifraPlacanja);
            // txtIznos is a CalcEdit with two decimal places and no null allowed, so Iznos gets a
            // numeric value rather than text.
            fluent.SetBinding(txtIznos, x => x.EditValue, x => x.Iznos);

            fluent.SetBinding(txtZiroRacunPrimaoca, x => x.EditValue, x => x.ZiroRacunPrimaoca);
            fluent.SetBinding(txtNazivPrimaoca, x => x.EditValue, x => x.NazivPrimaoca);
            fluent.SetBinding(txtMestoPrimaoca, x => x.EditValue, x => x.MestoPrimaoca);

            // txtMesto sits beside the filing date under the place-and-date label, which is why it
            // feeds Sediste.
            fluent.SetBinding(txtMesto, x => x.EditValue, x => x.Sediste);
            fluent.SetBinding(txtPozivNaBrojZaduzenja, x => x.EditValue, x => x.PozivNaBrojZaduzenja);
            fluent.SetBinding(txtModelZaduzenja, x => x.EditValue, x => x.ModelZaduzenja);

            fluent.SetBinding(txtPozivNaBrojOdobrenja, x => x.EditValue, x => x.PozivNaBrojOdobrenja);
            fluent.SetBinding(txtModelOdobrenja, x => x.EditValue, x => x.ModelOdobrenja);
            // Both date editors use a date-only mask with allowNull=False. Only dateEditValuta
            // sets an explicit dd.MM.yyyy format, while this one keeps empty format strings.
            fluent.SetBinding(dateEditDatum, x => x.EditValue, x => x.DatumUplate);
            // DatumValute is the field shown next to the execution date label.
            fluent.SetBinding(dateEditValuta, x => x.EditValue, x => x.DatumValute);
            // The check box carries the Ok flag that marks the order for export or printing.
            fluent.SetBinding(checkEditOk, x => x.EditValue, x => x.Ok);

           
            // Each ribbon button calls the matching view model method. The shortcuts are Ctrl+S
            // for save-and-close and Ctrl+P for revert.
            fluent.BindCommand(bbiSave, x => x.Save());
            // The button carries the Ctrl+S shortcut, so the keystroke runs SaveAndClose rather
            // than Save.
            fluent.BindCommand(bbiSaveAndClose, x => x.SaveAndClose());
            fluent.BindCommand(bbiRevert, x => x.Revert());
        }

        /// <summary>
        /// Subscribes with no token, so every registered instance receives each CloseFormMessage.
        /// Two open views would both close their forms.
        /// </summary>
        public void RegisterAsMessageRecepient()
        {
            //* The registration should be done after control initialize *
            Messenger.Default.Register<CloseFormMessage>(this, OnCloseFormMessage);

        }

        /// <summary>
        /// The handler runs on whatever thread sends the message through Messenger.Default.
        /// </summary>
        private void OnCloseFormMessage(CloseFormMessage message)
        {
            // When the control is not hosted in a form, ParentForm is null and the message is
            // ignored.
            ParentForm?.Close();
        }

  
        private void OnStringMessage(string obj)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns mvvmContext1 and behaviorManager1, so disposing it
            // releases both.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the child controls, including the ribbon and panel, which are
            // not in components.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirmanView));
            mvvmContext1 = new DevExpress.Utils.MVVM.MVVMContext(components);
            ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            bbiSave = new DevExpress.XtraBars.BarButtonItem();
            bbiRevert = new DevExpress.XtraBars.BarButtonItem();
            bbiSaveAndClose = new DevExpress.XtraBars.BarButtonItem();
            ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            txtZiroRacun = new DevExpress.XtraEditors.TextEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            txtNazivPlatioca = new DevExpress.XtraEditors.MemoEdit();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            txtOpis = new DevExpress.XtraEditors.MemoEdit();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            txtNazivPrimaoca = new DevExpress.XtraEditors.MemoEdit();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            txtZiroRacunPrimaoca = new DevExpress.XtraEditors.TextEdit();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            txtModelZaduzenja = new DevExpress.XtraEditors.TextEdit();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            txtPozivNaBrojZaduzenja = new DevExpress.XtraEditors.TextEdit();
            txtSifraPlacanja = new DevExpress.XtraEditors.TextEdit();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            labelControl9 = new DevExpress.XtraEditors.LabelControl();
            labelControl10 = new DevExpress.XtraEditors.LabelControl();
            txtPozivNaBrojOdobrenja = new DevExpress.XtraEditors.TextEdit();
            labelControl11 = new DevExpress.XtraEditors.LabelControl();
            txtModelOdobrenja = new DevExpress.XtraEditors.TextEdit();
            txtMesto = new DevExpress.XtraEditors.TextEdit();
            dateEditValuta = new DevExpress.XtraEditors.DateEdit();
            dateEditDatum = new DevExpress.XtraEditors.DateEdit();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            checkEditOk = new DevExpress.XtraEditors.CheckEdit();
            labelControl16 = new DevExpress.XtraEditors.LabelControl();
            labelControl15 = new DevExpress.XtraEditors.LabelControl();
            labelControl14 = new DevExpress.XtraEditors.LabelControl();
            labelControl13 = new DevExpress.XtraEditors.LabelControl();
            txtMestoPlatioca = new DevExpress.XtraEditors.TextEdit();
            labelControl12 = new DevExpress.XtraEditors.LabelControl();
            txtMestoPrimaoca = new DevExpress.XtraEditors.TextEdit();
            txtIznos = new DevExpress.XtraEditors.CalcEdit();
            barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(components);
            ((System.ComponentModel.ISupportInitialize)mvvmContext1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtZiroRacun.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtNazivPlatioca.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtOpis.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtNazivPrimaoca.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtZiroRacunPrimaoca.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtModelZaduzenja.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPozivNaBrojZaduzenja.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtSifraPlacanja.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPozivNaBrojOdobrenja.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtModelOdobrenja.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtMesto.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateEditValuta.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateEditValuta.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateEditDatum.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateEditDatum.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkEditOk.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtMestoPlatioca.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtMestoPrimaoca.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtIznos.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).BeginInit();
            SuspendLayout();
            // 
            // mvvmContext1
            // 
            mvvmContext1.ContainerControl = this;
            mvvmContext1.RegistrationExpressions.Add(DevExpress.Utils.MVVM.RegistrationExpression.RegisterMessageBoxService(null, false, DefaultMessageBoxServiceType.Default));
            mvvmContext1.ViewModelType = typeof(ViewModel.VirmanViewModel);
            // 
            // ribbonControl1
            // 
            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl1.ExpandCollapseItem, bbiSave, bbiRevert, bbiSaveAndClose });
            ribbonControl1.Location = new System.Drawing.Point(0, 0);
            ribbonControl1.MaxItemId = 4;
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { ribbonPage1 });
            ribbonControl1.Size = new System.Drawing.Size(799, 150);
            // 
            // bbiSave
            // 
            bbiSave.Caption = "Snimi";
            bbiSave.Id = 1;
            bbiSave.ImageOptions.ImageUri.Uri = "Save";
            bbiSave.Name = "bbiSave";
            // 
            // bbiRevert
            // 
            bbiRevert.Caption = "Poništi";
            bbiRevert.Id = 2;
            bbiRevert.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("bbiRevert.ImageOptions.Image");
            bbiRevert.ImageOptions.ImageUri.Uri = "Revert";
            bbiRevert.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("bbiRevert.ImageOptions.LargeImage");
            bbiRevert.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control);
            bbiRevert.Name = "bbiRevert";
            bbiRevert.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.False;
            // 
            // bbiSaveAndClose
            // 
            bbiSaveAndClose.Caption = "Snimi i zatvori";
            bbiSaveAndClose.Id = 3;
            bbiSaveAndClose.ImageOptions.ImageUri.Uri = "SaveAndClose";
            bbiSaveAndClose.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control);
            bbiSaveAndClose.Name = "bbiSaveAndClose";
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { ribbonPageGroup2 });
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Nalog za Plaćanje";
            // 
            // ribbonPageGroup2
            // 
            ribbonPageGroup2.ItemLinks.Add(bbiSaveAndClose);
            ribbonPageGroup2.ItemLinks.Add(bbiSave);
            ribbonPageGroup2.ItemLinks.Add(bbiRevert);
            ribbonPageGroup2.Name = "ribbonPageGroup2";
            // 
            // txtZiroRacun
            // 
            txtZiroRacun.EnterMoveNextControl = true;
            txtZiroRacun.Location = new System.Drawing.Point(457, 36);
            txtZiroRacun.MenuManager = ribbonControl1;
            txtZiroRacun.Name = "txtZiroRacun";
            txtZiroRacun.Size = new System.Drawing.Size(294, 20);
            txtZiroRacun.TabIndex = 11;
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(457, 19);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(70, 13);
            labelControl1.TabIndex = 10;
            labelControl1.Text = "Račun platioca";
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(35, 19);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(66, 13);
            labelControl2.TabIndex = 0;
            labelControl2.Text = "Naziv platioca";
            // 
            // txtNazivPlatioca
            // 
            txtNazivPlatioca.EnterMoveNextControl = true;
            txtNazivPlatioca.Location = new System.Drawing.Point(35, 38);
            txtNazivPlatioca.MenuManager = ribbonControl1;
            txtNazivPlatioca.Name = "txtNazivPlatioca";
            txtNazivPlatioca.Properties.MaxLength = 70;
            txtNazivPlatioca.Size = new System.Drawing.Size(387, 50);
            txtNazivPlatioca.TabIndex = 1;
            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(35, 113);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(71, 13);
            labelControl3.TabIndex = 4;
            labelControl3.Text = "Svrha plaćanja";
            // 
            // txtOpis
            // 
            txtOpis.EnterMoveNextControl = true;
            txtOpis.Location = new System.Drawing.Point(35, 132);
            txtOpis.MenuManager = ribbonControl1;
            txtOpis.Name = "txtOpis";
            txtOpis.Size = new System.Drawing.Size(387, 45);
            txtOpis.TabIndex = 5;
            // 
            // labelControl4
            // 
            labelControl4.Location = new System.Drawing.Point(35, 188);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(115, 13);
            labelControl4.TabIndex = 6;
            labelControl4.Text = "Naziv primaoca plaćanja";
            // 
            // txtNazivPrimaoca
            // 
            txtNazivPrimaoca.EnterMoveNextControl = true;
            txtNazivPrimaoca.Location = new System.Drawing.Point(35, 207);
            txtNazivPrimaoca.MenuManager = ribbonControl1;
            txtNazivPrimaoca.Name = "txtNazivPrimaoca";
            txtNazivPrimaoca.Size = new System.Drawing.Size(387, 45);
            txtNazivPrimaoca.TabIndex = 7;
            // 
            // labelControl5
            // 
            labelControl5.Location = new System.Drawing.Point(457, 189);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(119, 13);
            labelControl5.TabIndex = 20;
            labelControl5.Text = "Račun primaoca plaćanja";
            // 
            // txtZiroRacunPrimaoca
            // 
            txtZiroRacunPrimaoca.EnterMoveNextControl = true;
            txtZiroRacunPrimaoca.Location = new System.Drawing.Point(457, 205);
            txtZiroRacunPrimaoca.MenuManager = ribbonControl1;
            txtZiroRacunPrimaoca.Name = "txtZiroRacunPrimaoca";
            txtZiroRacunPrimaoca.Size = new System.Drawing.Size(294, 20);
            txtZiroRacunPrimaoca.TabIndex = 21;
            // 
            // labelControl6
            // 
            labelControl6.Location = new System.Drawing.Point(457, 63);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(28, 13);
            labelControl6.TabIndex = 12;
            labelControl6.Text = "model";
            // 
            // txtModelZaduzenja
            // 
            txtModelZaduzenja.EnterMoveNextControl = true;
            txtModelZaduzenja.Location = new System.Drawing.Point(457, 79);
            txtModelZaduzenja.MenuManager = ribbonControl1;
            txtModelZaduzenja.Name = "txtModelZaduzenja";
            txtModelZaduzenja.Size = new System.Drawing.Size(33, 20);
            txtModelZaduzenja.TabIndex = 13;
            // 
            // labelControl7
            // 
            labelControl7.Location = new System.Drawing.Point(543, 63);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(114, 13);
            labelControl7.TabIndex = 14;
            labelControl7.Text = "Poziv na broj zaduženja";
            // 
            // txtPozivNaBrojZaduzenja
            // 
            txtPozivNaBrojZaduzenja.EnterMoveNextControl = true;
            txtPozivNaBrojZaduzenja.Location = new System.Drawing.Point(543, 79);
            txtPozivNaBrojZaduzenja.MenuManager = ribbonControl1;
            txtPozivNaBrojZaduzenja.Name = "txtPozivNaBrojZaduzenja";
            txtPozivNaBrojZaduzenja.Size = new System.Drawing.Size(208, 20);
            txtPozivNaBrojZaduzenja.TabIndex = 15;
            // 
            // txtSifraPlacanja
            // 
            txtSifraPlacanja.EnterMoveNextControl = true;
            txtSifraPlacanja.Location = new System.Drawing.Point(697, 136);
            txtSifraPlacanja.MenuManager = ribbonControl1;
            txtSifraPlacanja.Name = "txtSifraPlacanja";
            txtSifraPlacanja.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.SimpleMaskManager));
            txtSifraPlacanja.Properties.MaskSettings.Set("MaskManagerSignature", "ignoreMaskBlank=True");
            txtSifraPlacanja.Properties.MaskSettings.Set("mask", "999");
            txtSifraPlacanja.Size = new System.Drawing.Size(54, 20);
            txtSifraPlacanja.TabIndex = 19;
            // 
            // labelControl8
            // 
            labelControl8.Location = new System.Drawing.Point(457, 139);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(20, 13);
            labelControl8.TabIndex = 19;
            labelControl8.Text = "EUR";
            // 
            // labelControl9
            // 
            labelControl9.Location = new System.Drawing.Point(483, 117);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new System.Drawing.Size(26, 13);
            labelControl9.TabIndex = 16;
            labelControl9.Text = "Iznos";
            // 
            // labelControl10
            // 
            labelControl10.Location = new System.Drawing.Point(543, 231);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new System.Drawing.Size(114, 13);
            labelControl10.TabIndex = 24;
            labelControl10.Text = "Poziv na broj odobrenja";
            // 
            // txtPozivNaBrojOdobrenja
            // 
            txtPozivNaBrojOdobrenja.EnterMoveNextControl = true;
            txtPozivNaBrojOdobrenja.Location = new System.Drawing.Point(543, 248);
            txtPozivNaBrojOdobrenja.MenuManager = ribbonControl1;
            txtPozivNaBrojOdobrenja.Name = "txtPozivNaBrojOdobrenja";
            txtPozivNaBrojOdobrenja.Size = new System.Drawing.Size(208, 20);
            txtPozivNaBrojOdobrenja.TabIndex = 25;
            // 
            // labelControl11
            // 
            labelControl11.Location = new System.Drawing.Point(457, 231);
            labelControl11.Name = "labelControl11";
            labelControl11.Size = new System.Drawing.Size(28, 13);
            labelControl11.TabIndex = 22;
            labelControl11.Text = "model";
            // 
            // txtModelOdobrenja
            // 
            txtModelOdobrenja.EnterMoveNextControl = true;
            txtModelOdobrenja.Location = new System.Drawing.Point(457, 248);
            txtModelOdobrenja.MenuManager = ribbonControl1;
            txtModelOdobrenja.Name = "txtModelOdobrenja";
            txtModelOdobrenja.Size = new System.Drawing.Size(33, 20);
            txtModelOdobrenja.TabIndex = 23;
            // 
            // txtMesto
            // 
            txtMesto.EnterMoveNextControl = true;
            txtMesto.Location = new System.Drawing.Point(457, 323);
            txtMesto.MenuManager = ribbonControl1;
            txtMesto.Name = "txtMesto";
            txtMesto.Size = new System.Drawing.Size(143, 20);
            txtMesto.TabIndex = 28;
            // 
            // dateEditValuta
            // 
            dateEditValuta.EditValue = null;
            dateEditValuta.EnterMoveNextControl = true;
            dateEditValuta.Location = new System.Drawing.Point(608, 285);
            dateEditValuta.MenuManager = ribbonControl1;
            dateEditValuta.Name = "dateEditValuta";
            dateEditValuta.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateEditValuta.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            dateEditValuta.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateEditValuta.Properties.DisplayFormat.FormatString = "dd.MM.yyyy";
            dateEditValuta.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            dateEditValuta.Properties.EditFormat.FormatString = "dd.MM.yyyy";
            dateEditValuta.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            dateEditValuta.Properties.MaskSettings.Set("mask", "d");
            dateEditValuta.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateOnlyMaskManager));
            dateEditValuta.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            dateEditValuta.Size = new System.Drawing.Size(143, 20);
            dateEditValuta.TabIndex = 27;
            // 
            // dateEditDatum
            // 
            dateEditDatum.EditValue = null;
            dateEditDatum.EnterMoveNextControl = true;
            dateEditDatum.Location = new System.Drawing.Point(608, 323);
            dateEditDatum.MenuManager = ribbonControl1;
            dateEditDatum.Name = "dateEditDatum";
            dateEditDatum.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateEditDatum.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateEditDatum.Properties.DisplayFormat.FormatString = "";
            dateEditDatum.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            dateEditDatum.Properties.EditFormat.FormatString = "";
            dateEditDatum.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            dateEditDatum.Properties.MaskSettings.Set("mask", "d");
            dateEditDatum.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateOnlyMaskManager));
            dateEditDatum.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            dateEditDatum.Size = new System.Drawing.Size(143, 20);
            dateEditDatum.TabIndex = 29;
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(checkEditOk);
            panelControl1.Controls.Add(labelControl16);
            panelControl1.Controls.Add(labelControl15);
            panelControl1.Controls.Add(labelControl14);
            panelControl1.Controls.Add(labelControl13);
            panelControl1.Controls.Add(txtMestoPlatioca);
            panelControl1.Controls.Add(labelControl12);
            panelControl1.Controls.Add(txtMestoPrimaoca);
            panelControl1.Controls.Add(txtNazivPlatioca);
            panelControl1.Controls.Add(labelControl2);
            panelControl1.Controls.Add(dateEditDatum);
            panelControl1.Controls.Add(dateEditValuta);
            panelControl1.Controls.Add(txtMesto);
            panelControl1.Controls.Add(txtZiroRacun);
            panelControl1.Controls.Add(labelControl10);
            panelControl1.Controls.Add(labelControl1);
            panelControl1.Controls.Add(txtPozivNaBrojOdobrenja);
            panelControl1.Controls.Add(txtOpis);
            panelControl1.Controls.Add(labelControl11);
            panelControl1.Controls.Add(labelControl3);
            panelControl1.Controls.Add(txtModelOdobrenja);
            panelControl1.Controls.Add(txtNazivPrimaoca);
            panelControl1.Controls.Add(labelControl9);
            panelControl1.Controls.Add(labelControl4);
            panelControl1.Controls.Add(labelControl8);
            panelControl1.Controls.Add(txtZiroRacunPrimaoca);
            panelControl1.Controls.Add(txtSifraPlacanja);
            panelControl1.Controls.Add(labelControl5);
            panelControl1.Controls.Add(txtModelZaduzenja);
            panelControl1.Controls.Add(labelControl7);
            panelControl1.Controls.Add(labelControl6);
            panelControl1.Controls.Add(txtPozivNaBrojZaduzenja);
            panelControl1.Controls.Add(txtIznos);
            panelControl1.Location = new System.Drawing.Point(3, 156);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(788, 375);
            panelControl1.TabIndex = 30;
            // 
            // checkEditOk
            // 
            checkEditOk.EnterMoveNextControl = true;
            checkEditOk.Location = new System.Drawing.Point(35, 323);
            checkEditOk.MenuManager = ribbonControl1;
            checkEditOk.Name = "checkEditOk";
            checkEditOk.Properties.Caption = "Selektovan za export ili štampu";
            checkEditOk.Size = new System.Drawing.Size(179, 20);
            checkEditOk.TabIndex = 31;
            // 
            // labelControl16
            // 
            labelControl16.Location = new System.Drawing.Point(697, 117);
            labelControl16.Name = "labelControl16";
            labelControl16.Size = new System.Drawing.Size(65, 13);
            labelControl16.TabIndex = 18;
            labelControl16.Text = "Šifra plaćanja";
            // 
            // labelControl15
            // 
            labelControl15.Location = new System.Drawing.Point(543, 349);
            labelControl15.Name = "labelControl15";
            labelControl15.Size = new System.Drawing.Size(129, 13);
            labelControl15.TabIndex = 30;
            labelControl15.Text = "Mjesto i datum podnošenja";
            // 
            // labelControl14
            // 
            labelControl14.Location = new System.Drawing.Point(521, 284);
            labelControl14.Name = "labelControl14";
            labelControl14.Size = new System.Drawing.Size(81, 13);
            labelControl14.TabIndex = 26;
            labelControl14.Text = "Datum izvršenja:";
            // 
            // labelControl13
            // 
            labelControl13.Location = new System.Drawing.Point(196, 97);
            labelControl13.Name = "labelControl13";
            labelControl13.Size = new System.Drawing.Size(72, 13);
            labelControl13.TabIndex = 2;
            labelControl13.Text = "Mjesto platioca";
            // 
            // txtMestoPlatioca
            // 
            txtMestoPlatioca.EnterMoveNextControl = true;
            txtMestoPlatioca.Location = new System.Drawing.Point(277, 94);
            txtMestoPlatioca.MenuManager = ribbonControl1;
            txtMestoPlatioca.Name = "txtMestoPlatioca";
            txtMestoPlatioca.Size = new System.Drawing.Size(145, 20);
            txtMestoPlatioca.TabIndex = 3;
            // 
            // labelControl12
            // 
            labelControl12.Location = new System.Drawing.Point(196, 261);
            labelControl12.Name = "labelControl12";
            labelControl12.Size = new System.Drawing.Size(78, 13);
            labelControl12.TabIndex = 8;
            labelControl12.Text = "Mjesto primaoca";
            // 
            // txtMestoPrimaoca
            // 
            txtMestoPrimaoca.EnterMoveNextControl = true;
            txtMestoPrimaoca.Location = new System.Drawing.Point(277, 258);
            txtMestoPrimaoca.MenuManager = ribbonControl1;
            txtMestoPrimaoca.Name = "txtMestoPrimaoca";
            txtMestoPrimaoca.Size = new System.Drawing.Size(145, 20);
            txtMestoPrimaoca.TabIndex = 9;
            // 
            // txtIznos
            // 
            txtIznos.EnterMoveNextControl = true;
            txtIznos.Location = new System.Drawing.Point(483, 136);
            txtIznos.MenuManager = ribbonControl1;
            txtIznos.Name = "txtIznos";
            txtIznos.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            txtIznos.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            txtIznos.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            txtIznos.Properties.MaskSettings.Set("MaskManagerSignature", "allowNull=False");
            txtIznos.Properties.MaskSettings.Set("mask", "n");
            txtIznos.Properties.Precision = 2;
            txtIznos.Size = new System.Drawing.Size(208, 20);
            txtIznos.TabIndex = 17;
            // 
            // barButtonItem1
            // 
            barButtonItem1.Caption = "Snimi";
            barButtonItem1.Id = 1;
            barButtonItem1.ImageOptions.ImageUri.Uri = "Save";
            barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            barButtonItem2.Caption = "Snimi";
            barButtonItem2.Id = 1;
            barButtonItem2.ImageOptions.ImageUri.Uri = "Save";
            barButtonItem2.Name = "barButtonItem2";
            // 
            // VirmanView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panelControl1);
            Controls.Add(ribbonControl1);
            Name = "VirmanView";
            Size = new System.Drawing.Size(799, 540);
            ((System.ComponentModel.ISupportInitialize)mvvmContext1).EndInit();
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtZiroRacun.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtNazivPlatioca.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtOpis.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtNazivPrimaoca.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtZiroRacunPrimaoca.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtModelZaduzenja.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPozivNaBrojZaduzenja.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtSifraPlacanja.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPozivNaBrojOdobrenja.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtModelOdobrenja.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtMesto.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dateEditValuta.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dateEditValuta.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dateEditDatum.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dateEditDatum.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)checkEditOk.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtMestoPlatioca.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtMestoPrimaoca.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtIznos.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// This is created first in InitializeComponent and passed to mvvmContext1 and
        /// behaviorManager1, which makes them owned by it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Besides the view model type, its registration adds the default message box service for
        /// the view model to use.
        /// </summary>
        private DevExpress.Utils.MVVM.MVVMContext mvvmContext1;
        /// <summary>
        /// Every editor uses this ribbon as its MenuManager, so their context menus follow the
        /// ribbon's look.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.BarButtonItem bbiSave;
        private DevExpress.XtraBars.BarButtonItem bbiRevert;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private TextEdit txtZiroRacun;
        private LabelControl labelControl1;
        private LabelControl labelControl5;
        private TextEdit txtZiroRacunPrimaoca;
        private LabelControl labelControl4;
        private MemoEdit txtNazivPrimaoca;
        private LabelControl labelControl3;
        private MemoEdit txtOpis;
        private LabelControl labelControl2;
        private MemoEdit txtNazivPlatioca;
        private LabelControl labelControl9;
        private LabelControl labelControl8;
        private TextEdit txtSifraPlacanja;
        private LabelControl labelControl7;
        private TextEdit txtPozivNaBrojZaduzenja;
        private LabelControl labelControl6;
        private TextEdit txtModelZaduzenja;
        private LabelControl labelControl10;
        private TextEdit txtPozivNaBrojOdobrenja;
        private LabelControl labelControl11;
        private TextEdit txtModelOdobrenja;
        private DateEdit dateEditDatum;
        private TextEdit txtMesto;
        private DateEdit dateEditValuta;
        /// <summary>
        /// The panel holds all editors and labels below the ribbon. Moving a control out of it
        /// changes its coordinates.
        /// </summary>
        private PanelControl panelControl1;
        private LabelControl labelControl12;
        private TextEdit txtMestoPrimaoca;
        private LabelControl labelControl13;
        private TextEdit txtMestoPlatioca;
        private DevExpress.XtraBars.BarButtonItem bbiSaveAndClose;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        /// <summary>
        /// Precision 2 with a numeric mask means amounts are held to two decimal places.
        /// </summary>
        private CalcEdit txtIznos;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private LabelControl labelControl15;
        private LabelControl labelControl14;
        private LabelControl labelControl16;
        private CheckEdit checkEditOk;
    }
}
