// Stand-in for the Microsoft Word interop used by Module1.Create_pdf_doc / CreatePdf / CreateDoc (no Word on this host):
// Open reads the RTF file, SaveAs writes it as .doc (RTF content, which Word reads) or as a plain-text PDF
// with the footer typed through the Selection; a path without extension gets the format's extension, as Word does; Quit has no process to end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatRTF = 6, wdFormatPDF = 17 }
    public enum WdSeekView { wdSeekMainDocument = 0, wdSeekCurrentPageFooter = 10 }
    public enum WdBorderType { wdBorderBottom = -3 }
    public enum WdLineStyle { wdLineStyleSingle = 1 }
    public enum WdLineWidth { wdLineWidth075pt = 6 }
    public enum WdParagraphAlignment { wdAlignParagraphCenter = 1 }
    public enum WdFieldType { wdFieldNumPages = 26, wdFieldPage = 33 }

    public interface _Application
    {
        Documents Documents { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Application : _Application { }

    public class ApplicationClass : Application
    {
        public Documents Documents { get; } = new Documents();

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class Documents
    {
        public Document Open(ref object FileName, ref object a1, ref object a2, ref object a3, ref object a4, ref object a5, ref object a6, ref object a7,
            ref object a8, ref object a9, ref object a10, ref object a11, ref object a12, ref object a13, ref object a14, ref object a15)
        {
            return new Document(File.ReadAllText(Document.host_path((string)FileName), System.Text.Encoding.Default));
        }
    }

    public interface _Document
    {
        WordWindow ActiveWindow { get; }
        void Activate();
        void SaveAs(ref object FileName, ref object FileFormat, ref object a2, ref object a3, ref object a4, ref object a5, ref object a6, ref object a7,
            ref object a8, ref object a9, ref object a10, ref object a11, ref object a12, ref object a13, ref object a14, ref object a15);
    }

    public class Document : _Document
    {
        string rtf;

        public WordWindow ActiveWindow { get; } = new WordWindow();

        internal Document(string rtf_text)
        {
            rtf = rtf_text;
        }

        internal static string host_path(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        public void Activate() { }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object a2, ref object a3, ref object a4, ref object a5, ref object a6, ref object a7,
            ref object a8, ref object a9, ref object a10, ref object a11, ref object a12, ref object a13, ref object a14, ref object a15)
        {
            string fname = host_path((string)FileName);
            bool pdf = (WdSaveFormat)FileFormat == WdSaveFormat.wdFormatPDF;
            if (!Path.HasExtension(fname)) fname += pdf ? ".pdf" : ".doc";

            if (pdf) write_pdf(fname);
            else File.WriteAllText(fname, rtf, System.Text.Encoding.Default);
        }

        // text of the RTF, 60 lines a page (a form feed starts a new one), Helvetica 9pt on A4, footer on each page
        void write_pdf(string fname)
        {
            string text;
            using (System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox())
            {
                rtb.Rtf = rtf;
                text = rtb.Text;
            }
            List<string[]> pages = new List<string[]>();
            foreach (string part in text.Replace("\r", "").Replace("\t", "    ").Split('\f'))
            {
                string[] lines = part.Split('\n');
                for (int i = 0; i < lines.Length; i += 60) pages.Add(lines.Skip(i).Take(60).ToArray());
            }
            int npage = pages.Count;
            string footer = ActiveWindow.Selection.typed.ToString();

            List<string> objs = new List<string>();
            string kids = "";
            for (int p = 0; p < npage; p++) kids += (4 + 2 * p) + " 0 R ";
            objs.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objs.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + npage + " >>");
            objs.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < npage; p++)
            {
                StringBuilder cs = new StringBuilder("BT /F1 9 Tf 12 TL 50 800 Td\n");
                foreach (string line in pages[p]) cs.Append("(" + pdf_str(line) + ") '\n");
                cs.Append("ET\n");
                if (footer.Length > 0)
                {
                    cs.Append("BT /F1 8 Tf 50 40 Td (" + pdf_str(footer.Replace("\u0001", (p + 1).ToString()).Replace("\u0002", npage.ToString())) + ") Tj ET\n");
                }
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                objs.Add("<< /Length " + cs.Length + " >>\nstream\n" + cs + "endstream");
            }

            StringBuilder sb = new StringBuilder("%PDF-1.4\n");
            List<int> ofs = new List<int>();
            for (int i = 0; i < objs.Count; i++)
            {
                ofs.Add(sb.Length);
                sb.Append((i + 1) + " 0 obj\n" + objs[i] + "\nendobj\n");
            }
            int xref = sb.Length;
            sb.Append("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int o in ofs) sb.Append(o.ToString("D10") + " 00000 n \n");
            sb.Append("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllBytes(fname, System.Text.Encoding.GetEncoding(28591).GetBytes(sb.ToString()));
        }

        static string pdf_str(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\' || c == '(' || c == ')') sb.Append('\\');
                sb.Append((c > 255 || c < 32) ? '?' : c);
            }
            return sb.ToString();
        }
    }

    public class WordWindow
    {
        public WordPane ActivePane { get; } = new WordPane();
        public WordSelection Selection { get; } = new WordSelection();

        /// <summary>
        /// Closing does nothing in this stub, unlike Word, which closes the document window.
        /// </summary>
        public void Close(ref object SaveChanges, ref object RouteDocument) { }
    }

    public class WordPane
    {
        public WordPane View { get { return this; } }
        public WdSeekView SeekView { get; set; }
    }

    // what is typed goes to the footer (the code types only there); fields are filled per page
    public class WordSelection
    {
        internal StringBuilder typed = new StringBuilder();

        public WordBorder Borders { get; } = new WordBorder();
        public WordParagraphs Paragraphs { get; } = new WordParagraphs();
        /// <summary>
        /// Font settings are stored but never used: this stub writes the footer in Helvetica 8pt
        /// whatever is set, unlike Word, which formats the selected text with them.
        /// </summary>
        public WordFont Font { get; } = new WordFont();
        public WordSelection Fields { get { return this; } }
        /// <summary>
        /// This stub gives null for the selection's range, unlike Word, where Selection.Range is a
        /// Range object; the stub's Add ignores its range argument anyway.
        /// </summary>
        public object Range { get { return null; } }

        public void TypeText(string Text)
        {
            typed.Append(Text);
        }

        public void Add(object Range, ref object Type, ref object Text, ref object PreserveFormatting)
        {
            typed.Append((WdFieldType)Type == WdFieldType.wdFieldPage ? "\u0001" : "\u0002");
        }
    }

    public class WordBorder
    {
        public WordBorder this[WdBorderType type] { get { return this; } }
        public WdLineStyle LineStyle { get; set; }
        public WdLineWidth LineWidth { get; set; }
    }

    public class WordParagraphs { public WdParagraphAlignment Alignment { get; set; } }

    public class WordFont
    {
        public string Name { get; set; }
        public float Size { get; set; }
        public int Bold { get; set; }
    }
}
