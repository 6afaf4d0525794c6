/*
 * Drives a WPF Bible-study window backed by one SQLite file. The constructor copies the database
 * and two fonts into place, then fills the book and search combo boxes. Choosing a book fills the
 * chapter list, and choosing a chapter rebuilds flow_doc1 with one small table per verse and per
 * checked version. Hovering a verse reference fills flow_doc3 with word parsing and flow_doc4 with
 * comment text; hovering a bracketed number fills flow_doc2 with lexicon entries. Every query
 * opens its own connection from p_connstr, and the only state kept between calls is two layer
 * flags and three cloned column definitions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace TorneVik
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        //create another clone column for layer0
        ColumnDefinition column1CloneForLayer0;
        /// <summary>
        /// The column2 clones come in a pair, one for layer0 and one for layer1, both in group
        /// "column2", so both lower layers reserve the width of the column they share with layer2;
        /// pane2Button_Click always adds or removes the pair together.
        /// </summary>
        ColumnDefinition column2CloneForLayer0;
        /// <summary>
        /// A ColumnDefinition instance can sit in only one grid's collection, which is why layer0
        /// and layer1 each need their own clone even though both join the same size group.
        /// </summary>
        ColumnDefinition column2CloneForLayer1;
        /// <summary>
        /// layer1_flag and layer2_flag are 1 while the matching clones are attached and the layer
        /// is visible, and 0 after the pane button hides it; each click reads the flag to decide
        /// whether to add or remove, so the flag must always agree with what is actually in the
        /// column collections.
        /// </summary>
        int layer1_flag;
        int layer2_flag;
        /// <summary>
        /// Connection string used by every query in this window; it names the same file that
        /// copy_files writes, so the copy must run before the first query opens it.
        /// </summary>
        string p_connstr = "Data Source=c:\\fhl\\bible.db; UseUTF8Encoding=True;";

        /// <summary>
        /// Order matters here: files are copied first, InitializeComponent creates the named
        /// controls, initial_component fills them from the database, and only then are the clones
        /// built and attached, with both panes starting visible and both flags at 1.
        /// </summary>
        public Window1()
        {
            //必須放在InitializeComponent()前
            copy_files();

            InitializeComponent();
            initial_component();

            //create the clones, make both them share the layer1’s column 2
            column1CloneForLayer0 = new ColumnDefinition();
            // Columns carrying the same SharedSizeGroup name take a common width across grids
            // inside one shared-size scope; these clones exist only to join the groups named
            // "column1" and "column2".
            column1CloneForLayer0.SharedSizeGroup = "column1";
            column2CloneForLayer0 = new ColumnDefinition();
            column2CloneForLayer0.SharedSizeGroup = "column2";
            column2CloneForLayer1 = new ColumnDefinition();
            column2CloneForLayer1.SharedSizeGroup = "column2";

            //initial layer1's visibility
            layer1.Visibility = Visibility.Visible;
            // Attaching this clone here pairs with layer1_flag = 1 set below; pane1Button_Click
            // later removes this same instance, so replacing it with a new object would leave the
            // old one attached.
            layer0.ColumnDefinitions.Add(column1CloneForLayer0);

            //initial layer2's visibility
            layer2.Visibility = Visibility.Visible;
            // Both column2 clones are attached together, matching layer2_flag = 1 below, so
            // pane2Button_Click can later remove both.
            layer0.ColumnDefinitions.Add(column2CloneForLayer0);
            layer1.ColumnDefinitions.Add(column2CloneForLayer1);
            layer1_flag = 1;
            layer2_flag = 1;
        }

        /// <summary>
        /// Fills cmbengs from the main table and cmb_search with six fixed scope entries, and
        /// checks chkunv so the first chapter shown includes at least one version. The cmbengs
        /// selection set at the end starts the chain that loads chapters and then verses.
        /// </summary>
        private void initial_component()
        {
            string sql = "";

            // Any refresh this causes before chapters are loaded stops at refresh_doc1's
            // empty-chapter check, so checking the box this early only leaves flow_doc1 blank.
            chkunv.IsChecked = true;

            //combo box
            string key, txtk;
            // The connection is opened and closed inside this method rather than shared, the same
            // pattern every query method in this window follows.
            SQLiteConnection cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);

            // Rows come back ordered by id, so the combo lists books in table order; only columns
            // 0 (engs) and 2 (chinesef) are read, the other selected columns are ignored.
            sql = "select engs, engf, chinesef, chineses, sengs, id from main order by id";
            cmdstar.CommandText = sql;
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    // Tag holds the trimmed engs code, which every later query turns into a prefix
                    // match (engs like code%), while Content is the display name the user picks
                    // from.
                    key = rdstar.GetString(0).Trim();
                    txtk = rdstar.GetString(2).Trim();
                    ComboBoxItem c = new ComboBoxItem();
                    c.Content = txtk;
                    c.Tag = key;
                    cmbengs.Items.Add(c);
                }
                // Setting Text to an item's content selects that item, and the resulting
                // SelectionChanged runs cmbengs_SelectionChanged to load chapters; when main
                // returns no rows nothing is selected and no chapters load.
                cmbengs.Text = "創世記";
            }
            rdstar.Close();
            cnstar.Close();

            //搜尋的下拉選單
            ComboBoxItem item_1 = new ComboBoxItem();
            // Each search scope is a ComboBoxItem whose Tag is one of six fixed strings;
            // btn_search compares the selected Tag against exactly these values, so a new scope
            // also needs a matching query branch there.
            item_1.Content = "和合本全部";
            item_1.Tag = "unv_all";
            cmb_search.Items.Add(item_1);

            ComboBoxItem item_2 = new ComboBoxItem();
            item_2.Content = "和合本舊約";
            item_2.Tag = "unv_old";
            cmb_search.Items.Add(item_2);

            ComboBoxItem item_3 = new ComboBoxItem();
            item_3.Content = "和合本新約";
            item_3.Tag = "unv_new";
            cmb_search.Items.Add(item_3);

            ComboBoxItem item_4 = new ComboBoxItem();
            item_4.Content = "KJV全部";
            item_4.Tag = "kjv_all";
            cmb_search.Items.Add(item_4);

            ComboBoxItem item_5 = new ComboBoxItem();
            item_5.Content = "KJV舊約";
            item_5.Tag = "kjv_old";
            cmb_search.Items.Add(item_5);

            ComboBoxItem item_6 = new ComboBoxItem();
            item_6.Content = "KJV新約";
            item_6.Tag = "kjv_new";
            cmb_search.Items.Add(item_6);

            // Selecting the first scope by its display text gives cmb_search a selected item
            // before the first search click, which btn_search needs to read a Tag.
            cmb_search.Text = "和合本全部";
        }

        /// <summary>
        /// Hover handler for the blue bracketed-number runs built by the verse loaders: it
        /// highlights the run, asks get_testament which group the book in the run's Tag belongs to,
        /// normalizes the run text through get_sn and fills flow_doc2 from the matching lexicon
        /// tables.
        /// </summary>
        private void RunOnDoc1SNMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            int t = 0;
            string sn_full;
            string sn;

            Run u = sender as Run;
            u.Background = new SolidColorBrush(Colors.Yellow);
            // The Tag holds the engs book code set by the loader, not the number; the number
            // itself comes from the run text two lines below.
            sn_full = u.Tag.ToString().Trim();
            // get_testament returns 1, 2 or 0; only 1 takes the first branch, so a book code
            // matching no main row falls through to load_strong_number_new along with 2.
            t = get_testament(sn_full);
            // u.Text is the number as displayed, for example <430> after the loader dropped the
            // letters inside the brackets; get_sn strips the brackets and pads it to 00430.
            sn = get_sn(u.Text);
            if (t == 1)
            {
                //舊約
                load_strong_number_old(sn);
            }
            else
            {
                //新約
                load_strong_number_new(sn);
            }
        }

        /// <summary>
        /// LightYellow is the background of the verse-text column, so restoring it makes the run
        /// blend back into its cell.
        /// </summary>
        private void RunOnDoc1SNMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Run u = sender as Run;
            u.Background = new SolidColorBrush(Colors.LightYellow);
        }

        /// <summary>
        /// Hover handler for number runs in the table built by load_lparsing. The sn cell text has
        /// no brackets, so they are added to give get_sn the shape it trims: 430 becomes
        /// &lt;430&gt; and then 00430.
        /// </summary>
        private void RunOnDoc3SNOTMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            string sn;

            Run u = sender as Run;
            u.Background = new SolidColorBrush(Colors.Yellow);
            sn = get_sn("<" + u.Text + ">");
            // Goes straight to load_strong_number_old because only load_lparsing attaches this
            // handler, so no get_testament lookup is needed.
            load_strong_number_old(sn);
        }

        /// <summary>
        /// LightYellow is the value column's background in the parsing table, so the highlight
        /// disappears without leaving a colored patch.
        /// </summary>
        private void RunOnDoc3SNOTMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Run u = sender as Run;
            u.Background = new SolidColorBrush(Colors.LightYellow);
        }
        /// <summary>
        /// Counterpart for number runs built by load_gparsing; same bracket wrapping, but the
        /// lookup always goes to load_strong_number_new.
        /// </summary>
        private void RunOnDoc3SNNTMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            string sn;

            Run u = sender as Run;
            u.Background = new SolidColorBrush(Colors.Yellow);
            sn = get_sn("<" + u.Text + ">");
            load_strong_number_new(sn);
        }

        /// <summary>
        /// Restores the value column's LightYellow, as in the other parsing-table leave handler.
        /// </summary>
        private void RunOnDoc3SNNTMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Run u = sender as Run;
            u.Background = new SolidColorBrush(Colors.LightYellow);
        }

        /// <summary>
        /// Hover handler for verse reference runs. The Tag must have the form engs:chap:sec; for
        /// X:3:16 the split gives X, 3 and 16, get_testament picks load_lparsing or load_gparsing
        /// to fill flow_doc3, and load_comment fills flow_doc4 for the same verse. Both panes are
        /// replaced on every hover.
        /// </summary>
        private void RunOnDoc1SecMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            string tag;
            string engsx;
            string chapx;
            string secx;
            int t;
            // tagx is passed to load_comment, which converts it to the integer 3 for its tag
            // filter, so only comment rows tagged 3 appear.
            string tagx = "3";

            Run u = sender as Run;
            u.Background = new SolidColorBrush(Colors.Yellow);
            tag = u.Tag.ToString();
            // The split needs at least three parts; the loaders build the Tag as engsx + ":" +
            // chapx + ":" + secx, which splits cleanly as long as the book code itself contains no
            // colon.
            string[] tagArr = tag.Split(':');
            engsx = tagArr[0];
            chapx = tagArr[1];
            secx = tagArr[2];
            // 0 (book not found in main) goes to load_gparsing along with 2, since only 1 is
            // tested.
            t = get_testament(engsx);
            if (t == 1)
            {
                //舊約
                load_lparsing(engsx, chapx, secx);
            }
            else
            {
                //新約
                load_gparsing(engsx, chapx, secx);
            }
            //每天讀經
            load_comment(engsx, chapx, secx, tagx);
        }

        /// <summary>
        /// White matches column 0 of the verse tables, where the reference runs sit, so the
        /// highlight is removed cleanly.
        /// </summary>
        private void RunOnDoc1SecMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Run u = sender as Run;
            u.Background = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Replaces flow_doc3 with the parsing of one verse from the lparsing table: a green
        /// heading, then rows with wid = 0 as stacked word and explanation paragraphs, then one
        /// two-column table in which every row with wid &lt;&gt; 0 becomes a block of label/value
        /// rows closed by a blank spacer row. One connection and one command serve both queries,
        /// with the three parameters bound once.
        /// </summary>
        private void load_lparsing(string engsx, string chapx, string secx)
        {
            string sql; 
            string wv = "";
            string wf = "";
            string w1 = "";
            string w2 = "";
            int n;
            int m;
            //start--word parsing
            SQLiteConnection cnstar;
            SQLiteDataReader rd;

            //flow_doc3
            FlowDocument myFlowDoc = new FlowDocument();
            flow_doc3.Document = myFlowDoc;

            Paragraph p2;
            p2 = new Paragraph();
            // get_chinesef opens its own short connection to fetch the book's full name; an
            // unknown code yields an empty name but the chapter and verse part of the heading
            // still shows.
            Run f0 = new Run(get_chinesef(engsx) + "  " + chapx + "章  " + secx + "節");
            f0.Foreground = new SolidColorBrush(Colors.Green);
            p2.Inlines.Add(f0);
            myFlowDoc.Blocks.Add(p2);

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // engs is matched as a prefix (code followed by %), chapter and verse as integers;
            // Convert.ToInt32 throws on text that is not a number, and that exception would come
            // out of the hover handler.
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));

            //字彙解釋
            sql = "select word, exp from lparsing  where engs like @engs and  chap=";
            sql = sql + "@chap and  sec=@sec and  wid=0 order by id";
            // wid = 0 rows become free paragraphs above the table, in id order; rows with any
            // other wid feed the per-word table further down.
            cmdstar.CommandText = sql;
            rd = cmdstar.ExecuteReader();
            if (rd.HasRows == true)
            {
                while (rd.Read() == true)
                {
                    wv = rd.GetString(0);
                    Paragraph h1 = new Paragraph();
                    // Right alignment suits the right-to-left script of the word, set in the
                    // Hebrew font at 20 points; the explanation paragraph under it stays
                    // left-aligned.
                    h1.TextAlignment = TextAlignment.Right;
                    Run r1 = new Run(wv);
                    r1.Foreground = new SolidColorBrush(Colors.Black);
                    r1.FontFamily = new FontFamily("COBSHebrew");
                    r1.FontSize = 20;
                    h1.Inlines.Add(r1);
                    myFlowDoc.Blocks.Add(h1);
                    //
                    wv = rd.GetString(1);
                    Paragraph h2 = new Paragraph();
                    h2.TextAlignment = TextAlignment.Left;
                    Run r2 = new Run(wv);
                    r2.Foreground = new SolidColorBrush(Colors.Black);
                    r2.FontSize = 16;
                    h2.Inlines.Add(r2);
                    myFlowDoc.Blocks.Add(h2);
                }
            }
            // Closing the reader frees the command so its CommandText can be swapped for the table
            // query while the three bound parameters stay in place.
            rd.Close();
            cmdstar.Cancel();

            //文字分析
            Table myTable1 = new Table();
            myFlowDoc.Blocks.Add(myTable1);

            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            // Column 0 is fixed at 70 units for the labels; column 1 takes the remaining width,
            // and its LightYellow background is what the number-run leave handler restores.
            myTable1.Columns[0].Width = new GridLength(70);
            myTable1.Columns[1].Background = Brushes.LightYellow;

            // Every row of every word goes into this single row group, RowGroups[0].
            myTable1.RowGroups.Add(new TableRowGroup());

            //字義及文法
            sql = "select word, sn, wform, orig, exp, remark  from lparsing  where engs like @engs and  chap=";
            sql = sql + "@chap and  sec=@sec and  wid<>0 order by id";
            // Columns are read by position: 0 word, 1 sn, 2 wform, 3 orig, 4 exp, 5 remark;
            // changing the select list means changing every GetString index below.
            cmdstar.CommandText = sql;
            rd = cmdstar.ExecuteReader();
            if (rd.HasRows == true)
            {
                while (rd.Read() == true)
                {
                    // Fresh paragraphs are created for each word because a Paragraph can belong to
                    // only one TableCell at a time.
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();
                    Paragraph p13 = new Paragraph();
                    Paragraph p14 = new Paragraph();
                    Paragraph p15 = new Paragraph();
                    Paragraph p16 = new Paragraph();
                    Paragraph p17 = new Paragraph();
                    Paragraph p18 = new Paragraph();
                    Paragraph p19 = new Paragraph();
                    Paragraph p20 = new Paragraph();
                    Paragraph p21 = new Paragraph();
                    Paragraph p22 = new Paragraph();
                    Paragraph p23 = new Paragraph();
                    Paragraph p24 = new Paragraph();
                    //左欄
                    wv = "原文字";
                    Run r11 = new Run(wv);
                    r11.FontSize = 14;
                    r11.Foreground = new SolidColorBrush(Colors.Black);
                    wv = rd.GetString(0);
                    Run r12 = new Run(wv);
                    r12.FontSize = 16;
                    r12.Foreground = new SolidColorBrush(Colors.Blue);
                    r12.FontFamily = new FontFamily("COBSHebrew");
                    p11.Inlines.Add(r11);
                    p18.Inlines.Add(r12);
                    // Only the word cell is right-aligned; the label cell next to it keeps the
                    // default alignment.
                    p18.TextAlignment = TextAlignment.Right;
                    //原文字
                    TableRow mytr11 = new TableRow();
                    mytr11.Cells.Add(new TableCell(p11));
                    mytr11.Cells.Add(new TableCell(p18));
                    myTable1.RowGroups[0].Rows.Add(mytr11);
                    //
                    wv = "SN";
                    Run r13 = new Run(wv);
                    r13.FontSize = 14;
                    r13.Foreground = new SolidColorBrush(Colors.Black);
                    wv = rd.GetString(1);
                    Run r14 = new Run(wv);
                    r14.FontSize = 14;
                    r14.Foreground = new SolidColorBrush(Colors.OrangeRed);
                    // This number run gets hover handlers that look it up through
                    // load_strong_number_old, replacing flow_doc2 while flow_doc3 stays as built.
                    r14.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc3SNOTMouseEnter);
                    r14.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc3SNOTMouseLeave);
                    p12.Inlines.Add(r13);
                    p13.Inlines.Add(r14);
                    //SN
                    TableRow mytr13 = new TableRow();
                    mytr13.Cells.Add(new TableCell(p12));
                    mytr13.Cells.Add(new TableCell(p13));
                    myTable1.RowGroups[0].Rows.Add(mytr13);
                    //
                    wv = "字彙分析";
                    Run r15 = new Run(wv);
                    r15.FontSize = 14;
                    r15.Foreground = new SolidColorBrush(Colors.Black);
                    p14.Inlines.Add(r15);
                    //轉換使用，完全非常重要的部份
                    wv = rd.GetString(2);
                    // wform mixes plain text with spans opened by the two characters 12 and closed
                    // by 21. Plain parts become black 14-point runs and enclosed parts blue
                    // 16-point runs in the Hebrew font; for ab12XY21c the loop emits ab, then XY
                    // in the Hebrew style, then c. m tracks whether a span is open, wf gathers
                    // characters, and w1/w2 hold the current and next character.
                    wf = "";
                    m = 0;
                    // n is advanced an extra step inside the loop whenever a two-character marker
                    // is consumed, so the loop's own increment then lands just past the marker.
                    for (n = 0; n <= wv.Length - 1; n++)
                    {
                        // At the last index there is no next character, so w2 keeps the value it
                        // had from the previous step.
                        if (n < wv.Length - 1)
                        {
                            w1 = wv.Substring(n, 1);
                            w2 = wv.Substring(n + 1, 1);
                        }
                        else
                        {
                            w1 = wv.Substring(n, 1);
                        }
                        // An opening marker counts only while no span is open (m == 0); the text
                        // gathered so far is flushed as plain text, even when empty, and w1 is
                        // cleared so no marker character is appended.
                        if (w1 == "1" & w2 == "2" & m == 0)
                        {
                            m = 1;
                            Run r17 = new Run(wf);
                            r17.FontSize = 14;
                            r17.Foreground = new SolidColorBrush(Colors.Black);
                            p16.Inlines.Add(r17);
                            n = n + 1;
                            w1 = "";
                            wf = "";
                        }
                        // A closing marker counts only inside a span; the gathered text goes out
                        // in the Hebrew style and gathering restarts from empty.
                        if (w1 == "2" & w2 == "1" & m == 1)
                        {
                            m = 0;
                            Run r18 = new Run(wf);
                            r18.FontSize = 16;
                            r18.Foreground = new SolidColorBrush(Colors.Blue);
                            r18.FontFamily = new FontFamily("COBSHebrew");
                            p16.Inlines.Add(r18);
                            n = n + 1;
                            w1 = "";
                            wf = "";
                        }
                        // On the last index the pending text plus the current character is flushed
                        // as plain text; text inside a span that was never closed also comes out
                        // plain here. For 12X21 the closing marker ends the string, so this flush
                        // adds an empty run.
                        if (n == wv.Length - 1)
                        {
                            wf = wf + w1;
                            Run r19 = new Run(wf);
                            r19.FontSize = 14;
                            r19.Foreground = new SolidColorBrush(Colors.Black);
                            p16.Inlines.Add(r19);
                        }
                        // After the final flush this append has no visible effect because the loop
                        // ends.
                        wf = wf + w1;
                    }
                    //文字分析
                    TableRow mytr14 = new TableRow();
                    mytr14.Cells.Add(new TableCell(p14));
                    mytr14.Cells.Add(new TableCell(p16));
                    myTable1.RowGroups[0].Rows.Add(mytr14);
                    //
                    wv = "原型";
                    Run r21 = new Run(wv);
                    r21.FontSize = 14;
                    r21.Foreground = new SolidColorBrush(Colors.Black);
                    // orig is shown as one run in the Hebrew font with no marker parsing.
                    wv = rd.GetString(3);
                    Run r22 = new Run(wv);
                    r22.FontSize = 16;
                    r22.Foreground = new SolidColorBrush(Colors.Blue);
                    r22.FontFamily = new FontFamily("COBSHebrew");
                    p15.Inlines.Add(r21);
                    p17.Inlines.Add(r22);
                    //原型
                    TableRow mytr15 = new TableRow();
                    mytr15.Cells.Add(new TableCell(p15));
                    mytr15.Cells.Add(new TableCell(p17));
                    myTable1.RowGroups[0].Rows.Add(mytr15);

                    //
                    wv = "原型簡義";
                    Run r23 = new Run(wv);
                    r23.FontSize = 14;
                    r23.Foreground = new SolidColorBrush(Colors.Black);
                    wv = rd.GetString(4);
                    Run r24 = new Run(wv);
                    r24.FontSize = 14;
                    r24.Foreground = new SolidColorBrush(Colors.Black);
                    p19.Inlines.Add(r23);
                    p21.Inlines.Add(r24);
                    //原型簡義
                    TableRow mytr16 = new TableRow();
                    mytr16.Cells.Add(new TableCell(p19));
                    mytr16.Cells.Add(new TableCell(p21));
                    myTable1.RowGroups[0].Rows.Add(mytr16);

                    //
                    wv = "備註";
                    Run r25 = new Run(wv);
                    r25.FontSize = 14;
                    r25.Foreground = new SolidColorBrush(Colors.Black);
                    p20.Inlines.Add(r25);
                    //轉換使用，完全非常重要的部份
                    wv = rd.GetString(5);
                    // remark goes through the same 12/21 marker rules as wform, writing into p23
                    // instead of p16.
                    wf = "";
                    m = 0;
                    for (n = 0; n <= wv.Length - 1; n++)
                    {
                        if (n < wv.Length - 1)
                        {
                            w1 = wv.Substring(n, 1);
                            w2 = wv.Substring(n + 1, 1);
                        }
                        else
                        {
                            w1 = wv.Substring(n, 1);
                        }
                        if (w1 == "1" & w2 == "2" & m == 0)
                        {
                            m = 1;
                            Run r27 = new Run(wf);
                            r27.FontSize = 14;
                            r27.Foreground = new SolidColorBrush(Colors.Black);
                            p23.Inlines.Add(r27);
                            n = n + 1;
                            w1 = "";
                            wf = "";
                        }
                        if (w1 == "2" & w2 == "1" & m == 1)
                        {
                            m = 0;
                            Run r28 = new Run(wf);
                            r28.FontSize = 16;
                            r28.Foreground = new SolidColorBrush(Colors.Blue);
                            r28.FontFamily = new FontFamily("COBSHebrew");
                            p23.Inlines.Add(r28);
                            n = n + 1;
                            w1 = "";
                            wf = "";
                        }
                        if (n == wv.Length - 1)
                        {
                            wf = wf + w1;
                            Run r29 = new Run(wf);
                            r29.FontSize = 14;
                            r29.Foreground = new SolidColorBrush(Colors.Black);
                            p23.Inlines.Add(r29);
                        }
                        wf = wf + w1;
                    }
                    //備註
                    TableRow mytr17 = new TableRow();
                    mytr17.Cells.Add(new TableCell(p20));
                    mytr17.Cells.Add(new TableCell(p23));
                    myTable1.RowGroups[0].Rows.Add(mytr17);

                    //
                    wv = "";
                    // The last row of each word block holds two empty runs on white, giving a
                    // visible gap between words; its value cell gets a white background so the
                    // LightYellow column color does not show through.
                    Run r30 = new Run(wv);
                    r30.FontSize = 14;
                    r30.Foreground = new SolidColorBrush(Colors.Black);
                    r30.Background = new SolidColorBrush(Colors.White);
                    wv = "";
                    Run r31 = new Run(wv);
                    r31.FontSize = 14;
                    r31.Foreground = new SolidColorBrush(Colors.Black);
                    r31.Background = new SolidColorBrush(Colors.White);
                    p22.Inlines.Add(r30);
                    p24.Inlines.Add(r31);
                    //
                    TableRow mytr18 = new TableRow();
                    mytr18.Cells.Add(new TableCell(p22));
                    TableCell tc1 = new TableCell(p24);
                    tc1.Background = new SolidColorBrush(Colors.White);
                    mytr18.Cells.Add(tc1);
                    myTable1.RowGroups[0].Rows.Add(mytr18);
                }
            }
            // The reader is closed before the connection, and the command is only reused between
            // the two queries.
            rd.Close();
            cmdstar.Cancel();
            cnstar.Close();
        }

        /// <summary>
        /// Counterpart of load_lparsing over the fhlwhparsing table: the same heading, free
        /// paragraphs for wid = 0 and label/value table, but words are left-aligned in the Greek
        /// font, number runs open load_strong_number_new, and an extra part-of-speech column (pro)
        /// chooses how the wform code is spelled out instead of marker parsing.
        /// </summary>
        private void load_gparsing(string engsx, string chapx, string secx)
        {
            string sql;
            string wv = "";
            string tp = "";
            string wf = "";
            string w1 = "";
            string w2 = "";
            int n;
            int m;
            // p holds the trimmed length of the wform code; each position is decoded only when the
            // code is long enough to have it.
            int p;
            //start--word parsing
            SQLiteConnection cnstar;
            SQLiteDataReader rd;

            //flow_doc3
            FlowDocument myFlowDoc = new FlowDocument();
            flow_doc3.Document = myFlowDoc;

            Paragraph p2;
            p2 = new Paragraph();
            Run f0 = new Run(get_chinesef(engsx) + "  " + chapx + "章  " + secx + "節");
            f0.Foreground = new SolidColorBrush(Colors.Green);
            p2.Inlines.Add(f0);
            myFlowDoc.Blocks.Add(p2);

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // Same binding as load_lparsing: prefix match on the book code, integer chapter and
            // verse.
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));

            //字彙解釋
            sql = "select word, exp from fhlwhparsing  where engs like @engs and  chap=";
            sql = sql + "@chap and  sec=@sec and  wid=0 order by id";
            cmdstar.CommandText = sql;
            rd = cmdstar.ExecuteReader();
            if (rd.HasRows == true)
            {
                while (rd.Read() == true)
                {
                    wv = rd.GetString(0);
                    Paragraph h1 = new Paragraph();
                    // Left-aligned, unlike the right-aligned words in load_lparsing.
                    h1.TextAlignment = TextAlignment.Left;
                    Run r1 = new Run(wv);
                    r1.Foreground = new SolidColorBrush(Colors.Black);
                    r1.FontFamily = new FontFamily("COBSGreek");
                    r1.FontSize = 20;
                    h1.Inlines.Add(r1);
                    myFlowDoc.Blocks.Add(h1);
                    //
                    wv = rd.GetString(1);
                    Paragraph h2 = new Paragraph();
                    h2.TextAlignment = TextAlignment.Left;
                    Run r2 = new Run(wv);
                    r2.Foreground = new SolidColorBrush(Colors.Black);
                    r2.FontSize = 16;
                    h2.Inlines.Add(r2);
                    myFlowDoc.Blocks.Add(h2);
                }
            }
            rd.Close();
            cmdstar.Cancel();

            //文字分析
            Table myTable1 = new Table();
            myFlowDoc.Blocks.Add(myTable1);

            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            myTable1.Columns[0].Width = new GridLength(70);
            myTable1.Columns[1].Background = Brushes.LightYellow;

            myTable1.RowGroups.Add(new TableRowGroup());

            //新約字義及文法
            sql = "select word, sn, pro, wform, orig, exp, remark  from fhlwhparsing  where engs like @engs and  chap=";
            sql = sql + "@chap and  sec=@sec and  wid<>0 order by id";
            // Columns by position: 0 word, 1 sn, 2 pro, 3 wform, 4 orig, 5 exp, 6 remark; pro and
            // wform are read raw and decoded below.
            cmdstar.CommandText = sql;
            rd = cmdstar.ExecuteReader();
            if (rd.HasRows == true)
            {
                while (rd.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();
                    Paragraph p13 = new Paragraph();
                    Paragraph p14 = new Paragraph();
                    Paragraph p15 = new Paragraph();
                    Paragraph p16 = new Paragraph();
                    Paragraph p17 = new Paragraph();
                    Paragraph p18 = new Paragraph();
                    Paragraph p19 = new Paragraph();
                    Paragraph p20 = new Paragraph();
                    Paragraph p21 = new Paragraph();
                    Paragraph p22 = new Paragraph();
                    Paragraph p23 = new Paragraph();
                    Paragraph p24 = new Paragraph();
                    Paragraph p25 = new Paragraph();
                    Paragraph p26 = new Paragraph();
                    //左欄
                    wv = "原文字";
                    Run r11 = new Run(wv);
                    r11.FontSize = 14;
                    r11.Foreground = new SolidColorBrush(Colors.Black);
                    wv = rd.GetString(0);
                    Run r12 = new Run(wv);
                    r12.FontSize = 16;
                    r12.Foreground = new SolidColorBrush(Colors.Blue);
                    r12.FontFamily = new FontFamily("COBSGreek");
                    p11.Inlines.Add(r11);
                    p18.Inlines.Add(r12);
                    p18.TextAlignment = TextAlignment.Left;
                    //原文字
                    TableRow mytr11 = new TableRow();
                    mytr11.Cells.Add(new TableCell(p11));
                    mytr11.Cells.Add(new TableCell(p18));
                    myTable1.RowGroups[0].Rows.Add(mytr11);
                    //
                    wv = "SN";
                    Run r13 = new Run(wv);
                    r13.FontSize = 14;
                    r13.Foreground = new SolidColorBrush(Colors.Black);
                    wv = rd.GetString(1);
                    Run r14 = new Run(wv);
                    r14.FontSize = 14;
                    r14.Foreground = new SolidColorBrush(Colors.OrangeRed);
                    // Hovering this number replaces flow_doc2 through load_strong_number_new.
                    r14.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc3SNNTMouseEnter);
                    r14.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc3SNNTMouseLeave);
                    p12.Inlines.Add(r13);
                    p13.Inlines.Add(r14);
                    //SN
                    TableRow mytr13 = new TableRow();
                    mytr13.Cells.Add(new TableCell(p12));
                    mytr13.Cells.Add(new TableCell(p13));
                    myTable1.RowGroups[0].Rows.Add(mytr13);
                    //
                    //詞性
                    wv = "詞性";
                    Run r15 = new Run(wv);
                    r15.FontSize = 14;
                    r15.Foreground = new SolidColorBrush(Colors.Black);
                    // tp keeps the raw part-of-speech code because the wform decoding further down
                    // branches on it; wv is overwritten with a display label. A code outside this
                    // list leaves wv holding the heading label text, so that text also shows in
                    // the value cell.
                    tp = rd.GetString(2);
                    if (tp == "n") { wv = "名詞"; }
                    else if (tp == "v") { wv = "動詞"; }
                    else if (tp == "a") { wv = "形容詞"; }
                    else if (tp == "r") { wv = "代名詞"; }
                    else if (tp == "rp") { wv = "人稱代名詞"; }
                    else if (tp == "rd") { wv = "指示代名詞"; }
                    else if (tp == "ri") { wv = "疑問代名詞"; }
                    else if (tp == "rr") { wv = "關係代名詞"; }
                    else if (tp == "ru") { wv = "不定代名詞"; }
                    else if (tp == "rf") { wv = "反身代名詞"; }
                    else if (tp == "ra") { wv = "冠詞"; }
                    else if (tp == "c") { wv = "連接詞"; }
                    else if (tp == "x") { wv = "連接詞，助語字"; }
                    else if (tp == "i") { wv = "感嘆詞"; }
                    else if (tp == "p") { wv = "介繫詞"; }
                    else if (tp == "d") { wv = "副詞"; }
                    else if (tp == "drp") { wv = "副詞加人稱代名詞"; }
                    else if (tp == "t") { wv = "質詞"; }
                    Run r16 = new Run(wv);
                    r16.FontSize = 14;
                    r16.Foreground = new SolidColorBrush(Colors.Black);
                    p14.Inlines.Add(r15);
                    p17.Inlines.Add(r16);
                    //詞性
                    TableRow mytr14 = new TableRow();
                    mytr14.Cells.Add(new TableCell(p14));
                    mytr14.Cells.Add(new TableCell(p17));
                    myTable1.RowGroups[0].Rows.Add(mytr14);

                    //
                    wv = "字彙分析";
                    Run r17 = new Run(wv);
                    r17.FontSize = 14;
                    r17.Foreground = new SolidColorBrush(Colors.Black);
                    // wf starts as the label text; when tp is outside the noun/pronoun/article,
                    // verb and adjective groups none of the branches below reset it, so the label
                    // text becomes the value as well.
                    wf = wv;
                    //轉換使用
                    wv = rd.GetString(3);
                    // Nouns, all pronoun codes and the article share one layout: position 1 case,
                    // 2 number, 3 gender, 4 person; each known letter appends a space-separated
                    // label, and an unknown letter appends nothing.
                    if (tp == "n" || tp == "r" || tp == "rp" || tp == "rd" || tp == "ri" || tp == "rr" || tp == "ru" || tp == "rf" || tp == "ra")
                    {
                        //名詞與代名詞
                        wf = "";
                        // The trimmed length guards the Substring calls: a two-letter code such as
                        // ns yields only the case and number labels.
                        p = wv.Trim().Length;
                        if (p >= 1)
                        {
                            w1 = wv.Substring(0, 1);
                            if (w1 == "n") { wf = "主格"; }
                            else if (w1 == "g") { wf = "所有格"; }
                            else if (w1 == "d") { wf = "間接受格"; }
                            else if (w1 == "a") { wf = "直接受格"; }
                            else if (w1 == "v") { wf = "呼格"; }
                        }
                        if (p >= 2)
                        {
                            w1 = wv.Substring(1, 1);
                            if (w1 == "s") { wf = wf + " 單數"; }
                            else if (w1 == "p") { wf = wf + " 複數"; }
                            else if (w1 == "d") { wf = wf + " 雙數"; }
                        }
                        if (p >= 3)
                        {
                            w1 = wv.Substring(2, 1);
                            if (w1 == "m") { wf = wf + " 陽性"; }
                            else if (w1 == "f") { wf = wf + " 陰性"; }
                            else if (w1 == "n") { wf = wf + " 中性"; }
                        }
                        if (p >= 4)
                        {
                            w1 = wv.Substring(3, 1);
                            if (w1 == "1") { wf = wf + " 第一人稱"; }
                            else if (w1 == "2") { wf = wf + " 第二人稱"; }
                            else if (w1 == "3") { wf = wf + " 第三人稱"; }
                        }
                    }
                    // Verbs read position 1 as tense, 2 as voice, 3 as mood. After that the branch
                    // depends only on length: exactly six characters are read as case, number and
                    // gender at positions 4 to 6, any other length as person at 4 and number at 5.
                    // So aai3s gives five labels, and papnsm gives tense, voice, mood, case,
                    // number and gender.
                    if (tp == "v")
                    {
                        wf = "";
                        p = wv.Trim().Length;
                        if (p >= 1)
                        {
                            w1 = wv.Substring(0, 1);
                            if (w1 == "p") { wf = "現在"; }
                            else if (w1 == "i") { wf = "不完成"; }
                            else if (w1 == "f") { wf = "未來"; }
                            else if (w1 == "a") { wf = "第一簡單過去"; }
                            else if (w1 == "b") { wf = "第二簡單過去"; }
                            else if (w1 == "e") { wf = "過去(在無法區分時使用)"; }
                            else if (w1 == "x") { wf = "第一完成"; }
                            else if (w1 == "c") { wf = "第二完成"; }
                            else if (w1 == "d") { wf = "完成(在無法區分或不須區分時使用)"; }
                            else if (w1 == "y") { wf = "過去完成"; }
                        }
                        if (p >= 2)
                        {
                            w1 = wv.Substring(1, 1);
                            if (w1 == "a") { wf = wf + " 主動"; }
                            else if (w1 == "m") { wf = wf + " 關身"; }
                            else if (w1 == "p") { wf = wf + " 被動"; }
                            else if (w1 == "n") { wf = wf + " 關身形主動意"; }
                            else if (w1 == "o") { wf = wf + " 被動形主動意"; }
                        }
                        if (p >= 3)
                        {
                            w1 = wv.Substring(2, 1);
                            if (w1 == "i") { wf = wf + " 直說語氣"; }
                            else if (w1 == "d") { wf = wf + " 命令語氣"; }
                            else if (w1 == "s") { wf = wf + " 假設語氣"; }
                            else if (w1 == "o") { wf = wf + " 期望語氣"; }
                            else if (w1 == "n") { wf = wf + " 不定詞"; }
                            else if (w1 == "p") { wf = wf + " 分詞"; }
                        }
                        // The three Substring calls here need no extra length checks: p is exactly
                        // 6, and the untrimmed wv is at least as long as its trimmed form.
                        if (p == 6)
                        {
                            //分詞
                            w1 = wv.Substring(3, 1);
                            if (w1 == "n") { wf = wf + " 主格"; }
                            else if (w1 == "g") { wf = wf + " 所有格"; }
                            else if (w1 == "d") { wf = wf + " 間接受格"; }
                            else if (w1 == "a") { wf = wf + " 直接受格"; }
                            else if (w1 == "v") { wf = wf + " 呼格"; }
                            w1 = wv.Substring(4, 1);
                            if (w1 == "s") { wf = wf + " 單數"; }
                            else if (w1 == "p") { wf = wf + " 複數"; }
                            else if (w1 == "d") { wf = wf + " 雙數"; }
                            w1 = wv.Substring(5, 1);
                            if (w1 == "m") { wf = wf + " 陽性"; }
                            else if (w1 == "f") { wf = wf + " 陰性"; }
                            else if (w1 == "n") { wf = wf + " 中性"; }
                        }
                        else
                        {
                            if (p >= 4)
                            {
                                w1 = wv.Substring(3, 1);
                                if (w1 == "1") { wf = wf + " 第一人稱"; }
                                else if (w1 == "2") { wf = wf + " 第二人稱"; }
                                else if (w1 == "3") { wf = wf + " 第三人稱"; }
                            }
                            if (p >= 5)
                            {
                                w1 = wv.Substring(4, 1);
                                if (w1 == "s") { wf = wf + " 單數"; }
                                else if (w1 == "p") { wf = wf + " 複數"; }
                                else if (w1 == "d") { wf = wf + " 雙數"; }
                            }
                        }
                    }
                    // Adjectives use the noun layout for case, number and gender, then position 4
                    // for degree (c or s); any other fourth letter adds nothing.
                    if (tp == "a")
                    {
                        wf = "";
                        p = wv.Trim().Length;
                        if (p >= 1)
                        {
                            w1 = wv.Substring(0, 1);
                            if (w1 == "n") { wf = "主格"; }
                            else if (w1 == "g") { wf = "所有格"; }
                            else if (w1 == "d") { wf = "間接受格"; }
                            else if (w1 == "a") { wf = "直接受格"; }
                            else if (w1 == "v") { wf = "呼格"; }
                        }
                        if (p >= 2)
                        {
                            w1 = wv.Substring(1, 1);
                            if (w1 == "s") { wf = wf + " 單數"; }
                            else if (w1 == "p") { wf = wf + " 複數"; }
                            else if (w1 == "d") { wf = wf + " 雙數"; }
                        }
                        if (p >= 3)
                        {
                            w1 = wv.Substring(2, 1);
                            if (w1 == "m") { wf = wf + " 陽性"; }
                            else if (w1 == "f") { wf = wf + " 陰性"; }
                            else if (w1 == "n") { wf = wf + " 中性"; }
                        }
                        if (p >= 4)
                        {
                            w1 = wv.Substring(3, 1);
                            if (w1 == "c") { wf = wf + " 比較級"; }
                            else if (w1 == "s") { wf = wf + " 最高級"; }
                        }
                    }
                    // The decoded text, or the fallback label, becomes one plain 14-point run in
                    // the value cell.
                    Run r18 = new Run(wf);
                    r18.FontSize = 14;
                    r18.Foreground = new SolidColorBrush(Colors.Black);
                    p15.Inlines.Add(r17);
                    p19.Inlines.Add(r18);
                    //文字分析
                    TableRow mytr15 = new TableRow();
                    mytr15.Cells.Add(new TableCell(p15));
                    mytr15.Cells.Add(new TableCell(p19));
                    myTable1.RowGroups[0].Rows.Add(mytr15);

                    //
                    wv = "原型";
                    Run r19 = new Run(wv);
                    r19.FontSize = 14;
                    r19.Foreground = new SolidColorBrush(Colors.Black);
                    // orig is shown in the Greek font without decoding.
                    wv = rd.GetString(4);
                    Run r20 = new Run(wv);
                    r20.FontSize = 16;
                    r20.Foreground = new SolidColorBrush(Colors.Blue);
                    r20.FontFamily = new FontFamily("COBSGreek");
                    p16.Inlines.Add(r19);
                    p22.Inlines.Add(r20);
                    //原型
                    TableRow mytr16 = new TableRow();
                    mytr16.Cells.Add(new TableCell(p16));
                    mytr16.Cells.Add(new TableCell(p22));
                    myTable1.RowGroups[0].Rows.Add(mytr16);

                    //
                    wv = "原型簡義";
                    Run r21 = new Run(wv);
                    r21.FontSize = 14;
                    r21.Foreground = new SolidColorBrush(Colors.Black);
                    wv = rd.GetString(5);
                    Run r22 = new Run(wv);
                    r22.FontSize = 14;
                    r22.Foreground = new SolidColorBrush(Colors.Black);
                    p20.Inlines.Add(r21);
                    p24.Inlines.Add(r22);
                    //原型簡義
                    TableRow mytr17 = new TableRow();
                    mytr17.Cells.Add(new TableCell(p20));
                    mytr17.Cells.Add(new TableCell(p24));
                    myTable1.RowGroups[0].Rows.Add(mytr17);

                    //
                    wv = "備註";
                    Run r23 = new Run(wv);
                    r23.FontSize = 14;
                    r23.Foreground = new SolidColorBrush(Colors.Black);
                    p21.Inlines.Add(r23);
                    //轉換使用，完全非常重要的部份
                    wv = rd.GetString(6);
                    // remark goes through the same 12/21 marker parser as in load_lparsing, with
                    // enclosed spans in the Greek font; xx12YY21 yields xx plain, YY Greek, then
                    // an empty plain run because the closing marker ends the string.
                    wf = "";
                    m = 0;
                    for (n = 0; n <= wv.Length - 1; n++)
                    {
                        if (n < wv.Length - 1)
                        {
                            w1 = wv.Substring(n, 1);
                            w2 = wv.Substring(n + 1, 1);
                        }
                        else
                        {
                            w1 = wv.Substring(n, 1);
                        }
                        if (w1 == "1" & w2 == "2" & m == 0)
                        {
                            m = 1;
                            Run r25 = new Run(wf);
                            r25.FontSize = 14;
                            r25.Foreground = new SolidColorBrush(Colors.Black);
                            p25.Inlines.Add(r25);
                            n = n + 1;
                            w1 = "";
                            wf = "";
                        }
                        if (w1 == "2" & w2 == "1" & m == 1)
                        {
                            m = 0;
                            Run r26 = new Run(wf);
                            r26.FontSize = 16;
                            r26.Foreground = new SolidColorBrush(Colors.Blue);
                            r26.FontFamily = new FontFamily("COBSGreek");
                            p25.Inlines.Add(r26);
                            n = n + 1;
                            w1 = "";
                            wf = "";
                        }
                        if (n == wv.Length - 1)
                        {
                            wf = wf + w1;
                            Run r27 = new Run(wf);
                            r27.FontSize = 14;
                            r27.Foreground = new SolidColorBrush(Colors.Black);
                            p25.Inlines.Add(r27);
                        }
                        wf = wf + w1;
                    }
                    //備註
                    TableRow mytr18 = new TableRow();
                    mytr18.Cells.Add(new TableCell(p21));
                    mytr18.Cells.Add(new TableCell(p25));
                    myTable1.RowGroups[0].Rows.Add(mytr18);

                    //
                    wv = "";
                    // Spacer row with a white value cell, as in load_lparsing; here the label
                    // paragraph is p26 and the value paragraph p23.
                    Run r28 = new Run(wv);
                    r28.FontSize = 14;
                    r28.Foreground = new SolidColorBrush(Colors.Black);
                    r28.Background = new SolidColorBrush(Colors.White);
                    wv = "";
                    Run r29 = new Run(wv);
                    r29.FontSize = 14;
                    r29.Foreground = new SolidColorBrush(Colors.Black);
                    r29.Background = new SolidColorBrush(Colors.White);
                    p26.Inlines.Add(r28);
                    p23.Inlines.Add(r29);
                    //
                    TableRow mytr19 = new TableRow();
                    mytr19.Cells.Add(new TableCell(p26));
                    TableCell tc1 = new TableCell(p23); 
                    tc1.Background = new SolidColorBrush(Colors.White);
                    mytr19.Cells.Add(tc1);
                    myTable1.RowGroups[0].Rows.Add(mytr19);
                }
            }
            rd.Close();
            cmdstar.Cancel();
            cnstar.Close();
        }

        /// <summary>
        /// Replaces flow_doc2 with the entries for one number: a green heading showing the number
        /// as passed, then every txt row from hfhl and then from bdb whose hsnum equals it, each as
        /// a white 12-point paragraph. The number must already be in the padded form get_sn
        /// produces, because the match is plain equality.
        /// </summary>
        private void load_strong_number_old(string snx)
        {
            FlowDocument myFlowDoc = new FlowDocument();
            flow_doc2.Document = myFlowDoc;

            Paragraph p0;
            p0 = new Paragraph();
            Run u0 = new Run(snx);
            u0.Foreground = new SolidColorBrush(Colors.Green);
            p0.Inlines.Add(u0);

            myFlowDoc.Blocks.Add(p0);

            string sql = ""; 
            string txt = ""; 
            
            SQLiteConnection cnstar = new SQLiteConnection(p_connstr);

            cnstar.Open();
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // @snum stays bound across both queries because the same command object is reused.
            cmdstar.Parameters.AddWithValue("@snum", snx);

            //解經工具書
            sql = "select txt from hfhl where hsnum=@snum order by hsnum";
            // Rows from hfhl appear above rows from bdb only because this query runs first;
            // swapping the two blocks swaps the display order.
            cmdstar.CommandText = sql;
            rdstar = cmdstar.ExecuteReader();
            // No rows leaves just the heading; nothing else signals a miss.
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    txt = rdstar.GetString(0);
                    Paragraph p1 = new Paragraph();
                    Run u1 = new Run(txt);
                    u1.Foreground = new SolidColorBrush(Colors.Black);
                    u1.FontSize=12;
                    p1.Inlines.Add(u1);
                    p1.Background = new SolidColorBrush(Colors.White);
                    myFlowDoc.Blocks.Add(p1);
                }
            }
            rdstar.Close();
            cmdstar.Cancel();            

            //解經工具書

            //聖經指導書
            sql = "select txt from bdb where hsnum=@snum order by hsnum";
            // Same command, same @snum, only the table name changes for the second block.
            cmdstar.CommandText = sql;
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    txt = rdstar.GetString(0);
                    Paragraph p1 = new Paragraph();
                    Run u1 = new Run(txt);
                    u1.Foreground = new SolidColorBrush(Colors.Black);
                    u1.FontSize = 12;
                    p1.Inlines.Add(u1);
                    p1.Background = new SolidColorBrush(Colors.White);
                    myFlowDoc.Blocks.Add(p1);
                }
            }
            rdstar.Close();            
            //聖經指導書

            cnstar.Close();
        }

        /// <summary>
        /// Same layout as load_strong_number_old, reading gfhl and then thayer matched on gsnum;
        /// called for numbers whose book get_testament did not classify as 1 and for every number
        /// run in load_gparsing.
        /// </summary>
        private void load_strong_number_new(string snx)
        {
            FlowDocument myFlowDoc = new FlowDocument();
            flow_doc2.Document = myFlowDoc;

            Paragraph p0;
            p0 = new Paragraph();
            Run u0 = new Run(snx);
            u0.Foreground = new SolidColorBrush(Colors.Green);
            p0.Inlines.Add(u0);

            myFlowDoc.Blocks.Add(p0);

            string sql = "";
            string txt = "";

            SQLiteConnection cnstar = new SQLiteConnection(p_connstr);

            cnstar.Open();
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // The padded number from get_sn is bound once and serves both queries.
            cmdstar.Parameters.AddWithValue("@snum", snx);

            //解經工具書
            sql = "select txt from gfhl where gsnum=@snum order by gsnum";
            // gfhl rows are placed above thayer rows because this query runs first.
            cmdstar.CommandText = sql;
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    txt = rdstar.GetString(0);
                    Paragraph p1 = new Paragraph();
                    Run u1 = new Run(txt);
                    u1.Foreground = new SolidColorBrush(Colors.Black);
                    u1.FontSize = 12;
                    p1.Inlines.Add(u1);
                    p1.Background = new SolidColorBrush(Colors.White);
                    myFlowDoc.Blocks.Add(p1);
                }
            }
            rdstar.Close();
            cmdstar.Cancel();            
            //解經工具書

            //聖經指導書
            sql = "select txt from thayer where gsnum=@snum order by gsnum";
            cmdstar.CommandText = sql;
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    txt = rdstar.GetString(0);
                    Paragraph p1 = new Paragraph();
                    Run u1 = new Run(txt);
                    u1.Foreground = new SolidColorBrush(Colors.Black);
                    u1.FontSize = 12;
                    p1.Inlines.Add(u1);
                    p1.Background = new SolidColorBrush(Colors.White);
                    myFlowDoc.Blocks.Add(p1);
                }
            }
            rdstar.Close();
            //聖經指導書

            cnstar.Close();
        }
        /// <summary>
        /// Replaces flow_doc4 with every comment row for the book whose verse range covers the
        /// given verse and whose tag equals tagx. Positions are compared as chap*1000+sec: chapter
        /// 3 verse 16 becomes 3016 and falls inside a range stored as 3:1 to 3:20, that is 3001 to
        /// 3020. The packing keeps verse order only while verse numbers stay below 1000.
        /// </summary>
        private void load_comment(string engsx, string chapx, string secx, string tagx)
        {
            FlowDocument myFlowDoc = new FlowDocument();
            flow_doc4.Document = myFlowDoc;

            Paragraph p0 = new Paragraph();
            Run u0 = new Run(get_chinesef(engsx) + "  " + chapx + "章  " + secx + "節");
            u0.Foreground = new SolidColorBrush(Colors.Green);
            p0.Inlines.Add(u0);
            myFlowDoc.Blocks.Add(p0);

            string sql;
            string txt = "";

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            cmdstar = new SQLiteCommand(cnstar);

            // The same packed value is compared against both the start (bchap, bsec) and the end
            // (echap, esec) of each stored range, so a range spanning chapters such as 2:20 to 3:5
            // covers 2020 through 3005.
            sql = "select txt from comment   where engs like @engs and (";
            sql = sql + "@chap*1000+@sec) >= (bchap*1000+bsec)  and (";
            sql = sql + "@chap*1000+@sec) <= (echap*1000+esec) and tag=@tag";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            // tagx must be numeric text; the caller's "3" becomes the integer 3 for the tag
            // comparison.
            cmdstar.Parameters.AddWithValue("@tag", Convert.ToInt32(tagx));
            rdstar = cmdstar.ExecuteReader();
            // Several overlapping ranges can match one verse; each matching row becomes its own
            // paragraph in read order.
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    txt = rdstar.GetString(0);
                    Paragraph p1 = new Paragraph();
                    Run u1 = new Run(txt);
                    u1.Foreground = new SolidColorBrush(Colors.Black);
                    u1.FontSize = 12;
                    p1.Inlines.Add(u1);
                    p1.Background = new SolidColorBrush(Colors.White);
                    myFlowDoc.Blocks.Add(p1);
                }
            }
            rdstar.Close();
            cmdstar.Cancel();
            cnstar.Close();
        }

        /// <summary>
        /// Rebuilds the chapter list for the newly selected book from the distinct chap values in
        /// nstrunv, then selects chapter 1, which raises cmbchap's SelectionChanged and redraws the
        /// verses.
        /// </summary>
        private void cmbengs_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            string sql;
            string key = "";

            // Clearing first means that a refresh_doc1 running while the list is empty only blanks
            // flow_doc1 and returns.
            cmbchap.Items.Clear();


            // combo box
            string txtk;
            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            ComboBox s = sender as ComboBox;
            // SelectedItem is a ComboBoxItem added in initial_component; its Tag holds the engs
            // code used as the prefix below.
            ComboBoxItem l = s.SelectedItem as ComboBoxItem;
            txtk = l.Tag.ToString();

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);

            // Chapters come from nstrunv even when only the KJV checkbox is on, so both versions
            // follow the same chapter list.
            sql = "select distinct chap from nstrunv where engs like @engs order by chap";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", txtk + "%");
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    // Chapter numbers become item contents as text; refresh_doc1 reads them back
                    // with Content.ToString and each query converts them to int again.
                    key = rdstar.GetInt32(0).ToString();
                    ComboBoxItem c = new ComboBoxItem();
                    c.Content = key;
                    cmbchap.Items.Add(c);
                }
                // Chapter 1 is selected only when at least one chapter row came back.
                cmbchap.Text = "1";
            }
            rdstar.Close();
            cnstar.Close();

        }

        /// <summary>
        /// Any chapter change redraws the whole flow_doc1 view for the current book.
        /// </summary>
        private void cmbchap_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            refresh_doc1();
        }

        /// <summary>
        /// Rebuilds flow_doc1 for the selected book and chapter: verses 1 through the highest verse
        /// number in nstrunv are appended in order, with one table per verse per checked version,
        /// the chkunv table first, then the chkkjv one. With chkstrong checked, the unv and kjv
        /// loaders turn bracketed tags into hoverable number runs; unchecked, nstrunv and nstrkjv
        /// text is shown as one plain run. A 30-verse chapter with both versions on makes 60 loader
        /// calls, each with its own connection.
        /// </summary>
        private void refresh_doc1()
        {
            string engsx = "";
            string chapx = "";
            string secx = "";
            int sec_count = 0;
            int n;

            //主經文
            FlowDocument myFlowDoc1 = new FlowDocument();
            // The document is replaced before the empty check, so even an early return leaves a
            // blank view rather than stale verses.
            flow_doc1.Document = myFlowDoc1;

            // An empty chapter list occurs, for example, right after cmbengs_SelectionChanged
            // clears it; returning here keeps the code below from reading a selection that does
            // not exist.
            if (cmbchap.Items.Count == 0) { return; }
            ComboBoxItem cmbi = cmbengs.SelectedItem as ComboBoxItem;
            engsx = cmbi.Tag.ToString();
            ComboBoxItem cmbi2 = cmbchap.SelectedItem as ComboBoxItem;
            chapx = cmbi2.Content.ToString();
            // The loop runs from 1 to max(sec), so a verse number with no row simply produces an
            // empty table for that step.
            sec_count = get_sec_count(engsx, chapx);
            for (n = 1; n <= sec_count; n++)
            {
                // Both checkboxes can be on, giving two tables per verse; both off renders nothing
                // beyond the empty document.
                if (chkstrong.IsChecked == true)
                {
                    if (chkunv.IsChecked == true)
                    {
                        secx = n.ToString().Trim();
                        load_unv_doc(engsx, chapx, secx);
                    }
                    if (chkkjv.IsChecked == true)
                    {
                        secx = n.ToString().Trim();
                        load_kjv_doc(engsx, chapx, secx);
                    }
                }
                else
                {
                    if (chkunv.IsChecked == true)
                    {
                        secx = n.ToString().Trim();
                        load_nstrunv_doc(engsx, chapx, secx);
                    }
                    if (chkkjv.IsChecked == true)
                    {
                        secx = n.ToString().Trim();
                        load_nstrkjv_doc(engsx, chapx, secx);
                    }
                }
            }
        }

        /// <summary>
        /// Variant that reads book and chapter from the combo boxes instead of parameters and lays
        /// a verse out in three columns: the verse number with a dot, the text with bracketed tags
        /// as blue hover runs, and a &gt;&gt;&gt; marker carrying the verse number in its Tag.
        /// </summary>
        private void load_unv_doc1(string secx)
        {
            string sql;
            string txt = "";

            //主經文
            string engsx;
            string chapx;
            string d, e;
            int n, m;
            Table myTable1 = new Table();
            flow_doc1.Document.Blocks.Add(myTable1);
            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            // The number and marker columns are fixed at 20 and 25 units; the middle text column
            // takes the remaining width.
            myTable1.Columns[0].Width = new GridLength(20);
            myTable1.Columns[1].Background = Brushes.LightYellow;
            myTable1.Columns[2].Background = Brushes.White;
            myTable1.Columns[2].Width = new GridLength(25);

            myTable1.RowGroups.Add(new TableRowGroup());

            // Precondition: both combo boxes have a selection; otherwise cmbi or cmbi2 is null
            // here.
            ComboBoxItem cmbi = cmbengs.SelectedItem as ComboBoxItem;
            engsx = cmbi.Tag.ToString();
            ComboBoxItem cmbi2 = cmbchap.SelectedItem as ComboBoxItem;
            chapx = cmbi2.Content.ToString();

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            sql = "select txt, sec from unv where engs like @engs and chap=@chap and sec=@sec";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();
                    Paragraph p13 = new Paragraph();

                    Run r11 = new Run(secx + ".");
                    r11.FontSize = 12;
                    r11.Foreground = new SolidColorBrush(Colors.LightPink);
                    Run r14 = new Run(">>>");
                    r14.FontSize = 12;
                    r14.Tag = secx;
                    r14.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseEnter);
                    r14.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseLeave);
                    r14.Foreground = new SolidColorBrush(Colors.LightGreen);
                    r14.FontSize = 12;

                    txt = rdstar.GetString(0);
                    d = "";
                    m = 0;
                    // Splits the verse text on angle brackets: text before < becomes a black run,
                    // and everything from < through > becomes one blue run with hover handlers.
                    // For ab<WG25> the runs are ab and <G25>, since only W, A, T and H are skipped
                    // inside brackets here; get_sn later drops the G and gives 00025.
                    for (n = 0; n < txt.Length; n++)
                    {
                        e = txt.Substring(n, 1);
                        if (e == "<")
                        {
                            Run r12 = new Run(d);
                            r12.FontSize = 12;
                            r12.Foreground = new SolidColorBrush(Colors.Black);
                            p12.Inlines.Add(r12);
                            //
                            m = 1;
                            d = "";
                        }
                        // The > is appended before the run is built, and e is cleared so the
                        // append further down adds nothing; d is reset for the next plain stretch.
                        if (e == ">")
                        {
                            d = d + e;
                            e = "";
                            Run r13 = new Run(d);
                            r13.FontSize = 12;
                            r13.Foreground = new SolidColorBrush(Colors.Blue);
                            r13.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SNMouseEnter);
                            r13.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SNMouseLeave);
                            p12.Inlines.Add(r13);
                            //
                            m = 0;
                            d = "";
                        }
                        // While m == 1 the listed letters are skipped; < is not in the list, so it
                        // becomes the first character of the bracketed run.
                        if (m == 1)
                        {
                            if (e != "W" && e != "A" && e != "T" && e != "H")
                            {
                                d = d + e;
                            }
                        }
                        else
                        {
                            d = d + e;
                        }
                    }

                    p11.Inlines.Add(r11);
                    p13.Inlines.Add(r14);

                    TableRow tr = new TableRow();
                    tr.Cells.Add(new TableCell(p11));
                    tr.Cells.Add(new TableCell(p12));
                    tr.Cells.Add(new TableCell(p13));
                    myTable1.RowGroups[0].Rows.Add(tr);

                }
            }
            rdstar.Close();
            cnstar.Close();

        }

        /// <summary>
        /// Appends one verse of the unv table to flow_doc1 as a two-column row: a DarkRed reference
        /// run (short book name:chapter:verse) whose Tag engs:chap:sec drives
        /// RunOnDoc1SecMouseEnter, and the verse text split into plain and bracketed runs.
        /// Bracketed runs carry the book code in their Tag so RunOnDoc1SNMouseEnter can pick the
        /// lexicon. Used by refresh_doc1 and by btn_search.
        /// </summary>
        private void load_unv_doc(string engsx, string chapx, string secx)
        {
            string sql;
            string txt = "";

            //主經文
            string chin;
            string c, d;
            int n, m;
            Table myTable1 = new Table();
            // Precondition: flow_doc1.Document already exists; refresh_doc1 and btn_search replace
            // it before any loader runs, and each call appends its own Table after the previous
            // ones.
            flow_doc1.Document.Blocks.Add(myTable1);
            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            // Three columns are declared but each row fills only two; column 0 is fixed at 60
            // units for the reference.
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            myTable1.Columns[0].Width = new GridLength(60);
            myTable1.Columns[1].Background = Brushes.LightYellow;

            myTable1.RowGroups.Add(new TableRowGroup());

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            sql = "select txt, sec from unv where engs like @engs and chap=@chap and sec=@sec";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {

                while (rdstar.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();

                    // get_chineses opens a separate connection for each row to fetch the short
                    // book name shown in the reference.
                    chin = get_chineses(engsx);
                    Run r11 = new Run(chin + ":" + chapx + ":" + secx);
                    // The Tag uses the raw engs code rather than the display name, so the hover
                    // handler can query with it directly.
                    r11.Tag = engsx + ":" + chapx + ":" + secx;
                    r11.FontSize = 12;
                    r11.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseEnter);
                    r11.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseLeave);
                    r11.Foreground = new SolidColorBrush(Colors.DarkRed);

                    txt = rdstar.GetString(0);
                    d = "";
                    m = 0;
                    // Same bracket split as load_unv_doc1, but G is skipped inside brackets too:
                    // <WG25> shows as <25>, and get_sn turns that into 00025.
                    for (n = 0; n < txt.Length; n++)
                    {
                        c = txt.Substring(n, 1);
                        if (c == "<")
                        {
                            Run r12 = new Run(d);
                            r12.FontSize = 12;
                            r12.Foreground = new SolidColorBrush(Colors.Black);
                            p12.Inlines.Add(r12);
                            //
                            m = 1;
                            d = "";
                        }
                        if (c == ">")
                        {
                            d = d + c;
                            c = "";
                            Run r13 = new Run(d);
                            r13.FontSize = 12;
                            r13.Foreground = new SolidColorBrush(Colors.Blue);
                            r13.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SNMouseEnter);
                            r13.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SNMouseLeave);
                            // Each number run's Tag is the book code, which RunOnDoc1SNMouseEnter
                            // passes to get_testament to choose the lexicon tables.
                            r13.Tag = engsx;
                            p12.Inlines.Add(r13);
                            //
                            m = 0;
                            d = "";
                        }
                        // Inside brackets W, A, T, H and G are dropped; all other characters,
                        // including digits and the brackets themselves, are kept.
                        if (m == 1)
                        {
                            if (c != "W" && c != "A" && c != "T" && c != "H" && c != "G")
                                d = d + c;
                        }
                        else
                            d = d + c;
                    }

                    p11.Inlines.Add(r11);
                    TableRow tr = new TableRow();
                    tr.Cells.Add(new TableCell(p11));
                    tr.Cells.Add(new TableCell(p12));
                    myTable1.RowGroups[0].Rows.Add(tr);

                }
            }
            rdstar.Close();
            cnstar.Close();

        }
        /// <summary>
        /// Same layout and bracket handling as load_unv_doc, reading the kjv table instead of unv.
        /// </summary>
        private void load_kjv_doc(string engsx, string chapx, string secx)
        {
            string sql;
            string txt = "";

            //主經文
            string chin;
            string c, d;
            int n, m;
            Table myTable1 = new Table();
            flow_doc1.Document.Blocks.Add(myTable1);
            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            myTable1.Columns[0].Width = new GridLength(60);
            myTable1.Columns[1].Background = Brushes.LightYellow;

            myTable1.RowGroups.Add(new TableRowGroup());

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // Only the table name differs from load_unv_doc; sec is selected but not read.
            sql = "select txt, sec from kjv where engs like @engs and chap=@chap and sec=@sec";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {

                while (rdstar.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();

                    chin = get_chineses(engsx);
                    Run r11 = new Run(chin + ":" + chapx + ":" + secx);
                    r11.Tag = engsx + ":" + chapx + ":" + secx;
                    r11.FontSize = 12;
                    r11.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseEnter);
                    r11.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseLeave);
                    r11.Foreground = new SolidColorBrush(Colors.DarkRed);

                    txt = rdstar.GetString(0);
                    d = "";
                    m = 0;
                    for (n = 0; n < txt.Length; n++)
                    {
                        c = txt.Substring(n, 1);
                        if (c == "<")
                        {
                            Run r12 = new Run(d);
                            r12.FontSize = 12;
                            r12.Foreground = new SolidColorBrush(Colors.Black);
                            p12.Inlines.Add(r12);
                            //
                            m = 1;
                            d = "";
                        }
                        if (c == ">")
                        {
                            d = d + c;
                            c = "";
                            Run r13 = new Run(d);
                            r13.FontSize = 12;
                            r13.Foreground = new SolidColorBrush(Colors.Blue);
                            r13.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SNMouseEnter);
                            r13.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SNMouseLeave);
                            r13.Tag = engsx;
                            p12.Inlines.Add(r13);
                            //
                            m = 0;
                            d = "";
                        }
                        if (m == 1)
                        {
                            // The letter filter matches load_unv_doc, so numbers from both
                            // versions reach get_sn in the same shape.
                            if (c != "W" && c != "A" && c != "T" && c != "H" && c != "G")
                                d = d + c;
                        }
                        else
                            d = d + c;
                    }

                    p11.Inlines.Add(r11);
                    TableRow tr = new TableRow();
                    tr.Cells.Add(new TableCell(p11));
                    tr.Cells.Add(new TableCell(p12));
                    myTable1.RowGroups[0].Rows.Add(tr);

                }
            }
            rdstar.Close();
            cnstar.Close();

        }

        /// <summary>
        /// Three-column variant over the kjv table that takes book and chapter from the combo
        /// boxes; same layout and bracket rules as load_unv_doc1.
        /// </summary>
        private void load_kjv_doc1(string secx)
        {
            string sql;
            string txt = "";

            //主經文
            string engsx;
            string chapx;
            string d, e;
            int n, m;
            Table myTable1 = new Table();
            flow_doc1.Document.Blocks.Add(myTable1);
            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            myTable1.Columns[0].Width = new GridLength(20);
            myTable1.Columns[1].Background = Brushes.LightYellow;
            myTable1.Columns[2].Background = Brushes.White;
            myTable1.Columns[2].Width = new GridLength(25);

            myTable1.RowGroups.Add(new TableRowGroup());

            // Precondition: both combo boxes have a selection.
            ComboBoxItem cmbi = cmbengs.SelectedItem as ComboBoxItem;
            engsx = cmbi.Tag.ToString();
            ComboBoxItem cmbi2 = cmbchap.SelectedItem as ComboBoxItem;
            chapx = cmbi2.Content.ToString();

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            sql = "select txt, sec from kjv where engs like @engs and chap=@chap and sec=@sec";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();
                    Paragraph p13 = new Paragraph();

                    Run r11 = new Run(secx + ".");
                    r11.FontSize = 12;
                    r11.Foreground = new SolidColorBrush(Colors.LightPink);
                    Run r14 = new Run(">>>");
                    r14.FontSize = 12;
                    r14.Tag = secx;
                    r14.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseEnter);
                    r14.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseLeave);
                    r14.Foreground = new SolidColorBrush(Colors.LightGreen);
                    r14.FontSize = 12;

                    txt = rdstar.GetString(0);
                    d = "";
                    m = 0;
                    for (n = 0; n < txt.Length; n++)
                    {
                        e = txt.Substring(n, 1);
                        if (e == "<")
                        {
                            Run r12 = new Run(d);
                            r12.FontSize = 12;
                            r12.Foreground = new SolidColorBrush(Colors.Black);
                            p12.Inlines.Add(r12);
                            //
                            m = 1;
                            d = "";
                        }
                        if (e == ">")
                        {
                            d = d + e;
                            e = "";
                            Run r13 = new Run(d);
                            r13.FontSize = 12;
                            r13.Foreground = new SolidColorBrush(Colors.Blue);
                            r13.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SNMouseEnter);
                            r13.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SNMouseLeave);
                            p12.Inlines.Add(r13);
                            //
                            m = 0;
                            d = "";
                        }
                        // Inside brackets only W, A, T and H are skipped, as in load_unv_doc1.
                        if (m == 1)
                        {
                            if (e != "W" && e != "A" && e != "T" && e != "H")
                            {
                                d = d + e;
                            }
                        }
                        else
                        {
                            d = d + e;
                        }
                    }

                    p11.Inlines.Add(r11);
                    p13.Inlines.Add(r14);

                    TableRow tr = new TableRow();
                    tr.Cells.Add(new TableCell(p11));
                    tr.Cells.Add(new TableCell(p12));
                    tr.Cells.Add(new TableCell(p13));
                    myTable1.RowGroups[0].Rows.Add(tr);

                }
            }
            rdstar.Close();
            cnstar.Close();

        }

        /// <summary>
        /// Three-column variant over nstrunv: the verse number, the verse text as one plain run
        /// with no bracket parsing, and a &gt;&gt;&gt; marker whose Tag is the verse number alone.
        /// </summary>
        private void load_nstrunv_doc1(string secx)
        {
            string sql;
            string txt = "";

            //主經文
            string engsx;
            string chapx;
            Table myTable1 = new Table();
            flow_doc1.Document.Blocks.Add(myTable1);
            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            myTable1.Columns[0].Width = new GridLength(20);
            myTable1.Columns[1].Background = Brushes.LightYellow;
            myTable1.Columns[2].Background = Brushes.White;
            myTable1.Columns[2].Width = new GridLength(25);

            myTable1.RowGroups.Add(new TableRowGroup());

            ComboBoxItem cmbi = cmbengs.SelectedItem as ComboBoxItem;
            engsx = cmbi.Tag.ToString();
            ComboBoxItem cmbi2 = cmbchap.SelectedItem as ComboBoxItem;
            chapx = cmbi2.Content.ToString();

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            sql = "select txt, sec from nstrunv where engs like @engs and chap=@chap and sec=@sec";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();
                    Paragraph p13 = new Paragraph();

                    Run r11 = new Run(secx + ".");
                    r11.FontSize = 12;
                    r11.Foreground = new SolidColorBrush(Colors.LightPink);

                    // The text goes into one run unchanged, so any angle brackets in it display
                    // literally.
                    txt = rdstar.GetString(0);
                    Run r12 = new Run(txt);
                    r12.FontSize = 12;
                    r12.Foreground = new SolidColorBrush(Colors.Black);

                    // The marker run carries only secx in its Tag, unlike the engs:chap:sec Tag
                    // built by load_nstrunv_doc.
                    Run r13 = new Run(">>>");
                    r13.Tag = secx;
                    r13.FontSize = 12;
                    r13.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseEnter);
                    r13.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseLeave);
                    r13.Foreground = new SolidColorBrush(Colors.LightGreen);
                    r13.FontSize = 12;

                    p11.Inlines.Add(r11);
                    p12.Inlines.Add(r12);
                    p13.Inlines.Add(r13);
                    TableRow tr = new TableRow();
                    tr.Cells.Add(new TableCell(p11));
                    tr.Cells.Add(new TableCell(p12));
                    tr.Cells.Add(new TableCell(p13));
                    myTable1.RowGroups[0].Rows.Add(tr);

                }
            }
            rdstar.Close();           
            cnstar.Close();

        }

        /// <summary>
        /// Appends one verse of nstrunv as a two-column row: a hoverable reference run as in
        /// load_unv_doc, and the verse text as one plain black run. refresh_doc1 and btn_search
        /// call it when chkstrong is unchecked.
        /// </summary>
        private void load_nstrunv_doc(string engsx, string chapx, string secx)
        {
            string sql;
            string txt = "";
            string chinx;

            //主經文
            Table myTable1 = new Table();
            flow_doc1.Document.Blocks.Add(myTable1);
            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            myTable1.Columns[0].Width = new GridLength(60);
            myTable1.Columns[1].Background = Brushes.LightYellow;

            myTable1.RowGroups.Add(new TableRowGroup());

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            sql = "select txt, sec from nstrunv where engs like @engs and chap=@chap and sec=@sec";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();

                     // The short book name is fetched per row through its own connection.
                     chinx = get_chineses(engsx);
                    Run r11 = new Run(chinx + ":" + chapx + ":" + secx);
                    r11.Tag = engsx + ":" + chapx + ":" + secx;
                    r11.FontSize = 12;
                    r11.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseEnter);
                    r11.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseLeave);
                    r11.Foreground = new SolidColorBrush(Colors.DarkRed);

                    // No bracket parsing here, so the verse text has no number runs and only the
                    // reference run reacts to hovering.
                    txt = rdstar.GetString(0);
                    Run r12 = new Run(txt);
                    r12.FontSize = 12;
                    r12.Foreground = new SolidColorBrush(Colors.Black);

                    p11.Inlines.Add(r11);
                    p12.Inlines.Add(r12);
                    TableRow tr = new TableRow();
                    tr.Cells.Add(new TableCell(p11));
                    tr.Cells.Add(new TableCell(p12));
                    myTable1.RowGroups[0].Rows.Add(tr);

                }
            }
            rdstar.Close();
            cnstar.Close();

        }
        /// <summary>
        /// Same as load_nstrunv_doc but reading the nstrkjv table.
        /// </summary>
        private void load_nstrkjv_doc(string engsx, string chapx, string secx)
        {
            string sql;
            string txt = "";
            string chinx;

            //主經文
            Table myTable1 = new Table();
            flow_doc1.Document.Blocks.Add(myTable1);
            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            myTable1.Columns[0].Width = new GridLength(60);
            myTable1.Columns[1].Background = Brushes.LightYellow;

            myTable1.RowGroups.Add(new TableRowGroup());

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // Only the table name differs from load_nstrunv_doc.
            sql = "select txt, sec from nstrkjv where engs like @engs and chap=@chap and sec=@sec";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();

                    chinx = get_chineses(engsx);
                    Run r11 = new Run(chinx + ":" + chapx + ":" + secx);
                    r11.Tag = engsx + ":" + chapx + ":" + secx;
                    r11.FontSize = 12;
                    r11.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseEnter);
                    r11.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseLeave);
                    r11.Foreground = new SolidColorBrush(Colors.DarkRed);

                    txt = rdstar.GetString(0);
                    Run r12 = new Run(txt);
                    r12.FontSize = 12;
                    r12.Foreground = new SolidColorBrush(Colors.Black);

                    p11.Inlines.Add(r11);
                    p12.Inlines.Add(r12);
                    TableRow tr = new TableRow();
                    tr.Cells.Add(new TableCell(p11));
                    tr.Cells.Add(new TableCell(p12));
                    myTable1.RowGroups[0].Rows.Add(tr);

                }
            }
            rdstar.Close();
            cnstar.Close();

        }
        /// <summary>
        /// Three-column variant over nstrkjv taking book and chapter from the combo boxes; same
        /// layout as load_nstrunv_doc1.
        /// </summary>
        private void load_nstrkjv_doc1(string secx)
        {
            string sql;
            string txt = "";

            //主經文
            string engsx;
            string chapx;
            Table myTable1 = new Table();
            flow_doc1.Document.Blocks.Add(myTable1);
            myTable1.CellSpacing = 1;
            myTable1.Background = Brushes.White;

            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns.Add(new TableColumn());
            myTable1.Columns[0].Background = Brushes.White;
            myTable1.Columns[0].Width = new GridLength(20);
            myTable1.Columns[1].Background = Brushes.LightYellow;
            myTable1.Columns[2].Background = Brushes.White;
            myTable1.Columns[2].Width = new GridLength(25);

            myTable1.RowGroups.Add(new TableRowGroup());

            ComboBoxItem cmbi = cmbengs.SelectedItem as ComboBoxItem;
            engsx = cmbi.Tag.ToString();
            ComboBoxItem cmbi2 = cmbchap.SelectedItem as ComboBoxItem;
            chapx = cmbi2.Content.ToString();

            SQLiteConnection cnstar;
            SQLiteDataReader rdstar;

            cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // Only the table name differs from load_nstrunv_doc1.
            sql = "select txt, sec from nstrkjv where engs like @engs and chap=@chap and sec=@sec";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            cmdstar.Parameters.AddWithValue("@sec", Convert.ToInt32(secx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                while (rdstar.Read() == true)
                {
                    Paragraph p11 = new Paragraph();
                    Paragraph p12 = new Paragraph();
                    Paragraph p13 = new Paragraph();

                    Run r11 = new Run(secx + ".");
                    r11.FontSize = 12;
                    r11.Foreground = new SolidColorBrush(Colors.LightPink);

                    txt = rdstar.GetString(0);
                    Run r12 = new Run(txt);
                    r12.FontSize = 12;
                    r12.Foreground = new SolidColorBrush(Colors.Black);

                    Run r13 = new Run(">>>");
                    r13.Tag = secx;
                    r13.FontSize = 12;
                    r13.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseEnter);
                    r13.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RunOnDoc1SecMouseLeave);
                    r13.Foreground = new SolidColorBrush(Colors.LightGreen);
                    r13.FontSize = 12;

                    p11.Inlines.Add(r11);
                    p12.Inlines.Add(r12);
                    p13.Inlines.Add(r13);
                    TableRow tr = new TableRow();
                    tr.Cells.Add(new TableCell(p11));
                    tr.Cells.Add(new TableCell(p12));
                    tr.Cells.Add(new TableCell(p13));
                    myTable1.RowGroups[0].Rows.Add(tr);

                }
            }
            rdstar.Close();
            cnstar.Close();

        }

        /// <summary>
        /// Toggles layer1: showing it re-adds the column1 clone to layer0 so layer0 again shares
        /// that column's width, and hiding it removes the clone so layer0 stops reserving it. The
        /// flag chooses the direction, so add and remove alternate on the same instance.
        /// </summary>
        private void pane1Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (layer1_flag == 0)
            {
                layer1.Visibility = Visibility.Visible;
                layer0.ColumnDefinitions.Add(column1CloneForLayer0);
                layer1_flag = 1;
            }
            else
            {
                // Hidden still keeps layer1 in layout; the width layer0 stops reserving comes from
                // removing the clone.
                layer1.Visibility = Visibility.Hidden;
                layer0.ColumnDefinitions.Remove(column1CloneForLayer0);
                layer1_flag = 0;
            }
        }

        /// <summary>
        /// Toggles layer2 the same way, but two clones move together, one in layer0 and one in
        /// layer1, so both lower layers gain or drop the column they share with layer2. Each button
        /// touches only its own clones and flag, so clicking the two buttons in any order keeps
        /// each pair consistent.
        /// </summary>
        private void pane2Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (layer2_flag == 0)
            {

                layer2.Visibility = Visibility.Visible;
                layer0.ColumnDefinitions.Add(column2CloneForLayer0);
                layer1.ColumnDefinitions.Add(column2CloneForLayer1);
                layer2_flag = 1;
            }
            else
            {
                // Both clones are removed in the same click that hides layer2, keeping the pair in
                // step with layer2_flag.
                layer2.Visibility = Visibility.Hidden;
                layer0.ColumnDefinitions.Remove(column2CloneForLayer0);
                layer1.ColumnDefinitions.Remove(column2CloneForLayer1);
                layer2_flag = 0;
            }
        }
        /// <summary>
        /// Returns max(sec) for the book prefix and chapter in nstrunv, the upper bound of
        /// refresh_doc1's verse loop and the count used for both versions.
        /// </summary>
        private int get_sec_count(string engsx, string chapx)
        {
            int n = 0;

            string sql;

            SQLiteConnection cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // An aggregate like max returns one row even when no verse matches, so the HasRows
            // test is true whenever the query runs.
            sql = "select max(sec)  from nstrunv where engs like @engs and chap=@chap";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            cmdstar.Parameters.AddWithValue("@chap", Convert.ToInt32(chapx));
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                rdstar.Read();
                // The value is read as a 16-bit integer and widened to int for the return.
                n = rdstar.GetInt16(0);
            }
            else
            { n = 0; }

            rdstar.Close();
            cnstar.Close();

            return n;
        }

        /// <summary>
        /// Looks up the first main row whose engs starts with engsx and classifies it by id: 39 or
        /// below gives 1, anything higher gives 2, and no row gives 0. An id of 40, for example,
        /// returns 2. Callers test only for 1, so 0 and 2 take the same branch.
        /// </summary>
        private int get_testament(string engsx)
        {
            int n = 0;

            string sql;
            int idnn;

            SQLiteConnection cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            sql = "select engs, id from main where engs like @engs";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                rdstar.Read();
                // Only the first matching row's id is used, read as a 16-bit integer.
                idnn = rdstar.GetInt16(1);
                if (idnn <= 39)
                {
                    n = 1;
                }
                else
                {
                    n = 2;
                }
            }
            else
            { n = 0; }
            rdstar.Close();
            cnstar.Close();

            return n;
        }

        /// <summary>
        /// Returns the trimmed chineses column of the first main row matching the prefix, or an
        /// empty string; the verse loaders call it once per verse row to label references.
        /// </summary>
        private string get_chineses(string engsx)
        {
            string txt = "";

            string sql;

            SQLiteConnection cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            sql = "select chineses from main where engs like @engs";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                // Only the first row is read, so when the prefix matches several engs codes,
                // whichever row comes back first decides the name.
                rdstar.Read();
                txt = rdstar.GetString(0).Trim();
            }
            else
            { txt = ""; }
            rdstar.Close();
            cnstar.Close();

            return txt;
        }
        
        /// <summary>
        /// Copies the database and two font files out of the deployment data directory: bible.db
        /// into a fixed folder created when missing, and the fonts into the Windows Fonts folder on
        /// the data directory's drive letter. An error outside copy_file ends all remaining copying
        /// and shows one message box.
        /// </summary>
        private void copy_files()
        {
            string s = "";
            string file_source;
            string file_destination;
            string d = "c:\\fhl";
            try
            {
                // CurrentDeployment throws when the program was not started as a ClickOnce
                // deployment, which lands in the catch below before any file is copied.
                s = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory.Trim();
                //file to copy to data folder
                file_source = s + "\\Files\\bible.db";
                file_destination = d + "\\bible.db";
                // The target folder must exist before File.Copy writes into it.
                if (!Directory.Exists(d))
                {
                    Directory.CreateDirectory(d);
                }
                // copy_file handles its own errors, so a failed database copy still lets the font
                // copies run.
                copy_file(file_source, file_destination);

                //font for greek
                file_source = s + "\\Files\\COBSGreek.ttf";
                // s.Substring(0, 1) takes the drive letter of the data directory, so a data path
                // on C: sends the font to C:\WINDOWS\Fonts.
                file_destination = s.Substring(0,1) + ":\\WINDOWS\\Fonts\\COBSGreek.ttf";
                copy_file(file_source, file_destination);

                //font for hebrew
                file_source = s + "\\Files\\cobsh.ttf";
                file_destination = s.Substring(0, 1) + ":\\WINDOWS\\Fonts\\cobsh.ttf";
                copy_file(file_source, file_destination);
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not copy files. Error message: " + e.Message );
            }
        }

        /// <summary>
        /// Copies fs over fd when fs exists and its last-write time, formatted as text, differs
        /// from fd's; a missing fd counts as the empty string and so always differs. File.Copy
        /// keeps the source's last-write time, so a later start with an unchanged source finds
        /// equal stamps and skips the copy. Errors are shown in a message box and not rethrown.
        /// </summary>
        private void copy_file(string fs, string fd)
        {
            try
            {
                string svr;
                string dvr;

                if (File.Exists(fs))
                {
                    // ToString uses the current culture and whole seconds, so two stamps within
                    // the same second compare equal.
                    svr = File.GetLastWriteTime(fs).ToString().Trim();
                }
                else
                {
                    svr = "";
                }

                // A missing destination yields an empty stamp, which never equals the text of a
                // real time.
                if (File.Exists(fd))
                {
                    dvr = File.GetLastWriteTime(fd).ToString().Trim();
                }
                else
                {
                    dvr = "";
                }

                // The single & evaluates both sides; a copy happens only when the source exists
                // and the stamps differ.
                if (File.Exists(fs) & (svr != dvr))
                {
                    if (File.Exists(fd))
                    {
                        // Deleting first matters because File.Copy without an overwrite argument
                        // throws when the destination already exists.
                        File.Delete(fd);
                    }
                    File.Copy(fs, fd);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not copy file. Error message: " + ex.Message);
            }

        }

        /// <summary>
        /// Returns the trimmed chinesef column, the same name cmbengs displays, for the first main
        /// row matching the prefix, or an empty string; used in the headings of the parsing and
        /// comment panes.
        /// </summary>
        private string get_chinesef(string engsx)
        {
            string txt = "";

            string sql;

            SQLiteConnection cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);

            sql = "select chinesef from main where engs like @engs";
            cmdstar.CommandText = sql;
            cmdstar.Parameters.AddWithValue("@engs", engsx + "%");
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                rdstar.Read();
                txt = rdstar.GetString(0).Trim();
            }
            else
            { txt = ""; }
            rdstar.Close();
            cnstar.Close();

            return txt;
        }

        /// <summary>
        /// Turns a bracketed number such as &lt;430&gt; or &lt;G25&gt; into a five-digit string: a
        /// G right after the first character is dropped along with the brackets, and the digits are
        /// left-padded with zeros, so &lt;430&gt; gives 00430 and &lt;G25&gt; gives 00025. Input
        /// shorter than two characters makes Substring throw.
        /// </summary>
        private string get_sn(string snfullx)
        {
            string txt = "";
            string sn;

            // The first and last characters are always cut off, whatever they are; for <G25> the
            // length is 5, so Substring(2, 2) yields 25.
            if (snfullx.Substring(1, 1) == "G")
            {
                sn = snfullx.Substring(2, snfullx.Length - 3);
            }
            else
            {
                sn = snfullx.Substring(1, snfullx.Length - 2);
            }

            // The five tests are exclusive by length; a length of 0 or above 5 matches none and
            // returns an empty string, which then matches no lexicon row.
            if (sn.Length == 5) { txt = sn; }
            if (sn.Length == 4) { txt = "0" + sn; }
            if (sn.Length == 3) { txt = "00" + sn; }
            if (sn.Length == 2) { txt = "000" + sn; }
            if (sn.Length == 1) { txt = "0000" + sn; }

            return txt;
        }

        /// <summary>
        /// Runs a substring search over nstrunv or nstrkjv, with the scope set by the Tag of
        /// cmb_search's selection, buffers up to 10001 matching references in myview, closes the
        /// reader, then renders the hits with the same loaders refresh_doc1 uses. The choice
        /// between bracket-parsed and plain loaders follows chkstrong, while the search itself
        /// always runs against the nstr tables.
        /// </summary>
        private void btn_search_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string st = "";
            string stab = "";
            string strsql = "";
            string engsx, chapx, secx;

            // One row per hit holding engs, chapter and verse as text; the read loop stops once
            // all 10001 rows are filled.
            string[,] myview = new string[10001,3];
            int row = 0;

            st = txt_search.Text.Trim();
            // An empty box returns before flow_doc1 is touched, so the previous view stays.
            if (st == "")
            {
                return;
            }

            //主經文
            FlowDocument myFlowDoc1 = new FlowDocument();
            flow_doc1.Document = myFlowDoc1;

            // Precondition: cmb_search has a selected item, which initial_component sets.
            ComboBoxItem cmbi = cmb_search.SelectedItem as ComboBoxItem;
            stab = cmbi.Tag.ToString();

            SQLiteConnection cnstar = new SQLiteConnection(p_connstr);
            cnstar.Open();
            SQLiteDataReader rdstar;
            SQLiteCommand cmdstar = new SQLiteCommand(cnstar);
            // Exactly one branch matches each of the six tags set in initial_component; the two
            // narrower scopes split the table at id 23146, one below it and one at or above it.
            if (stab == "unv_all")
            {
                strsql = "select id, engs, chap, sec from nstrunv where txt like @st order by id";
            }
            if (stab == "unv_old")
            {
                strsql = "select id, engs, chap, sec from nstrunv where id < 23146 and txt like @st order by id";
            }
            if (stab == "unv_new")
            {
                strsql = "select id, engs, chap, sec from nstrunv where id >= 23146 and txt like @st order by id";
            }
            if (stab == "kjv_all")
            {
                strsql = "select id, engs, chap, sec from nstrkjv where txt like @st order by id";
            }
            if (stab == "kjv_old")
            {
                strsql = "select id, engs, chap, sec from nstrkjv where id < 23146 and txt like @st order by id";
            }
            if (stab == "kjv_new")
            {
                strsql = "select id, engs, chap, sec from nstrkjv where id >= 23146 and txt like @st order by id";
            }

            cmdstar.CommandText = strsql;
            // The search text is wrapped as %text%, so it matches anywhere in the verse text.
            cmdstar.Parameters.AddWithValue("@st", "%" + st + "%");
            rdstar = cmdstar.ExecuteReader();
            if (rdstar.HasRows == true)
            {
                row = 0;
                // The buffer bound is tested before Read, so no extra row is consumed once myview
                // is full.
                while (row < myview.GetLength(0) && rdstar.Read() == true)
                {
                    engsx = rdstar.GetString(1).Trim();
                    // Chapter and verse come back as numbers and are stored as text because the
                    // loaders take strings and convert them again.
                    chapx = rdstar.GetInt16(2).ToString().Trim();
                    secx = rdstar.GetInt16(3).ToString().Trim();
                    myview[row, 0] = engsx;
                    myview[row, 1] = chapx;
                    myview[row, 2] = secx;
                    row = row + 1;
                }
            }
            rdstar.Close();
            cnstar.Close();

            // Rendering starts only after the reader and connection are closed; each loader opens
            // its own connection per verse.
            for (int i=0; i < row; i++)
            {
                // The tag prefix alone selects which loader pair runs, and chkstrong then picks
                // the bracket-parsed or plain loader within that pair.
                if (stab == "unv_all" || stab == "unv_old" || stab == "unv_new")
                {
                    if (chkstrong.IsChecked == true)
                    {
                        load_unv_doc(myview[i,0], myview[i,1], myview[i,2]);
                    }
                    else
                    {
                        load_nstrunv_doc(myview[i,0], myview[i,1], myview[i,2]);
                    }
                }
                if (stab == "kjv_all" || stab == "kjv_old" || stab == "kjv_new")
                {
                    if (chkstrong.IsChecked == true)
                    {
                        load_kjv_doc(myview[i,0], myview[i,1], myview[i,2]);
                    }
                    else
                    {
                        load_nstrkjv_doc(myview[i,0], myview[i,1], myview[i,2]);
                    }
                }
                // When i reaches 100 it is set to row, so the loop's increment ends it: at most
                // 101 hits (indices 0 to 100) are drawn even if more were buffered. With 250
                // matches, hits 0 to 100 render and the remaining 149 are not shown.
                if ( i >= 100)
                {
                    i = row;
                }
            }
        }

        /// <summary>
        /// Each checkbox change redraws the current chapter from the combo boxes, so a search
        /// result on screen is replaced by that chapter.
        /// </summary>
        private void chkunv_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            refresh_doc1();
        }

        /// <summary>
        /// Unchecking rebuilds without this version's tables.
        /// </summary>
        private void chkunv_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            refresh_doc1();
        }

        /// <summary>
        /// Adds or restores the kjv tables by redrawing the whole chapter.
        /// </summary>
        private void chkkjv_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            refresh_doc1();
        }

        /// <summary>
        /// Unchecking rebuilds without the kjv tables.
        /// </summary>
        private void chkkjv_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            refresh_doc1();
        }

        /// <summary>
        /// chkstrong picks between the bracket-parsed and the plain loaders, so toggling it redraws
        /// the chapter with the other set.
        /// </summary>
        private void chkstrong_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            refresh_doc1();
        }

        /// <summary>
        /// Unchecking switches the chapter view back to the plain nstrunv and nstrkjv text.
        /// </summary>
        private void chkstrong_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            refresh_doc1();
        }
    }
}
