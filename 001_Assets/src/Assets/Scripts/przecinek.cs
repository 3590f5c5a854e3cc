// "Comma": writes a number with commas between the thousands (1234567 -> 1,234,567).
public static class przecinek
{
	public static string Dodaj(int liczba)
	{
		return liczba.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
	}

	public static string Dodaj(string liczba)
	{
		return Dodaj(allToInt.Parse(liczba));
	}
}
