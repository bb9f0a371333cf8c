/*
 * Builds a ThemeBase whose Extender begins as a reflection copy of another theme's factories, then
 * swaps in a tab strip that is drawn entirely by hand. The strip places tabs in fixed 140-pixel
 * slots from the left. Painting, hit testing, outlines and tab bounds all derive from the one
 * TabBounds formula, so they stay in step. DockPaneStripBase calls these overrides as the pane
 * changes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Melvedor
{
    /// <summary>
    /// A docking theme made from the panel's own default one: DockPanelSuite shows documents only
    /// when DockPanel.Theme is set to a theme other than its internal default, and the package
    /// holds no public theme. Every writable factory of the given theme's Extender is copied over,
    /// except that the default's tab strip, which is blank, is replaced by a plain one that shows
    /// each document's title and activates the one clicked.
    /// </summary>
    internal sealed class PanelTheme : ThemeBase
    {
        public PanelTheme(ThemeBase theme)
        {
            // Only public properties with a setter are copied, and the copied values are the same
            // factory objects the source theme holds.
            foreach (PropertyInfo property in typeof(DockPanelExtender).GetProperties())
            {
                if (property.CanWrite)
                {
                    property.SetValue(Extender, property.GetValue(theme.Extender, null), null);
                }
            }
            // Set after the loop, since the loop would otherwise overwrite it with the source
            // theme's strip factory.
            Extender.DockPaneStripFactory = new TabStripFactory();
        }

        private sealed class TabStripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new TabStrip(pane);
            }
        }

        private sealed class TabStrip : DockPaneStripBase
        {
            private const int TabHeight = 22;
            private const int TabWidth = 140;

            public TabStrip(DockPane pane) : base(pane)
            {
                // UserPaint with AllPaintingInWmPaint and double buffering leaves all drawing to
                // OnPaint without flicker, and ResizeRedraw repaints on every size change.
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            }

            protected override int MeasureHeight()
            {
                return TabHeight;
            }

            /// <summary>
            /// Tabs sit at fixed positions with no scrolling, so there is nothing to bring into
            /// view.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            /// <summary>
            /// Everything is recomputed in OnPaint, so any reported change only needs a repaint.
            /// </summary>
            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            /// <summary>
            /// For example, x 300 and y 10 hit tab 2 (x 280 to 418); the gap pixel at x 419 and
            /// rows y 0 and y 21 return -1.
            /// </summary>
            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (TabBounds(i).Contains(point))
                    {
                        return i;
                    }
                }
                return -1;
            }

            /// <summary>
            /// RectangleToScreen converts the client-area slot to screen coordinates; the caller
            /// gets a new GraphicsPath.
            /// </summary>
            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(TabBounds(index)));
                return path;
            }

            /// <summary>
            /// A position follows from list order, so the tab's index is found by linear search; a
            /// tab not in the list gets an empty rectangle.
            /// </summary>
            protected override Rectangle GetTabBounds(Tab tab)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Tabs[i] == tab)
                    {
                        return TabBounds(i);
                    }
                }
                return Rectangle.Empty;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Rectangle bounds = TabBounds(i);
                    // The active tab is filled white and the others ControlLight; EndEllipsis
                    // trims titles wider than the slot.
                    bool active = Tabs[i].Content == DockPane.ActiveContent;
                    e.Graphics.FillRectangle(active ? Brushes.White : SystemBrushes.ControlLight, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
                    TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                }
            }

            /// <summary>
            /// Slot i starts at i * 140 and is 139 wide and 20 high from y 1. That leaves a
            /// one-pixel gap after each tab and a free pixel above and below within the 22-pixel
            /// strip. Tab 0 covers x 0 to 138, and tab 1 starts at 140.
            /// </summary>
            private Rectangle TabBounds(int index)
            {
                return new Rectangle(index * TabWidth, 1, TabWidth - 1, TabHeight - 2);
            }
        }
    }
}
