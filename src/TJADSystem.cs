/// <summary>
/// Global ad switch: TJAP shows banners and interstitials only while ADOpen is true.
/// </summary>
public static class TJADSystem {

	public static bool ADOpen = true;
}
