/*
 * Shows the Common.Ext form helpers on Ext.Net fields. Main builds a UserControl whose field IDs
 * are "txt" plus a Contact property name and fills those fields from one Contact with
 * SetControlValues. It then changes the age text, reads the fields into a new Contact with
 * SetValues and prints both objects.
 */
using System;
using System.Web.UI;
using Common.Ext;
using Ext.Net;

namespace Common.Example
{
    /// <summary>
    /// 演示表单辅助方法：按 "txt" + 属性名 把对象填入字段，修改后再读回新对象
    /// </summary>
    public class Contact
    {
        public string Name { get; set; }
        public int? Age { get; set; }
        public DateTime? Birthday { get; set; }
        public string Remark { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            UserControl form = new UserControl();
            form.Controls.Add(new TextField { ID = "txtName" });
            form.Controls.Add(new TextField { ID = "txtAge" });
            form.Controls.Add(new DateField { ID = "txtBirthday" });
            form.Controls.Add(new TextField { ID = "txtRemark" });

            Contact contact = new Contact { Name = "张三", Age = 30, Birthday = null, Remark = string.Empty };
            form.SetControlValues(contact);
            Print("填入的对象", contact);

            ((TextField)form.FindControl("txtAge")).Text = " 31 ";
            // A new object, so every printed value comes from the fields and none is left over
            // from the first Contact.
            Contact readBack = new Contact();
            form.SetValues(readBack);
            Print("读回的对象", readBack);
        }

        private static void Print(string title, Contact contact)
        {
            // Convert.ToString of a null DateTime? gives an empty string, so a missing birthday
            // prints as (无), as an empty remark does.
            Console.WriteLine("{0}: Name={1}, Age={2}, Birthday={3}, Remark={4}", title, contact.Name, contact.Age,
                ExtensionMethods.WhenIsNullOrEmpty(Convert.ToString(contact.Birthday), "(无)"),
                ExtensionMethods.WhenIsNullOrEmpty(contact.Remark, "(无)"));
        }
    }
}
