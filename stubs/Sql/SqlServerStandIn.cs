// Stand-in for Microsoft SQL Server: takes the program's T-SQL texts with their SqlParameters, rewrites the T-SQL that
// MariaDB does not speak and runs them on MariaDB through MySqlConnector (TransactionScope enlists as usual).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using MySqlConnector;

namespace Stubs
{
    public static class SqlServerStandIn
    {
        private static string _connectionString;

        /// <summary>
        /// The MariaDB connection string: set here, else connectionStrings["DefaultConnection"], else env APPROVED_DB.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                return _connectionString
                    ?? ConfigurationManager.ConnectionStrings["DefaultConnection"]?.ConnectionString
                    ?? Environment.GetEnvironmentVariable("APPROVED_DB");
            }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Runs the batch and returns its first result set with columns (an empty table when it has none).
        /// </summary>
        public static DataTable Query(string tsql, IEnumerable<SqlParameter> parameters, string connectionString = null)
        {
            return Run(tsql, parameters, connectionString, cmd =>
            {
                DataTable table = new DataTable();
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if (table.Columns.Count > 0 || reader.FieldCount == 0)
                            continue;
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            string name = reader.GetName(i);
                            table.Columns.Add(table.Columns.Contains(name) ? name + i : name, reader.GetFieldType(i));
                        }
                        object[] values = new object[reader.FieldCount];
                        while (reader.Read())
                        {
                            reader.GetValues(values);
                            table.Rows.Add(values);
                        }
                    } while (reader.NextResult());
                }
                return table;
            });
        }

        /// <summary>
        /// Runs the batch and returns the number of rows it changed.
        /// </summary>
        public static int Execute(string tsql, IEnumerable<SqlParameter> parameters, string connectionString = null)
        {
            return Run(tsql, parameters, connectionString, cmd => cmd.ExecuteNonQuery());
        }

        private static T Run<T>(string tsql, IEnumerable<SqlParameter> parameters, string connectionString, Func<MySqlCommand, T> body)
        {
            using (MySqlConnection conn = new MySqlConnection(connectionString ?? ConnectionString))
            {
                conn.Open();
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = Translate(tsql);
                    // Each SqlParameter passes on only its name and value. Its declared type, size
                    // and direction are ignored, so an output parameter gets no value back,
                    // whereas SqlClient fills output parameters in after the command runs.
                    foreach (SqlParameter p in parameters ?? Enumerable.Empty<SqlParameter>())
                        cmd.Parameters.AddWithValue(p.ParameterName, p.Value ?? DBNull.Value);
                    return body(cmd);
                }
            }
        }

        #region T-SQL to MariaDB

        private enum Kind { Word, Str, Num, Sym, Space }

        private class Tok
        {
            public Kind Kind;
            public string Text;
            public Tok(Kind kind, string text) { Kind = kind; Text = text; }
            public bool Is(string word) { return Kind == Kind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
            public override string ToString() { return Text; }
        }

        /// <summary>
        /// Rewrites a T-SQL batch as MariaDB statements separated by ';'.
        /// </summary>
        private static string Translate(string tsql)
        {
            List<Tok> toks = Lex(tsql);
            HashSet<string> tableVars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i + 1 < toks.Count; i++)
                if (toks[i].Is("DECLARE"))
                {
                    List<Tok> rest = toks.Skip(i + 1).Where(t => t.Kind != Kind.Space).Take(2).ToList();
                    if (rest.Count == 2 && rest[1].Is("TABLE"))
                        tableVars.Add(rest[0].Text);
                }
            foreach (Tok t in toks)
                if (t.Kind == Kind.Word && tableVars.Contains(t.Text))
                    t.Text = "tv_" + t.Text.Substring(1);

            List<List<Tok>> statements = Split(toks);
            List<string> output = new List<string>();
            for (int i = 0; i < statements.Count; i++)
            {
                List<Tok> st = statements[i];
                if (st[0].Is("IF") && st[st.Count - 1].Is("BEGIN"))
                {
                    // IF ... BEGIN ... END governs every statement up to the END.
                    List<string> block = new List<string>();
                    while (++i < statements.Count && !statements[i][0].Is("END"))
                        block.Add(Statement(statements[i]));
                    output.Add("IF " + Text(Expr(st.GetRange(1, st.Count - 2))) + " THEN " + string.Join(";\n", block) + "; END IF");
                }
                else
                    output.Add(Statement(st));
            }
            return string.Join(";\n", output.Where(s => s.Trim().Length > 0));
        }

        private static List<Tok> Lex(string s)
        {
            List<Tok> toks = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                int start = i;
                if (c == '-' && i + 1 < n && s[i + 1] == '-')
                {
                    while (i < n && s[i] != '\n') i++;
                    toks.Add(new Tok(Kind.Space, " "));
                }
                else if (c == '\'')
                {
                    i++;
                    while (i < n && !(s[i] == '\'' && (i + 1 >= n || s[i + 1] != '\''))) i += s[i] == '\'' ? 2 : 1;
                    i++;
                    toks.Add(new Tok(Kind.Str, s.Substring(start, Math.Min(i, n) - start).Replace("\\", "\\\\")));
                }
                else if (c == '[')
                {
                    // The square brackets are dropped and the name is not quoted again for
                    // MariaDB. A bracketed name that holds a space, or that is a reserved word,
                    // therefore no longer parses, though SQL Server accepts it. A doubled ]]
                    // inside the name is not unescaped either.
                    int end = s.IndexOf(']', i);
                    i = end < 0 ? n : end + 1;
                    toks.Add(new Tok(Kind.Word, s.Substring(start + 1, i - start - 2)));
                }
                else if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(s[i])) i++;
                    toks.Add(new Tok(Kind.Space, s.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '@')
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@')) i++;
                    toks.Add(new Tok(Kind.Word, s.Substring(start, i - start)));
                }
                else if (char.IsDigit(c))
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    toks.Add(new Tok(Kind.Num, s.Substring(start, i - start)));
                }
                else
                {
                    i++;
                    toks.Add(new Tok(Kind.Sym, c.ToString()));
                }
            }
            return toks;
        }

        private static readonly string[] StatementWords = { "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF" };

        /// <summary>
        /// Splits a batch into statements: at ';' and where a statement keyword starts a new statement outside brackets.
        /// </summary>
        private static List<List<Tok>> Split(List<Tok> toks)
        {
            List<List<Tok>> statements = new List<List<Tok>>();
            List<Tok> cur = new List<Tok>();
            int depth = 0, caseDepth = 0;
            bool seenSelect = false, seenSet = false;
            Action flush = () =>
            {
                while (cur.Count > 0 && cur[cur.Count - 1].Kind == Kind.Space) cur.RemoveAt(cur.Count - 1);
                if (cur.Count > 0) statements.Add(cur);
                cur = new List<Tok>();
                seenSelect = seenSet = false;
            };
            foreach (Tok t in toks)
            {
                if (t.Kind == Kind.Space && cur.Count == 0) continue;
                if (t.Text == "(") depth++;
                else if (t.Text == ")") depth--;
                else if (t.Is("CASE")) caseDepth++;
                else if (t.Is("END") && caseDepth > 0) caseDepth--;
                else if (depth == 0 && caseDepth == 0)
                {
                    if (t.Text == ";") { flush(); continue; }
                    if (cur.Count > 0 && StatementWords.Any(t.Is))
                    {
                        Tok first = cur[0];
                        bool partOf =
                            (t.Is("SELECT") && first.Is("INSERT") && !seenSelect)
                            || (t.Is("SET") && first.Is("UPDATE") && !seenSet);
                        if (!partOf) flush();
                    }
                    if (t.Is("SELECT")) seenSelect = true;
                    if (t.Is("SET")) seenSet = true;
                }
                cur.Add(t);
            }
            flush();
            return statements;
        }

        private static string Statement(List<Tok> st)
        {
            Tok first = st[0];
            List<Tok> words = st.Where(t => t.Kind != Kind.Space).ToList();
            if (first.Is("DECLARE"))
            {
                string name = words[1].Text;
                if (words.Count > 2 && words[2].Is("TABLE"))
                {
                    List<Tok> columns = st.SkipWhile(t => t.Text != "(").ToList();
                    foreach (Tok t in columns.Where(t => t.Is("money")))
                        t.Text = "decimal(19,4)";
                    return "DROP TEMPORARY TABLE IF EXISTS " + name + ";\nCREATE TEMPORARY TABLE " + name + " " + Text(columns);
                }
                int eq = st.FindIndex(t => t.Text == "=");
                return "SET " + name + " = " + (eq < 0 ? "NULL" : Text(Expr(st.Skip(eq + 1).ToList())));
            }
            List<Tok> expr = Expr(st);
            if (first.Is("UPDATE"))
                return Update(expr);
            return Text(expr);
        }

        /// <summary>
        /// UPDATE target SET ... FROM list WHERE ... becomes UPDATE list SET ... WHERE ..., with the target added to the
        /// list when it is not one of its aliases.
        /// </summary>
        private static string Update(List<Tok> st)
        {
            int depth = 0, set = -1, from = -1, where = st.Count;
            for (int i = 0; i < st.Count; i++)
            {
                Tok t = st[i];
                if (t.Text == "(") depth++;
                else if (t.Text == ")") depth--;
                else if (depth == 0 && t.Is("SET") && set < 0) set = i;
                else if (depth == 0 && t.Is("FROM") && set >= 0 && from < 0) from = i;
                else if (depth == 0 && t.Is("WHERE") && from >= 0 && where == st.Count) where = i;
            }
            if (from < 0)
                return Text(st);
            string target = Text(st.GetRange(1, set - 1)).Trim();
            List<Tok> list = st.GetRange(from + 1, where - from - 1);
            bool isAlias = list.Any(t => t.Kind == Kind.Word && string.Equals(t.Text, target, StringComparison.OrdinalIgnoreCase));
            return "UPDATE " + (isAlias ? "" : target + ", ") + Text(list).Trim() + " "
                + Text(st.GetRange(set, from - set)) + Text(st.GetRange(where, st.Count - where));
        }

        /// <summary>
        /// Rewrites the expressions of a statement: TOP, ISNULL, GETDATE, CONVERT.
        /// </summary>
        private static List<Tok> Expr(List<Tok> st)
        {
            List<Tok> res = new List<Tok>();
            for (int i = 0; i < st.Count; i++)
            {
                Tok t = st[i];
                int next = NextNonSpace(st, i);
                if (t.Is("TOP") && next >= 0 && st[next].Kind == Kind.Num)
                {
                    // SELECT TOP n ... becomes SELECT ... LIMIT n at the end of that SELECT; TOP 100 PERCENT goes.
                    string count = st[next].Text;
                    int percent = NextNonSpace(st, next);
                    bool isPercent = percent >= 0 && st[percent].Is("PERCENT");
                    List<Tok> tail = st.Skip((isPercent ? percent : next) + 1).ToList();
                    int close = CloseOf(tail);
                    res.AddRange(Expr(tail.Take(close).ToList()));
                    // With PERCENT, the TOP clause is dropped whatever the number is, so every row
                    // comes back. SQL Server returns only that percentage of the rows.
                    if (!isPercent)
                        res.Add(new Tok(Kind.Word, " LIMIT " + count + " "));
                    res.AddRange(Expr(tail.Skip(close).ToList()));
                    return res;
                }
                // SQL Server's ISNULL returns the type of its first argument and truncates the
                // replacement to fit it. MariaDB's IFNULL returns the more general of the two
                // types, so a longer replacement value comes back whole here.
                if (t.Is("ISNULL") && next >= 0 && st[next].Text == "(")
                    res.Add(new Tok(Kind.Word, "IFNULL"));
                else if (t.Is("GETDATE") && next >= 0 && st[next].Text == "(")
                    res.Add(new Tok(Kind.Word, "NOW"));
                else if (t.Is("CONVERT") && next >= 0 && st[next].Text == "(")
                {
                    List<Tok> tail = st.Skip(next + 1).ToList();
                    int close = CloseOf(tail);
                    List<List<Tok>> args = Args(tail.Take(close).ToList());
                    // The program converts with style 111 (yyyy/mm/dd) only: a date to text, or such text back to a date.
                    string value = Text(Expr(args[1]));
                    // Any style argument is ignored. A target type that contains CHAR always gives
                    // yyyy/mm/dd, and any other target is cast to DATETIME. SQL Server applies the
                    // style it is given and converts to the named type.
                    res.Add(new Tok(Kind.Word, Text(args[0]).ToUpperInvariant().Contains("CHAR")
                        ? "DATE_FORMAT(" + value + ", '%Y/%m/%d')"
                        : "CAST(" + value + " AS DATETIME)"));
                    i = next + 1 + close;
                }
                else
                    res.Add(t);
            }
            return res;
        }

        private static int NextNonSpace(List<Tok> st, int i)
        {
            for (int j = i + 1; j < st.Count; j++)
                if (st[j].Kind != Kind.Space) return j;
            return -1;
        }

        /// <summary>
        /// Index of the ')' that closes the bracket the list starts inside (the list's length when there is none).
        /// </summary>
        private static int CloseOf(List<Tok> st)
        {
            int depth = 0;
            for (int i = 0; i < st.Count; i++)
            {
                if (st[i].Text == "(") depth++;
                else if (st[i].Text == ")" && depth-- == 0) return i;
            }
            return st.Count;
        }

        private static List<List<Tok>> Args(List<Tok> st)
        {
            List<List<Tok>> args = new List<List<Tok>> { new List<Tok>() };
            int depth = 0;
            foreach (Tok t in st)
            {
                if (t.Text == "(") depth++;
                else if (t.Text == ")") depth--;
                if (t.Text == "," && depth == 0) args.Add(new List<Tok>());
                else args[args.Count - 1].Add(t);
            }
            return args;
        }

        private static string Text(IEnumerable<Tok> toks)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Tok t in toks) sb.Append(t.Text);
            return sb.ToString();
        }

        #endregion
    }
}
