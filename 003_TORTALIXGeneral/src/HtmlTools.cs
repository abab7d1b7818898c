using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace TORTALIX.General
{
    /// <summary>
    /// For manipulating HTML
    /// </summary>
    public static class HtmlTools
    {
        /// <summary>
        /// The HTML for the start of an HTML document
        /// </summary>
        /// <returns>The HTML start</returns>
        public static string HtmlStart()
        {
            return "<!DOCTYPE html>\r\n<html lang=\"en\">";
        }

        /// <summary>
        /// The HTML for the end of an HTML document
        /// </summary>
        /// <returns>The HTML end</returns>
        public static string HtmlEnd()
        {
            return "</html>";
        }

        /// <summary>
        /// The HTML for the start of a body
        /// </summary>
        /// <returns>The HTML</returns>
        public static string BodyStart()
        {
            return "<body>";
        }

        /// <summary>
        /// The HTML for the end of a body
        /// </summary>
        /// <returns>The HTML</returns>
        public static string BodyEnd()
        {
            return "</body>";
        }

        /// <summary>
        /// The HTML for the start of a paragraph
        /// </summary>
        /// <param name="Id">
        /// If not null then a bookmark will be created using the given ID value
        /// </param>
        /// <returns>The HTML</returns>
        public static string ParagraphStart(string Id = null)
        {
            if (Id == null) {
                return "<p>";
            }
            else {
                // The ID is inserted without escaping, so a quote in it ends the attribute early.
                return "<p id=\"" + Id + "\">";
            }
        }

        /// <summary>
        /// The HTML for the end of a paragraph
        /// </summary>
        /// <returns>The HTML</returns>
        public static string ParagraphEnd()
        {
            return "</p>";
        }

        /// <summary>
        /// The HTML for the start of bold text
        /// </summary>
        /// <returns>The HTML</returns>
        public static string BoldStart()
        {
            return "<b>";
        }

        /// <summary>
        /// The HTML for the end of bold text
        /// </summary>
        /// <returns>The HTML</returns>
        public static string BoldEnd()
        {
            return "</b>";
        }

        /// <summary>
        /// The HTML for the start of strikeout text
        /// </summary>
        /// <returns>The HTML</returns>
        public static string StrikeOutStart()
        {
            return "<strike>";
        }

        /// <summary>
        /// The HTML for the end of strikeout text
        /// </summary>
        /// <returns>The HTML</returns>
        public static string StrikeOutEnd()
        {
            return "</strike>";
        }

        /// <summary>
        /// Format a piece of content in a div
        /// </summary>
        /// <param name="Id">
        /// The ID of the div object (can be null)
        /// </param>
        /// <param name="Content">
        /// The content that is to be placed inside the div
        /// </param>
        /// <param name="Style">
        /// The CSS styles of the div object (can be null)
        /// </param>
        /// <param name="Class">
        /// A CSS class style name
        /// </param>
        /// <param name="ToolTip">
        /// Tooltip to show over the div object
        /// </param>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string Div(string Id = null, string Content = "",
            string Style = null, string Class = null, string ToolTip = null)
        {
            // Content is placed between the tags as it is; text that must show literally has to be
            // encoded by the caller.
            return DivStart(Id, Style, Class, ToolTip) + Content + DivEnd();
        }

        /// <summary>
        /// Format a piece of content in a div start
        /// </summary>
        /// <param name="Id">
        /// The ID of the div object (can be null)
        /// </param>
        /// <param name="Style">
        /// The CSS styles of the div object (can be null)
        /// </param>
        /// <param name="Class">
        /// A CSS class style name
        /// </param>
        /// <param name="ToolTip">
        /// Tooltip to show over the div object
        /// </param>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string DivStart(string Id = null,
            string Style = null, string Class = null, string ToolTip = null)
        {
            string IdValue = "";
            if (Id != null) {
                IdValue = " id=\"" + Id + "\"";
            }

            string StyleValue = "";
            if (Style != null) {
                StyleValue = " style=\"" + Style + "\"";
            }

            string ClassValue = "";
            if (Class != null) {
                // The attribute is written as "Class"; HTML attribute names are case-insensitive,
                // so browsers read it as class.
                ClassValue = " Class=\"" + Class + "\"";
            }

            string ToolTipValue = "";
            if (ToolTip != null) {
                ToolTipValue = " title=\"" + ToolTip + "\"";
            }

            // Attribute order is id, class, title, style; a null argument leaves its attribute out
            // entirely rather than writing it empty.
            return "<div" + IdValue + ClassValue + ToolTipValue + StyleValue + ">";
        }

        /// <summary>
        /// Format the end of a div
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string DivEnd()
        {
            return "</div>";
        }

        /// <summary>
        /// Represent an image with HTML
        /// </summary>
        /// <param name="Source">
        /// The location of the image source file
        /// </param>
        /// <param name="Width">
        /// The width of the image
        /// </param>
        /// <param name="Height">
        /// The height of the image
        /// </param>
        /// <param name="AltText">
        /// The alt-text of the image (can be null)
        /// </param>
        /// <param name="Style">
        /// The CSS styles of the image (can be null)
        /// </param>
        /// <param name="Id">
        /// The ID of the image object - for bookmarking (can be null)
        /// </param>
        /// <param name="ToolTip">
        /// Tooltip to show over the image
        /// </param>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string Image(string Source, string Width, string Height,
            string AltText = null, string Style = null, string Id = null, string ToolTip = null)
        {
            string IdValue = "";
            if (Id != null) {
                IdValue = " id=\"" + Id + "\"";
            }

            string AltTextValue = "";
            if (AltText != null) {
                AltTextValue = " alt=\"" + AltText + "\"";
            }

            string ToolTipValue = "";
            if (ToolTip != null) {
                ToolTipValue = " title=\"" + ToolTip + "\"";
            }

            string StyleValue = "";
            if (Style != null) {
                StyleValue = " style=\"" + Style + "\"";
            }

            // Width and height are always written, even when empty, unlike the optional
            // attributes, which are left out when null.
            return "<img" + IdValue + StyleValue + " src=\"" + Source +
                "\"" + AltTextValue + ToolTipValue + " width=\"" + Width +
                "\" height=\"" + Height + "\">";
        }

        /// <summary>
        /// Represent the start of a list (bulleted or numbered) with HTML
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string ListStart()
        {
            // Always an unordered list, so numbered lists show as bullets in spite of the summary.
            return "<ul>";
        }

        /// <summary>
        /// Represent the end of a list (bulleted or numbered) with HTML
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string ListEnd()
        {
            return "</ul>";
        }

        /// <summary>
        /// Represent the start of a list item with HTML
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string ListItemStart()
        {
            return "<li>";
        }

        /// <summary>
        /// Represent the end of a list item with HTML
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string ListItemEnd()
        {
            return "</li>";
        }

        /// <summary>
        /// Represent a list with HTML
        /// </summary>
        /// <param name="Items">
        /// The contents of the list items
        /// </param>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string List(params string[] Items)
        {
            StringBuilder Html = new StringBuilder();
            Html.Append(ListStart());
            // Each item goes out as raw HTML; with no items the result is just "<ul></ul>".
            foreach (string Item in Items) {
                Html.Append(ListItemStart());
                Html.Append(Item);
                Html.Append(ListItemEnd());
            }
            Html.Append(ListEnd());
            return Html.ToString();
        }

        /// <summary>
        /// Convert a non-ASCII char to an HTML code representation e.g. ñ becomes &#x00d1;
        /// </summary>
        /// <param name="C">
        /// The non-ASCII char to convert
        /// </param>
        /// <returns>
        /// The HTML code representation
        /// </returns>
        public static string CharToHtmlCharHexCode(char C)
        {
            // The hex has no padding and is uppercase, so 'ñ' (241) gives "&#xF1;", not four
            // digits; the reverse parser accepts either.
            return "&#x" + ((int)C).ToString("X") + ";";
        }

        /// <summary>
        /// Reverse of 'CharToHtmlCode'
        /// </summary>
        /// <param name="HtmlCharCodeHex">
        /// The hex html char representation
        /// </param>
        /// <returns>The char value</returns>
        public static char HtmlCharHexCodeToChar(string HtmlCharCodeHex)
        {
            // Strips the 3-char "&#x" prefix and the trailing ";", e.g. "&#xF1;" gives "F1", which
            // is 241; a shorter string throws.
            return (char)int.Parse(HtmlCharCodeHex.Substring(3, HtmlCharCodeHex.Length - 4), NumberStyles.HexNumber);
        }

        /// <summary>
        /// Convert non-ASCII chars to their HTML code representation
        /// </summary>
        /// <param name="Value">The text to convert</param>
        /// <returns>The converted text</returns>
        public static string NonAsciiToHtmlCharHexCodes(string Value)
        {
            StringBuilder Res = new StringBuilder();
            foreach (char c in Value) {
                // 127 is the top of the ASCII range; every char above it is written as a hex
                // entity, including each half of a surrogate pair.
                if (c <= 127) { // Ascii
                    Res.Append(c);
                }
                else {
                    Res.Append(CharToHtmlCharHexCode(c));
                }
            }
            return Res.ToString();
        }

        /// <summary>
        /// Convert HTML char codes in the format &#xHHHH; to their unicode
        /// </summary>
        /// <param name="Html">The HTML text to convert</param>
        /// <returns>The converted text</returns>
        public static string HtmlCharHexCodesToString(string Html)
        {
            StringBuilder Res = new StringBuilder();
            int LastPos = 0;
            foreach (Match Mat in Regex.Matches(Html, @"&#x[0-9a-fA-F]+;")) {
                // Copies the literal text between the previous match and this one before the
                // decoded char is appended.
                if (Mat.Index > LastPos) {
                    Res.Append(Html.Substring(LastPos, Mat.Index - LastPos));
                    // LastPos moves to the match start here so that adding the match length below
                    // lands just past the entity.
                    LastPos = Mat.Index;
                }
                Res.Append(HtmlCharHexCodeToChar(Mat.Value));
                LastPos += Mat.Length;
            }
            // Appends any text after the last entity; with no matches this copies the whole input.
            if (Html.Length > LastPos) {
                Res.Append(Html.Substring(LastPos, Html.Length - LastPos));
            }
            return Res.ToString();
        }

        /// <summary>
        /// Provide a display value for attributes
        /// </summary>
        /// <param name="Attributes">
        /// The attributes to format
        /// </param>
        /// <returns>
        /// The HTML
        /// </returns>
        private static string FormatAttributes(Dictionary<string, string> Attributes)
        {
            // A null dictionary gives an empty string, so TableStart writes "<table >" with a
            // trailing space.
            if (Attributes == null) {
                return string.Empty;
            }

            StringBuilder SB = new StringBuilder();
            foreach (KeyValuePair<string, string> KVP in Attributes) {
                SB.Append(KVP.Key);
                SB.Append("=");
                SB.Append("\"");
                SB.Append(KVP.Value);
                SB.Append("\"");
                SB.Append(" ");
            }

            if (SB.Length > 0) {
                // Drops the single trailing space left after the last attribute pair.
                SB.Length -= 1;
            }

            return SB.ToString();
        }

        /// <summary>
        /// Represent the start of an HTML table
        /// </summary>
        /// <param name="Attributes">
        /// Attributes (style, width etc) for the table
        /// </param>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string TableStart(Dictionary<string, string> Attributes = null)
        {
            // The space before the attributes is always written, even when there are none.
            return "<table " + FormatAttributes(Attributes) + ">";
        }

        /// <summary>
        /// Represent the end of an HTML table
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string TableEnd()
        {
            return "</table>";
        }

        /// <summary>
        /// Represent the start of an HTML table row
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string TableRowStart()
        {
            return "<tr>";
        }

        /// <summary>
        /// Represent the end of an HTML table row
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string TableRowEnd()
        {
            return "</tr>";
        }

        /// <summary>
        /// Represent the start of a table data cell
        /// </summary>
        /// <param name="Attributes">
        /// Attributes (style, width etc) for the table data cell
        /// </param>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string TableDataStart(Dictionary<string, string> Attributes = null)
        {
            return "<td " + FormatAttributes(Attributes) + ">";
        }

        public static string TableDataStart(int WidthPercentage)
        {
            // For example, 25 gives width="25%".
            return TableDataStart(new Dictionary<string, string>() { { "width", WidthPercentage + "%" } });
        }

        /// <summary>
        /// Represent the end of a table data cell
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string TableDataEnd()
        {
            return "</td>";
        }

        /// <param name="Text">
        /// The text to convert to HTML
        /// </param>
        /// <returns>
        /// The HTML representation of the given text
        /// </returns>
        public static string TextToHtml(string Text)
        {
            if (Text == null) {
                return null;
            }
            // Only Environment.NewLine ("\r\n" on Windows) is replaced; a lone "\n" stays as it
            // is.
            return Text.Replace(Environment.NewLine, "<br>");
        }

        /// <summary>
        /// Represent a line break with HTML
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string LineBreak()
        {
            return "<br>";
        }

        /// <summary>
        /// Represent text bolded with HTML
        /// </summary>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string BoldText(string Text)
        {
            return "<b>" + Text + "</b>";
        }

        /// <summary>
        /// Represent a link with HTML
        /// </summary>
        /// <param name="Url">
        /// ULR target
        /// </param>
        /// <param name="DisplayText">
        /// The text to display in the link
        /// </param>
        /// <param name="Style">
        /// The style of the text (in CSS format) (can be null)
        /// </param>
        /// <returns>
        /// The HTML
        /// </returns>
        public static string Link(string Url, string DisplayText = null, string Style = null, string Id = null, bool NewTab = false)
        {
            string IdValue = "";
            if (Id != null) {
                IdValue = " id=\"" + Id + "\"";
            }

            if (DisplayText == null) {
                DisplayText = Url;
            }

            string UrlValue = "";
            if (Url != null) {
                if (Url.ToLower().StartsWith("www")) {
                    Url = "http://" + Url;
                }
                UrlValue = " href=\"" + Url + "\"";
            }

            string StyleValue = "";
            if (Style != null) {
                StyleValue = " style=\"" + Style + "\"";
            }

            string TargetValue = ""; ;
            if (NewTab) {
                TargetValue = " target=\"_blank\"";
            }

            // The leading space after "<a" is always written, and a null Url leaves the anchor
            // with no href.
            return "<a " + IdValue + StyleValue + UrlValue + TargetValue +
                ">" + DisplayText + "</a>";
        }

        /// <summary>
        /// Represent a link to a bookmark
        /// </summary>
        /// <param name="Id">
        /// The bookmark's ID
        /// </param>
        /// <param name="DisplayText">
        /// The text to display in the link
        /// </param>
        /// <returns>
        /// The link text
        /// </returns>
        public static string Bookmark(string Id, string DisplayText)
        {
            return "<a href=\"#" + Id + "\">" + DisplayText + "</a>";
        }

        /// <summary>
        /// Convert an HTM color e.g. FF0000 to a colour object
        /// </summary>
        /// <param name="ColorValue">The HTML color value or Integer</param>
        /// <returns>The equivalent colour object</returns>
        public static Color HTMLColorToColor(object ColorValue)
        {
            // Null and database null both map to Color.Empty, so values read from a DataRow can be
            // passed straight in.
            if (ColorValue == null || ColorValue == DBNull.Value) {
                return Color.Empty;
            }

            if (TypeTools.IsNumericType(ColorValue)) {
                int IntVal = Convert.ToInt32(ColorValue);
                // A number is read in BGR order, low byte red: 0x0000FF gives red, 0xFF0000 gives
                // blue, and the top byte is ignored.
                return Color.FromArgb(IntVal & 0xFF, (IntVal & 0xFF00) >> 8, (IntVal & 0xFF0000) >> 16);
            }

            // A string is parsed by ColorTranslator, which also accepts named colours and expects
            // a "#" before hex digits.
            return ColorTranslator.FromHtml(Convert.ToString(ColorValue));
        }

        /// <summary>
        /// Convert a colour to an HTML colour e.g. FF0000 for red.
        /// </summary>
        /// <param name="ColorValue">The colour</param>
        /// <returns>The HTML colour</returns>
        public static string ColorToHTMLColor(Color ColorValue)
        {
            // The output has no "#", and alpha is dropped.
            return string.Format("{0:X2}{1:X2}{2:X2}", ColorValue.R, ColorValue.G, ColorValue.B);
        }

        /// <summary>
        /// Convert HTML to a plain text representation
        /// </summary>
        /// <param name="Html">
        /// The HTML code
        /// </param>
        /// <returns>
        /// A plan text representation of the HTML
        /// </returns>
        public static string ToPlainText(string Html)
        {
            // Make paragraphs look nicer
            HtmlDocument HtmlDoc = new HtmlDocument();
            // The document is only parsed to find the body; with no body the raw text is used and
            // the entity replacements below still run.
            HtmlDoc.LoadHtml(Html);

            string PlainText;
            HtmlNode HtmlBody = HtmlDoc.DocumentNode.SelectSingleNode("//body");
            if (HtmlBody == null) {
                PlainText = Html;
            }
            else {
                // Breaks and paragraph ends become newlines before InnerText is taken, because
                // InnerText would otherwise drop them with the tags.
                HtmlBody.InnerHtml = HtmlBody.InnerHtml.Replace("<br>", "\r\n");
                HtmlBody.InnerHtml = HtmlBody.InnerHtml.Replace("</p>", "\r\n");

                PlainText = HtmlBody.InnerText;
            }

            // The pattern is greedy, so with several comments on one line everything from the
            // first "<!--" to the last "-->" is removed.
            PlainText = Regex.Replace(PlainText, @"<!--.*-->", "");
            PlainText = Regex.Replace(PlainText, @"&nbsp;", " ");
            PlainText = Regex.Replace(PlainText, @"&amp;", "&");
            PlainText = Regex.Replace(PlainText, @"&quot;", "\"");
            PlainText = Regex.Replace(PlainText, @"&lt;", "<");
            PlainText = Regex.Replace(PlainText, @"&gt;", ">");
            // Numeric entities whose digits are all 1-9 are dropped, not decoded; one containing a
            // 0, such as &#160;, is kept as it is.
            PlainText = Regex.Replace(PlainText, @"&#[1-9]+;", "");
            PlainText = PlainText.Replace("<br>", "\r\n");

            // Consolidate multiple new-lines
            PlainText = Regex.Replace(PlainText, @"(( *)\r\n){2,}", "\r\n");

            return PlainText;
        }

        /// <summary>
        /// Appends an HTML code snippet to the end of a HTML body
        /// </summary>
        /// <param name="SourceHTML">
        /// The HTML to append to
        /// </param>
        /// <param name="NewHTML">
        /// The HTML to append
        /// </param>
        /// <returns>
        /// The combined HTML
        /// </returns>
        public static string AppendToBody(string SourceHTML, string NewHTML)
        {
            HtmlDocument HtmlDoc = new HtmlDocument();
            HtmlDoc.LoadHtml(SourceHTML);
            HtmlNode HtmlBody = HtmlDoc.DocumentNode.SelectSingleNode("//body");

            if (HtmlBody == null) {
                // With no body element the snippet is just concatenated after the source.
                return SourceHTML + NewHTML;
            }
            else {
                // Setting InnerHtml re-parses the combined markup, so the whole document is
                // written back out through HtmlAgilityPack.
                HtmlBody.InnerHtml += NewHTML;
                return HtmlDoc.DocumentNode.OuterHtml;
            }
        }

        /// <summary>
        /// Inserts an HTML code snippet to the start of a HTML body
        /// </summary>
        /// <param name="SourceHTML">
        /// The HTML to insert into
        /// </param>
        /// <param name="NewHTML">
        /// The HTML to insert
        /// </param>
        /// <returns>
        /// The combined HTML
        /// </returns>
        public static string InsertAtTopOfBody(string SourceHTML, string NewHTML)
        {
            HtmlDocument HtmlDoc = new HtmlDocument();
            HtmlDoc.LoadHtml(SourceHTML);
            HtmlNode HtmlBody = HtmlDoc.DocumentNode.SelectSingleNode("//body");

            if (HtmlBody == null) {
                // With no body element the snippet is just put in front of the source.
                return NewHTML + SourceHTML;
            }
            else {
                HtmlBody.InnerHtml = NewHTML + HtmlBody.InnerHtml;
                return HtmlDoc.DocumentNode.OuterHtml;
            }
        }

        /// <summary>
        /// Extract the href URL address of the first hypertext link within an HTML block
        /// </summary>
        /// <param name="HTML">
        /// The HTML block
        /// </param>
        /// <returns>
        /// The URL address of the href value
        /// </returns>
        public static string ExtractHrefAddress(string HTML)
        {
            HtmlDocument HtmlDoc = new HtmlDocument();
            HtmlDoc.LoadHtml(HTML);
            HtmlNode Link = HtmlDoc.DocumentNode.SelectSingleNode("//a[@href]");
            if (Link == null) {
                return null;
            }
            // Only anchors that carry an href are selected, so the attribute is present here.
            return Link.Attributes["href"].Value;
        }

        /// <summary>
        /// Extract all href URL addresses and their links src data as HTML nodes
        /// </summary>
        /// <param name="HTML">
        /// The HTML block
        /// </param>
        /// <returns>
        /// The HTML nodes
        /// </returns>
        public static IEnumerable<HtmlNode> ExtractLinks(string HTML)
        {
            HtmlDocument HtmlDoc = new HtmlDocument();
            HtmlDoc.LoadHtml(HTML);
            // SelectNodes returns null, not an empty collection, when nothing matches.
            HtmlNodeCollection Links = HtmlDoc.DocumentNode.SelectNodes("//a[@href]");

            if (Links == null) {
                yield break;
            }

            foreach (HtmlNode Link in Links) {
                yield return Link;
            }
        }

        /// <summary>
        /// Extract all href URL addresses that match a given text within an href link
        /// </summary>
        /// <param name="HTML">
        /// The HTML block
        /// </param>
        /// <param name="Text">
        /// Text of the links to match within the href URL address
        /// </param>
        /// <returns>
        /// The link
        /// </returns>
        public static string ExtractLinkUrlByText(string HTML, string Text)
        {
            // The match is on the whole inner text ignoring case, not on a substring; the first
            // matching link wins.
            Text = Text.ToLower();
            foreach (HtmlNode Link in ExtractLinks(HTML)) {
                if (Link.InnerText.ToLower() == Text) {
                    // The encoded ampersand is undone because attribute values keep the entity as
                    // written in the source.
                    return Link.Attributes["href"].Value.Replace("&amp;", "&");
                }
            }
            return null;
        }

        /// <summary>
        /// Extract all href URL addresses that match a given text within an href link
        /// </summary>
        /// <param name="HTML">
        /// The HTML block
        /// </param>
        /// <param name="Title">
        /// Value of the title attribute of the links to match within the href URL address
        /// </param>
        /// <returns>
        /// The link
        /// </returns>
        public static string ExtractLinkUrlByTitle(string HTML, string Title)
        {
            Title = Title.ToLower();
            foreach (HtmlNode Link in ExtractLinks(HTML)) {
                // The title is checked for presence first because indexing a missing attribute
                // returns null.
                if (Link.Attributes.Contains("title") &&
                    Link.Attributes["title"].Value.ToLower() == Title) {
                    return Link.Attributes["href"].Value.Replace("&amp;", "&");
                }
            }
            return null;
        }

        /// <summary>
        /// Copy an HTML document to the clipboard as an HTML the snippet
        /// </summary>
        /// <param name="htmlFragment"></param>
        public static void CopyHtmlToClipBoard(string htmlFragment)
        {
            // From CF_HTML:
            // version:1.0<CR><LF>
            // StartHTML:<digits><CR><LF>
            // EndHTML:<digits><CR><LF>
            // StartFragment:<digits><CR><LF>
            // EndFragment:<digits><CR><LF>
            // Note that these tags are part of the description and are not considered offsets
            // <DIGITS> is defined as variable number of decimal digits (max 10)
            // <DIGITS> can have leading zeroes
            // Used Version 0.9 in this function
            string htmlFormat = "Version:0.9\r\n" +
                                "StartHTML:{0:000000}\r\n" +
                                "EndHTML:{1:000000}\r\n" +
                                "StartFragment:{2:000000}\r\n" +
                                "EndFragment:{3:000000}\r\n";

            var htmlStart = "<html>\r\n" +
                            "<head>\r\n" +
                            "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n" +
                            "<title>HTML clipboard</title>\r\n" +
                            "</head>\r\n" +
                            "<body>\r\n" +
                            "<!--StartFragment-->";

            var htmlEnd =   "<!--EndFragment-->\r\n" +
                            "</body>\r\n" +
                            "</html>\r\n";

            // calculating the starts and ends
            string preparedString = string.Format(htmlFormat, 0, 0, 0, 0);
            Encoding enc = Encoding.UTF8;
            // The header length is measured with zero offsets; the fixed six-digit padding makes
            // it the same length once real offsets are filled in, as long as no offset passes
            // 999999.
            int startHTML = enc.GetByteCount(preparedString);
            // Offsets are UTF-8 byte counts, not char counts, to match the bytes put on the
            // clipboard below.
            int startFragment = startHTML + enc.GetByteCount(htmlStart);
            int endFragment = startFragment + enc.GetByteCount(htmlFragment);
            int endHTML = endFragment + enc.GetByteCount(htmlEnd);

            // the actual String to place on the clip board
            string htmlClip = string.Format(CultureInfo.InvariantCulture,
                                            htmlFormat,
                                            startHTML,
                                            endHTML,
                                            startFragment,
                                            endFragment) +
                            htmlStart + htmlFragment + htmlEnd;

            // Convert to a byte array because the clipboard won't accept a string, and UTF8 to retain special chars
            DataObject obj = new DataObject();
            // The HTML goes in as a UTF-8 stream so non-ASCII text keeps the byte offsets in the
            // header correct.
            obj.SetData(DataFormats.Html, new MemoryStream(enc.GetBytes(htmlClip)));
            // Passing true keeps the data on the clipboard after the process exits.
            Clipboard.SetDataObject(obj, true);
        }

        /// <summary>
        /// Convert HTML superscript tags to Unicode chars in the string
        /// </summary>
        /// <param name="Html">
        /// The HTML string to convert
        /// </param>
        /// <param name="ExceptionIfNoMapping">
        /// If true then an exception will be raised if there is not a mapping for a character
        /// </param>
        /// <returns>
        /// The converted result
        /// </returns>
        public static string ReplaceHtmlSuperscriptWithUnicode(string Html, bool ExceptionIfNoMapping = true)
        {
            // The non-greedy match stops each group at the nearest closing tag, so nested sup tags
            // are not handled.
            return Regex.Replace(Html, @"<sup>(.*?)</sup>",
                m => { return StrTools.SuperscriptCharsToUnicode(m.Groups[1].Value, ExceptionIfNoMapping); },
                RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Convert HTML subscript tags to Unicode chars in the string
        /// </summary>
        /// <param name="Html">
        /// The HTML string to convert
        /// </param>
        /// <param name="ExceptionIfNoMapping">
        /// If true then an exception will be raised if there is not a mapping for a character
        /// </param>
        /// <returns>
        /// The converted result
        /// </returns>
        public static string ReplaceHtmlSubscriptWithUnicode(string Html, bool ExceptionIfNoMapping = true)
        {
            return Regex.Replace(Html, @"<sub>(.*?)</sub>",
                m => { return StrTools.SubscriptCharsToUnicode(m.Groups[1].Value, ExceptionIfNoMapping); },
                RegexOptions.IgnoreCase);
        }
    }
}
