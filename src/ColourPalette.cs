/*
 * Stores a colour array that GetColour reads with a wrapping index.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SOs/Colour Palette", fileName = "New Colour Palette")]
public class ColourPalette : ScriptableObject
{
	public Color[] colours;

	public int PaletteSize { get => colours.Length; }

	[ContextMenu("From Code")]
	private void FromCode()
	{
	}

	public Color GetColour(int index)
	{
		// The index wraps, so with 5 colours index 7 returns colours[2].
		return colours[index % PaletteSize];
	}

	private Color Rgb(int r, int g, int b)
	{
		return new Color(r / 255f, g / 255f, b / 255f);
	}
}
