/*
 * Names a colour channel of ColorValues.
 */
public enum colorName
{
	red,
	green,
	blue
}
