/*
 * Turns a text expression into a tree of nodes without evaluating it. ExpressionParser.Parse reads
 * one character at a time and gathers a pending token in _Value. ProcessValue then flushes that
 * token into the current group as a number, operator or identifier. Quotes yield string nodes,
 * commas and semicolons yield delimiter nodes, and brackets open and close nested groups or
 * function calls. The parser's fields hold the state of one parse in progress, and Parse resets
 * them at the start of each call. The node classes form the tree: groups and functions hold
 * ordered children, and the other nodes are leaves that link back to their parent group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TORTALIX.General
{
    public class ExpressionParser
    {
        /// <summary>
        /// Matched without regard to case in ProcessValue. Word operators such as "and" are
        /// recognised only once a whole token is flushed, because letters never split a token.
        /// </summary>
        List<String> _Operators = new List<string> { "+", "-", "*", "/", "=", "<", ">", "!=", "<>", "<=", ">=", "and", "or", "in" };
        /// <summary>
        /// When true, every token that is not a number or an operator must appear in Identifiers,
        /// or Parse throws.
        /// </summary>
        Boolean _DefinedIdentifiersOnly;
        List<String> _Identifiers = new List<string>();
        /// <summary>
        /// On by default, so a name written before "(" must be listed in Functions, which starts
        /// with "not".
        /// </summary>
        Boolean _DefinedFunctionsOnly = true;
        List<String> _Functions = new List<string> { "not" };
        /// <summary>
        /// Stored in a field so that Parse's loop and its escape handling both advance the same
        /// enumerator.
        /// </summary>
        CharEnumerator _CEnnum;
        ParseState _State;
        /// <summary>
        /// Count of characters consumed, used only as the position in error messages.
        /// </summary>
        Int32 _CharCnt;
        /// <summary>
        /// Text of the pending token; it is empty whenever _State is None.
        /// </summary>
        String _Value;

        public ExpressionParser()
        {
        }

        public List<String> Operators
        {
            get { return _Operators; }
        }

        public Boolean DefinedIdentifiersOnly
        {
            get { return _DefinedIdentifiersOnly; }
            set { _DefinedIdentifiersOnly = value; }
        }

        public List<String> Identifiers
        {
            get { return _Identifiers; }
        }

        public Boolean DefinedFunctionsOnly
        {
            get { return _DefinedFunctionsOnly; }
            set { _DefinedFunctionsOnly = value; }
        }

        public List<String> Functions
        {
            get { return _Functions; }
        }

        /// <summary>
        /// Walks the characters once and keeps Node as the group that receives new children. A "("
        /// descends into a new group, or into a function node when a token is pending, and a ")"
        /// climbs back to the parent. Outside a string, spaces, brackets, commas and semicolons end
        /// the pending token, and operator characters split away from letters and digits. So "a-5"
        /// gives identifier a, operator -, value 5. Throws an Exception on unbalanced brackets or
        /// an unterminated string.
        /// </summary>
        public ExpressionTree Parse(CharEnumerator CEnnum)
        {
            _CEnnum = CEnnum;
            ExpressionTree Tree = new ExpressionTree();
            ExpressionNodeGroup Node = Tree.RootNode;
            _Value = String.Empty;
            _CharCnt = 0;
            _State = ParseState.None;

            while (_CEnnum.MoveNext())
            {
                // Each structural branch tests for GotStringValue. Inside quotes, brackets,
                // separators, spaces and operator characters therefore fall through to the final
                // branch and become string text.
                if (_CEnnum.Current == '(' && _State != ParseState.GotStringValue)
                {
                    // A token directly before "(", as in "not(", is a function name; a space in
                    // between would have flushed it first.
                    if (_State == ParseState.GotValue)
                    {
                        Node = ProcessFunction(Node);
                    }
                    else
                    {
                        Node = Node.AddGroup();
                    }
                }
                else if (_CEnnum.Current == ')' && _State != ParseState.GotStringValue)
                {
                    // Throwing here stops Node from becoming null at the root.
                    if (Node.Parent == null)
                    {
                        Error("Too many close brackets");
                    }
                    if (_State == ParseState.GotValue)
                    {
                        ProcessValue(Node);
                    }
                    Node = Node.Parent;
                }
                else if ((_CEnnum.Current == ',' || _CEnnum.Current == ';') && _State != ParseState.GotStringValue)
                {
                    if (_State == ParseState.GotValue)
                    {
                        ProcessValue(Node);
                    }
                    // The delimiter is kept as its own node, so a function's arguments sit between
                    // delimiter nodes among its children.
                    Node.AddDelimter(_CEnnum.Current.ToString());
                }
                else if (_CEnnum.Current == ' ' && _State != ParseState.GotStringValue)
                {
                    if (_State == ParseState.GotValue)
                    {
                        ProcessValue(Node);
                    }
                }
                else if (IsStandardOpChar(_CEnnum.Current) && _State != ParseState.GotStringValue)
                {
                    // Operator characters stick together, so "<=" or "!=" builds up as one token,
                    // but a pending word or number is flushed first.
                    if (_State == ParseState.GotValue && Char.IsLetterOrDigit(_Value[_Value.Length - 1]) == true)
                    {
                        ProcessValue(Node);
                    }
                    _State = ParseState.GotValue;
                    _Value = _Value + _CEnnum.Current;
                }
                else if (_CEnnum.Current == '\\' && _State == ParseState.GotStringValue)
                {
                    // The character after a backslash is taken literally, so \" puts a quote into
                    // the string. The extra count keeps error positions in step with the input.
                    if (_CEnnum.MoveNext() == false)
                    {
                        Error("Found special char \\ without following instruction");
                    }
                    _CharCnt++;
                    _Value = _Value + _CEnnum.Current;
                }
                else if (_CEnnum.Current == '"')
                {
                    // A closing quote always emits a node, so "" gives a string node with empty
                    // text.
                    if (_State == ParseState.GotStringValue)
                    {
                        Node.AddString(_Value);
                        _Value = String.Empty;
                        _State = ParseState.None;
                    }
                    else
                    {
                        // An opening quote directly after a token, as in a"b", ends that token
                        // first.
                        if (_State == ParseState.GotValue)
                        {
                            ProcessValue(Node);
                        }
                        _State = ParseState.GotStringValue;
                    }
                }
                else
                {
                    // After a pending operator, any non-operator character ends it, so "=a" splits into
                    // "=" and "a" while "==" or "=<" stay joined; a lone sign before a number in
                    // operand position stays joined so "-5" remains a value.
                    Boolean SignedNumber = (_Value == "-" || _Value == "+") && (Char.IsDigit(_CEnnum.Current) || _CEnnum.Current == '.')
                        && (Node.LastNode == null || Node.LastNode is ExpressionNodeOperator || Node.LastNode is ExpressionNodeDelimiter);
                    // Worked case "1 - -5": the space flushes the first "-" as an operator. The
                    // second "-" is still pending when "5" arrives and LastNode is that operator,
                    // so SignedNumber holds and the token grows to "-5", which is stored as a
                    // value.
                    if (_State == ParseState.GotValue && _Value.Length > 0 && IsStandardOpChar(_Value[_Value.Length - 1]) && SignedNumber == false)
                    {
                        ProcessValue(Node);
                    }
                    // Only None moves to GotValue here; inside a string the state stays
                    // GotStringValue.
                    if (_State == ParseState.None)
                    {
                        _State = ParseState.GotValue;
                    }
                    _Value = _Value + _CEnnum.Current;
                }

                // Counted after each character, so during the loop the count is the zero-based
                // index of the current character.
                _CharCnt++;
            }// While

            // A string left open throws here; otherwise the last pending token is flushed before
            // the bracket check.
            if (_State == ParseState.GotStringValue)
            {
                Error("Unterminated string");
            }
            if (_State == ParseState.GotValue)
            {
                ProcessValue(Node);
            }
            // Depth counts ancestors and the root has Depth 0, so any other node here means a "("
            // was never closed.
            if (Node.Depth > 0)
            {
                Error("Not enough closing brackets");
            }

            return Tree;
        }

        public ExpressionTree Parse(String Expression)
        {
            // Uses the string's own enumerator; a null Expression throws before parsing starts.
            return Parse(Expression.GetEnumerator());
        }

        private Boolean IsStandardOpChar(Char Char)
        {
            // "!" counts as an operator character so that "!=" can be built, although "!" alone is
            // not in Operators.
            return ("+-*/=<>!".Contains(Char.ToString()));
        }

        /// <summary>
        /// Linear search of Identifiers that ignores case; IsDefinedFunction and IsOperator below
        /// do the same over their own lists.
        /// </summary>
        private Boolean IsDefinedidentifier(String Text)
        {
            Text = Text.ToLower();
            foreach (String Ide in Identifiers)
            {
                if (Ide.ToLower() == Text)
                {
                    return true;
                }
            }
            return false;
        }

        private Boolean IsDefinedFunction(String Text)
        {
            Text = Text.ToLower();
            foreach (String Fun in Functions)
            {
                if (Fun.ToLower() == Text)
                {
                    return true;
                }
            }
            return false;
        }

        private Boolean IsOperator(String Text)
        {
            Text = Text.ToLower();
            foreach (String Op in Operators)
            {
                if (Op.ToLower() == Text)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Classifies the trimmed token in a fixed order: number, then function name, then
        /// operator, then identifier. A function name here is an error, since a function must be
        /// followed at once by "(". A token counts as a number when it starts with a digit, or with
        /// a sign or dot followed by a digit, so "5", "-5" and ".5" qualify while a lone "-" does
        /// not. Each path clears _Value and returns the state to None.
        /// </summary>
        private void ProcessValue(ExpressionNodeGroup Parent)
        {
            String Text = _Value.Trim();
            if (Text.Length == 0)
            {   // White space
                _Value = String.Empty;
                _State = ParseState.None;
                return;
            }

            // Number text is stored as written and is not converted; only the first one or two
            // characters are checked.
            if (Char.IsNumber(Text[0]) || ((Text[0] == '-' || Text[0] == '+' || Text[0] == '.') && Text.Length > 1 && Char.IsNumber(Text[1])))
            {
                Parent.AddValue(Text);
                _Value = String.Empty;
                _State = ParseState.None;
                return;
            }

            if (IsDefinedFunction(Text)) { Error($@"Function ""{Text}"" must be immediately followed by an opening bracket"); }
            if (IsOperator(Text))
            {
                // Two operators in a row throw, so "1 * * 2" is rejected, while a signed value
                // such as "-5" after an operator passes as a value.
                if (Parent.LastNode != null && Parent.LastNode is ExpressionNodeOperator) { Error("An operator cannot follow an operator"); }
                Parent.AddOperator(Text);
                _Value = String.Empty;
                _State = ParseState.None;
                return;
            }
            if (DefinedIdentifiersOnly == true && IsDefinedidentifier(Text) == false)
            {
                Error(@"""" + Text + @""" is not an identifier");
            }
            Parent.Addidentifier(Text);
            _Value = String.Empty;
            _State = ParseState.None;
        }

        /// <summary>
        /// Adds a function node named by the pending token and returns it. Parse then sends the
        /// following children into that call until the matching ")". The name keeps its original
        /// case.
        /// </summary>
        private ExpressionNodeGroup ProcessFunction(ExpressionNodeGroup Parent)
        {
            if (DefinedFunctionsOnly == true && IsDefinedFunction(_Value) == false) { Error(@"""" + _Value + @""" is not a function"); }
            ExpressionNodeFunction Fun = Parent.AddFunction(_Value);
            _Value = String.Empty;
            _State = ParseState.None;
            return Fun;
        }

        private void Error(String Message)
        {
            // The message is prefixed with the current _CharCnt, so the position reflects how far
            // reading got.
            throw new Exception("Pos " + _CharCnt.ToString() + ": " + Message);
        }

        /// <summary>
        /// None: nothing pending; GotValue: collecting a token; GotStringValue: inside quotes.
        /// </summary>
        enum ParseState { None, GotValue, GotStringValue }
    }

    /// <summary>
    /// Owns the root group, which has no parent and Depth 0; Parse fills it and returns the tree.
    /// </summary>
    public class ExpressionTree
    {
        ExpressionNodeGroup _RootNode = new ExpressionNodeGroup(null);

        public ExpressionTree()
        {
        }

        public ExpressionNodeGroup RootNode
        {
            get { return _RootNode; }
        }

        /// <summary>
        /// Writes one line per node in pre-order, below StartNode. The indent comes from each
        /// node's absolute Depth, so a subtree printed from a non-root StartNode keeps its indent
        /// relative to the root.
        /// </summary>
        public String ToTextTree(ExpressionNodeGroup StartNode)
        {
            StringBuilder SB = new StringBuilder();
            foreach (ExpressionNode Node in StartNode.GetAllNodes())
            {
                SB.AppendLine(StrTools.Repeat("  ", Node.Depth - 1) + Node.ToString());
            }
            return SB.ToString();
        }

        public String ToTextTree()
        {
            return ToTextTree(RootNode);
        }
    }

    /// <summary>
    /// Base of every node. The parent is fixed at construction, and each navigation property is
    /// recomputed on every call by walking the parent chain or scanning the parent's list.
    /// </summary>
    public abstract class ExpressionNode
    {
        ExpressionNodeGroup _Parent;

        public ExpressionNode(ExpressionNodeGroup Parent)
        {
            _Parent = Parent;
        }

        public ExpressionNodeGroup Parent
        {
            get { return _Parent; }
        }

        /// <summary>
        /// Number of ancestors; e.g. a child of the root has Depth 1, and an argument of a
        /// top-level function has Depth 2.
        /// </summary>
        public Int32 Depth
        {
            get
            {
                Int32 Cnt = 0;
                ExpressionNode Test = Parent;
                while (Test != null)
                {
                    Cnt++;
                    Test = Test.Parent;
                }
                return Cnt;
            }
        }

        /// <summary>
        /// Found by IndexOf over the parent's list, matching by reference, so the cost grows with
        /// the sibling count; the root returns 0.
        /// </summary>
        public Int32 Index
        {
            get
            {
                if (Parent == null)
                {
                    return 0;
                }
                return Parent.Nodes.IndexOf(this);
            }
        }

        /// <summary>
        /// Null for the root and for the last child.
        /// </summary>
        public ExpressionNode NextSibling
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                Int32 Ndx = Index;
                if (Ndx >= Parent.Nodes.Count - 1)
                {
                    return null;
                }
                return Parent.Nodes[Ndx + 1];
            }
        }

        public ExpressionNode PreviousSibling
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                Int32 Ndx = Index;
                if (Ndx == 0)
                {
                    return null;
                }
                return Parent.Nodes[Ndx - 1];
            }
        }
    }

    /// <summary>
    /// Holds ordered children. Functions derive from it, so their arguments are children in the
    /// same way.
    /// </summary>
    public class ExpressionNodeGroup : ExpressionNode
    {
        List<ExpressionNode> _Nodes = new List<ExpressionNode>();
        Object _Result;

        public ExpressionNodeGroup(ExpressionNodeGroup Parent) : base(Parent)
        {
        }

        public List<ExpressionNode> Nodes
        {
            get { return _Nodes; }
        }

        /// <summary>
        /// Yields descendants lazily in depth-first pre-order, with each group before its own
        /// children; the group it is called on is not yielded.
        /// </summary>
        public IEnumerable<ExpressionNode> GetAllNodes()
        {
            foreach (ExpressionNode Node in Nodes)
            {
                yield return Node;
                if (Node is ExpressionNodeGroup)
                {
                    foreach (ExpressionNode ChNode in (Node as ExpressionNodeGroup).GetAllNodes())
                    {
                        yield return ChNode;
                    }
                }

            }
        }

        public ExpressionNode FirstNode
        {
            get
            {
                if (Nodes.Count == 0)
                {
                    return null;
                }
                return Nodes[0];
            }
        }

        public ExpressionNode LastNode
        {
            get
            {
                if (Nodes.Count == 0)
                {
                    return null;
                }
                return Nodes[Nodes.Count - 1];
            }
        }

        /// <summary>
        /// Each Add method appends a node and returns it with its concrete type. They are internal,
        /// so only this assembly builds trees.
        /// </summary>
        internal ExpressionNodeGroup AddGroup()
        {
            Nodes.Add(new ExpressionNodeGroup(this));
            return Nodes[Nodes.Count - 1] as ExpressionNodeGroup;
        }

        internal ExpressionNodeFunction AddFunction(String Name)
        {
            Nodes.Add(new ExpressionNodeFunction(this, Name));
            return Nodes[Nodes.Count - 1] as ExpressionNodeFunction;
        }

        internal ExpressionNodeDelimiter AddDelimter(String Value)
        {
            Nodes.Add(new ExpressionNodeDelimiter(this, Value));
            return Nodes[Nodes.Count - 1] as ExpressionNodeDelimiter;
        }

        internal ExpressionNodeIdentifier Addidentifier(String Name)
        {
            Nodes.Add(new ExpressionNodeIdentifier(this, Name));
            return Nodes[Nodes.Count - 1] as ExpressionNodeIdentifier;
        }

        internal ExpressionNodeOperator AddOperator(String Name)
        {
            Nodes.Add(new ExpressionNodeOperator(this, Name));
            return Nodes[Nodes.Count - 1] as ExpressionNodeOperator;
        }

        internal ExpressionNodeValue AddValue(String Value)
        {
            Nodes.Add(new ExpressionNodeValue(this, Value));
            return Nodes[Nodes.Count - 1] as ExpressionNodeValue;
        }

        internal ExpressionNodeString AddString(String Value)
        {
            Nodes.Add(new ExpressionNodeString(this, Value));
            return Nodes[Nodes.Count - 1] as ExpressionNodeString;
        }

        /// <summary>
        /// Parse never sets this, so it stays null until a caller assigns it.
        /// </summary>
        public Object Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        public override string ToString()
        {
            return "Group";
        }
    }

    /// <summary>
    /// A group named by the token before "("; its children are the arguments with delimiter nodes
    /// between them.
    /// </summary>
    public class ExpressionNodeFunction : ExpressionNodeGroup
    {
        String _Name;

        public ExpressionNodeFunction(ExpressionNodeGroup Parent, String Name) : base(Parent)
        {
            _Name = Name;
        }

        public string Name
        {
            get { return _Name; }
        }

        public override string ToString()
        {
            return "Function: " + Name;
        }
    }

    public class ExpressionNodeDelimiter : ExpressionNode
    {
        String _Value;

        public ExpressionNodeDelimiter(ExpressionNodeGroup Parent, String Value) : base(Parent)
        {
            _Value = Value;
        }

        public string Value
        {
            get { return _Value; }
        }

        public override string ToString()
        {
            return "Delimter: " + Value;
        }
    }

    public class ExpressionNodeIdentifier : ExpressionNode
    {
        String _Name;

        public ExpressionNodeIdentifier(ExpressionNodeGroup Parent, String Name) : base(Parent)
        {
            _Name = Name;
        }

        public string Name
        {
            get { return _Name; }
        }

        public override string ToString()
        {
            return "identifier: " + Name;
        }
    }

    public class ExpressionNodeOperator : ExpressionNode
    {
        String _Name;

        public ExpressionNodeOperator(ExpressionNodeGroup Parent, String Name) : base(Parent)
        {
            _Name = Name;
        }

        public string Name
        {
            get { return _Name; }
        }

        public override string ToString()
        {
            return "Operator: " + Name;
        }
    }

    /// <summary>
    /// Holds number text exactly as written, e.g. "-5" or ".5".
    /// </summary>
    public class ExpressionNodeValue : ExpressionNode
    {
        String _Value;

        public ExpressionNodeValue(ExpressionNodeGroup Parent, String Value) : base(Parent)
        {
            _Value = Value;
        }

        public string Value
        {
            get { return _Value; }
        }

        public virtual String FormattedValue
        {
            get
            {
                return Value;
            }
        }

        public override string ToString()
        {
            return "Value: " + Value;
        }
    }

    /// <summary>
    /// Holds the text between quotes with escapes already resolved. FormattedValue puts the quotes
    /// back but not the backslashes.
    /// </summary>
    public class ExpressionNodeString : ExpressionNodeValue
    {
        public ExpressionNodeString(ExpressionNodeGroup Parent, String Value) : base(Parent, Value)
        {
        }

        public override string FormattedValue
        {
            get
            {
                return "\"" + base.FormattedValue + "\"";
            }
        }

        public override string ToString()
        {
            return "String: " + Value;
        }
    }
}
