using System.ComponentModel;
using System.Windows.Forms;

namespace IxriTo.WinForms.Controls
{
    /// <summary>
    /// A tool strip button that data bindings can attach to (tool strip items are no controls,
    /// so they have no bindings of their own), e.g. its Checked state to a setting.
    /// </summary>
    public class BindableToolStripButton : ToolStripButton, IBindableComponent
    {
        private BindingContext _BindingContext;
        private ControlBindingsCollection _DataBindings;

        [Browsable(false)]
        public BindingContext BindingContext
        {
            get { return _BindingContext ?? (_BindingContext = new BindingContext()); }
            set { _BindingContext = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBindingsCollection DataBindings
        {
            get { return _DataBindings ?? (_DataBindings = new ControlBindingsCollection(this)); }
        }
    }
}
