// Stand-in for the NVelocity template engine (not served by any package registry): only the members this project calls, written for it.
// TemplateParser turns template text into the node tree of TemplateNodes.cs (a Velocity 1.x subset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NVelocity
{
    internal sealed class TemplateParser
    {
        private static readonly string[] IfTerminators = { "elseif", "else", "end" };
        private static readonly string[] EndTerminator = { "end" };
        /// <summary>
        /// Velocity provides #include, #parse and #stop, but they are not directives here.
        /// #parse("a.vm") stays plain text, and an empty #stop() is treated as a macro call,
        /// written out unchanged unless a macro of that name exists.
        /// </summary>
        private static readonly string[] Directives = { "if", "elseif", "else", "end", "set", "foreach", "macro" };

        // Binary operators by precedence, loosest first, with their word forms.
        private static readonly string[][] Levels =
        {
            new[] { "||" }, new[] { "&&" }, new[] { "==", "!=" }, new[] { "<=", ">=", "<", ">" }, new[] { "+", "-" }, new[] { "*", "/", "%" },
        };
        private static readonly Dictionary<string, string> Words = new Dictionary<string, string>
        {
            { "||", "or" }, { "&&", "and" }, { "==", "eq" }, { "!=", "ne" }, { "<=", "le" }, { ">=", "ge" }, { "<", "lt" }, { ">", "gt" },
        };

        private readonly string text;
        private readonly string logTag;
        private readonly bool referencesOnly;
        private readonly Dictionary<string, List<KeyValuePair<int, List<Node>>>> macros = new Dictionary<string, List<KeyValuePair<int, List<Node>>>>();
        private int pos;

        private TemplateParser(string text, string logTag, bool referencesOnly)
        {
            this.text = text;
            this.logTag = logTag;
            this.referencesOnly = referencesOnly;
        }

        public static ParsedTemplate Parse(string text, string logTag)
        {
            var parser = new TemplateParser(text, logTag, false);
            string terminator;
            return new ParsedTemplate { Nodes = parser.ParseBlock(new string[0], null, 0, out terminator), Macros = parser.macros };
        }

        // Parses nodes up to one of the `terminators` directives (left consumed) or the end of the text.
        private List<Node> ParseBlock(string[] terminators, string owner, int ownerStart, out string terminator)
        {
            var nodes = new List<Node>();
            var plain = new StringBuilder();
            while (pos < text.Length)
            {
                char c = text[pos];
                if (c == '\\' && (At(pos + 1) == '$' || At(pos + 1) == '#'))
                {
                    plain.Append(text[pos + 1]);
                    pos += 2;
                    continue;
                }
                if (c == '#' && !referencesOnly && (At(pos + 1) == '#' || At(pos + 1) == '*'))
                {
                    bool toLineEnd = At(pos + 1) == '#';
                    int end = toLineEnd ? text.IndexOf('\n', pos) : text.IndexOf("*#", pos + 2, StringComparison.Ordinal);
                    if (end < 0 && !toLineEnd)
                    {
                        throw Error("Unterminated #* comment", pos);
                    }
                    pos = end < 0 ? text.Length : toLineEnd ? end : end + 2;
                    continue;
                }
                string word = c == '#' && !referencesOnly ? ReadName(pos + 1) : null;
                if (word != null && Array.IndexOf(terminators, word) >= 0 && (word != "elseif" || OpenParenAfter(pos + 1 + word.Length) >= 0))
                {
                    AddText(nodes, plain);
                    pos += 1 + word.Length;
                    terminator = word;
                    return nodes;
                }
                Node node = c == '$' ? ToNode(TryParseReference()) : word != null ? TryParseDirective(word) : null;
                if (node == null)
                {
                    plain.Append(c);
                    pos++;
                    continue;
                }
                AddText(nodes, plain);
                nodes.Add(node);
            }
            if (terminators.Length > 0)
            {
                throw Error("#" + owner + " has no matching #end", ownerStart);
            }
            AddText(nodes, plain);
            terminator = null;
            return nodes;
        }

        // With pos on '#': parses a directive or macro call, or returns null (pos unchanged) when the text is plain.
        private Node TryParseDirective(string word)
        {
            int start = pos;
            int paren = OpenParenAfter(pos + 1 + word.Length);
            string terminator = null;
            if (paren < 0)
            {
                return null;
            }
            if (Array.IndexOf(Directives, word) < 0)
            {
                // A possible macro call: only `#Name()`, resolved when rendering.
                int close = paren + 1;
                while (At(close) == ' ' || At(close) == '\t')
                {
                    close++;
                }
                // Velocity macro calls may pass arguments, as in #show($item). Here such text is
                // not a call: its #show( and ) are written as text, and any references inside are
                // rendered on their own.
                if (paren != pos + 1 + word.Length || At(close) != ')')
                {
                    return null;
                }
                pos = close + 1;
                return new MacroCallNode { Name = word, Offset = start, Raw = text.Substring(start, pos - start) };
            }
            if (word == "elseif" || word == "else" || word == "end")
            {
                return null;
            }
            pos = paren + 1;
            switch (word)
            {
                case "if":
                    var node = new IfNode();
                    while (terminator != "end")
                    {
                        if (terminator == "else")
                        {
                            node.ElseBody = ParseBlock(EndTerminator, "if", start, out terminator);
                            break;
                        }
                        pos = terminator == "elseif" ? OpenParenAfter(pos) + 1 : pos;
                        node.Conditions.Add(ParseExpression());
                        Expect(")");
                        node.Bodies.Add(ParseBlock(IfTerminators, "if", start, out terminator));
                    }
                    return node;
                case "set":
                    string variable = ParseVariable("#set");
                    Expect("=");
                    var set = new SetNode { Variable = variable, Value = ParseExpression() };
                    Expect(")");
                    return set;
                case "foreach":
                    var loop = new ForeachNode { Variable = ParseVariable("#foreach") };
                    if (!MatchWord("in"))
                    {
                        throw Error("Expected 'in' in #foreach", pos);
                    }
                    loop.Source = ParseExpression();
                    Expect(")");
                    loop.Body = ParseBlock(EndTerminator, "foreach", start, out terminator);
                    return loop;
                default:
                    SkipWhitespace();
                    string name = ReadName(pos);
                    if (name == null || Array.IndexOf(Directives, name) >= 0)
                    {
                        throw Error("Expected a macro name", pos);
                    }
                    pos += name.Length;
                    Expect(")", "Macro parameters are not supported");
                    List<Node> body = ParseBlock(EndTerminator, "macro", start, out terminator);
                    if (!macros.ContainsKey(name))
                    {
                        macros[name] = new List<KeyValuePair<int, List<Node>>>();
                    }
                    macros[name].Add(new KeyValuePair<int, List<Node>>(pos, body));
                    return TextNode.Empty;
            }
        }

        // The `$name` target of #set / #foreach.
        private string ParseVariable(string directive)
        {
            SkipWhitespace();
            int start = pos;
            Reference reference = At(pos) == '$' ? TryParseReference() : null;
            // Velocity also lets #set assign to a property, as in #set($user.Name = "a"). Here a
            // target with any .member step is a parse error.
            if (reference == null || reference.Steps.Count > 0)
            {
                throw Error("Expected a simple $variable in " + directive, start);
            }
            return reference.Name;
        }

        // With pos on '$': parses `$name`, `${name}`, `$!name`, `$!{name}` with `.member` / `.Method()` steps, or returns null.
        private Reference TryParseReference()
        {
            int i = pos + 1;
            bool quiet = At(i) == '!';
            bool braced = At(quiet ? ++i : i) == '{';
            string name = ReadName(braced ? ++i : i);
            if (name == null)
            {
                return null;
            }
            var steps = new List<KeyValuePair<string, bool>>();
            i += name.Length;
            for (string member; At(i) == '.' && (member = ReadName(i + 1)) != null; )
            {
                i += 1 + member.Length;
                int close = i + 1;
                while (At(close) == ' ' || At(close) == '\t')
                {
                    close++;
                }
                // Velocity also calls methods with arguments, as in $map.get("k"). Here only an
                // empty pair of parentheses makes a call. In that example the reference stops at
                // get, which is looked up as a property or key named get, and ("k") is written as
                // plain text.
                bool call = At(i) == '(' && At(close) == ')';
                i = call ? close + 1 : i;
                steps.Add(new KeyValuePair<string, bool>(member, call));
            }
            if (braced && At(i++) != '}')
            {
                return null;
            }
            var reference = new Reference { Name = name, Steps = steps, Quiet = quiet, Raw = text.Substring(pos, i - pos) };
            pos = i;
            return reference;
        }

        private Expr ParseExpression(int level = 0)
        {
            if (level == Levels.Length)
            {
                return ParseUnary();
            }
            Expr left = ParseExpression(level + 1);
            while (true)
            {
                string op = Array.Find(Levels[level], s => Match(s) || (Words.ContainsKey(s) && MatchWord(Words[s])));
                if (op == null)
                {
                    return left;
                }
                left = new OperatorExpr { Op = op, Left = left, Right = ParseExpression(level + 1) };
            }
        }

        private Expr ParseUnary()
        {
            string op = Match("!") || MatchWord("not") ? "!" : Match("-") ? "-" : null;
            return op == null ? ParsePrimary() : new OperatorExpr { Op = op, Left = ParseUnary() };
        }

        private Expr ParsePrimary()
        {
            SkipWhitespace();
            int start = pos;
            char c = At(pos);
            if (c == '(')
            {
                pos++;
                Expr inner = ParseExpression();
                Expect(")");
                return inner;
            }
            if (c == '$')
            {
                Reference reference = TryParseReference();
                return reference != null ? new ReferenceExpr(reference) : throw Error("Invalid reference", start);
            }
            if (c == '"' || c == '\'')
            {
                return ParseString(c);
            }
            if (IsDigit(c))
            {
                while (IsDigit(At(pos)) || (At(pos) == '.' && IsDigit(At(pos + 1))))
                {
                    pos++;
                }
                string number = text.Substring(start, pos - start);
                long integer;
                if (number.IndexOf('.') < 0 && long.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out integer))
                {
                    return new LiteralExpr(integer >= int.MinValue && integer <= int.MaxValue ? (int)integer : (object)integer);
                }
                return new LiteralExpr(decimal.Parse(number, CultureInfo.InvariantCulture));
            }
            string word = ReadName(pos);
            if (word == "true" || word == "false" || word == "null")
            {
                pos += word.Length;
                return new LiteralExpr(word == "null" ? null : (object)(word == "true"));
            }
            // Velocity's list and range literals, such as [1..3], are not parsed here, so a '['
            // reaches this error.
            throw Error(pos < text.Length ? "Unexpected '" + c + "' in expression" : "Unexpected end of template in expression", start);
        }

        // A quoted string where a doubled quote stands for one quote; double-quoted strings interpolate $references.
        private Expr ParseString(char quote)
        {
            int start = pos++;
            var content = new StringBuilder();
            while (At(pos) != quote || At(pos + 1) == quote)
            {
                if (pos >= text.Length)
                {
                    throw Error("Unterminated string literal", start);
                }
                pos += text[pos] == quote ? 1 : 0;
                content.Append(text[pos++]);
            }
            pos++;
            string value = content.ToString();
            if (quote == '\'' || value.IndexOf('$') < 0)
            {
                return new LiteralExpr(value);
            }
            string terminator;
            return new InterpolatedExpr(new TemplateParser(value, logTag, true).ParseBlock(new string[0], null, 0, out terminator));
        }

        private void Expect(string token, string message = null)
        {
            if (!Match(token))
            {
                throw Error(message ?? "Expected '" + token + "' but found " + (pos < text.Length ? "'" + text[pos] + "'" : "end of template"), pos);
            }
        }

        private bool Match(string token)
        {
            SkipWhitespace();
            // A one-character "=", "!", "<" or ">" must not take the first half of "==", "!=", "<=" or ">=".
            if (string.CompareOrdinal(text, pos, token, 0, token.Length) != 0 || (token.Length == 1 && "=!<>".IndexOf(token[0]) >= 0 && At(pos + 1) == '='))
            {
                return false;
            }
            pos += token.Length;
            return true;
        }

        private bool MatchWord(string word)
        {
            SkipWhitespace();
            if (ReadName(pos) != word)
            {
                return false;
            }
            pos += word.Length;
            return true;
        }

        // Index of a '(' that follows index i after optional spaces/tabs, or -1.
        private int OpenParenAfter(int i)
        {
            while (At(i) == ' ' || At(i) == '\t')
            {
                i++;
            }
            return At(i) == '(' ? i : -1;
        }

        private void SkipWhitespace()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
        }

        // The name [A-Za-z_][A-Za-z0-9_]* starting at index i, or null.
        private string ReadName(int i)
        {
            int end = i;
            while (IsLetter(At(end)) || (end > i && IsDigit(At(end))))
            {
                end++;
            }
            return end > i ? text.Substring(i, end - i) : null;
        }

        private static bool IsLetter(char c) => (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_';

        private static bool IsDigit(char c) => c >= '0' && c <= '9';

        private char At(int i) => i < text.Length ? text[i] : '\0';

        private static Node ToNode(Reference reference) => reference == null ? null : new ReferenceNode(reference);

        private static void AddText(List<Node> nodes, StringBuilder plain)
        {
            if (plain.Length > 0)
            {
                nodes.Add(new TextNode(plain.ToString()));
                plain.Clear();
            }
        }

        private ParseErrorException Error(string message, int offset)
        {
            int line = 1, column = 1;
            for (int i = 0; i < offset && i < text.Length; i++)
            {
                line += text[i] == '\n' ? 1 : 0;
                column = text[i] == '\n' ? 1 : column + 1;
            }
            return new ParseErrorException(message + " at line " + line + ", column " + column + " of " + (logTag ?? "template"));
        }
    }
}
