/// <summary>
/// Shapes text for display: a text with Arabic letters goes through ArabicReader; any other text
/// (user names, room names, English messages) comes back unchanged.
/// </summary>
public static class Arabic
{
	static ArabicReader reader = new ArabicReader();

	public static string Parse(string text)
	{
		foreach (char c in text)
		{
			if (c >= '\u0600' && c <= '\u06FF')
				return reader.ArabicToSymbolConvertor(text);
		}
		return text;
	}
}
