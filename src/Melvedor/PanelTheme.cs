using System.Reflection;
using WeifenLuo.WinFormsUI.Docking;

namespace Melvedor
{
    /// <summary>
    /// A docking theme made from the panel's own default one: DockPanelSuite shows documents only
    /// when DockPanel.Theme is set to a theme other than its internal default, and the package
    /// holds no public theme. Every writable factory of the given theme's Extender is copied over.
    /// </summary>
    internal sealed class PanelTheme : ThemeBase
    {
        public PanelTheme(ThemeBase theme)
        {
            foreach (PropertyInfo property in typeof(DockPanelExtender).GetProperties())
            {
                if (property.CanWrite)
                {
                    property.SetValue(Extender, property.GetValue(theme.Extender, null), null);
                }
            }
        }
    }
}
