// Stand-in for Ext.NET, which no package registry serves: plain System.Web server controls with only
// the members this project calls. They render plain HTML (no Ext JS); a DirectEvent is an ordinary
// postback, a message box a startup script and a redirect an HTTP redirect.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;

namespace Ext.Net
{
    public enum Icon
    {
        User,
        Group,
        UserEdit,
        UserGray
    }

    /// <summary>
    /// A container rendered as a div; markup written inside it becomes its child controls.
    /// </summary>
    [ParseChildren(false), PersistChildren(true)]
    public class Component : WebControl
    {
        public Component() : base(HtmlTextWriterTag.Div) { }
    }

    public class ResourceManager : Control { }
    public class ToolTip : Control { }
    public class Viewport : Component { }
    public class BorderLayout : Component { }
    public class Toolbar : Component { }
    public class ToolbarFill : Component { }
    public class ToolbarSeparator : Component { }
    public class TabScrollerMenu : Component { }

    /// <summary>
    /// Renders its title, then its child controls, then the components added to Items.
    /// </summary>
    public class Panel : Component
    {
        private readonly List<Component> items = new List<Component>();

        public string Title { get; set; }
        public Icon Icon { get; set; }
        public bool AutoScroll { get; set; }
        public List<Component> Items { get { return items; } }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (AutoScroll) writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Title))
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H3);
                writer.WriteEncodedText(Title);
                writer.RenderEndTag();
            }
            base.RenderContents(writer);
            foreach (Component item in items) item.RenderControl(writer);
        }
    }

    public class Window : Panel { }
    public class FormPanel : Panel { }
    public class TabPanel : Panel { }

    /// <summary>
    /// Renders its root nodes as nested lists; a hidden root shows only its children.
    /// </summary>
    public class TreePanel : Panel
    {
        private readonly List<TreeNode> root = new List<TreeNode>();

        public TreePanel() { RootVisible = true; }

        public bool RootVisible { get; set; }
        public List<TreeNode> Root { get { return root; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            if (RootVisible) TreeNode.RenderList(writer, root);
            else foreach (TreeNode node in root) TreeNode.RenderList(writer, node.Nodes);
        }
    }

    public class TreeNode
    {
        private readonly List<TreeNode> nodes = new List<TreeNode>();
        private readonly TreeNodeListeners listeners = new TreeNodeListeners();

        public string Text { get; set; }
        public bool Expanded { get; set; }
        public bool Disabled { get; set; }
        public Icon Icon { get; set; }
        public List<TreeNode> Nodes { get { return nodes; } }
        public TreeNodeListeners Listeners { get { return listeners; } }

        internal static void RenderList(HtmlTextWriter writer, List<TreeNode> nodes)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (TreeNode node in nodes)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "icon-" + node.Icon);
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                string handler = node.listeners.Click.Handler;
                if (!node.Disabled && !string.IsNullOrEmpty(handler))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, handler + " return false;");
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                }
                else writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.WriteEncodedText(node.Text ?? string.Empty);
                writer.RenderEndTag();
                if (node.nodes.Count > 0)
                {
                    if (!node.Expanded) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                    RenderList(writer, node.nodes);
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }

    public class TreeNodeListeners
    {
        private readonly ComponentListener click = new ComponentListener();
        public ComponentListener Click { get { return click; } }
    }

    public class ComponentListener
    {
        /// <summary>
        /// Script run when the event fires.
        /// </summary>
        public string Handler { get; set; }
    }

    [Serializable]
    public class ListItem
    {
        public ListItem() { }
        public ListItem(string text, string value)
        {
            Text = text;
            Value = value;
        }
        public string Text { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A select box. SelectedItem.Value names the chosen item and takes the posted value; the items
    /// are kept in view state, so a page shown again after a postback still lists them.
    /// </summary>
    public class ComboBox : WebControl, IPostBackDataHandler
    {
        private List<ListItem> items = new List<ListItem>();
        private readonly ListItem selectedItem = new ListItem();

        public ComboBox() : base(HtmlTextWriterTag.Select) { }

        public List<ListItem> Items { get { return items; } }
        public ListItem SelectedItem { get { return selectedItem; } }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ListItem item in items)
            {
                if (item.Value == selectedItem.Value) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text);
                writer.RenderEndTag();
            }
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), items);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair state = (Pair)savedState;
            base.LoadViewState(state.First);
            items = (List<ListItem>)state.Second;
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            selectedItem.Value = postCollection[postDataKey];
            return false;
        }

        public void RaisePostDataChangedEvent() { }
    }

    public class TextFieldBase : TextBox { }
    public class TextField : TextFieldBase { }

    public class DateField : TextFieldBase
    {
        public bool IsEmpty { get { return string.IsNullOrEmpty(Text); } }
    }

    public class Label : System.Web.UI.WebControls.Label { }
    public class DisplayField : Label { }
    public class HyperLink : System.Web.UI.WebControls.HyperLink { }
    public class Image : System.Web.UI.WebControls.Image { }

    public class DirectEventArgs : EventArgs { }
    public delegate void DirectEventHandler(object sender, DirectEventArgs e);

    /// <summary>
    /// A submit button whose DirectClick (markup: OnDirectClick) is raised on the postback it sends.
    /// </summary>
    public class Button : System.Web.UI.WebControls.Button
    {
        public event DirectEventHandler DirectClick;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (DirectClick != null) DirectClick(this, new DirectEventArgs());
        }
    }

    public static class X
    {
        public static MessageBox MessageBox { get { return new MessageBox(); } }

        /// <summary>
        /// Sends the browser to url. The message is what Ext.NET shows while the next page loads;
        /// a plain redirect has nowhere to show it.
        /// </summary>
        public static void Redirect(string url, string msg)
        {
            HttpContext.Current.Response.Redirect(url);
        }
    }

    public class MessageBox
    {
        private string script;

        public MessageBox Alert(string title, string msg)
        {
            script = string.Format("alert({0});", JSON.Serialize(title + "\n" + msg));
            return this;
        }

        /// <summary>
        /// Shows the message when the current page has loaded in the browser.
        /// </summary>
        public void Show()
        {
            Page page = (Page)HttpContext.Current.Handler;
            page.ClientScript.RegisterStartupScript(typeof(MessageBox), "alert", script, true);
        }
    }

    /// <summary>
    /// Store data written as {"data":Data,"total":Total}; Data holds rows already serialized.
    /// </summary>
    public class StoreResponseData
    {
        public int Total { get; set; }
        public string Data { get; set; }

        public void Return()
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = "application/json";
            response.Write(string.Format("{{\"data\":{0},\"total\":{1}}}", Data ?? "[]", Total));
        }
    }

    public static class JSON
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
