/// <summary>
/// States a screen passes through. Entering is the default, so a screen ignores presses until its
/// items have slid in.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE {
	Entering,
	Settled,
	Exiting,
	ExitComplete
}
