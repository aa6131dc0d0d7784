/*
 * Holds the language setting that text layout reads. hasWhiteSpaces tells whether the game's
 * language separates words with spaces: ExtensionMethods.AdjustTextSize wraps lines at spaces
 * when it is true, and between single characters when it is false. The game's texts are English,
 * so it is true.
 */
public class LanguageManager{

	public static bool hasWhiteSpaces = true;
}
