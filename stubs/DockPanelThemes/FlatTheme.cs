// Part of the stand-in for DockPanelSuite's VS2015 theme package (see VS2015Themes.cs): a plain flat
// theme in five colours. It gives the dock panel its colour palette, a tool strip renderer and the
// eleven parts DockPanelSuite asks a theme for (dock panes and float windows have defaults there).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public abstract class FlatTheme : ThemeBase, IPaletteFactory,
        DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
        DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
        DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
        DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockIndicatorFactory,
        DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IPaneIndicatorFactory,
        DockPanelExtender.IPanelIndicatorFactory
    {
        internal readonly Color Back, Fore, Accent, AccentFore, Border;

        /// <summary>
        /// Accent colours mark the active caption, the selected tab and hovered or pressed items.
        /// </summary>
        protected FlatTheme(Color back, Color fore, Color accent, Color accentFore, Color border)
        {
            Back = back;
            Fore = fore;
            Accent = accent;
            AccentFore = accentFore;
            Border = border;

            ColorPalette = new DockPanelColorPalette(this);
            ToolStripRenderer = new MenuRenderer(ColorPalette, fore);

            Extender.DockPaneStripFactory = this;
            Extender.DockPaneCaptionFactory = this;
            Extender.AutoHideStripFactory = this;
            Extender.AutoHideWindowFactory = this;
            Extender.DockWindowFactory = this;
            Extender.DockPaneSplitterControlFactory = this;
            Extender.WindowSplitterControlFactory = this;
            Extender.DockIndicatorFactory = this;
            Extender.DockOutlineFactory = this;
            Extender.PaneIndicatorFactory = this;
            Extender.PanelIndicatorFactory = this;
        }

        /// <summary>
        /// Fills every colour of the palette by its name: borders, separators and grips get the
        /// border colour, texts and glyphs the foreground, the rest the background; parts named
        /// hovered, pressed, checked or active use the accent pair.
        /// </summary>
        void IPaletteFactory.Initialize(DockPanelColorPalette palette)
        {
            palette.ToolWindowBorder = Border;
            palette.ToolWindowSeparator = Border;
            foreach (PropertyInfo part in typeof(DockPanelColorPalette).GetProperties().Where(x => x.PropertyType.IsClass))
            {
                bool accent = Regex.IsMatch(part.Name, "Hovered|Pressed|Checked|SelectedActive|CaptionActive");
                object colours = part.GetValue(palette);
                foreach (PropertyInfo colour in part.PropertyType.GetProperties().Where(x => x.PropertyType == typeof(Color) && x.CanWrite))
                {
                    Color value = Regex.IsMatch(colour.Name, "Border|Separator|Grip") ? Border
                        : Regex.IsMatch(colour.Name, "Text|Arrow|Glyph(Arrow)?$|Checkmark$|Button$") ? (accent ? AccentFore : Fore)
                        : (accent ? Accent : Back);
                    colour.SetValue(colours, value);
                }
            }
        }

        DockPaneStripBase DockPanelExtender.IDockPaneStripFactory.CreateDockPaneStrip(DockPane pane) => new PaneStrip(pane, this);
        DockPaneCaptionBase DockPanelExtender.IDockPaneCaptionFactory.CreateDockPaneCaption(DockPane pane) => new PaneCaption(pane, this);
        AutoHideStripBase DockPanelExtender.IAutoHideStripFactory.CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel, this);
        DockPanel.AutoHideWindowControl DockPanelExtender.IAutoHideWindowFactory.CreateAutoHideWindow(DockPanel panel) => new AutoHideWindow(panel);
        DockWindow DockPanelExtender.IDockWindowFactory.CreateDockWindow(DockPanel dockPanel, DockState dockState) => new FlatDockWindow(dockPanel, dockState);
        DockPane.SplitterControlBase DockPanelExtender.IDockPaneSplitterControlFactory.CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
        SplitterBase DockPanelExtender.IWindowSplitterControlFactory.CreateSplitterControl(ISplitterHost host) => new SplitterBase();
        DockPanel.DockDragHandler.DockIndicator DockPanelExtender.IDockIndicatorFactory.CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
        DockOutlineBase DockPanelExtender.IDockOutlineFactory.CreateDockOutline() => new Outline(this);
        DockPanel.IPaneIndicator DockPanelExtender.IPaneIndicatorFactory.CreatePaneIndicator(ThemeBase theme) => new PaneIndicator(this);
        DockPanel.IPanelIndicator DockPanelExtender.IPanelIndicatorFactory.CreatePanelIndicator(DockStyle style, ThemeBase theme) => new PanelIndicator(style, this);

        /// <summary>
        /// Mono hands a checked menu item without an image of its own no check image, which the
        /// renderer draws; such an item gets a plain check mark.
        /// </summary>
        private class MenuRenderer : VisualStudioToolStripRenderer
        {
            private readonly Color _fore;

            public MenuRenderer(DockPanelColorPalette palette, Color fore) : base(palette) => _fore = fore;

            protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
            {
                if (e.Image != null)
                    base.OnRenderItemCheck(e);
                else
                    ControlPaint.DrawMenuGlyph(e.Graphics, e.ImageRectangle, MenuGlyph.Checkmark, _fore, Color.Transparent);
            }
        }

        private class FlatDockWindow : DockWindow
        {
            public FlatDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        /// <summary>
        /// The window an auto-hidden pane slides out in: the active pane fills it beside the
        /// splitter on its inner edge, the other panes wait outside it.
        /// </summary>
        private class AutoHideWindow : DockPanel.AutoHideWindowControl
        {
            public AutoHideWindow(DockPanel panel) : base(panel) { }

            protected override void OnLayout(LayoutEventArgs levent)
            {
                m_splitter.Dock = DockState == DockState.DockLeftAutoHide ? DockStyle.Right
                    : DockState == DockState.DockRightAutoHide ? DockStyle.Left
                    : DockState == DockState.DockTopAutoHide ? DockStyle.Bottom : DockStyle.Top;

                Rectangle displaying = DisplayingRectangle;
                foreach (DockPane pane in Controls.OfType<DockPane>())
                {
                    pane.Bounds = pane == ActivePane ? displaying : new Rectangle(-displaying.Width, displaying.Y, displaying.Width, displaying.Height);
                }
                base.OnLayout(levent);
            }
        }

        /// <summary>
        /// Tabs in a row, as wide as their text; the active one in the accent colour while its pane
        /// is active. A tool window pane with a single window shows no tabs, its caption names it.
        /// </summary>
        private class PaneStrip : DockPaneStripBase
        {
            private readonly FlatTheme _theme;

            public PaneStrip(DockPane pane, FlatTheme theme) : base(pane)
            {
                _theme = theme;
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() => Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1 ? 0 : Font.Height + 8;

            /// <summary>
            /// In this stub, EnsureTabVisible only repaints. Tabs are always laid out from the left
            /// edge with no scrolling, so tabs wider than the strip are cut off. DockPanelSuite's
            /// VS2015 strip instead scrolls the tab into view and offers an overflow button that
            /// lists the windows.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) => Invalidate();

            protected override void OnRefreshChanges() => Invalidate();

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (GetTabBounds(Tabs[i]).Contains(point))
                    {
                        return i;
                    }
                }
                return -1;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 0;
                foreach (Tab t in Tabs)
                {
                    int width = TextRenderer.MeasureText(t.Content.DockHandler.TabText ?? "", Font).Width + 16;
                    if (t == tab)
                    {
                        return new Rectangle(x, 0, width, Height);
                    }
                    x += width;
                }
                return Rectangle.Empty;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                path.AddRectangle(DockPane.RectangleToScreen(DockPane.ClientRectangle));
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(_theme.Back);
                foreach (Tab tab in Tabs)
                {
                    Rectangle bounds = GetTabBounds(tab);
                    bool selected = tab.Content == DockPane.ActiveContent;
                    if (selected)
                    {
                        using (SolidBrush brush = new SolidBrush(DockPane.IsActivated ? _theme.Accent : _theme.Border))
                        {
                            e.Graphics.FillRectangle(brush, bounds);
                        }
                    }
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds,
                        selected && DockPane.IsActivated ? _theme.AccentFore : _theme.Fore);
                }
            }
        }

        /// <summary>
        /// The pane's caption text and a close button (x) at the right.
        /// </summary>
        private class PaneCaption : DockPaneCaptionBase
        {
            private readonly FlatTheme _theme;

            public PaneCaption(DockPane pane, FlatTheme theme) : base(pane)
            {
                _theme = theme;
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            private Rectangle CloseBounds => new Rectangle(Width - Height, 0, Height, Height);

            protected override int MeasureHeight() => Font.Height + 6;

            protected override void OnRefreshChanges() => Invalidate();

            /// <summary>
            /// This stub's caption draws only the text and a close mark. The VS2015 caption also
            /// has auto-hide and options buttons, so a pane here cannot be pinned or unpinned from
            /// its caption.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                bool active = DockPane.IsActivated;
                Color fore = active ? _theme.AccentFore : _theme.Fore;
                e.Graphics.Clear(active ? _theme.Accent : _theme.Border);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 0, Width - Height - 4, Height), fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(e.Graphics, "x", Font, CloseBounds, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && CloseBounds.Contains(e.Location))
                {
                    DockPane.CloseActiveContent();
                    return;
                }
                base.OnMouseUp(e);
            }
        }

        /// <summary>
        /// Tabs of auto-hidden windows along the panel's edges, written downwards on the left and
        /// right edges.
        /// </summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            private static readonly DockState[] States = { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };
            private readonly FlatTheme _theme;

            public AutoHideStrip(DockPanel panel, FlatTheme theme) : base(panel)
            {
                _theme = theme;
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() => Font.Height + 8;

            protected override void OnRefreshChanges() => Invalidate();

            /// <summary>
            /// The strip spans the whole panel. Where its region does not clip it (mono) it would
            /// cover the dock windows, so it is kept behind them.
            /// </summary>
            protected override void OnLayout(LayoutEventArgs levent)
            {
                base.OnLayout(levent);
                KeepBehind();
            }

            protected override void OnParentChanged(System.EventArgs e)
            {
                base.OnParentChanged(e);
                // The panel's z-order updates bring dock windows behind the strip again.
                if (Parent != null) Parent.Layout += (s, a) => KeepBehind();
            }

            private void KeepBehind()
            {
                if (Parent != null && Parent.Controls.GetChildIndex(this) != Parent.Controls.Count - 1)
                {
                    SendToBack();
                }
            }

            private IEnumerable<KeyValuePair<Tab, Rectangle>> TabBounds()
            {
                foreach (DockState state in States)
                {
                    Rectangle strip = GetTabStripRectangle(state);
                    bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                    int offset = 0;
                    foreach (Pane pane in GetPanes(state))
                    {
                        foreach (Tab tab in pane.AutoHideTabs)
                        {
                            int length = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? "", Font).Width + 16;
                            yield return new KeyValuePair<Tab, Rectangle>(tab, vertical
                                ? new Rectangle(strip.X, strip.Y + offset, strip.Width, length)
                                : new Rectangle(strip.X + offset, strip.Y, length, strip.Height));
                            offset += length;
                        }
                    }
                }
            }

            protected override Rectangle GetTabBounds(Tab tab) => TabBounds().FirstOrDefault(x => x.Key == tab).Value;

            protected override IDockContent HitTest(Point point) => TabBounds().FirstOrDefault(x => x.Value.Contains(point)).Key?.Content;

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(_theme.Back);
                using (Pen pen = new Pen(_theme.Border))
                using (SolidBrush brush = new SolidBrush(_theme.Fore))
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    foreach (KeyValuePair<Tab, Rectangle> tab in TabBounds())
                    {
                        Rectangle r = tab.Value;
                        e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                        // Text on the side strips is turned a quarter clockwise.
                        GraphicsState state = e.Graphics.Save();
                        if (r.Height > r.Width)
                        {
                            e.Graphics.TranslateTransform(r.Right, r.Top);
                            e.Graphics.RotateTransform(90);
                            r = new Rectangle(0, 0, r.Height, r.Width);
                        }
                        e.Graphics.DrawString(tab.Key.Content.DockHandler.TabText, Font, brush, r, format);
                        e.Graphics.Restore(state);
                    }
                }
            }
        }

        /// <summary>
        /// While a window is dragged, a half-transparent box where it would go.
        /// </summary>
        private class Outline : DockOutlineBase
        {
            private readonly DragForm _form = new DragForm();

            public Outline(FlatTheme theme)
            {
                _form.BackgroundColor = theme.Accent;
                _form.Opacity = 0.5;
            }

            protected override void OnShow()
            {
                Rectangle bounds = FloatWindowBounds;
                if (DockTo != null)
                {
                    bounds = DockTo.RectangleToScreen(DockTo.ClientRectangle);
                    switch (Dock)
                    {
                        case DockStyle.Left: bounds.Width /= 2; break;
                        case DockStyle.Right: bounds.X += bounds.Width / 2; bounds.Width /= 2; break;
                        case DockStyle.Top: bounds.Height /= 2; break;
                        case DockStyle.Bottom: bounds.Y += bounds.Height / 2; bounds.Height /= 2; break;
                    }
                }
                _form.Bounds = bounds;
                _form.Visible = true;
            }

            protected override void OnClose() => _form.Visible = false;
        }

        /// <summary>
        /// The five-way target over a pane: the middle row and column of a 3x3 grid of cells.
        /// </summary>
        private class PaneIndicator : Control, DockPanel.IPaneIndicator
        {
            private const int Cell = 24;
            private static readonly DockStyle[] Cells = { DockStyle.None, DockStyle.Top, DockStyle.None, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.None, DockStyle.Bottom, DockStyle.None };
            private readonly FlatTheme _theme;
            private DockStyle _status;

            public PaneIndicator(FlatTheme theme)
            {
                _theme = theme;
                Size = new Size(3 * Cell, 3 * Cell);
                Region = new Region(DisplayingGraphicsPath);
            }

            public DockStyle Status { get { return _status; } set { _status = value; Invalidate(); } }

            private IEnumerable<int> Targets => Enumerable.Range(0, Cells.Length).Where(i => Cells[i] != DockStyle.None);

            private static Rectangle CellBounds(int i) => new Rectangle(i % 3 * Cell, i / 3 * Cell, Cell, Cell);

            public GraphicsPath DisplayingGraphicsPath
            {
                get
                {
                    GraphicsPath path = new GraphicsPath();
                    path.AddRectangles(Targets.Select(CellBounds).ToArray());
                    return path;
                }
            }

            public DockStyle HitTest(Point pt)
            {
                Point p = PointToClient(pt);
                return Visible && ClientRectangle.Contains(p) ? Cells[p.Y / Cell * 3 + p.X / Cell] : DockStyle.None;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (int i in Targets)
                {
                    using (SolidBrush brush = new SolidBrush(Cells[i] == Status ? _theme.Accent : _theme.Border))
                    {
                        e.Graphics.FillRectangle(brush, Rectangle.Inflate(CellBounds(i), -1, -1));
                    }
                }
            }
        }

        /// <summary>
        /// A target at one edge of the panel.
        /// </summary>
        private class PanelIndicator : Control, DockPanel.IPanelIndicator
        {
            private readonly DockStyle _dockStyle;
            private readonly FlatTheme _theme;
            private DockStyle _status;

            public PanelIndicator(DockStyle dockStyle, FlatTheme theme)
            {
                _dockStyle = dockStyle;
                _theme = theme;
                Size = new Size(24, 24);
            }

            public DockStyle Status { get { return _status; } set { _status = value; Invalidate(); } }

            public DockStyle HitTest(Point pt) => Visible && ClientRectangle.Contains(PointToClient(pt)) ? _dockStyle : DockStyle.None;

            protected override void OnPaint(PaintEventArgs e) => e.Graphics.Clear(Status == _dockStyle ? _theme.Accent : _theme.Border);
        }
    }
}
