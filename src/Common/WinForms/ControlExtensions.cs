using Common.Drawing;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs code on the control's UI thread, waiting for it when called from another thread. A
        /// control never shown has no handle to tell its thread by, so the application's first
        /// form stands in for it.
        /// </summary>
        public static void UIThread(this Control control, MethodInvoker code)
        {
            Control target = control.IsHandleCreated || Application.OpenForms.Count == 0 ? control : Application.OpenForms[0];
            if (target.InvokeRequired)
            {
                target.Invoke(code);
                return;
            }
            code();
        }

        /// <summary>
        /// Sizes the last column to fill the width the other columns leave.
        /// </summary>
        public static void AutoResizeLastColumn(this ListView listView)
        {
            if (listView.Columns.Count == 0)
            {
                return;
            }

            int otherWidths = listView.Columns.Cast<ColumnHeader>().Take(listView.Columns.Count - 1).Sum(x => x.Width);
            listView.Columns[listView.Columns.Count - 1].Width = System.Math.Max(listView.ClientSize.Width - otherWidths, 0);
        }

        /// <summary>
        /// Dragging the control with the left button moves the form it is on, as a title bar would.
        /// </summary>
        public static void EnableMoveFormOnMouseDown(this Control control)
        {
            Point grab = Point.Empty;
            control.MouseDown += (s, e) => grab = e.Location;
            control.MouseMove += (s, e) =>
            {
                Form form = control.FindForm();
                if (e.Button == MouseButtons.Left && form != null)
                {
                    form.Location = new Point(form.Left + e.X - grab.X, form.Top + e.Y - grab.Y);
                }
            };
        }

        /// <summary>
        /// Lists each pair's text and keeps its value, read back with GetSelectedItem.
        /// </summary>
        public static void SetItems<T>(this ComboBox comboBox, IEnumerable<KeyValuePair<T, string>> items)
        {
            comboBox.DisplayMember = nameof(KeyValuePair<T, string>.Value);
            comboBox.ValueMember = nameof(KeyValuePair<T, string>.Key);
            comboBox.DataSource = items.ToList();
        }

        public static T GetSelectedItem<T>(this ComboBox comboBox)
        {
            return comboBox.SelectedItem is KeyValuePair<T, string> pair ? pair.Key : default;
        }

        /// <summary>
        /// Scales the image to fit the list's image size, keeping its aspect, places it at the
        /// alignment and returns its index.
        /// </summary>
        public static int AddScaledImage(this ImageList imageList, Image image, ContentAlignment alignment)
        {
            Rectangle bounds = new Rectangle(Point.Empty, imageList.ImageSize);
            Rectangle dest = new Rectangle(Point.Empty, image.Size).ScaleAspect(bounds).AlignInside(bounds, alignment);

            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(image, dest);
            }
            imageList.Images.Add(bitmap);
            return imageList.Images.Count - 1;
        }
    }
}
