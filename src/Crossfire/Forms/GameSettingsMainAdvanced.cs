/*
 * Stores the sizes of the main window's four docking areas as the "Advanced" page of the "Main
 * Window" group. Each property returns its backing field and passes every write to the base
 * class's UpdateSetting. Each DefaultValue attribute repeats its field initializer, so the
 * property grid and the XML serializer agree on the default.
 */
namespace Crossfire.Forms
{
    using System.ComponentModel;

    using Common.Settings;

    /// <summary>
    /// DefaultProperty names the property the grid selects when this page first opens.
    /// </summary>
    [DefaultProperty( "DockLeftPortion" )]
    public class GameSettingsMainAdvanced : SettingsPage
    {
        #region Properties

        public override string SettingsDefaultGroupName
        {
            get { return "Main Window"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "Advanced"; }
        }

        #region Docking Setup

        /// <summary>
        /// The description attribute treats values below 1 as a fraction of the window and values
        /// above 1 as pixels, so the 0.25 here is a quarter of the window.
        /// </summary>
        private double _DockLeftPortion = 0.25;

        [DefaultValue( 0.25 )]
        [SortedCategory( "Docking Setup", 1 )]
        [DisplayName( "Dock Left Portion" )]
        [Description( "Size of the left docking window. Values < 1 specifies the size in portion, values > 1 specifies pixels" )]
        public double DockLeftPortion
        {
            get { return _DockLeftPortion; }
            // The field is passed by reference, so UpdateSetting decides whether and how it is
            // written, not this setter.
            set { UpdateSetting( ref _DockLeftPortion, value ); }
        }

        private double _DockRightPortion = 0.25;

        [DefaultValue( 0.25 )]
        [SortedCategory( "Docking Setup", 1 )]
        [DisplayName( "Dock Right Portion" )]
        [Description( "Size of the right docking window. Values < 1 specifies the size in portion, values > 1 specifies pixels" )]
        public double DockRightPortion
        {
            get { return _DockRightPortion; }
            set { UpdateSetting( ref _DockRightPortion, value ); }
        }

        /// <summary>
        /// The other three sides default to 0.25, but the top defaults to 75.0, which that same
        /// rule reads as a pixel size rather than a fraction.
        /// </summary>
        private double _DockTopPortion = 75.0;

        [DefaultValue( 75.0 )]
        [SortedCategory( "Docking Setup", 1 )]
        [DisplayName( "Dock Top Portion" )]
        [Description( "Size of the top docking window. Values < 1 specifies the size in portion, values > 1 specifies pixels" )]
        public double DockTopPortion
        {
            get { return _DockTopPortion; }
            // As with the other sides, the setter stores any double it gets; nothing here limits
            // the range.
            set { UpdateSetting( ref _DockTopPortion, value ); }
        }

        private double _DockBottomPortion = 0.25;

        [DefaultValue( 0.25 )]
        [SortedCategory( "Docking Setup", 1 )]
        [DisplayName( "Dock Bottom Portion" )]
        [Description( "Size of the bottom docking window. Values < 1 specifies the size in portion, values > 1 specifies pixels" )]
        public double DockBottomPortion
        {
            get { return _DockBottomPortion; }
            set { UpdateSetting( ref _DockBottomPortion, value ); }
        }

        #endregion
        #endregion
    }
}
