using System;
using System.Data;
using AutoMapper;
using MySqlConnector;

namespace approved.Tests
{
    /// <summary>
    /// Shared test fixture: the MariaDB stand-in's connection, plain SQL for arrange/assert, AutoMapper set up once.
    /// </summary>
    public static class Db
    {
        public static readonly string ConnStr = Environment.GetEnvironmentVariable("APPROVED_DB")
            ?? "Server=127.0.0.1;Port=3307;Database=dbo;User ID=root;Password=;AllowUserVariables=true;CharSet=utf8mb4";

        static Db()
        {
            Stubs.SqlServerStandIn.ConnectionString = ConnStr;
            Mapper.Initialize(cfg => cfg.AddProfile<approved.Interface.AutoMapperProfile.tsbApplyProfile>());
        }

        /// <summary>Runs SQL (several statements allowed) outside any ambient transaction.</summary>
        public static void Exec(string sql)
        {
            Rows(sql);
        }

        public static DataTable Rows(string sql)
        {
            using (var c = new MySqlConnection(ConnStr + ";AutoEnlist=false"))
            using (var da = new MySqlDataAdapter(sql, c))
            {
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public static object Val(string sql)
        {
            var dt = Rows(sql);
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        public static string Str(string sql)
        {
            return Convert.ToString(Val(sql));
        }

        /// <summary>The first column as ints, in the query's order.</summary>
        public static int[] Ints(string sql)
        {
            var l = new System.Collections.Generic.List<int>();
            foreach (DataRow r in Rows(sql).Rows) l.Add(Convert.ToInt32(r[0]));
            return l.ToArray();
        }

        /// <summary>Removes one test year's rows from the approved tables, so a test can run again on the same database.</summary>
        public static void Clear(int year)
        {
            string s = "";
            foreach (var t in new[] { "tsbApply", "tsbApplyDtl", "tsbDecide", "tsbDecideDtl" })
                s += "DELETE FROM " + t + " WHERE tsbYear=" + year + ";";
            foreach (var t in new[] { "actMain", "actVisa", "actMain1", "actMain2", "actVisa1", "actVisa2" })
                s += "DELETE FROM " + t + " WHERE acmYear=" + year + ";";
            Exec(s);
        }
    }
}
