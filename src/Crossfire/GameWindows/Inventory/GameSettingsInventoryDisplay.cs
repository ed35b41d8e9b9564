/*
 * Holds the inventory window's user-adjustable options as a settings page, filed under the
 * "Inventory Window" group with the display name "General". Each option is a property backed by a
 * private field. Every setter hands the new value to the base class's UpdateSetting by reference
 * rather than assigning the field itself. The attributes on each property supply the category,
 * label, description and default that a property grid reads, and enum options use
 * EnumDescriptionConverter for their displayed text.
 */
using Common.Settings;
using Common.WinForms;
using Crossfire.GameSettings;
using System;
using System.ComponentModel;
using System.Linq;

namespace Crossfire.GameWindows.Inventory
{
    /// <summary>
    /// Inventory Display Settings
    /// </summary>
    [DefaultProperty("AlternateMouseBindings")]
    public class GameSettingsInventoryDisplay : SettingsPage
    {
        /// <summary>
        /// Both names are constant strings, so every instance of this page reports the same group
        /// and entry.
        /// </summary>
        public override string SettingsDefaultGroupName
        {
            get
            {
                return "Inventory Window";
            }
        }


        public override string SettingsDefaultDisplayName
        {
            get
            {
                return "General";
            }
        }

        #region Mouse Behaviour Settings

        /// <summary>
        /// Has no initializer, so it starts false, which matches the DefaultValue(false) declared
        /// on its property.
        /// </summary>
        bool _AlternateMouseBindings;
        /// <summary>
        /// Alternate mouse bindings - examine is left click, take/drop is right click, context menu is shift right click
        /// </summary>
        [DefaultValue(false)]
        [SortedCategory("Mouse Behaviour", 0)]
        [DisplayName("GTK Mouse Bindings")]
        [Description("Use alternate mouse bindings - examine is left click, take/drop is right click, context menu is shift right click")]
        public bool AlternateMouseBindings
        {
            get { return _AlternateMouseBindings; }
            set
            {
                // Passing the field by ref lets the base class write the field itself; assigning
                // the field directly here would skip whatever UpdateSetting does on a change.
                UpdateSetting(ref _AlternateMouseBindings, value);
            }
        }


        /// <summary>
        /// Has no initializer, so it starts at the enum's default value; the DefaultValue attribute
        /// on the property does not assign anything.
        /// </summary>
        MouseScrollWheelAmounts _MouseWheelScrollAmount;
        /// <summary>
        /// Amount to scroll when using the mouse wheel to scroll the list
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(MouseScrollWheelAmounts.Default)]
        [SortedCategory("Mouse Behaviour", 0)]
        [DisplayName("Mouse Wheel Scroll")]
        [Description("Amount to scroll the list when using the mouse scroll wheel")]
        public MouseScrollWheelAmounts MouseWheelScrollAmount
        {
            get { return _MouseWheelScrollAmount; }
            set
            {
                UpdateSetting(ref _MouseWheelScrollAmount, value);
            }
        }
        #endregion

        #region Behaviour Settings

        /// <summary>
        /// The initializer, not the DefaultValue(true) attribute, sets the starting value, so the
        /// two must be kept equal for a grid's reset and default detection to agree with a fresh
        /// instance.
        /// </summary>
        bool _InlineContainedItems = true;
        /// <summary>
        /// Display container items underneath and inset from open container
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Behaviour", 1)]
        [DisplayName("Inline Contained Items")]
        [Description("Display container items underneath and inset from open container")]
        public bool InlineContainedItems
        {
            get { return _InlineContainedItems; }
            set
            {
                UpdateSetting(ref _InlineContainedItems, value);
            }
        }

        /// <summary>
        /// Also starts true, so by default an opened container can be shown both inline and in its
        /// own window.
        /// </summary>
        bool _UseContainerWindow = true;
        /// <summary>
        /// Use a separate container window for opened container
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Behaviour", 1)]
        [DisplayName("Use Container Window")]
        [Description("Use a separate container window for opened container. Note that when closing the window, the container will be also be closed.")]
        public bool UseContainerWindow
        {
            get { return _UseContainerWindow; }
            set
            {
                UpdateSetting(ref _UseContainerWindow, value);
            }
        }
        #endregion

        /// <summary>
        /// The Large initializer mirrors DefaultValue(RowDisplayHeights.Large); change both
        /// together.
        /// </summary>
        RowDisplayHeights _DisplaySize = RowDisplayHeights.Large;
        /// <summary>
        /// Display size of inventory rows and images
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(RowDisplayHeights.Large)]
        [SortedCategory("Item Display", 3)]
        [DisplayName("Item Display Size")]
        [Description("Size of inventory item rows and images")]
        public RowDisplayHeights DisplaySize
        {
            get { return _DisplaySize; }
            set
            {
                UpdateSetting(ref _DisplaySize, value);
            }
        }

        /// <summary>
        /// Starts true in step with its DefaultValue(true) attribute.
        /// </summary>
        bool _DisplayWeight = true;
        /// <summary>
        /// Display item weight
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Item Display", 3)]
        [DisplayName("Display Item Weight")]
        [Description("Display item weight under or beside item name")]
        public bool DisplayWeight
        {
            get { return _DisplayWeight; }
            set
            {
                UpdateSetting(ref _DisplayWeight, value);
            }
        }


        /// <summary>
        /// Starts true, matching DefaultValue(true); like the other options it is written only
        /// through UpdateSetting in its setter.
        /// </summary>
        bool _DisplayFlags = true;
        /// <summary>
        /// Display item flags
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Item Display", 3)]
        [DisplayName("Display Item Flags")]
        [Description("Display item flags under item name (Locked, Applied, etc...")]
        public bool DisplayFlags
        {
            get { return _DisplayFlags; }
            set
            {
                UpdateSetting(ref _DisplayFlags, value);
            }
        }

    }
}
