// Stand-in for ComponentOne C1.Win.C1Document and C1.Win.C1Document.Export (not served here): the
// export settings that IzvestajiFlex hands to the report stand-in (C1FlexReport.cs).
using System;
using System.Drawing.Printing;

namespace C1.Win.C1Document
{
    public enum DashStyle { Solid }

    public enum ShapeType { None, Line, Rectangle }

    public class DocumentInfo
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public DateTime CreationTime { get; set; }
        public string Producer { get; set; }
        public string Subject { get; set; }
    }

    public class C1PageSettings
    {
        public PaperKind PaperSize { get; set; } = PaperKind.A4;
        public bool Landscape { get; set; }
    }
}

namespace C1.Win.C1Document.Export
{
    public abstract class ExportFilter
    {
        public string FileName { get; set; }
        public bool ShowOptions { get; set; }
    }

    public class PdfSecurityOptions
    {
        public bool AllowEditAnnotations { get; set; } = true;
    }

    /// <summary>Writes the rendered report as a simple PDF table.</summary>
    public class PdfFilter : ExportFilter
    {
        public DocumentInfo DocumentInfo { get; set; } = new DocumentInfo();
        public bool EmbedFonts { get; set; }
        public bool UseCompression { get; set; }
        public C1PageSettings PageSettings { get; set; } = new C1PageSettings();
        public PdfSecurityOptions PdfSecurityOptions { get; set; } = new PdfSecurityOptions();
    }

    /// <summary>Writes the rendered report's table as an .xlsx workbook.</summary>
    public class XlsFilter : ExportFilter
    {
    }
}
