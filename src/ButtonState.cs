// Active comes first, so a button is active unless the scene says otherwise.
public enum ButtonState
{
	Active,
	Disable,
	Locked,
	Normal
}
