// Stand-in for the NVelocity template engine (not served by any package registry): only the members this project calls, written for it.
// Parsed template tree, its rendering, and the value rules (lookup, truthiness, comparison, arithmetic).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace NVelocity
{
    internal sealed class ParsedTemplate
    {
        public List<Node> Nodes;
        public Dictionary<string, List<KeyValuePair<int, List<Node>>>> Macros; // name -> (offset after #end, body)

        public void Render(VelocityContext context, TextWriter writer) => Node.RenderAll(Nodes, new RenderState { Context = context, Template = this }, writer);

        // Body of the latest definition of `name` whose #end lies before `offset` in the template text, or null.
        public List<Node> FindMacro(string name, int offset)
        {
            List<KeyValuePair<int, List<Node>>> definitions;
            List<Node> body = null;
            if (Macros.TryGetValue(name, out definitions))
            {
                foreach (var definition in definitions)
                {
                    body = definition.Key <= offset ? definition.Value : body;
                }
            }
            return body;
        }
    }

    // Per-call rendering state; parsed templates are immutable and shared between threads.
    internal sealed class RenderState
    {
        public VelocityContext Context;
        public ParsedTemplate Template;
        public int MacroSite = -1;
        public int MacroDepth;
    }

    internal abstract class Node
    {
        public abstract void Render(RenderState state, TextWriter writer);

        public static void RenderAll(List<Node> nodes, RenderState state, TextWriter writer)
        {
            foreach (Node node in nodes)
            {
                node.Render(state, writer);
            }
        }
    }

    internal sealed class TextNode : Node
    {
        public static readonly TextNode Empty = new TextNode(string.Empty);
        private readonly string text;

        public TextNode(string text) => this.text = text;

        public override void Render(RenderState state, TextWriter writer) => writer.Write(text);
    }

    internal sealed class ReferenceNode : Node
    {
        private readonly Reference reference;

        public ReferenceNode(Reference reference) => this.reference = reference;

        public override void Render(RenderState state, TextWriter writer)
        {
            object value = reference.Evaluate(state.Context);
            writer.Write(value != null ? Values.Format(value) : reference.Quiet ? string.Empty : reference.Raw);
        }
    }

    internal sealed class SetNode : Node
    {
        public string Variable;
        public Expr Value;

        public override void Render(RenderState state, TextWriter writer)
        {
            // As in Velocity 1.x, a null right-hand side leaves the variable unchanged.
            object result = Value.Evaluate(state);
            if (result != null)
            {
                state.Context.Put(Variable, result);
            }
        }
    }

    internal sealed class IfNode : Node
    {
        public readonly List<Expr> Conditions = new List<Expr>();
        public readonly List<List<Node>> Bodies = new List<List<Node>>();
        public List<Node> ElseBody;

        public override void Render(RenderState state, TextWriter writer)
        {
            for (int i = 0; i < Conditions.Count; i++)
            {
                if (Values.IsTrue(Conditions[i].Evaluate(state)))
                {
                    RenderAll(Bodies[i], state, writer);
                    return;
                }
            }
            if (ElseBody != null)
            {
                RenderAll(ElseBody, state, writer);
            }
        }
    }

    internal sealed class ForeachNode : Node
    {
        private const string CountName = "velocityCount";
        public string Variable;
        public Expr Source;
        public List<Node> Body;

        public override void Render(RenderState state, TextWriter writer)
        {
            object value = Source.Evaluate(state);
            IEnumerable items = value == null ? new object[0]
                : value is IDictionary ? ((IDictionary)value).Values
                : value is IEnumerable && !(value is string) ? (IEnumerable)value
                : new[] { value };
            VelocityContext context = state.Context;
            object savedItem, savedCount;
            bool hadItem = context.TryGetLocal(Variable, out savedItem);
            bool hadCount = context.TryGetLocal(CountName, out savedCount);
            try
            {
                int count = 0;
                foreach (object item in items)
                {
                    context.Put(Variable, item);
                    context.Put(CountName, ++count);
                    RenderAll(Body, state, writer);
                }
            }
            finally
            {
                context.RestoreLocal(CountName, hadCount, savedCount);
                context.RestoreLocal(Variable, hadItem, savedItem);
            }
        }
    }

    // `#Name()`: renders the macro body when the macro is defined at this point, else the call text itself.
    internal sealed class MacroCallNode : Node
    {
        public string Name;
        public int Offset;
        public string Raw;

        public override void Render(RenderState state, TextWriter writer)
        {
            // Inside a macro body, availability is judged at the outermost call site.
            int site = state.MacroSite >= 0 ? state.MacroSite : Offset;
            List<Node> body = state.Template.FindMacro(Name, site);
            if (body == null)
            {
                writer.Write(Raw);
                return;
            }
            if (state.MacroDepth >= 100)
            {
                throw new InvalidOperationException("Macro #" + Name + "() nested too deeply (recursive macro?)");
            }
            int savedSite = state.MacroSite;
            state.MacroSite = site;
            state.MacroDepth++;
            try
            {
                RenderAll(body, state, writer);
            }
            finally
            {
                state.MacroSite = savedSite;
                state.MacroDepth--;
            }
        }
    }

    // `$name.step.Step()`: Steps holds each member name and whether it is a zero-argument method call.
    internal sealed class Reference
    {
        private static readonly ConcurrentDictionary<Tuple<Type, string, bool>, MemberInfo> MemberCache =
            new ConcurrentDictionary<Tuple<Type, string, bool>, MemberInfo>();

        public string Name;
        public List<KeyValuePair<string, bool>> Steps;
        public bool Quiet;
        public string Raw;

        public object Evaluate(VelocityContext context)
        {
            object value = context.Get(Name) ?? context.GetIgnoreCase(Name);
            for (int i = 0; i < Steps.Count && value != null; i++)
            {
                var dictionary = value as IDictionary;
                value = dictionary != null && !Steps[i].Value
                    ? VelocityContext.LookupExact(dictionary, Steps[i].Key) ?? VelocityContext.LookupIgnoreCase(dictionary, Steps[i].Key)
                    : GetMember(value, Steps[i].Key, Steps[i].Value);
            }
            return value;
        }

        private static object GetMember(object target, string name, bool isCall)
        {
            MemberInfo member = MemberCache.GetOrAdd(Tuple.Create(target.GetType(), name, isCall), FindMember);
            try
            {
                return member is PropertyInfo ? ((PropertyInfo)member).GetValue(target, null)
                    : member is FieldInfo ? ((FieldInfo)member).GetValue(target)
                    : member is MethodInfo ? ((MethodInfo)member).Invoke(target, null)
                    : null;
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // Public instance members only: a parameterless method, or a non-indexed property and then a field.
        private static MemberInfo FindMember(Tuple<Type, string, bool> key)
        {
            const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance;
            if (key.Item3)
            {
                return Pick(key.Item2, Array.FindAll(key.Item1.GetMethods(Flags), m => m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition));
            }
            return Pick(key.Item2, Array.FindAll(key.Item1.GetProperties(Flags), p => p.CanRead && p.GetIndexParameters().Length == 0))
                ?? Pick(key.Item2, key.Item1.GetFields(Flags));
        }

        // Prefers an exact-case match, then the first match ignoring case.
        private static MemberInfo Pick(string name, MemberInfo[] candidates)
        {
            MemberInfo found = null;
            foreach (MemberInfo candidate in candidates)
            {
                if (candidate.Name == name)
                {
                    return candidate;
                }
                if (found == null && string.Equals(candidate.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    found = candidate;
                }
            }
            return found;
        }
    }

    internal abstract class Expr
    {
        public abstract object Evaluate(RenderState state);
    }

    internal sealed class LiteralExpr : Expr
    {
        private readonly object value;

        public LiteralExpr(object value) => this.value = value;

        public override object Evaluate(RenderState state) => value;
    }

    internal sealed class ReferenceExpr : Expr
    {
        private readonly Reference reference;

        public ReferenceExpr(Reference reference) => this.reference = reference;

        public override object Evaluate(RenderState state) => reference.Evaluate(state.Context);
    }

    // A double-quoted string containing $references.
    internal sealed class InterpolatedExpr : Expr
    {
        private readonly List<Node> parts;

        public InterpolatedExpr(List<Node> parts) => this.parts = parts;

        public override object Evaluate(RenderState state)
        {
            var writer = new StringWriter(CultureInfo.InvariantCulture);
            Node.RenderAll(parts, state, writer);
            return writer.ToString();
        }
    }

    // Operators are the symbolic forms: "!" and "-" (unary), "||", "&&", "==", "!=", "<", ">", "<=", ">=", "+", "-", "*", "/", "%".
    internal sealed class OperatorExpr : Expr
    {
        public string Op;
        public Expr Left;
        public Expr Right; // null for unary operators

        public override object Evaluate(RenderState state)
        {
            object a = Left.Evaluate(state);
            if (Right == null)
            {
                return Op == "!" ? !Values.IsTrue(a) : Values.Arithmetic("-", 0, a);
            }
            if (Op == "&&" || Op == "||")
            {
                return Op == "&&" ? Values.IsTrue(a) && Values.IsTrue(Right.Evaluate(state)) : Values.IsTrue(a) || Values.IsTrue(Right.Evaluate(state));
            }
            object b = Right.Evaluate(state);
            switch (Op)
            {
                case "==": return Values.AreEqual(a, b);
                case "!=": return !Values.AreEqual(a, b);
                case "<": return Values.Compare(a, b) < 0;
                case ">": return Values.Compare(a, b) > 0;
                case "<=": return Values.Compare(a, b) <= 0;
                case ">=": return Values.Compare(a, b) >= 0;
                default: return Values.Arithmetic(Op, a, b);
            }
        }
    }

    internal static class Values
    {
        public static bool IsTrue(object value) => value is bool ? (bool)value : value != null;

        public static string Format(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.ToString();
        }

        public static bool AreEqual(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }
            decimal x, y;
            if (IsNumber(a) && IsNumber(b))
            {
                return ToDecimal(a, false, out x) && ToDecimal(b, false, out y)
                    ? x == y
                    : Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
            }
            return string.Equals(Format(a), Format(b), StringComparison.Ordinal);
        }

        // Sign of a compared with b; NaN when an operand is null, so every relational test is false.
        public static double Compare(object a, object b)
        {
            decimal x, y;
            if (a == null || b == null)
            {
                return double.NaN;
            }
            return ToDecimal(a, true, out x) && ToDecimal(b, true, out y) ? x.CompareTo(y) : string.CompareOrdinal(Format(a), Format(b));
        }

        public static object Arithmetic(string op, object a, object b)
        {
            decimal x, y;
            if (a == null || b == null)
            {
                return null;
            }
            if (op == "+" && (a is string || b is string))
            {
                return Format(a) + Format(b);
            }
            if (!ToDecimal(a, false, out x) || !ToDecimal(b, false, out y) || ((op == "/" || op == "%") && y == 0))
            {
                return null;
            }
            try
            {
                // Operands are computed in decimal even when both are integers, so 7 / 2 gives 3.5
                // and every result is a decimal. Velocity's integer arithmetic keeps int operands
                // as integers and gives 3.
                decimal result = op == "+" ? x + y : op == "-" ? x - y : op == "*" ? x * y : op == "/" ? x / y : x % y;
                // Dividing by 1 at the largest scale drops trailing zeros (2.50 -> 2.5, 3.0 -> 3).
                return result / 1.0000000000000000000000000000m;
            }
            catch (OverflowException)
            {
                return null;
            }
        }

        private static bool IsNumber(object value)
        {
            TypeCode code = Convert.GetTypeCode(value);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal && !(value is Enum);
        }

        private static bool ToDecimal(object value, bool parseStrings, out decimal result)
        {
            result = 0;
            if (value is string)
            {
                return parseStrings && decimal.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            }
            if (!IsNumber(value))
            {
                return false;
            }
            try
            {
                result = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
