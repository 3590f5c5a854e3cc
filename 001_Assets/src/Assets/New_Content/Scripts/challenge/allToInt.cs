using System.Globalization;

// Reads any number the server sends as text ("42", "42.0", "") as an int; empty text is 0.
public static class allToInt
{
	public static int Parse(string tekst)
	{
		if (string.IsNullOrEmpty(tekst)) return 0;
		return (int)double.Parse(tekst, CultureInfo.InvariantCulture);
	}
}
