/*
 * Copies values between an object's public properties and Ext.Net fields that a control finds by
 * the id "txt" plus the property name. SetValues reads field text back into the object, converting
 * it with Enum.Parse or Convert.ChangeType. SetControlValues writes property values into text and
 * display fields as strings. Both skip the object when its runtime type is not a class.
 * WhenIsNullOrEmpty supplies a fallback string.
 */
using System;
using System.Web.UI;
using System.Reflection;
using Ext.Net;

namespace Common.Ext
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Reads field text back into t. Fields that are not text-based or date fields leave value
        /// empty, which stores null in a nullable property and throws for other non-string types.
        /// </summary>
        public static void SetValues<T>(this System.Web.UI.Control userControl, T t)
        {
            Type tp = t.GetType();
            if (tp.IsClass)
            {
                PropertyInfo[] pis = tp.GetProperties();
                foreach (PropertyInfo pi in pis)
                {
                    // Read-only properties are skipped, so a matching field with no setter is
                    // ignored rather than causing an error.
                    if (pi.CanWrite)
                    {
                        System.Web.UI.Control con = userControl.FindControl("txt" + pi.Name);
                        if (con != null)
                        {
                            string value = string.Empty;
                            if (con is global::Ext.Net.DateField)
                            {
                                global::Ext.Net.DateField dfs = con as global::Ext.Net.DateField;
                                if (dfs.IsEmpty)
                                {
                                    // An empty date on a non-nullable property leaves that
                                    // property unchanged.
                                    if (pi.PropertyType.IsGenericType && pi.PropertyType.GetGenericTypeDefinition() == typeof(System.Nullable<>))
                                        pi.SetValue(t, null, null);
                                    continue;
                                }
                                value = dfs.Text;
                            }
                            // When the control is text-based, its trimmed text replaces value,
                            // including any date text read above.
                            if(con is global::Ext.Net.TextFieldBase)
                                 value = (con as global::Ext.Net.TextFieldBase).Text.Trim();

                            if (pi.PropertyType.IsEnum)
                            {
                                // Enum.Parse accepts a member name or numeric text, so "1" and a
                                // name both work, but empty text throws.
                                pi.SetValue(t, Enum.Parse(pi.PropertyType, value), null);
                            }
                            else
                            {
                                if (pi.PropertyType.IsGenericType && pi.PropertyType.GetGenericTypeDefinition() == typeof(System.Nullable<>))
                                {
                                    // Empty text, and this exact text for a date, are stored as null;
                                    // any other formatting of the minimum date is converted as
                                    // usual.
                                    if (value == string.Empty || pi.PropertyType.GetGenericArguments()[0].Equals(typeof(DateTime)) && value=="0001/1/1 0:00:00")
                                        pi.SetValue(t, null, null);
                                    else
                                        pi.SetValue(t, Convert.ChangeType(value, pi.PropertyType.GetGenericArguments()[0]), null);
                                }
                                else
                                    pi.SetValue(t, Convert.ChangeType(value, pi.PropertyType), null);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only readable properties work here, because GetValue throws on a property with no
        /// getter. Only text-based fields and display fields are filled, and other controls with a
        /// matching id are ignored.
        /// </summary>
        public static void SetControlValues<T>(this System.Web.UI.UserControl userControl, T t)
        {
            Type tp = t.GetType();
            if (tp.IsClass)
            {
                PropertyInfo[] pis = tp.GetProperties();
                foreach (PropertyInfo pi in pis)
                {
                    System.Web.UI.Control con = userControl.FindControl("txt" + pi.Name);
                    if (con != null)
                    {
                        if (con is global::Ext.Net.TextFieldBase)
                        {

                            global::Ext.Net.TextFieldBase _con = con as global::Ext.Net.TextFieldBase;
                            object v = pi.GetValue(t, null);
                            // A null property leaves the field's current text in place instead of
                            // clearing it.
                            if (v != null)
                                _con.Text = v.ToString();
                        }
                        else
                        {
                            if (con is global::Ext.Net.DisplayField)
                            {
                                global::Ext.Net.DisplayField _con = con as global::Ext.Net.DisplayField;
                                object v = pi.GetValue(t, null);
                                if (v != null)
                                    _con.Text = v.ToString();
                            }
                        }
                    }
                }
            }
        }

        public static string WhenIsNullOrEmpty(string _str, string _strWhenIsNullOrEmpty)
        {
            // Only null or "" takes the fallback, so whitespace text is returned as it is.
            return string.IsNullOrEmpty(_str) ? _strWhenIsNullOrEmpty : _str;
        }
    }

}
