using System;
using System.IO;
using System.Windows.Forms;

internal partial class Module1
{
    // tester options read at connect (READ:SYSTEM:OPTION_*?); all off without a tester
    internal static bool gOptEdt, gOptGwt, gOptNst, gOptCertiEu, gOptCertiUs, gOptCertiAs, gOptCertiKr, gOptCertiSkt;

    // keep the newest max_lines lines of a log box
    internal static void limit_rtb_lines(RichTextBox rtb, int max_lines)
    {
        int extra = rtb.Lines.Length - max_lines;
        bool read_only = rtb.ReadOnly;

        if (extra <= 0)
        {
            return;
        }
        // ReadOnly is lifted only for the deletion, then restored to its prior value.
        rtb.ReadOnly = false;
        rtb.Select(0, rtb.GetFirstCharIndexFromLine(extra));
        rtb.SelectedText = "";
        rtb.ReadOnly = read_only;
        rtb.SelectionStart = rtb.TextLength;
        rtb.ScrollToCaret();
    }

    // e.g. 2024-05-10 13:05:22 (UTC+09:00)
    internal static string get_utc_offset_time()
    {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss '(UTC'zzz')'");
    }

    // Win32 bitmap resources: the art is not part of this build, so each id loads a blank placeholder
    internal static unsafe void* GetModuleHandleA(sbyte* lpModuleName)
    {
        return null;
    }

    internal static unsafe void* GetModuleHandleA(UIntPtr lpModuleName)
    {
        return null;
    }

    internal static unsafe void* LoadImageA(void* hInst, uint name, uint type, int cx, int cy, uint fuLoad)
    {
        return (void*)new System.Drawing.Bitmap(1, 1).GetHbitmap();
    }

    internal static unsafe void* LoadImageA(UIntPtr hInst, UIntPtr name, UIntPtr type, int cx, int cy, int fuLoad)
    {
        return LoadImageA(null, (uint)name, (uint)type, cx, cy, (uint)fuLoad);
    }

    internal static unsafe int DeleteObject(void* ho)
    {
        return 1;
    }

    // kernel32 file calls of the report path, in managed code
    internal static unsafe int DeleteFileA(sbyte* lpFileName)
    {
        string fname = new string(lpFileName);

        try
        {
            File.Delete(fname);
        }
        catch (Exception)
        {
            return 0;
        }
        // Returns 1 only if the file is gone afterwards; a path that never existed also gives 1,
        // since File.Delete does not throw for it.
        return File.Exists(fname) ? 0 : 1;
    }

    internal static unsafe int SetFileAttributesA(sbyte* lpFileName, uint dwFileAttributes)
    {
        try
        {
            // The Win32 attribute bits match FileAttributes, so the value is cast unchanged; 1 and
            // 0 follow the Win32 BOOL result.
            File.SetAttributes(new string(lpFileName), (FileAttributes)dwFileAttributes);
        }
        catch (Exception)
        {
            return 0;
        }
        return 1;
    }
}
