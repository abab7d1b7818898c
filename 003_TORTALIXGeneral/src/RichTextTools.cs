/*
 * Provides two tool sets. The RTF helpers are built around one hidden, shared RichTextBox, and
 * ProgramScript compiles C# or VB source in memory and invokes it by reflection. ToPlainText and
 * DrawRichText both load RTF into the same static control and overwrite its settings, so their
 * calls share its state. A ProgramScript collects source units and referenced assemblies, and
 * TryCompile or Compile turns them into an in-memory assembly. Run or GetStaticPropertyValue then
 * look up a public static member across the types of that assembly's first module; adding a unit
 * clears the compiled flag, so the next Run compiles again.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using SIO = TORTALIX.General.StreamTools;
using STools = TORTALIX.General.StrTools;
using System.Text.RegularExpressions;
using Microsoft.Win32.SafeHandles;
using ICSharpCode.SharpZipLib.Zip;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using HtmlAgilityPack;
using System.Data;

namespace TORTALIX.General
{
    public static class RtfTools
    {
        private const int WM_SETREDRAW = 0x000B;
        private const int EM_GETEVENTMASK = 0x043B;
        private const int EM_SETEVENTMASK = 0x0445;

        private static string _RtfFilePatterns = "*.rtf";

        /// <summary>
        /// Used only as a parser and renderer; it is attached to a visible parent only inside
        /// DrawRichText.
        /// </summary>
        private static System.Windows.Forms.RichTextBox _RichText = new System.Windows.Forms.RichTextBox();

        public static string RtfFilePatterns
        {
            get
            {
                return _RtfFilePatterns;
            }

            set
            {
                _RtfFilePatterns = value;
            }
        }

        public static bool IsRtfFile(string FileName)
        {
            return FileTools.FilePatternsMatch(RtfFilePatterns, FileName);
        }

        /// <summary>
        /// Alternatives, in order: a control word (backslash plus lowercase letter) up to
        /// whitespace or just before a backslash-brace or an opening brace; a brace group starting
        /// with a control word and followed by CRLF; a brace not preceded by a backslash; a
        /// backslash preceded by another backslash; a backslash just before a brace.
        /// </summary>
        public static string RegularExpressionToMatchRTFCodes
        {
            get
            {
                return @"\\[a-z].*?(\s|(?=\\})|(?={))|{\\[a-z].*?}(\r\n)|(?<!\\)({|})|(?<=\\)\\|\\(?=({|}))";
            }
        }

        /// <summary>
        /// Loads the file with FileTools, converts it through ToPlainText and saves the result to
        /// the output file.
        /// </summary>
        public static void FileToText(string InputFileName, string OutputFileName)
        {
            FileTools.SaveText(OutputFileName, ToPlainText(FileTools.LoadText(InputFileName)));
        }

        // Get the text of an RTF 
        public static string ToPlainText(string Rtf)
        {
            // If the control rejects the text as RTF, the input is returned unchanged instead of
            // throwing.
            try
            {
                _RichText.Multiline = true;
                _RichText.Rtf = Rtf;
            }
            catch
            {
                return Rtf;
            }
            // Each line of the control is appended with a newline, so the result ends with one
            // even for a single line.
            var B = new StringBuilder();
            foreach (var Line in _RichText.Lines)
                B.AppendLine(Line);
            return B.ToString();
        }

        public static string RemoveColor(string Rtf)
        {
            // The pattern takes any run of backslashes, including none, then cf, digits and a
            // space or backslash delimiter; RemoveColorReplace decides for each match whether it
            // is a real color code.
            var E = new Regex(@"\\*cf[0-9]+[ \\]");
            MatchEvaluator MatchEvaluatorDelegate = new MatchEvaluator(RemoveColorReplace);
            return E.Replace(Rtf, MatchEvaluatorDelegate);
        }

        /// <summary>
        /// Backslashes pair up as escapes, so an odd leading count means the last one starts a
        /// control word. In that case the code is dropped, the n - 1 escaped backslashes are kept,
        /// and a backslash delimiter is kept too. Example: three backslashes, cf2 and a backslash
        /// become the two escaped backslashes plus that delimiter. One backslash, cf2 and a space
        /// become nothing, space included. An even count, zero included, is literal text and is
        /// returned unchanged.
        /// </summary>
        public static string RemoveColorReplace(Match m)
        {
            int NumberOfLeadingSlashes = 0;
            for (int I = 0; I < m.Value.Length; I++)
            {
                if (m.Value[I] != '\\')
                    break;
                NumberOfLeadingSlashes += 1;
            }
            string S = string.Empty;
            if (NumberOfLeadingSlashes % 2 == 1) // Replace color code with space
            {
                if (NumberOfLeadingSlashes > 1)
                    S = m.Value.Substring(0, NumberOfLeadingSlashes - 1);
                if (m.Value.EndsWith(@"\"))  // Replace \ when adding a space would change meaning e.g. abc\cf4red becomes abc\red. 
                    S = S + @"\";
            }
            else                          // Leave color code as is
                S = m.Value;
            return S;
        }

        /// <summary>
        /// Renders RTF by showing the shared RichTextBox over ParentControl at Rect, copying those
        /// screen pixels into a bitmap, detaching the box and drawing the bitmap onto G.
        /// CopyFromScreen reads the screen, so the result is whatever is visible there, including
        /// any window overlapping the area.
        /// </summary>
        public static void DrawRichText(string Rtf, System.Windows.Forms.Control ParentControl, Graphics G, Rectangle Rect, Color ForeColor, Color BackColor, bool RemoveTextColor)
        {
            _RichText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _RichText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            _RichText.Location = Rect.Location;
            _RichText.Size = Rect.Size;
            _RichText.Clear();
            _RichText.BackColor = BackColor;
            _RichText.ForeColor = Color.Empty;
            // URL detection follows the color setting, so when colors are stripped, links are not
            // highlighted either.
            _RichText.DetectUrls = !RemoveTextColor;

            // Text that fails to load as RTF, with or without color stripping, is shown as plain
            // text instead.
            try
            {
                if (RemoveTextColor)
                    _RichText.Rtf = TORTALIX.General.RtfTools.RemoveColor(Rtf);
                else
                    _RichText.Rtf = Rtf;
            }
            catch
            {
                _RichText.Text = Rtf;
            }


            // ForeColor is emptied before loading and applied only after the content is in place.
            _RichText.ForeColor = ForeColor;
            // Attaching to the parent and refreshing makes the box paint on screen, and the
            // capture below depends on that.
            _RichText.Parent = ParentControl;
            _RichText.Refresh();

            // Bitmap dimensions are raised to at least 1 because Bitmap rejects zero sizes; the
            // copy itself still uses the raw Rect size.
            using (var Image = new Bitmap(Math.Max(1, Rect.Width), Math.Max(1, Rect.Height)))
            {
                using (var Graph = Graphics.FromImage(Image))
                {
                    Graph.CopyFromScreen(ParentControl.PointToScreen(new Point(Rect.Left, Rect.Top)), new Point(0, 0), new Size(Rect.Width, Rect.Height));
                }

                IntPtr PrintControlHDC = IntPtr.Zero;
                try
                {
                    // Redraw of the parent stops while the box is detached. The value from
                    // EM_GETEVENTMASK is sent back with EM_SETEVENTMASK in finally, which also
                    // turns redraw back on even if detaching throws.
                    User32.SendMessage(ParentControl.Handle, WM_SETREDRAW, 0, IntPtr.Zero); // Suspend paint of corver control 
                    PrintControlHDC = User32.SendMessage(ParentControl.Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
                    _RichText.Parent = null;
                }
                finally
                {
                    User32.SendMessage(ParentControl.Handle, EM_SETEVENTMASK, 0, PrintControlHDC);
                    User32.SendMessage(ParentControl.Handle, WM_SETREDRAW, 1, IntPtr.Zero); // Restart paint
                }
                // Draws the capture taken while the box was still attached.
                G.DrawImage(Image, new Point(Rect.X, Rect.Y));
            }
        }
    }

    public class ProgramScript
    {
        private ScriptLanguage _Language;
        private bool _Complied;
        private System.CodeDom.Compiler.CompilerErrorCollection _CompileErrors;
        private List<string> _SourceCodeUnits = new List<string>();
        /// <summary>
        /// Starts empty; each name added through ReferencedAssemblies is passed to the compiler on
        /// every TryCompile.
        /// </summary>
        private List<string> _ReferencedAssemblies = new List<string>(new string[] { });
        private System.Reflection.Assembly _Assembly;

        public ProgramScript()
        {
        }

        public ProgramScript(string SourceCodeUnit)
        {
            AddSoureCodeUnit(SourceCodeUnit);
        }

        public ScriptLanguage Language
        {
            get
            {
                return _Language;
            }
            set
            {
                _Language = value;
            }
        }

        public void AddSoureCodeUnit(string SourceCodeUnit)
        {
            _Complied = false;
            _SourceCodeUnits.Add(SourceCodeUnit);
        }

        /// <summary>
        /// Missing files raise a plain Exception. Lines are read one by one and appended with
        /// Environment.NewLine, so line endings are normalized and the unit ends with a newline,
        /// matching the split in SourceCodeUnitWithLineNumbers. Units added as strings are stored
        /// as given.
        /// </summary>
        public void AddSoureCodeUnitFromFile(string FileName)
        {
            if (!FileTools.FileExists(FileName))
                throw new Exception("File \"" + FileName + "\" does not exist");
            _Complied = false;
            System.Text.StringBuilder B = new System.Text.StringBuilder();
            using (System.IO.StreamReader R = new System.IO.StreamReader(FileName))
            {
                while (R.Peek() >= 0)
                {
                    B.AppendLine(R.ReadLine());
                }
            }
            _SourceCodeUnits.Add(B.ToString());
        }

        /// <summary>
        /// Returns the live list, so changes made through it do not reset Complied.
        /// </summary>
        public List<string> SourceCodeUnits
        {
            get
            {
                return _SourceCodeUnits;
            }
        }

        public string SourceCodeUnitWithLineNumbers(int UnitIndex, bool SpacePad)
        {
            var Lines = _SourceCodeUnits[UnitIndex].Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            var B = new System.Text.StringBuilder(); var I = 0;
            string S;
            int ML;
            ML = Lines.Length.ToString().Length;
            foreach (string L in Lines)
            {
                I++;
                if (SpacePad)
                    S = StrTools.RightJustify(I.ToString(), ML, ' ');
                else
                    S = I.ToString();
                B.AppendLine(S + " " + L);
            }
            return B.ToString();
        }

        /// <summary>
        /// Each unit is followed by a newline, so adjacent units never run together.
        /// </summary>
        public string SourceCode
        {
            get
            {
                var B = new StringBuilder();
                foreach (var S in this.SourceCodeUnits)
                {
                    B.Append(S);
                    B.AppendLine();
                }
                return B.ToString();
            }
        }

        /// <summary>
        /// Numbering restarts at 1 for each unit, with a blank line between units.
        /// </summary>
        public string SourceCodeWithLineNumbers(bool SpacePad)
        {
            var B = new System.Text.StringBuilder();
            for (var I = 0; I < this.SourceCodeUnits.Count; I++)
            {
                B.Append(SourceCodeUnitWithLineNumbers(I, SpacePad));
                B.AppendLine();
            }
            return B.ToString();
        }

        public bool Complied
        {
            get
            {
                return _Complied;
            }
        }

        public List<string> ReferencedAssemblies
        {
            get
            {
                return _ReferencedAssemblies;
            }
        }

        /// <summary>
        /// An unknown Language throws before the previous results are touched. Compilation runs in
        /// memory, optimized and without debug info. Errors and Assembly are cleared first, so a
        /// failed compile leaves Assembly null. Success depends only on HasErrors, so warnings
        /// alone still count as compiled.
        /// </summary>
        public bool TryCompile()
        {
            System.CodeDom.Compiler.CodeDomProvider Provider = null;
            switch (_Language)
            {
                case ScriptLanguage.CSharp:
                    {
                        Provider = new Microsoft.CSharp.CSharpCodeProvider();
                        break;
                    }

                case ScriptLanguage.VB:
                    {
                        Provider = new Microsoft.VisualBasic.VBCodeProvider();
                        break;
                    }

                default:
                    {
                        throw new Exception("Unknown script language");
                    }
            }

            var Parameters = new System.CodeDom.Compiler.CompilerParameters();
            Parameters.CompilerOptions = "/optimize";
            Parameters.GenerateExecutable = false;
            Parameters.GenerateInMemory = true;
            Parameters.IncludeDebugInformation = false;
            foreach (var S in _ReferencedAssemblies)
                Parameters.ReferencedAssemblies.Add(S);
            _CompileErrors = null;
            _Assembly = null;
            // All units go in as separate sources of one assembly, so they can use each other's
            // types.
            var CompileResults = Provider.CompileAssemblyFromSource(Parameters, _SourceCodeUnits.ToArray());
            _CompileErrors = CompileResults.Errors;
            _Complied = !CompileResults.Errors.HasErrors;
            if (_Complied)
                _Assembly = CompileResults.CompiledAssembly;
            return _Complied;
        }
    

        /// <summary>
        /// Throws with the error lines as message and the unpadded numbered source as the second
        /// argument.
        /// </summary>
        public void Compile()
        {
            if (!(this.TryCompile()))
                throw new DetailedException("Script compile failed:\r\n" + CompileErrorMessage, SourceCodeWithLineNumbers(false));
        }

        public System.CodeDom.Compiler.CompilerErrorCollection CompileErrors
        {
            get
            {
                return _CompileErrors;
            }
        }


        /// <summary>
        /// The collection holds warnings as well as errors, so both appear here; nothing is yielded
        /// before the first compile.
        /// </summary>
        public IEnumerable<string> GetCompileErrorLines()
        {
            if (this._CompileErrors != null)
            {
                foreach (System.CodeDom.Compiler.CompilerError Comp in this._CompileErrors)
                {
                    yield return ("Line " + Comp.Line.ToString() + " char " + Comp.Column.ToString() + ": " + Comp.ErrorText);
                }
            }
        }

        public string CompileErrorMessage
        {
            get
            {
                var B = new System.Text.StringBuilder();
                foreach (string S in GetCompileErrorLines())
                {
                    B.AppendLine(S);
                }
                return B.ToString();
            }
        }

        public System.Reflection.Assembly Assembly
        {
            get
            {
                return _Assembly;
            }
        }

        /// <summary>
        /// Compiles on demand, which throws on failure. Types of the first module are searched in
        /// order, and the first one with a public static method of that name wins. GetMethod throws
        /// AmbiguousMatchException if that type overloads the name. Null parameters suit a
        /// parameterless method.
        /// </summary>
        public object Run(string StaticEntryMethodName, object[] Parameters)
        {
            if (!_Complied)
                Compile();
            System.Reflection.MethodInfo Method = null;
            foreach (Type T in Assembly.GetModules()[0].GetTypes())
            {
                Method = T.GetMethod(StaticEntryMethodName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (Method != null)
                    break;
            }
            if (Method == null)
                throw new Exception("Script cannot be run, there is no static entry point called " + StaticEntryMethodName);
            return Method.Invoke(null, Parameters);
        }

        /// <summary>
        /// Defaults to a static Main with no arguments.
        /// </summary>
        public object Run()
        {
            return Run("Main", null);
        }

        public object Run(string StaticEntryMethodName)
        {
            return Run(StaticEntryMethodName, null);
        }

        public object Run(object[] Parameters)
        {
            return Run("Main", Parameters);
        }

        /// <summary>
        /// Unlike Run, this does not compile first, so it needs an earlier successful compile or
        /// Assembly is null. Returns the value of the first public static property of that name
        /// found among the first module's types.
        /// </summary>
        public object GetStaticPropertyValue(string ProperyName)
        {
            System.Reflection.PropertyInfo Prop;
            foreach (Type T in Assembly.GetModules()[0].GetTypes())
            {
                Prop = T.GetProperty(ProperyName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (Prop != null)
                    return Prop.GetValue(null, null);
            }
            throw new Exception("Cannot find property \"" + ProperyName + "\"");
        }

    }
}
