/*
 * Windows Forms helpers: extension methods that walk the items of a tool strip and the controls of
 * a container, plus Lokalizacija. Lokalizacija puts Serbian text on a ComponentOne
 * InputDataNavigator and on FlexGrid filter editors, and moves a navigator to a matching record.
 * The localization methods keep no state of their own and work only on the control or event
 * arguments they receive. LokalizujFlexGrid takes (sender, GetLocalizedStringEventArgs), so it
 * acts only when attached to an event that raises those arguments.
 */
namespace Norvovik.Izvestaji
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Net.NetworkInformation;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using C1.Win.C1InputPanel;
    using C1.Win.C1TrueDBGrid;
    using C1.Win.FlexReport;
    using Norvovik.Izvestaji.Properties;
    using Norvovik.Util;
    using Document = System.Xml.XPath.XPathDocument;

	public static class ToolStripExtensions
    {
        /// <summary>
        /// Returns every item on the strip, including items nested in drop-down menus at any depth,
        /// in the order Flatten produces them.
        /// </summary>
        public static IEnumerable<ToolStripItem> AllItems(this ToolStrip toolStrip)
        {
            return toolStrip.Items.Flatten();
        }

        /// <summary>
        /// Walks the collection recursively: for a drop-down item, all of its descendants are
        /// yielded first and the item itself after them, so a menu with two sub-items gives sub1,
        /// sub2, menu. Enumeration is lazy, so items are read only as the caller iterates.
        /// </summary>
        public static IEnumerable<ToolStripItem> Flatten(this ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripDropDownItem)
                {
                    foreach (var subItem in ((ToolStripDropDownItem)item).DropDownItems.Flatten())
                    {
                        yield return subItem;
                    }
                }

                yield return item;
            }
        }
    }

    public static class ControlExtensions
    {
        /// <summary>
        /// Yields each direct child and, right after it, that child's own children. It goes exactly
        /// two levels deep, so controls nested inside a grandchild are not returned.
        /// </summary>
        public static IEnumerable<Control> AllControls(this Control control)
        {
            foreach (Control c in control.Controls)
            {
                yield return c;
                foreach (Control s in c.Controls)
                {
                    yield return s;
                }
            }
        }
    }

    static class Lokalizacija
    {
        /// <summary>
        /// Sets Serbian tooltips, the count label and the position error text on the navigator, and
        /// shows its save button. A null navigator is ignored.
        /// </summary>
        public static void PrevediNavigator(InputDataNavigator nav)
        {
            // Prevod strings: Add New, Accept, Cancel, Delete, First, Last, Next, Prev, Reload, Save, Position Error
            string[] sr = {
                "Dodaj Novi",
                "Prihvati izmene",
                "Poništi izmene",
                "Briši",
                "Prvi",
                "Idi na poslednji",
                "Naredni",
                "Pomeri se na prethodni",
                "Ponovo učitaj podatke",
                "Snimi podatke",
                "'{0}' je neispravan broj pozicije"
            };

            if (nav == null) {
return;
}

			nav.AddNewToolTip = sr[0];
            nav.ApplyToolTip = sr[1];
            nav.CancelToolTip = sr[2];
            nav.DeleteToolTip = sr[3];
            nav.MoveFirstToolTip = sr[4];
            nav.MoveLastToolTip = sr[5];
            nav.MoveNextToolTip = sr[6];
            nav.MovePreviousToolTip = sr[7];
            nav.ReloadToolTip = sr[8];
            nav.SaveToolTip = sr[9];
            nav.WrongPositionErrorText = sr[10];

			nav.ShowSaveButton = true;
            // {0} receives the record count, so with 25 records the label reads "od 25".
            nav.CountLabelFormat = "od {0}";
            // This later assignment replaces the text taken from sr[10], so this wording is the
            // one the navigator shows.
            nav.WrongPositionErrorText = "'{0}' je nepravilan broj pozicije";
        }

        /// <summary>
        /// Answers the grid's request for a localized string by matching e.ComponentName against
        /// known filter-editor parts. The first match sets e.Value and returns, and any other name
        /// leaves e.Value untouched so the default text stays. An ampersand marks the following
        /// letter as the keyboard access key.
        /// </summary>
        public static void LokalizujFlexGrid(object sender, GetLocalizedStringEventArgs e)
        {
            if (e.ComponentName.Equals("_btnApplyFilter")) {
                e.Value = "&Primeni";
                return;
            }
            if (e.ComponentName.Equals("_btnClearFilter"))
            {
                e.Value = "&Očisti";
                return;
            }

            if (e.ComponentName.Equals("_btnCancel"))
            {
                e.Value = "&Izlaz";
                return;
            }

            if (e.ComponentName.Equals("_btnTextFilter"))
            {
                e.Value = "Tekst &Filter";
                return;
            }

            if (e.ComponentName.Equals("_btnDateTimeFilter"))
            {
                e.Value = "&Filter za Datum/Vreme";
                return;
            }

            if (e.ComponentName.Equals("_btnNumericFilter"))
            {
                e.Value = "Numerički &Filter";
                return;
            }
            if (e.ComponentName.Equals("_btnValueFilter"))
            {
                e.Value = "Vrednosni Filter";
                return;
            }
            if (e.ComponentName.Equals("_mnuEquals"))
            {
                e.Value = "&Jednako...";
                return;
            }
            if (e.ComponentName.Equals("_mnuDoesNotEqual"))
            {
                e.Value = "&Nije Jednako...";
                return;
            }
            if (e.ComponentName.Equals("_mnuBeginsWith"))
            {
                e.Value = "Počinje &Sa...";
                return;
            }
            if (e.ComponentName.Equals("_mnuEndsWith"))
            {
                e.Value = "&Završava se sa...";
                return;
            }
            if (e.ComponentName.Equals("_mnuContains"))
            {
                e.Value = "S&adrži...";
                return;
            }
            if (e.ComponentName.Equals("_mnuDoesNotContain"))
            {
                e.Value = "Ne Sadrži...";
                return;
            }
            if (e.ComponentName.Equals("_mnuGreaterThan"))
            {
                e.Value = "&Veće od...";
                return;
            }
            if (e.ComponentName.Equals("_mnuGreaterThanOrEqualTo"))
            {
                e.Value = "Veće i&li jednako...";
                return;
            }
            if (e.ComponentName.Equals("_mnuLessThan"))
            {
                e.Value = "&Manje od...";
                return;
            }
            if (e.ComponentName.Equals("_mnuLessThanOrEqualTo"))
            {
                e.Value = "Manje &ili jednako...";
                return;
            }
            if (e.ComponentName.Equals("_mnuBetween"))
            {
                e.Value = "Izm&eđu...";
                return;
            }
            if (e.ComponentName.Equals("_label"))
            {
                e.Value = "Prikaz redova gde je vrednost";
                return;
            }
            if (e.ComponentName.Equals("_btnAnd"))
            {
                e.Value = "&I";
                return;
            }
            if (e.ComponentName.Equals("_btnOr"))
            {
                e.Value = "I&li";
                return;
            }
            if (e.ComponentName.Equals("_cmbOp1"))
            {
                // All operator labels are passed as one pipe-separated string rather than one
                // value per entry.
                e.Value = "(Nije postavljen)|Jednako|nije Jednako|je Veće od|je Manje od|je Veće ili Jednako od|je Manje ili jednako od|Sadrži|ne Sadrži|Počinje sa|Završava se na"; ;
                return;
            }
            if (e.ComponentName.Equals("_lbSelectAll"))
            {
                e.Value = "(Selektuj Sve)";
                return;
            }
        }

        /// <summary>
        /// Moves the navigator to the first record whose property polje equals vrednost, using
        /// IBindingList.Find on the list behind the navigator's CurrencyManager. When Find returns
        /// -1 the position stays where it was. The bound list must implement IBindingList,
        /// otherwise the cast throws InvalidCastException.
        /// </summary>
        public static void Find(InputDataNavigator nav, string polje, object vrednost)
        {
            CurrencyManager currency = nav.CurrencyManager;
            IBindingList bindingList = (IBindingList)currency.List;
            PropertyDescriptorCollection propCol = currency.GetItemProperties();
            int iFind = bindingList.Find(propCol[polje], vrednost);
            if (iFind > -1)
            {
                currency.Position = iFind;
            }
        }

        /// <summary>
        /// Fills the combo with the property descriptors of the navigator's bound items and shows
        /// each one by Name; these are the same names Find looks up in its property collection.
        /// </summary>
        public static void FindIni(InputDataNavigator nav, InputComboBox cbo)
        {
            CurrencyManager currency = nav.CurrencyManager;
            IBindingList bindingList = (IBindingList) currency.List;
            PropertyDescriptorCollection propCol = currency.GetItemProperties();
            cbo.DataSource = propCol;
            cbo.DisplayMember = "Name";
        }

    }
}
