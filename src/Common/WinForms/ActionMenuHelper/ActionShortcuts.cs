namespace Common.WinForms.ActionMenuHelper {
    /// <summary>
    /// Mouse gestures that can run an action or open the action menu.
    /// </summary>
    public enum ActionShortcuts {
        None,
        LeftMouseClick,
        RightMouseClick,
        MiddleMouseClick,
        DoubleLeftClick,
        ShiftLeftClick,
        ShiftRightClick,
        ShiftMiddleClick,
        ControlLeftClick,
        ControlRightClick,
        ControlMiddleClick
    }
}
