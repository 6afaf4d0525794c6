/*
 * Runs queries shaped like the window's against the shipped bible.db, opened read-only, and checks
 * the books, chapters, verses, tagged text, word analysis, notes and search hits they return,
 * along with the rules about ids, types and lexicon coverage that those queries rely on. Most
 * tests go through rows, which opens a new connection for each call, binds named parameters and
 * returns each result row as an object array, so the tests share no state and can run in any
 * order. The last test builds the database in memory from bible.sql and compares it with the
 * shipped file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

namespace TorneVik.Tests
{
    /// <summary>
    /// Every job of Window1 ends in SQL against bible.db. These tests run each job's query as
    /// Window1.xaml.cs writes it against the shipped src/Files/bible.db.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Finds src/Files by going five directories up from the test output folder, so if that
        /// folder moves to another depth no test can find bible.db or bible.sql.
        /// </summary>
        static readonly string files = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/Files"));

        /// <summary>
        /// Each call opens its own read-only connection, so no query can change the shipped file,
        /// and it reads every row before the connection closes; each tuple name must match a
        /// placeholder in sql.
        /// </summary>
        static List<object[]> rows(string sql, params (string name, object value)[] args)
        {
            using (SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(files, "bible.db") + ";Mode=ReadOnly"))
            {
                cn.Open();
                SqliteCommand cmd = cn.CreateCommand();
                cmd.CommandText = sql;
                // AddWithValue takes the SQLite type from the CLR value, so an int argument binds
                // as an integer and compares equal to integer columns.
                foreach (var a in args) { cmd.Parameters.AddWithValue(a.name, a.value); }
                List<object[]> list = new List<object[]>();
                using (SqliteDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        object[] r = new object[rd.FieldCount];
                        // GetValues fills the array in select order; SQLite integers come back as
                        // long and text as string, which is why callers cast through long before
                        // int.
                        rd.GetValues(r);
                        list.Add(r);
                    }
                }
                return list;
            }
        }

        // the queries of get_sec_count, load_nstrunv_doc and get_testament
        static long sec_count(string engs, int chap)
        {
            // max returns one row even when nothing matches, and then the value is DBNull and the
            // cast throws; a match such as Gen chapter 1 gives 3.
            return (long)rows("select max(sec)  from nstrunv where engs like @engs and chap=@chap", ("@engs", engs + "%"), ("@chap", chap))[0][0];
        }

        static string verse(string table, string engs, int chap, int sec)
        {
            // The table name is joined into the text, so only the fixed names passed by these
            // tests go in; Single throws unless exactly one row has that book, chapter and verse,
            // and the selected sec is not read.
            return (string)rows("select txt, sec from " + table + " where engs like @engs and chap=@chap and sec=@sec",
                ("@engs", engs + "%"), ("@chap", chap), ("@sec", sec)).Single()[0];
        }

        static bool old_testament(string engs)
        {
            // Reads id from the first matching main row and takes id 39 or less as the old
            // testament, so Gen gives true and John false.
            return (long)rows("select engs, id from main where engs like @engs", ("@engs", engs + "%"))[0][1] <= 39;
        }

        // a tag as the loaders keep it ("<WH7225>" becomes "<7225>"), then padded as get_sn pads it
        static string sn(string tag)
        {
            // Strips the angle brackets and the letters W, A, T, H and G, so "<WH7225>" becomes
            // "7225" and pads it to "07225"; digits outside one to five characters give "", which
            // finds no lexicon rows and fails the calling assertion.
            string digits = Regex.Replace(tag, "[<>WATHG]", "");
            return digits.Length >= 1 && digits.Length <= 5 ? digits.PadLeft(5, '0') : "";
        }

        static void assert_lexicons(bool old, string snum)
        {
            // Old testament numbers must have at least one row in both hfhl and bdb under hsnum,
            // and the others in both gfhl and thayer under gsnum; a failure message names the
            // table and the number.
            string[] tables = old ? new[] { "hfhl", "bdb" } : new[] { "gfhl", "thayer" };
            string key = old ? "hsnum" : "gsnum";
            foreach (string t in tables)
            {
                Assert.True(rows("select txt from " + t + " where " + key + "=@snum order by " + key, ("@snum", snum)).Count > 0, t + " " + snum);
            }
        }

        [Fact]
        public void open_window_lists_books_and_shows_genesis_1()
        {
            var books = rows("select engs, engf, chinesef, chineses, sengs, id from main order by id");
            Assert.Equal(new[] { "Gen", "John" }, books.Select(r => (string)r[0]));
            Assert.Equal("創世記", books[0][2]);
            var chaps = rows("select distinct chap from nstrunv where engs like @engs order by chap", ("@engs", "Gen%"));
            Assert.Equal(new long[] { 1, 2 }, chaps.Select(r => (long)r[0]));
            Assert.Equal(3, sec_count("Gen", 1));
            Assert.Equal("起初，神創造天地。", verse("nstrunv", "Gen", 1, 1));
            Assert.Equal("創", rows("select chineses from main where engs like @engs", ("@engs", "Gen%"))[0][0]);
        }

        [Fact]
        public void choosing_a_book_lists_its_chapters()
        {
            var chaps = rows("select distinct chap from nstrunv where engs like @engs order by chap", ("@engs", "John%"));
            Assert.Equal(new long[] { 1, 3 }, chaps.Select(r => (long)r[0]));
            Assert.Equal(3, sec_count("John", 1));
            Assert.Equal("太初有道，道與神同在，道就是神。", verse("nstrunv", "John", 1, 1));
        }

        [Fact]
        public void choosing_a_chapter_shows_its_verses()
        {
            Assert.Equal(2, sec_count("Gen", 2));
            Assert.Equal("天地萬物都造齊了。", verse("nstrunv", "Gen", 2, 1));
            Assert.StartsWith("到第七日", verse("nstrunv", "Gen", 2, 2));
        }

        [Fact]
        public void shows_unv_and_kjv()
        {
            Assert.StartsWith("神愛世人", verse("nstrunv", "John", 3, 16));
            Assert.StartsWith("For God so loved the world", verse("nstrkjv", "John", 3, 16));
        }

        [Fact]
        public void strong_numbers_are_tagged_in_unv_and_kjv()
        {
            // The pattern collects each angle-bracket tag in order, so this checks both which tags
            // Gen 1:1 carries in unv and their sequence.
            Assert.Equal(new[] { "<WH7225>", "<WH430>", "<WH1254>", "<WH8064>", "<WH776>" },
                Regex.Matches(verse("unv", "Gen", 1, 1), "<[^>]*>").Select(m => m.Value));
            Assert.Contains("Word<WG3056>", verse("kjv", "John", 1, 1));
        }

        [Fact]
        public void hovering_a_strong_number_picks_the_lexicons_of_its_testament()
        {
            Assert.True(old_testament("Gen"));
            assert_lexicons(true, sn("<7225>"));
            Assert.False(old_testament("John"));
            assert_lexicons(false, sn("<3056>"));
        }

        [Fact]
        public void hovering_a_verse_shows_word_analysis_and_notes()
        {
            // The cast to object gives p the same tuple type as the params array, so it can be
            // passed alongside the other arguments.
            var p = ("@engs", (object)"Gen%");
            // The row with wid 0 carries the verse heading, and the rows with wid other than 0 are
            // its words in id order.
            var heading = rows("select word, exp from lparsing  where engs like @engs and  chap=@chap and  sec=@sec and  wid=0 order by id", p, ("@chap", 1), ("@sec", 1));
            Assert.StartsWith("בְּרֵאשִׁית", (string)heading.Single()[0]);
            var words = rows("select word, sn, wform, orig, exp, remark  from lparsing  where engs like @engs and  chap=@chap and  sec=@sec and  wid<>0 order by id", p, ("@chap", 1), ("@sec", 1));
            Assert.Equal(7, words.Count);
            // Every word form of Gen 1:1 must contain "12" and then, later, "21".
            Assert.All(words, w => Assert.Matches("12.+21", (string)w[2]));

            var g = rows("select word, sn, pro, wform, orig, exp, remark  from fhlwhparsing  where engs like @engs and  chap=@chap and  sec=@sec and  wid<>0 order by id", ("@engs", "John%"), ("@chap", 1), ("@sec", 1));
            Assert.Equal(17, g.Count);
            // Indexes count from 0 in id order, so g[2] is the third word; column 2 is pro and
            // column 3 is wform.
            Assert.Equal(new object[] { "n", "nsm" }, new[] { g[4][2], g[4][3] });
            Assert.Equal(new object[] { "v", "iai3s" }, new[] { g[2][2], g[2][3] });
            Assert.Equal(new object[] { "ra", "nsm" }, new[] { g[3][2], g[3][3] });
            Assert.Equal(new object[] { "c", "" }, new[] { g[5][2], g[5][3] });

            Assert.Equal("創世記", rows("select chinesef from main where engs like @engs", p)[0][0]);
            Assert.Single(comments("Gen", 1, 1));
        }

        static List<object[]> comments(string engs, int chap, int sec)
        {
            // Chapter and verse are packed as chap*1000+sec so that a range crossing chapters
            // compares as one number: Gen 1:3 gives 1003, which falls inside a note running from
            // 1:1 (1001) to 2:3 (2003); only tag 3 notes count.
            return rows("select txt from comment   where engs like @engs and (@chap*1000+@sec) >= (bchap*1000+bsec)  and (@chap*1000+@sec) <= (echap*1000+esec) and tag=@tag",
                ("@engs", engs + "%"), ("@chap", chap), ("@sec", sec), ("@tag", 3));
        }

        [Fact]
        public void every_sn_in_the_analysis_tables_has_lexicon_rows()
        {
            // Each sn value is wrapped in angle brackets so that sn pads it as it would a tag from
            // verse text; lparsing is checked against the old testament lexicons and fhlwhparsing
            // against the others.
            foreach (var r in rows("select sn from lparsing where wid<>0")) { assert_lexicons(true, sn("<" + r[0] + ">")); }
            foreach (var r in rows("select sn from fhlwhparsing where wid<>0")) { assert_lexicons(false, sn("<" + r[0] + ">")); }
        }

        [Fact]
        public void search_finds_verses_in_each_scope()
        {
            // Each row holds a query, a search term, and the books expected in the hits,
            // space-joined in the order they are first found; ids below 23146 form one scope and
            // the rest form the other.
            string[,] scopes = {
                { "select id, engs, chap, sec from nstrunv where txt like @st order by id", "神", "Gen John" },
                { "select id, engs, chap, sec from nstrunv where id < 23146 and txt like @st order by id", "神", "Gen" },
                { "select id, engs, chap, sec from nstrunv where id >= 23146 and txt like @st order by id", "神", "John" },
                { "select id, engs, chap, sec from nstrkjv where txt like @st order by id", "God", "Gen John" },
                { "select id, engs, chap, sec from nstrkjv where id < 23146 and txt like @st order by id", "God", "Gen" },
                { "select id, engs, chap, sec from nstrkjv where id >= 23146 and txt like @st order by id", "God", "John" },
            };
            for (int i = 0; i < scopes.GetLength(0); i++)
            {
                var hits = rows(scopes[i, 0], ("@st", "%" + scopes[i, 1] + "%"));
                // Distinct keeps first-seen order and hits come in id order, so "Gen John" also
                // requires that Gen's hits come first.
                Assert.Equal(scopes[i, 2], string.Join(" ", hits.Select(h => (string)h[1]).Distinct()));
                string table = scopes[i, 0].Contains("nstrunv") ? "nstrunv" : "nstrkjv";
                // Reads each hit again through verse to confirm that its text holds the term; the
                // chap and sec values come back as long and are narrowed to int.
                Assert.All(hits, h => Assert.Contains(scopes[i, 1], verse(table, (string)h[1], (int)(long)h[2], (int)(long)h[3])));
            }
        }

        [Fact]
        public void verse_ids_split_at_23146_and_agree_across_the_verse_tables()
        {
            foreach (string t in new[] { "nstrunv", "nstrkjv" })
            {
                // SQLite compares the two conditions as 0 or 1, so any row returned is a verse
                // whose id sits on the wrong side of 23146 for its book.
                Assert.Empty(rows("select v.id from " + t + " v join main m on v.engs=m.engs where (m.id <= 39) <> (v.id < 23146)"));
            }
            foreach (string t in new[] { "nstrkjv", "unv", "kjv" })
            {
                // Running except in both directions proves that each table has the same set of id,
                // book, chapter and verse keys as nstrunv, so an id found in one addresses the
                // same verse in the others.
                Assert.Empty(rows("select id, engs, chap, sec from nstrunv except select id, engs, chap, sec from " + t));
                Assert.Empty(rows("select id, engs, chap, sec from " + t + " except select id, engs, chap, sec from nstrunv"));
            }
        }

        [Fact]
        public void columns_hold_the_types_the_window_reads()
        {
            // Columns with these names must store integers and every other column must store text;
            // typeof looks at each stored value, so a number kept in a text column or a null
            // fails.
            string[] ints = { "id", "chap", "sec", "wid", "bchap", "bsec", "echap", "esec", "tag" };
            foreach (var t in rows("select name from sqlite_master where type='table'"))
            {
                foreach (var c in rows("select name from pragma_table_info(@t)", ("@t", t[0])))
                {
                    string type = ints.Contains((string)c[0]) ? "integer" : "text";
                    // Table and column names cannot be parameters, so they are joined into the
                    // text, while the expected type is bound.
                    Assert.Empty(rows("select * from " + t[0] + " where typeof(" + c[0] + ") <> @type", ("@type", type)));
                }
            }
        }

        [Fact]
        public void every_tag_in_unv_and_kjv_has_rows_in_both_lexicons_of_its_testament()
        {
            foreach (string t in new[] { "unv", "kjv" })
            {
                foreach (var r in rows("select engs, txt from " + t))
                {
                    // Each tag's testament comes from the book of its own row, so one tag number
                    // is checked against the lexicons of the book it occurs in.
                    foreach (Match m in Regex.Matches((string)r[1], "<[^>]*>")) { assert_lexicons(old_testament((string)r[0]), sn(m.Value)); }
                }
            }
        }

        [Fact]
        public void comment_lookup_takes_tag_3_notes_whose_range_holds_the_verse()
        {
            // Gen 1:3 falls inside the ranges of two tag 3 notes, Gen 2:2 inside one, and Gen 2:3
            // inside none.
            var notes = comments("Gen", 1, 3).Select(r => (string)r[0]).ToList();
            Assert.Equal(2, notes.Count);
            Assert.Contains(notes, n => n.StartsWith("創造的記載"));
            Assert.Contains(notes, n => n.StartsWith("神一說話"));
            Assert.Single(comments("Gen", 2, 2));
            Assert.Empty(comments("Gen", 2, 3));
            Assert.Single(comments("John", 1, 3));
        }

        [Fact]
        public void bible_db_holds_what_bible_sql_makes()
        {
            using (SqliteConnection cn = new SqliteConnection("Data Source=:memory:"))
            {
                cn.Open();
                SqliteCommand cmd = cn.CreateCommand();
                // The whole script runs as one command and builds a new database in memory, into
                // which the shipped file is then attached under the name shipped.
                cmd.CommandText = File.ReadAllText(Path.Combine(files, "bible.sql"));
                cmd.ExecuteNonQuery();
                cmd.CommandText = "attach database @db as shipped";
                cmd.Parameters.AddWithValue("@db", Path.Combine(files, "bible.db"));
                cmd.ExecuteNonQuery();
                // Comparing sqlite_master in both directions catches any table or index whose
                // name, type or definition text differs.
                List<string> diffs = new List<string> { "select type, name, sql from main.sqlite_master except select type, name, sql from shipped.sqlite_master",
                    "select type, name, sql from shipped.sqlite_master except select type, name, sql from main.sqlite_master" };
                // The table list comes from the shipped file through rows, so a table that exists
                // only in the script is caught by the schema comparison rather than by a row
                // comparison.
                foreach (var t in rows("select name from sqlite_master where type='table'"))
                {
                    diffs.Add("select * from main." + t[0] + " except select * from shipped." + t[0]);
                    diffs.Add("select * from shipped." + t[0] + " except select * from main." + t[0]);
                }
                foreach (string d in diffs)
                {
                    cmd.CommandText = d;
                    // Any row returned means the two databases differ, and the failure message is
                    // the query that found it.
                    using (SqliteDataReader rd = cmd.ExecuteReader()) { Assert.False(rd.Read(), d); }
                }
            }
        }
    }
}
