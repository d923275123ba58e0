// Stand-in for DevExpress XtraBars and its Ribbon (not served here), as far as View/VirmanView uses
// them: the ribbon is a WinForms MenuStrip showing the item links of its pages' groups as menu items,
// with their shortcuts; a click runs the bar item (MVVMContext.BindCommand hooks it).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarShortcut
    {
        public BarShortcut(Keys key) => Key = key;

        public Keys Key { get; }
    }

    public class ImageUri
    {
        public string Uri { get; set; }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public ImageUri ImageUri { get; } = new ImageUri();
    }

    public class BarItem : Component
    {
        private bool _enabled = true;
        private string _caption;

        public string Caption
        {
            get => _caption;
            set { _caption = value; Promena?.Invoke(); }
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public BarShortcut ItemShortcut { get; set; }
        public DefaultBoolean ShowItemShortcut { get; set; }

        public bool Enabled
        {
            get => _enabled;
            set { _enabled = value; Promena?.Invoke(); }
        }

        internal event EventHandler Klik;
        internal event Action Promena;

        internal void Klikni() => Klik?.Invoke(this, EventArgs.Empty);
    }

    public class BarButtonItem : BarItem
    {
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroupItemLinkCollection
    {
        internal List<BarItem> Lista { get; } = new List<BarItem>();

        public void Add(BarItem item) => Lista.Add(item);
    }

    public class RibbonPageGroup : Component
    {
        public RibbonPageGroup() => ItemLinks = new RibbonPageGroupItemLinkCollection();

        public string Name { get; set; }
        public string Text { get; set; }
        public RibbonPageGroupItemLinkCollection ItemLinks { get; }
    }

    public class RibbonPageGroupCollection
    {
        internal List<RibbonPageGroup> Lista { get; } = new List<RibbonPageGroup>();

        public void AddRange(RibbonPageGroup[] groups) => Lista.AddRange(groups);
    }

    public class RibbonPage : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
    }

    public class RibbonPageCollection
    {
        internal List<RibbonPage> Lista { get; } = new List<RibbonPage>();
        internal Action Promena;

        public void AddRange(RibbonPage[] pages)
        {
            Lista.AddRange(pages);
            Promena?.Invoke();
        }
    }

    public class RibbonBarItems
    {
        internal List<BarItem> Lista { get; } = new List<BarItem>();

        public void AddRange(BarItem[] items) => Lista.AddRange(items);
    }

    public class RibbonControl : MenuStrip, ISupportInitialize
    {
        private bool _init;

        public RibbonControl()
        {
            Pages.Promena = Napravi;
        }

        public BarItem ExpandCollapseItem { get; } = new BarButtonItem();
        public new RibbonBarItems Items { get; } = new RibbonBarItems();
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public int MaxItemId { get; set; }

        void ISupportInitialize.BeginInit() => _init = true;

        void ISupportInitialize.EndInit()
        {
            _init = false;
            Napravi();
        }

        /// <summary>One menu item per item link, in page and group order.</summary>
        private void Napravi()
        {
            if (_init) return;
            base.Items.Clear();
            // Pages and groups add no level of their own here, unlike the DevExpress ribbon, which
            // shows pages as tabs and groups as captioned sections; all links form one flat row of
            // menu items.
            foreach (var g in Pages.Lista.SelectMany(p => p.Groups.Lista))
            {
                foreach (var item in g.ItemLinks.Lista)
                {
                    // Only the small image is shown; LargeImage and ImageUri are never read, while
                    // a DevExpress ribbon draws large items with LargeImage.
                    var mi = new ToolStripMenuItem(item.Caption, item.ImageOptions.Image);
                    if (item.ItemShortcut != null) mi.ShortcutKeys = item.ItemShortcut.Key;
                    mi.ShowShortcutKeys = item.ShowItemShortcut != DefaultBoolean.False;
                    mi.Enabled = item.Enabled;
                    mi.Click += (s, e) => item.Klikni();
                    item.Promena += () =>
                    {
                        mi.Text = item.Caption;
                        mi.Enabled = item.Enabled;
                    };
                    base.Items.Add(mi);
                }
            }
        }
    }
}
