/*
 * Wraps a Windows Forms form together with its name and its read-only MDI-child, disposed and
 * visible state.
 */
namespace Norvovik.Forme
{
    internal interface IForme
    {
        System.Windows.Forms.Form Forma { get; set; }
        string Name { get; set; }
        bool IsMdiChidl { get; }
        bool IsDisposed { get; }
        bool Visible { get; }
    }
}
