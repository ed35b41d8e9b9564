/*
 * Holds the inventory window's general options as properties of a SettingsPage, shown under the
 * group "Inventory Window" and the page "General". Each property keeps a private backing field and
 * sends every change through the inherited UpdateSetting, passing the field by reference together
 * with the property name as a string. The component-model attributes supply the grid text,
 * category and default value. The nested enum lists the choices for how far the mouse wheel
 * scrolls the list.
 */
using System.ComponentModel;
using Common.Settings;
using Common.WinForms;

namespace Crossfire.Forms
{    
    /// <summary>
    /// DefaultProperty names the property a PropertyGrid selects first when this page opens; the
    /// string must match a property name exactly.
    /// </summary>
    [DefaultProperty("AlternateMouseBindings")]
    public class GameSettingsInventoryDisplay : SettingsPage
    {
        /// <summary>
        /// Members without explicit numbers take 0 to 5 in order, so Default is 0, the value an
        /// uninitialised field of this type holds. Disabled is the only member with no Description
        /// attribute.
        /// </summary>
        public enum MouseScrollWheelAmounts
        {            
            [Description("Windows Default")]
            Default,
            Disabled,
            [Description("Single Page")]
            SinglePage,
            [Description("Half Page")]
            HalfPage,
            [Description("Third Page")]
            ThirdPage,
            [Description("Quarter Page")]
            QuarterPage
        }        
        public override string SettingsDefaultGroupName { get { return "Inventory Window"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        #region Properties

        /// <summary>
        /// This DefaultValue and the field initializer below both say Large and must agree. The
        /// grid decides whether a value counts as changed, and XML serialization decides whether to
        /// skip it, by comparing against DefaultValue.
        /// </summary>
        [DefaultValue(RowDisplayHeights.Large)]
        [SortedCategory("Display",1)]
        [DisplayName("Image Display Size")]
        [Description("Size of inventory item images")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public RowDisplayHeights DisplaySize
        {
            get { return _DisplaySize; }
            // The string repeats the property name, so renaming the property means changing this
            // string too.
            set { UpdateSetting(ref _DisplaySize, value, "DisplaySize"); }
        }
        private RowDisplayHeights _DisplaySize = RowDisplayHeights.Large;

        private bool _AlternateMouseBindings;
        [DefaultValue(false)]
        [SortedCategory("Mouse Behaviour", 0)]
        [DisplayName("GTK Mouse Bindings")]
        [Description("Use alternate mouse bindings - examine is left click, take/drop is right click, context menu is shift right click")]
        public bool AlternateMouseBindings
        {
            get { return _AlternateMouseBindings; }
            set { UpdateSetting(ref _AlternateMouseBindings, value, "AlternateMouseBindings"); }
        }

        /// <summary>
        /// With no initializer, the field starts at enum value 0, which is Default and matches the
        /// DefaultValue attribute on the property.
        /// </summary>
        private MouseScrollWheelAmounts _MouseWheelScrollAmount;
        [DefaultValue(GameSettingsInventoryDisplay.MouseScrollWheelAmounts.Default)]
        [SortedCategory("Mouse Behaviour", 0)]
        [DisplayName("Mouse Wheel Scroll")]
        [Description("Amount to scroll the list when using the mouse scroll wheel")]
        [TypeConverter(typeof(EnumDescriptionConverter))]
        public MouseScrollWheelAmounts MouseWheelScrollAmount
        {
            get { return _MouseWheelScrollAmount; }
            set { UpdateSetting(ref _MouseWheelScrollAmount, value, "MouseWheelScrollAmount"); }
        }

        private bool _DisplayWeight = true;
        [DefaultValue(true)]
        [SortedCategory("Item Display",3)]
        [DisplayName("Display Item Weight")]
        [Description("Display item weight under item name")]
        public bool DisplayWeight
        {
            get { return _DisplayWeight; }
            set { UpdateSetting(ref _DisplayWeight, value, "DisplayWeight"); }
        }
        private bool _DisplayFlags = true;
        [DefaultValue(true)]
        [SortedCategory("Item Display", 3)]
        [DisplayName("Display Item Flags")]
        [Description("Display item flags under item name (Locked, Applied, etc...")]
        public bool DisplayFlags
        {
            get { return _DisplayFlags; }
            set { UpdateSetting(ref _DisplayFlags, value, "DisplayFlags"); }
        }
        #endregion
    }
}
