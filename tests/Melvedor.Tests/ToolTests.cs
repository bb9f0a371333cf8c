/*
 * Tests the tool pieces. DataTransferForm copies a SQLite table into the MySQL server. DES with
 * ConnectionResolver's default key must round-trip. FormatHtml lays out markup one tag per line,
 * and Option writes the form markup for each control type. The transfer test creates the same
 * random table in both databases and drops the server copy in finally.
 */
using System;
using System.Data;
using Xunit;

namespace Melvedor.Tests
{
    public class ToolTests
    {
        [Fact]
        public void DataTransferCopiesEveryRowIntoMariaDb()
        {
            string table = "moves_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string source = TestDatabases.Sqlite(TestDatabases.NewSqliteFile());
            SqliteDatabase sqlite = new SqliteDatabase(source);
            sqlite.ExecuteCommand(CommandType.Text, "CREATE TABLE " + table + " (id INTEGER, name TEXT, moved DATE, amount DECIMAL(10,2))");
            // Row 3 has a NULL name, which is there to check how the copy treats missing values.
            sqlite.ExecuteCommand(CommandType.Text, "INSERT INTO " + table + " VALUES (1, 'one', '2024-01-02', 1.50), (2, 'two', '2024-03-04', 20.25), (3, NULL, '2024-05-06', 300)");
            // The target's name column defaults to 'blank', so a skipped null shows up as that
            // text.
            DataAccessTests.Execute("CREATE TABLE " + table + " (id INT, name VARCHAR(10) DEFAULT 'blank', moved DATE, amount DECIMAL(10,2))");
            try
            {
                DataTransferForm form = DataTransferForm.GetInstance();

                // Transfer is called without showing the form and returns the number of rows
                // copied.
                Assert.Equal(3, form.Transfer(DatabaseKind.SQLite, source, table, TestDatabases.MySql));

                // Row 3 reads blank, so the null was left out and the server default applied.
                // DECIMAL(10,2) turns 300 into 300.00.
                Assert.Equal("1|one|2024-01-02|1.50;2|two|2024-03-04|20.25;3|blank|2024-05-06|300.00",
                    DataAccessTests.Execute("SELECT GROUP_CONCAT(CONCAT_WS('|', id, name, moved, amount) ORDER BY id SEPARATOR ';') FROM " + table));
                // A source table that does not exist makes Transfer throw.
                Assert.ThrowsAny<Exception>(() => form.Transfer(DatabaseKind.SQLite, source, table + "_none", TestDatabases.MySql));
            }
            finally
            {
                DataAccessTests.Execute("DROP TABLE " + table);
            }
        }

        [Fact]
        public void DesEncryptionWithTheDefaultKeyRoundTrips()
        {
            // The non-ASCII text and the markup characters check that both pass through encryption
            // unchanged.
            string encrypted = StringUtils.EncryptDes("数据 & <data>", ConnectionResolver.DefaultKey);

            Assert.NotEqual("数据 & <data>", encrypted);
            Assert.Equal("数据 & <data>", StringUtils.DecryptDes(encrypted, ConnectionResolver.DefaultKey));
            // DecryptWithKey with no key must give the same result as DecryptDes with DefaultKey.
            Assert.Equal("数据 & <data>", StringUtils.DecryptWithKey(encrypted));
        }

        [Fact]
        public void FormatHtmlPutsOneTagALineIndentedByDepth()
        {
            string formatted = StringUtils.FormatHtml("<div class=\"a\"><p>Hi <b>you</b></p><br><img src=\"x.png\"/><!-- note --></div>");

            // Indentation is two spaces per depth, and lines end in CRLF. br, the self-closing img
            // and the comment each take one line without going deeper, and the text Hi is trimmed.
            Assert.Equal("<div class=\"a\">\r\n  <p>\r\n    Hi\r\n    <b>\r\n      you\r\n    </b>\r\n  </p>\r\n  <br>\r\n  <img src=\"x.png\"/>\r\n  <!-- note -->\r\n</div>\r\n", formatted);
        }

        [Fact]
        public void OptionGivesTheMarkupOfEachControlType()
        {
            Column column = new Column();
            column.Name = "title";
            column.Length = 50;
            Option option = new Option();
            option.TableColumn = column;
            option.Check = "required";

            // Each control type is paired with the markup at the same index in expected. The last
            // type is not one Option knows, and it yields an empty string.
            string[] types = { "文本框", "数字文本框", "下拉菜单", "富文本框", "日期时间", "复选框", "文件", "未知" };
            string[] expected =
            {
                "<input type=\"text\" name=\"title\" checkdata=\"title:required\" maxchar=\"50\">",
                "<input type=\"text\" name=\"title\" checkdata=\"title:required\">",
                "<xb name=\"title\" checkdata=\"title:required\" />",
                "<rich name=\"title\">",
                "<input type=\"text\" name=\"title\" checkdata=\"title:required\"  readonly=\"true\" tabindex=\"-1\" class=\"DateTime\" style=\"width: 140px;cursor: pointer;\">",
                "<input name=\"title\" type=\"checkbox\"  checkdata=\"title:required\">",
                "<input type=\"file\" name=\"title\"  datasource=\"AllocationTable_news_title\" />",
                ""
            };
            for (int i = 0; i < types.Length; i++)
            {
                option.Type = types[i];
                // Only the first type adds maxchar from Length 50, and only the file type uses the
                // table name news.
                Assert.Equal(expected[i], option.FormOption("news"));
            }
            option.Type = "文件";
            // COption writes the column name with a capital letter inside the AllocationTable
            // text. With a null table, that part is left empty.
            Assert.Equal("<input type=\"file\" name=\"title\"  varchar2 AllocationTable_news_Title />", option.COption("news"));
            Assert.Equal("<input type=\"file\" name=\"title\"   />", option.COption(null));
        }
    }
}
