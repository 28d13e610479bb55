// Stand-in for the IE WebControls (Microsoft.Web.UI.WebControls): TabStrip, Tab, TabSeparator, MultiPage and PageView,
// written from what the WebViewer (007) calls and what its markup sets. Tabs render as postback links, the strip keeps
// its items in view state, and a click on a tab raises SelectedIndexChange and shows the linked MultiPage's PageView
// of the same index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
    /// <summary>An entry of a TabStrip: a Tab or a TabSeparator.</summary>
    public abstract class TabItem
    {
        internal abstract object SaveState();

        internal abstract void Render(HtmlTextWriter writer, TabStrip strip, int tabIndex);
    }

    /// <summary>A tab showing its text; a click on it selects it.</summary>
    public class Tab : TabItem
    {
        private string text = "";

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        internal override object SaveState()
        {
            return new Pair("Tab", text);
        }

        internal override void Render(HtmlTextWriter writer, TabStrip strip, int tabIndex)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            if (tabIndex == strip.SelectedIndex)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.B);
                writer.Write(HttpUtility.HtmlEncode(text));
                writer.RenderEndTag();
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href,
                    strip.Page.ClientScript.GetPostBackClientHyperlink(strip, tabIndex.ToString()));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(HttpUtility.HtmlEncode(text));
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }

    /// <summary>The space between two tabs, drawn with its DefaultStyle.</summary>
    public class TabSeparator : TabItem
    {
        private readonly CssCollection defaultStyle = new CssCollection();

        public CssCollection DefaultStyle
        {
            get { return defaultStyle; }
        }

        internal override object SaveState()
        {
            return new Pair("TabSeparator", defaultStyle.SaveState());
        }

        internal override void Render(HtmlTextWriter writer, TabStrip strip, int tabIndex)
        {
            string style = defaultStyle.ToString();
            if (style.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Style, style);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.Write("&nbsp;");
            writer.RenderEndTag();
        }
    }

    /// <summary>CSS properties in the order they were added.</summary>
    public class CssCollection
    {
        private readonly List<string> names = new List<string>();
        private readonly List<string> values = new List<string>();

        public void Add(string name, string value)
        {
            names.Add(name);
            values.Add(value);
        }

        internal object SaveState()
        {
            ArrayList state = new ArrayList();
            for (int i = 0; i < names.Count; i++)
            {
                state.Add(new Pair(names[i], values[i]));
            }
            return state;
        }

        internal void LoadState(object state)
        {
            foreach (Pair entry in (ArrayList) state)
            {
                Add((string) entry.First, (string) entry.Second);
            }
        }

        public override string ToString()
        {
            string style = "";
            for (int i = 0; i < names.Count; i++)
            {
                style += names[i] + ":" + values[i] + ";";
            }
            return style;
        }
    }

    /// <summary>
    /// A row of tabs. SelectedIndex counts tabs only, not separators. The items are saved in view state, so tabs
    /// added on the first request come back on postbacks.
    /// </summary>
    public class TabStrip : WebControl, IPostBackEventHandler
    {
        private readonly List<TabItem> items = new List<TabItem>();

        public event EventHandler SelectedIndexChange;

        public TabStrip() : base(HtmlTextWriterTag.Table)
        {
        }

        public List<TabItem> Items
        {
            get { return items; }
        }

        public int SelectedIndex
        {
            get
            {
                object index = ViewState["SelectedIndex"];
                return index == null ? 0 : (int) index;
            }
            set { ViewState["SelectedIndex"] = value; }
        }

        /// <summary>The ID of the MultiPage whose page view follows the selected tab.</summary>
        public string TargetID
        {
            get { return (string) ViewState["TargetID"]; }
            set { ViewState["TargetID"] = value; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int index = int.Parse(eventArgument);
            if (index == SelectedIndex)
            {
                return;
            }
            SelectedIndex = index;
            if (TargetID != null)
            {
                ((MultiPage) NamingContainer.FindControl(TargetID)).SelectedIndex = index;
            }
            if (SelectedIndexChange != null)
            {
                SelectedIndexChange(this, EventArgs.Empty);
            }
        }

        protected override object SaveViewState()
        {
            ArrayList itemStates = new ArrayList();
            foreach (TabItem item in items)
            {
                itemStates.Add(item.SaveState());
            }
            return new Pair(base.SaveViewState(), itemStates);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair state = (Pair) savedState;
            base.LoadViewState(state.First);
            items.Clear();
            foreach (Pair itemState in (ArrayList) state.Second)
            {
                if ((string) itemState.First == "Tab")
                {
                    Tab tab = new Tab();
                    tab.Text = (string) itemState.Second;
                    items.Add(tab);
                }
                else
                {
                    TabSeparator separator = new TabSeparator();
                    separator.DefaultStyle.LoadState(itemState.Second);
                    items.Add(separator);
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            int tabIndex = 0;
            foreach (TabItem item in items)
            {
                item.Render(writer, this, tabIndex);
                if (item is Tab)
                {
                    tabIndex++;
                }
            }
            writer.RenderEndTag();
        }
    }

    /// <summary>Holds PageViews and renders only the selected one.</summary>
    public class MultiPage : WebControl
    {
        public MultiPage() : base(HtmlTextWriterTag.Div)
        {
        }

        public int SelectedIndex
        {
            get
            {
                object index = ViewState["SelectedIndex"];
                return index == null ? 0 : (int) index;
            }
            set { ViewState["SelectedIndex"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (SelectedIndex < Controls.Count)
            {
                Controls[SelectedIndex].RenderControl(writer);
            }
        }
    }

    /// <summary>One page of a MultiPage; renders its child controls.</summary>
    public class PageView : Control
    {
    }
}
