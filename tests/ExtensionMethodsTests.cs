/*
 * xUnit tests of the Common.Ext form helpers, run on Ext.Net fields held in a bare UserControl.
 * Each test builds a form whose field IDs are "txt" plus a Record property name. It then checks
 * SetControlValues (object to fields), SetValues (fields to object) or WhenIsNullOrEmpty. Record
 * mixes string, enum, nullable and non-nullable types, plus one property with no field, so that
 * each conversion path is covered.
 */
using System;
using System.Web.UI;
using Common.Ext;
using Ext.Net;
using Xunit;

namespace LanroDex.Tests
{
    public class ExtensionMethodsTests
    {
        public enum Level { Low, High }

        public class Record
        {
            public string Name { get; set; }
            public Level Level { get; set; }
            public int? Count { get; set; }
            public DateTime? Due { get; set; }
            public DateTime Created { get; set; }
            public string Note { get; set; }
            public string Unmatched { get; set; }
        }

        /// <summary>
        /// Puts the fields straight into a UserControl, with no Page or request around it.
        /// </summary>
        private static UserControl Form(params Control[] fields)
        {
            UserControl form = new UserControl();
            foreach (Control field in fields) form.Controls.Add(field);
            return form;
        }

        [Fact]
        public void SetControlValues_FillsTextAndDisplayFields_KeepsTextForNull()
        {
            // The count field starts as "keep" so the test can show that a null property leaves
            // the field's text unchanged.
            TextField name = new TextField { ID = "txtName" }, count = new TextField { ID = "txtCount", Text = "keep" };
            DisplayField note = new DisplayField { ID = "txtNote" };

            Form(name, count, note).SetControlValues(new Record { Name = "张三", Count = null, Note = "备注", Unmatched = "x" });

            Assert.Equal("张三", name.Text);
            Assert.Equal("keep", count.Text);
            Assert.Equal("备注", note.Text);
        }

        [Fact]
        public void SetValues_TrimsText_ParsesEnum_ConvertsNullable_SkipsUnmatched()
        {
            Record record = new Record { Unmatched = "unchanged" };
            // The text "High" is expected to parse by enum name. Unmatched has no txtUnmatched
            // field, so it must keep "unchanged".
            Form(new TextField { ID = "txtName", Text = "  张三 " }, new TextField { ID = "txtLevel", Text = "High" },
                new TextField { ID = "txtCount", Text = "7" }).SetValues(record);

            Assert.Equal("张三", record.Name);
            Assert.Equal(Level.High, record.Level);
            Assert.Equal(7, record.Count);
            Assert.Equal("unchanged", record.Unmatched);
        }

        [Fact]
        public void SetValues_BlankNullableNumber_StoresNull()
        {
            Record record = new Record { Count = 7 };
            // A lone space is expected to trim to blank and store null rather than fail to parse.
            Form(new TextField { ID = "txtCount", Text = " " }).SetValues(record);

            Assert.Null(record.Count);
        }

        [Fact]
        public void SetValues_EmptyDateField_NullsNullableAndKeepsNonNullable()
        {
            DateTime created = new DateTime(2024, 3, 5);
            Record record = new Record { Due = created, Created = created };
            // Both date fields are empty. The nullable Due is expected to become null, while the
            // non-nullable Created cannot be null and keeps its value.
            Form(new DateField { ID = "txtDue" }, new DateField { ID = "txtCreated" }).SetValues(record);

            Assert.Null(record.Due);
            Assert.Equal(created, record.Created);
        }

        [Fact]
        public void SetValues_MinimumDateText_StoresNull()
        {
            Record record = new Record { Due = DateTime.Today };
            // The text is the minimum DateTime, and it is expected to be stored as null rather
            // than as that date.
            Form(new DateField { ID = "txtDue", Text = "0001/1/1 0:00:00" }).SetValues(record);

            Assert.Null(record.Due);
        }

        [Fact]
        public void WhenIsNullOrEmpty_GivesFallbackForEmpty()
        {
            Assert.Equal("-", ExtensionMethods.WhenIsNullOrEmpty("", "-"));
            Assert.Equal("a", ExtensionMethods.WhenIsNullOrEmpty("a", "-"));
        }
    }
}
