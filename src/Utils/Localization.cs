using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace AlmeVo.Utils
{
    /// <summary>
    /// Texts of the windows and messages, read from Localization.resx. Keys are
    /// "&lt;form name&gt;.&lt;control name&gt;" for captions and "&lt;key&gt;.Hint" for tooltips.
    /// </summary>
    public static class Localization
    {
        private static readonly ResourceManager _resourceManager = new ResourceManager(typeof(Localization).FullName, typeof(Localization).Assembly);

        /// <summary>
        /// A key without a text gives the key itself, so a missing text shows on screen. With
        /// arguments the text is a format string, e.g. "LastDataRead" with 5.
        /// </summary>
        public static string Get(string key, params object[] args)
        {
            string text = _resourceManager.GetString(key) ?? key;
            if (args.Length > 0)
            {
                text = string.Format(text, args);
            }
            return text;
        }

        /// <summary>
        /// Sets the Text of each Control or ToolStripItem from "&lt;parentName&gt;.&lt;Name&gt;",
        /// or from "&lt;Name&gt;" alone when parentName is null.
        /// </summary>
        public static void LocalizeText(string parentName, params Component[] items)
        {
            foreach (Component item in items)
            {
                Control control = item as Control;
                if (control != null)
                {
                    control.Text = Get(GetKey(parentName, control.Name));
                }
                ToolStripItem toolStripItem = item as ToolStripItem;
                if (toolStripItem != null)
                {
                    toolStripItem.Text = Get(GetKey(parentName, toolStripItem.Name));
                }
            }
        }

        public static void LocalizeText(string parentName, string key, Control control)
        {
            control.Text = Get(GetKey(parentName, key));
        }

        public static void LocalizeHint(ToolTip toolTip, string parentName, params Control[] controls)
        {
            foreach (Control control in controls)
            {
                LocalizeHint(toolTip, control, parentName, control.Name);
            }
        }

        /// <summary>
        /// The arguments fill the hint's format, e.g. the allowed minimum and maximum.
        /// </summary>
        public static void LocalizeHint(ToolTip toolTip, Control control, string parentName, string name, params object[] args)
        {
            toolTip.SetToolTip(control, Get(string.Format("{0}.{1}.Hint", parentName, name), args));
        }

        private static string GetKey(string parentName, string name)
        {
            return parentName == null ? name : string.Format("{0}.{1}", parentName, name);
        }
    }
}
