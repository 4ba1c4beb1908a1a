// Stand-in for SQL Server (see Program.cs): the T-SQL that the stand-in understands. A tokenizer and
// a parser for the statements that 009's Database.Functions sends and its stored procedures hold:
// CREATE DATABASE / TABLE / INDEX / PROCEDURE / FUNCTION, DROP PROCEDURE / FUNCTION [IF EXISTS], EXEC (procedures and
// sp_executesql), DECLARE, SET, INSERT ... VALUES, SELECT [TOP] ... FROM ... WHERE ... ORDER BY,
// UPDATE ... SET ... WHERE, RETURN and BEGIN ... END, with the expressions they use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServer
{
    internal enum TokenKind { Word, Name, Variable, GlobalVariable, Number, String, Symbol, End }

    internal sealed class Token
    {
        public TokenKind Kind;
        public string Text;
        public object Value;
        public int Start;
        public int Line;

        public bool Is(string word) => Kind == TokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsSymbol(string symbol) => Kind == TokenKind.Symbol && Text == symbol;
        public override string ToString() => Kind == TokenKind.End ? "end of batch" : Text;
    }

    /// <summary>An error that SQL Server would report: number, severity class and text.</summary>
    internal sealed class SqlFault : Exception
    {
        public SqlFault(int number, byte severity, string message) : base(message)
        {
            Number = number;
            Severity = severity;
        }

        public int Number { get; }
        public byte Severity { get; }
        public int Line { get; set; }
        public string Procedure { get; set; }

        public static SqlFault Syntax(Token token) => new SqlFault(102, 15, "Incorrect syntax near '" + token + "'.") { Line = token.Line };
        public static SqlFault NotSupported(string what) => new SqlFault(40000, 16, "The SQL Server stand-in does not support " + what + ".");
    }

    internal static class Tokenizer
    {
        public static List<Token> Read(string text)
        {
            var tokens = new List<Token>();
            int i = 0, line = 1;
            while (true)
            {
                while (i < text.Length)
                {
                    if (text[i] == '\n') { line++; i++; }
                    else if (char.IsWhiteSpace(text[i])) i++;
                    else if (text[i] == '-' && At(text, i + 1) == '-') { while (i < text.Length && text[i] != '\n') i++; }
                    else if (text[i] == '/' && At(text, i + 1) == '*')
                    {
                        var end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                        end = end < 0 ? text.Length : end + 2;
                        line += text.Substring(i, end - i).Count(c => c == '\n');
                        i = end;
                    }
                    else break;
                }

                var token = new Token { Start = i, Line = line };
                tokens.Add(token);
                if (i >= text.Length)
                {
                    token.Kind = TokenKind.End;
                    return tokens;
                }

                var c = text[i];
                // N'...' and '...' give the same string token here, while SQL Server types the
                // first as NVARCHAR and the second as VARCHAR.
                if (c == '\'' || ((c == 'N' || c == 'n') && At(text, i + 1) == '\''))
                {
                    i += c == '\'' ? 1 : 2;
                    token.Value = Quoted(text, ref i, '\'');
                    token.Kind = TokenKind.String;
                }
                else if (c == '[' || c == '"')
                {
                    i++;
                    // Double quotes always delimit a name here, whatever SET QUOTED_IDENTIFIER
                    // says; in SQL Server with that option OFF they delimit a string.
                    token.Value = Quoted(text, ref i, c == '[' ? ']' : '"');
                    token.Kind = TokenKind.Name;
                }
                else if (c == '@' || c == '#' || c == '_' || char.IsLetter(c))
                {
                    var start = i;
                    i++;
                    if (c == '@' && At(text, i) == '@') i++;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '@' || text[i] == '#' || text[i] == '$')) i++;
                    var word = text.Substring(start, i - start);
                    token.Kind = word.StartsWith("@@", StringComparison.Ordinal) ? TokenKind.GlobalVariable : c == '@' ? TokenKind.Variable : TokenKind.Word;
                    token.Value = word;
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(text, i + 1))))
                {
                    var start = i;
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
                    {
                        i++;
                        if (At(text, i) == '+' || At(text, i) == '-') i++;
                        while (i < text.Length && char.IsDigit(text[i])) i++;
                    }
                    var number = text.Substring(start, i - start);
                    long integer;
                    // Any number that fits a long becomes one and any other becomes a double, so
                    // 1.5 is binary floating point here, where SQL Server types 5 as INT, 1.5 as
                    // NUMERIC and only numbers with an exponent as FLOAT.
                    token.Value = long.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out integer)
                        ? integer
                        : (object)double.Parse(number, CultureInfo.InvariantCulture);
                    token.Kind = TokenKind.Number;
                }
                else
                {
                    var two = i + 1 < text.Length ? text.Substring(i, 2) : "";
                    var symbol = two == "<>" || two == "!=" || two == "<=" || two == ">=" ? two : c.ToString();
                    i += symbol.Length;
                    token.Kind = TokenKind.Symbol;
                    token.Value = symbol;
                }
                token.Text = text.Substring(token.Start, i - token.Start);
            }
        }

        private static char At(string text, int i) => i < text.Length ? text[i] : '\0';

        private static string Quoted(string text, ref int i, char close)
        {
            var value = new StringBuilder();
            while (true)
            {
                if (i >= text.Length) throw new SqlFault(105, 15, "Unclosed quotation mark after the character string '" + value + "'.");
                if (text[i] == close)
                {
                    if (At(text, i + 1) != close) { i++; return value.ToString(); }
                    i++;
                }
                value.Append(text[i++]);
            }
        }
    }

    /// <summary>A [database.][schema.]name; the schema is not kept apart (all objects are dbo's).</summary>
    internal sealed class ObjectName
    {
        public string Database;
        public string Name;
        public override string ToString() => Name;
    }

    /// <summary>A data type: BIGINT, INT, BIT, FLOAT, (N)VARCHAR(n|MAX), (N)CHAR(n), DATETIME2, DATETIME, DATE.</summary>
    internal sealed class SqlType
    {
        public string Name;
        public int Length;   // characters; -1 for MAX

        public bool IsText => Name.EndsWith("CHAR", StringComparison.Ordinal);
        public override string ToString() => IsText ? Name + "(" + (Length < 0 ? "MAX" : Length.ToString()) + ")" : Name;

        public static readonly SqlType BigInt = new SqlType { Name = "BIGINT" };
        public static readonly SqlType Int = new SqlType { Name = "INT" };
        public static readonly SqlType Bit = new SqlType { Name = "BIT" };
        public static readonly SqlType Float = new SqlType { Name = "FLOAT" };
        public static readonly SqlType DateTime2 = new SqlType { Name = "DATETIME2" };
        public static readonly SqlType NVarCharMax = new SqlType { Name = "NVARCHAR", Length = -1 };

        public static SqlType Of(object value)
        {
            if (value is bool) return Bit;
            if (value is long) return BigInt;
            if (value is double) return Float;
            if (value is DateTime) return DateTime2;
            return NVarCharMax;
        }

        private static readonly string[] Known = { "BIGINT", "INT", "SMALLINT", "TINYINT", "BIT", "FLOAT", "REAL", "VARCHAR", "NVARCHAR", "CHAR", "NCHAR", "DATETIME2", "DATETIME", "DATE" };

        public static SqlType Parse(Parser parser)
        {
            var token = parser.Next();
            var name = token.Kind == TokenKind.Word || token.Kind == TokenKind.Name ? ((string)token.Value).ToUpperInvariant() : null;
            // Types outside Known, such as DECIMAL, UNIQUEIDENTIFIER, VARBINARY or the TABLE of a
            // table variable, are refused with error 40000, though SQL Server has them.
            if (name == null || !Known.Contains(name)) throw SqlFault.NotSupported("the data type '" + token + "'");
            var type = new SqlType { Name = name, Length = 1 };
            if (parser.Peek.IsSymbol("("))
            {
                parser.Next();
                if (parser.Peek.Is("MAX")) { parser.Next(); type.Length = -1; }
                else type.Length = (int)(long)parser.Expect(TokenKind.Number).Value;
                if (parser.Peek.IsSymbol(",")) { parser.Next(); parser.Expect(TokenKind.Number); }
                parser.ExpectSymbol(")");
            }
            return type;
        }
    }

    internal sealed class ColumnDefinition
    {
        public string Name;
        public SqlType Type;
        public bool Nullable = true;
        public bool Identity;
        public Expression Default;
    }

    internal sealed class Parameter
    {
        public string Name;
        public SqlType Type;
        public Expression Default;
    }

    // ---- statements -------------------------------------------------------------------------------

    internal abstract class Statement { public int Line; }

    internal sealed class CreateDatabase : Statement { public string Name; }
    internal sealed class CreateTable : Statement { public ObjectName Name; public List<ColumnDefinition> Columns = new List<ColumnDefinition>(); }
    internal sealed class CreateIndex : Statement { public string Name; public ObjectName Table; public List<string> Columns = new List<string>(); }
    internal sealed class CreateRoutine : Statement { public ObjectName Name; public bool IsFunction; public List<Parameter> Parameters = new List<Parameter>(); public string Body; public int BodyLine; }
    internal sealed class Drop : Statement { public string Kind; public bool IfExists; public List<ObjectName> Names = new List<ObjectName>(); }
    internal sealed class Execute : Statement { public ObjectName Procedure; public List<KeyValuePair<string, Expression>> Arguments = new List<KeyValuePair<string, Expression>>(); }
    internal sealed class SetOption : Statement { public string Option; public bool On; }
    internal sealed class SetVariable : Statement { public string Name; public Expression Value; }
    internal sealed class Declare : Statement { public List<Parameter> Variables = new List<Parameter>(); }
    internal sealed class Insert : Statement { public ObjectName Table; public List<string> Columns; public List<List<Expression>> Rows = new List<List<Expression>>(); }
    internal sealed class Update : Statement { public ObjectName Table; public List<KeyValuePair<string, Expression>> Assignments = new List<KeyValuePair<string, Expression>>(); public Expression Where; }
    internal sealed class Return : Statement { public Expression Value; }
    internal sealed class Block : Statement { public List<Statement> Statements = new List<Statement>(); }

    internal sealed class SelectItem
    {
        public Expression Value;   // null for *
        public string Alias;
    }

    internal sealed class Select : Statement
    {
        public Expression Top;
        public List<SelectItem> Items = new List<SelectItem>();
        public ObjectName From;
        public string Alias;
        public Expression Where;
        public List<KeyValuePair<Expression, bool>> OrderBy = new List<KeyValuePair<Expression, bool>>();   // bool: descending
    }

    // ---- expressions ------------------------------------------------------------------------------

    internal abstract class Expression
    {
        public abstract object Evaluate(Scope scope, RowContext row);
    }

    internal sealed class Literal : Expression
    {
        public object Value;
        public override object Evaluate(Scope scope, RowContext row) => Value;
    }

    internal sealed class VariableReference : Expression
    {
        public string Name;
        public override object Evaluate(Scope scope, RowContext row) => scope.Get(Name);
    }

    internal sealed class GlobalVariable : Expression
    {
        public string Name;
        public override object Evaluate(Scope scope, RowContext row)
        {
            // Only @@ROWCOUNT is known; @@IDENTITY, @@ERROR, @@SPID and the other system functions
            // that SQL Server answers fail here with error 137.
            if (Name.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) return scope.Session.RowCount;
            throw new SqlFault(137, 15, "Must declare the scalar variable \"" + Name + "\".");
        }
    }

    internal sealed class ColumnReference : Expression
    {
        public string Qualifier;
        public string Name;

        public override object Evaluate(Scope scope, RowContext row)
        {
            // The Qualifier is never checked, so t.Name reads Name from the current row whatever t
            // is, where SQL Server fails with error 4104 when the prefix names no table or alias
            // of the query.
            var index = row == null ? -1 : row.Table.IndexOf(Name);
            if (index < 0) throw new SqlFault(207, 16, "Invalid column name '" + Name + "'.");
            return row.Values[index];
        }
    }

    internal sealed class Unary : Expression
    {
        public string Operator;
        public Expression Operand;

        public override object Evaluate(Scope scope, RowContext row)
        {
            var value = Operand.Evaluate(scope, row);
            if (Operator == "NOT") return value == null ? null : (object)!Values.ToBool(value);
            if (value == null) return null;
            if (value is long) return -(long)value;
            return -Values.ToDouble(value);
        }
    }

    internal sealed class Binary : Expression
    {
        public string Operator;
        public Expression Left, Right;

        public override object Evaluate(Scope scope, RowContext row)
        {
            if (Operator == "AND" || Operator == "OR")
            {
                var l = Values.ToLogic(Left.Evaluate(scope, row));
                if (Operator == "AND" && l == false) return false;
                if (Operator == "OR" && l == true) return true;
                var r = Values.ToLogic(Right.Evaluate(scope, row));
                if (Operator == "AND") return l == true && r == true ? true : r == false ? (bool?)false : null;
                return r == true ? true : l == false && r == false ? (bool?)false : null;
            }

            var a = Left.Evaluate(scope, row);
            var b = Right.Evaluate(scope, row);
            if (a == null || b == null) return null;
            switch (Operator)
            {
                case "=": return Values.Compare(a, b) == 0;
                case "<>": case "!=": return Values.Compare(a, b) != 0;
                case "<": return Values.Compare(a, b) < 0;
                case ">": return Values.Compare(a, b) > 0;
                case "<=": return Values.Compare(a, b) <= 0;
                case ">=": return Values.Compare(a, b) >= 0;
                case "+":
                    // A string on either side always concatenates, so '1' + 2 gives '12' here,
                    // while SQL Server converts the string to INT and gives 3.
                    if (a is string || b is string) return Values.ToText(a) + Values.ToText(b);
                    if (a is DateTime) return ((DateTime)a).AddDays(Values.ToDouble(b));
                    break;
                case "-":
                    if (a is DateTime) return ((DateTime)a).AddDays(-Values.ToDouble(b));
                    break;
            }
            if (a is long && b is long || a is bool || b is bool)
            {
                long x = Values.ToLong(a), y = Values.ToLong(b);
                switch (Operator)
                {
                    case "+": return x + y;
                    case "-": return x - y;
                    case "*": return x * y;
                    case "/": if (y == 0) throw new SqlFault(8134, 16, "Divide by zero error encountered."); return x / y;
                    case "%": if (y == 0) throw new SqlFault(8134, 16, "Divide by zero error encountered."); return x % y;
                }
            }
            double p = Values.ToDouble(a), q = Values.ToDouble(b);
            switch (Operator)
            {
                case "+": return p + q;
                case "-": return p - q;
                case "*": return p * q;
                case "/": if (q == 0) throw new SqlFault(8134, 16, "Divide by zero error encountered."); return p / q;
            }
            throw SqlFault.NotSupported("the operator '" + Operator + "'");
        }
    }

    internal sealed class Between : Expression
    {
        public Expression Value, Low, High;
        public bool Not;

        public override object Evaluate(Scope scope, RowContext row)
        {
            object v = Value.Evaluate(scope, row), low = Low.Evaluate(scope, row), high = High.Evaluate(scope, row);
            if (v == null || low == null || high == null) return null;
            var inside = Values.Compare(v, low) >= 0 && Values.Compare(v, high) <= 0;
            return inside != Not;
        }
    }

    internal sealed class IsNull : Expression
    {
        public Expression Value;
        public bool Not;
        public override object Evaluate(Scope scope, RowContext row) => (Value.Evaluate(scope, row) == null) != Not;
    }

    internal sealed class FunctionCall : Expression
    {
        public string Name;
        public string DatePart;   // DATEADD's first argument
        public List<Expression> Arguments = new List<Expression>();

        public override object Evaluate(Scope scope, RowContext row)
        {
            var name = Name.ToUpperInvariant();
            var args = Arguments.Select(a => a.Evaluate(scope, row)).ToList();
            switch (name)
            {
                case "SYSDATETIME":
                    // The clock is read at each evaluation, so rows of one statement can get
                    // different times, while SQL Server gives every row of a statement the same
                    // value.
                    return DateTime.Now;
            }
            if (args.Any(a => a == null)) return null;
            switch (name)
            {
                case "LEN":
                    return (long)Values.ToText(args[0]).TrimEnd(' ').Length;
                case "LEFT":
                {
                    var s = Values.ToText(args[0]);
                    // A negative length gives an empty string here, in LEFT and in SUBSTRING
                    // below, where SQL Server raises an invalid length error.
                    return s.Substring(0, (int)Math.Max(0, Math.Min(s.Length, Values.ToLong(args[1]))));
                }
                case "SUBSTRING":
                {
                    var s = Values.ToText(args[0]);
                    long start = Values.ToLong(args[1]) - 1, end = start + Values.ToLong(args[2]);
                    start = Math.Max(0, start);
                    end = Math.Min(s.Length, end);
                    return start >= end ? "" : s.Substring((int)start, (int)(end - start));
                }
                case "CHARINDEX":
                {
                    var find = Values.ToText(args[0]);
                    var s = Values.ToText(args[1]);
                    var start = args.Count > 2 ? (int)Math.Max(0, Values.ToLong(args[2]) - 1) : 0;
                    if (start > s.Length) return 0L;
                    return (long)(CultureInfo.InvariantCulture.CompareInfo.IndexOf(s, find, start, CompareOptions.IgnoreCase) + 1);
                }
                case "YEAR": return (long)Values.ToDate(args[0]).Year;
                case "MONTH": return (long)Values.ToDate(args[0]).Month;
                case "DAY": return (long)Values.ToDate(args[0]).Day;
                case "DATEFROMPARTS": return new DateTime((int)Values.ToLong(args[0]), (int)Values.ToLong(args[1]), (int)Values.ToLong(args[2]));
                case "DATEADD":
                {
                    var n = Values.ToLong(args[0]);
                    var d = Values.ToDate(args[1]);
                    switch (DatePart.ToUpperInvariant())
                    {
                        case "YEAR": case "YY": case "YYYY": return d.AddYears((int)n);
                        case "MONTH": case "MM": case "M": return d.AddMonths((int)n);
                        case "WEEK": case "WK": case "WW": return d.AddDays(7 * n);
                        case "DAY": case "DD": case "D": return d.AddDays(n);
                        case "HOUR": case "HH": return d.AddHours(n);
                        case "MINUTE": case "MI": case "N": return d.AddMinutes(n);
                        case "SECOND": case "SS": case "S": return d.AddSeconds(n);
                    }
                    // Date parts such as QUARTER, DAYOFYEAR, WEEKDAY and MILLISECOND, which SQL
                    // Server's DATEADD accepts, end in error 155 here.
                    throw new SqlFault(155, 15, "'" + DatePart + "' is not a recognized dateadd option.");
                }
            }
            // Names not handled above end here with error 195, unless an argument was null, which
            // already returned null above: so ISNULL(NULL, 1) and COALESCE(NULL, 1) give NULL
            // rather than 1 as in SQL Server, and with non-null arguments they, GETDATE, UPPER and
            // SCOPE_IDENTITY fail.
            throw new SqlFault(195, 15, "'" + Name + "' is not a recognized built-in function name.");
        }
    }

    // ---- parser -----------------------------------------------------------------------------------

    internal sealed class Parser
    {
        private readonly string text;
        private readonly List<Token> tokens;
        private readonly int lineOffset;
        private int position;

        public Parser(string text, int lineOffset = 0)
        {
            this.text = text;
            this.lineOffset = lineOffset;
            tokens = Tokenizer.Read(text);
        }

        public Token Peek => tokens[position];
        public Token Next() => tokens[position == tokens.Count - 1 ? position : position++];

        public Token Expect(TokenKind kind)
        {
            var token = Next();
            if (token.Kind != kind) throw Fault(token);
            return token;
        }

        public void ExpectSymbol(string symbol)
        {
            var token = Next();
            if (!token.IsSymbol(symbol)) throw Fault(token);
        }

        public void ExpectWord(string word)
        {
            var token = Next();
            if (!token.Is(word)) throw Fault(token);
        }

        private bool Accept(string word)
        {
            if (!Peek.Is(word)) return false;
            Next();
            return true;
        }

        private bool AcceptSymbol(string symbol)
        {
            if (!Peek.IsSymbol(symbol)) return false;
            Next();
            return true;
        }

        private SqlFault Fault(Token token)
        {
            var fault = SqlFault.Syntax(token);
            fault.Line += lineOffset;
            return fault;
        }

        /// <summary>All statements of a batch (or of a procedure's body).</summary>
        public List<Statement> ParseBatch()
        {
            var statements = new List<Statement>();
            while (true)
            {
                while (AcceptSymbol(";")) { }
                if (Peek.Kind == TokenKind.End) return statements;
                statements.Add(ParseStatement());
            }
        }

        private string Identifier()
        {
            var token = Next();
            if (token.Kind != TokenKind.Word && token.Kind != TokenKind.Name) throw Fault(token);
            return (string)token.Value;
        }

        private ObjectName Name()
        {
            var parts = new List<string> { Identifier() };
            while (AcceptSymbol(".")) parts.Add(Identifier());
            if (parts.Count > 3) throw Fault(Peek);
            return new ObjectName { Name = parts[parts.Count - 1], Database = parts.Count == 3 ? parts[0] : null };
        }

        private static readonly string[] StatementWords =
            { "CREATE", "DROP", "EXEC", "EXECUTE", "SET", "DECLARE", "INSERT", "SELECT", "UPDATE", "RETURN", "BEGIN", "END", "IF", "WHILE", "DELETE" };

        private bool AtStatementEnd => Peek.Kind == TokenKind.End || Peek.IsSymbol(";") || StatementWords.Any(w => Peek.Is(w));

        private Statement ParseStatement()
        {
            var token = Next();
            var line = token.Line + lineOffset;
            Statement statement;
            // Statements outside this chain and outside StatementWords, such as PRINT, THROW,
            // MERGE or WITH, fail as syntax errors rather than as unsupported.
            if (token.Is("CREATE")) statement = ParseCreate();
            else if (token.Is("DROP")) statement = ParseDrop();
            else if (token.Is("EXEC") || token.Is("EXECUTE")) statement = ParseExecute();
            else if (token.Is("SET")) statement = ParseSet();
            else if (token.Is("DECLARE")) statement = ParseDeclare();
            else if (token.Is("INSERT")) statement = ParseInsert();
            else if (token.Is("SELECT")) statement = ParseSelect();
            else if (token.Is("UPDATE")) statement = ParseUpdate();
            else if (token.Is("RETURN")) statement = new Return { Value = AtStatementEnd ? null : ParseExpression() };
            else if (token.Is("BEGIN"))
            {
                // BEGIN TRANSACTION, BEGIN TRAN and BEGIN TRY are not told apart from a block: the
                // word after BEGIN is parsed as a statement and fails as syntax, though SQL Server
                // runs them.
                var block = new Block();
                while (true)
                {
                    while (AcceptSymbol(";")) { }
                    if (Accept("END")) break;
                    if (Peek.Kind == TokenKind.End) throw Fault(Peek);
                    block.Statements.Add(ParseStatement());
                }
                statement = block;
            }
            else if (StatementWords.Any(token.Is) && !token.Is("END"))
                throw SqlFault.NotSupported("the statement '" + token + "'");
            else throw Fault(token);
            statement.Line = line;
            return statement;
        }

        private Statement ParseCreate()
        {
            if (Accept("DATABASE")) return new CreateDatabase { Name = Identifier() };
            if (Accept("TABLE"))
            {
                var create = new CreateTable { Name = Name() };
                ExpectSymbol("(");
                do
                {
                    if (Peek.Is("PRIMARY") || Peek.Is("CONSTRAINT")) throw SqlFault.NotSupported("table constraints");
                    var column = new ColumnDefinition { Name = Identifier(), Type = SqlType.Parse(this) };
                    while (!Peek.IsSymbol(",") && !Peek.IsSymbol(")"))
                    {
                        // Column options other than these, such as UNIQUE, CHECK, COLLATE or
                        // REFERENCES, fail as syntax errors, and PRIMARY KEY keeps nothing but NOT
                        // NULL, so no key is recorded for the column.
                        if (Accept("IDENTITY"))
                        {
                            column.Identity = true;
                            // The seed and increment are parsed and dropped, so neither reaches
                            // the ColumnDefinition, whereas SQL Server numbers from the seed in
                            // steps of the increment.
                            if (AcceptSymbol("(")) { ParseExpression(); ExpectSymbol(","); ParseExpression(); ExpectSymbol(")"); }
                        }
                        else if (Accept("NOT")) { ExpectWord("NULL"); column.Nullable = false; }
                        else if (Accept("NULL")) column.Nullable = true;
                        else if (Accept("PRIMARY")) { ExpectWord("KEY"); column.Nullable = false; Accept("CLUSTERED"); Accept("NONCLUSTERED"); }
                        else if (Accept("DEFAULT")) column.Default = ParseExpression();
                        else throw Fault(Peek);
                    }
                    create.Columns.Add(column);
                } while (AcceptSymbol(","));
                ExpectSymbol(")");
                return create;
            }
            Accept("UNIQUE");
            if (!Accept("CLUSTERED")) Accept("NONCLUSTERED");
            if (Accept("INDEX"))
            {
                var index = new CreateIndex { Name = Identifier() };
                ExpectWord("ON");
                index.Table = Name();
                ExpectSymbol("(");
                do
                {
                    index.Columns.Add(Identifier());
                    if (!Accept("ASC")) Accept("DESC");
                } while (AcceptSymbol(","));
                ExpectSymbol(")");
                return index;
            }
            var kind = Next();
            if (!kind.Is("PROCEDURE") && !kind.Is("PROC") && !kind.Is("FUNCTION")) throw Fault(kind);
            var routine = new CreateRoutine { Name = Name(), IsFunction = kind.Is("FUNCTION") };
            if (!routine.IsFunction)
            {
                var parenthesis = AcceptSymbol("(");
                while (Peek.Kind == TokenKind.Variable)
                {
                    var parameter = new Parameter { Name = (string)Next().Value };
                    Accept("AS");
                    parameter.Type = SqlType.Parse(this);
                    if (AcceptSymbol("=")) parameter.Default = ParseExpression();
                    if (Accept("OUTPUT") || Accept("OUT")) throw SqlFault.NotSupported("OUTPUT parameters");
                    routine.Parameters.Add(parameter);
                    if (!AcceptSymbol(",")) break;
                }
                if (parenthesis) ExpectSymbol(")");
                ExpectWord("AS");
            }
            // The rest of the batch is the body; a procedure's body is parsed when it is run.
            routine.Body = text.Substring(Peek.Start);
            routine.BodyLine = Peek.Line + lineOffset - 1;
            // Nothing after AS is checked at CREATE, so a syntax error in the body reaches the
            // client only later, whereas SQL Server refuses the CREATE itself.
            position = tokens.Count - 1;
            return routine;
        }

        private Statement ParseDrop()
        {
            var kind = Next();
            if (!kind.Is("PROCEDURE") && !kind.Is("PROC") && !kind.Is("FUNCTION")) throw SqlFault.NotSupported("DROP " + kind);
            var drop = new Drop { Kind = kind.Is("PROC") ? "PROCEDURE" : kind.Text.ToUpperInvariant() };
            if (Accept("IF")) { ExpectWord("EXISTS"); drop.IfExists = true; }
            do drop.Names.Add(Name()); while (AcceptSymbol(","));
            return drop;
        }

        private Statement ParseExecute()
        {
            // EXEC @rc = proc and EXEC (@sql) fail as syntax here because a name must follow EXEC;
            // SQL Server accepts both.
            var execute = new Execute { Procedure = Name() };
            if (AtStatementEnd) return execute;
            do
            {
                string name = null;
                if (Peek.Kind == TokenKind.Variable && tokens[position + 1].IsSymbol("="))
                {
                    name = (string)Next().Value;
                    Next();
                }
                // The keywords DEFAULT and OUTPUT are not known here: DEFAULT parses as a column
                // reference, and a trailing OUTPUT starts a statement that fails as syntax.
                execute.Arguments.Add(new KeyValuePair<string, Expression>(name, ParseExpression()));
            } while (AcceptSymbol(","));
            return execute;
        }

        private Statement ParseSet()
        {
            if (Peek.Kind == TokenKind.Variable)
            {
                var set = new SetVariable { Name = (string)Next().Value };
                ExpectSymbol("=");
                set.Value = ParseExpression();
                return set;
            }
            // Only one option word followed by ON or OFF is read, so SET DATEFORMAT dmy, SET
            // TRANSACTION ISOLATION LEVEL, lists such as SET ANSI_NULLS, QUOTED_IDENTIFIER ON, and
            // SET @x += 1 fail as syntax.
            var option = new SetOption { Option = Identifier().ToUpperInvariant() };
            if (Accept("ON")) option.On = true;
            else ExpectWord("OFF");
            return option;
        }

        private Statement ParseDeclare()
        {
            var declare = new Declare();
            do
            {
                var variable = new Parameter { Name = (string)Expect(TokenKind.Variable).Value };
                Accept("AS");
                variable.Type = SqlType.Parse(this);
                if (AcceptSymbol("=")) variable.Default = ParseExpression();
                declare.Variables.Add(variable);
            } while (AcceptSymbol(","));
            return declare;
        }

        private Statement ParseInsert()
        {
            Accept("INTO");
            var insert = new Insert { Table = Name() };
            if (AcceptSymbol("("))
            {
                insert.Columns = new List<string>();
                do insert.Columns.Add(Identifier()); while (AcceptSymbol(","));
                ExpectSymbol(")");
            }
            // Only VALUES lists are read: INSERT ... SELECT, INSERT ... EXEC, DEFAULT VALUES and
            // OUTPUT clauses fail as syntax, and no limit of 1000 rows is kept.
            ExpectWord("VALUES");
            do
            {
                ExpectSymbol("(");
                var values = new List<Expression>();
                do values.Add(ParseExpression()); while (AcceptSymbol(","));
                ExpectSymbol(")");
                insert.Rows.Add(values);
            } while (AcceptSymbol(","));
            return insert;
        }

        private Statement ParseSelect()
        {
            var select = new Select();
            if (Accept("TOP"))
            {
                if (AcceptSymbol("(")) { select.Top = ParseExpression(); ExpectSymbol(")"); }
                else select.Top = new Literal { Value = Expect(TokenKind.Number).Value };
            }
            do
            {
                var item = new SelectItem();
                if (AcceptSymbol("*")) { select.Items.Add(item); continue; }
                // An item such as @v = Id or Total = Id parses as a comparison, not as the
                // assignment or alias SQL Server reads; DISTINCT followed by a name becomes a
                // column DISTINCT with that alias; a quoted string alias fails as syntax.
                item.Value = ParseExpression();
                if (Accept("AS")) item.Alias = Identifier();
                else if (Peek.Kind == TokenKind.Name || Peek.Kind == TokenKind.Word && !IsClauseWord(Peek)) item.Alias = Identifier();
                select.Items.Add(item);
            } while (AcceptSymbol(","));

            if (Accept("FROM"))
            {
                if (Peek.IsSymbol("(")) throw SqlFault.NotSupported("derived tables");
                select.From = Name();
                if (Accept("AS")) select.Alias = Identifier();
                else if (Peek.Kind == TokenKind.Word && !IsClauseWord(Peek) || Peek.Kind == TokenKind.Name) select.Alias = Identifier();
                if (Peek.Is("JOIN") || Peek.Is("INNER") || Peek.Is("LEFT") || Peek.IsSymbol(",")) throw SqlFault.NotSupported("joins");
            }
            if (Accept("WHERE")) select.Where = ParseExpression();
            if (Peek.Is("GROUP")) throw SqlFault.NotSupported("GROUP BY");
            if (Accept("ORDER"))
            {
                ExpectWord("BY");
                do
                {
                    var key = ParseExpression();
                    var descending = Accept("DESC");
                    if (!descending) Accept("ASC");
                    select.OrderBy.Add(new KeyValuePair<Expression, bool>(key, descending));
                } while (AcceptSymbol(","));
            }
            return select;
        }

        private bool IsClauseWord(Token token) =>
            new[] { "FROM", "WHERE", "ORDER", "GROUP", "INTO", "JOIN", "INNER", "LEFT", "ON" }.Any(token.Is) || StatementWords.Any(token.Is);

        private Statement ParseUpdate()
        {
            var update = new Update { Table = Name() };
            ExpectWord("SET");
            do
            {
                // A variable on the left, as in SET @v = col, or a compound operator such as +=
                // fails as syntax, though SQL Server accepts both.
                var column = Identifier();
                ExpectSymbol("=");
                update.Assignments.Add(new KeyValuePair<string, Expression>(column, ParseExpression()));
            } while (AcceptSymbol(","));
            if (Accept("FROM")) throw SqlFault.NotSupported("UPDATE ... FROM");
            if (Accept("WHERE")) update.Where = ParseExpression();
            return update;
        }

        // Precedence, lowest first: OR, AND, NOT, comparison/BETWEEN/IS NULL, + -, * / %, unary -.
        public Expression ParseExpression() => ParseOr();

        private Expression ParseOr()
        {
            var left = ParseAnd();
            while (Accept("OR")) left = new Binary { Operator = "OR", Left = left, Right = ParseAnd() };
            return left;
        }

        private Expression ParseAnd()
        {
            var left = ParseNot();
            while (Accept("AND")) left = new Binary { Operator = "AND", Left = left, Right = ParseNot() };
            return left;
        }

        private Expression ParseNot()
        {
            if (Accept("NOT")) return new Unary { Operator = "NOT", Operand = ParseNot() };
            return ParseComparison();
        }

        private Expression ParseComparison()
        {
            var left = ParseAdditive();
            while (true)
            {
                var token = Peek;
                if (token.Kind == TokenKind.Symbol && new[] { "=", "<>", "!=", "<", ">", "<=", ">=" }.Contains(token.Text))
                {
                    Next();
                    left = new Binary { Operator = token.Text, Left = left, Right = ParseAdditive() };
                }
                else if (token.Is("BETWEEN") || token.Is("NOT") && tokens[position + 1].Is("BETWEEN"))
                {
                    var not = Accept("NOT");
                    Next();
                    var low = ParseAdditive();
                    ExpectWord("AND");
                    left = new Between { Value = left, Low = low, High = ParseAdditive(), Not = not };
                }
                else if (Accept("IS"))
                {
                    var not = Accept("NOT");
                    ExpectWord("NULL");
                    left = new IsNull { Value = left, Not = not };
                }
                else if (token.Is("LIKE") || token.Is("IN") || token.Is("NOT")) throw SqlFault.NotSupported("the operator '" + token + "'");
                else return left;
            }
        }

        private Expression ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (Peek.IsSymbol("+") || Peek.IsSymbol("-"))
                left = new Binary { Operator = Next().Text, Left = left, Right = ParseMultiplicative() };
            return left;
        }

        private Expression ParseMultiplicative()
        {
            var left = ParseUnary();
            while (Peek.IsSymbol("*") || Peek.IsSymbol("/") || Peek.IsSymbol("%"))
                left = new Binary { Operator = Next().Text, Left = left, Right = ParseUnary() };
            return left;
        }

        private Expression ParseUnary()
        {
            if (AcceptSymbol("-")) return new Unary { Operator = "-", Operand = ParseUnary() };
            if (AcceptSymbol("+")) return ParseUnary();
            return ParsePrimary();
        }

        private Expression ParsePrimary()
        {
            var token = Next();
            switch (token.Kind)
            {
                case TokenKind.Number:
                case TokenKind.String:
                    return new Literal { Value = token.Value };
                case TokenKind.Variable:
                    return new VariableReference { Name = (string)token.Value };
                case TokenKind.GlobalVariable:
                    return new GlobalVariable { Name = (string)token.Value };
                case TokenKind.Symbol:
                    if (token.Text != "(") throw Fault(token);
                    if (Peek.Is("SELECT")) throw SqlFault.NotSupported("subqueries");
                    var inner = ParseExpression();
                    ExpectSymbol(")");
                    return inner;
                case TokenKind.Word:
                case TokenKind.Name:
                    if (token.Is("NULL")) return new Literal();
                    if (token.Is("CASE") || token.Is("CAST") || token.Is("CONVERT") || token.Is("TRY_CAST")) throw SqlFault.NotSupported(token.Text.ToUpperInvariant());
                    if (StatementWords.Any(token.Is)) throw Fault(token);
                    if (Peek.IsSymbol("("))
                    {
                        Next();
                        var call = new FunctionCall { Name = (string)token.Value };
                        if (call.Name.Equals("DATEADD", StringComparison.OrdinalIgnoreCase))
                        {
                            call.DatePart = Identifier();
                            ExpectSymbol(",");
                        }
                        if (!Peek.IsSymbol(")"))
                        {
                            do call.Arguments.Add(ParseExpression()); while (AcceptSymbol(","));
                        }
                        ExpectSymbol(")");
                        return call;
                    }
                    var column = new ColumnReference { Name = (string)token.Value };
                    while (AcceptSymbol("."))
                    {
                        column.Qualifier = column.Name;
                        column.Name = Identifier();
                    }
                    return column;
            }
            throw Fault(token);
        }
    }
}
