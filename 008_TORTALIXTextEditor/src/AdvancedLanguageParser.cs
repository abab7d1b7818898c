/*
 * Declares one subclass per QWhale language parser (generic, C#, VB, VBScript, SQL, MSSQL, XML,
 * HTML). Each adds only a parameterless constructor that calls its base constructor, so all
 * parsing behavior is inherited unchanged.
 */
using QWhale.Syntax;
using QWhale.Syntax.Schemes;
using QWhale.Syntax.Parsers;

namespace TORTALIX.TextEditor
{
    public class AdvancedLanguageParser : LanguageParser
    {
        public AdvancedLanguageParser() : base() { }
    }
    public class AdvancedCsParser : CsParser
    {
        public AdvancedCsParser() : base() { }
    }
    public class AdvancedVbParser : VbParser
    {
        public AdvancedVbParser() : base() { }
    }
    public class AdvancedVbScriptParser : VbScriptParser
    {
        public AdvancedVbScriptParser() : base() { }
    }
    public class AdvancedSQLParser : SqlParser
    {
        public AdvancedSQLParser() : base() { }
    }
    public class AdvancedMSSQLParser : MSSQLParser
    {
        public AdvancedMSSQLParser() : base() { }
    }
    /// <summary>
    /// XmlParser and HtmlParser are qualified with QWhale.Syntax, which names their base types
    /// explicitly.
    /// </summary>
    public class AdvancedXmlParser : QWhale.Syntax.XmlParser
    {
        public AdvancedXmlParser() : base() { }
    }
    public class AdvancedHtmlParser : QWhale.Syntax.HtmlParser
    {
        public AdvancedHtmlParser() : base() { }
    }
}
