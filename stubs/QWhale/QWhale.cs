// Stand-in for QWhale Editor.NET: SyntaxEdit as a multi-line TextBox (no highlighting) with LoadFile and the
// Selection commands; the syntax parsers are plain classes holding their settings.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QWhale.Syntax;

namespace QWhale.Editor
{
    public class SyntaxEdit : TextBox
    {
        private readonly Gutter m_gutter = new Gutter();
        private readonly Outlining m_outlining = new Outlining();
        private readonly Selection m_selection;

        public SyntaxEdit(IContainer container)
        {
            container.Add(this);
            m_selection = new Selection(this);
            Multiline = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            AcceptsTab = true;
            AcceptsReturn = true;
            Font = new Font(FontFamily.GenericMonospace, 9f);
        }

        /// <summary>
        /// Gutter and Outlining only hold their settings here and change nothing on screen, whereas
        /// the real editor shows its gutter and folds outlined regions by them.
        /// </summary>
        public Gutter Gutter { get { return m_gutter; } }
        public Outlining Outlining { get { return m_outlining; } }
        public Selection Selection { get { return m_selection; } }
        public ILexer Lexer { get; set; }
        public bool SyntaxErrorsHints { get; set; }

        public bool LoadFile(string fileName)
        {
            try
            {
                Text = File.ReadAllText(fileName);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    public class Gutter
    {
        public bool Visible { get; set; }
    }

    public class Outlining
    {
        public bool AllowOutlining { get; set; }
    }

    public class Selection
    {
        private readonly SyntaxEdit m_edit;
        internal Selection(SyntaxEdit edit) { m_edit = edit; }
        public void SelectAll() { m_edit.SelectAll(); }
        public void Copy() { m_edit.Copy(); }
        public void Paste() { m_edit.Paste(); }
    }
}

namespace QWhale.Syntax
{
    [Flags]
    public enum SyntaxOptions { None = 0, Outline = 1, SmartIndent = 2, CodeCompletion = 4, SyntaxErrors = 8, QuickInfoTips = 16, FormatSpaces = 32, FormatCase = 64 }

    public interface ILexer
    {
    }

    public class Parser : Component, ILexer
    {
        public int DefaultState { get; set; }
        public SyntaxOptions Options { get; set; }
        public string XmlScheme { get; set; }
        public char[] CodeCompletionChars { get; set; }
    }
}

namespace QWhale.Syntax.Parsers
{
    public class MSSQLParser : Parser { }
    public class VbScriptParser : Parser { }
    public class JsParser : Parser { }
}
