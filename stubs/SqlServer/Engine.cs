// Stand-in for SQL Server (see Program.cs): the data it keeps and the statements it runs. Databases
// (master and those created), their tables with rows, and their procedures and functions live in
// memory; a session runs a batch or a procedure call against them and hands result sets, counts,
// return values and errors to the TDS writer (Tds.cs). Names compare without case, as under the
// server collation Latin1_General_CI_AS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SqlServer
{
    /// <summary>
    /// Requests reach the in-memory tables and routines through RunBatch or RunProcedure, and from
    /// there through Run, RunOne and Call, all under the one Engine.Lock, so batches of different
    /// sessions never overlap, unlike SQL Server. A stored value is checked only by Values.Convert
    /// and by the NOT NULL test of Store, with no key, unique or foreign constraint.
    /// </summary>
    internal sealed class Table
    {
        public string Name;
        public List<ColumnDefinition> Columns;
        public List<object[]> Rows = new List<object[]>();
        public long NextIdentity = 1;

        public int IndexOf(string column) => Columns.FindIndex(c => string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase));
    }

    internal sealed class Database
    {
        public string Name;
        public Dictionary<string, Table> Tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, CreateRoutine> Routines = new Dictionary<string, CreateRoutine>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>One row while an expression is evaluated against it.</summary>
    internal sealed class RowContext
    {
        public Table Table;
        public object[] Values;
    }

    internal sealed class Session
    {
        public string Login;
        public string Database;
        public bool NoCount;
        public long RowCount;
    }

    /// <summary>The variables of a batch or of one procedure call.</summary>
    internal sealed class Scope
    {
        private readonly Dictionary<string, KeyValuePair<SqlType, object>> variables = new Dictionary<string, KeyValuePair<SqlType, object>>(StringComparer.OrdinalIgnoreCase);

        public Session Session;
        public string Database;
        public string Procedure;
        public int Depth;
        public int? ReturnValue;

        public void Declare(string name, SqlType type, object value)
        {
            if (variables.ContainsKey(name)) throw new SqlFault(134, 15, "The variable name '" + name + "' has already been declared. Variable names must be unique within a query batch or stored procedure.");
            variables[name] = new KeyValuePair<SqlType, object>(type, Values.Convert(value, type));
        }

        public void Set(string name, object value)
        {
            KeyValuePair<SqlType, object> variable;
            if (!variables.TryGetValue(name, out variable)) throw new SqlFault(137, 15, "Must declare the scalar variable \"" + name + "\".");
            variables[name] = new KeyValuePair<SqlType, object>(variable.Key, Values.Convert(value, variable.Key));
        }

        public object Get(string name)
        {
            KeyValuePair<SqlType, object> variable;
            if (!variables.TryGetValue(name, out variable)) throw new SqlFault(137, 15, "Must declare the scalar variable \"" + name + "\".");
            return variable.Value;
        }
    }

    /// <summary>A result column: its name and type.</summary>
    internal sealed class ResultColumn
    {
        public string Name;
        public SqlType Type;
        public bool Identity;
    }

    /// <summary>What a statement gives back, turned into TDS tokens by the writer.</summary>
    internal interface IResults
    {
        void Rows(IList<ResultColumn> columns, IList<object[]> rows, bool inProcedure, bool count);
        void Count(byte command, long count, bool inProcedure);
        void ReturnStatus(int value);
        void ProcedureDone(bool error);
    }

    internal sealed class Engine
    {
        private readonly Dictionary<string, Database> databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);

        public Engine(string login, string password)
        {
            Login = login;
            Password = password;
            databases["master"] = new Database { Name = "master" };
        }

        public string Login { get; }
        public string Password { get; }
        public object Lock { get; } = new object();

        public bool HasDatabase(string name)
        {
            lock (Lock) return databases.ContainsKey(name);
        }

        // ---- entry points -----------------------------------------------------------------------

        public void RunBatch(Session session, string text, IResults results)
        {
            var scope = new Scope { Session = session, Database = session.Database };
            lock (Lock) Run(new Parser(text).ParseBatch(), scope, results);
        }

        public void RunProcedure(Session session, string name, IList<KeyValuePair<string, object>> arguments, IResults results)
        {
            var scope = new Scope { Session = session, Database = session.Database };
            var parts = name.Split('.');
            var procedure = new ObjectName { Name = parts[parts.Length - 1].Trim('[', ']'), Database = parts.Length == 3 ? parts[0].Trim('[', ']') : null };
            lock (Lock) Call(procedure, arguments, scope, results);
        }

        // ---- statements -------------------------------------------------------------------------

        private Database DatabaseOf(Scope scope, ObjectName name)
        {
            var database = name?.Database ?? scope.Database;
            Database found;
            if (!databases.TryGetValue(database, out found))
                throw new SqlFault(911, 16, "Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
            return found;
        }

        private Table TableOf(Scope scope, ObjectName name)
        {
            Table table;
            if (!DatabaseOf(scope, name).Tables.TryGetValue(name.Name, out table)) throw new SqlFault(208, 16, "Invalid object name '" + name.Name + "'.");
            return table;
        }

        /// <summary>Runs statements; true when a RETURN ended them.</summary>
        private bool Run(IEnumerable<Statement> statements, Scope scope, IResults results)
        {
            foreach (var statement in statements)
            {
                try
                {
                    if (RunOne(statement, scope, results)) return true;
                }
                catch (SqlFault fault)
                {
                    if (fault.Line == 0) fault.Line = statement.Line;
                    if (fault.Procedure == null) fault.Procedure = scope.Procedure;
                    // Any fault ends the whole batch or procedure here, while SQL Server goes on
                    // with the next statement after many statement-level errors such as 515 or
                    // 8152 unless XACT_ABORT is on.
                    throw;
                }
            }
            return false;
        }

        private bool RunOne(Statement statement, Scope scope, IResults results)
        {
            var inProcedure = scope.Depth > 0;
            if (statement is Block) return Run(((Block)statement).Statements, scope, results);

            if (statement is Return)
            {
                var value = ((Return)statement).Value?.Evaluate(scope, null);
                scope.ReturnValue = value == null ? 0 : (int)Values.ToLong(value);
                return true;
            }

            if (statement is SetOption)
            {
                var option = (SetOption)statement;
                // Only NOCOUNT has an effect; any other option that reaches here is accepted and
                // ignored, whereas SQL Server applies it.
                if (option.Option == "NOCOUNT") scope.Session.NoCount = option.On;
                scope.Session.RowCount = 0;
                return false;
            }

            if (statement is SetVariable)
            {
                var set = (SetVariable)statement;
                scope.Set(set.Name, set.Value.Evaluate(scope, null));
                scope.Session.RowCount = 1;
                return false;
            }

            if (statement is Declare)
            {
                foreach (var variable in ((Declare)statement).Variables)
                    scope.Declare(variable.Name, variable.Type, variable.Default?.Evaluate(scope, null));
                return false;
            }

            if (statement is CreateDatabase)
            {
                var name = ((CreateDatabase)statement).Name;
                if (databases.ContainsKey(name)) throw new SqlFault(1801, 16, "Database '" + name + "' already exists. Choose a different database name.");
                databases[name] = new Database { Name = name };
                return false;
            }

            if (statement is CreateTable)
            {
                var create = (CreateTable)statement;
                var database = DatabaseOf(scope, create.Name);
                if (database.Tables.ContainsKey(create.Name.Name) || database.Routines.ContainsKey(create.Name.Name))
                    throw new SqlFault(2714, 16, "There is already an object named '" + create.Name.Name + "' in the database.");
                database.Tables[create.Name.Name] = new Table { Name = create.Name.Name, Columns = create.Columns };
                return false;
            }

            if (statement is CreateIndex)
            {
                var index = (CreateIndex)statement;
                var table = TableOf(scope, index.Table);
                // Only the column names are checked and no index is kept, so rows are never
                // checked against it and a repeated index name is accepted, unlike SQL Server.
                foreach (var column in index.Columns.Where(c => table.IndexOf(c) < 0))
                    throw new SqlFault(1911, 16, "Column name '" + column + "' does not exist in the target table or view.");
                return false;
            }

            if (statement is CreateRoutine)
            {
                var routine = (CreateRoutine)statement;
                var database = DatabaseOf(scope, routine.Name);
                if (database.Routines.ContainsKey(routine.Name.Name) || database.Tables.ContainsKey(routine.Name.Name))
                    throw new SqlFault(2714, 16, "There is already an object named '" + routine.Name.Name + "' in the database.");
                database.Routines[routine.Name.Name] = routine;
                return false;
            }

            if (statement is Drop)
            {
                var drop = (Drop)statement;
                foreach (var name in drop.Names)
                {
                    var routines = DatabaseOf(scope, name).Routines;
                    CreateRoutine routine;
                    var removed = routines.TryGetValue(name.Name, out routine) && routine.IsFunction == (drop.Kind == "FUNCTION") && routines.Remove(name.Name);
                    if (!removed && !drop.IfExists)
                        throw new SqlFault(3701, 11, "Cannot drop the " + drop.Kind.ToLowerInvariant() + " '" + name.Name + "', because it does not exist or you do not have permission.");
                }
                return false;
            }

            if (statement is Execute)
            {
                var execute = (Execute)statement;
                var arguments = execute.Arguments.Select(a => new KeyValuePair<string, object>(a.Key, a.Value.Evaluate(scope, null))).ToList();
                Call(execute.Procedure, arguments, scope, results);
                return false;
            }

            if (statement is Insert)
            {
                var insert = (Insert)statement;
                var table = TableOf(scope, insert.Table);
                var columns = insert.Columns ?? table.Columns.Where(c => !c.Identity).Select(c => c.Name).ToList();
                var indexes = columns.Select(c =>
                {
                    var index = table.IndexOf(c);
                    if (index < 0) throw new SqlFault(207, 16, "Invalid column name '" + c + "'.");
                    if (table.Columns[index].Identity)
                        throw new SqlFault(544, 16, "Cannot insert explicit value for identity column in table '" + table.Name + "' when IDENTITY_INSERT is set to OFF.");
                    return index;
                }).ToList();
                var rows = new List<object[]>();
                foreach (var values in insert.Rows)
                {
                    // Both kinds of mismatch give message 110 here; SQL Server gives 109 when the
                    // column list is longer than the values and 110 only when it is shorter.
                    if (values.Count != indexes.Count)
                        throw new SqlFault(110, 15, "There are fewer columns in the INSERT statement than values specified in the VALUES clause.");
                    var row = new object[table.Columns.Count];
                    var given = new bool[row.Length];
                    for (var i = 0; i < indexes.Count; i++)
                    {
                        row[indexes[i]] = values[i].Evaluate(scope, null);
                        given[indexes[i]] = true;
                    }
                    for (var i = 0; i < row.Length; i++)
                    {
                        var column = table.Columns[i];
                        if (column.Identity) row[i] = table.NextIdentity++;
                        else if (!given[i] && column.Default != null) row[i] = column.Default.Evaluate(scope, null);
                        row[i] = Store(table, column, row[i]);
                    }
                    rows.Add(row);
                }
                table.Rows.AddRange(rows);
                Counted(scope, results, 0xC3, rows.Count);
                return false;
            }

            if (statement is Update)
            {
                var update = (Update)statement;
                var table = TableOf(scope, update.Table);
                var assignments = update.Assignments.Select(a =>
                {
                    var index = table.IndexOf(a.Key);
                    if (index < 0) throw new SqlFault(207, 16, "Invalid column name '" + a.Key + "'.");
                    return new KeyValuePair<int, Expression>(index, a.Value);
                }).ToList();
                // All new values are worked out from the rows as they were, then written.
                var changes = new List<KeyValuePair<object[], object[]>>();
                foreach (var row in table.Rows)
                {
                    var context = new RowContext { Table = table, Values = row };
                    if (update.Where != null && Values.ToLogic(update.Where.Evaluate(scope, context)) != true) continue;
                    var changed = (object[])row.Clone();
                    foreach (var assignment in assignments)
                        changed[assignment.Key] = Store(table, table.Columns[assignment.Key], assignment.Value.Evaluate(scope, context));
                    changes.Add(new KeyValuePair<object[], object[]>(row, changed));
                }
                foreach (var change in changes) Array.Copy(change.Value, change.Key, change.Key.Length);
                Counted(scope, results, 0xC5, changes.Count);
                return false;
            }

            if (statement is Select)
            {
                RunSelect((Select)statement, scope, results, inProcedure);
                return false;
            }

            throw SqlFault.NotSupported(statement.GetType().Name);
        }

        private static void Counted(Scope scope, IResults results, byte command, long count)
        {
            scope.Session.RowCount = count;
            if (!scope.Session.NoCount) results.Count(command, count, scope.Depth > 0);
        }

        private static object Store(Table table, ColumnDefinition column, object value)
        {
            if (value == null && !column.Nullable)
                throw new SqlFault(515, 16, "Cannot insert the value NULL into column '" + column.Name + "', table '" + table.Name + "'; column does not allow nulls. INSERT fails.");
            return Values.Convert(value, column.Type);
        }

        private void RunSelect(Select select, Scope scope, IResults results, bool inProcedure)
        {
            var top = select.Top == null ? long.MaxValue : Values.ToLong(select.Top.Evaluate(scope, null));
            if (top < 0) throw new SqlFault(1060, 16, "The number of rows provided for a TOP or FETCH clauses row count parameter must be an integer.");

            Table table = null;
            IEnumerable<RowContext> rows = new[] { new RowContext { Table = new Table { Columns = new List<ColumnDefinition>() }, Values = new object[0] } };
            if (select.From != null)
            {
                table = TableOf(scope, select.From);
                rows = table.Rows.Select(r => new RowContext { Table = table, Values = r }).ToList();
            }
            if (select.Where != null) rows = rows.Where(r => Values.ToLogic(select.Where.Evaluate(scope, r)) == true).ToList();
            // Without ORDER BY the rows come out in insertion order, which SQL Server does not
            // promise.
            if (select.OrderBy.Count > 0)
            {
                var list = rows.ToList();
                var keys = list.ToDictionary(r => r, r => select.OrderBy.Select(o => o.Key.Evaluate(scope, r)).ToArray());
                rows = list.OrderBy(r => r, Comparer<RowContext>.Create((a, b) =>
                {
                    for (var i = 0; i < select.OrderBy.Count; i++)
                    {
                        var order = Values.CompareNullsFirst(keys[a][i], keys[b][i]);
                        if (order != 0) return select.OrderBy[i].Value ? -order : order;
                    }
                    return 0;
                })).ToList();
            }
            var chosen = rows.Take((int)Math.Min(int.MaxValue, top)).ToList();

            var columns = new List<ResultColumn>();
            var values = new List<Func<RowContext, object>>();
            foreach (var item in select.Items)
            {
                if (item.Value == null)
                {
                    if (table == null) throw new SqlFault(263, 16, "Must specify table to select from.");
                    for (var i = 0; i < table.Columns.Count; i++)
                    {
                        var index = i;
                        columns.Add(new ResultColumn { Name = table.Columns[i].Name, Type = table.Columns[i].Type, Identity = table.Columns[i].Identity });
                        values.Add(r => r.Values[index]);
                    }
                    continue;
                }
                var reference = item.Value as ColumnReference;
                var column = reference == null || table == null ? -1 : table.IndexOf(reference.Name);
                var expression = item.Value;
                columns.Add(new ResultColumn
                {
                    Name = item.Alias ?? (reference != null ? (column >= 0 ? table.Columns[column].Name : reference.Name) : ""),
                    Type = column >= 0 ? table.Columns[column].Type : null,
                    Identity = column >= 0 && table.Columns[column].Identity
                });
                values.Add(r => expression.Evaluate(scope, r));
            }
            var result = chosen.Select(r => values.Select(v => v(r)).ToArray()).ToList();
            // Columns worked out from expressions take the type of their first value.
            for (var i = 0; i < columns.Count; i++)
            {
                // SQL Server types an expression column from the expression itself; here the first
                // non-null value decides, so an all-NULL column gets whatever SqlType.Of gives for
                // null, and a later value of another kind is forced into the first one's type.
                if (columns[i].Type != null) continue;
                columns[i].Type = SqlType.Of(result.Select(r => r[i]).FirstOrDefault(v => v != null));
                foreach (var row in result) row[i] = Values.Convert(row[i], columns[i].Type);
            }
            scope.Session.RowCount = result.Count;
            results.Rows(columns, result, inProcedure, !scope.Session.NoCount);
        }

        // ---- procedures -------------------------------------------------------------------------

        private void Call(ObjectName name, IList<KeyValuePair<string, object>> arguments, Scope caller, IResults results)
        {
            if (name.Name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                ExecuteSql(name, arguments, caller, results);
                return;
            }

            var database = DatabaseOf(caller, name);
            CreateRoutine procedure;
            if (!database.Routines.TryGetValue(name.Name, out procedure) || procedure.IsFunction)
                throw new SqlFault(2812, 16, "Could not find stored procedure '" + name.Name + "'.");

            var scope = new Scope { Session = caller.Session, Database = database.Name, Procedure = procedure.Name.Name, Depth = caller.Depth + 1 };
            if (scope.Depth > 32) throw new SqlFault(217, 16, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
            var given = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < arguments.Count; i++)
            {
                var argument = arguments[i];
                var parameterName = argument.Key;
                // A positional argument after a named one simply takes its position here, and a
                // parameter given twice keeps the last value; SQL Server rejects both, with errors
                // 119 and 8143.
                if (parameterName == null)
                {
                    if (i >= procedure.Parameters.Count)
                        throw new SqlFault(8144, 16, "Procedure or function " + procedure.Name.Name + " has too many arguments specified.");
                    parameterName = procedure.Parameters[i].Name;
                }
                else if (procedure.Parameters.All(p => !p.Name.Equals(parameterName, StringComparison.OrdinalIgnoreCase)))
                    throw new SqlFault(8145, 16, parameterName + " is not a parameter for procedure " + procedure.Name.Name + ".");
                given[parameterName] = argument.Value;
            }
            foreach (var parameter in procedure.Parameters)
            {
                object value;
                if (!given.TryGetValue(parameter.Name, out value))
                {
                    if (parameter.Default == null)
                        throw new SqlFault(201, 16, "Procedure or function '" + procedure.Name.Name + "' expects parameter '" + parameter.Name + "', which was not supplied.");
                    value = parameter.Default.Evaluate(scope, null);
                }
                scope.Declare(parameter.Name, parameter.Type, value);
            }

            var noCount = caller.Session.NoCount;
            try
            {
                Run(new Parser(procedure.Body, procedure.BodyLine).ParseBatch(), scope, results);
            }
            finally
            {
                // SET NOCOUNT inside a procedure lasts until the procedure ends.
                caller.Session.NoCount = noCount;
            }
            // Only a call from the request itself reports its return value (RETURNSTATUS, DONEPROC).
            if (caller.Depth == 0)
            {
                results.ReturnStatus(scope.ReturnValue ?? 0);
                results.ProcedureDone(false);
            }
        }

        /// <summary>sp_executesql: the first argument is a batch, run in the database the name is qualified with.</summary>
        private void ExecuteSql(ObjectName name, IList<KeyValuePair<string, object>> arguments, Scope caller, IResults results)
        {
            if (arguments.Count == 0 || !(arguments[0].Value is string))
                throw new SqlFault(214, 16, "Procedure expects parameter '@statement' of type 'ntext/nchar/nvarchar'.");
            // Parameter types come from the runtime values, so a parameter declared as VARCHAR(10)
            // is neither length-checked nor converted, and OUTPUT parameters give nothing back,
            // unlike SQL Server.
            var scope = new Scope { Session = caller.Session, Database = DatabaseOf(caller, name).Name, Depth = caller.Depth };
            // The declaration list (second argument) is not needed: the values carry their types.
            foreach (var argument in arguments.Skip(2))
                scope.Declare(argument.Key, SqlType.Of(argument.Value), argument.Value);
            Run(new Parser((string)arguments[0].Value).ParseBatch(), scope, results);
        }
    }

    /// <summary>Conversions and comparisons of the values the stand-in keeps: long, bool, double, string, DateTime, null.</summary>
    internal static class Values
    {
        public static object Convert(object value, SqlType type)
        {
            if (value == null) return null;
            try
            {
                switch (type.Name)
                {
                    case "BIGINT":
                    case "INT":
                    case "SMALLINT":
                    case "TINYINT":
                        // All four integer types become long with no range check, so 300 is kept
                        // in a TINYINT, where SQL Server raises an arithmetic overflow.
                        return ToLong(value);
                    case "BIT":
                        return ToBool(value);
                    case "FLOAT":
                    case "REAL":
                        return ToDouble(value);
                    case "DATETIME2":
                    case "DATETIME":
                        // DATETIME keeps the full DateTime ticks, where SQL Server rounds it to
                        // steps of .000, .003 or .007 seconds.
                        return ToDate(value);
                    case "DATE":
                        return ToDate(value).Date;
                }
            }
            catch (FormatException)
            {
                throw new SqlFault(245, 16, "Conversion failed when converting the value '" + ToText(value) + "' to data type " + type.Name.ToLowerInvariant() + ".");
            }
            // Any type name the switch does not list, DECIMAL or UNIQUEIDENTIFIER for instance, is
            // kept as its text, so two such values later compare with one another as strings.
            var text = ToText(value);
            // Declare and Set convert through here too, so a too-long string given to a variable
            // raises 8152, while SQL Server silently cuts it on assignment; for example 'abcdef'
            // into a VARCHAR(3) variable gives 'abc' there.
            if (type.Length >= 0 && text.Length > type.Length)
                throw new SqlFault(8152, 16, "String or binary data would be truncated.");
            return type.Name.EndsWith("NCHAR", StringComparison.Ordinal) || type.Name == "CHAR" ? text.PadRight(type.Length) : text;
        }

        public static long ToLong(object value)
        {
            if (value is long) return (long)value;
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is double) return (long)Math.Truncate((double)value);
            if (value is string) return long.Parse(((string)value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            throw new FormatException();
        }

        public static bool ToBool(object value)
        {
            if (value is bool) return (bool)value;
            if (value is string)
            {
                var text = ((string)value).Trim();
                if (text.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                if (text.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            }
            return ToDouble(value) != 0;
        }

        public static double ToDouble(object value)
        {
            if (value is double) return (double)value;
            if (value is long) return (long)value;
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is string) return double.Parse(((string)value).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
            throw new FormatException();
        }

        public static DateTime ToDate(object value)
        {
            if (value is DateTime) return (DateTime)value;
            if (value is string) return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            throw new FormatException();
        }

        public static string ToText(object value)
        {
            if (value is bool) return (bool)value ? "1" : "0";
            // Every date turns into text in this one ISO form with seven fraction digits; SQL
            // Server uses that form for DATETIME2, but by default converts DATETIME to a
            // month-name style and DATE to year-month-day alone.
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static bool? ToLogic(object value) => value == null ? (bool?)null : ToBool(value);

        /// <summary>Compares two non-null values; text without case and trailing blanks.</summary>
        public static int Compare(object a, object b)
        {
            if (a is string && b is string)
                return string.Compare(((string)a).TrimEnd(' '), ((string)b).TrimEnd(' '), CultureInfo.InvariantCulture, CompareOptions.IgnoreCase);
            if (a is DateTime || b is DateTime) return ToDate(a).CompareTo(ToDate(b));
            if ((a is long || a is bool) && (b is long || b is bool)) return ToLong(a).CompareTo(ToLong(b));
            try
            {
                return ToDouble(a).CompareTo(ToDouble(b));
            }
            catch (FormatException)
            {
                throw new SqlFault(245, 16, "Conversion failed when converting the value '" + ToText(a is string ? a : b) + "' to a number.");
            }
        }

        public static int CompareNullsFirst(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            return Compare(a, b);
        }
    }
}
