// Stand-in for ComponentOne C1.Win.C1Command (not served here): the docking tab that the import forms
// and the PD tax forms in 003 use, built on WinForms' TabControl. A disabled page cannot be selected.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public enum VisualStyle
    {
        Custom,
        OfficeXP,
        Office2003Blue,
        Office2007Blue,
        Office2007Black,
        Office2007Silver
    }

    public enum TabStyleEnum
    {
        Default,
        Office2003,
        Office2007
    }

    public class C1DockingTab : TabControl, ISupportInitialize
    {
        public TabStyleEnum TabStyle { get; set; }
        public int TabsSpacing { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            if (e.TabPage != null && !e.TabPage.Enabled) e.Cancel = true;
            base.OnSelecting(e);
        }

        void ISupportInitialize.BeginInit() => SuspendLayout();

        void ISupportInitialize.EndInit() => ResumeLayout(true);
    }

    public class C1DockingTabPage : TabPage
    {
    }
}
